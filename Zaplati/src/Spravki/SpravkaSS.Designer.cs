namespace Zaplati.Spravki
{
    partial class SpravkaSS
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
            this.bVsichki = new System.Windows.Forms.Button();
            this.lIzbrani = new System.Windows.Forms.Label();
            this.lbPoleta = new System.Windows.Forms.ListBox();
            this.ckbObsto = new System.Windows.Forms.CheckBox();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.eDo = new System.Windows.Forms.TextBox();
            this.eOt = new System.Windows.Forms.TextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.bVsichki);
            panel1.Controls.Add(this.lIzbrani);
            panel1.Controls.Add(this.lbPoleta);
            panel1.Location = new System.Drawing.Point(12, 25);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(225, 160);
            panel1.TabIndex = 0;
            // 
            // bVsichki
            // 
            this.bVsichki.Location = new System.Drawing.Point(143, 128);
            this.bVsichki.Name = "bVsichki";
            this.bVsichki.Size = new System.Drawing.Size(75, 23);
            this.bVsichki.TabIndex = 4;
            this.bVsichki.Text = "Всички";
            this.bVsichki.UseVisualStyleBackColor = true;
            this.bVsichki.Click += new System.EventHandler(this.bVsichki_Click);
            // 
            // lIzbrani
            // 
            this.lIzbrani.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lIzbrani.AutoSize = true;
            this.lIzbrani.Location = new System.Drawing.Point(3, 135);
            this.lIzbrani.Name = "lIzbrani";
            this.lIzbrani.Size = new System.Drawing.Size(91, 13);
            this.lIzbrani.TabIndex = 3;
            this.lIzbrani.Text = "Избрани суми: 0";
            // 
            // lbPoleta
            // 
            this.lbPoleta.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPoleta.FormattingEnabled = true;
            this.lbPoleta.Location = new System.Drawing.Point(3, 3);
            this.lbPoleta.Name = "lbPoleta";
            this.lbPoleta.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbPoleta.Size = new System.Drawing.Size(215, 121);
            this.lbPoleta.TabIndex = 0;
            this.lbPoleta.SelectedIndexChanged += new System.EventHandler(this.lbPoleta_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(87, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(68, 13);
            label1.TabIndex = 4;
            label1.Text = "Стари суми:";
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(panel3);
            panel2.Controls.Add(this.ckbObsto);
            panel2.Controls.Add(this.eZveno);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(label6);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(this.eDo);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(this.eOt);
            panel2.Controls.Add(label2);
            panel2.Location = new System.Drawing.Point(12, 184);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(225, 95);
            panel2.TabIndex = 1;
            // 
            // panel3
            // 
            panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel3.Location = new System.Drawing.Point(-2, 48);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(225, 1);
            panel3.TabIndex = 8;
            // 
            // ckbObsto
            // 
            this.ckbObsto.AutoSize = true;
            this.ckbObsto.Location = new System.Drawing.Point(110, 20);
            this.ckbObsto.Name = "ckbObsto";
            this.ckbObsto.Size = new System.Drawing.Size(111, 17);
            this.ckbObsto.TabIndex = 7;
            this.ckbObsto.Text = "Само общи суми";
            this.ckbObsto.UseVisualStyleBackColor = true;
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(3, 18);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(86, 20);
            this.eZveno.TabIndex = 6;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(3, 2);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(41, 13);
            label5.TabIndex = 5;
            label5.Text = "Звено:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(62, 71);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(42, 13);
            label6.TabIndex = 4;
            label6.Text = "[мм-гг]";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(166, 71);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(42, 13);
            label4.TabIndex = 4;
            label4.Text = "[мм-гг]";
            // 
            // eDo
            // 
            this.eDo.Location = new System.Drawing.Point(110, 68);
            this.eDo.Name = "eDo";
            this.eDo.Size = new System.Drawing.Size(50, 20);
            this.eDo.TabIndex = 9;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(107, 52);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(25, 13);
            label3.TabIndex = 2;
            label3.Text = "До:";
            // 
            // eOt
            // 
            this.eOt.Location = new System.Drawing.Point(3, 68);
            this.eOt.Name = "eOt";
            this.eOt.Size = new System.Drawing.Size(50, 20);
            this.eOt.TabIndex = 8;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 52);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(23, 13);
            label2.TabIndex = 0;
            label2.Text = "От:";
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(162, 285);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 3;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(81, 285);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 2;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // SpravkaSS
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(249, 320);
            this.Controls.Add(panel2);
            this.Controls.Add(label1);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "SpravkaSS";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Справка 'Стари суми'";
            this.Load += new System.EventHandler(this.SpravkaSS_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.ListBox lbPoleta;
        private System.Windows.Forms.Label lIzbrani;
        private System.Windows.Forms.TextBox eOt;
        private System.Windows.Forms.TextBox eDo;
        private System.Windows.Forms.CheckBox ckbObsto;
        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.Button bVsichki;
    }
}
