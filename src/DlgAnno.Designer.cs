namespace GalvaLin
{
    partial class DlgAnno
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tbAnnField = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.lblScale = new System.Windows.Forms.Label();
            this.cmbScale = new System.Windows.Forms.ComboBox();
            this.lblEngine = new System.Windows.Forms.Label();
            this.cmbEngine = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbFieldRotate = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labFont = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.garranexSymbol = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFieldVert = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(186, 296);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 25);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // tbAnnField
            // 
            this.tbAnnField.Location = new System.Drawing.Point(125, 25);
            this.tbAnnField.Name = "tbAnnField";
            this.tbAnnField.Size = new System.Drawing.Size(160, 21);
            this.tbAnnField.TabIndex = 5;
            this.tbAnnField.Text = "LANTEREX_LABEL";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(68, 296);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 25);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(17, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 9;
            this.label9.Text = "标注字段：";
            // 
            // lblScale
            // 
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new System.Drawing.Point(17, 26);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(77, 12);
            this.lblScale.TabIndex = 11;
            this.lblScale.Text = "参考比例尺：";
            // 
            // cmbScale
            // 
            this.cmbScale.FormattingEnabled = true;
            this.cmbScale.Items.AddRange(new object[] {
            "无",
            "1:1,000",
            "1:2,000",
            "1:5,000",
            "1:10,000",
            "1:25,000",
            "1:50,000",
            "1:100,000",
            "1:200,000",
            "1:250,000",
            "1:500,000",
            "1:1,000,000",
            "1:2,000,000",
            "1:5,000,000",
            "1:10,000,000"});
            this.cmbScale.Location = new System.Drawing.Point(125, 23);
            this.cmbScale.Name = "cmbScale";
            this.cmbScale.Size = new System.Drawing.Size(160, 20);
            this.cmbScale.TabIndex = 12;
            // 
            // lblEngine
            // 
            this.lblEngine.AutoSize = true;
            this.lblEngine.Location = new System.Drawing.Point(17, 61);
            this.lblEngine.Name = "lblEngine";
            this.lblEngine.Size = new System.Drawing.Size(65, 12);
            this.lblEngine.TabIndex = 13;
            this.lblEngine.Text = "标注引擎：";
            // 
            // cmbEngine
            // 
            this.cmbEngine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEngine.FormattingEnabled = true;
            this.cmbEngine.Items.AddRange(new object[] {
            "Standard Label Engine",
            "Maplex Label Engine"});
            this.cmbEngine.Location = new System.Drawing.Point(125, 58);
            this.cmbEngine.Name = "cmbEngine";
            this.cmbEngine.Size = new System.Drawing.Size(160, 20);
            this.cmbEngine.TabIndex = 14;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbEngine);
            this.groupBox1.Controls.Add(this.lblEngine);
            this.groupBox1.Controls.Add(this.lblScale);
            this.groupBox1.Controls.Add(this.cmbScale);
            this.groupBox1.Location = new System.Drawing.Point(14, 200);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(308, 90);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "引擎：";
            // 
            // tbFieldRotate
            // 
            this.tbFieldRotate.Location = new System.Drawing.Point(125, 96);
            this.tbFieldRotate.Name = "tbFieldRotate";
            this.tbFieldRotate.Size = new System.Drawing.Size(160, 21);
            this.tbFieldRotate.TabIndex = 17;
            this.tbFieldRotate.Text = "LANTEREX_ANGLE";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labFont);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.garranexSymbol);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.tbFieldVert);
            this.groupBox2.Controls.Add(this.tbAnnField);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.tbFieldRotate);
            this.groupBox2.Location = new System.Drawing.Point(14, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(308, 182);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "标注：";
            // 
            // labFont
            // 
            this.labFont.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labFont.Location = new System.Drawing.Point(125, 134);
            this.labFont.Name = "labFont";
            this.labFont.Size = new System.Drawing.Size(115, 30);
            this.labFont.TabIndex = 23;
            this.labFont.Text = "标注文字ABc";
            this.labFont.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 143);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 22;
            this.label3.Text = "默认符号：";
            // 
            // garranexSymbol
            // 
            this.garranexSymbol.Location = new System.Drawing.Point(246, 134);
            this.garranexSymbol.Name = "garranexSymbol";
            this.garranexSymbol.Size = new System.Drawing.Size(39, 30);
            this.garranexSymbol.TabIndex = 18;
            this.garranexSymbol.Text = "符号";
            this.garranexSymbol.UseVisualStyleBackColor = true;
            this.garranexSymbol.Click += new System.EventHandler(this.garranexSymbol_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 99);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 21;
            this.label2.Text = "旋转角度：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 20;
            this.label1.Text = "排列方向：";
            // 
            // tbFieldVert
            // 
            this.tbFieldVert.Location = new System.Drawing.Point(125, 60);
            this.tbFieldVert.Name = "tbFieldVert";
            this.tbFieldVert.Size = new System.Drawing.Size(160, 21);
            this.tbFieldVert.TabIndex = 19;
            this.tbFieldVert.Text = "LANTEREX_ALIGN";
            // 
            // DlgAnno
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 326);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAnno";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "标注设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.TextBox tbAnnField;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblScale;
        public System.Windows.Forms.ComboBox cmbScale;
        private System.Windows.Forms.Label lblEngine;
        public System.Windows.Forms.ComboBox cmbEngine;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.TextBox tbFieldRotate;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.TextBox tbFieldVert;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button garranexSymbol;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labFont;
    }
}
