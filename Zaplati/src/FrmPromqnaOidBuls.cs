/*
 * A modal dialog that records a dated change to either a company record (bulstat) or an OID
 * record, depending on the mode passed to the constructor. The constructor fills the number and
 * name fields for that mode and lists each day of the working month held in Global.rabMesec. On
 * OK, the chosen day becomes a date, and the matching table is checked for a change already stored
 * on that date. The user can delete that change or cancel. The new change is then written through
 * the record object, and the dialog closes with OK.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;
namespace Zaplati
{
	public class FrmPromqnaOidBuls : System.Windows.Forms.Form
	{
		/// <summary>
		/// 0 selects bulstat mode and 1 selects OID mode. Any other value keeps the designer
		/// defaults, and OK then writes nothing but still returns OK.
		/// </summary>
		private int iPromqna;
        private Zaplati.ZPClasses.Bulstat buls;
        private Zaplati.ZPClasses.Oid oid;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Label lNomer;
		private System.Windows.Forms.TextBox eNomer;
		private System.Windows.Forms.Label lIme;
		private System.Windows.Forms.TextBox eIme;
		internal System.Windows.Forms.ComboBox cbDen;
		private System.Windows.Forms.Label lMesec;

		/// <summary>
		/// Creates a new instance of FrmPromqnaOidBuls.
		/// </summary>
		public FrmPromqnaOidBuls(int Promqna, Zaplati.ZPClasses.Bulstat bulstat, Zaplati.ZPClasses.Oid oid,
			string staroIme)
		{
			InitializeComponent();
			iPromqna = Promqna;
            buls = bulstat;
            this.oid = oid;
			switch(iPromqna)
			{
				case 0: //булстат
					lNomer.Text = "Нов булстат:";
					eNomer.Text = buls.bulstat;
					eNomer.MaxLength = 13;
					lIme.Text = "Ново име:";
					eIme.Text = buls.predpriqtie;
					break;
				case 1: //ОИД
					lNomer.Text = "Нов № ОИД:";
					eNomer.Text = oid.kod.ToString();
					eNomer.MaxLength = 2;
					lIme.Text = "Име ОИД:";
					eIme.Text = "";
					eIme.MaxLength = 20;
					eIme.ReadOnly = false;
					break;
			}
            // This runs in both modes, so bulstat must be non-null even in OID mode. The name box
            // already holds the current name, while the object gets staroIme back.
            buls.predpriqtie = staroIme;
			// The label sits after the day combo, so the two read together as dd-MM-yyyy.
			lMesec.Text = Global.rabMesec.ToString("-MM-yyyyг.");
			cbDen.Items.Clear();
			// The bound follows the month length, so a leap-year February gives the entries 01 to
			// 29.
			for(int i=1; i<=DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month); i++)
			{
				cbDen.Items.Add(i.ToString("00"));
			}
			// Preselecting 01 keeps cbDen.Text parseable in bOK_Click.
			cbDen.SelectedIndex = 0;
		}
		private void bOK_Click(object sender, System.EventArgs e)
		{
			// DropDownList style limits Text to the listed days, so the date is always valid for
			// the working month.
			DateTime d = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, Int32.Parse(cbDen.Text));
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand command = new SqlCommand();
			command.Connection = conn;
			command.Parameters.AddWithValue("@data", d);
			switch(iPromqna)
			{
				case 0: //bulstat
					command.CommandText = "select * from bulstat where buls_data_promqna = @data";
					try
					{
						conn.Open();
						// ExecuteScalar returns null when no row matches that date.
						if (command.ExecuteScalar() != null)
						{
							if( MessageBox.Show(this, "Към тази дата вече има промяна! Искате ли да изтриете старата промяна?", this.Text,
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes )
							{
								command.CommandText = "delete from bulstat where buls_data_promqna = @data";
								command.ExecuteNonQuery();
							}
							else
							{
								// Setting DialogResult closes the modal dialog without writing
								// anything.
								DialogResult = DialogResult.Cancel;
								return;
							}
						}
					}
					catch(Exception ex)
					{
						MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						// After an error the dialog stays open and writes nothing. The finally
						// block still closes the connection.
						return;
					}
					finally
					{
						conn.Close();
					}
                    // This runs after the connection is closed. It keeps the existing bulstat
                    // number and stores the typed name under the chosen date.
                    buls.Promqna(buls.bulstat, d, eIme.Text);
					break;
				case 1: //oid
					command.CommandText = "select * from oid where oid_data_promqna = @data";
					try
					{
						conn.Open();
						if (command.ExecuteScalar() != null)
						{
							if( MessageBox.Show(this, "Към тази дата вече има промяна! Искате ли да изтриете старата промяна?", this.Text,
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes )
							{
								command.CommandText = "delete from oid where oid_data_promqna = @data";
								command.ExecuteNonQuery();
							}
							else
							{
								DialogResult = DialogResult.Cancel;
								return;
							}
						}
					}
					catch(Exception ex)
					{
						MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
					finally
					{
						conn.Close();
					}
                    oid.ime = eIme.Text;
                    oid.data_promqna = d;
                    // This call is outside the try, so exceptions it throws are not caught by the
                    // handler above.
                    oid.DobaviDB(null);
					break;
			}
			DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are released only when disposing explicitly.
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
			this.lNomer = new System.Windows.Forms.Label();
			this.eNomer = new System.Windows.Forms.TextBox();
			this.lIme = new System.Windows.Forms.Label();
			this.eIme = new System.Windows.Forms.TextBox();
			this.cbDen = new System.Windows.Forms.ComboBox();
			this.lMesec = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 61);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(109, 13);
			label1.TabIndex = 6;
			label1.Text = "Дата на промяната:";
			// 
			// bCancel
			// 
			this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(160, 94);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 0;
			this.bCancel.Text = "Cancel";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// bOK
			// 
			this.bOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.bOK.Location = new System.Drawing.Point(79, 94);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 1;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// lNomer
			// 
			this.lNomer.AutoSize = true;
			this.lNomer.Location = new System.Drawing.Point(12, 9);
			this.lNomer.Name = "lNomer";
			this.lNomer.Size = new System.Drawing.Size(88, 13);
			this.lNomer.TabIndex = 2;
			this.lNomer.Text = "Нов булстат/№:";
			// 
			// eNomer
			// 
			this.eNomer.Location = new System.Drawing.Point(100, 6);
			this.eNomer.Name = "eNomer";
			this.eNomer.ReadOnly = true;
			this.eNomer.Size = new System.Drawing.Size(203, 20);
			this.eNomer.TabIndex = 3;
			// 
			// lIme
			// 
			this.lIme.AutoSize = true;
			this.lIme.Location = new System.Drawing.Point(12, 35);
			this.lIme.Name = "lIme";
			this.lIme.Size = new System.Drawing.Size(59, 13);
			this.lIme.TabIndex = 4;
			this.lIme.Text = "Ново име:";
			// 
			// eIme
			// 
			this.eIme.Location = new System.Drawing.Point(100, 32);
			this.eIme.Name = "eIme";
			this.eIme.ReadOnly = true;
			this.eIme.Size = new System.Drawing.Size(203, 20);
			this.eIme.TabIndex = 5;
			// 
			// cbDen
			// 
			this.cbDen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDen.FormattingEnabled = true;
			this.cbDen.Location = new System.Drawing.Point(127, 58);
			this.cbDen.Name = "cbDen";
			this.cbDen.Size = new System.Drawing.Size(39, 21);
			this.cbDen.TabIndex = 7;
			// 
			// lMesec
			// 
			this.lMesec.AutoSize = true;
			this.lMesec.Location = new System.Drawing.Point(172, 61);
			this.lMesec.Name = "lMesec";
			this.lMesec.Size = new System.Drawing.Size(0, 13);
			this.lMesec.TabIndex = 8;
			// 
			// FrmPromqnaOidBuls
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(315, 129);
			this.Controls.Add(this.lMesec);
			this.Controls.Add(this.cbDen);
			this.Controls.Add(label1);
			this.Controls.Add(this.eIme);
			this.Controls.Add(this.lIme);
			this.Controls.Add(this.eNomer);
			this.Controls.Add(this.lNomer);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.bCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "FrmPromqnaOidBuls";
			this.Text = "Промяна предприятие";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
