namespace Zaplati
{
    partial class FrmVanshniDanni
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
            this.rbEgn = new System.Windows.Forms.RadioButton();
            this.rbSlNo = new System.Windows.Forms.RadioButton();
            this.lSlNo = new System.Windows.Forms.Label();
            this.cbPero = new System.Windows.Forms.ComboBox();
            this.bIzberi = new System.Windows.Forms.Button();
            this.eFile = new System.Windows.Forms.TextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.rbProekt = new System.Windows.Forms.RadioButton();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.rbProekt);
            panel1.Controls.Add(this.rbEgn);
            panel1.Controls.Add(this.rbSlNo);
            panel1.Controls.Add(this.lSlNo);
            panel1.Controls.Add(this.cbPero);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.bIzberi);
            panel1.Controls.Add(this.eFile);
            panel1.Controls.Add(label1);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(268, 157);
            panel1.TabIndex = 0;
            // 
            // rbEgn
            // 
            this.rbEgn.AutoSize = true;
            this.rbEgn.Location = new System.Drawing.Point(3, 105);
            this.rbEgn.Name = "rbEgn";
            this.rbEgn.Size = new System.Drawing.Size(43, 17);
            this.rbEgn.TabIndex = 7;
            this.rbEgn.TabStop = true;
            this.rbEgn.Text = "Егн";
            this.rbEgn.UseVisualStyleBackColor = true;
            // 
            // rbSlNo
            // 
            this.rbSlNo.AutoSize = true;
            this.rbSlNo.Checked = true;
            this.rbSlNo.Location = new System.Drawing.Point(3, 82);
            this.rbSlNo.Name = "rbSlNo";
            this.rbSlNo.Size = new System.Drawing.Size(110, 17);
            this.rbSlNo.TabIndex = 6;
            this.rbSlNo.TabStop = true;
            this.rbSlNo.Text = "Служебен номер";
            this.rbSlNo.UseVisualStyleBackColor = true;
            // 
            // lSlNo
            // 
            this.lSlNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lSlNo.AutoSize = true;
            this.lSlNo.Location = new System.Drawing.Point(4, 131);
            this.lSlNo.Name = "lSlNo";
            this.lSlNo.Size = new System.Drawing.Size(0, 13);
            this.lSlNo.TabIndex = 5;
            // 
            // cbPero
            // 
            this.cbPero.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPero.FormattingEnabled = true;
            this.cbPero.Location = new System.Drawing.Point(3, 55);
            this.cbPero.Name = "cbPero";
            this.cbPero.Size = new System.Drawing.Size(227, 21);
            this.cbPero.TabIndex = 4;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 39);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(36, 13);
            label2.TabIndex = 3;
            label2.Text = "Перо:";
            // 
            // bIzberi
            // 
            this.bIzberi.Location = new System.Drawing.Point(236, 14);
            this.bIzberi.Name = "bIzberi";
            this.bIzberi.Size = new System.Drawing.Size(25, 23);
            this.bIzberi.TabIndex = 2;
            this.bIzberi.Text = "...";
            this.bIzberi.UseVisualStyleBackColor = true;
            this.bIzberi.Click += new System.EventHandler(this.bIzberi_Click);
            // 
            // eFile
            // 
            this.eFile.Location = new System.Drawing.Point(3, 16);
            this.eFile.Name = "eFile";
            this.eFile.Size = new System.Drawing.Size(227, 20);
            this.eFile.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(119, 13);
            label1.TabIndex = 0;
            label1.Text = "Файл с входни данни:";
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(205, 175);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 2;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(124, 175);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // rbProekt
            // 
            this.rbProekt.AutoSize = true;
            this.rbProekt.Location = new System.Drawing.Point(3, 128);
            this.rbProekt.Name = "rbProekt";
            this.rbProekt.Size = new System.Drawing.Size(62, 17);
            this.rbProekt.TabIndex = 8;
            this.rbProekt.TabStop = true;
            this.rbProekt.Text = "Проект";
            this.rbProekt.UseVisualStyleBackColor = true;
            // 
            // FrmVanshniDanni
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(292, 210);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmVanshniDanni";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Външни данни";
            this.Load += new System.EventHandler(this.FrmVanshniDanni_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.ComboBox cbPero;
        private System.Windows.Forms.Button bIzberi;
        private System.Windows.Forms.TextBox eFile;
        private System.Windows.Forms.Label lSlNo;
        private System.Windows.Forms.RadioButton rbSlNo;
        private System.Windows.Forms.RadioButton rbEgn;
        private System.Windows.Forms.RadioButton rbProekt;
    }
}
