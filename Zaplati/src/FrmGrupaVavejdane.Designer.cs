namespace Zaplati {
    
    
    public partial class FrmGrupaVavejdane : global::System.Windows.Forms.Form {
        
        private global::System.ComponentModel.IContainer components = null;
        
        private global::System.Windows.Forms.TextBox eZveno;
        
        private global::System.Windows.Forms.ComboBox cbRodeni;
        
        private global::System.Windows.Forms.ComboBox cbSO;
        
        private global::System.Windows.Forms.Panel panel1;
        
        private global::System.Windows.Forms.Button bDobavi;
        
        private global::System.Windows.Forms.Button bIztrii;
        
        private global::System.Windows.Forms.Button bZatvori;
        
        private global::System.Windows.Forms.ComboBox cbUvolneni;
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            this.eZveno = new global::System.Windows.Forms.TextBox();
            this.cbRodeni = new global::System.Windows.Forms.ComboBox();
            this.cbSO = new global::System.Windows.Forms.ComboBox();
            this.panel1 = new global::System.Windows.Forms.Panel();
            this.cbUvolneni = new global::System.Windows.Forms.ComboBox();
            this.bDobavi = new global::System.Windows.Forms.Button();
            this.bIztrii = new global::System.Windows.Forms.Button();
            this.bZatvori = new global::System.Windows.Forms.Button();
            global::System.Windows.Forms.Label label1 = new global::System.Windows.Forms.Label();
            global::System.Windows.Forms.Label label2 = new global::System.Windows.Forms.Label();
            global::System.Windows.Forms.Label label3 = new global::System.Windows.Forms.Label();
            global::System.Windows.Forms.Label label4 = new global::System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new global::System.Drawing.Point(46, 13);
            label1.Name = "label1";
            label1.Size = new global::System.Drawing.Size(41, 13);
            label1.TabIndex = 0;
            label1.Text = "Звено:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new global::System.Drawing.Point(46, 48);
            label2.Name = "label2";
            label2.Size = new global::System.Drawing.Size(47, 13);
            label2.TabIndex = 2;
            label2.Text = "Родени:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new global::System.Drawing.Point(46, 75);
            label3.Name = "label3";
            label3.Size = new global::System.Drawing.Size(75, 13);
            label3.TabIndex = 4;
            label3.Text = "СО вид осиг.:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new global::System.Drawing.Point(46, 102);
            label4.Name = "label4";
            label4.Size = new global::System.Drawing.Size(60, 13);
            label4.TabIndex = 4;
            label4.Text = "Уволнени:";
            // 
            // eZveno
            // 
            this.eZveno.Location = new global::System.Drawing.Point(127, 10);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new global::System.Drawing.Size(92, 20);
            this.eZveno.TabIndex = 1;
            // 
            // cbRodeni
            // 
            this.cbRodeni.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRodeni.FormattingEnabled = true;
            this.cbRodeni.Items.AddRange(new object[] {
            "Преди 1960г.",
            "След 1959г.",
            "Безусловно"});
            this.cbRodeni.Location = new global::System.Drawing.Point(127, 45);
            this.cbRodeni.Name = "cbRodeni";
            this.cbRodeni.Size = new global::System.Drawing.Size(92, 21);
            this.cbRodeni.TabIndex = 3;
            // 
            // cbSO
            // 
            this.cbSO.FormattingEnabled = true;
            this.cbSO.Location = new global::System.Drawing.Point(127, 72);
            this.cbSO.Name = "cbSO";
            this.cbSO.Size = new global::System.Drawing.Size(92, 21);
            this.cbSO.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.cbUvolneni);
            this.panel1.Controls.Add(this.cbSO);
            this.panel1.Controls.Add(label4);
            this.panel1.Controls.Add(label3);
            this.panel1.Controls.Add(this.cbRodeni);
            this.panel1.Controls.Add(label2);
            this.panel1.Controls.Add(this.eZveno);
            this.panel1.Controls.Add(label1);
            this.panel1.Location = new global::System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new global::System.Drawing.Size(268, 129);
            this.panel1.TabIndex = 6;
            // 
            // cbUvolneni
            // 
            this.cbUvolneni.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUvolneni.FormattingEnabled = true;
            this.cbUvolneni.Location = new global::System.Drawing.Point(127, 99);
            this.cbUvolneni.Name = "cbUvolneni";
            this.cbUvolneni.Size = new global::System.Drawing.Size(92, 21);
            this.cbUvolneni.TabIndex = 5;
            // 
            // bDobavi
            // 
            this.bDobavi.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.bDobavi.Location = new global::System.Drawing.Point(12, 147);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new global::System.Drawing.Size(75, 23);
            this.bDobavi.TabIndex = 7;
            this.bDobavi.Text = "Добави";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new global::System.EventHandler(this.bDobavi_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.Location = new global::System.Drawing.Point(108, 147);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new global::System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 8;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new global::System.EventHandler(this.bIztrii_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new global::System.Drawing.Point(204, 147);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new global::System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 9;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // FrmGrupaVavejdane
            // 
            this.AcceptButton = this.bDobavi;
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new global::System.Drawing.Size(292, 182);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.bDobavi);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmGrupaVavejdane";
            this.ShowInTaskbar = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Групово въвеждане/изтриване";
            this.Load += new global::System.EventHandler(this.FrmGrupaVavejdane_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
