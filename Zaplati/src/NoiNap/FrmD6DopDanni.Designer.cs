namespace Zaplati.NoiNap
{
	partial class FrmD6DopDanni
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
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
			this.ckbKorekcii = new System.Windows.Forms.CheckBox();
			this.cbPlastane = new System.Windows.Forms.ComboBox();
			this.eMesec = new System.Windows.Forms.TextBox();
			this.eDoo = new System.Windows.Forms.TextBox();
			this.eUpf = new System.Windows.Forms.TextBox();
			this.eDzpo = new System.Windows.Forms.TextBox();
			this.ePpf = new System.Windows.Forms.TextBox();
			this.eZo = new System.Windows.Forms.TextBox();
			this.eGv = new System.Windows.Forms.TextBox();
			this.eDod = new System.Windows.Forms.TextBox();
			this.eDod2 = new System.Windows.Forms.TextBox();
			this.eData = new System.Windows.Forms.TextBox();
			this.bOK = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.ckbZanuli = new System.Windows.Forms.CheckBox();
			var label8 = new System.Windows.Forms.Label();
			var label7 = new System.Windows.Forms.Label();
			var label6 = new System.Windows.Forms.Label();
			var label5 = new System.Windows.Forms.Label();
			var label4 = new System.Windows.Forms.Label();
			var label3 = new System.Windows.Forms.Label();
			var label2 = new System.Windows.Forms.Label();
			var label1 = new System.Windows.Forms.Label();
			var label9 = new System.Windows.Forms.Label();
			var label10 = new System.Windows.Forms.Label();
			var label11 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point( 12, 38 );
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size( 89, 13 );
			label1.TabIndex = 1;
			label1.Text = "8. Вид плащане:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point( 12, 65 );
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size( 156, 13 );
			label2.TabIndex = 1;
			label2.Text = "9. Месец и година (ММ-ГГГГ):";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point( 12, 91 );
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size( 160, 13 );
			label3.TabIndex = 1;
			label3.Text = "10. Дължими вноски за ДОО:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point( 12, 117 );
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size( 167, 13 );
			label4.TabIndex = 1;
			label4.Text = "11. Дължими вноски за УчПФ:";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point( 12, 143 );
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size( 209, 13 );
			label5.TabIndex = 1;
			label5.Text = "12. Дължими вноски за ДЗПО - УнПФ:";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point( 12, 169 );
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size( 203, 13 );
			label6.TabIndex = 1;
			label6.Text = "13. Дължими вноски за ДЗПО - ППФ:";
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point( 12, 195 );
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size( 150, 13 );
			label7.TabIndex = 1;
			label7.Text = "14. Дължими вноски за ЗО:";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point( 12, 221 );
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size( 162, 13 );
			label8.TabIndex = 1;
			label8.Text = "15. Дължими вноски за ГВРС:";
			// 
			// label9
			// 
			label9.Location = new System.Drawing.Point( 12, 240 );
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size( 209, 30 );
			label9.TabIndex = 1;
			label9.Text = "16. Авансово удържан данък по чл. 42 ал. 5 от ЗДДФЛ:";
			// 
			// label10
			// 
			label10.Location = new System.Drawing.Point( 12, 269 );
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size( 209, 30 );
			label10.TabIndex = 1;
			label10.Text = "17. Авансов данък по чл. 42 ал. 6 от ЗДДФЛ:";
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Location = new System.Drawing.Point( 12, 299 );
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size( 199, 13 );
			label11.TabIndex = 1;
			label11.Text = "18. Дата на начисляване/изплащане:";
			// 
			// ckbKorekcii
			// 
			this.ckbKorekcii.AutoSize = true;
			this.ckbKorekcii.Enabled = false;
			this.ckbKorekcii.Location = new System.Drawing.Point( 12, 12 );
			this.ckbKorekcii.Name = "ckbKorekcii";
			this.ckbKorekcii.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.ckbKorekcii.Size = new System.Drawing.Size( 108, 17 );
			this.ckbKorekcii.TabIndex = 0;
			this.ckbKorekcii.Text = "7. Код корекция";
			this.ckbKorekcii.UseVisualStyleBackColor = true;
			this.ckbKorekcii.CheckedChanged += new System.EventHandler( this.ckbKorekcii_CheckedChanged );
			// 
			// cbPlastane
			// 
			this.cbPlastane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlastane.Enabled = false;
			this.cbPlastane.FormattingEnabled = true;
			this.cbPlastane.Items.AddRange( new object[] {
            "Аванс",
            "Начислени",
            "Изплатени",
            "Хонорари",
            "Неначислени",
            "Доп. плащане",
            "Преизчислен ДОД",
			"ДОД"} );
			this.cbPlastane.Location = new System.Drawing.Point( 227, 35 );
			this.cbPlastane.Name = "cbPlastane";
			this.cbPlastane.Size = new System.Drawing.Size( 88, 21 );
			this.cbPlastane.TabIndex = 2;
			this.cbPlastane.SelectedIndexChanged += new System.EventHandler( this.cbPlastane_SelectedIndexChanged );
			// 
			// eMesec
			// 
			this.eMesec.Enabled = false;
			this.eMesec.Location = new System.Drawing.Point( 227, 62 );
			this.eMesec.Name = "eMesec";
			this.eMesec.Size = new System.Drawing.Size( 88, 20 );
			this.eMesec.TabIndex = 3;
			// 
			// eDoo
			// 
			this.eDoo.Location = new System.Drawing.Point( 227, 88 );
			this.eDoo.Name = "eDoo";
			this.eDoo.Size = new System.Drawing.Size( 88, 20 );
			this.eDoo.TabIndex = 4;
			// 
			// eUpf
			// 
			this.eUpf.Location = new System.Drawing.Point( 227, 114 );
			this.eUpf.Name = "eUpf";
			this.eUpf.Size = new System.Drawing.Size( 88, 20 );
			this.eUpf.TabIndex = 5;
			// 
			// eDzpo
			// 
			this.eDzpo.Location = new System.Drawing.Point( 227, 140 );
			this.eDzpo.Name = "eDzpo";
			this.eDzpo.Size = new System.Drawing.Size( 88, 20 );
			this.eDzpo.TabIndex = 6;
			// 
			// ePpf
			// 
			this.ePpf.Location = new System.Drawing.Point( 227, 166 );
			this.ePpf.Name = "ePpf";
			this.ePpf.Size = new System.Drawing.Size( 88, 20 );
			this.ePpf.TabIndex = 7;
			// 
			// eZo
			// 
			this.eZo.Location = new System.Drawing.Point( 227, 192 );
			this.eZo.Name = "eZo";
			this.eZo.Size = new System.Drawing.Size( 88, 20 );
			this.eZo.TabIndex = 8;
			// 
			// eGv
			// 
			this.eGv.Location = new System.Drawing.Point( 227, 218 );
			this.eGv.Name = "eGv";
			this.eGv.Size = new System.Drawing.Size( 88, 20 );
			this.eGv.TabIndex = 9;
			// 
			// eDod
			// 
			this.eDod.Location = new System.Drawing.Point( 227, 244 );
			this.eDod.Name = "eDod";
			this.eDod.Size = new System.Drawing.Size( 88, 20 );
			this.eDod.TabIndex = 10;
			// 
			// eDod2
			// 
			this.eDod2.Location = new System.Drawing.Point( 227, 270 );
			this.eDod2.Name = "eDod2";
			this.eDod2.Size = new System.Drawing.Size( 88, 20 );
			this.eDod2.TabIndex = 11;
			// 
			// eData
			// 
			this.eData.Enabled = false;
			this.eData.Location = new System.Drawing.Point( 227, 296 );
			this.eData.Name = "eData";
			this.eData.Size = new System.Drawing.Size( 88, 20 );
			this.eData.TabIndex = 12;
			// 
			// bOK
			// 
			this.bOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point( 159, 345 );
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size( 75, 23 );
			this.bOK.TabIndex = 13;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler( this.bOK_Click );
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point( 240, 345 );
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size( 75, 23 );
			this.bZatvori.TabIndex = 14;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler( this.bZatvori_Click );
			// 
			// ckbZanuli
			// 
			this.ckbZanuli.AutoSize = true;
			this.ckbZanuli.Location = new System.Drawing.Point( 15, 322 );
			this.ckbZanuli.Name = "ckbZanuli";
			this.ckbZanuli.Size = new System.Drawing.Size( 168, 17 );
			this.ckbZanuli.TabIndex = 15;
			this.ckbZanuli.Text = "Нулиране на основни данни";
			this.ckbZanuli.UseVisualStyleBackColor = true;
			this.ckbZanuli.CheckedChanged += new System.EventHandler( this.ckbZanuli_CheckedChanged );
			// 
			// FrmD6DopDanni
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size( 327, 380 );
			this.Controls.Add( this.ckbZanuli );
			this.Controls.Add( this.bZatvori );
			this.Controls.Add( this.bOK );
			this.Controls.Add( this.eData );
			this.Controls.Add( this.eDod2 );
			this.Controls.Add( this.eDod );
			this.Controls.Add( this.eGv );
			this.Controls.Add( this.eZo );
			this.Controls.Add( this.ePpf );
			this.Controls.Add( this.eDzpo );
			this.Controls.Add( this.eUpf );
			this.Controls.Add( this.eDoo );
			this.Controls.Add( this.eMesec );
			this.Controls.Add( this.cbPlastane );
			this.Controls.Add( label11 );
			this.Controls.Add( label10 );
			this.Controls.Add( label9 );
			this.Controls.Add( label8 );
			this.Controls.Add( label7 );
			this.Controls.Add( label6 );
			this.Controls.Add( label5 );
			this.Controls.Add( label4 );
			this.Controls.Add( label3 );
			this.Controls.Add( label2 );
			this.Controls.Add( label1 );
			this.Controls.Add( this.ckbKorekcii );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "FrmD6DopDanni";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Допълнителни данни за декл. №6";
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.CheckBox ckbKorekcii;
		private System.Windows.Forms.ComboBox cbPlastane;
		private System.Windows.Forms.TextBox eMesec;
		private System.Windows.Forms.TextBox eDoo;
		private System.Windows.Forms.TextBox eUpf;
		private System.Windows.Forms.TextBox eDzpo;
		private System.Windows.Forms.TextBox ePpf;
		private System.Windows.Forms.TextBox eZo;
		private System.Windows.Forms.TextBox eGv;
		private System.Windows.Forms.TextBox eDod;
		private System.Windows.Forms.TextBox eDod2;
		private System.Windows.Forms.TextBox eData;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.CheckBox ckbZanuli;
	}
}
