namespace Zaplati
{
    partial class FrmOSPragove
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
            this.cbKvGrupa = new System.Windows.Forms.ComboBox();
            this.eKvGrupaIme = new System.Windows.Forms.TextBox();
            this.eOidIme = new System.Windows.Forms.TextBox();
            this.eOSPrag = new System.Windows.Forms.TextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.cbOidN = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(this.cbOidN);
            groupBox1.Controls.Add(this.cbKvGrupa);
            groupBox1.Controls.Add(this.eKvGrupaIme);
            groupBox1.Controls.Add(this.eOidIme);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(352, 72);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "Критерии";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(6, 48);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(45, 13);
            label3.TabIndex = 5;
            label3.Text = "№ КГП:";
            // 
            // cbKvGrupa
            // 
            this.cbKvGrupa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKvGrupa.FormattingEnabled = true;
            this.cbKvGrupa.Location = new System.Drawing.Point(61, 44);
            this.cbKvGrupa.Name = "cbKvGrupa";
            this.cbKvGrupa.Size = new System.Drawing.Size(34, 21);
            this.cbKvGrupa.TabIndex = 4;
            this.cbKvGrupa.SelectedIndexChanged += new System.EventHandler(this.cbKvGrupa_SelectedIndexChanged);
            // 
            // eKvGrupaIme
            // 
            this.eKvGrupaIme.Location = new System.Drawing.Point(193, 45);
            this.eKvGrupaIme.MaxLength = 20;
            this.eKvGrupaIme.Name = "eKvGrupaIme";
            this.eKvGrupaIme.ReadOnly = true;
            this.eKvGrupaIme.Size = new System.Drawing.Size(153, 20);
            this.eKvGrupaIme.TabIndex = 3;
            // 
            // eOidIme
            // 
            this.eOidIme.Location = new System.Drawing.Point(193, 19);
            this.eOidIme.MaxLength = 20;
            this.eOidIme.Name = "eOidIme";
            this.eOidIme.Size = new System.Drawing.Size(153, 20);
            this.eOidIme.TabIndex = 3;
            this.eOidIme.TextChanged += new System.EventHandler(this.eOidIme_TextChanged);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(101, 48);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(86, 13);
            label4.TabIndex = 2;
            label4.Text = "Наименование:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(101, 22);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(86, 13);
            label2.TabIndex = 2;
            label2.Text = "Наименование:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 22);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(49, 13);
            label1.TabIndex = 0;
            label1.Text = "№ ОИД:";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.eOSPrag);
            groupBox2.Controls.Add(label5);
            groupBox2.Location = new System.Drawing.Point(12, 90);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(352, 45);
            groupBox2.TabIndex = 3;
            groupBox2.TabStop = false;
            groupBox2.Text = "Данни";
            // 
            // eOSPrag
            // 
            this.eOSPrag.Location = new System.Drawing.Point(119, 19);
            this.eOSPrag.Name = "eOSPrag";
            this.eOSPrag.Size = new System.Drawing.Size(66, 20);
            this.eOSPrag.TabIndex = 1;
            this.eOSPrag.TextChanged += new System.EventHandler(this.eOSPrag_TextChanged);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(6, 22);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(107, 13);
            label5.TabIndex = 0;
            label5.Text = "Осигурителен праг:";
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(289, 141);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 0;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(208, 141);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 1;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // cbOidN
            // 
            this.cbOidN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOidN.FormattingEnabled = true;
            this.cbOidN.Location = new System.Drawing.Point(61, 19);
            this.cbOidN.Name = "cbOidN";
            this.cbOidN.Size = new System.Drawing.Size(34, 21);
            this.cbOidN.TabIndex = 4;
            this.cbOidN.SelectedIndexChanged += new System.EventHandler(this.cbOidN_SelectedIndexChanged);
            // 
            // FrmOSPragove
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(376, 176);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmOSPragove";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Осигурителни прагове";
            this.Load += new System.EventHandler(this.FrmOSPragove_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.TextBox eOidIme;
        private System.Windows.Forms.ComboBox cbKvGrupa;
        private System.Windows.Forms.TextBox eKvGrupaIme;
        private System.Windows.Forms.TextBox eOSPrag;
        private System.Windows.Forms.ComboBox cbOidN;
    }
}
