/*
 * Computes, for each employee of a unit on summed working time, the hours worked beyond the norm
 * over a period of one to six months ending with the working month, and stores them under a chosen
 * overtime pay item. bOK_Click checks the choices, saves them through the nested NastroikiIT
 * class, loads the staff and runs SmqtaneIT through FrmInfoEkran, which passes its arguments as an
 * object array in a fixed order. SmqtaneIT compares norm hours with credited hours inside one
 * transaction, then writes, updates or deletes the item row and lists shortfalls in chasove.ref.
 * The iBezChasove field carries the shortfall count from that run back to bOK_Click, which opens
 * the report when it is nonzero.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;

namespace Zaplati.NoiNap
{
	public partial class FrmSmqtaneIT : Form
	{
		#region --- Nastroiki ----
		/// <summary>
		/// Persists the dialog's last choices under the section named in SetSectionName, so that
		/// Load can restore them.
		/// </summary>
		class NastroikiIT : Nastroiki
		{
			/// <summary>
			/// Name of the chosen pay item, matched back to cbPero by exact text.
			/// </summary>
			public string sPeroIT;
			/// <summary>
			/// Period in months; must stay between 1 and 6 because Load uses iPeriod - 1 as the
			/// index into cbPeriod.
			/// </summary>
			public int iPeriod;
			/// <summary>
			/// Index into cbVariant, also written as int1 of the stored row.
			/// </summary>
			public int iVariantIx;
			/// <summary>
			/// 1 selects the x1.143 night-hour factor; 0 selects x0.143.
			/// </summary>
			public int iRecalcNosten;

			internal NastroikiIT() : base() { }

			protected override void ZarediNastroiki()
			{
				// With no stored section the defaults are a three-month period and the first
				// variant; iRecalcNosten keeps its field default of 0.
				if (config == null)
				{
					sPeroIT = "";
					iPeriod = 3;
					iVariantIx = 0;
					return;
				}
				
				sPeroIT = config.Stoinosti["sPeroIT"].Value;
				// A value that fails to parse leaves 0 through TryParse.
				int.TryParse(config.Stoinosti["iPeriod"].Value, out iPeriod);
				int.TryParse(config.Stoinosti["iVariantIx"].Value, out iVariantIx);

				// A section without this key yields 0 instead of being read.
				if (config.Stoinosti["iRecalcNosten"] == null)
				{
					iRecalcNosten = 0;
				}
				else
				{
					int.TryParse(config.Stoinosti["iRecalcNosten"].Value, out iRecalcNosten);
				}
			}

			protected override void ZapazvaneNastroiki()
			{
				// Each key is added when missing and overwritten otherwise, so a partial section
				// is completed on save.
				if (config.Stoinosti["sPeroIT"] == null)
				{
					config.Stoinosti.Add("sPeroIT", sPeroIT);
				}
				else
				{
					config.Stoinosti["sPeroIT"].Value = sPeroIT;
				}

				if (config.Stoinosti["iPeriod"] == null)
				{
					config.Stoinosti.Add("iPeriod", iPeriod.ToString());
				}
				else
				{
					config.Stoinosti["iPeriod"].Value = iPeriod.ToString();
				}

				if (config.Stoinosti["iVariantIx"] == null)
				{
					config.Stoinosti.Add("iVariantIx", iVariantIx.ToString());
				}
				else
				{
					config.Stoinosti["iVariantIx"].Value = iVariantIx.ToString();
				}

				if (config.Stoinosti["iRecalcNosten"] == null)
				{
					config.Stoinosti.Add("iRecalcNosten", iRecalcNosten.ToString());
				}
				else
				{
					config.Stoinosti["iRecalcNosten"].Value = iRecalcNosten.ToString();
				}
			}

			protected override void SetSectionName()
			{
				base.sectionName = "SmqtaneIT";
			}
		}
		#endregion --- Nastroiki ----

		/// <summary>
		/// Created in the constructor and saved on each successful check in bOK_Click.
		/// </summary>
		NastroikiIT nastr;
		/// <summary>
		/// Number of employees written to the shortfall report by the last SmqtaneIT run; bOK_Click
		/// reads it once the progress dialog closes.
		/// </summary>
		int iBezChasove;

		public FrmSmqtaneIT()
		{
			InitializeComponent();
			nastr = new NastroikiIT();
		}

		private void FrmSmqtaneIT_Load(object sender, EventArgs e)
		{
			// Only items of type t05_IZVTRUD_TYPE from the nachisleniq collection are offered.
			cbPero.Items.Clear();
			(new PeroCollection(TipPeroCollection.nachisleniq)).PeraPoTip(
				TIP_PERO.t05_IZVTRUD_TYPE).PopalniSpisak(cbPero.Items);
			// A stored period of 3 selects index 2, the item "3".
			cbPeriod.SelectedIndex = nastr.iPeriod - 1;
			cbVariant.SelectedIndex = nastr.iVariantIx;
			// FindStringExact gives -1 when the stored name is not listed, so nothing is selected
			// and bOK_Click asks for a choice.
			cbPero.SelectedIndex = cbPero.FindStringExact(nastr.sPeroIT);

			// Any stored value other than 0 or 1 leaves both buttons unchecked, and bOK_Click then
			// stores 0.
			rbRecalcNosti.Checked = nastr.iRecalcNosten == 0;
			rbRecalcObsto.Checked = nastr.iRecalcNosten == 1;
		}

		private void bOK_Click(object sender, EventArgs e)
		{
			// bOK carries DialogResult.OK, so each failed check sets None to keep the dialog open.
			if (cbPero.SelectedIndex == -1)
			{
				MessageBox.Show(this, "Не сте избрали перо за извънреден труд!", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				cbPero.Focus();
				this.DialogResult = DialogResult.None;
				return;
			}
			if (cbPeriod.SelectedIndex == -1)
			{
				MessageBox.Show(this, "Не сте избрали период за изчисляването!", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				cbPeriod.Focus();
				this.DialogResult = DialogResult.None;
				return;
			}
			if (cbVariant.SelectedIndex == -1)
			{
				MessageBox.Show(this, "Не сте избрали вариант за изчисляване на извънредния труд!", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				cbVariant.Focus();
				this.DialogResult = DialogResult.None;
				return;
			}
			nastr.sPeroIT = cbPero.Text;
			nastr.iPeriod = cbPeriod.SelectedIndex + 1;
			nastr.iVariantIx = cbVariant.SelectedIndex;
			if (rbRecalcObsto.Checked) {
				nastr.iRecalcNosten = 1;
			}else{
				nastr.iRecalcNosten = 0;
			}
			// Saved before the unit is checked, so the choices persist even when the unit has no
			// staff.
			nastr.Zapazvane();

			// Staff of the typed unit for the working month, narrowed by vo_id = 16, which the
			// message below ties to summed working time.
			KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, 0, "and vo_id = 16");
			if (kadri.Count == 0)
			{
				MessageBox.Show(this, "Не съществува такова звено или няма хора на сумирано работно " +
						"време!",
					this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				eZveno.Focus();
				this.DialogResult = DialogResult.None;
				return;
			}

			// SmqtaneIT's casts depend on this argument order: staff, months, pay item, variant,
			// night factor, unit.
			FrmInfoEkran frmInfo = new FrmInfoEkran(this.Text, new SpravkaMetod(SmqtaneIT),
				kadri, cbPeriod.SelectedIndex + 1, cbPero.SelectedItem, cbVariant.SelectedIndex,
				nastr.iRecalcNosten, eZveno.Text);
			frmInfo.ShowDialog(this);
			// A cancelled run keeps this dialog open; its transaction was never committed.
			if (frmInfo.prekasvane)
			{
				this.DialogResult = DialogResult.None;
				return;
			}

			// The report opens only when someone lacked hours, as an MDI child of this dialog's
			// owner.
			if (iBezChasove > 0)
			{
				FrmDocument frmDoc = new FrmDocument("chasove.ref", Encoding.GetEncoding(1251));
				frmDoc.MdiParent = this.Owner;
				frmDoc.Text = "chasove.ref";
				frmDoc.Show();
			}
		}

		/// <summary>
		/// Runs on the background worker. For each employee it sums norm hours into kadSumN and
		/// credited hours into kadSumN1, one slot per month, then sets or clears the item for the
		/// working month. All writes share one transaction, committed after the last employee.
		/// </summary>
		private void SmqtaneIT(BackgroundWorker worker, DoWorkEventArgs e, params object[] param)
		{
			KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
			int iMonth = (int)param[1];
			Pero itPero = (Pero)param[2];
			int iVariant = (int)param[3];
			int iRecalcNosten = (int)param[4];
			string sZveno = (string)param[5];
			// With iMonth 3 and March as working month this gives January, so the loops cover
			// January to March.
			DateTime fromMonth = Global.rabMesec.AddMonths(-iMonth + 1);
			List<int> workDays = new List<int>();

			SqlConnection connPredpr = new SqlConnection(Global.strPredprConn);
			SqlTransaction trans = null;
			StreamWriter sw = null;
			try
			{
				iBezChasove = 0;
				sw = new StreamWriter("chasove.ref", false,
					Encoding.GetEncoding(1251));
				sw.WriteLine(Podelenie.ImePodelenie(sZveno, Global.rabMesec, true));
				sw.WriteLine("\r\nСправка за служители с непокрит норматив от часове към " +
					Global.rabMesec.ToString("MMM, yyyy"));
				sw.WriteLine("\r\n");

				connPredpr.Open();
				trans = connPredpr.BeginTransaction("transIT");
				SqlCommand comm = new SqlCommand();
				comm.Connection = connPredpr;
				comm.Transaction = trans;

				// Working days per month, indexed by j like kadSumN.
				for (DateTime month = fromMonth; month <= Global.rabMesec; month = month.AddMonths(1))
				{
					workDays.Add(new Grafik(month).rabDni);
				}

				for (int ik = 0; ik < kadri.Count; ik++)
				{
					// Returning here skips Commit; closing the connection in finally rolls back
					// the pending transaction.
					if (worker.CancellationPending)
					{
						e.Cancel = true;
						return;
					}

					// The 5th of 20 employees reports 25.
					worker.ReportProgress((int)((float)(ik + 1) / (float)(kadri.Count) * 100),
						kadri[ik]);

					// Rows whose date uvo.IsUvo accepts are left out of the sums below.
					NazUvoPeriodCollection uvo = new NazUvoPeriodCollection(kadri[ik].kadID);
					List<float> kadSumN = new List<float>();
					List<float> kadSumN1 = new List<float>();
					for (int i = 0; i < iMonth; i++)
					{
						kadSumN.Add(0f);
						kadSumN1.Add(0f);
					}
					int j = 0;
					for (DateTime month = fromMonth; month <= Global.rabMesec; month = month.AddMonths(1))
					{
						Grafik gr = new Grafik(month);
						int daysInMonth = DateTime.DaysInMonth(month.Year, month.Month);
						// Changes come newest first; each covers its own day up to daysInMonth,
						// which then shrinks to the day before it.
						comm.CommandText = "select k_data_promqna, " +
							"k_prabd " +
							"from kadri where k_data_promqna between @odData and @doData and " +
							"kad_id = @kadId order by k_data_promqna desc";
						comm.Parameters.Clear();
						comm.Parameters.AddWithValue("@odData", month.Date);
						comm.Parameters.AddWithValue("@doData", new DateTime(month.Year, month.Month, daysInMonth));
						comm.Parameters.AddWithValue("@kadId", kadri[ik].kadID);
						SqlDataReader reader = comm.ExecuteReader();
						while (reader.Read())
						{
							DateTime dtPromKPrabd = (DateTime)reader[0];
							// A day-1 change read while daysInMonth is still the full month means
							// no later change exists, so working days times k_prabd replaces the
							// slot.
							if (dtPromKPrabd.Day == 1 && daysInMonth == DateTime.DaysInMonth(month.Year, month.Month))
							{
								if (!uvo.IsUvo(dtPromKPrabd))
								{
									kadSumN[j] = workDays[j] * (float)(double)reader[1];
								}
							}
							else
							{
								if (!uvo.IsUvo(dtPromKPrabd))
								{
									// In a 31-day month with changes on the 16th and the 1st, the
									// first row adds days 16 to 31 and sets daysInMonth to 15; the
									// second then falls here and adds days 1 to 15.
									kadSumN[j] += gr.RabDniPeriod(dtPromKPrabd.Day, daysInMonth) * (float)(double)reader[1];
								}
								// Narrowed even when the row is skipped, so earlier changes never
								// overlap a later one.
								daysInMonth = dtPromKPrabd.Day - 1;
							}
						}
						reader.Close();

						// нощни часове
						float sumNosten = 0f;
						comm.CommandText = "select double1 " +
							"from schet_pera " +
							"where pero_id in (select pero_id from pera where pero_tip = 36) " +
							"and schet_id in (select schet_id from schetovodna where kad_id = @kadId " +
							"and rab_mesec = @mesec and flag & 2 = 0)";
						comm.Parameters.Clear();
						comm.Parameters.AddWithValue("@kadId", kadri[ik].kadID);
						comm.Parameters.AddWithValue("@mesec", month.Date);
						reader = comm.ExecuteReader();
						while (reader.Read())
						{
							// Hours of type 36 items are credited in full.
							kadSumN1[j] += (float)(decimal)reader[0];
						}
						reader.Close();

						/// 2.7) Проверка дали има УВО на сумирано работно време
						comm.CommandText = "select id " +
							"from schet_pera " +
							"where pero_id in (select pero_id from pera where pero_tip = 1) " +
							"and schet_id in (select schet_id from schetovodna where kad_id = @kadId " +
							"and rab_mesec = @mesec and flag & 2 = 0)";
						// Reuses @kadId and @mesec from the previous query, as the parameters are
						// not cleared.
						bool bUvoSum = (comm.ExecuteScalar() != null);
						comm.CommandText = "select double1 " +
							"from schet_pera " +
							"where pero_id in (select pero_id from pera where pero_tip = 53 or pero_tip = 54) " +
							"and schet_id in (select schet_id from schetovodna where kad_id = @kadId " +
							"and rab_mesec = @mesec and flag & 2 = 0)";
						reader = comm.ExecuteReader();
						while (reader.Read())
						{
							sumNosten += (float)(decimal)reader[0];
						}
						reader.Close();
						// Seven night hours add 8.001 with factor 1.143, or 1.001 with 0.143.
						if (iRecalcNosten == 1)
						{
							kadSumN1[j] += sumNosten * 1.143f;
						}
						else
						{
							kadSumN1[j] += sumNosten * 0.143f;
						}

						/// 3) Проверяване дали има незаплатен извънреден труд
						/// #3.1) изчисляване колко дни човекът не е покрил (както от промени на норматива,
						///       така и от въведени от график извънредни)
						daysInMonth = DateTime.DaysInMonth(month.Year, month.Month);
						// daysInMonth was reset above because the first loop narrowed it.
						comm.CommandText = "select k_otrd, k_prabd, k_data_promqna " +
							"from kadri where kad_id = @kadId and " +
							"k_data_promqna between @odData and @doData order by k_data_promqna desc";
						comm.Parameters.Clear();
						comm.Parameters.AddWithValue("@kadId", kadri[ik].kadID);
						comm.Parameters.AddWithValue("@odData", month.Date);
						comm.Parameters.AddWithValue("@doData", new DateTime(month.Year, month.Month, daysInMonth));
						reader = comm.ExecuteReader();
						while (reader.Read())
						{
							DateTime dtPromKPrabd = (DateTime)reader[2];
							if (!uvo.IsUvo(dtPromKPrabd))
							{
								// Entry i belongs to day i + 1, so the field needs at least
								// daysInMonth non-empty entries; fewer throw into the catch, which
								// rolls everything back.
								String[] sUvoPropuski = reader[0].ToString().Split(new char[] { ';' },
									StringSplitOptions.RemoveEmptyEntries);
								int nUvoPropuski = 0; // брой дни, в които е направен УВО
								int nPlatenUvoPropuski = 0; // брой дни, в които са платени към УВО
								for (int i = dtPromKPrabd.Day - 1; i < daysInMonth; i++)
								{
									int nParsedInt = 0;
									if (sUvoPropuski[i][0] == 'x' || sUvoPropuski[i][0] == 'X')
										continue;
									if (sUvoPropuski[i][0] == '*' || sUvoPropuski[i][0] == '$')
									{
										// A '*' or '$' followed by a number, such as "*4", counts
										// in nUvoPropuski; a bare marker or non-numeric tail
										// counts in nPlatenUvoPropuski.
										if (sUvoPropuski[i].Length > 1 &&
											Int32.TryParse(sUvoPropuski[i].Substring(1), out nParsedInt))
										{
											nUvoPropuski++;
										}
										else
										{
											nPlatenUvoPropuski++;
										}
									}
								}
								// The int cast truncates k_prabd, so 7.5 counts as 7 hours per
								// day.
								kadSumN1[j] += nUvoPropuski * (int)(double)reader[1];
								if (bUvoSum)
								{
									kadSumN1[j] += nPlatenUvoPropuski * (int)(double)reader[1];
								}
							}
							daysInMonth = dtPromKPrabd.Day - 1;
						}
						reader.Close();

						j++;
					}
					float sumN = 0f;
					float sumN1 = 0f;
					for (int i = 0; i < iMonth; i++)
					{
						sumN += kadSumN[i];
						sumN1 += kadSumN1[i];
					}
					// Equal sums still write a row with 0 hours.
					if (sumN1 >= sumN)
					{
						comm.CommandText = "select schet_id from schet_pera " +
							"where pero_id = @peroId and" +
							" schet_id in (select schet_id from schetovodna where " +
							"kad_id = @kadId and rab_mesec = @mesec)";
						comm.Parameters.Clear();
						comm.Parameters.AddWithValue("@peroId", itPero.peroId);
						comm.Parameters.AddWithValue("@kadId", kadri[ik].kadID);
						comm.Parameters.AddWithValue("@mesec", Global.rabMesec.Date);
						SqlDataReader reader = comm.ExecuteReader();
						if (!reader.Read())
						{
							reader.Close();
							// Stays -1 when the working month has no schetovodna row.
							int iSchet_id = -1;
							// Reuses @kadId and @mesec; newest do_data first, it takes the first
							// row IsUvo rejects, else keeps the last one read.
							comm.CommandText = "select schet_id, do_data from " +
								"schetovodna where kad_id = @kadId and rab_mesec = @mesec order by " +
								"do_data desc";
							reader = comm.ExecuteReader();
							while (reader.Read())
							{
								iSchet_id = (int)reader[0];
								if (!uvo.IsUvo((DateTime)reader[1]))
									break;
							}
							reader.Close();

							comm.CommandText = "insert into schet_pera " +
								"(pero_id, schet_id, double1, double2, int1) values " +
								"(@peroId, @schetId, @double1, @double2, @int1)";
							comm.Parameters.Clear();
							comm.Parameters.AddWithValue("@peroId", itPero.peroId);
							comm.Parameters.AddWithValue("@schetId", iSchet_id);
							// 492.5 credited hours against a norm of 480 store 12.5.
							comm.Parameters.AddWithValue("@double1",
								Math.Round(sumN1 - sumN, 2, MidpointRounding.AwayFromZero));
							comm.Parameters.AddWithValue("@double2", 50);
							comm.Parameters.AddWithValue("@int1", iVariant);
							comm.ExecuteNonQuery();
						}
						else
						{
							// reader[0] is read into the parameters before the reader is closed,
							// as a closed reader cannot be read.
							comm.CommandText = "update schet_pera set " +
								"double1 = @double1, double2 = @double2, int1 = @int1 where pero_id = @peroId and " +
								"schet_id = @schetId";
							comm.Parameters.Clear();
							comm.Parameters.AddWithValue("@double1",
								Math.Round(sumN1 - sumN, 2, MidpointRounding.AwayFromZero));
							comm.Parameters.AddWithValue("@double2", 50);
							comm.Parameters.AddWithValue("@int1", iVariant);
							comm.Parameters.AddWithValue("@peroId", itPero.peroId);
							comm.Parameters.AddWithValue("@schetId", (int)reader[0]);
							reader.Close();
							comm.ExecuteNonQuery();
						}
					}
					else
					{
						// A shortfall removes any item left by an earlier run and lists the
						// employee with the missing hours.
						comm.CommandText = "delete from schet_pera where " +
							"schet_id in( select " +
							"schet_id from schetovodna where " +
							"kad_id = @kadId and rab_mesec = @mesec) and pero_id = @peroId";
						comm.Parameters.Clear();
						comm.Parameters.AddWithValue("@kadId", kadri[ik].kadID);
						comm.Parameters.AddWithValue("@mesec", Global.rabMesec.Date);
						comm.Parameters.AddWithValue("@peroId", itPero.peroId);
						comm.ExecuteNonQuery();
						sw.WriteLine(kadri[ik].kadSlNo + " | " + kadri[ik].ime + " | " +
							Math.Round(sumN - sumN1, 2, MidpointRounding.AwayFromZero).ToString("0.00") +
							"ч.");
						iBezChasove++;
					}
				}

				trans.Commit();
				sw.Flush();
				sw.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "FrmSmqtaneIT::SmqtaneIT", MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				// Rolls back by the name given in BeginTransaction.
				if (trans != null) trans.Rollback("transIT");
			}
			finally
			{
				// Covers the error and cancel paths, where the Close above is not reached.
				if (sw != null) sw.Close();
				connPredpr.Close();
			}
		}

		private void bHelp_Click(object sender, EventArgs e)
		{
			// Same topic 910 that the designer assigns to F1 help on the form.
			Help.ShowHelp(this, hlpIT.HelpNamespace, HelpNavigator.TopicId, "910");
		}
	}
}
