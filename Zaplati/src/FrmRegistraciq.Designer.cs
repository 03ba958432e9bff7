namespace Zaplati
{
    partial class FrmRegistraciq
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
            this.label1 = new System.Windows.Forms.Label();
            this.eFirma = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.eIDNomer = new System.Windows.Forms.TextBox();
            this.eRegKliuch = new System.Windows.Forms.TextBox();
            this.bRegistrirai = new System.Windows.Forms.Button();
            this.clbModuli = new System.Windows.Forms.CheckedListBox();
            this.eBroiFirmi = new System.Windows.Forms.TextBox();
            this.eBroiStancii = new System.Windows.Forms.TextBox();
            this.bZapazi = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 79);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(144, 13);
            label2.TabIndex = 3;
            label2.Text = "Идентификационен номер:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 118);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(121, 13);
            label3.TabIndex = 5;
            label3.Text = "Регистрационен ключ:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(242, 50);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(48, 13);
            label4.TabIndex = 8;
            label4.Text = "Модули:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(242, 9);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(72, 13);
            label5.TabIndex = 10;
            label5.Text = "Брой фирми:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(345, 9);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(79, 13);
            label6.TabIndex = 10;
            label6.Text = "Брой станции:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Име на фирмата:";
            // 
            // eFirma
            // 
            this.eFirma.Location = new System.Drawing.Point(12, 25);
            this.eFirma.Name = "eFirma";
            this.eFirma.Size = new System.Drawing.Size(211, 20);
            this.eFirma.TabIndex = 1;
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(80, 51);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(85, 25);
            this.bOK.TabIndex = 2;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // eIDNomer
            // 
            this.eIDNomer.Location = new System.Drawing.Point(12, 95);
            this.eIDNomer.Name = "eIDNomer";
            this.eIDNomer.ReadOnly = true;
            this.eIDNomer.Size = new System.Drawing.Size(211, 20);
            this.eIDNomer.TabIndex = 4;
            // 
            // eRegKliuch
            // 
            this.eRegKliuch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.eRegKliuch.Enabled = false;
            this.eRegKliuch.Location = new System.Drawing.Point(12, 134);
            this.eRegKliuch.Name = "eRegKliuch";
            this.eRegKliuch.Size = new System.Drawing.Size(211, 20);
            this.eRegKliuch.TabIndex = 1;
            // 
            // bRegistrirai
            // 
            this.bRegistrirai.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bRegistrirai.Enabled = false;
            this.bRegistrirai.Location = new System.Drawing.Point(80, 160);
            this.bRegistrirai.Name = "bRegistrirai";
            this.bRegistrirai.Size = new System.Drawing.Size(85, 23);
            this.bRegistrirai.TabIndex = 6;
            this.bRegistrirai.Text = "Регистрирай";
            this.bRegistrirai.UseVisualStyleBackColor = true;
            this.bRegistrirai.Click += new System.EventHandler(this.bRegistrirai_Click);
            // 
            // clbModuli
            // 
            this.clbModuli.FormattingEnabled = true;
            this.clbModuli.IntegralHeight = false;
            this.clbModuli.Location = new System.Drawing.Point(245, 66);
            this.clbModuli.Name = "clbModuli";
            this.clbModuli.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clbModuli.Size = new System.Drawing.Size(190, 88);
            this.clbModuli.TabIndex = 9;
            // 
            // eBroiFirmi
            // 
            this.eBroiFirmi.Location = new System.Drawing.Point(245, 25);
            this.eBroiFirmi.Name = "eBroiFirmi";
            this.eBroiFirmi.ReadOnly = true;
            this.eBroiFirmi.Size = new System.Drawing.Size(87, 20);
            this.eBroiFirmi.TabIndex = 11;
            // 
            // eBroiStancii
            // 
            this.eBroiStancii.Location = new System.Drawing.Point(348, 25);
            this.eBroiStancii.Name = "eBroiStancii";
            this.eBroiStancii.ReadOnly = true;
            this.eBroiStancii.Size = new System.Drawing.Size(87, 20);
            this.eBroiStancii.TabIndex = 11;
            // 
            // bZapazi
            // 
            this.bZapazi.Enabled = false;
            this.bZapazi.Location = new System.Drawing.Point(302, 160);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(85, 23);
            this.bZapazi.TabIndex = 12;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // FrmRegistraciq
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(447, 195);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.eBroiStancii);
            this.Controls.Add(this.eBroiFirmi);
            this.Controls.Add(label6);
            this.Controls.Add(label5);
            this.Controls.Add(this.clbModuli);
            this.Controls.Add(label4);
            this.Controls.Add(this.bRegistrirai);
            this.Controls.Add(label3);
            this.Controls.Add(this.eIDNomer);
            this.Controls.Add(label2);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.eRegKliuch);
            this.Controls.Add(this.eFirma);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRegistraciq";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Регистрация";
            this.Load += new System.EventHandler(this.FrmRegistraciq_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox eFirma;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.TextBox eIDNomer;
        private System.Windows.Forms.TextBox eRegKliuch;
        private System.Windows.Forms.Button bRegistrirai;
        private System.Windows.Forms.CheckedListBox clbModuli;
        private System.Windows.Forms.TextBox eBroiFirmi;
        private System.Windows.Forms.TextBox eBroiStancii;
        private System.Windows.Forms.Button bZapazi;
    }
}
