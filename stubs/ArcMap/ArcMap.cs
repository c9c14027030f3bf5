// Stand-in for ArcMap (ArcGIS Desktop): the application, its document and status bar, the map
// folder it opens, the add-in it loads from Config.esriaddinx in its own folder, and the printout
// of the map. Usage: ArcMap.exe MAPFOLDER BUTTON...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;

namespace ArcMapStandIn
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ArcMap.exe MAPFOLDER BUTTON...");
                return 2;
            }
            IMap map = MapFolder.Open(args[0]);
            var addIn = new AddIn(AddIn.Folder, new ArcMapApplication(map));
            foreach (string button in args.Skip(1))
            {
                string outcome = addIn.Click(button);
                if (outcome != null)
                    Console.WriteLine(outcome);
                Console.Write(MapFolder.Print(map));
            }
            return 0;
        }
    }

    public class ArcMapApplication : IApplication
    {
        public ArcMapApplication(IMap map)
        {
            Document = new MxDocument(map);
            StatusBar = new StatusBar();
        }

        /// <summary>
        /// Always 0 here, whereas ArcMap's hWnd gives the handle of its main window.
        /// </summary>
        public int hWnd { get { return 0; } }
        public IStatusBar StatusBar { get; private set; }
        public IDocument Document { get; private set; }
    }

    public class MxDocument : IMxDocument, IActiveView
    {
        public MxDocument(IMap map) { FocusMap = map; }

        public IMap FocusMap { get; private set; }
        public IActiveView ActiveView { get { return this; } }

        /// <summary>
        /// Prints a line instead of refreshing the table of contents as ArcMap does; tests read the
        /// line from Session.Output.
        /// </summary>
        public void UpdateContents() { Console.WriteLine("contents updated"); }

        /// <summary>
        /// Prints a line instead of redrawing the view as ArcMap does.
        /// </summary>
        public void Refresh() { Console.WriteLine("view refreshed"); }
    }

    public class StatusBar : IStatusBar, IAnimationProgressor
    {
        /// <summary>
        /// Writes the message to the console and ignores the pane, whereas ArcMap shows the message
        /// in that pane of its status bar.
        /// </summary>
        public void set_Message(int pane, string message) { Console.WriteLine("status: " + message); }
        public IAnimationProgressor ProgressAnimation { get { return this; } }
        /// <summary>
        /// Does nothing, as do Show, Hide, Play and Stop below, whereas ArcMap starts, stops, shows
        /// or hides the progress animation in its status bar.
        /// </summary>
        public void PlayProgressAnimation(bool play) { }
        public void Show() { }
        public void Hide() { }
        public void Play(int startFrame, int endFrame, int frameRate) { }
        public void Stop() { }
    }

    /// <summary>
    /// The add-in as ArcMap loads it: its manifest, its library, its startup object (handed the
    /// application) and its buttons, each created once.
    /// </summary>
    public class AddIn
    {
        readonly Assembly library;
        readonly string nameSpace;
        readonly List<XElement> buttons;
        readonly Dictionary<XElement, ICommand> created = new Dictionary<XElement, ICommand>();

        /// <summary>ArcMap's add-in folder: the folder this program runs from.</summary>
        public static string Folder
        {
            get { return Path.GetDirectoryName(typeof(AddIn).Assembly.Location); }
        }

        public AddIn(string folder, IApplication application)
        {
            XElement addIn = XDocument.Load(Path.Combine(folder, "Config.esriaddinx")).Descendants("AddIn").Single();
            library = Assembly.LoadFrom(Path.Combine(folder, (string)addIn.Attribute("library")));
            nameSpace = (string)addIn.Attribute("namespace");
            buttons = addIn.Descendants("Button").Where(b => b.Attribute("class") != null).ToList();
            Type startup = library.GetTypes().Single(t => typeof(AddInEntryPoint).IsAssignableFrom(t));
            ((AddInEntryPoint)Activator.CreateInstance(startup)).Startup(application);
        }

        /// <summary>
        /// Updates the button named by its class or id, then clicks it when it is enabled. Returns
        /// null after a click, else what ArcMap would report: disabled, or the error it let out.
        /// </summary>
        public string Click(string name)
        {
            XElement button = buttons.FirstOrDefault(b => (string)b.Attribute("class") == name || (string)b.Attribute("id") == name);
            if (button == null)
                return name + ": no such button";
            string caption = (string)button.Attribute("caption");
            try
            {
                ICommand command;
                if (!created.TryGetValue(button, out command))
                    created[button] = command = (ICommand)library.CreateInstance(nameSpace + "." + (string)button.Attribute("class"));
                command.OnUpdate();
                if (!command.Enabled)
                    return caption + ": disabled";
                command.OnClick();
                return null;
            }
            catch (Exception e)
            {
                return caption + ": error: " + e.GetType().FullName + ": " + e.Message;
            }
        }
    }

    /// <summary>
    /// A map folder: each NAME.csv is a layer NAME (first line the field names, a column SHAPE the
    /// geometry type); NAME.prj names its coordinate system. The folder is the workspace of its
    /// layers, a geodatabase; each subfolder is a shapefile folder, a workspace without representations.
    /// </summary>
    public static class MapFolder
    {
        public static IMap Open(string folder)
        {
            IMap map = new MapClass();
            foreach (string directory in new[] { folder }.Concat(Directory.GetDirectories(folder).OrderBy(f => f, StringComparer.Ordinal)))
            {
                var workspace = new Workspace(directory == folder);
                foreach (string csv in Directory.GetFiles(directory, "*.csv").OrderBy(f => f, StringComparer.Ordinal))
                {
                    string name = Path.GetFileNameWithoutExtension(csv);
                    string[] lines = File.ReadAllLines(csv, Encoding.UTF8).Where(l => l.Length > 0).ToArray();
                    var featureClass = new FeatureClass(name, lines.Take(1).SelectMany(l => l.Split(',')),
                        lines.Skip(1).Select(l => l.Split(',')), workspace);
                    map.AddLayer(new FeatureLayerClass
                    {
                        Name = name,
                        FeatureClass = featureClass,
                        Renderer = new SimpleRendererClass { Symbol = DefaultSymbol(featureClass.ShapeType) }
                    });
                    string prj = Path.ChangeExtension(csv, ".prj");
                    if (File.Exists(prj) && map.SpatialReference is UnknownCoordinateSystemClass)
                        map.SpatialReference = CoordinateSystem(File.ReadAllText(prj));
                }
            }
            return map;
        }

        static ISymbol DefaultSymbol(esriGeometryType shapeType)
        {
            if (shapeType == esriGeometryType.esriGeometryPolyline)
                return new SimpleLineSymbolClass();
            if (shapeType == esriGeometryType.esriGeometryPolygon)
                return new SimpleFillSymbolClass();
            return new CharacterMarkerSymbolClass();
        }

        static ISpatialReference CoordinateSystem(string wkt)
        {
            string name = Regex.Match(wkt, "\"([^\"]*)\"").Groups[1].Value;
            if (wkt.TrimStart().StartsWith("GEOGCS", StringComparison.OrdinalIgnoreCase))
                return new GeographicCoordinateSystemClass { Name = name };
            return new ProjectedCoordinateSystemClass { Name = name };
        }

        /// <summary>The map, its layers, their renderers, label classes, representations and features.</summary>
        public static string Print(IMap map)
        {
            var text = new StringBuilder();
            var mapClass = (MapClass)map;
            text.AppendFormat("map: coordinate system {0}, reference scale {1}, label engine {2}{3}{4}\n",
                map.SpatialReference.Name, map.ReferenceScale, map.AnnotationEngine.Name,
                mapClass.DrawingDelayed ? ", drawing delayed" : "", mapClass.EventsDelayed ? ", events delayed" : "");
            IEnumLayer layers = map.get_Layers(null, true);
            ILayer layer;
            while ((layer = layers.Next()) != null)
            {
                var geoLayer = (IGeoFeatureLayer)layer;
                IFeatureClass featureClass = geoLayer.FeatureClass;
                text.AppendFormat("layer {0}: {1}, {2} features, labels {3}\n  renderer: {4}{5}\n  representations: ",
                    layer.Name, layer.Visible ? "visible" : "hidden", featureClass.FeatureCount(null),
                    geoLayer.DisplayAnnotation ? "on" : "off", geoLayer.Renderer, geoLayer.AnnotationProperties);
                var workspace = (IWorkspaceExtensionManager)((IDataset)featureClass).Workspace;
                var representations = (IRepresentationWorkspaceExtension)workspace.FindExtension(new UIDClass { Value = "{FD05270A-8E0B-4823-9DEE-F149347C32B6}" });
                var found = new List<string>();
                if (representations != null)
                {
                    IEnumDatasetName names = representations.get_FeatureClassRepresentationNames(featureClass);
                    for (IDatasetName name = names.Next(); name != null; name = names.Next())
                        found.Add(name.Name);
                }
                text.Append((found.Count > 0 ? string.Join(", ", found) : "none") + "\n" + featureClass);
            }
            return text.ToString();
        }
    }
}
