namespace Sdelno
{
    partial class FrmSebestoinosti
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
                components.Dispose();
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bZatvori = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.cbDanni = new System.Windows.Forms.ComboBox();
            this.rbKlienti = new System.Windows.Forms.RadioButton();
            this.rbPorachki = new System.Windows.Forms.RadioButton();
            this.lbZa = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(154, 193);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 11;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(73, 193);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 10;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // cbDanni
            // 
            this.cbDanni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDanni.FormattingEnabled = true;
            this.cbDanni.Location = new System.Drawing.Point(12, 35);
            this.cbDanni.Name = "cbDanni";
            this.cbDanni.Size = new System.Drawing.Size(217, 21);
            this.cbDanni.TabIndex = 12;
            this.cbDanni.SelectedIndexChanged += new System.EventHandler(this.cbDanni_SelectedIndexChanged);
            // 
            // rbKlienti
            // 
            this.rbKlienti.AutoSize = true;
            this.rbKlienti.Location = new System.Drawing.Point(12, 12);
            this.rbKlienti.Name = "rbKlienti";
            this.rbKlienti.Size = new System.Drawing.Size(83, 17);
            this.rbKlienti.TabIndex = 13;
            this.rbKlienti.Text = "По клиенти";
            this.rbKlienti.UseVisualStyleBackColor = true;
            this.rbKlienti.CheckedChanged += new System.EventHandler(this.rbKlienti_CheckedChanged);
            // 
            // rbPorachki
            // 
            this.rbPorachki.AutoSize = true;
            this.rbPorachki.Location = new System.Drawing.Point(145, 12);
            this.rbPorachki.Name = "rbPorachki";
            this.rbPorachki.Size = new System.Drawing.Size(84, 17);
            this.rbPorachki.TabIndex = 14;
            this.rbPorachki.Text = "По поръчки";
            this.rbPorachki.UseVisualStyleBackColor = true;
            // 
            // lbZa
            // 
            this.lbZa.FormattingEnabled = true;
            this.lbZa.IntegralHeight = false;
            this.lbZa.Location = new System.Drawing.Point(12, 62);
            this.lbZa.Name = "lbZa";
            this.lbZa.Size = new System.Drawing.Size(217, 125);
            this.lbZa.TabIndex = 15;
            this.lbZa.DoubleClick += new System.EventHandler(this.lbZa_DoubleClick);
            // 
            // FrmSebestoinosti
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(241, 228);
            this.Controls.Add(this.lbZa);
            this.Controls.Add(this.rbPorachki);
            this.Controls.Add(this.rbKlienti);
            this.Controls.Add(this.cbDanni);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSebestoinosti";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Изчисляване на себестойности";
            this.Load += new System.EventHandler(this.FrmSebestoinosti_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.ComboBox cbDanni;
        private System.Windows.Forms.RadioButton rbKlienti;
        private System.Windows.Forms.RadioButton rbPorachki;
        private System.Windows.Forms.ListBox lbZa;
    }
}
