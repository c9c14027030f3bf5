/*
 * These xUnit tests drive the add-in's commands through a Session built from text layer
 * definitions, click a command by id, and then check layer state, messages and captured output.
 * Two tests go outside Session: one configures log4net from a config file written into a fresh
 * temp folder, and one runs Program.Main on an empty folder with Console output redirected.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ArcMapStandIn;
using ESRI.ArcGIS.Carto;
using Xunit;

namespace GalvaLin.Tests
{
    public class ToolTests
    {
        [Fact]
        public void AnnoCloseTurnsLabelsOffOnVisibleLayersAndRefreshesOnce()
        {
            // Each definition string starts with the layer name on its own line, followed by a
            // header row and any data rows.
            var session = Session.WithLayers("Cities\n" + Session.Fields + "A,POINT,x,0,0,,", "Roads\n" + Session.Fields + "B,POLYLINE,y,0,0,,");
            session.Layer("Cities").DisplayAnnotation = true;
            session.Layer("Roads").DisplayAnnotation = true;
            // Roads is hidden so the test can show that only visible layers lose their labels.
            session.Layer("Roads").Visible = false;

            Assert.Null(session.Click("garranexAnnoClose"));

            Assert.False(session.Layer("Cities").DisplayAnnotation);
            Assert.True(session.Layer("Roads").DisplayAnnotation);
            // Empty entries are dropped, so this checks for exactly one refresh line whether or
            // not the output ends in a newline.
            Assert.Equal(new[] { "view refreshed" }, session.Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
    
        [Fact]
        public void ClearEmptyRemovesLayersWithoutFeatures()
        {
            // Empty and Roads have a header but no rows, so they are the two layers expected to be
            // removed.
            var session = Session.WithLayers("Cities\nNAME,SHAPE\nA,POINT", "Empty\nNAME,SHAPE", "Roads\nNAME,SHAPE");
            // Broken is added with no data source and is expected to remain.
            session.Map.AddLayer(new FeatureLayerClass { Name = "Broken" });

            Assert.Null(session.Click("garranexLANTEREXClearEmpty"));

            Assert.Equal(2, session.Map.LayerCount);
            Assert.NotNull(session.Layer("Cities"));
            Assert.NotNull(session.Layer("Broken"));
            Assert.Equal(new[] { "共清理[2]个空图层！" }, session.Messages);
            Assert.Equal("view refreshed\n", session.Output);
        }

        [Fact]
        public void AboutShowsTheAddInsVersion()
        {
            var session = Session.WithLayers();
            string text = null;

            // The callback records the dialog's label text so it can be checked after Click
            // returns.
            Assert.Null(session.Click("garranexLANTEREXAbout", Session.Ok<DlgAbout>(d => text = d.labName.Text)));

            Assert.Equal("GalvaLin 1.0", text);
        }

        [Fact]
        public void LogHelperWritesInfoAndErrorsThroughTheConfiguredAppender()
        {
            // A GUID-named folder keeps parallel or repeated runs from sharing a log file.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "galvalin-log-" + Guid.NewGuid().ToString("N"))).FullName;
            string log = Path.Combine(folder, "app.log");
            File.WriteAllText(Path.Combine(folder, "log4net.config"),
                "<log4net><appender name=\"file\" type=\"log4net.Appender.FileAppender\"><file value=\"" + log + "\" />"
                + "<layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"%logger %level %message%newline%exception\" /></layout></appender>"
                + "<root><level value=\"ALL\" /><appender-ref ref=\"file\" /></root></log4net>");

            LogHelper.SetConfig(new FileInfo(Path.Combine(folder, "log4net.config")));
            LogHelper.WriteLog("started");
            LogHelper.WriteLog("failed", new InvalidOperationException("boom"));
            // Shutdown flushes and closes the file appender so the log is complete before it is
            // read.
            log4net.LogManager.Shutdown();

            string text = File.ReadAllText(log);
            // The pattern puts the logger name first, so each line starts with the name LogHelper
            // logs under.
            Assert.Contains("loginfo INFO started", text);
            Assert.Contains("logerror ERROR failed", text);
            Assert.Contains("System.InvalidOperationException: boom", text);
        }

        [Fact]
        public void ArcMapPrintsAButtonOnAMapWithoutLayersAsDisabled()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "galvalin-empty-" + Guid.NewGuid().ToString("N"))).FullName;
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Program.Main(new[] { folder, "garranexAnnoClose" }));
            }
            finally
            {
                // Restoring Console.Out in finally keeps other tests' output from being captured
                // if Main throws.
                Console.SetOut(console);
            }
            Assert.Equal("关闭标注: disabled\nmap: coordinate system Unknown, reference scale 0, label engine Standard Label Engine\n", output.ToString());
        }
    }
}
