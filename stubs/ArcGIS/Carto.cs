// Stand-in for ArcGIS Desktop: ESRI.ArcGIS.Carto and CartoUI, the parts the add-in uses. The map,
// its layers, renderers and label properties keep what is set; ToString tells what each holds, for
// the map printout. The AVL converter reads ArcView 3 ODB text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    public interface IActiveView
    {
        void Refresh();
    }

    public interface IAnnotateMap
    {
        string Name { get; }
    }

    public class AnnotateMapClass : IAnnotateMap
    {
        public string Name { get { return "Standard Label Engine"; } }
    }

    public interface ILayer
    {
        string Name { get; set; }
        bool Visible { get; set; }
        bool Valid { get; }
    }

    public interface IEnumLayer
    {
        void Reset();
        ILayer Next();
    }

    public interface IMap
    {
        int LayerCount { get; }
        IEnumLayer get_Layers(UID uid, bool recursive);
        void AddLayer(ILayer layer);
        void AddLayers(IEnumLayer layers, bool autoArrange);
        void DeleteLayer(ILayer layer);
        ISpatialReference SpatialReference { get; set; }
        IAnnotateMap AnnotationEngine { get; set; }
        double ReferenceScale { get; set; }
        void DelayDrawing(bool delay);
        void DelayEvents(bool delay);
    }

    public class MapClass : IMap
    {
        const string GeoFeatureLayer = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
        readonly List<ILayer> layers = new List<ILayer>();

        public MapClass()
        {
            SpatialReference = new UnknownCoordinateSystemClass();
            AnnotationEngine = new AnnotateMapClass();
        }

        public int LayerCount { get { return layers.Count; } }
        public ISpatialReference SpatialReference { get; set; }
        public IAnnotateMap AnnotationEngine { get; set; }
        public double ReferenceScale { get; set; }

        /// <summary>
        /// A null UID gives every layer, the UID of IGeoFeatureLayer the geo feature layers. The
        /// enumeration walks a copy, so a layer can be removed while it is the current one.
        /// </summary>
        public IEnumLayer get_Layers(UID uid, bool recursive)
        {
            // In this stub, recursive is ignored, and any UID other than IGeoFeatureLayer's gives
            // no layers at all. ArcGIS instead filters by whichever interface the UID names, and
            // when recursive is true it also returns the layers inside group layers.
            return new EnumLayer(layers.Where(l => uid == null || (string.Equals(uid.Value as string, GeoFeatureLayer, StringComparison.OrdinalIgnoreCase) && l is IGeoFeatureLayer)).ToList());
        }

        public void AddLayer(ILayer layer) { layers.Add(layer); }

        /// <summary>
        /// Throws in this stub; ArcGIS adds each layer the enumeration gives to the map.
        /// </summary>
        public void AddLayers(IEnumLayer layers, bool autoArrange) { throw new NotSupportedException(); }

        public void DeleteLayer(ILayer layer) { layers.Remove(layer); }

        /// <summary>True between DelayDrawing(true) and DelayDrawing(false): the map is not redrawn.</summary>
        public bool DrawingDelayed { get; private set; }

        public bool EventsDelayed { get; private set; }

        /// <summary>
        /// Only records the flag here; ArcGIS holds back redrawing the map until drawing is
        /// resumed.
        /// </summary>
        public void DelayDrawing(bool delay) { DrawingDelayed = delay; }

        public void DelayEvents(bool delay) { EventsDelayed = delay; }
    }

    public class EnumLayer : IEnumLayer
    {
        readonly IList<ILayer> layers;
        int next;

        public EnumLayer(IList<ILayer> layers) { this.layers = layers; }

        public void Reset() { next = 0; }

        public ILayer Next() { return next < layers.Count ? layers[next++] : null; }
    }

    public interface IFeatureRenderer
    {
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
    }

    public interface IGeoFeatureLayer : IFeatureLayer
    {
        IFeatureRenderer Renderer { get; set; }
        UID RendererPropertyPageClassID { get; set; }
        IAnnotateLayerPropertiesCollection AnnotationProperties { get; }
        bool DisplayAnnotation { get; set; }
    }

    public class FeatureLayerClass : IGeoFeatureLayer
    {
        public FeatureLayerClass()
        {
            Visible = true;
            AnnotationProperties = new AnnotateLayerPropertiesCollectionClass();
        }

        public string Name { get; set; }
        public bool Visible { get; set; }
        public bool Valid { get { return FeatureClass != null; } }
        public IFeatureClass FeatureClass { get; set; }
        public IFeatureRenderer Renderer { get; set; }
        public UID RendererPropertyPageClassID { get; set; }
        public IAnnotateLayerPropertiesCollection AnnotationProperties { get; private set; }
        public bool DisplayAnnotation { get; set; }
    }

    public interface ISimpleRenderer
    {
        ISymbol Symbol { get; set; }
        string Label { get; set; }
    }

    public class SimpleRendererClass : ISimpleRenderer, IFeatureRenderer
    {
        public SimpleRendererClass() { Label = ""; }

        public ISymbol Symbol { get; set; }
        public string Label { get; set; }

        public override string ToString()
        {
            return "SimpleRenderer, label '" + Label + "', symbol " + (Symbol == null ? "none" : Symbol.ToString());
        }
    }

    public interface IUniqueValueRenderer
    {
        int FieldCount { get; set; }
        void set_Field(int index, string field);
        string get_Field(int index);
        ISymbol DefaultSymbol { get; set; }
        bool UseDefaultSymbol { get; set; }
        int ValueCount { get; }
        string get_Value(int index);
        void AddValue(string value, string heading, ISymbol symbol);
        ISymbol get_Symbol(string value);
    }

    public interface IRotationRenderer
    {
        string RotationField { get; set; }
        esriSymbolRotationType RotationType { get; set; }
    }

    public class UniqueValueRendererClass : IUniqueValueRenderer, IRotationRenderer, IFeatureRenderer
    {
        string[] fields = new string[0];
        readonly List<KeyValuePair<string, ISymbol>> values = new List<KeyValuePair<string, ISymbol>>();

        public int FieldCount
        {
            get { return fields.Length; }
            set { Array.Resize(ref fields, value); }
        }

        public void set_Field(int index, string field) { fields[index] = field; }

        public string get_Field(int index) { return fields[index]; }

        public ISymbol DefaultSymbol { get; set; }
        public bool UseDefaultSymbol { get; set; }
        public int ValueCount { get { return values.Count; } }
        public string RotationField { get; set; }
        public esriSymbolRotationType RotationType { get; set; }

        public string get_Value(int index) { return values[index].Key; }

        public void AddValue(string value, string heading, ISymbol symbol)
        {
            values.Add(new KeyValuePair<string, ISymbol>(value, symbol));
        }

        public ISymbol get_Symbol(string value) { return values.First(v => v.Key == value).Value; }

        public override string ToString()
        {
            return "UniqueValueRenderer, field " + string.Join(",", fields)
                + ", default symbol " + (UseDefaultSymbol && DefaultSymbol != null ? DefaultSymbol.ToString() : "none")
                + ", rotation " + (RotationField == null ? "none" : RotationField + " " + RotationType)
                + string.Concat(values.Select(v => "\n      '" + v.Key + "': " + v.Value));
        }
    }

    public interface IClassBreaksRenderer
    {
        string Field { get; set; }
        int BreakCount { get; set; }
        double get_Break(int index);
        void set_Break(int index, double value);
        ISymbol get_Symbol(int index);
        void set_Symbol(int index, ISymbol symbol);
    }

    public class ClassBreaksRendererClass : IClassBreaksRenderer, IFeatureRenderer
    {
        double[] breaks = new double[0];
        ISymbol[] symbols = new ISymbol[0];

        public string Field { get; set; }

        public int BreakCount
        {
            get { return breaks.Length; }
            set
            {
                Array.Resize(ref breaks, value);
                Array.Resize(ref symbols, value);
            }
        }

        public double get_Break(int index) { return breaks[index]; }

        public void set_Break(int index, double value) { breaks[index] = value; }

        public ISymbol get_Symbol(int index) { return symbols[index]; }

        public void set_Symbol(int index, ISymbol symbol) { symbols[index] = symbol; }

        public override string ToString()
        {
            return "ClassBreaksRenderer, field " + Field + string.Concat(breaks.Select((b, i) => "\n      <= " + b.ToString(CultureInfo.InvariantCulture) + ": " + symbols[i]));
        }
    }

    public interface IRepresentationRenderer
    {
        IRepresentationClass RepresentationClass { get; set; }
    }

    public class RepresentationRendererClass : IRepresentationRenderer, IFeatureRenderer
    {
        public IRepresentationClass RepresentationClass { get; set; }

        public override string ToString()
        {
            return "RepresentationRenderer, class " + (RepresentationClass == null ? "none" : RepresentationClass.ToString());
        }
    }

    public interface IAnnotateLayerProperties
    {
        string WhereClause { get; set; }
        string Class { get; set; }
    }

    public interface IAnnotateLayerPropertiesCollection
    {
        void Clear();
        void Add(IAnnotateLayerProperties item);
    }

    public class AnnotateLayerPropertiesCollectionClass : IAnnotateLayerPropertiesCollection
    {
        readonly List<IAnnotateLayerProperties> items = new List<IAnnotateLayerProperties>();

        public void Clear() { items.Clear(); }

        public void Add(IAnnotateLayerProperties item) { items.Add(item); }

        public override string ToString() { return string.Concat(items.Select(i => "\n    label class " + i)); }
    }

    public enum esriBasicNumLabelsOption
    {
        esriOneLabelPerShape
    }

    public enum esriOverposterPointPlacementMethod
    {
        esriAroundPoint,
        esriRotationField
    }

    public enum esriLabelRotationType
    {
        esriLabelRotationTypeArithmetic
    }

    public interface IOverposterLayerProperties
    {
    }

    public interface IOverposterLayerProperties2 : IOverposterLayerProperties
    {
        bool TagUnplaced { get; set; }
    }

    public interface IPointPlacementPriorities
    {
        int AboveLeft { get; set; }
        int AboveCenter { get; set; }
        int AboveRight { get; set; }
        int CenterLeft { get; set; }
        int CenterRight { get; set; }
        int BelowLeft { get; set; }
        int BelowCenter { get; set; }
        int BelowRight { get; set; }
    }

    public class PointPlacementPrioritiesClass : IPointPlacementPriorities
    {
        public int AboveLeft { get; set; }
        public int AboveCenter { get; set; }
        public int AboveRight { get; set; }
        public int CenterLeft { get; set; }
        public int CenterRight { get; set; }
        public int BelowLeft { get; set; }
        public int BelowCenter { get; set; }
        public int BelowRight { get; set; }

        public override string ToString()
        {
            return string.Format("above {0}/{1}/{2}, centre {3}/{4}, below {5}/{6}/{7}",
                AboveLeft, AboveCenter, AboveRight, CenterLeft, CenterRight, BelowLeft, BelowCenter, BelowRight);
        }
    }

    public interface IBasicOverposterLayerProperties : IOverposterLayerProperties
    {
    }

    public interface IBasicOverposterLayerProperties4 : IBasicOverposterLayerProperties
    {
        esriBasicNumLabelsOption NumLabelsOption { get; set; }
        bool GenerateUnplacedLabels { get; set; }
        esriOverposterPointPlacementMethod PointPlacementMethod { get; set; }
        IPointPlacementPriorities PointPlacementPriorities { get; set; }
        esriLabelRotationType RotationType { get; set; }
        string RotationField { get; set; }
    }

    public class BasicOverposterLayerPropertiesClass : IBasicOverposterLayerProperties4, IOverposterLayerProperties2
    {
        public esriBasicNumLabelsOption NumLabelsOption { get; set; }
        public bool GenerateUnplacedLabels { get; set; }
        public esriOverposterPointPlacementMethod PointPlacementMethod { get; set; }
        public IPointPlacementPriorities PointPlacementPriorities { get; set; }
        public esriLabelRotationType RotationType { get; set; }
        public string RotationField { get; set; }
        public bool TagUnplaced { get; set; }

        public override string ToString()
        {
            return "standard: " + NumLabelsOption + ", " + PointPlacementMethod
                + (PointPlacementPriorities == null ? "" : " (" + PointPlacementPriorities + ")")
                + (RotationField == null ? "" : ", rotation " + RotationField + " " + RotationType)
                + ", unplaced " + (GenerateUnplacedLabels ? "generated" : "dropped") + (TagUnplaced ? ", tagged" : "");
        }
    }

    public interface ILabelEngineLayerProperties
    {
        string Expression { get; set; }
        bool IsExpressionSimple { get; set; }
        ITextSymbol Symbol { get; set; }
        IBasicOverposterLayerProperties BasicOverposterLayerProperties { get; set; }
    }

    public interface ILabelEngineLayerProperties2
    {
        string Expression { get; set; }
        bool IsExpressionSimple { get; set; }
        double Offset { get; set; }
        ITextSymbol Symbol { get; set; }
        IOverposterLayerProperties OverposterLayerProperties { get; set; }
    }

    /// <summary>A label class of the standard engine; BasicOverposterLayerProperties and OverposterLayerProperties are one object.</summary>
    public class LabelEngineLayerPropertiesClass : ILabelEngineLayerProperties, ILabelEngineLayerProperties2, IAnnotateLayerProperties
    {
        public LabelEngineLayerPropertiesClass()
        {
            Symbol = new TextSymbol();
            Class = "Default";
            WhereClause = "";
        }

        public string Expression { get; set; }
        public bool IsExpressionSimple { get; set; }
        public double Offset { get; set; }
        public ITextSymbol Symbol { get; set; }
        public IOverposterLayerProperties OverposterLayerProperties { get; set; }
        public string WhereClause { get; set; }
        public string Class { get; set; }

        public IBasicOverposterLayerProperties BasicOverposterLayerProperties
        {
            get { return OverposterLayerProperties as IBasicOverposterLayerProperties; }
            set { OverposterLayerProperties = value; }
        }

        public override string ToString()
        {
            return "'" + Class + "', where '" + WhereClause + "', expression " + Expression + (IsExpressionSimple ? "" : " (advanced)")
                + "\n      " + OverposterLayerProperties + "\n      symbol " + Symbol;
        }
    }

    public enum esriAnnotationStorageType
    {
        esriDatabaseAnnotation
    }

    public enum esriLabelWhichFeatures
    {
        esriAllFeatures
    }

    public interface IConvertLabelsToAnnotation
    {
        void Initialize(IMap map, esriAnnotationStorageType storageType, esriLabelWhichFeatures whichFeatures, bool generateUnplaced, ITrackCancel trackCancel, object errorHandler);
        void AddFeatureLayer(IGeoFeatureLayer layer, string name, IFeatureWorkspace workspace, IFeatureDataset dataset, bool featureLinked, bool autoCreate, bool updateOnShapeChange, bool useSameStyleTable, bool useDefaultSymbol, string styleName);
        void ConvertLabels();
        IEnumLayer AnnoLayers { get; }
        string ErrorInfo { get; }
    }

    /// <summary>
    /// Every member throws NotSupportedException in this stub, whereas ArcGIS converts the map's
    /// labels into annotation and reports the results through AnnoLayers and ErrorInfo.
    /// </summary>
    public class ConvertLabelsToAnnotationClass : IConvertLabelsToAnnotation
    {
        public void Initialize(IMap map, esriAnnotationStorageType storageType, esriLabelWhichFeatures whichFeatures, bool generateUnplaced, ITrackCancel trackCancel, object errorHandler) { throw new NotSupportedException(); }
        public void AddFeatureLayer(IGeoFeatureLayer layer, string name, IFeatureWorkspace workspace, IFeatureDataset dataset, bool featureLinked, bool autoCreate, bool updateOnShapeChange, bool useSameStyleTable, bool useDefaultSymbol, string styleName) { throw new NotSupportedException(); }
        public void ConvertLabels() { throw new NotSupportedException(); }
        public IEnumLayer AnnoLayers { get { throw new NotSupportedException(); } }
        public string ErrorInfo { get { throw new NotSupportedException(); } }
    }

    public interface IAVObject
    {
        string Type { get; }
    }

    public class AVObject : IAVObject
    {
        internal AVObject(string header)
        {
            Name = header;
            Type = header.Split('.')[0];
        }

        public string Type { get; private set; }
        public string Name { get; private set; }
    }

    public interface IAVObjectConverter
    {
        void ReadObjects(string path);
        void Reset();
        IAVObject NextObject();
        IFeatureRenderer ConvertLegend(IAVObject legend);
    }

    /// <summary>
    /// Reads an ArcView 3 AVL (ODB text) file into its objects: each starts at a line "(Type.N"
    /// and ends at its closing ")".
    /// </summary>
    public class AVObjectConverterClass : ComObject, IAVObjectConverter
    {
        static AVObjectConverterClass() { ComRegistration.Register(); }

        readonly List<AVObject> objects = new List<AVObject>();
        int next;

        /// <summary>
        /// Only the object headers are kept here and their bodies are skipped, while ArcGIS reads
        /// each object's contents so that a legend can later be converted from them.
        /// </summary>
        public void ReadObjects(string path)
        {
            objects.Clear();
            string[] lines = File.ReadAllLines(path);
            if (lines.Length == 0 || !lines[0].StartsWith("/"))
                throw new COMException("Not an ArcView ODB file: " + path);
            foreach (string line in lines)
            {
                Match start = Regex.Match(line.Trim(), @"^(/\S+\s+)?\((\w+\.\d+)$");
                if (start.Success)
                    objects.Add(new AVObject(start.Groups[2].Value));
            }
        }

        public void Reset() { next = 0; }

        public IAVObject NextObject() { return next < objects.Count ? objects[next++] : null; }

        public IFeatureRenderer ConvertLegend(IAVObject legend)
        {
            if (legend.Type != "Legend")
                throw new ArgumentException("Not a Legend object: " + legend.Type);
            // This stub returns a plain simple renderer with no symbol, whose label is the
            // object's header. ArcGIS turns the legend's classes and symbols into a matching
            // renderer.
            return new SimpleRendererClass { Label = ((AVObject)legend).Name };
        }
    }
}

namespace ESRI.ArcGIS.CartoUI
{
    public interface IRendererPropertyPage
    {
        UID ClassID { get; }
    }

    public class SingleSymbolPropertyPageClass : IRendererPropertyPage
    {
        /// <summary>
        /// ClassID here is the GUID that .NET derives for this stub type, not the CLSID of the
        /// ArcGIS property page; UniqueValuePropertyPageClass below does the same.
        /// </summary>
        public UID ClassID { get { return new UIDClass { Value = GetType().GUID.ToString("B") }; } }
    }

    public class UniqueValuePropertyPageClass : IRendererPropertyPage
    {
        public UID ClassID { get { return new UIDClass { Value = GetType().GUID.ToString("B") }; } }
    }
}
