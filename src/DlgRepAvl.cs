/*
 * Collects a folder path for AVL legend files. The "..." button fills the text box from a folder
 * browser. OK ends the modal dialog with DialogResult.OK only when that folder exists; otherwise
 * it shows an error and keeps the dialog open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcMapUI;

namespace GalvaLin
{
    public partial class DlgRepAvl : System.Windows.Forms.Form
    {
        public DlgRepAvl()
        {
            InitializeComponent();
        }

        private void garranexPathAvl_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog pFBD = new FolderBrowserDialog();
            DialogResult ret = pFBD.ShowDialog();
            if (ret == DialogResult.OK)
            {
                tbPathAvl.Text = pFBD.SelectedPath;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cancel closes without this check, because the designer gives that button
            // DialogResult.Cancel.
            if (!Directory.Exists(tbPathAvl.Text))
            {
                MessageBox.Show("指定Avl符号路径不存在！", "符号路径",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
