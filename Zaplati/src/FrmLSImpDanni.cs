/*
 * Imports a text file of "code,value" lines into one chosen personal-card field for the working
 * month. On load, the field list is filled with the fields whose flags lack bit 4. The browse
 * button fills the read-only path box, and OK checks the path and field before calling
 * ImportDanni. ImportDanni reads each line, finds the employee in kadri by service number or ЕГН
 * among rows dated in the working month, and parses the value by the field's type. It then updates
 * or inserts the lichen_systav row, with every write in one transaction committed after the last
 * line.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Zaplati.ZPLichenSastav;
using System.Data.SqlClient;

namespace Zaplati
{
	public class FrmLSImpDanni : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read-only, so only bIzberiFile_Click fills it; bOK_Click still checks the file exists
		/// when OK is pressed.
		/// </summary>
		private System.Windows.Forms.TextBox eFile;
		private System.Windows.Forms.Button bIzberiFile;
		private System.Windows.Forms.OpenFileDialog ofdFileDanni;
		private System.Windows.Forms.ComboBox cbLSPole;
		/// <summary>
		/// Compared by exact string equality with the second column, with no trimming.
		/// </summary>
		private System.Windows.Forms.TextBox eNullStoinost;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bZatvori;
		/// <summary>
		/// Checked by default; it makes the lookup use k_slno, while rbEgn makes it use k_egn.
		/// </summary>
		private System.Windows.Forms.RadioButton rbSlNo;
		private System.Windows.Forms.RadioButton rbEgn;
		/// <summary>
		/// Shows the code of the line currently being imported.
		/// </summary>
		private System.Windows.Forms.Label lInfo;
        private ErrorProvider errProv;
        private System.ComponentModel.IContainer components;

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
            this.eFile = new System.Windows.Forms.TextBox();
            this.bIzberiFile = new System.Windows.Forms.Button();
            this.ofdFileDanni = new System.Windows.Forms.OpenFileDialog();
            this.cbLSPole = new System.Windows.Forms.ComboBox();
            this.eNullStoinost = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.rbSlNo = new System.Windows.Forms.RadioButton();
            this.rbEgn = new System.Windows.Forms.RadioButton();
            this.lInfo = new System.Windows.Forms.Label();
            this.errProv = new System.Windows.Forms.ErrorProvider(this.components);
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(52, 13);
            label1.TabIndex = 0;
            label1.Text = "От файл:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 41);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(79, 13);
            label2.TabIndex = 3;
            label2.Text = "Данни за код:";
            // 
            // eFile
            // 
            this.eFile.Location = new System.Drawing.Point(70, 12);
            this.eFile.Name = "eFile";
            this.eFile.ReadOnly = true;
            this.eFile.Size = new System.Drawing.Size(163, 20);
            this.eFile.TabIndex = 1;
            // 
            // bIzberiFile
            // 
            this.bIzberiFile.Location = new System.Drawing.Point(239, 10);
            this.bIzberiFile.Name = "bIzberiFile";
            this.bIzberiFile.Size = new System.Drawing.Size(33, 23);
            this.bIzberiFile.TabIndex = 2;
            this.bIzberiFile.Text = ",,,";
            this.bIzberiFile.UseVisualStyleBackColor = true;
            this.bIzberiFile.Click += new System.EventHandler(this.bIzberiFile_Click);
            // 
            // ofdFileDanni
            // 
            this.ofdFileDanni.AddExtension = false;
            this.ofdFileDanni.Filter = "Текстови файлове|*.txt|Всички файлове|*.*";
            this.ofdFileDanni.RestoreDirectory = true;
            this.ofdFileDanni.Title = "Изберете файл с данни";
            // 
            // cbLSPole
            // 
            this.cbLSPole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLSPole.FormattingEnabled = true;
            this.cbLSPole.Location = new System.Drawing.Point(97, 38);
            this.cbLSPole.Name = "cbLSPole";
            this.cbLSPole.Size = new System.Drawing.Size(175, 21);
            this.cbLSPole.TabIndex = 4;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 68);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(172, 13);
            label3.TabIndex = 5;
            label3.Text = "Стойност, която да се пропуска:";
            // 
            // eNullStoinost
            // 
            this.eNullStoinost.Location = new System.Drawing.Point(190, 65);
            this.eNullStoinost.Name = "eNullStoinost";
            this.eNullStoinost.Size = new System.Drawing.Size(82, 20);
            this.eNullStoinost.TabIndex = 6;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(116, 116);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 7;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(197, 116);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 8;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(12, 93);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(64, 13);
            label4.TabIndex = 9;
            label4.Text = "Импорт по:";
            // 
            // rbSlNo
            // 
            this.rbSlNo.AutoSize = true;
            this.rbSlNo.Checked = true;
            this.rbSlNo.Location = new System.Drawing.Point(110, 91);
            this.rbSlNo.Name = "rbSlNo";
            this.rbSlNo.Size = new System.Drawing.Size(110, 17);
            this.rbSlNo.TabIndex = 10;
            this.rbSlNo.TabStop = true;
            this.rbSlNo.Text = "Служебен номер";
            this.rbSlNo.UseVisualStyleBackColor = true;
            // 
            // rbEgn
            // 
            this.rbEgn.AutoSize = true;
            this.rbEgn.Location = new System.Drawing.Point(226, 91);
            this.rbEgn.Name = "rbEgn";
            this.rbEgn.Size = new System.Drawing.Size(46, 17);
            this.rbEgn.TabIndex = 11;
            this.rbEgn.TabStop = true;
            this.rbEgn.Text = "ЕГН";
            this.rbEgn.UseVisualStyleBackColor = true;
            // 
            // lInfo
            // 
            this.lInfo.Location = new System.Drawing.Point(12, 121);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(98, 13);
            this.lInfo.TabIndex = 12;
            // 
            // errProv
            // 
            this.errProv.ContainerControl = this;
            // 
            // FrmLSImpDanni
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(284, 151);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.rbEgn);
            this.Controls.Add(this.rbSlNo);
            this.Controls.Add(label4);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.eNullStoinost);
            this.Controls.Add(label3);
            this.Controls.Add(this.cbLSPole);
            this.Controls.Add(label2);
            this.Controls.Add(this.bIzberiFile);
            this.Controls.Add(this.eFile);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLSImpDanni";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Импорт на данни за Личен картон";
            this.Load += new System.EventHandler(this.FrmLSImpDanni_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		public FrmLSImpDanni()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void bIzberiFile_Click(object sender, System.EventArgs e)
		{
            // Cancelling the dialog keeps the previously chosen path.
            if (ofdFileDanni.ShowDialog() != DialogResult.OK)
				return;
			
			eFile.Text = ofdFileDanni.FileName;
		}

		private void FrmLSImpDanni_Load(object sender, System.EventArgs e)
		{
			
			//# от списъка с полета се вадят тези, които се попълват от други форми
			//# и не се импортват данни към тях
			LS_poleCollection lsPoleCollRet = 
                new LS_poleCollection(true);
			LS_poleCollection lsPoleCollWork = 
				new LS_poleCollection(false);

			foreach (LS_pole ls_pole in lsPoleCollRet.KartonKadri())
			{
				// A field with flags 5 (4|1) is dropped, while flags 3 is kept.
				if ((ls_pole.flags & 4) == 0)
					lsPoleCollWork.Dobavi(ls_pole);
			}

			// bOK_Click casts SelectedItem back to LS_pole, so the items here must be LS_pole
			// objects.
			lsPoleCollWork.PopalniSpisak(cbLSPole.Items);
		}

		private void bOK_Click(object sender, System.EventArgs e)
		{
			errProv.Clear();

            bool flErr = false;
            // An empty path short-circuits before File.Exists is called.
            if (eFile.Text == "" || !File.Exists(eFile.Text))
            {
				errProv.SetError(eFile, "Не сте избрали файл с данни или файлът не съществува!");
                flErr = true;
			}
			
			// Both checks run, so both error marks can show at once.
			if (cbLSPole.SelectedIndex == -1)
            {
				errProv.SetError(cbLSPole, "Не сте избрали поле, за което се импортират данни!");
                flErr = true;
			}
			
			if (flErr)
			{
				// bOK closes the dialog with OK by itself, so clearing DialogResult keeps it open
				// until the errors are corrected.
				DialogResult = DialogResult.None;
				return;
			}
			
			// DialogResult stays OK here, so the dialog closes even when ImportDanni aborted and
			// rolled back, because the catch there keeps the exception from propagating.
			ImportDanni(eFile.Text, 
				(LS_pole) cbLSPole.SelectedItem, 
				eNullStoinost.Text,
				rbSlNo.Checked);
		}

		private void ImportDanni(string fileName, 
			LS_pole ls_pole,
			string nullStoinost,
			bool	poSlNo)
		{
            // Code page 1251 is Windows Cyrillic, so the file must be saved in that encoding for
            // Cyrillic values to read correctly.
            StreamReader tr = new StreamReader(fileName,
			Encoding.GetEncoding(1251));

			SqlConnection	conn = new SqlConnection(Global.strPredprConn);
			SqlCommand		cmd = new SqlCommand();
			cmd.Connection = conn;

			// Last day of the working month, used as the upper bound of every month range; a
			// leap-year February gives day 29.
			DateTime datePoslDen = new DateTime(
				Global.rabMesec.Year, Global.rabMesec.Month, 
				DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
			
			// {0} and {1} bound the working month and {2} is the field id. A row dated inside the
			// month is overwritten; otherwise a new row is dated with rabMesec itself.
			string cmdUpdateIns = string.Format(
					"if exists(" +
					"select ls_danni " +
					"	from lichen_systav" +
					"	where kad_id = @kad_id " +
					"		and ls_pole_id = {2} " +
					"		and ls_data_promqna between '{0}' and '{1}') " +
					"	update lichen_systav set ls_danni = @ls_danni " +
					"		where kad_id = @kad_id " +
					"			and ls_pole_id = {2} " +
					"			and ls_data_promqna between '{0}' and '{1}' " +
					"	else " +
					"	insert into lichen_systav values(@kad_id, {2}, @ls_danni, '{0}')",
				Global.rabMesec.ToString("MM-dd-yyyy"),
				datePoslDen.ToString("MM-dd-yyyy"),
				ls_pole.poleID);

			SqlTransaction tran = null;
			
			try
			{
				conn.Open();
				
				// All lines share one transaction, so an abort or error discards rows already
				// written.
				tran = conn.BeginTransaction("importLS");

				cmd.Transaction = tran;

				string lineData;
				while ((lineData = tr.ReadLine()) != null)
				{
					// Each line is "code,value"; any fields after the second are ignored.
					string[]	splittedData = lineData.Split(',');
					// A line with no comma is skipped silently, without updating lInfo.
					if (splittedData.Length < 2)
						continue;
					lInfo.Text = splittedData[0];
					// Lets lInfo repaint with the current code during the loop.
					Application.DoEvents();

					// Skipped values bypass the employee lookup, so an unknown code with a skipped
					// value is never reported.
					if (splittedData[1] == nullStoinost)
						continue;
					
					// Only the column name is formatted in, from a fixed choice of two; the code
					// itself goes in as a parameter. If several kadri rows match, ExecuteScalar
					// returns kad_id from the first one.
					cmd.CommandText = string.Format(
						"select kad_id from kadri " +
						"	where {0} = @kod " +
						"		and k_data_promqna between '{1}' and '{2}'", 
						poSlNo ? "k_slno" : "k_egn",
						Global.rabMesec.ToString("MM-dd-yyyy"),
						datePoslDen.ToString("MM-dd-yyyy"));
					// The command is reused for the lookup and the write, so the previous
					// parameters must go.
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@kod", splittedData[0]);

					// ExecuteScalar gives null when no employee matches in the month.
					object kadID = cmd.ExecuteScalar();
			
					// Answering No throws, which the catch below turns into a full rollback of
					// lines already written.
					if (kadID == null)
						if (MessageBox.Show(this, "Служител с " + 
							(poSlNo ? "служебен номер " : "ЕГН ") + splittedData[0] + 
							" не беше намерен!\nИскате ли да продължите?", 
							this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Stop)
								!= DialogResult.Yes) 
							throw new Exception("Импортирането беше прекъснато!");
						else
							continue;
					
					// The cast unboxes, so kad_id must come back from SQL as an int.
					int kad_id = (int) kadID;

					// ParseStoinost takes the value by ref, so the stored text is whatever it
					// leaves there.
					if (!TipDanniServiz.ParseStoinost(ref splittedData[1], ls_pole.tip))
						if ((MessageBox.Show(this, "Данните '" + 
							splittedData[1] + "' за служител с " +
							(poSlNo ? "служебен номер " : "ЕГН ") + splittedData[0] + 
							" са невалидни!\nИскате ли да продължите?", 
							this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Stop))
								!= DialogResult.Yes) 
							throw new Exception("Импортирането беше прекъснато!");
						else
							continue;

					// The update-or-insert text was built once before the loop and only its
					// parameters change per line.
					cmd.CommandText = cmdUpdateIns;
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@kad_id", kad_id);
					cmd.Parameters.AddWithValue("@ls_danni", splittedData[1]);

					cmd.ExecuteNonQuery();
				}

				// Commit happens only after the whole file is read, so a partial import is never
				// kept.
				tran.Commit();
			}
			catch (Exception ex)
			{
				// The message is either the abort text thrown above or the SQL or IO error.
				MessageBox.Show(this, ex.Message,
					this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				// tran stays null if Open or BeginTransaction threw.
				if (tran != null)
					tran.Rollback("importLS");
			}
			finally
			{
				// Runs on both paths, so the connection and the reader are closed whether the
				// import committed or rolled back.
				conn.Close();
				tr.Close();
			}

		}

	}
}
