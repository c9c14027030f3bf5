/*
 * Edits the shared annotation settings kept on pubMap: label, alignment and angle field names plus
 * a default text symbol. The constructor makes sure a default symbol exists, ShowOption loads the
 * current values into the controls and shows the form modally, and the symbol button swaps in a
 * new symbol and refreshes the preview label. Values go back to pubMap only through the OK
 * handler, so cancelling leaves them unchanged.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.DisplayUI;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GalvaLin
{
    public partial class DlgAnno : Form
    {
        /// <summary>
        /// Symbol being edited; it starts as pubMap's default and is written back to pubMap only
        /// when OK is clicked.
        /// </summary>
        public ITextSymbol pDefaultSym;

        public DlgAnno()
        {
            InitializeComponent();
            
            // Creates the shared default once (angle 0, size 8), so ShowOption and later dialogs
            // always find a symbol to preview.
            if (pubMap.Symbol_pDefAnno == null)
            {
                //创建默认文本符号
                pubMap.Symbol_pDefAnno = new TextSymbol();
                pubMap.Symbol_pDefAnno.Angle = 0;
                pubMap.Symbol_pDefAnno.Size = 8;
            }
        }
        public DialogResult ShowOption(IMap pMap)
        {
            if (pMap == null)
            {
                // A null map returns No without showing the form.
                return DialogResult.No;
            }
       
            tbAnnField.Text = pubMap.Field_LabelOfAnno;
            tbFieldVert.Text = pubMap.Field_AlignOfAnno;
            tbFieldRotate.Text = pubMap.Field_AngleOfAnno;

            pDefaultSym = pubMap.Symbol_pDefAnno;
            UpdateFontLabel(pDefaultSym);
            //标注引擎
            IAnnotateMap pAnnoMap = pMap.AnnotationEngine;
            // An engine whose name contains "Maplex" selects the second list entry; any other
            // engine selects the first.
            if (pAnnoMap.Name.Contains("Maplex"))
            {
                cmbEngine.SelectedIndex = 1;
            }
            else
            {
                cmbEngine.SelectedIndex = 0;
            }
            //比例尺
            if (pMap.ReferenceScale > 0)
            {
                // "N" uses the current culture's grouping and two decimals, so a scale of 5000
                // shows as 1:5,000.00 under an English culture.
                string strScale = string.Format("{0:N}", pMap.ReferenceScale);
                cmbScale.Text = "1:" + strScale;
            }
            else
            {
                // A reference scale of zero or less is shown as 1:1.
                cmbScale.Text = "1:1";
            }


            return ShowDialog();
          
        }

        private void garranexSymbol_Click(object sender, EventArgs e)
        {
            if (pDefaultSym == null) return;

            //创建一个常用符号选择器
            ISymbolSelector pSymSel = new SymbolSelector();
            // The current symbol sits at index 0 of the selector, and SelectSymbol(0) returns true
            // only when the user accepts a choice.
            pSymSel.AddSymbol(pDefaultSym as ISymbol);

            if (pSymSel.SelectSymbol(0))
            {
                pDefaultSym = (ITextSymbol)pSymSel.GetSymbolAt(0);
                UpdateFontLabel(pDefaultSym);

            }
        }

        void UpdateFontLabel(ITextSymbol pSym)
        {
            if (pSym == null)
            {
                return;
            }
            // Flags are combined from Regular, so a bold, underlined font gives Bold | Underline.
            var fs = System.Drawing.FontStyle.Regular;
            if (pSym.Font.Italic) fs = System.Drawing.FontStyle.Italic;
            if (pSym.Font.Bold) fs |= System.Drawing.FontStyle.Bold;
            if (pSym.Font.Strikethrough) fs |= System.Drawing.FontStyle.Strikeout;
            if (pSym.Font.Underline) fs |= System.Drawing.FontStyle.Underline;
            labFont.Font = new Font(pSym.Font.Name, Convert.ToSingle(pSym.Size), fs);
            // The symbol's colour is read as an OLE colour value.
            labFont.ForeColor = ColorTranslator.FromOle((int)pSym.Color.RGB);
 
        }

        /// <summary>
        /// The engine and scale choices are not stored here; they stay readable through the public
        /// combo boxes after the dialog closes.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            pubMap.Field_LabelOfAnno = tbAnnField.Text;
            pubMap.Field_AlignOfAnno = tbFieldVert.Text;
            pubMap.Field_AngleOfAnno = tbFieldRotate.Text;
            pubMap.Symbol_pDefAnno = pDefaultSym;

        }
    }
}
