namespace Sdelno
{
    partial class FrmNomKoef
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.eKoef = new System.Windows.Forms.TextBox();
            this.lbKoef = new System.Windows.Forms.ListBox();
            this.bDobavi = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.eKoefRedac = new System.Windows.Forms.TextBox();
            this.ckbOtrDni = new System.Windows.Forms.CheckBox();
            this.ckbBroi = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(72, 13);
            label1.TabIndex = 0;
            label1.Text = "Коефициент:";
            // 
            // eKoef
            // 
            this.eKoef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eKoef.Location = new System.Drawing.Point(12, 25);
            this.eKoef.Name = "eKoef";
            this.eKoef.Size = new System.Drawing.Size(237, 20);
            this.eKoef.TabIndex = 1;
            // 
            // lbKoef
            // 
            this.lbKoef.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbKoef.FormattingEnabled = true;
            this.lbKoef.IntegralHeight = false;
            this.lbKoef.Location = new System.Drawing.Point(12, 51);
            this.lbKoef.Name = "lbKoef";
            this.lbKoef.Size = new System.Drawing.Size(237, 161);
            this.lbKoef.TabIndex = 2;
            this.lbKoef.SelectedIndexChanged += new System.EventHandler(this.lbKoef_SelectedIndexChanged);
            this.lbKoef.DoubleClick += new System.EventHandler(this.lbKoef_DoubleClick);
            // 
            // bDobavi
            // 
            this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bDobavi.Location = new System.Drawing.Point(12, 241);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new System.Drawing.Size(75, 23);
            this.bDobavi.TabIndex = 3;
            this.bDobavi.Text = "Добави";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bIztrii.Location = new System.Drawing.Point(93, 241);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 4;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(174, 241);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 5;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // eKoefRedac
            // 
            this.eKoefRedac.AcceptsReturn = true;
            this.eKoefRedac.Location = new System.Drawing.Point(12, 81);
            this.eKoefRedac.Name = "eKoefRedac";
            this.eKoefRedac.Size = new System.Drawing.Size(237, 20);
            this.eKoefRedac.TabIndex = 6;
            this.eKoefRedac.Visible = false;
            this.eKoefRedac.Leave += new System.EventHandler(this.eKoefRedac_Leave);
            this.eKoefRedac.KeyUp += new System.Windows.Forms.KeyEventHandler(this.eKoefRedac_KeyUp);
            // 
            // ckbOtrDni
            // 
            this.ckbOtrDni.AutoSize = true;
            this.ckbOtrDni.Enabled = false;
            this.ckbOtrDni.Location = new System.Drawing.Point(12, 218);
            this.ckbOtrDni.Name = "ckbOtrDni";
            this.ckbOtrDni.Size = new System.Drawing.Size(93, 17);
            this.ckbOtrDni.TabIndex = 7;
            this.ckbOtrDni.Text = "от отраб. дни";
            this.ckbOtrDni.UseVisualStyleBackColor = true;
            this.ckbOtrDni.CheckedChanged += new System.EventHandler(this.ckbOtrDni_CheckedChanged);
            // 
            // ckbBroi
            // 
            this.ckbBroi.AutoSize = true;
            this.ckbBroi.Enabled = false;
            this.ckbBroi.Location = new System.Drawing.Point(128, 218);
            this.ckbBroi.Name = "ckbBroi";
            this.ckbBroi.Size = new System.Drawing.Size(121, 17);
            this.ckbBroi.TabIndex = 8;
            this.ckbBroi.Text = "от брой служители";
            this.ckbBroi.UseVisualStyleBackColor = true;
            this.ckbBroi.CheckedChanged += new System.EventHandler(this.ckbBroi_CheckedChanged);
            // 
            // FrmNomKoef
            // 
            this.AcceptButton = this.bDobavi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(261, 276);
            this.Controls.Add(this.ckbBroi);
            this.Controls.Add(this.ckbOtrDni);
            this.Controls.Add(this.eKoefRedac);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.bDobavi);
            this.Controls.Add(this.lbKoef);
            this.Controls.Add(this.eKoef);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNomKoef";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Номенклатура коефициенти";
            this.Load += new System.EventHandler(this.FrmNomKoef_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox eKoef;
        private System.Windows.Forms.ListBox lbKoef;
        private System.Windows.Forms.Button bDobavi;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.TextBox eKoefRedac;
        private System.Windows.Forms.CheckBox ckbOtrDni;
        private System.Windows.Forms.CheckBox ckbBroi;

    }
}
