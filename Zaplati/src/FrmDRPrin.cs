/*
 * Dialog that creates or edits a Prinositel record. The constructor copies the record into the
 * controls, and the two number boxes reject non-digit input as it is typed. The save button
 * validates the input, writes the controls back into the same object, stores it through SaveInDB
 * and exposes the result in newId.
 */
namespace Zaplati
{
	using System;
	using System.Windows.Forms;
	using ZPClasses;
	using ZPGlobal;
	using System.Drawing;
	
	public class FrmDRPrin : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bSave;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.TextBox eIme;
		private System.Windows.Forms.CheckBox ckbLnch;
		private System.Windows.Forms.TextBox eLKIzdOt;
		private System.Windows.Forms.TextBox eLKN;
		private System.Windows.Forms.TextBox eEgn;
		private System.Windows.Forms.TextBox eDlajnost;
		private custKalendar.Edit_DateTimePicker edtpLKIzdNa;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.ckbLnch = new System.Windows.Forms.CheckBox();
			this.eDlajnost = new System.Windows.Forms.TextBox();
			this.eLKIzdOt = new System.Windows.Forms.TextBox();
			this.eLKN = new System.Windows.Forms.TextBox();
			this.eEgn = new System.Windows.Forms.TextBox();
			this.eIme = new System.Windows.Forms.TextBox();
			this.bSave = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.edtpLKIzdNa = new custKalendar.Edit_DateTimePicker();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(this.edtpLKIzdNa);
			panel1.Controls.Add(this.ckbLnch);
			panel1.Controls.Add(label6);
			panel1.Controls.Add(label2);
			panel1.Controls.Add(this.eDlajnost);
			panel1.Controls.Add(this.eLKIzdOt);
			panel1.Controls.Add(label5);
			panel1.Controls.Add(this.eLKN);
			panel1.Controls.Add(this.eEgn);
			panel1.Controls.Add(label4);
			panel1.Controls.Add(this.eIme);
			panel1.Controls.Add(label3);
			panel1.Location = new System.Drawing.Point(12, 12);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(268, 162);
			panel1.TabIndex = 2;
			// 
			// ckbLnch
			// 
			this.ckbLnch.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ckbLnch.Location = new System.Drawing.Point(2, 29);
			this.ckbLnch.Name = "ckbLnch";
			this.ckbLnch.Size = new System.Drawing.Size(98, 20);
			this.ckbLnch.TabIndex = 1;
			this.ckbLnch.Text = "ЕГН:";
			this.ckbLnch.UseVisualStyleBackColor = true;
			this.ckbLnch.CheckedChanged += new System.EventHandler(this.ckbLnch_CheckedChanged);
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(3, 136);
			label6.Name = "label2";
			label6.Size = new System.Drawing.Size(63, 13);
			label6.TabIndex = 9;
			label6.Text = "Длъжност:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(3, 110);
			label2.Name = "label5";
			label2.Size = new System.Drawing.Size(74, 13);
			label2.TabIndex = 9;
			label2.Text = "Издадена от:";
			// 
			// eDlajnost
			// 
			this.eDlajnost.Location = new System.Drawing.Point(110, 133);
			this.eDlajnost.MaxLength = 50;
			this.eDlajnost.Name = "eDlajnost";
			this.eDlajnost.Size = new System.Drawing.Size(151, 20);
			this.eDlajnost.TabIndex = 5;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(3, 84);
			label5.Name = "label4";
			label5.Size = new System.Drawing.Size(75, 13);
			label5.TabIndex = 7;
			label5.Text = "Издадена на:";
			// 
			// eLKIzdOt
			// 
			this.eLKIzdOt.Location = new System.Drawing.Point(110, 107);
			this.eLKIzdOt.MaxLength = 50;
			this.eLKIzdOt.Name = "eLKIzdOt";
			this.eLKIzdOt.Size = new System.Drawing.Size(151, 20);
			this.eLKIzdOt.TabIndex = 5;
			// 
			// eLKN
			// 
			this.eLKN.Location = new System.Drawing.Point(110, 55);
			this.eLKN.MaxLength = 10;
			this.eLKN.Name = "eLKN";
			this.eLKN.Size = new System.Drawing.Size(151, 20);
			this.eLKN.TabIndex = 3;
			this.eLKN.TextChanged += new System.EventHandler(this.eLKN_TextChanged);
			// 
			// eEgn
			// 
			this.eEgn.Location = new System.Drawing.Point(110, 29);
			this.eEgn.MaxLength = 10;
			this.eEgn.Name = "eEgn";
			this.eEgn.Size = new System.Drawing.Size(151, 20);
			this.eEgn.TabIndex = 2;
			this.eEgn.TextChanged += new System.EventHandler(this.eEgn_TextChanged);
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(3, 6);
			label4.Name = "label1";
			label4.Size = new System.Drawing.Size(32, 13);
			label4.TabIndex = 1;
			label4.Text = "Име:";
			// 
			// eIme
			// 
			this.eIme.Location = new System.Drawing.Point(110, 3);
			this.eIme.MaxLength = 50;
			this.eIme.Name = "eIme";
			this.eIme.Size = new System.Drawing.Size(151, 20);
			this.eIme.TabIndex = 0;
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(3, 58);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(108, 13);
			label3.TabIndex = 5;
			label3.Text = "Лична карта номер:";
			// 
			// bSave
			// 
			this.bSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bSave.Location = new System.Drawing.Point(124, 180);
			this.bSave.Name = "bSave";
			this.bSave.Size = new System.Drawing.Size(75, 23);
			this.bSave.TabIndex = 0;
			this.bSave.Text = "Запази";
			this.bSave.UseVisualStyleBackColor = true;
			this.bSave.Click += new System.EventHandler(this.bSave_Click);
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(205, 180);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 1;
			this.bCancel.Text = "Затвори";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// edtpLKIzdNa
			// 
			this.edtpLKIzdNa.data = new System.DateTime(2013, 6, 20, 0, 0, 0, 0);
			this.edtpLKIzdNa.Location = new System.Drawing.Point(110, 81);
			this.edtpLKIzdNa.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpLKIzdNa.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpLKIzdNa.Name = "edtpLKIzdNa";
			this.edtpLKIzdNa.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpLKIzdNa.Size = new System.Drawing.Size(89, 20);
			this.edtpLKIzdNa.TabIndex = 10;
			this.edtpLKIzdNa.text = "20-06-2013г.";
			// 
			// FrmDRPrin
			// 
			this.AcceptButton = this.bSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 215);
			this.Controls.Add(panel1);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bSave);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmDRPrin";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmDRPrin";
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Holds what SaveInDB returned on the last save attempt, or -1 if no save has run.
		/// </summary>
		public int newId = -1;
		private ZPClasses.Prinositel prn;
		
		public FrmDRPrin(Prinositel aPrn)
		{
			InitializeComponent();

			prn = aPrn;
			// A negative id marks a new record, so the fields stay empty and the date starts at
			// Konstanti.NullDate.
			if(prn.id < 0){
				this.Text = "Добавяне на приносител";
				edtpLKIzdNa.data = Konstanti.NullDate;
			}	else{
				this.Text = "Редакция на приносител";
				eIme.Text = aPrn.ime;
				eEgn.Text = aPrn.egn;
				ckbLnch.Checked = aPrn.lnch;
				eLKN.Text = aPrn.lkn;
				edtpLKIzdNa.data = aPrn.lkIzdNa;
				eLKIzdOt.Text = aPrn.lkIzdOt;
				eDlajnost.Text = aPrn.dlajnost;
			}
			
			// The last accepted texts are seeded after loading, so a rejected keystroke reverts to
			// the loaded value rather than to an empty box.
			sEgn = eEgn.Text;
			sLKN = eLKN.Text;
		}
		
		void bCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		
		void bSave_Click(object sender, System.EventArgs e)
		{
			if(!ValidateInpData())
				return;
			
			prn.ime = eIme.Text;
			prn.egn = eEgn.Text;
			prn.lnch = ckbLnch.Checked;
			prn.lkn = eLKN.Text;
			prn.lkIzdNa = edtpLKIzdNa.data;
			prn.lkIzdOt = eLKIzdOt.Text;
			prn.dlajnost = eDlajnost.Text;
			
			// A negative return counts as failure, and the dialog then closes with Cancel instead
			// of OK.
			if((newId = prn.SaveInDB()) < 0){
				MessageBox.Show("Грешка при запазване на данните!", "Приносител",
				                MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.Cancel;
				return;
			}
			
			DialogResult = DialogResult.OK;
		}
		
		bool ValidateInpData()
		{
			// The check is skipped when the text is empty or the box is ticked, and the user may
			// still keep an EGN that Kadar.IsEGNCorrect rejects.
			if(eEgn.Text.Length > 0 && !ckbLnch.Checked && !Kadar.IsEGNCorrect(eEgn.Text)){
				if(MessageBox.Show("Въведен е некоректен ЕГН! Искате ли да го запазите?", "Приносител",
				                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No){
					eEgn.Focus();
					eEgn.SelectAll();
					return false;
				}
			}
			return true;
		}
		
		void ckbLnch_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ckbLnch.Checked)
				ckbLnch.Text = "ЛНЧ:";
			else
				ckbLnch.Text = "ЕГН:";
		}
		
		string sEgn = "";
		
		void eEgn_TextChanged(object sender, System.EventArgs e)
		{
			// Any non-digit reverts the box to the last accepted text and puts the caret at the
			// end, so typing 'a' after '12' restores '12'. The reassignment fires TextChanged
			// again, which then passes and stores the text.
			for(int i=0; i<eEgn.Text.Length; i++){
				if(eEgn.Text[i] < '0' || eEgn.Text[i] > '9' ){
					eEgn.Text = sEgn;
					eEgn.SelectionStart = eEgn.Text.Length;
					return;
				}
			}
			sEgn = eEgn.Text;
		}
		
		string sLKN = "";
		
		void eLKN_TextChanged(object sender, System.EventArgs e)
		{
			for(int i=0; i<eLKN.Text.Length; i++){
				if(eLKN.Text[i] < '0' || eLKN.Text[i] > '9' ){
					eLKN.Text = sLKN;
					eLKN.SelectionStart = eLKN.Text.Length;
					return;
				}
			}
			sLKN = eLKN.Text;
		}
	}
}
