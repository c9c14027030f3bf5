/*
 * An ArcMap toolbar button that opens a fixed product web page in the default browser when
 * clicked. OnUpdate leaves its state alone.
 */
using ESRI.ArcGIS.Desktop.AddIns;
using System.Diagnostics;


namespace GalvaLin
{
    public class garranexLANTEREXWeb : Button
    {
        public garranexLANTEREXWeb()
        {
        }

        protected override void OnClick()
        {
            Process.Start("http://www.vendor.example/annrep.html");
        }
        protected override void OnUpdate()
        {
        }
    }

}
