namespace Zaplati
{
    partial class FrmLSSnimka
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

        private System.Windows.Forms.PictureBox imgSnimka;
        private System.Windows.Forms.Button bDobavi;
        private System.Windows.Forms.Button bPredishna;
        private System.Windows.Forms.Button bSledvasta;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.OpenFileDialog ofdSnimka;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.TextBox eOpisanie;
        private System.Windows.Forms.RadioButton rbZapalvane;
        private System.Windows.Forms.RadioButton rbCenter;
        private System.Windows.Forms.RadioButton rbAuto;
        private System.Windows.Forms.Button bExport;
        private System.Windows.Forms.SaveFileDialog sfdSnimka;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imgSnimka = new System.Windows.Forms.PictureBox();
            this.bDobavi = new System.Windows.Forms.Button();
            this.bPredishna = new System.Windows.Forms.Button();
            this.bSledvasta = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.ofdSnimka = new System.Windows.Forms.OpenFileDialog();
            this.bZapazi = new System.Windows.Forms.Button();
            this.eOpisanie = new System.Windows.Forms.TextBox();
            this.rbZapalvane = new System.Windows.Forms.RadioButton();
            this.rbCenter = new System.Windows.Forms.RadioButton();
            this.rbAuto = new System.Windows.Forms.RadioButton();
            this.bExport = new System.Windows.Forms.Button();
            this.sfdSnimka = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.imgSnimka)).BeginInit();
            this.SuspendLayout();
            // 
            // imgSnimka
            // 
            this.imgSnimka.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imgSnimka.Location = new System.Drawing.Point(12, 12);
            this.imgSnimka.Name = "imgSnimka";
            this.imgSnimka.Size = new System.Drawing.Size(268, 173);
            this.imgSnimka.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgSnimka.TabIndex = 0;
            this.imgSnimka.TabStop = false;
            // 
            // bDobavi
            // 
            this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bDobavi.Location = new System.Drawing.Point(23, 298);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new System.Drawing.Size(75, 23);
            this.bDobavi.TabIndex = 1;
            this.bDobavi.Text = "Добави";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
            // 
            // bPredishna
            // 
            this.bPredishna.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bPredishna.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bPredishna.Location = new System.Drawing.Point(104, 214);
            this.bPredishna.Name = "bPredishna";
            this.bPredishna.Size = new System.Drawing.Size(35, 23);
            this.bPredishna.TabIndex = 2;
            this.bPredishna.Text = "<";
            this.bPredishna.UseVisualStyleBackColor = true;
            this.bPredishna.Click += new System.EventHandler(this.bPredishna_Click);
            // 
            // bSledvasta
            // 
            this.bSledvasta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bSledvasta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bSledvasta.Location = new System.Drawing.Point(153, 214);
            this.bSledvasta.Name = "bSledvasta";
            this.bSledvasta.Size = new System.Drawing.Size(35, 23);
            this.bSledvasta.TabIndex = 3;
            this.bSledvasta.Text = ">";
            this.bSledvasta.UseVisualStyleBackColor = true;
            this.bSledvasta.Click += new System.EventHandler(this.bSledvasta_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bIztrii.Location = new System.Drawing.Point(195, 298);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 4;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // ofdSnimka
            // 
            this.ofdSnimka.Filter = "Изображения|*.jpg;*.bmp;*.gif";
            this.ofdSnimka.RestoreDirectory = true;
            this.ofdSnimka.Title = "Изберете снимка";
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bZapazi.Location = new System.Drawing.Point(109, 298);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 5;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // eOpisanie
            // 
            this.eOpisanie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eOpisanie.Location = new System.Drawing.Point(12, 243);
            this.eOpisanie.Multiline = true;
            this.eOpisanie.Name = "eOpisanie";
            this.eOpisanie.Size = new System.Drawing.Size(268, 49);
            this.eOpisanie.TabIndex = 6;
            this.eOpisanie.TextChanged += new System.EventHandler(this.eOpisanie_TextChanged);
            // 
            // rbZapalvane
            // 
            this.rbZapalvane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbZapalvane.AutoSize = true;
            this.rbZapalvane.Location = new System.Drawing.Point(189, 191);
            this.rbZapalvane.Name = "rbZapalvane";
            this.rbZapalvane.Size = new System.Drawing.Size(81, 17);
            this.rbZapalvane.TabIndex = 7;
            this.rbZapalvane.Text = "Запълване";
            this.rbZapalvane.UseVisualStyleBackColor = true;
            this.rbZapalvane.CheckedChanged += new System.EventHandler(this.rbZapalvane_CheckedChanged);
            // 
            // rbCenter
            // 
            this.rbCenter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbCenter.AutoSize = true;
            this.rbCenter.Location = new System.Drawing.Point(120, 191);
            this.rbCenter.Name = "rbCenter";
            this.rbCenter.Size = new System.Drawing.Size(63, 17);
            this.rbCenter.TabIndex = 8;
            this.rbCenter.Text = "Център";
            this.rbCenter.UseVisualStyleBackColor = true;
            this.rbCenter.CheckedChanged += new System.EventHandler(this.rbZapalvane_CheckedChanged);
            // 
            // rbAuto
            // 
            this.rbAuto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbAuto.AutoSize = true;
            this.rbAuto.Checked = true;
            this.rbAuto.Location = new System.Drawing.Point(23, 191);
            this.rbAuto.Name = "rbAuto";
            this.rbAuto.Size = new System.Drawing.Size(91, 17);
            this.rbAuto.TabIndex = 9;
            this.rbAuto.TabStop = true;
            this.rbAuto.Text = "Автоматично";
            this.rbAuto.UseVisualStyleBackColor = true;
            this.rbAuto.CheckedChanged += new System.EventHandler(this.rbZapalvane_CheckedChanged);
            // 
            // bExport
            // 
            this.bExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bExport.Location = new System.Drawing.Point(23, 214);
            this.bExport.Name = "bExport";
            this.bExport.Size = new System.Drawing.Size(75, 23);
            this.bExport.TabIndex = 10;
            this.bExport.Text = "Експорт";
            this.bExport.UseVisualStyleBackColor = true;
            this.bExport.Click += new System.EventHandler(this.bExport_Click);
            // 
            // sfdSnimka
            // 
            this.sfdSnimka.DefaultExt = "jpeg";
            this.sfdSnimka.Filter = "JPEG Файлове|*.jpeg";
            this.sfdSnimka.RestoreDirectory = true;
            this.sfdSnimka.Title = "Изберете път и име за снимката";
            // 
            // FrmLSSnimka
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 333);
            this.Controls.Add(this.bExport);
            this.Controls.Add(this.rbAuto);
            this.Controls.Add(this.rbCenter);
            this.Controls.Add(this.rbZapalvane);
            this.Controls.Add(this.eOpisanie);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.bSledvasta);
            this.Controls.Add(this.bPredishna);
            this.Controls.Add(this.bDobavi);
            this.Controls.Add(this.imgSnimka);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FrmLSSnimka";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmLSSnimka";
            this.Load += new System.EventHandler(this.FrmLSSnimka_Load);
            this.SizeChanged += new System.EventHandler(this.FrmLSSnimka_SizeChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmLSSnimka_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.imgSnimka)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
