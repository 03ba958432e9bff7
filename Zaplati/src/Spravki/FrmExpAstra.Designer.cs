using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using custKalendar;
using Zaplati.ZPClasses;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
	public partial class FrmExpAstra : SchShemiExportBase
	{
		private System.ComponentModel.IContainer components;
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Panel panel2;
			System.Windows.Forms.Label label5;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.Label label2;
			System.Windows.Forms.Label label7;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Label label10;
			System.Windows.Forms.GroupBox groupBox1;
			System.Windows.Forms.Label label6;
			System.Windows.Forms.GroupBox groupBox2;
			System.Windows.Forms.Label label8;
			this.bIzborDir = new System.Windows.Forms.Button();
			this.eIzhod = new System.Windows.Forms.TextBox();
			this.cbPapkaStatus = new System.Windows.Forms.ComboBox();
			this.ePapkaIme = new System.Windows.Forms.TextBox();
			this.ePapkaN = new System.Windows.Forms.TextBox();
			this.edtpDataDoc = new custKalendar.Edit_DateTimePicker();
			this.edtpDataSchet = new custKalendar.Edit_DateTimePicker();
			this.eDocN = new System.Windows.Forms.TextBox();
			this.bZatvori = new System.Windows.Forms.Button();
			this.bOK = new System.Windows.Forms.Button();
			this.eImeShema = new System.Windows.Forms.TextBox();
			this.fbdPat = new System.Windows.Forms.FolderBrowserDialog();
			this.errProv = new System.Windows.Forms.ErrorProvider(this.components);
			this.eZveno = new System.Windows.Forms.TextBox();
			panel2 = new System.Windows.Forms.Panel();
			label5 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label7 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			groupBox1 = new System.Windows.Forms.GroupBox();
			label6 = new System.Windows.Forms.Label();
			groupBox2 = new System.Windows.Forms.GroupBox();
			label8 = new System.Windows.Forms.Label();
			panel2.SuspendLayout();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errProv)).BeginInit();
			this.SuspendLayout();
			// 
			// panel2
			// 
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel2.Controls.Add(this.bIzborDir);
			panel2.Controls.Add(this.eIzhod);
			panel2.Controls.Add(label5);
			panel2.Location = new System.Drawing.Point(12, 215);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(282, 33);
			panel2.TabIndex = 3;
			// 
			// bIzborDir
			// 
			this.bIzborDir.Location = new System.Drawing.Point(236, 3);
			this.bIzborDir.Name = "bIzborDir";
			this.bIzborDir.Size = new System.Drawing.Size(39, 23);
			this.bIzborDir.TabIndex = 10;
			this.bIzborDir.Text = "...";
			this.bIzborDir.UseVisualStyleBackColor = true;
			this.bIzborDir.Click += new System.EventHandler(this.bIzborDir_Click);
			// 
			// eIzhod
			// 
			this.eIzhod.Location = new System.Drawing.Point(51, 5);
			this.eIzhod.Name = "eIzhod";
			this.eIzhod.Size = new System.Drawing.Size(179, 20);
			this.eIzhod.TabIndex = 9;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(3, 8);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(41, 13);
			label5.TabIndex = 8;
			label5.Text = "Изход:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(4, 50);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(108, 13);
			label3.TabIndex = 4;
			label3.Text = "Дата на документа:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(4, 23);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(75, 13);
			label2.TabIndex = 2;
			label2.Text = "Документ №:";
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(4, 75);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(136, 13);
			label7.TabIndex = 4;
			label7.Text = "Дата на осчетоводяване:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(6, 48);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(21, 13);
			label4.TabIndex = 6;
			label4.Text = "№:";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(17, 15);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(42, 13);
			label1.TabIndex = 14;
			label1.Text = "Схема:";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Location = new System.Drawing.Point(6, 22);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(32, 13);
			label10.TabIndex = 2;
			label10.Text = "Име:";
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.cbPapkaStatus);
			groupBox1.Controls.Add(label6);
			groupBox1.Controls.Add(this.ePapkaIme);
			groupBox1.Controls.Add(label10);
			groupBox1.Controls.Add(this.ePapkaN);
			groupBox1.Controls.Add(label4);
			groupBox1.Location = new System.Drawing.Point(12, 33);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(282, 72);
			groupBox1.TabIndex = 1;
			groupBox1.TabStop = false;
			groupBox1.Text = "Папка";
			// 
			// cbPapkaStatus
			// 
			this.cbPapkaStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPapkaStatus.FormattingEnabled = true;
			this.cbPapkaStatus.Items.AddRange(new object[] {
            "Работна",
            "Осчетоводена"});
			this.cbPapkaStatus.Location = new System.Drawing.Point(155, 45);
			this.cbPapkaStatus.Name = "cbPapkaStatus";
			this.cbPapkaStatus.Size = new System.Drawing.Size(121, 21);
			this.cbPapkaStatus.TabIndex = 11;
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(105, 48);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(44, 13);
			label6.TabIndex = 10;
			label6.Text = "Статус:";
			// 
			// ePapkaIme
			// 
			this.ePapkaIme.Location = new System.Drawing.Point(44, 19);
			this.ePapkaIme.MaxLength = 50;
			this.ePapkaIme.Name = "ePapkaIme";
			this.ePapkaIme.Size = new System.Drawing.Size(232, 20);
			this.ePapkaIme.TabIndex = 3;
			// 
			// ePapkaN
			// 
			this.ePapkaN.Location = new System.Drawing.Point(44, 45);
			this.ePapkaN.Name = "ePapkaN";
			this.ePapkaN.Size = new System.Drawing.Size(28, 20);
			this.ePapkaN.TabIndex = 9;
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.edtpDataDoc);
			groupBox2.Controls.Add(this.edtpDataSchet);
			groupBox2.Controls.Add(label7);
			groupBox2.Controls.Add(label3);
			groupBox2.Controls.Add(this.eDocN);
			groupBox2.Controls.Add(label2);
			groupBox2.Location = new System.Drawing.Point(12, 111);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(282, 98);
			groupBox2.TabIndex = 2;
			groupBox2.TabStop = false;
			groupBox2.Text = "Дескриптор на документа";
			// 
			// edtpDataDoc
			// 
			this.edtpDataDoc.data = new System.DateTime(2010, 12, 9, 0, 0, 0, 0);
			this.edtpDataDoc.Location = new System.Drawing.Point(195, 46);
			this.edtpDataDoc.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpDataDoc.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpDataDoc.Name = "edtpDataDoc";
			this.edtpDataDoc.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
			this.edtpDataDoc.Size = new System.Drawing.Size(81, 20);
			this.edtpDataDoc.TabIndex = 8;
			this.edtpDataDoc.text = "09-12-2010г.";
			// 
			// edtpDataSchet
			// 
			this.edtpDataSchet.data = new System.DateTime(2010, 12, 9, 0, 0, 0, 0);
			this.edtpDataSchet.Location = new System.Drawing.Point(195, 72);
			this.edtpDataSchet.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpDataSchet.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpDataSchet.Name = "edtpDataSchet";
			this.edtpDataSchet.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
			this.edtpDataSchet.Size = new System.Drawing.Size(81, 20);
			this.edtpDataSchet.TabIndex = 9;
			this.edtpDataSchet.text = "09-12-2010г.";
			// 
			// eDocN
			// 
			this.eDocN.Location = new System.Drawing.Point(195, 19);
			this.eDocN.Name = "eDocN";
			this.eDocN.Size = new System.Drawing.Size(81, 20);
			this.eDocN.TabIndex = 3;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(12, 259);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(41, 13);
			label8.TabIndex = 15;
			label8.Text = "Звено:";
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(219, 254);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 6;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point(138, 254);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 5;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// eImeShema
			// 
			this.eImeShema.Location = new System.Drawing.Point(65, 12);
			this.eImeShema.Name = "eImeShema";
			this.eImeShema.ReadOnly = true;
			this.eImeShema.Size = new System.Drawing.Size(229, 20);
			this.eImeShema.TabIndex = 0;
			// 
			// errProv
			// 
			this.errProv.ContainerControl = this;
			// 
			// eZveno
			// 
			this.eZveno.Location = new System.Drawing.Point(59, 256);
			this.eZveno.Name = "eZveno";
			this.eZveno.Size = new System.Drawing.Size(73, 20);
			this.eZveno.TabIndex = 4;
			// 
			// FrmExpAstra
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(306, 289);
			this.Controls.Add(this.eZveno);
			this.Controls.Add(label8);
			this.Controls.Add(groupBox2);
			this.Controls.Add(groupBox1);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bOK);
			this.Controls.Add(panel2);
			this.Controls.Add(this.eImeShema);
			this.Controls.Add(label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "FrmExpAstra";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Протокол Астра Стандарт";
			this.Load += new System.EventHandler(this.FrmExpAstra_Load);
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errProv)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private System.Windows.Forms.TextBox eIzhod;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.TextBox eImeShema;
		private custKalendar.Edit_DateTimePicker edtpDataDoc;
		private System.Windows.Forms.TextBox eDocN;
		private System.Windows.Forms.TextBox ePapkaN;
		private custKalendar.Edit_DateTimePicker edtpDataSchet;
		private System.Windows.Forms.TextBox ePapkaIme;
		private System.Windows.Forms.Button bIzborDir;
		private System.Windows.Forms.FolderBrowserDialog fbdPat;
		private System.Windows.Forms.ErrorProvider errProv;
		private System.Windows.Forms.ComboBox cbPapkaStatus;
		private System.Windows.Forms.TextBox eZveno;


	}
}
