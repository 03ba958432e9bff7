namespace Zaplati
{
    partial class FrmVhod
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
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            this.eServer = new System.Windows.Forms.TextBox();
            this.eLogin = new System.Windows.Forms.TextBox();
            this.eParola = new System.Windows.Forms.TextBox();
            this.cbPredpriqtie = new System.Windows.Forms.ComboBox();
            this.bVhod = new System.Windows.Forms.Button();
            this.bOtkaz = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(47, 13);
            label1.TabIndex = 0;
            label1.Text = "Сървър:";
            // 
            // eServer
            // 
            this.eServer.Location = new System.Drawing.Point(100, 12);
            this.eServer.Name = "eServer";
            this.eServer.Size = new System.Drawing.Size(200, 20);
            this.eServer.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 41);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(68, 13);
            label2.TabIndex = 2;
            label2.Text = "Потребител:";
            // 
            // eLogin
            // 
            this.eLogin.Location = new System.Drawing.Point(100, 38);
            this.eLogin.Name = "eLogin";
            this.eLogin.Size = new System.Drawing.Size(200, 20);
            this.eLogin.TabIndex = 3;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 67);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(48, 13);
            label3.TabIndex = 4;
            label3.Text = "Парола:";
            // 
            // eParola
            // 
            this.eParola.Location = new System.Drawing.Point(100, 64);
            this.eParola.Name = "eParola";
            this.eParola.PasswordChar = '*';
            this.eParola.Size = new System.Drawing.Size(200, 20);
            this.eParola.TabIndex = 5;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(12, 93);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(77, 13);
            label4.TabIndex = 6;
            label4.Text = "Предприятие:";
            // 
            // cbPredpriqtie
            // 
            this.cbPredpriqtie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPredpriqtie.FormattingEnabled = true;
            this.cbPredpriqtie.Location = new System.Drawing.Point(100, 90);
            this.cbPredpriqtie.Name = "cbPredpriqtie";
            this.cbPredpriqtie.Size = new System.Drawing.Size(200, 21);
            this.cbPredpriqtie.TabIndex = 7;
            this.cbPredpriqtie.DropDown += new System.EventHandler(this.cbPredpriqtie_DropDown);
            // 
            // bVhod
            // 
            this.bVhod.Location = new System.Drawing.Point(144, 126);
            this.bVhod.Name = "bVhod";
            this.bVhod.Size = new System.Drawing.Size(75, 23);
            this.bVhod.TabIndex = 8;
            this.bVhod.Text = "Вход";
            this.bVhod.UseVisualStyleBackColor = true;
            this.bVhod.Click += new System.EventHandler(this.bVhod_Click);
            // 
            // bOtkaz
            // 
            this.bOtkaz.Location = new System.Drawing.Point(225, 126);
            this.bOtkaz.Name = "bOtkaz";
            this.bOtkaz.Size = new System.Drawing.Size(75, 23);
            this.bOtkaz.TabIndex = 9;
            this.bOtkaz.Text = "Отказ";
            this.bOtkaz.UseVisualStyleBackColor = true;
            this.bOtkaz.Click += new System.EventHandler(this.bOtkaz_Click);
            // 
            // FrmVhod
            // 
            this.AcceptButton = this.bVhod;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bOtkaz;
            this.ClientSize = new System.Drawing.Size(314, 161);
            this.Controls.Add(this.bOtkaz);
            this.Controls.Add(this.bVhod);
            this.Controls.Add(this.cbPredpriqtie);
            this.Controls.Add(label4);
            this.Controls.Add(this.eParola);
            this.Controls.Add(label3);
            this.Controls.Add(this.eLogin);
            this.Controls.Add(label2);
            this.Controls.Add(this.eServer);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVhod";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Работна заплата - вход";
            this.Load += new System.EventHandler(this.FrmVhod_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox eServer;
        private System.Windows.Forms.TextBox eLogin;
        private System.Windows.Forms.TextBox eParola;
        private System.Windows.Forms.ComboBox cbPredpriqtie;
        private System.Windows.Forms.Button bVhod;
        private System.Windows.Forms.Button bOtkaz;
    }
}
