namespace Zaplati
{
    partial class FrmZapovedOtp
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

        private void InitializeComponent()
        {
            System.Windows.Forms.Label label2;
            this.lIzbranFile = new System.Windows.Forms.Label();
            this.bOpenMak = new System.Windows.Forms.Button();
            this.cbMaket = new System.Windows.Forms.ComboBox();
            this.lInfo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.eZamestvast = new System.Windows.Forms.TextBox();
            this.bPechat = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 127);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(42, 13);
            label2.TabIndex = 9;
            label2.Text = "Макет:";
            // 
            // lIzbranFile
            // 
            this.lIzbranFile.AutoSize = true;
            this.lIzbranFile.Location = new System.Drawing.Point(12, 147);
            this.lIzbranFile.Name = "lIzbranFile";
            this.lIzbranFile.Size = new System.Drawing.Size(22, 13);
            this.lIzbranFile.TabIndex = 11;
            this.lIzbranFile.Text = "     ";
            // 
            // bOpenMak
            // 
            this.bOpenMak.Location = new System.Drawing.Point(249, 123);
            this.bOpenMak.Name = "bOpenMak";
            this.bOpenMak.Size = new System.Drawing.Size(31, 21);
            this.bOpenMak.TabIndex = 10;
            this.bOpenMak.Text = "...";
            this.bOpenMak.UseVisualStyleBackColor = true;
            this.bOpenMak.Click += new System.EventHandler(this.bOpenMak_Click);
            // 
            // cbMaket
            // 
            this.cbMaket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMaket.FormattingEnabled = true;
            this.cbMaket.Location = new System.Drawing.Point(60, 123);
            this.cbMaket.Name = "cbMaket";
            this.cbMaket.Size = new System.Drawing.Size(183, 21);
            this.cbMaket.TabIndex = 8;
            this.cbMaket.SelectedIndexChanged += new System.EventHandler(this.cbMaket_SelectedIndexChanged);
            // 
            // lInfo
            // 
            this.lInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lInfo.Location = new System.Drawing.Point(12, 9);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(268, 111);
            this.lInfo.TabIndex = 12;
            this.lInfo.Text = "label1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 172);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Заместващ:";
            // 
            // eZamestvast
            // 
            this.eZamestvast.Location = new System.Drawing.Point(87, 169);
            this.eZamestvast.Name = "eZamestvast";
            this.eZamestvast.Size = new System.Drawing.Size(193, 20);
            this.eZamestvast.TabIndex = 14;
            // 
            // bPechat
            // 
            this.bPechat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPechat.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bPechat.Location = new System.Drawing.Point(124, 195);
            this.bPechat.Name = "bPechat";
            this.bPechat.Size = new System.Drawing.Size(75, 23);
            this.bPechat.TabIndex = 15;
            this.bPechat.Text = "Печат";
            this.bPechat.UseVisualStyleBackColor = true;
            this.bPechat.Click += new System.EventHandler(this.bPechat_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(205, 195);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 16;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // FrmZapovedOtp
            // 
            this.AcceptButton = this.bPechat;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(292, 230);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bPechat);
            this.Controls.Add(this.eZamestvast);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.lIzbranFile);
            this.Controls.Add(this.bOpenMak);
            this.Controls.Add(label2);
            this.Controls.Add(this.cbMaket);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmZapovedOtp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Заповед отпуска";
            this.Load += new System.EventHandler(this.FrmZapovedOtp_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lIzbranFile;
        private System.Windows.Forms.Button bOpenMak;
        private System.Windows.Forms.ComboBox cbMaket;
        private System.Windows.Forms.Label lInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox eZamestvast;
        private System.Windows.Forms.Button bPechat;
        private System.Windows.Forms.Button bZatvori;
    }
}
