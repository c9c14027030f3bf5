/*
 * Lets the user choose a symbol font and two field names. On load they are read from pubMap's
 * Symbol_pDefRep, Field_CodeOfRep and Field_AngleOfRep, and clicking OK writes them back. Cancel
 * writes nothing, so the shared pubMap values change only through OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;

namespace GalvaLin
{
    public partial class DlgRepCode : Form
    {
        public DlgRepCode()
        {
            InitializeComponent();
        }

        private void DlgRep_Load(object sender, EventArgs e)
        {
            // If no installed font name equals pubMap.Symbol_pDefRep, the index stays 0 and the
            // first listed font is selected; if two entries match, the later index wins.
            int iInstalled = 0;
            System.Drawing.Text.InstalledFontCollection pIFC = new System.Drawing.Text.InstalledFontCollection();
           
            string strFont;
            int index;
            foreach (System.Drawing.FontFamily font in pIFC.Families)
            {
                strFont = font.Name.ToString();
                index = cbFieldFont.Items.Add(strFont);
                if (strFont == pubMap.Symbol_pDefRep) { iInstalled = index; }
            }
            pIFC.Dispose();
            cbFieldFont.SelectedIndex = iInstalled; 
            tbRepField.Text = pubMap.Field_CodeOfRep;
            tbFieldAngle.Text = pubMap.Field_AngleOfRep;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The list uses the drop-down-only style, so its Text is always the name of the
            // selected font.
            pubMap.Symbol_pDefRep = cbFieldFont.Text;
            pubMap.Field_CodeOfRep = tbRepField.Text;
            pubMap.Field_AngleOfRep = tbFieldAngle.Text;
        }

    }
}
