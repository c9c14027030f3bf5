using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArcMapStandIn;
using ESRI.ArcGIS.Carto;
using Xunit;

namespace GalvaLin.Tests
{
    /// <summary>
    /// A map folder written by a test, opened on the ArcMap stand-in with the add-in loaded as
    /// ArcMap loads it. Click answers the dialogs a button opens with the test's handlers, in order;
    /// message boxes are read and closed.
    /// </summary>
    public sealed class Session
    {
        public const string Prj = "PROJCS[\"Xian_1980_3_Degree_GK_CM_117E\",GEOGCS[\"GCS_Xian_1980\"]]";
        public const string Fields = "NAME,SHAPE,LANTEREX_LABEL,LANTEREX_ALIGN,LANTEREX_ANGLE,LANTEREX_SYMBOL,LANTEREX_STYLE\n";

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "galvalin-" + Guid.NewGuid().ToString("N"));
        public readonly IMap Map;
        public readonly List<string> Messages = new List<string>();
        readonly AddIn addIn;
        readonly List<string> failures = new List<string>();

        /// <summary>Each file is a name and its text, e.g. ("Cities.csv", Fields + "..."); "shp/Roads.csv" lies in a shapefile folder.</summary>
        public Session(params (string name, string text)[] files)
        {
            Directory.CreateDirectory(Folder);
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Folder, file.name)));
                File.WriteAllText(Path.Combine(Folder, file.name), file.text);
            }
            Map = MapFolder.Open(Folder);
            addIn = new AddIn(AddIn.Folder, new ArcMapApplication(Map));
        }

        /// <summary>A map with one layer per CSV text (its name first), each with a coordinate system.</summary>
        public static Session WithLayers(params string[] layers)
        {
            return new Session(layers.SelectMany(l => new[] { (l.Split('\n')[0] + ".csv", l.Substring(l.IndexOf('\n') + 1)), (l.Split('\n')[0] + ".prj", Prj) }).ToArray());
        }

        /// <summary>What the host printed during the last click: status bar, view refreshes.</summary>
        public string Output { get; private set; }

        public IGeoFeatureLayer Layer(string name)
        {
            IEnumLayer layers = Map.get_Layers(null, true);
            for (ILayer layer = layers.Next(); layer != null; layer = layers.Next())
                if (layer.Name == name)
                    return (IGeoFeatureLayer)layer;
            return null;
        }

        public string Print() { return MapFolder.Print(Map); }

        /// <summary>Clicks the button as ArcMap does; returns what ArcMap would report, null after a clean click.</summary>
        public string Click(string button, params Action<Form>[] dialogs)
        {
            var handlers = new Queue<Action<Form>>(dialogs);
            var seen = new HashSet<Form>();
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            string outcome;
            using (var timer = new Timer { Interval = 20 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                    if (form == null)
                        return;
                    seen.Add(form);
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(form));
                        form.BeginInvoke((Action)form.Close);
                    }
                    else if (handlers.Count == 0)
                    {
                        failures.Add("unexpected dialog " + form.Text);
                        form.BeginInvoke((Action)form.Close);
                    }
                    else
                        form.BeginInvoke(Answer(handlers.Dequeue()), form);
                };
                timer.Start();
                outcome = addIn.Click(button);
            }
            Console.SetOut(console);
            Output = output.ToString();
            Assert.True(failures.Count == 0, string.Join("\n", failures));
            Assert.Empty(handlers);
            return outcome;
        }

        Action<Form> Answer(Action<Form> handler)
        {
            return form =>
            {
                try { handler(form); }
                catch (Exception e)
                {
                    failures.Add(e.ToString());
                    form.Close();
                }
            };
        }

        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Clicks a dialog's button, found by its name or its text, as the user clicks it.</summary>
        public static void Press(Form form, string button)
        {
            All(form).OfType<Button>().Single(b => b.Name == button || (b.Name == "" && b.Text == button)).PerformClick();
        }

        /// <summary>Answers a dialog of type T: fills it, then presses OK.</summary>
        public static Action<Form> Ok<T>(Action<T> fill) where T : Form
        {
            return form =>
            {
                fill((T)form);
                Press(form, form.Controls.Find("buttonOK", true).Any() ? "buttonOK" : "OK");
            };
        }
    }
}
