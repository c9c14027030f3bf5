/*
 * Shows pubMap.Field_StyleOfRep and a style file path, and lets the user browse for a .style file.
 * On OK, only the field name is written back to pubMap.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.CartographyTools;
using ESRI.ArcGIS.Geoprocessor;

namespace GalvaLin
{
    public partial class DlgRepStyle : Form
    {
        public DlgRepStyle()
        {
            InitializeComponent();
        }
        private void DlgRepStyle_Load(object sender, EventArgs e)
        {
            tbFieldStyle.Text = pubMap.Field_StyleOfRep;
            string strInstalledLocation = RuntimeManager.ActiveRuntime.Path;
            // Plain concatenation adds no separator, so the result is the runtime path exactly as
            // returned, followed by Styles\ESRI.Style.
            tbStylePath.Text = strInstalledLocation + "Styles\\" + "ESRI.Style";
        }
        private void garranexStylePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog opendialog = new OpenFileDialog();
            opendialog.Filter = "ArcGis Style图例符号库文件(*.style)|*.style";
            opendialog.Multiselect = false;
            opendialog.CheckFileExists = true;
            opendialog.RestoreDirectory = true;
            // Cancelling the file dialog keeps the previous path in the box; CheckFileExists lets
            // the dialog return only a file that exists.
            if (opendialog.ShowDialog() == DialogResult.OK)
            {
                this.tbStylePath.Text = opendialog.FileName;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            pubMap.Field_StyleOfRep = tbFieldStyle.Text;
        }




    }
}
