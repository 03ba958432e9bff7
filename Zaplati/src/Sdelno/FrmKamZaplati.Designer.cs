namespace Sdelno
{
    partial class FrmKamZaplati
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
            this.eZveno = new System.Windows.Forms.TextBox();
            this.cbPera = new System.Windows.Forms.ComboBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.ckbZarabotki = new System.Windows.Forms.CheckBox();
            this.ckbBrigadi = new System.Windows.Forms.CheckBox();
            this.ckbFile = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(41, 13);
            label1.TabIndex = 6;
            label1.Text = "Звено:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 41);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(45, 13);
            label2.TabIndex = 8;
            label2.Text = "По код:";
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(63, 12);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(105, 20);
            this.eZveno.TabIndex = 7;
            // 
            // cbPera
            // 
            this.cbPera.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPera.DropDownWidth = 105;
            this.cbPera.FormattingEnabled = true;
            this.cbPera.Location = new System.Drawing.Point(63, 38);
            this.cbPera.Name = "cbPera";
            this.cbPera.Size = new System.Drawing.Size(105, 21);
            this.cbPera.TabIndex = 9;
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(93, 127);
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
            this.bOK.Location = new System.Drawing.Point(12, 127);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 10;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // ckbZarabotki
            // 
            this.ckbZarabotki.AutoSize = true;
            this.ckbZarabotki.Location = new System.Drawing.Point(12, 74);
            this.ckbZarabotki.Name = "ckbZarabotki";
            this.ckbZarabotki.Size = new System.Drawing.Size(80, 17);
            this.ckbZarabotki.TabIndex = 12;
            this.ckbZarabotki.Text = "Заработки";
            this.ckbZarabotki.UseVisualStyleBackColor = true;
            // 
            // ckbBrigadi
            // 
            this.ckbBrigadi.AutoSize = true;
            this.ckbBrigadi.Location = new System.Drawing.Point(100, 74);
            this.ckbBrigadi.Name = "ckbBrigadi";
            this.ckbBrigadi.Size = new System.Drawing.Size(68, 17);
            this.ckbBrigadi.TabIndex = 13;
            this.ckbBrigadi.Text = "Бригади";
            this.ckbBrigadi.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel1.Location = new System.Drawing.Point(0, 67);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(190, 1);
            panel1.TabIndex = 14;
            // 
            // panel2
            // 
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel2.Location = new System.Drawing.Point(0, 97);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(190, 1);
            panel2.TabIndex = 14;
            // 
            // ckbFile
            // 
            this.ckbFile.AutoSize = true;
            this.ckbFile.Location = new System.Drawing.Point(12, 104);
            this.ckbFile.Name = "ckbFile";
            this.ckbFile.Size = new System.Drawing.Size(108, 17);
            this.ckbFile.TabIndex = 15;
            this.ckbFile.Text = "Изход във файл";
            this.ckbFile.UseVisualStyleBackColor = true;
            // 
            // FrmKamZaplati
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(180, 162);
            this.Controls.Add(this.ckbFile);
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.Controls.Add(this.ckbBrigadi);
            this.Controls.Add(this.ckbZarabotki);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.cbPera);
            this.Controls.Add(label2);
            this.Controls.Add(this.eZveno);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmKamZaplati";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Заработки към заплати";
            this.Load += new System.EventHandler(this.FrmKamZaplati_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.ComboBox cbPera;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.CheckBox ckbZarabotki;
        private System.Windows.Forms.CheckBox ckbBrigadi;
        private System.Windows.Forms.CheckBox ckbFile;
    }
}
