using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ArcMapStandIn;
using Xunit;

namespace GalvaLin.Tests
{
    public class ToolTests
    {
        [Fact]
        public void AnnoCloseTurnsLabelsOffOnVisibleLayersAndRefreshesOnce()
        {
            var session = Session.WithLayers("Cities\n" + Session.Fields + "A,POINT,x,0,0,,", "Roads\n" + Session.Fields + "B,POLYLINE,y,0,0,,");
            session.Layer("Cities").DisplayAnnotation = true;
            session.Layer("Roads").DisplayAnnotation = true;
            session.Layer("Roads").Visible = false;

            Assert.Null(session.Click("garranexAnnoClose"));

            Assert.False(session.Layer("Cities").DisplayAnnotation);
            Assert.True(session.Layer("Roads").DisplayAnnotation);
            Assert.Equal(new[] { "view refreshed" }, session.Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
