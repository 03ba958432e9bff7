/*
 * Backs up or restores SQL Server databases through SqlServerLib, in one of three modes chosen by
 * the constructor argument: 0 backs up the main database and then every company database listed in
 * it, 1 backs up only the current company's database, and 2 restores the current company's
 * database from a .bak file. The Start button builds the target folder and starts the chosen mode.
 * Progress, information and completion events from the library's backup and restore objects come
 * back to the form's handlers, which update the progress bar and close the form or restart the
 * application. The list position tekP is shared by the backup loop and the completion handler,
 * which uses it to tell whether the last company has been handled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Windows.Forms;
using EnumSqlServers;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

using Microsoft.VisualBasic.FileIO;

using System.Data.SqlClient;

using SqlServerLib;

using Zaplati.ZPGlobal;


namespace Zaplati {
	public partial class FrmArhivirane : Form { 

		/// <summary>
		/// Keeps the last backup folder under the key "patArhiv" in the "Arhivirane" settings
		/// section, using an empty string when there is no config or no stored value.
		/// </summary>
		private class NastroikiArhivirane : Nastroiki {
			public string patArhiv;

			internal NastroikiArhivirane() : base() { }

			protected override void ZarediNastroiki() {
				if (config==null) {
					patArhiv = "";
				} else {
					patArhiv = config.Stoinosti["patArhiv"] == null ? "" : config.Stoinosti["patArhiv"].Value;
				}
			}

			/// <summary>
			/// Updates the key if it already exists and adds it otherwise, so repeated saves never
			/// add it twice.
			/// </summary>
			protected override void ZapazvaneNastroiki() {
				if (config.Stoinosti["patArhiv"]==null) {
					config.Stoinosti.Add("patArhiv", patArhiv);
				} else {
					config.Stoinosti["patArhiv"].Value = patArhiv;
				}
			}

			protected override void SetSectionName() {
				sectionName = "Arhivirane";
			}
		} ;

		/// <summary>
		/// Mode from the constructor: 0 full backup, 1 current company, 2 restore; any other value
		/// leaves the designer texts unchanged.
		/// </summary>
		private int zad;
		private SqlServerServiz  srvLib;
		private string dir;
		/// <summary>
		/// lstPredprDB and lstPredprImena are parallel lists: the database name and display name at
		/// the same index belong to one company.
		/// </summary>
		private List<string> lstPredprDB;
		private List<string> lstPredprImena;
		/// <summary>
		/// One-based position of the company being handled; the current entry is read at index tekP
		/// - 1.
		/// </summary>
		private int tekP;
		private string sBakFile;
		private NastroikiArhivirane nastr;

		public FrmArhivirane(int kakvo) {
			InitializeComponent();
			nastr = new NastroikiArhivirane();
			ePat.Text = nastr.patArhiv;

			srvLib = new SqlServerLib.SqlServerServiz();

			// Backup and restore share one set of handlers, which use zad to tell the two apart.
			srvLib.backUp.PercentComplete += new PercentCompleteEventHandler(back_PercentComplete);
			srvLib.backUp.Complete += new ServerMessageEventHandler(back_Complete);
			srvLib.backUp.Information += new ServerMessageEventHandler(back_Information);

			srvLib.restore.PercentComplete += new PercentCompleteEventHandler(back_PercentComplete);
			srvLib.restore.Complete += new ServerMessageEventHandler(back_Complete);
			srvLib.restore.Information += new ServerMessageEventHandler(back_Information);

			lstPredprDB = new List<string>();
			lstPredprImena = new List<string>();
			tekP = 0;

			zad = kakvo;
			switch (zad) {
				case 0 :
					bStart.Text = "Архивирай";
					this.Text = "Пълно архивиране";
					rbArhiv.Text = "Създаване на архив";
					rbScript.Text = "Създаване на скрипт";
					break;
				case 1 :
					bStart.Text = "Архивирай";
					this.Text = "Архивиране на '" + Global.predpriqtie + "'";
					rbArhiv.Text = "Създаване на архив";
					rbScript.Text = "Създаване на скрипт";

					{
					// Only the database name (InitialCatalog) is taken from the company connection
					// string; the display name comes from Global.
					SqlConnectionStringBuilder msb = new SqlConnectionStringBuilder(Global.strPredprConn);
					lstPredprDB.Add(msb.InitialCatalog);
					lstPredprImena.Add(Global.predpriqtie);
					}

					break;
				case 2 :
					bStart.Text = "Възстанови";
					this.Text = "Възстановяване";
					rbArhiv.Text = "От архив";
					rbScript.Text = "От скрипт";
					rbScript.Enabled = false;
					break;
			}

		}

		private void FrmArhivirane_Shown(object sender, EventArgs e) {
			if (zad == 0 || zad == 1) {
				if ((nastr.patArhiv == "")) {
					IzborPat();
				}
			} else {
				// In restore mode the file is picked as soon as the form appears, starting in the
				// saved backup folder when there is one; if cancelled, the path box stays as it
				// was.
				if (nastr.patArhiv != "") {
					ofdBackFile.InitialDirectory = nastr.patArhiv;
				}
				if (ofdBackFile.ShowDialog(this) != DialogResult.OK) {
					return;
				}
				sBakFile = ofdBackFile.FileName;
				ePat.Text = sBakFile;
			}
		}

		private void IzborPat() {
			fbdDir.ShowNewFolderButton = true;
			fbdDir.SelectedPath = FileSystem.CurrentDirectory;
			if (fbdDir.ShowDialog(this) != DialogResult.OK) {
				return;
			}

			ePat.Text = fbdDir.SelectedPath;
		}

		/// <summary>
		/// Reads every distinct database and company name pair from the main database and fills the
		/// lists; on a query error or an empty result it warns and closes the form before anything
		/// is backed up.
		/// </summary>
		private void ArhiviraiVsichko() {
					SqlConnection conn = new SqlConnection(Global.strMainConn);
					SqlCommand comm = new SqlCommand();
					comm.Connection = conn;
					comm.CommandText = "select distinct imeDB, predpriqtie from predpriqtiq";

					SqlDataReader reader;
					try {
						conn.Open();
						reader = comm.ExecuteReader();
						while (reader.Read()) {
							lstPredprDB.Add(reader[0].ToString());
							lstPredprImena.Add(reader[1].ToString());
						}

					} catch (Exception ex) {
						MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
						Close();
						return;
					} finally {
						conn.Close();
					}

					if (lstPredprDB.Count == 0) {
						MessageBox.Show("Липсват предприятия?", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Close();
						return;
					}

					// The password box is copied into a read-only SecureString for the library
					// call; the same steps are repeated in each method that connects.
					SecureString pass = new SecureString();
					for (int k = 0; k < ePass.Text.Length; k++) {
						pass.AppendChar(ePass.Text[k]);
					}
					pass.MakeReadOnly();

					string file;
						// The main database is backed up first, to a file such as ZWinMainDB_ plus
						// yyyyMMddHHmm plus .bak, or to a .sql script made by the script form.
						if (rbArhiv.Checked) {
							file = dir + "\\ZWinMainDB_" + DateTime.Now.ToString("yyyyMMddHHmm") + ".bak";
							srvLib.BackUpDB(Global.dbServer, Global.userLogin, pass, "ZWinMainDB", new BackupDeviceItem(file, DeviceType.File));
						} else {
							file = dir + "\\ZWinMain_" + DateTime.Now.ToString("yyyyMMddHHmm") + ".sql";

								frmSqlServer fss = new frmSqlServer(Global.dbServer, Global.userLogin, pass, "ZWinMainDB", file);
								fss.ShowDialog(this);
						}
						// The post-increment moves tekP to the next one-based position before each
						// call; with two companies, the calls run with tekP 1 and then 2, reading
						// indexes 0 and 1, and the loop stops after tekP has reached 3.
						while (tekP++ < lstPredprDB.Count) {
							ArhiviraiPredpriqtie();
						}
		}

		private void ArhiviraiPredpriqtie() {

			pbProgres.Value = 0;
			lDB.Text = lstPredprImena[tekP -1];
			// Builds the file name stem from the company name after transliteration, with spaces
			// turned into underscores and double and single quotes removed.
			string pIme = ObstiFunkcii.TransliteraciqText(lstPredprImena[tekP - 1]).Replace(" ", "_").Replace("\"", "").Replace("'", "");

			SecureString pass = new SecureString();
			for (int k = 0; k < ePass.Text.Length; k++) {
				pass.AppendChar(ePass.Text[k]);
			}
			pass.MakeReadOnly();

			string file;
			if (rbArhiv.Checked) {
				file = dir + "\\" + pIme + "_" + DateTime.Now.ToString("yyyyMMddHHmm") + ".bak";
				srvLib.BackUpDB(Global.dbServer, Global.userLogin, pass, lstPredprDB[tekP - 1], new BackupDeviceItem(file, DeviceType.File));
				// The backup branch returns here, so only the script branch reaches the close
				// check below; backup completion is handled in back_Complete.
				return;
			} else {
				file = dir + "\\" + pIme + "_" + DateTime.Now.ToString("yyyyMMddHHmm") + ".sql";

					frmSqlServer fss = new frmSqlServer(Global.dbServer, Global.userLogin, pass, lstPredprDB[tekP - 1], file);
					fss.ShowDialog(this);
			}
			if (tekP >= lstPredprDB.Count) {
				Close();
			}
		}

		private void VazstanoviPredpriqtie() {
			sBakFile = ePat.Text;
			pbProgres.Value = 0;
			lDB.Text = Global.predpriqtie;

			SqlConnectionStringBuilder msb = new SqlConnectionStringBuilder(Global.strPredprConn);
			SecureString pass = new SecureString();
			for (int k = 0; k < ePass.Text.Length; k++) {
				pass.AppendChar(ePass.Text[k]);
			}
			pass.MakeReadOnly();

			// Only the archive option restores; rbScript is disabled in mode 2.
			if (rbArhiv.Checked) {
				MessageBox.Show(this, "Ако има активни връзки към базата данни, програмата ще изчака 60 секунди преди да извърши възстановяването.\r\n По време на възстановяването няма да има връзка с базата данни!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				Cursor = Cursors.WaitCursor;
				// Restores into the database named in the company connection string; the 60
				// matches the wait for active connections stated in the message above.
				srvLib.RestoreDB(Global.dbServer, Global.userLogin, pass, msb.InitialCatalog, new BackupDeviceItem(sBakFile, DeviceType.File), 60);

			}
		}

		private void bZatvori_Click(object sender, EventArgs e) {
			if (MessageBox.Show(this, "Сигурни ли сте, че искате да прекъснете операцията?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return;
			}
			srvLib.backUp.Abort();
			Close();
		}

		private void back_Information(object sender, ServerMessageEventArgs e) {
			// Library events may come in on another thread, so the handler calls itself again on
			// the UI thread before touching the form.
			if (InvokeRequired && !this.IsDisposed) {
				Invoke(new EventHandler<ServerMessageEventArgs>(back_Information), new object[] { sender, e });
				return;
			}
			// An error class above 0 is treated as failure: it is shown, the running operation
			// (restore in mode 2, otherwise backup) is aborted and the form closes.
			if (!InvokeRequired && e.Error.Class > 0) {
				MessageBox.Show(e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (zad == 2) {
					srvLib.restore.Abort();
				} else {
					srvLib.backUp.Abort();
				}
				Close();
			}
		}

		private void back_Complete(object sender, ServerMessageEventArgs e) {
			if (InvokeRequired) {
				Invoke(new EventHandler<ServerMessageEventArgs>(back_Complete), new object[] { sender, e });
				return;
			}
			// A successful restore restarts the whole application instead of closing the form.
			if (zad == 2) {
				if (e.Error.Class > 0) {
					MessageBox.Show(this, e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				} else {
					MessageBox.Show(this, "Възстановяването приключи! Програмата ще се рестартира.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					Application.Restart();
					return;
				}
				Close();
			} else {
				// In backup modes a completion only ends the form once tekP has reached the number
				// of companies, so completions of earlier databases are ignored.
				if (tekP >= lstPredprDB.Count) {
					if (e.Error.Class > 0) {
						MessageBox.Show(this, e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					} else {
						MessageBox.Show(this, "Архивирането приключи!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					Close();
				}
			}
		}

		private void back_PercentComplete(object sender, PercentCompleteEventArgs e) {
			if (InvokeRequired) {
				Invoke(new EventHandler<PercentCompleteEventArgs>(back_PercentComplete), new object[] { sender, e });
				return;
			}
			pbProgres.Value = e.Percent;
		}

		private void bStart_Click(object sender, EventArgs e) {
			if (ePass.Text == "") {
				MessageBox.Show(this, "Не сте въвели парола!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			try {
				if (zad == 0 || zad == 1) {
					// Saves the full form of the entered path as the new default folder before the
					// backup starts.
					nastr.patArhiv = Path.GetFullPath(ePat.Text);
					nastr.Zapazvane();
				}

				bStart.Enabled = false;
				if (zad == 0) {
					dir = ePat.Text;
					// Adds a dated subfolder named Arhiv_ plus today's yyyyMMdd, with a separator
					// only when the path does not already end in a backslash.
					if (dir.EndsWith(@"\")) {
						dir = dir + "Arhiv_" + DateTime.Today.ToString("yyyyMMdd");
					} else {
						dir = dir + @"\" + "Arhiv_" + DateTime.Today.ToString("yyyyMMdd");
					}
					FileSystem.CreateDirectory(dir);

					ArhiviraiVsichko();
				} else if (zad == 1) {
					dir = ePat.Text;
					if (dir.EndsWith(@"\")) {
						dir = dir + "Arhiv_" + DateTime.Today.ToString("yyyyMMdd");
					} else {
						dir = dir + @"\" + "Arhiv_" + DateTime.Today.ToString("yyyyMMdd");
					}
					FileSystem.CreateDirectory(dir);
					// Mode 1 has exactly one list entry, added by the constructor, so tekP is set
					// to 1 to point at index 0.
					tekP = 1;
					ArhiviraiPredpriqtie();
				} else { // zad==2 - veztanowqwane
					if (MessageBox.Show(this, "Сигурни ли сте, че искате да възстановите данните за " + Global.predpriqtie + " от архив " + ePat.Text + "?\r\n\r\n(Проверете дали сте избрали правилния файл, за да не възстановите данни от друго предприятие!", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
						Close();
						return;
					}

					VazstanoviPredpriqtie();
				}
			} catch (Exception ex) {
				MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void bHelp_Click(object sender, EventArgs e) {
			Help.ShowHelp(this, hlpArhiv.HelpNamespace, HelpNavigator.TopicId, "807");
		}

		private void bIzborPat_Click(object sender, EventArgs e) {
			IzborPat();
		}

	}
}
