/*
 * Lets the user pick a day within the month and year of a given date and returns the result in
 * dateToSave. The constructor stores the incoming date, Load fills the combo with that month's
 * days and preselects its day, and OK rebuilds the date with the chosen day. Cancel leaves
 * dateToSave equal to the date passed in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Zaplati
{
	/// <summary>
	/// Summary description for FrmKadChange.
	/// </summary>
	public class FrmKadChange : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the incoming date until OK replaces it, so the caller reads it after the dialog
		/// closes.
		/// </summary>
		public DateTime dateToSave;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.ComboBox cbDateOfChange;
		private System.Windows.Forms.Label sMY;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components = null;

		public FrmKadChange(DateTime lastDate)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			dateToSave = lastDate;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.bCancel = new System.Windows.Forms.Button();
			this.bOK = new System.Windows.Forms.Button();
			this.cbDateOfChange = new System.Windows.Forms.ComboBox();
			this.sMY = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Изберете дата на промяна";
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bCancel.Location = new System.Drawing.Point(193, 34);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 0;
			this.bCancel.Text = "Откажи";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.Location = new System.Drawing.Point(112, 34);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 1;
			this.bOK.Text = "Избери";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// cbDateOfChange
			// 
			this.cbDateOfChange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDateOfChange.FormattingEnabled = true;
			this.cbDateOfChange.Location = new System.Drawing.Point(162, 6);
			this.cbDateOfChange.Name = "cbDateOfChange";
			this.cbDateOfChange.Size = new System.Drawing.Size(40, 21);
			this.cbDateOfChange.TabIndex = 2;
			// 
			// sMY
			// 
			this.sMY.AutoSize = true;
			this.sMY.Location = new System.Drawing.Point(208, 9);
			this.sMY.Name = "sMY";
			this.sMY.Size = new System.Drawing.Size(35, 13);
			this.sMY.TabIndex = 4;
			this.sMY.Text = "label2";
			// 
			// FrmKadChange
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(280, 69);
			this.Controls.Add(this.sMY);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbDateOfChange);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.bCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmKadChange";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Промяна на кадрова информация";
			this.Load += new System.EventHandler(this.FrmKadChange_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void FrmKadChange_Load(object sender, System.EventArgs e)
		{
			// Shows the fixed month and year after the day combo, e.g. "-03-2024г.".
			sMY.Text = String.Format("-{0}-{1}г.",dateToSave.Month.ToString("00"),dateToSave.Year.ToString());
			// Adds one item per day, e.g. 29 items for February 2024, so item index i stands for
			// day i+1.
			for(int i=0;i<DateTime.DaysInMonth(dateToSave.Year,dateToSave.Month);i++)
				cbDateOfChange.Items.Add((i+1).ToString());
			cbDateOfChange.SelectedIndex=dateToSave.Day-1;
		}

		private void bCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
		}

		private void bOK_Click(object sender, System.EventArgs e)
		{
			// Only the day comes from the combo; year and month stay those of the incoming date.
			dateToSave = new DateTime(dateToSave.Year,dateToSave.Month,cbDateOfChange.SelectedIndex+1);
			DialogResult = DialogResult.OK;		
		}
	}
}
