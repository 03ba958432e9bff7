namespace Zaplati.Spravki
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public partial class FrmUP3
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.eDoData = new System.Windows.Forms.TextBox();
			this.eOtData = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.eRykovoditel = new System.Windows.Forms.TextBox();
			this.eGlSchet = new System.Windows.Forms.TextBox();
			this.eIzgotvil = new System.Windows.Forms.TextBox();
			this.eSlNo = new System.Windows.Forms.TextBox();
			this.bOK = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.rbRabDni = new System.Windows.Forms.RadioButton();
			this.rbCalDni = new System.Windows.Forms.RadioButton();
			this.ckbRabVreme = new System.Windows.Forms.CheckBox();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(3, 8);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(95, 13);
			label3.TabIndex = 3;
			label3.Text = "Служебен номер:";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.groupBox1.Controls.Add(this.eDoData);
			this.groupBox1.Controls.Add(this.eOtData);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(3, 31);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(220, 45);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Период";
			// 
			// eDoData
			// 
			this.eDoData.Location = new System.Drawing.Point(139, 19);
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
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(108, 22);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(25, 13);
			this.label7.TabIndex = 0;
			this.label7.Text = "До:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 22);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(23, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "От:";
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.ckbRabVreme);
			this.panel2.Controls.Add(this.rbCalDni);
			this.panel2.Controls.Add(this.rbRabDni);
			this.panel2.Controls.Add(this.eRykovoditel);
			this.panel2.Controls.Add(label8);
			this.panel2.Controls.Add(this.eGlSchet);
			this.panel2.Controls.Add(label5);
			this.panel2.Controls.Add(this.eIzgotvil);
			this.panel2.Controls.Add(label1);
			this.panel2.Controls.Add(this.groupBox1);
			this.panel2.Controls.Add(label3);
			this.panel2.Controls.Add(this.eSlNo);
			this.panel2.Location = new System.Drawing.Point(12, 12);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(230, 274);
			this.panel2.TabIndex = 1;
			// 
			// eRykovoditel
			// 
			this.eRykovoditel.Location = new System.Drawing.Point(6, 242);
			this.eRykovoditel.MaxLength = 50;
			this.eRykovoditel.Name = "eRykovoditel";
			this.eRykovoditel.Size = new System.Drawing.Size(211, 20);
			this.eRykovoditel.TabIndex = 8;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(3, 226);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(77, 13);
			label8.TabIndex = 27;
			label8.Text = "Ръководител:";
			// 
			// eGlSchet
			// 
			this.eGlSchet.Location = new System.Drawing.Point(6, 203);
			this.eGlSchet.MaxLength = 50;
			this.eGlSchet.Name = "eGlSchet";
			this.eGlSchet.Size = new System.Drawing.Size(211, 20);
			this.eGlSchet.TabIndex = 7;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(3, 187);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(118, 13);
			label5.TabIndex = 25;
			label5.Text = "Главен счетоводител:";
			// 
			// eIzgotvil
			// 
			this.eIzgotvil.Location = new System.Drawing.Point(6, 164);
			this.eIzgotvil.MaxLength = 50;
			this.eIzgotvil.Name = "eIzgotvil";
			this.eIzgotvil.Size = new System.Drawing.Size(211, 20);
			this.eIzgotvil.TabIndex = 6;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(3, 148);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(58, 13);
			label1.TabIndex = 21;
			label1.Text = "Изготвил:";
			// 
			// eSlNo
			// 
			this.eSlNo.Location = new System.Drawing.Point(104, 5);
			this.eSlNo.MaxLength = 12;
			this.eSlNo.Name = "eSlNo";
			this.eSlNo.Size = new System.Drawing.Size(119, 20);
			this.eSlNo.TabIndex = 0;
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point(81, 292);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 9;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(162, 292);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 10;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
			// 
			// rbRabDni
			// 
			this.rbRabDni.AutoSize = true;
			this.rbRabDni.Location = new System.Drawing.Point(12, 82);
			this.rbRabDni.Name = "rbRabDni";
			this.rbRabDni.Size = new System.Drawing.Size(88, 17);
			this.rbRabDni.TabIndex = 3;
			this.rbRabDni.TabStop = true;
			this.rbRabDni.Text = "Работни дни";
			this.rbRabDni.UseVisualStyleBackColor = true;
			// 
			// rbCalDni
			// 
			this.rbCalDni.AutoSize = true;
			this.rbCalDni.Location = new System.Drawing.Point(12, 105);
			this.rbCalDni.Name = "rbCalDni";
			this.rbCalDni.Size = new System.Drawing.Size(107, 17);
			this.rbCalDni.TabIndex = 4;
			this.rbCalDni.TabStop = true;
			this.rbCalDni.Text = "Календарни дни";
			this.rbCalDni.UseVisualStyleBackColor = true;
			// 
			// ckbRabVreme
			// 
			this.ckbRabVreme.AutoSize = true;
			this.ckbRabVreme.Location = new System.Drawing.Point(12, 128);
			this.ckbRabVreme.Name = "ckbRabVreme";
			this.ckbRabVreme.Size = new System.Drawing.Size(156, 17);
			this.ckbRabVreme.TabIndex = 5;
			this.ckbRabVreme.Text = "Покажи работното време";
			this.ckbRabVreme.UseVisualStyleBackColor = true;
			// 
			// FrmUP3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(254, 327);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.panel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.Name = "FrmUP3";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Справка образец УП3";
			this.Load += new System.EventHandler(this.FrmUP3_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}

		#region Temporary Options
		private System.Windows.Forms.TextBox eSlNo;
		private System.Windows.Forms.TextBox eDoData;
		private System.Windows.Forms.TextBox eOtData;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.TextBox eRykovoditel;
		private System.Windows.Forms.TextBox eGlSchet;
		private System.Windows.Forms.TextBox eIzgotvil;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel panel2;
		#endregion

		private System.Windows.Forms.CheckBox ckbRabVreme;
		private System.Windows.Forms.RadioButton rbCalDni;
		private System.Windows.Forms.RadioButton rbRabDni;

		#endregion
	}
}
