/*
 * Exercises three symbol buttons through their dialogs and checks each layer's renderer as text.
 * garranexRepCode builds a unique value renderer from a code field, garranexRepStyle looks up
 * symbols by name in a style file, and garranexRepAvl reads a legend file per layer from a folder.
 * The failure cases check that a bad entry leaves its own layer's renderer as it was, reports a
 * message or returns an exception as the click's outcome, and does not leave the map delayed.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace GalvaLin.Tests
{
    public class SymbolTests
    {
        /// <summary>
        /// Codes stored in LANTEREX_SYMBOL for point, line and polygon features; the assertions
        /// below spell out the symbol expected from each.
        /// </summary>
        const string Point = "00411F00FF0000000000012C00000000";
        const string Line = "0007FF00000000000000006400000000";
        const string Fill = "000300FF00200000000000000000000A";

        static string Renderer(Session session, string layer)
        {
            return session.Layer(layer).Renderer.ToString();
        }

        [Fact]
        public void CodeRendersEachShapeFromItsCodes()
        {
            // Cities' feature C holds the code 123, which gives no value entry, so the only value
            // line is the Point code shared by A and B. Towns has no LANTEREX_ANGLE field, so its
            // renderer has no rotation.
            var session = Session.WithLayers(
                "Cities\n" + Session.Fields + "A,POINT,,,30," + Point + ",\nB,POINT,,,0," + Point + ",\nC,POINT,,,0,123,",
                "Lakes\n" + Session.Fields + "D,POLYGON,,,," + Fill + ",",
                "Roads\n" + Session.Fields + "E,POLYLINE,,,," + Line + ",",
                "Towns\nNAME,SHAPE,LANTEREX_SYMBOL\nF,POINT," + Point);
            var code = Session.Ok<DlgRepCode>(d =>
            {
                d.cbFieldFont.SelectedItem = "DejaVu Serif";
                d.tbRepField.Text = "LANTEREX_SYMBOL";
                d.tbFieldAngle.Text = "LANTEREX_ANGLE";
            });

            Assert.Null(session.Click("garranexRepCode", code));

            string cities = Renderer(session, "Cities");
            Assert.StartsWith("UniqueValueRenderer, field LANTEREX_SYMBOL, default symbol CharacterMarker(font DejaVu Serif, character 96, size 12, angle 0, RGB(0,0,0)), rotation LANTEREX_ANGLE esriRotateSymbolGeographic\n      '"
                + Point + "': CharacterMarker(font DejaVu Serif, character 65, size 8.5, angle 0, CMYK(31,0,255,0))", cities);
            Assert.Single(cities.Split('\n').Skip(1));
            Assert.Contains("rotation none", Renderer(session, "Towns"));
            Assert.EndsWith("'" + Line + "': SimpleLine(esriSLSDot, width 2.83, CMYK(255,0,0,0))", Renderer(session, "Roads"));
            Assert.EndsWith("'" + Fill + "': SimpleFill(esriSFSCross, CMYK(0,255,0,32), outline SimpleLine(esriSLSNull, width 0, RGB(0,0,0)))", Renderer(session, "Lakes"));
            // The font picked in the dialog is kept in pubMap.Symbol_pDefRep, and the next click
            // selects it again.
            Assert.Equal("DejaVu Serif", pubMap.Symbol_pDefRep);
            Assert.EndsWith("contents updated\nview refreshed\nstatus: 完成样式配置\n", session.Output);

            // The dialog selects the saved font again.
            string font = null;
            // Reads the reopened dialog's font, then closes it without pressing OK.
            session.Click("garranexRepCode", form =>
            {
                font = ((DlgRepCode)form).cbFieldFont.Text;
                form.Close();
            });
            Assert.Equal("DejaVu Serif", font);
        }

        [Fact]
        public void CodeWithABadHexDigitLeavesItsLayerAsItWas()
        {
            var session = Session.WithLayers(
                "Bad\nNAME,SHAPE,LANTEREX_SYMBOL\nA,POLYLINE,00G7FF00000000000000006400000000",
                "Roads\nNAME,SHAPE,LANTEREX_SYMBOL\nB,POLYLINE," + Line);

            session.Click("garranexRepCode", Session.Ok<DlgRepCode>(d => d.tbRepField.Text = "LANTEREX_SYMBOL"));

            Assert.Single(session.Messages);
            Assert.StartsWith("SimpleRenderer", Renderer(session, "Bad"));
            Assert.StartsWith("UniqueValueRenderer", Renderer(session, "Roads"));
        }

        [Fact]
        public void CodeFieldThatNoLayerHasIsReported()
        {
            var session = Session.WithLayers("Roads\nNAME,SHAPE\nB,POLYLINE");

            // No layer has a NOPE field. The result is one message, Roads unchanged, and the map
            // not left delayed.
            session.Click("garranexRepCode", Session.Ok<DlgRepCode>(d => d.tbRepField.Text = "NOPE"));

            Assert.Equal(new[] { "所有可见图层中均未发现指定的参数编码字段[NOPE]！" }, session.Messages);
            Assert.StartsWith("SimpleRenderer", Renderer(session, "Roads"));
            Assert.DoesNotContain("delayed", session.Print());
        }

        [Fact]
        public void StyleFindsItemsByNameInTheClassOfEachFeaturesGeometry()
        {
            // Names are looked up among the symbols for the feature's geometry. Highway on a point
            // finds nothing for Cities but matches for the line layer Roads, and Nope matches
            // nothing in Lakes. Only names that are found become value entries, and there is no
            // default symbol.
            var session = Session.WithLayers(
                "Cities\n" + Session.Fields + "A,POINT,,,,,Circle 1\nB,POINT,,,,,Highway",
                "Lakes\n" + Session.Fields + "C,POLYGON,,,,,Lake\nD,POLYGON,,,,,Nope",
                "Roads\n" + Session.Fields + "E,POLYLINE,,,,,Highway");
            string path = null;

            Assert.Null(session.Click("garranexRepStyle", Session.Ok<DlgRepStyle>(d =>
            {
                path = d.tbStylePath.Text;
                d.tbFieldStyle.Text = "LANTEREX_STYLE";
            })));

            // The dialog starts with the style path under the folder given by
            // RuntimeManager.ActiveRuntime.Path.
            Assert.Equal(ESRI.ArcGIS.RuntimeManager.ActiveRuntime.Path + "Styles\\ESRI.Style", path);
            Assert.Equal("UniqueValueRenderer, field LANTEREX_STYLE, default symbol none, rotation none\n      'Circle 1': CharacterMarker(font ESRI Default Marker, character 33, size 8, angle 0, RGB(0,0,0))", Renderer(session, "Cities"));
            Assert.EndsWith("\n      'Lake': SimpleFill(esriSFSSolid, RGB(115,178,255), outline SimpleLine(esriSLSSolid, width 1, RGB(0,0,0)))", Renderer(session, "Lakes"));
            Assert.EndsWith("\n      'Highway': SimpleLine(esriSLSSolid, width 3, RGB(255,128,0))", Renderer(session, "Roads"));
            Assert.Equal("LANTEREX_STYLE", pubMap.Field_StyleOfRep);
        }

        [Fact]
        public void MissingStyleFileIsRefused()
        {
            var session = Session.WithLayers("Roads\n" + Session.Fields + "E,POLYLINE,,,,,Highway");

            // A style file that does not exist lets FileNotFoundException out as the click's
            // outcome, with Roads' renderer unchanged.
            string outcome = session.Click("garranexRepStyle", Session.Ok<DlgRepStyle>(d => d.tbStylePath.Text = Path.Combine(session.Folder, "none.style")));

            Assert.Contains("FileNotFoundException", outcome);
            Assert.StartsWith("SimpleRenderer", Renderer(session, "Roads"));
            Assert.DoesNotContain("delayed", session.Print());
        }

        [Fact]
        public void AvlRendersLayersThatHaveALegendFile()
        {
            var session = Session.WithLayers("Cities\nNAME,SHAPE\nA,POINT", "Lakes\nNAME,SHAPE\nB,POLYGON", "Roads\nNAME,SHAPE\nC,POLYLINE");
            string avl = Directory.CreateDirectory(Path.Combine(session.Folder, "avl")).FullName;
            // Cities.AVL holds a Legend object and a symbol entry, and turns Cities' renderer into
            // a simple renderer labelled Legend.2 with no symbol. Roads.AVL has no Legend object,
            // so Roads keeps its renderer; so does Lakes, which has no file.
            File.WriteAllText(Path.Combine(avl, "Cities.AVL"), "/3.2 (ODB.1\n\tFirstRootClassName:\t\"Legend\"\n)\n\n(BShSym.3\n\tColor:\t4\n)\n\n(Legend.2\n\tSymCount:\t1\n)\n");
            File.WriteAllText(Path.Combine(avl, "Roads.AVL"), "/3.2 (ODB.1\n)\n\n(BShSym.3\n)\n");

            Assert.Null(session.Click("garranexRepAvl", Session.Ok<DlgRepAvl>(d => d.tbPathAvl.Text = avl)));

            Assert.Equal("SimpleRenderer, label 'Legend.2', symbol none", Renderer(session, "Cities"));
            Assert.StartsWith("SimpleRenderer, label '', symbol SimpleLine", Renderer(session, "Roads"));
            Assert.StartsWith("SimpleRenderer, label '', symbol SimpleFill", Renderer(session, "Lakes"));
            Assert.Empty(session.Messages);
        }

        [Fact]
        public void AvlReportsALegendFileItCannotReadAndGoesOn()
        {
            var session = Session.WithLayers("Cities\nNAME,SHAPE\nA,POINT", "Roads\nNAME,SHAPE\nC,POLYLINE");
            string avl = Directory.CreateDirectory(Path.Combine(session.Folder, "avl")).FullName;
            // A file without the ODB header gives one message, and the button goes on to Roads,
            // whose file holds only a Legend object and is still applied.
            File.WriteAllText(Path.Combine(avl, "Cities.AVL"), "not a legend\n");
            File.WriteAllText(Path.Combine(avl, "Roads.AVL"), "/3.2 (ODB.1\n)\n\n(Legend.2\n)\n");

            Assert.Null(session.Click("garranexRepAvl", Session.Ok<DlgRepAvl>(d => d.tbPathAvl.Text = avl)));

            Assert.StartsWith("Not an ArcView ODB file", session.Messages.Single());
            Assert.Equal("SimpleRenderer, label 'Legend.2', symbol none", Renderer(session, "Roads"));
            Assert.DoesNotContain("delayed", session.Print());
        }

        [Fact]
        public void AvlDialogKeepsAMissingFolderOpenAndAFolderWithoutFilesIsReported()
        {
            var session = Session.WithLayers("Cities\nNAME,SHAPE\nA,POINT");
            bool open = false;

            // The fill presses OK on a missing folder, which shows a message and leaves the dialog
            // open. It then points the box at the session folder, which has no .AVL files, and Ok
            // presses OK again, which gives the second message.
            session.Click("garranexRepAvl", Session.Ok<DlgRepAvl>(d =>
            {
                d.tbPathAvl.Text = Path.Combine(session.Folder, "none");
                Session.Press(d, "buttonOK");
                open = d.Visible;
                d.tbPathAvl.Text = session.Folder;
            }));

            Assert.True(open);
            Assert.Equal(new[] { "指定Avl符号路径不存在！", "所有可见图层均未发现匹配AVL图例文件！" }, session.Messages);
        }
    }
}
