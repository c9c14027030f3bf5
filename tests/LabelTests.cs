/*
 * Drives the garranexAnnotation button through Session on a map of point, polygon and line layers,
 * answering its DlgAnno dialog. It then checks the label classes, renderers, reference scale and
 * label engine the button leaves on the map. ThreeLayers gives the layers different fields, which
 * decide the label settings each layer gets. Fill builds the usual dialog answer, and Labels reads
 * a layer's annotation properties as text. Later tests cover the font sub-dialog, settings read
 * back on a second click, a missing coordinate system, an absent label field and a scale that
 * cannot be parsed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using Xunit;

namespace GalvaLin.Tests
{
    public class LabelTests
    {
        // Cities has the orientation and rotation fields, Roads only the rotation field, Lakes neither.
        static Session ThreeLayers()
        {
            return Session.WithLayers(
                "Cities\n" + Session.Fields + "A,POINT,北京,0,30,,\nB,POINT,天津,1,0,,",
                "Lakes\nNAME,SHAPE,LANTEREX_LABEL\nC,POLYGON,太湖",
                "Roads\nNAME,SHAPE,LANTEREX_LABEL,LANTEREX_ANGLE\nD,POLYLINE,京沪,45");
        }

        /// <summary>
        /// Fills DlgAnno with the three field names, then presses OK. The assertions below show
        /// that engine index 0 gives the Standard Label Engine and 1 the Maplex Label Engine, and
        /// that the scale text sets the map's reference scale, so "1:5,000" gives 5000.
        /// </summary>
        static Action<Form> Fill(int engine, string scale)
        {
            return Session.Ok<DlgAnno>(d =>
            {
                d.tbAnnField.Text = "LANTEREX_LABEL";
                d.tbFieldVert.Text = "LANTEREX_ALIGN";
                d.tbFieldRotate.Text = "LANTEREX_ANGLE";
                d.cmbEngine.SelectedIndex = engine;
                d.cmbScale.Text = scale;
            });
        }

        static string Labels(Session session, string layer)
        {
            return session.Layer(layer).AnnotationProperties.ToString();
        }

        [Fact]
        public void StandardEngineLabelsByOrientationElseRotationAndHidesPointSymbols()
        {
            var session = ThreeLayers();

            // A null outcome means the button was enabled and no exception escaped; any message
            // box would show up in session.Messages, not here.
            Assert.Null(session.Click("garranexAnnotation", Fill(0, "1:5,000")));

            string cities = Labels(session, "Cities");
            // With the Standard engine, Cities, which has the alignment field, gets one class per
            // LANTEREX_ALIGN value from 0 to 3 and no rotation field, even though it also has
            // LANTEREX_ANGLE. Roads, with only the angle field, rotates by it. Lakes, with neither
            // field, gets a single Default class.
            Assert.Contains("'横排', where 'LANTEREX_ALIGN= 0'", cities);
            Assert.Contains("'竖排', where 'LANTEREX_ALIGN= 1'", cities);
            Assert.Contains("'版面横排', where 'LANTEREX_ALIGN= 2'", cities);
            Assert.Contains("'版面竖排', where 'LANTEREX_ALIGN= 3'", cities);
            Assert.DoesNotContain("rotation LANTEREX", cities);
            Assert.Contains("esriRotationField, rotation LANTEREX_ANGLE", Labels(session, "Roads"));
            Assert.Contains("'Default', where '', expression [LANTEREX_LABEL]", Labels(session, "Lakes"));
            Assert.Contains("esriAroundPoint (above 0/0/1", Labels(session, "Lakes"));
            foreach (string layer in new[] { "Cities", "Lakes", "Roads" })
                Assert.True(session.Layer(layer).DisplayAnnotation);
            // Only the point layer's symbol is replaced, by a size 1 symbol with no colour; the
            // polygon and line layers keep their default fill and line symbols.
            Assert.Contains("character 32, size 1, angle 0, no colour", session.Layer("Cities").Renderer.ToString());
            Assert.Contains("symbol SimpleFill", session.Layer("Lakes").Renderer.ToString());
            Assert.Contains("symbol SimpleLine", session.Layer("Roads").Renderer.ToString());
            Assert.Equal(5000, session.Map.ReferenceScale);
            Assert.Equal("Standard Label Engine", session.Map.AnnotationEngine.Name);
            Assert.EndsWith("status: 完成自动注释\n", session.Output);
        }

        [Fact]
        public void MaplexEngineRotatesOnlyWhereTheFieldIsAndTheDialogKeepsItsSettings()
        {
            var session = ThreeLayers();

            Assert.Null(session.Click("garranexAnnotation", Fill(1, "1:50,000")));

            Assert.Equal("Maplex Label Engine", session.Map.AnnotationEngine.Name);
            // Splitting on "label class" and skipping the text before the first class leaves one
            // entry per class. Entries 1 and 3 carry CJK rotation and entries 0 and 2 do not,
            // while only entry 0 is checked for rotation by LANTEREX_ANGLE.
            string[] cities = Labels(session, "Cities").Split(new[] { "label class" }, StringSplitOptions.None).Skip(1).ToArray();
            Assert.Equal(4, cities.Length);
            Assert.Contains("Maplex: esriAroundPoint, rotation LANTEREX_ANGLE", cities[0]);
            Assert.DoesNotContain("CJK", cities[0]);
            Assert.Contains("esriOnTopPoint", cities[1]);
            Assert.Contains("CJK rotation", cities[1]);
            Assert.DoesNotContain("CJK", cities[2]);
            Assert.Contains("CJK rotation", cities[3]);
            Assert.Contains("stacking at ' ' forced after, 3 lines, 3-24 characters a line", cities[0]);
            Assert.Contains("rotation LANTEREX_ANGLE esriLabelRotationTypeArithmetic aligned", Labels(session, "Roads"));
            Assert.Contains("Maplex: esriAroundPoint, no rotation", Labels(session, "Lakes"));

            // ShowOption fills the dialog again from the settings OK wrote and from the map.
            string vert = null, rotate = null, scale = null;
            int engine = -1;
            // Reads the reopened dialog and closes it without pressing OK, so the values it finds
            // must come from the first click. The scale shows back as 1:50,000.00.
            session.Click("garranexAnnotation", form =>
            {
                var d = (DlgAnno)form;
                vert = d.tbFieldVert.Text;
                rotate = d.tbFieldRotate.Text;
                engine = d.cmbEngine.SelectedIndex;
                scale = d.cmbScale.Text;
                form.Close();
            });
            Assert.Equal("LANTEREX_ALIGN", vert);
            Assert.Equal("LANTEREX_ANGLE", rotate);
            Assert.Equal("LANTEREX_ALIGN", pubMap.Field_AlignOfAnno);
            Assert.Equal("LANTEREX_ANGLE", pubMap.Field_AngleOfAnno);
            Assert.Equal(1, engine);
            Assert.Equal("1:50,000.00", scale);
        }

        [Fact]
        public void SymbolButtonEditsTheTextSymbolOnOkOnly()
        {
            var session = ThreeLayers();
            string preview = null;

            // The DlgAnno handler presses garranexSymbol, which opens the font dialog while that
            // handler is still running. Session's timer then hands the font dialog the second
            // handler, which picks 12, Bold, Underlined and Red and presses OK. Only after that
            // does the first handler read the labFont preview and press OK on DlgAnno.
            session.Click("garranexAnnotation",
                Session.Ok<DlgAnno>(d =>
                {
                    Session.Press(d, "garranexSymbol");
                    preview = d.Controls.Find("labFont", true).Single().Font.Size + " " + d.Controls.Find("labFont", true).Single().Font.Bold;
                }),
                Session.Ok<Form>(font =>
                {
                    var lists = Session.All(font).OfType<ListBox>().ToList();
                    lists[0].SelectedItem = "12";
                    lists[1].SelectedItem = "Bold";
                    Session.All(font).OfType<CheckBox>().First(c => c.Text == "Underlined").Checked = true;
                    var colours = Session.All(font).OfType<ComboBox>().Last();
                    colours.SelectedIndex = colours.FindStringExact("Red");
                }));

            Assert.Equal("12 True", preview);
            Assert.Contains("bold underline, size 12, angle 0, RGB(255,0,0)", Labels(session, "Lakes"));

            // Cancels the font dialog, then presses OK on DlgAnno; Lakes must keep the text symbol
            // chosen in the first click.
            session.Click("garranexAnnotation",
                Session.Ok<DlgAnno>(d => Session.Press(d, "garranexSymbol")),
                font => Session.Press(font, "Cancel"));

            Assert.Contains("bold underline, size 12, angle 0, RGB(255,0,0)", Labels(session, "Lakes"));
        }

        [Fact]
        public void UnknownCoordinateSystemStopsBeforeTheDialog()
        {
            // The first map has no .prj file, so its coordinate system is never set from a file.
            // The second names a geographic system whose name begins with Unknown. Both must end
            // in the same single message.
            foreach (var session in new[]
            {
                new Session(("Cities.csv", Session.Fields + "A,POINT,x,0,0,,")),
                new Session(("Cities.csv", Session.Fields + "A,POINT,x,0,0,,"), ("Cities.prj", "GEOGCS[\"Unknown datum based upon the Krassovsky 1940 ellipsoid\"]"))
            })
            {
                // No handlers are given, so the click must open no dialog besides the message box;
                // Session records any other form as unexpected and fails the test.
                Assert.Null(session.Click("garranexAnnotation"));
                Assert.Equal(new[] { "无法设定视图参考比例尺，请确保所有图层文件包含正确的空间参考信息。" }, session.Messages);
            }
        }

        [Fact]
        public void LabelFieldThatNoLayerHasIsReportedAndABadScaleReleasesTheMap()
        {
            var session = ThreeLayers();

            // A label field that no layer has gives one message and leaves labelling off, so
            // Cities' annotation properties print as empty text.
            session.Click("garranexAnnotation", Session.Ok<DlgAnno>(d => d.tbAnnField.Text = "NOPE"));

            Assert.Equal(new[] { "所有可标注图层中均未发现待标注字段[NOPE]！" }, session.Messages);
            Assert.False(session.Layer("Cities").DisplayAnnotation);
            Assert.Equal("", Labels(session, "Cities"));

            // An unparsable scale lets a FormatException out of the click, and AddIn.Click returns
            // it as the outcome. Print then must show neither drawing nor events delayed, so the
            // failed click does not leave the map in that state.
            Assert.Contains("FormatException", session.Click("garranexAnnotation", Session.Ok<DlgAnno>(d => d.cmbScale.Text = "1:abc")));
            Assert.DoesNotContain("delayed", session.Print());
        }
    }
}
