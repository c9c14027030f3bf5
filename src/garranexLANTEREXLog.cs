/*
 * An ArcMap toolbar button whose click opens a fixed web page in the default browser. OnUpdate
 * leaves the button's state unchanged.
 */
using ESRI.ArcGIS.Desktop.AddIns;
using System.Diagnostics;


namespace GalvaLin
{
    public class garranexLANTEREXLog : Button
    {
        public garranexLANTEREXLog()
        {
        }

        protected override void OnClick()
        {
            Process.Start("http://www.vendor.example/video.html");
        }
        protected override void OnUpdate()
        {
        }
    }

}
