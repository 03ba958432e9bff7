using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zaplati.NoiNap
{
    partial class FrmNapUTD
    {
        private IContainer components = null;
		private TextBox eOid;
		private TextBox eBulstat;
		private ComboBox cbZveno;
		private Label lZapisi;
		private RadioButton rbEgn;
		private RadioButton rbZveno;
		private TextBox eEgn;
		private TextBox eZveno;
		private TextBox eDoData;
		private TextBox eOtData;
		private RadioButton rbSled;
		private RadioButton rbPrez;
		private RadioButton rbPredi;
		private CheckBox ckbPotv;
		private ComboBox cbVidDanni;
		private Button bDobavi;
		private ComboBox cbTipDok;
		private ComboBox cbPred;
		private Button bSpravka;
		private Button bOK;
		private Button bZatvori;
        /// <summary> 
        /// Освобождаване на всички използвани ресурси.
        /// </summary>
        /// <param name="disposing">истина, ако управляваните ресурси трябва да бъдат освободени; в противен случай са неверни.</param>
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
			this.eOid = new System.Windows.Forms.TextBox();
			this.eBulstat = new System.Windows.Forms.TextBox();
			this.ckbPotv = new System.Windows.Forms.CheckBox();
			this.rbSled = new System.Windows.Forms.RadioButton();
			this.rbPrez = new System.Windows.Forms.RadioButton();
			this.rbPredi = new System.Windows.Forms.RadioButton();
			this.eDoData = new System.Windows.Forms.TextBox();
			this.eOtData = new System.Windows.Forms.TextBox();
			this.cbZveno = new System.Windows.Forms.ComboBox();
			this.lZapisi = new System.Windows.Forms.Label();
			this.rbEgn = new System.Windows.Forms.RadioButton();
			this.rbZveno = new System.Windows.Forms.RadioButton();
			this.eEgn = new System.Windows.Forms.TextBox();
			this.eZveno = new System.Windows.Forms.TextBox();
			this.cbTipDok = new System.Windows.Forms.ComboBox();
			this.cbVidDanni = new System.Windows.Forms.ComboBox();
			this.bDobavi = new System.Windows.Forms.Button();
			this.cbPred = new System.Windows.Forms.ComboBox();
			this.bSpravka = new System.Windows.Forms.Button();
			this.bOK = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel panel4 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel panel5 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
			panel1.SuspendLayout();
			panel2.SuspendLayout();
			groupBox1.SuspendLayout();
			panel4.SuspendLayout();
			panel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(label2);
			panel1.Controls.Add(this.eOid);
			panel1.Controls.Add(label1);
			panel1.Controls.Add(this.eBulstat);
			panel1.Location = new System.Drawing.Point(12, 12);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(294, 30);
			panel1.TabIndex = 9;
			// 
			// label2
			// 
			label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(206, 6);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(35, 13);
			label2.TabIndex = 3;
			label2.Text = "ОИД:";
			// 
			// eOid
			// 
			this.eOid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.eOid.Location = new System.Drawing.Point(247, 3);
			this.eOid.Name = "eOid";
			this.eOid.ReadOnly = true;
			this.eOid.Size = new System.Drawing.Size(40, 20);
			this.eOid.TabIndex = 2;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(3, 6);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(50, 13);
			label1.TabIndex = 1;
			label1.Text = "Булстат:";
			// 
			// eBulstat
			// 
			this.eBulstat.Location = new System.Drawing.Point(59, 3);
			this.eBulstat.Name = "eBulstat";
			this.eBulstat.ReadOnly = true;
			this.eBulstat.Size = new System.Drawing.Size(92, 20);
			this.eBulstat.TabIndex = 0;
			// 
			// panel2
			// 
			panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel2.Controls.Add(groupBox1);
			panel2.Controls.Add(this.cbZveno);
			panel2.Controls.Add(this.lZapisi);
			panel2.Controls.Add(label5);
			panel2.Controls.Add(this.rbEgn);
			panel2.Controls.Add(this.rbZveno);
			panel2.Controls.Add(label3);
			panel2.Controls.Add(this.eEgn);
			panel2.Controls.Add(label4);
			panel2.Controls.Add(this.eZveno);
			panel2.Location = new System.Drawing.Point(12, 41);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(294, 133);
			panel2.TabIndex = 0;
			// 
			// groupBox1
			// 
			groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			groupBox1.Controls.Add(this.ckbPotv);
			groupBox1.Controls.Add(this.rbSled);
			groupBox1.Controls.Add(this.rbPrez);
			groupBox1.Controls.Add(this.rbPredi);
			groupBox1.Controls.Add(this.eDoData);
			groupBox1.Controls.Add(this.eOtData);
			groupBox1.Controls.Add(label7);
			groupBox1.Controls.Add(label6);
			groupBox1.Location = new System.Drawing.Point(3, 55);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(284, 71);
			groupBox1.TabIndex = 10;
			groupBox1.TabStop = false;
			groupBox1.Text = "Период";
			// 
			// ckbPotv
			// 
			this.ckbPotv.AutoSize = true;
			this.ckbPotv.Location = new System.Drawing.Point(108, 47);
			this.ckbPotv.Name = "ckbPotv";
			this.ckbPotv.Size = new System.Drawing.Size(108, 17);
			this.ckbPotv.TabIndex = 6;
			this.ckbPotv.Text = "Потвърждаване";
			this.ckbPotv.UseVisualStyleBackColor = true;
			// 
			// rbSled
			// 
			this.rbSled.AutoSize = true;
			this.rbSled.Location = new System.Drawing.Point(228, 20);
			this.rbSled.Name = "rbSled";
			this.rbSled.Size = new System.Drawing.Size(50, 17);
			this.rbSled.TabIndex = 5;
			this.rbSled.Text = "След";
			this.rbSled.UseVisualStyleBackColor = true;
			// 
			// rbPrez
			// 
			this.rbPrez.AutoSize = true;
			this.rbPrez.Checked = true;
			this.rbPrez.Location = new System.Drawing.Point(171, 20);
			this.rbPrez.Name = "rbPrez";
			this.rbPrez.Size = new System.Drawing.Size(51, 17);
			this.rbPrez.TabIndex = 4;
			this.rbPrez.TabStop = true;
			this.rbPrez.Text = "През";
			this.rbPrez.UseVisualStyleBackColor = true;
			// 
			// rbPredi
			// 
			this.rbPredi.AutoSize = true;
			this.rbPredi.Location = new System.Drawing.Point(108, 20);
			this.rbPredi.Name = "rbPredi";
			this.rbPredi.Size = new System.Drawing.Size(57, 17);
			this.rbPredi.TabIndex = 3;
			this.rbPredi.Text = "Преди";
			this.rbPredi.UseVisualStyleBackColor = true;
			// 
			// eDoData
			// 
			this.eDoData.Location = new System.Drawing.Point(37, 45);
			this.eDoData.Name = "eDoData";
			this.eDoData.Size = new System.Drawing.Size(65, 20);
			this.eDoData.TabIndex = 2;
			// 
			// eOtData
			// 
			this.eOtData.Location = new System.Drawing.Point(37, 19);
			this.eOtData.Name = "eOtData";
			this.eOtData.Size = new System.Drawing.Size(65, 20);
			this.eOtData.TabIndex = 1;
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(6, 48);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(25, 13);
			label7.TabIndex = 0;
			label7.Text = "До:";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(6, 22);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(23, 13);
			label6.TabIndex = 0;
			label6.Text = "От:";
			// 
			// cbZveno
			// 
			this.cbZveno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbZveno.FormattingEnabled = true;
			this.cbZveno.Location = new System.Drawing.Point(59, 5);
			this.cbZveno.Name = "cbZveno";
			this.cbZveno.Size = new System.Drawing.Size(92, 21);
			this.cbZveno.TabIndex = 9;
			this.cbZveno.Visible = false;
			// 
			// lZapisi
			// 
			this.lZapisi.Location = new System.Drawing.Point(223, 8);
			this.lZapisi.Name = "lZapisi";
			this.lZapisi.Size = new System.Drawing.Size(64, 13);
			this.lZapisi.TabIndex = 7;
			this.lZapisi.Text = "0/0/0";
			this.lZapisi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(177, 8);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(47, 13);
			label5.TabIndex = 6;
			label5.Text = "Записи:";
			// 
			// rbEgn
			// 
			this.rbEgn.AutoSize = true;
			this.rbEgn.Location = new System.Drawing.Point(157, 32);
			this.rbEgn.Name = "rbEgn";
			this.rbEgn.Size = new System.Drawing.Size(14, 13);
			this.rbEgn.TabIndex = 5;
			this.rbEgn.UseVisualStyleBackColor = true;
			// 
			// rbZveno
			// 
			this.rbZveno.AutoSize = true;
			this.rbZveno.Checked = true;
			this.rbZveno.Location = new System.Drawing.Point(157, 8);
			this.rbZveno.Name = "rbZveno";
			this.rbZveno.Size = new System.Drawing.Size(14, 13);
			this.rbZveno.TabIndex = 4;
			this.rbZveno.TabStop = true;
			this.rbZveno.UseVisualStyleBackColor = true;
			this.rbZveno.CheckedChanged += new System.EventHandler(this.rbZveno_CheckedChanged);
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(3, 34);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(31, 13);
			label3.TabIndex = 3;
			label3.Text = "ЕГН:";
			// 
			// eEgn
			// 
			this.eEgn.Enabled = false;
			this.eEgn.Location = new System.Drawing.Point(59, 29);
			this.eEgn.MaxLength = 10;
			this.eEgn.Name = "eEgn";
			this.eEgn.Size = new System.Drawing.Size(92, 20);
			this.eEgn.TabIndex = 2;
			this.eEgn.TextChanged += new System.EventHandler(this.eEgn_TextChanged);
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(3, 8);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(41, 13);
			label4.TabIndex = 1;
			label4.Text = "Звено:";
			// 
			// eZveno
			// 
			this.eZveno.Location = new System.Drawing.Point(59, 5);
			this.eZveno.MaxLength = 12;
			this.eZveno.Name = "eZveno";
			this.eZveno.Size = new System.Drawing.Size(92, 20);
			this.eZveno.TabIndex = 0;
			// 
			// panel4
			// 
			panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel4.Controls.Add(this.cbTipDok);
			panel4.Controls.Add(label8);
			panel4.Controls.Add(this.cbVidDanni);
			panel4.Controls.Add(this.bDobavi);
			panel4.Controls.Add(label11);
			panel4.Location = new System.Drawing.Point(12, 173);
			panel4.Name = "panel4";
			panel4.Size = new System.Drawing.Size(294, 60);
			panel4.TabIndex = 1;
			// 
			// cbTipDok
			// 
			this.cbTipDok.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTipDok.FormattingEnabled = true;
			this.cbTipDok.Items.AddRange(new object[] {
            "Сключен договор",
            "Доп. споразумение",
            "Прекратяване на договор"});
			this.cbTipDok.Location = new System.Drawing.Point(93, 32);
			this.cbTipDok.Name = "cbTipDok";
			this.cbTipDok.Size = new System.Drawing.Size(194, 21);
			this.cbTipDok.TabIndex = 11;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(3, 35);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(80, 13);
			label8.TabIndex = 10;
			label8.Text = "Тип документ:";
			// 
			// cbVidDanni
			// 
			this.cbVidDanni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVidDanni.FormattingEnabled = true;
			this.cbVidDanni.Items.AddRange(new object[] {
            "Редовни",
            "Коригирани",
            "Заличаване"});
			this.cbVidDanni.Location = new System.Drawing.Point(93, 5);
			this.cbVidDanni.Name = "cbVidDanni";
			this.cbVidDanni.Size = new System.Drawing.Size(113, 21);
			this.cbVidDanni.TabIndex = 9;
			// 
			// bDobavi
			// 
			this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bDobavi.Location = new System.Drawing.Point(212, 3);
			this.bDobavi.Name = "bDobavi";
			this.bDobavi.Size = new System.Drawing.Size(75, 23);
			this.bDobavi.TabIndex = 8;
			this.bDobavi.Text = "Добави";
			this.bDobavi.UseVisualStyleBackColor = true;
			this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Location = new System.Drawing.Point(3, 8);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(43, 13);
			label11.TabIndex = 1;
			label11.Text = "Данни:";
			// 
			// panel5
			// 
			panel5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel5.Controls.Add(this.cbPred);
			panel5.Controls.Add(label9);
			panel5.Location = new System.Drawing.Point(12, 232);
			panel5.Name = "panel5";
			panel5.Size = new System.Drawing.Size(294, 33);
			panel5.TabIndex = 2;
			// 
			// cbPred
			// 
			this.cbPred.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPred.FormattingEnabled = true;
			this.cbPred.Location = new System.Drawing.Point(93, 5);
			this.cbPred.Name = "cbPred";
			this.cbPred.Size = new System.Drawing.Size(194, 21);
			this.cbPred.TabIndex = 3;
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Location = new System.Drawing.Point(3, 8);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(82, 13);
			label9.TabIndex = 0;
			label9.Text = "Представител:";
			// 
			// bSpravka
			// 
			this.bSpravka.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bSpravka.Location = new System.Drawing.Point(69, 271);
			this.bSpravka.Name = "bSpravka";
			this.bSpravka.Size = new System.Drawing.Size(75, 23);
			this.bSpravka.TabIndex = 3;
			this.bSpravka.Text = "Справка";
			this.bSpravka.UseVisualStyleBackColor = true;
			this.bSpravka.Click += new System.EventHandler(this.bSpravka_Click);
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point(150, 271);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 4;
			this.bOK.Text = "ОК";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(231, 271);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 5;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
			// 
			// FrmNapUTD
			// 
			this.AcceptButton = this.bDobavi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(318, 306);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.bSpravka);
			this.Controls.Add(panel5);
			this.Controls.Add(panel4);
			this.Controls.Add(panel2);
			this.Controls.Add(panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "FrmNapUTD";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Трудови договори";
			this.Load += new System.EventHandler(this.FrmNapUTD_Load);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			panel4.ResumeLayout(false);
			panel4.PerformLayout();
			panel5.ResumeLayout(false);
			panel5.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion
    }
}
