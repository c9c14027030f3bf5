namespace GalvaLin
{
    partial class DlgRepStyle
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.garranexStylePath = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.tbStylePath = new System.Windows.Forms.TextBox();
            this.tbFieldStyle = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.garranexStylePath);
            this.groupBox1.Location = new System.Drawing.Point(12, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(310, 143);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Style设置";
            // 
            // garranexStylePath
            // 
            this.garranexStylePath.Location = new System.Drawing.Point(264, 96);
            this.garranexStylePath.Name = "garranexStylePath";
            this.garranexStylePath.Size = new System.Drawing.Size(31, 25);
            this.garranexStylePath.TabIndex = 33;
            this.garranexStylePath.Text = "...";
            this.garranexStylePath.UseVisualStyleBackColor = true;
            this.garranexStylePath.Click += new System.EventHandler(this.garranexStylePath_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(180, 170);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 30);
            this.buttonCancel.TabIndex = 29;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(25, 87);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 12);
            this.label6.TabIndex = 31;
            this.label6.Text = "ArcGis Style图例文件：";
            // 
            // tbStylePath
            // 
            this.tbStylePath.Location = new System.Drawing.Point(27, 113);
            this.tbStylePath.Name = "tbStylePath";
            this.tbStylePath.Size = new System.Drawing.Size(243, 21);
            this.tbStylePath.TabIndex = 32;
            // 
            // tbFieldStyle
            // 
            this.tbFieldStyle.Location = new System.Drawing.Point(121, 44);
            this.tbFieldStyle.Name = "tbFieldStyle";
            this.tbFieldStyle.Size = new System.Drawing.Size(149, 21);
            this.tbFieldStyle.TabIndex = 27;
            this.tbFieldStyle.Text = "LANTEREX_STYLE";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(75, 170);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 30);
            this.buttonOK.TabIndex = 28;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(25, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 30;
            this.label5.Text = "图例名称：";
            // 
            // DlgRepStyle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 212);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbStylePath);
            this.Controls.Add(this.tbFieldStyle);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgRepStyle";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Style符号化设置";
            this.Load += new System.EventHandler(this.DlgRepStyle_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox tbStylePath;
        private System.Windows.Forms.Button garranexStylePath;
        public System.Windows.Forms.TextBox tbFieldStyle;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label5;
    }
}
