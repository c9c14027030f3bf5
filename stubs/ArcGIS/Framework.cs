// Stand-in for ArcGIS Desktop: ESRI.ArcGIS.Framework, ArcMapUI, SystemUI and Desktop.AddIns, the
// parts the add-in uses. ArcMap itself (the application and its document) is the ArcMap stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.SystemUI
{
    /// <summary>How ArcMap drives a command: it updates it, reads Enabled and clicks it.</summary>
    public interface ICommand
    {
        bool Enabled { get; }
        void OnUpdate();
        void OnClick();
    }
}

namespace ESRI.ArcGIS.Desktop.AddIns
{
    public abstract class Button : ESRI.ArcGIS.SystemUI.ICommand
    {
        protected Button()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        protected virtual void OnClick() { }

        protected virtual void OnUpdate() { }

        void ESRI.ArcGIS.SystemUI.ICommand.OnClick() { OnClick(); }

        void ESRI.ArcGIS.SystemUI.ICommand.OnUpdate() { OnUpdate(); }
    }

    /// <summary>The add-in's startup object; ArcMap hands it the application.</summary>
    public abstract class AddInEntryPoint
    {
        protected virtual void Initialize(object hook) { }

        internal void Startup(object hook) { Initialize(hook); }
    }
}

namespace ESRI.ArcGIS.Framework
{
    public interface IDocument
    {
    }

    public interface IApplication
    {
        int hWnd { get; }
        IStatusBar StatusBar { get; }
        IDocument Document { get; }
    }

    public enum esriProgressAnimationTypes
    {
        esriProgressSpiral
    }

    public interface IProgressDialog2
    {
        bool CancelEnabled { get; set; }
        string Description { get; set; }
        string Title { get; set; }
        esriProgressAnimationTypes Animation { get; set; }
        void HideDialog();
    }

    public interface IProgressDialogFactory
    {
        IStepProgressor Create(ITrackCancel trackCancel, int hWnd);
    }

    public class ProgressDialogFactoryClass : ComObject, IProgressDialogFactory
    {
        static ProgressDialogFactoryClass() { ComRegistration.Register(); }

        public IStepProgressor Create(ITrackCancel trackCancel, int hWnd)
        {
            // Both arguments are ignored here and the dialog has no window, so nothing is shown
            // and nothing can be cancelled. In ArcGIS the factory creates a progress dialog owned
            // by the window hWnd and tied to the given ITrackCancel.
            return new ProgressDialog();
        }
    }

    /// <summary>A progress dialog with no window: it keeps its settings and counts its steps.</summary>
    public class ProgressDialog : IStepProgressor, IProgressDialog2
    {
        public int MinRange { get; set; }
        public int MaxRange { get; set; }
        public int StepValue { get; set; }
        public int Position { get; private set; }
        public bool CancelEnabled { get; set; }
        public string Description { get; set; }
        public string Title { get; set; }
        public esriProgressAnimationTypes Animation { get; set; }
        public bool Hidden { get; private set; }

        public void Step() { Position += StepValue; }

        public void HideDialog() { Hidden = true; }
    }

    /// <summary>
    /// The style gallery. ArcGIS .style files are Access databases; this one reads a text style
    /// file of its own: one item a line, "CLASS,NAME,..." where CLASS is Marker Symbols (then font,
    /// character, size, R, G, B), Line Symbols (style, width, R, G, B) or Fill Symbols (style, R, G, B).
    /// </summary>
    public class StyleGallery : IStyleGallery, IStyleGalleryStorage
    {
        static readonly string[] ClassNames = { "Marker Symbols", "Line Symbols", "Fill Symbols" };
        readonly List<string> files = new List<string>();
        readonly List<StyleGalleryItem> items = new List<StyleGalleryItem>();

        public int FileCount { get { return files.Count; } }

        public string get_File(int index) { return files[index]; }

        public void AddFile(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("Style file not found: " + path, path);
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split(',');
                if (p.Length >= 2)
                    items.Add(new StyleGalleryItem(p[0], p[1], ReadSymbol(p)));
            }
            files.Add(path);
        }

        static ISymbol ReadSymbol(string[] p)
        {
            Func<int, IColor> rgb = i => new RgbColorClass { RGB = Convert.ToInt32(p[i]) | Convert.ToInt32(p[i + 1]) << 8 | Convert.ToInt32(p[i + 2]) << 16 };
            switch (p[0])
            {
                case "Marker Symbols":
                    return new CharacterMarkerSymbolClass { Font = new stdole.StdFontClass { Name = p[2] }, CharacterIndex = Convert.ToInt32(p[3]), Size = Convert.ToDouble(p[4]), Color = rgb(5) };
                case "Line Symbols":
                    return new SimpleLineSymbolClass { Style = (esriSimpleLineStyle)Enum.Parse(typeof(esriSimpleLineStyle), p[2]), Width = Convert.ToDouble(p[3]), Color = rgb(4) };
                case "Fill Symbols":
                    return new SimpleFillSymbolClass { Style = (esriSimpleFillStyle)Enum.Parse(typeof(esriSimpleFillStyle), p[2]), Color = rgb(3) };
            }
            throw new FormatException("Unknown style gallery class: " + p[0]);
        }

        public int ClassCount { get { return ClassNames.Length; } }

        public IStyleGalleryClass get_Class(int index) { return new StyleGalleryClass(ClassNames[index]); }

        public IEnumStyleGalleryItem get_Items(string className, string styleSet, string category)
        {
            // The styleSet and category arguments are ignored here, so items of the class come
            // back from every file added so far. ArcGIS limits the items to the named style set
            // and category.
            return new EnumStyleGalleryItem(items.Where(i => i.ClassName == className).ToList());
        }
    }

    public class StyleGalleryItem : IStyleGalleryItem
    {
        public StyleGalleryItem(string className, string name, object item)
        {
            ClassName = className;
            Name = name;
            Item = item;
        }

        public string ClassName { get; private set; }
        public string Name { get; set; }
        public object Item { get; set; }
    }

    public class StyleGalleryClass : ComObject, IStyleGalleryClass
    {
        static StyleGalleryClass() { ComRegistration.Register(); }

        readonly string name;

        public StyleGalleryClass(string name) { this.name = name; }

        public string Name { get { return name; } }
    }

    public class EnumStyleGalleryItem : ComObject, IEnumStyleGalleryItem
    {
        static EnumStyleGalleryItem() { ComRegistration.Register(); }

        readonly IList<StyleGalleryItem> items;
        int next;

        public EnumStyleGalleryItem(IList<StyleGalleryItem> items) { this.items = items; }

        public void Reset() { next = 0; }

        public IStyleGalleryItem Next() { return next < items.Count ? items[next++] : null; }
    }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    public interface IMxDocument : ESRI.ArcGIS.Framework.IDocument
    {
        IMap FocusMap { get; }
        IActiveView ActiveView { get; }
        void UpdateContents();
    }
}
