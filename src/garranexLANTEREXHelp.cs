/*
 * An ArcMap toolbar button that opens a fixed help web page in the default browser on each click.
 * OnUpdate leaves the button's state as it is.
 */
using ESRI.ArcGIS.Desktop.AddIns;
using System.Diagnostics;

namespace GalvaLin
{
    public class garranexLANTEREXHelp : Button
    {
        public garranexLANTEREXHelp()
        {
        }

        protected override void OnClick()
        {
            Process.Start("http://www.vendor.example/annrephelp/index.html");
        }
        protected override void OnUpdate()
        {
        }
    }

}
