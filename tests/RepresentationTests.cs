/*
 * Checks garranexRepDB, which turns the simple, unique value and class breaks renderers of visible
 * layers into a representation class named after the layer. It writes each feature's rule number
 * into a field whose name depends on the renderer type. It also checks garranexRepDelete, which
 * drops those classes. Each test builds a map with Session, sets renderers directly, clicks the
 * button and compares MapFolder.Print's text. That text shows each layer's renderer, the
 * representation classes found through the workspace extension and every feature's fields.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using Xunit;

namespace GalvaLin.Tests
{
    public class RepresentationTests
    {
        [Fact]
        public void DBStoresEachVisibleLayersRendererOnceAndDeleteDropsIt()
        {
            // Parcels lies in shp/, a shapefile folder whose workspace has no representations, and
            // so it keeps its SimpleRenderer.
            var session = Session.WithLayers("Cities\nNAME,SHAPE\nA,POINT\nB,POINT", "Roads\nNAME,SHAPE\nC,POLYLINE", "shp/Parcels\nNAME,SHAPE\nD,POLYGON");
            // Hidden, so RepDB leaves Roads on its SimpleRenderer with no representation class.
            session.Layer("Roads").Visible = false;
            ((ISimpleRenderer)session.Layer("Cities").Renderer).Label = "城市";

            Assert.Null(session.Click("garranexRepDB"));
            // A second click must not add a second class, so Cities_Rep is printed once; its rule
            // takes the simple renderer's label 城市 as its name.
            Assert.Null(session.Click("garranexRepDB"));

            // Both Cities features get rule 1, the only rule a simple renderer gives, in
            // RuleId_SingleRenderer, and a null override.
            Assert.Contains("renderer: RepresentationRenderer, class Cities_Rep (rule field RuleId_SingleRenderer, override field OverrideId_SingleRenderer)\n"
                + "      rule 1 '城市': rule of CharacterMarker(font ESRI Default Marker, character 33, size 8, angle 0, RGB(0,0,0))\n"
                + "  representations: Cities_Rep\n"
                + "    OBJECTID=1, NAME=A, SHAPE=POINT, RuleId_SingleRenderer=1, OverrideId_SingleRenderer=<null>\n"
                + "    OBJECTID=2, NAME=B, SHAPE=POINT, RuleId_SingleRenderer=1, OverrideId_SingleRenderer=<null>\n", session.Print());
            Assert.Contains("renderer: SimpleRenderer, label '', symbol SimpleLine(esriSLSSolid, width 1, RGB(0,0,0))\n  representations: none\n", session.Print());
            Assert.StartsWith("SimpleRenderer", session.Layer("Parcels").Renderer.ToString());
            Assert.Empty(session.Messages);

            session.Layer("Roads").Visible = true;
            // Roads is shown again before the delete. Output lists a status line for every layer,
            // the shapefile layer Parcels included, before the contents and view are refreshed.
            Assert.Null(session.Click("garranexRepDelete"));

            // After the delete, features print without the rule and override fields.
            Assert.Contains("representations: none\n    OBJECTID=1, NAME=A, SHAPE=POINT\n", session.Print());
            Assert.Equal("status: 存储图示表达信息...\nstatus: Cities\nstatus: Roads\nstatus: Parcels\nstatus: 图示表达信息存储完毕！\ncontents updated\nview refreshed\n", session.Output);

            // A renderer of another type is kept; a dropped class can be stored again.
            IFeatureRenderer kept = session.Layer("Cities").Renderer;
            Assert.Null(session.Click("garranexRepDB"));
            Assert.Same(kept, session.Layer("Cities").Renderer);
            // Only once a simple renderer is set again does RepDB rebuild Cities_Rep, and feature
            // A gets rule 1 as before.
            session.Layer("Cities").Renderer = new SimpleRendererClass { Label = "城市" };
            Assert.Null(session.Click("garranexRepDB"));
            Assert.Contains("representations: Cities_Rep\n    OBJECTID=1, NAME=A, SHAPE=POINT, RuleId_SingleRenderer=1", session.Print());
        }

        [Fact]
        public void UniqueValuesGiveOneRuleAValueAndLeaveUnmatchedFeaturesAlone()
        {
            var session = Session.WithLayers("Cities\nNAME,SHAPE\nA,POINT\nB,POINT\nC,POINT");
            var renderer = new UniqueValueRendererClass { FieldCount = 1 };
            renderer.set_Field(0, "NAME");
            // Values are added B first and then A, so rules follow the order they were added, not
            // the values: B is rule 1, A is rule 2, and C, which has no value, gets a null rule.
            renderer.AddValue("B", "NAME", new SimpleLineSymbolClass());
            renderer.AddValue("A", "NAME", new SimpleFillSymbolClass());
            session.Layer("Cities").Renderer = renderer;

            Assert.Null(session.Click("garranexRepDB"));

            string map = session.Print();
            Assert.Contains("rule 1 'B': rule of SimpleLine", map);
            Assert.Contains("rule 2 'A': rule of SimpleFill", map);
            Assert.Contains("NAME=A, SHAPE=POINT, RuleId_UniqueRender=2, OverrideId_UniqueRender=<null>", map);
            Assert.Contains("NAME=B, SHAPE=POINT, RuleId_UniqueRender=1,", map);
            Assert.Contains("NAME=C, SHAPE=POINT, RuleId_UniqueRender=<null>,", map);
        }

        [Fact]
        public void ClassBreaksPutEachFeatureOnTheFirstBreakAtOrAboveItsValue()
        {
            var session = Session.WithLayers("Cities\nNAME,SHAPE,POP\nA,POINT,5\nB,POINT,20\nC,POINT,60");
            var renderer = new ClassBreaksRendererClass { Field = "POP", BreakCount = 3 };
            // Breaks 10, 20 and 50 get line widths 0, 1 and 2. POP 5 falls on break 10 (rule 1),
            // 20 on break 20 itself (rule 2), and 60, above every break, on no rule.
            for (int i = 0; i < 3; i++)
            {
                renderer.set_Break(i, new[] { 10, 20, 50 }[i]);
                renderer.set_Symbol(i, new SimpleLineSymbolClass { Width = i });
            }
            session.Layer("Cities").Renderer = renderer;

            Assert.Null(session.Click("garranexRepDB"));

            string map = session.Print();
            Assert.Contains("rule 1 '10': rule of SimpleLine(esriSLSSolid, width 0", map);
            Assert.Contains("rule 3 '50'", map);
            Assert.Contains("POP=5, RuleId_ClassBreaks=1,", map);
            Assert.Contains("POP=20, RuleId_ClassBreaks=2,", map);
            Assert.Contains("POP=60, RuleId_ClassBreaks=<null>,", map);
        }

        [Fact]
        public void ClassBreaksOnAValuelessFeatureKeepTheLayersRendererAndEndTheEditSession()
        {
            // Bad's only feature has an empty POP. The test needs one message, Bad's class breaks
            // renderer left in place, and Cities still converted, with 5 on rule 1.
            var session = Session.WithLayers("Bad\nNAME,SHAPE,POP\nA,POINT,", "Cities\nNAME,SHAPE,POP\nB,POINT,5");
            foreach (string layer in new[] { "Bad", "Cities" })
            {
                var renderer = new ClassBreaksRendererClass { Field = "POP", BreakCount = 1 };
                renderer.set_Break(0, 10);
                renderer.set_Symbol(0, new SimpleLineSymbolClass());
                session.Layer(layer).Renderer = renderer;
            }

            Assert.Null(session.Click("garranexRepDB"));

            Assert.Single(session.Messages);
            Assert.StartsWith("ClassBreaksRenderer", session.Layer("Bad").Renderer.ToString());
            Assert.Contains("POP=5, RuleId_ClassBreaks=1,", session.Print());
        }
    }
}
