// Stand-in for ArcGIS Desktop: ESRI.ArcGIS.Display and stdole, the parts the add-in uses. Symbols
// and colours keep what is set; ToString tells what a symbol holds, for the map printout.
using System;
using System.Globalization;
using ESRI.ArcGIS.esriSystem;

namespace stdole
{
    public interface IFontDisp
    {
        string Name { get; set; }
        decimal Size { get; set; }
        bool Bold { get; set; }
        bool Italic { get; set; }
        bool Underline { get; set; }
        bool Strikethrough { get; set; }
    }

    public class StdFontClass : IFontDisp
    {
        public StdFontClass()
        {
            Name = "Arial";
            Size = 10;
        }

        public string Name { get; set; }
        public decimal Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }

        public override string ToString()
        {
            return Name + " " + Size.ToString(CultureInfo.InvariantCulture) + (Bold ? " bold" : "") + (Italic ? " italic" : "")
                + (Underline ? " underline" : "") + (Strikethrough ? " strikeout" : "");
        }
    }
}

namespace ESRI.ArcGIS.Display
{
    public interface IColor
    {
        /// <summary>Packed as 0x00BBGGRR, like an OLE colour.</summary>
        int RGB { get; set; }
        bool NullColor { get; set; }
    }

    public interface IRgbColor : IColor
    {
    }

    public interface ICmykColor : IColor
    {
        int Cyan { get; set; }
        int Magenta { get; set; }
        int Yellow { get; set; }
        int Black { get; set; }
    }

    public class RgbColorClass : IRgbColor
    {
        public int RGB { get; set; }
        public bool NullColor { get; set; }

        public override string ToString()
        {
            return NullColor ? "no colour" : string.Format("RGB({0},{1},{2})", RGB & 255, RGB >> 8 & 255, RGB >> 16 & 255);
        }
    }

    public class CmykColorClass : ICmykColor
    {
        public int Cyan { get; set; }
        public int Magenta { get; set; }
        public int Yellow { get; set; }
        public int Black { get; set; }
        public bool NullColor { get; set; }

        public int RGB
        {
            get
            {
                Func<int, int> part = ink => (255 - ink) * (255 - Black) / 255;
                return part(Cyan) | part(Magenta) << 8 | part(Yellow) << 16;
            }
            // Setting RGB throws in this stub, whereas ArcGIS's CMYK colour accepts an RGB value
            // and turns it into inks.
            set { throw new NotSupportedException("CMYK colours are set by their inks."); }
        }

        public override string ToString()
        {
            return NullColor ? "no colour" : string.Format("CMYK({0},{1},{2},{3})", Cyan, Magenta, Yellow, Black);
        }
    }

    public interface ISymbol
    {
    }

    public interface ICharacterOrientation
    {
        bool CJKCharactersRotation { get; set; }
    }

    public interface ITextSymbol : ISymbol
    {
        double Angle { get; set; }
        double Size { get; set; }
        stdole.IFontDisp Font { get; set; }
        IColor Color { get; set; }
    }

    public class TextSymbol : ITextSymbol, ICharacterOrientation, IClone
    {
        public TextSymbol()
        {
            Font = new stdole.StdFontClass();
            Size = 10;
            Color = new RgbColorClass();
        }

        public double Angle { get; set; }
        public double Size { get; set; }
        public stdole.IFontDisp Font { get; set; }
        public IColor Color { get; set; }
        public bool CJKCharactersRotation { get; set; }

        public IClone Clone()
        {
            var font = Font;
            // The copy's colour is always an RgbColorClass holding the packed RGB, so a CMYK
            // colour comes back as RGB, while ArcGIS's clone keeps the colour's own type.
            return new TextSymbol
            {
                Angle = Angle,
                Size = Size,
                Font = new stdole.StdFontClass { Name = font.Name, Size = font.Size, Bold = font.Bold, Italic = font.Italic, Underline = font.Underline, Strikethrough = font.Strikethrough },
                Color = new RgbColorClass { RGB = Color.RGB, NullColor = Color.NullColor },
                CJKCharactersRotation = CJKCharactersRotation
            };
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Text(font {0}, size {1:0.##}, angle {2:0.##}, {3}{4})", Font, Size, Angle, Color,
                CJKCharactersRotation ? ", CJK rotation" : "");
        }
    }

    public interface ICharacterMarkerSymbol : ISymbol
    {
        double Angle { get; set; }
        double Size { get; set; }
        double XOffset { get; set; }
        double YOffset { get; set; }
        int CharacterIndex { get; set; }
        IColor Color { get; set; }
        stdole.IFontDisp Font { get; set; }
    }

    public class CharacterMarkerSymbolClass : ICharacterMarkerSymbol
    {
        public CharacterMarkerSymbolClass()
        {
            Font = new stdole.StdFontClass { Name = "ESRI Default Marker" };
            CharacterIndex = 33;
            Size = 8;
            Color = new RgbColorClass();
        }

        public double Angle { get; set; }
        public double Size { get; set; }
        public double XOffset { get; set; }
        public double YOffset { get; set; }
        public int CharacterIndex { get; set; }
        public IColor Color { get; set; }
        public stdole.IFontDisp Font { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "CharacterMarker(font {0}, character {1}, size {2:0.##}, angle {3:0.##}, {4})",
                Font.Name, CharacterIndex, Size, Angle, Color);
        }
    }

    public enum esriSimpleLineStyle
    {
        esriSLSSolid,
        esriSLSDash,
        esriSLSDot,
        esriSLSDashDot,
        esriSLSNull,
        esriSLSInsideFrame
    }

    public enum esriSimpleFillStyle
    {
        esriSFSSolid,
        esriSFSHorizontal,
        esriSFSVertical,
        esriSFSCross,
        esriSFSDiagonalCross
    }

    public enum esriSymbolRotationType
    {
        esriRotateSymbolGeographic
    }

    public interface ILineSymbol : ISymbol
    {
        double Width { get; set; }
        IColor Color { get; set; }
    }

    public interface ISimpleLineSymbol : ILineSymbol
    {
        esriSimpleLineStyle Style { get; set; }
    }

    public class SimpleLineSymbolClass : ISimpleLineSymbol
    {
        public SimpleLineSymbolClass()
        {
            Width = 1;
            Color = new RgbColorClass();
        }

        public esriSimpleLineStyle Style { get; set; }
        public double Width { get; set; }
        public IColor Color { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "SimpleLine({0}, width {1:0.##}, {2})", Style, Width, Color);
        }
    }

    public interface ISimpleFillSymbol : ISymbol
    {
        esriSimpleFillStyle Style { get; set; }
        IColor Color { get; set; }
        ILineSymbol Outline { get; set; }
    }

    public class SimpleFillSymbolClass : ISimpleFillSymbol
    {
        public SimpleFillSymbolClass()
        {
            Color = new RgbColorClass();
            Outline = new SimpleLineSymbolClass();
        }

        public esriSimpleFillStyle Style { get; set; }
        public IColor Color { get; set; }
        public ILineSymbol Outline { get; set; }

        public override string ToString()
        {
            return string.Format("SimpleFill({0}, {1}, outline {2})", Style, Color, Outline);
        }
    }

    public interface IStyleGalleryItem
    {
        string Name { get; set; }
        object Item { get; set; }
    }

    public interface IEnumStyleGalleryItem
    {
        void Reset();
        IStyleGalleryItem Next();
    }

    public interface IStyleGalleryClass
    {
        string Name { get; }
    }

    public interface IStyleGallery
    {
        int ClassCount { get; }
        IStyleGalleryClass get_Class(int index);
        IEnumStyleGalleryItem get_Items(string className, string styleSet, string category);
    }

    public interface IStyleGalleryStorage
    {
        int FileCount { get; }
        string get_File(int index);
        void AddFile(string path);
    }

    public interface IRepresentationRule
    {
    }

    public interface IRepresentationRuleInit
    {
        void InitWithSymbol(ISymbol symbol);
    }

    public class RepresentationRuleClass : IRepresentationRule, IRepresentationRuleInit
    {
        ISymbol symbol;

        public void InitWithSymbol(ISymbol symbol) { this.symbol = symbol; }

        public override string ToString() { return "rule of " + (symbol == null ? "no symbol" : symbol.ToString()); }
    }
}

namespace ESRI.ArcGIS.DisplayUI
{
    using System.Drawing;
    using System.Windows.Forms;
    using ESRI.ArcGIS.Display;

    public interface ISymbolSelector
    {
        void AddSymbol(ISymbol symbol);
        bool SelectSymbol(int hWnd);
        ISymbol GetSymbolAt(int index);
    }

    /// <summary>
    /// Stands in for ArcMap's symbol dialog with a font dialog (colour shown) seeded from the text
    /// symbol; OK edits a copy of it, which GetSymbolAt then gives back.
    /// </summary>
    public class SymbolSelector : ISymbolSelector
    {
        readonly System.Collections.Generic.List<ISymbol> symbols = new System.Collections.Generic.List<ISymbol>();

        public void AddSymbol(ISymbol symbol) { symbols.Add(symbol); }

        public ISymbol GetSymbolAt(int index) { return symbols[index]; }

        public bool SelectSymbol(int hWnd)
        {
            // Only a text symbol at index 0 can be edited here, since any other symbol fails this
            // cast, and hWnd is not used as the dialog's owner. ArcGIS's selector also edits
            // marker, line and fill symbols.
            var text = (ITextSymbol)((IClone)symbols[0]).Clone();
            var font = text.Font;
            var style = (font.Bold ? FontStyle.Bold : 0) | (font.Italic ? FontStyle.Italic : 0)
                | (font.Underline ? FontStyle.Underline : 0) | (font.Strikethrough ? FontStyle.Strikeout : 0);
            using (var dialog = new FontDialog { ShowColor = true })
            {
                dialog.Font = new Font(font.Name, (float)text.Size, style);
                dialog.Color = ColorTranslator.FromOle(text.Color.RGB);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                Font chosen = dialog.Font;
                font.Name = chosen.Name;
                font.Size = (decimal)chosen.Size;
                font.Bold = chosen.Bold;
                font.Italic = chosen.Italic;
                font.Underline = chosen.Underline;
                font.Strikethrough = chosen.Strikeout;
                text.Size = chosen.Size;
                text.Color.RGB = ColorTranslator.ToOle(dialog.Color);
            }
            symbols[0] = text;
            return true;
        }
    }
}
