using System;
using System.Windows.Forms;

namespace Zaplati.Spravki
{
	public partial class FrmSolbetixTracciato
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Label label2;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.GroupBox groupBox1;
			System.Windows.Forms.Label label7;
			System.Windows.Forms.Label label6;
			System.Windows.Forms.Label label5;
			System.Windows.Forms.Label label8;
			System.Windows.Forms.GroupBox groupBox2;
			System.Windows.Forms.Label label12;
			System.Windows.Forms.Label label11;
			System.Windows.Forms.Label label9;
			System.Windows.Forms.Label label10;
			System.Windows.Forms.Label label13;
			this.cbOffice = new System.Windows.Forms.ComboBox();
			this.cbCategoryCode = new System.Windows.Forms.ComboBox();
			this.cbLocalCC = new System.Windows.Forms.ComboBox();
			this.cbObrazovanie = new System.Windows.Forms.ComboBox();
			this.dtpDoMes = new System.Windows.Forms.DateTimePicker();
			this.dtpOtMes = new System.Windows.Forms.DateTimePicker();
			this.cbPoleZap = new System.Windows.Forms.ComboBox();
			this.bSpravka = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.eZveno = new System.Windows.Forms.TextBox();
			this.cbVidDanni = new System.Windows.Forms.ComboBox();
			this.udVersiq = new System.Windows.Forms.NumericUpDown();
			this.cbSmrBonus = new System.Windows.Forms.ComboBox();
			this.errProv = new System.Windows.Forms.ErrorProvider(this.components);
			this.cbImeLat = new System.Windows.Forms.ComboBox();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			groupBox1 = new System.Windows.Forms.GroupBox();
			label7 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label8 = new System.Windows.Forms.Label();
			groupBox2 = new System.Windows.Forms.GroupBox();
			label12 = new System.Windows.Forms.Label();
			label11 = new System.Windows.Forms.Label();
			label9 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			label13 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udVersiq)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errProv)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 15);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(41, 13);
			label1.TabIndex = 42;
			label1.Text = "Звено:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(143, 15);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(43, 13);
			label2.TabIndex = 44;
			label2.Text = "Данни:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(143, 41);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(60, 13);
			label3.TabIndex = 46;
			label3.Text = "№ версия:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(6, 49);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(72, 13);
			label4.TabIndex = 49;
			label4.Text = "Oбразовние:";
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.cbOffice);
			groupBox1.Controls.Add(label7);
			groupBox1.Controls.Add(this.cbCategoryCode);
			groupBox1.Controls.Add(label6);
			groupBox1.Controls.Add(this.cbLocalCC);
			groupBox1.Controls.Add(label5);
			groupBox1.Controls.Add(this.cbImeLat);
			groupBox1.Controls.Add(this.cbObrazovanie);
			groupBox1.Controls.Add(label13);
			groupBox1.Controls.Add(label4);
			groupBox1.Location = new System.Drawing.Point(12, 92);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(260, 161);
			groupBox1.TabIndex = 4;
			groupBox1.TabStop = false;
			groupBox1.Text = "Полета от ЛК";
			// 
			// cbOffice
			// 
			this.cbOffice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOffice.FormattingEnabled = true;
			this.cbOffice.Location = new System.Drawing.Point(104, 127);
			this.cbOffice.Name = "cbOffice";
			this.cbOffice.Size = new System.Drawing.Size(150, 21);
			this.cbOffice.TabIndex = 9;
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(6, 130);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(77, 13);
			label7.TabIndex = 51;
			label7.Text = "Месторабота:";
			// 
			// cbCategoryCode
			// 
			this.cbCategoryCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCategoryCode.FormattingEnabled = true;
			this.cbCategoryCode.Location = new System.Drawing.Point(104, 100);
			this.cbCategoryCode.Name = "cbCategoryCode";
			this.cbCategoryCode.Size = new System.Drawing.Size(150, 21);
			this.cbCategoryCode.TabIndex = 8;
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(6, 103);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(63, 13);
			label6.TabIndex = 51;
			label6.Text = "Категория:";
			// 
			// cbLocalCC
			// 
			this.cbLocalCC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLocalCC.FormattingEnabled = true;
			this.cbLocalCC.Location = new System.Drawing.Point(104, 73);
			this.cbLocalCC.Name = "cbLocalCC";
			this.cbLocalCC.Size = new System.Drawing.Size(150, 21);
			this.cbLocalCC.TabIndex = 7;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(6, 76);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(94, 13);
			label5.TabIndex = 51;
			label5.Text = "Local Cost Center:";
			// 
			// cbObrazovanie
			// 
			this.cbObrazovanie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbObrazovanie.FormattingEnabled = true;
			this.cbObrazovanie.Location = new System.Drawing.Point(104, 46);
			this.cbObrazovanie.Name = "cbObrazovanie";
			this.cbObrazovanie.Size = new System.Drawing.Size(150, 21);
			this.cbObrazovanie.TabIndex = 6;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(12, 67);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(91, 13);
			label8.TabIndex = 51;
			label8.Text = "Суматор бонуси:";
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.dtpDoMes);
			groupBox2.Controls.Add(this.dtpOtMes);
			groupBox2.Controls.Add(label12);
			groupBox2.Controls.Add(label11);
			groupBox2.Controls.Add(this.cbPoleZap);
			groupBox2.Controls.Add(label9);
			groupBox2.Location = new System.Drawing.Point(12, 259);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(260, 98);
			groupBox2.TabIndex = 10;
			groupBox2.TabStop = false;
			groupBox2.Text = "За бюджет и прогноза";
			// 
			// dtpDoMes
			// 
			this.dtpDoMes.CustomFormat = "MM-yyyy";
			this.dtpDoMes.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDoMes.Location = new System.Drawing.Point(153, 72);
			this.dtpDoMes.Name = "dtpDoMes";
			this.dtpDoMes.Size = new System.Drawing.Size(101, 20);
			this.dtpDoMes.TabIndex = 13;
			// 
			// dtpOtMes
			// 
			this.dtpOtMes.CustomFormat = "MM-yyyy";
			this.dtpOtMes.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpOtMes.Location = new System.Drawing.Point(153, 46);
			this.dtpOtMes.Name = "dtpOtMes";
			this.dtpOtMes.Size = new System.Drawing.Size(101, 20);
			this.dtpOtMes.TabIndex = 12;
			// 
			// label12
			// 
			label12.AutoSize = true;
			label12.Location = new System.Drawing.Point(111, 78);
			label12.Name = "label12";
			label12.Size = new System.Drawing.Size(36, 13);
			label12.TabIndex = 51;
			label12.Text = "до м.:";
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Location = new System.Drawing.Point(6, 49);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(141, 13);
			label11.TabIndex = 51;
			label11.Text = "Справка за периода от м.:";
			// 
			// cbPoleZap
			// 
			this.cbPoleZap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPoleZap.FormattingEnabled = true;
			this.cbPoleZap.Location = new System.Drawing.Point(104, 19);
			this.cbPoleZap.Name = "cbPoleZap";
			this.cbPoleZap.Size = new System.Drawing.Size(150, 21);
			this.cbPoleZap.TabIndex = 11;
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Location = new System.Drawing.Point(6, 22);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(99, 13);
			label9.TabIndex = 49;
			label9.Text = "Данни запл. м.01:";
			// 
			// label10
			// 
			label10.Location = new System.Drawing.Point(18, 360);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(248, 43);
			label10.TabIndex = 49;
			label10.Text = "*Посочва се полето от ЛК с данни за заплатата за януари. Данните за останалите" +
				" месеци се търсят в следващите полета.";
			// 
			// bSpravka
			// 
			this.bSpravka.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bSpravka.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bSpravka.Location = new System.Drawing.Point(116, 406);
			this.bSpravka.Name = "bSpravka";
			this.bSpravka.Size = new System.Drawing.Size(75, 23);
			this.bSpravka.TabIndex = 14;
			this.bSpravka.Text = "Справка";
			this.bSpravka.UseVisualStyleBackColor = true;
			this.bSpravka.Click += new System.EventHandler(this.bSpravka_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(197, 406);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 15;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// eZveno
			// 
			this.eZveno.Location = new System.Drawing.Point(59, 12);
			this.eZveno.Name = "eZveno";
			this.eZveno.Size = new System.Drawing.Size(78, 20);
			this.eZveno.TabIndex = 0;
			// 
			// cbVidDanni
			// 
			this.cbVidDanni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVidDanni.FormattingEnabled = true;
			this.cbVidDanni.Items.AddRange(new object[] {
            "Actual",
            "Budget",
            "Reforecast"});
			this.cbVidDanni.Location = new System.Drawing.Point(192, 12);
			this.cbVidDanni.Name = "cbVidDanni";
			this.cbVidDanni.Size = new System.Drawing.Size(80, 21);
			this.cbVidDanni.TabIndex = 1;
			// 
			// udVersiq
			// 
			this.udVersiq.Location = new System.Drawing.Point(234, 39);
			this.udVersiq.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.udVersiq.Name = "udVersiq";
			this.udVersiq.Size = new System.Drawing.Size(38, 20);
			this.udVersiq.TabIndex = 2;
			this.udVersiq.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// cbSmrBonus
			// 
			this.cbSmrBonus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSmrBonus.FormattingEnabled = true;
			this.cbSmrBonus.Location = new System.Drawing.Point(116, 65);
			this.cbSmrBonus.Name = "cbSmrBonus";
			this.cbSmrBonus.Size = new System.Drawing.Size(156, 21);
			this.cbSmrBonus.TabIndex = 3;
			// 
			// errProv
			// 
			this.errProv.ContainerControl = this;
			this.errProv.RightToLeft = true;
			// 
			// cbImeLat
			// 
			this.cbImeLat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbImeLat.FormattingEnabled = true;
			this.cbImeLat.Location = new System.Drawing.Point(104, 19);
			this.cbImeLat.Name = "cbImeLat";
			this.cbImeLat.Size = new System.Drawing.Size(150, 21);
			this.cbImeLat.TabIndex = 5;
			// 
			// label13
			// 
			label13.AutoSize = true;
			label13.Location = new System.Drawing.Point(6, 22);
			label13.Name = "label13";
			label13.Size = new System.Drawing.Size(82, 13);
			label13.TabIndex = 49;
			label13.Text = "Име латиница:";
			// 
			// FrmSolbetixTracciato
			// 
			this.AcceptButton = this.bSpravka;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(284, 441);
			this.Controls.Add(groupBox2);
			this.Controls.Add(this.cbSmrBonus);
			this.Controls.Add(label8);
			this.Controls.Add(groupBox1);
			this.Controls.Add(this.udVersiq);
			this.Controls.Add(label3);
			this.Controls.Add(label10);
			this.Controls.Add(this.cbVidDanni);
			this.Controls.Add(label2);
			this.Controls.Add(this.eZveno);
			this.Controls.Add(label1);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bSpravka);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmSolbetixTracciato";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tracciato Record";
			this.Load += new System.EventHandler(this.FrmSolbetixTracciato_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udVersiq)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errProv)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private Button bSpravka;
		private Button bZatvori;
		private TextBox eZveno;
		private ComboBox cbVidDanni;
		private NumericUpDown udVersiq;
		private ComboBox cbObrazovanie;
		private ComboBox cbLocalCC;
		private ComboBox cbCategoryCode;
		private ComboBox cbOffice;
		private ComboBox cbSmrBonus;
		private ComboBox cbPoleZap;
		private ErrorProvider errProv;
		private DateTimePicker dtpDoMes;
		private DateTimePicker dtpOtMes;
		private ComboBox cbImeLat;
	}
}
