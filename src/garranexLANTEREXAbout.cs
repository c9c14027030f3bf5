/*
 * An ArcMap toolbar button that shows the about dialog modally and disposes it once closed.
 * OnUpdate leaves the button's state unchanged.
 */
using ESRI.ArcGIS.Desktop.AddIns;
using System.Windows.Forms;


namespace GalvaLin
{
    public class garranexLANTEREXAbout : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public garranexLANTEREXAbout()
        {
        }

        protected override void OnClick()
        {
            using (DlgAbout dlg = new DlgAbout())
                dlg.ShowDialog();
        }
        protected override void OnUpdate()
        {
        }
    }

}
