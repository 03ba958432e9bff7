/*
 * Builds a staffing schedule report for a unit prefix and a date. Clicking OK first loads minimum
 * thresholds into dicMinPrag. It then runs StatnoSpravka through FrmInfoEkran; StatnoSpravka reads
 * those thresholds, so this order matters. StatnoSpravka reads people and posts from the database
 * into RedStatno rows and appends them to globalRes. If the run is not stopped, ZapisSpravka sorts
 * globalRes, and InitDataGrid fills a result grid with unit headers, detail rows, unit subtotals
 * and a grand total.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Zaplati.ZPClasses;

namespace Zaplati
{
	/// <summary>
	/// Dialog whose OK button produces the report. bOK carries DialogResult.OK, so a click closes
	/// the dialog unless bOK_Click resets DialogResult.
	/// </summary>
	public class FrmLSStatno : Form
	{
		private TextBox eZveno;
		private custKalendar.Edit_DateTimePicker edtpData;
		private Button bOK;
		private Button bZatvori;
		private HelpProvider hlpLSStatno;
		private Button bHelp;

		/// <summary>
		/// File name passed to FrmDataGridResultati together with the report title.
		/// </summary>
		private string sprFN = "statno.ref";
		/// <summary>
		/// Report rows collected by StatnoSpravka. Code here only appends to it, under a lock, and
		/// ZapisSpravka sorts it in place before display.
		/// </summary>
		private List<RedStatno> globalRes;
		/// <summary>
		/// Threshold values (min_osd), keyed first by oid code and then by qualification group
		/// number. Although static, it is replaced by an empty dictionary in the constructor, so
		/// bOK_Click must fill it before StatnoSpravka looks values up.
		/// </summary>
		private static Dictionary<int, Dictionary<int, decimal>> dicMinPrag;

		private IContainer components;

		#region RedStatno

		/// <summary>
		/// One report line: either a person with post, pay and length of service, or a post row
		/// holding only unit, post number and title. CompareTo defines the order ZapisSpravka sorts
		/// by.
		/// </summary>
		internal class RedStatno : IComparable 
		{
			private string sPodelenie, sDlajnost, sSlNo, sIme, sObrazovanie, sVOtext, sNkpd;
			private int iDlNomer, iDlID, iVO;
			private decimal fOsnZap, fMinOsd, fProcentKlas, fBruto;
			private string sStaj;

			public RedStatno()
			{
				// sStaj is not set here, so rows built without a service value keep it null.
				sPodelenie = sDlajnost = sSlNo = sIme = sObrazovanie = sVOtext = sNkpd = sSlNo = "";
			}

			public string podelenie
			{
				get { return sPodelenie; }
				set { sPodelenie = value; }
			}

			public string dlajnost
			{
				get { return sDlajnost; }
				set { sDlajnost = value; }
			}

			public int dl_nomer
			{
				get { return iDlNomer; }
				set { iDlNomer = value; }
			}

			public int dl_id
			{
				get { return iDlID; }
				set { iDlID = value; }
			}

			public string slNo
			{
				get { return sSlNo; }
				set { sSlNo = value; }
			}

			public string ime
			{
				get { return sIme; }
				set { sIme = value; }
			}
			public string obrazovanie
			{
				get { return sObrazovanie; }
				set { sObrazovanie = value; }
			}

			public int vid_osiguren
			{
				get { return iVO; }
				set { iVO = value; }
			}

			public string vo_text
			{
				get { return sVOtext; }
				set { sVOtext = value; }
			}
			public string nkpd
			{
				get { return sNkpd; }
				set { sNkpd = value; }
			}

			public decimal osn_zap
			{
				get { return fOsnZap; }
				set { fOsnZap = value; }
			}

			public decimal minOsd
			{
				get { return fMinOsd; }
				set { fMinOsd = value; }
			}
			public string staj
			{
				get { return sStaj; }
				set { sStaj = value; }
			}

			public decimal procentKlas
			{
				get { return fProcentKlas; }
				set { fProcentKlas = value; }
			}

			public decimal bruto
			{
				get { return fBruto; }
				set { fBruto = value; }
			}

			#region IComparable Members

			/// <summary>
			/// Rows sort by unit code first. Within a unit, rows sort by post number and then
			/// by slNo.
			/// </summary>
			public int CompareTo(object obj)
			{
				RedStatno rs = obj as RedStatno;

				// A null argument places this row after it.
				if (obj == null) return 1;

				if (rs.podelenie == podelenie)
				{
					// Post rows without a person have an empty slNo, which compares below any
					// non-empty number, so they come first within their post.
					if (dl_nomer == rs.dl_nomer)
						return slNo.CompareTo(rs.slNo);
					else
						return dl_nomer.CompareTo(rs.dl_nomer);
				}
				else
					return podelenie.CompareTo(rs.podelenie);
		
			}

			#endregion
		}

		#endregion

		public FrmLSStatno()
		{
			InitializeComponent();
			globalRes = new List<RedStatno>();
			dicMinPrag = new Dictionary<int, Dictionary<int, decimal>>();
		}

		private void FrmLSStatno_Load(object sender, EventArgs e)
		{
			// The report date defaults to the current working month from the global settings.
			edtpData.data = Zaplati.ZPGlobal.Global.rabMesec;
		}

		private void bOK_Click(object sender, EventArgs e)
		{
			string title = "Щатно разписание за ";
			// With no unit typed, the title names the company; otherwise it names the unit.
			if (eZveno.Text == "")
				title += Zaplati.ZPGlobal.Global.predpriqtie;
			else
				title = title + "звено " + eZveno.Text;

			// Thresholds for the chosen month. The Oid code of the date also serves employees
			// whose own k_oid is -1.
			List<OsPrag> LO = OsPrag.PragoveVMesec(edtpData.data, new Oid(edtpData.data).kod);

			for (int o = 0; o < LO.Count; o++)
			{
				// The first time an oid code appears, group 0 is seeded with 0, so a lookup for
				// group 0 yields zero instead of failing. Later entries with the same code and
				// group overwrite earlier ones.
				if (!dicMinPrag.ContainsKey(LO[o].oidKod))
				{
					dicMinPrag.Add(LO[o].oidKod, new Dictionary<int, decimal>());
					dicMinPrag[LO[o].oidKod].Add(0, 0);
				}
				dicMinPrag[LO[o].oidKod][LO[o].kvgrupaNom] = LO[o].min_osd;
			}

			List<string> param1 = new List<string>();
			Podelenie.PopalniSpisak(param1, eZveno.Text, true);
			param1.Insert(0, eZveno.Text);

			// FrmInfoEkran runs StatnoSpravka with this object array. StatnoSpravka takes the date
			// from the third element and reports unit, number and name, which fill the three
			// captions given here.
			FrmInfoEkran frm = new FrmInfoEkran(title, new SpravkaMetodBool(StatnoSpravka),
				new object[] { eZveno.Text, param1, edtpData.data }, new string[] { "Поделение:", "Сл. №:", "Име:" });

			// Progress is only ever reported at 0 percent, so only the captions change.
			frm.progressBar.Visible = false;

			frm.ShowDialog(this);

			// When frm.prekasvane is set, DialogResult None keeps this dialog open for new input.
			// Otherwise the report window opens and bOK's OK result closes the dialog.
			if (frm.prekasvane)
			{
				this.DialogResult = DialogResult.None;
				return;
			}
			else
				ZapisSpravka();				

		}

		/// <summary>
		/// Worker method. On any exception it shows the message and returns false, leaving
		/// globalRes untouched. On success it appends all buffered rows in one step.
		/// </summary>
		private bool StatnoSpravka(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
		{
			DateTime datMes = (DateTime)param[2];
			List<int> lsKad = new List<int>();
			SqlDataReader sqlReader;
			List<RedStatno> lstBuf = new List<RedStatno>();

			// Three-element buffer reused for every ReportProgress call.
			List<string> param1 = new List<string>();
			param1.Add("");
			param1.Add("");
			param1.Add("");
			// Oid code of the report month, used for employees whose k_oid is -1 and for post rows
			// with no person.
			int oidKod = new Oid(datMes).kod;
			
			// Two connections are needed: conn serves the long-running reader, while conn2 runs
			// lookups. SQL Server refuses a second command on a connection with an open reader
			// unless MARS is enabled.
			using (SqlConnection conn = new SqlConnection(ZPGlobal.Global.strPredprConn))
			using (SqlConnection conn2 = new SqlConnection(ZPGlobal.Global.strPredprConn))
			{
				SqlCommand sqlCom, sqlCom2;
				sqlCom = new SqlCommand();
				sqlCom.Connection = conn;
				sqlCom2 = new SqlCommand();
				sqlCom2.Connection = conn2;

				try
				{
					conn.Open();
					conn2.Open();

					// Class-percentage table for the first day of the selected month, loaded
					// before the main reader opens.
					KlasCollection prk = new KlasCollection(new DateTime(edtpData.data.Year, edtpData.data.Month, 1), conn);

					// Selects each person's latest change record from day 1 to the chosen date
					// whose slNo starts with the unit text and lies inside an appointment period.
					// These are joined to posts whose unit code prefixes the slNo with the same
					// dl_id; posts under the unit with no person are added. Prefix matching can
					// return one person several times. The loop below depends on the unit, post
					// number and slNo ordering.
					string strSel = "select kad_id, k_slno, k_ime, k_obr, k_data_promqna, vo_id, nkpd_kod, k_tr_staj_god, k_tr_staj_mes, k_tr_staj_dni, " +
						"pod_shifar, pdl_nom, k.dl_id, pod_dlajnost.dl_id as pdl_id, pdl_broi, k_otvazn, pdl_nkpd, k_oid, kv_grupa_nom " +
						"from kadri k full outer join pod_dlajnost on (k.k_slno like pod_dlajnost.pod_shifar + cast('%' as nvarchar(1)) and k.dl_id = pod_dlajnost.dl_id) " +
						"where (k_slno like @zveno + cast('%' as nvarchar(1)) and k_data_promqna = " +
							"(select max(k_data_promqna) from kadri where kadri.kad_id = k.kad_id and " +
								"k_data_promqna between '{0}' and '{1}') and " +
							"kad_id in (select kad_id from kad_naz_uvo where kad_naz_uvo.kad_id = k.kad_id and k.k_data_promqna >= kad_naz_uvo.knu_data_ot and k.k_data_promqna <= kad_naz_uvo.knu_data_do)) or " +
						   "(k_slno is NULL and pod_shifar like @zveno + cast('%' as nvarchar(1))) " +
						"order by pod_shifar, pdl_nom, k_slno";

					// Both dates go in as MM-dd-yyyy text, while the unit text goes in as
					// parameter @zveno.
					sqlCom.CommandText = string.Format(strSel, 
						new DateTime(edtpData.data.Year, edtpData.data.Month, 1).ToString("MM-dd-yyyy"), edtpData.data.ToString("MM-dd-yyyy"));
					sqlCom.Parameters.AddWithValue("@zveno", eZveno.Text);

					// Loop state: dl_nom and pod_buf hold the previous row's post number and unit,
					// and dl_id its title id. d is the post number of the last added row (0 if it
					// had none). dict_dl holds the remaining slot count per unit and post.
					int dl_id = 0, dl_nom = 0;
					Dictionary<DlKey, int> dict_dl = new Dictionary<DlKey, int>();
					string pod_buf = "";
					int d = 0;

					sqlReader = sqlCom.ExecuteReader();
					while (sqlReader.Read())
					{
						// Rows with neither a post nor an NKPD code are reported and skipped, and
						// loop state is not updated for them.
						if (sqlReader.IsDBNull(sqlReader.GetOrdinal("pdl_id")) && sqlReader["nkpd_kod"].ToString() == "")
							MessageBox.Show("Няма въведени нито длъжност, нито НКПД код!", sqlReader["k_slno"].ToString() + ", " + sqlReader["k_ime"].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						else
						{
						// key stays ("", 0) when the row has no post, and dl_nom 0 marks "no post"
						// below.
						DlKey key = new DlKey("", 0);
						if (!sqlReader.IsDBNull(sqlReader.GetOrdinal("pdl_nom")))
						{
							key.dl_nom = (int)sqlReader["pdl_nom"];
							key.podelenie = sqlReader["pod_shifar"].ToString();
						}

						if (!sqlReader.IsDBNull(sqlReader.GetOrdinal("pdl_nom")))
						{
							
							// On a change of post or unit from the previous row, a row with only
							// unit, number and title is added for the previous post, and that
							// post's count drops by one. This happens when the last added row had
							// a different post number than the previous row, or when this post
							// still has slots.
							if (d != dl_nom || dict_dl.ContainsKey(key) && dict_dl[key] > 0)
							{
								if ((int)sqlReader["pdl_nom"] != dl_nom || sqlReader["pod_shifar"].ToString() != pod_buf)
								{
									DlKey key_emp = new DlKey(pod_buf, dl_nom);
									if (dict_dl.ContainsKey(key_emp))
										dict_dl[key_emp]--;
										
									RedStatno rs = new RedStatno();

									rs.podelenie = pod_buf;
									rs.dl_nomer = dl_nom;
									rs.dl_id = dl_id;

									sqlCom2.CommandText = "select dl_ime from dlajnosti where dl_id = " + rs.dl_id;
									rs.dlajnost = sqlCom2.ExecuteScalar().ToString();

									lstBuf.Add(rs);
								}
							}
						}

						// A post's slot count comes from pdl_broi on its first row only; later
						// rows see the decremented value.
						if (key.dl_nom != 0)
							if (!dict_dl.ContainsKey(key))
								dict_dl.Add(key, (int)sqlReader["pdl_broi"]);

						if (key.dl_nom != 0)
							dl_nom = (int)sqlReader["pdl_nom"];

						pod_buf = sqlReader["pod_shifar"].ToString();
						// The title id comes from the person, then the post, otherwise 0.
						if (!sqlReader.IsDBNull(sqlReader.GetOrdinal("dl_id")))
							dl_id = (int)sqlReader["dl_id"];
						else if (!sqlReader.IsDBNull(sqlReader.GetOrdinal("pdl_id")))
							dl_id = (int)sqlReader["pdl_id"];
						else
							dl_id = 0;

						if (key.dl_nom == 0 || d != (int)sqlReader["pdl_nom"] || dict_dl[key] != 0)
						{
							// lsKad keeps a person matched by several posts from being added
							// twice. Rows with no person always pass.
							if (sqlReader.IsDBNull(sqlReader.GetOrdinal("kad_id")) || lsKad.IndexOf((int)sqlReader["kad_id"]) == -1)
							{
								param1[0] = sqlReader["pod_shifar"].ToString();
								param1[1] = sqlReader["k_slno"].ToString();
								param1[2] = sqlReader["k_ime"].ToString();
								worker.ReportProgress(0, param1);

								RedStatno rs = new RedStatno();

								rs.slNo = sqlReader["k_slno"].ToString();
								rs.ime = sqlReader["k_ime"].ToString();
								rs.obrazovanie = sqlReader["k_obr"].ToString();
								rs.podelenie = sqlReader["pod_shifar"].ToString();
								// The person's NKPD code, falling back to the post's.
								if (sqlReader.IsDBNull(sqlReader.GetOrdinal("nkpd_kod")))
									rs.nkpd = sqlReader["pdl_nkpd"].ToString();
								else
									rs.nkpd = sqlReader["nkpd_kod"].ToString();

								// For example, 5, 3 and 12 give "05г03м12д". When the years field
								// is null, months and days are not read.
								if (sqlReader.IsDBNull(sqlReader.GetOrdinal("k_tr_staj_god")))
									rs.staj = "";
								else
									rs.staj = string.Format("{0:D2}г{1:D2}м{2:D2}д", (int)sqlReader["k_tr_staj_god"],
										(int)sqlReader["k_tr_staj_mes"], (int)sqlReader["k_tr_staj_dni"]);

								if (!sqlReader.IsDBNull(sqlReader.GetOrdinal("vo_id")))
								{
									rs.vid_osiguren = (int)sqlReader["vo_id"];

									sqlCom2.CommandText = "select vo_ime from vid_osiguren where vo_id = " + rs.vid_osiguren;
									rs.vo_text = sqlCom2.ExecuteScalar().ToString();
								}
								else
								{
									rs.vid_osiguren = 0;
									rs.vo_text = "";
								}

								// Taking a slot: d records this post number and the remaining
								// count drops by one.
								if (!sqlReader.IsDBNull(sqlReader.GetOrdinal("pdl_nom")))
								{
									d = (int)sqlReader["pdl_nom"];
									dict_dl[key]--;
								}
								else
									d = 0;

								rs.dl_id = dl_id;
								sqlCom2.CommandText = "select dl_ime from dlajnosti where dl_id = " + rs.dl_id;
								// Convert.ToString turns a missing title (null scalar) into an
								// empty string.
								rs.dlajnost = Convert.ToString(sqlCom2.ExecuteScalar());
								rs.dl_nomer = d;

								if (!sqlReader.IsDBNull(sqlReader.GetOrdinal("kad_id")))
								{
									lsKad.Add((int)sqlReader["kad_id"]);

									// If k_otvazn is 0, base pay comes from the first accounting
									// record dated after the change date, using items of pero_tip
									// 1. It takes double2 when int1 is positive, otherwise
									// double1, and stays 0 if there is no record. sqlR is closed
									// so conn2 can run the next lookup.
									rs.osn_zap = (decimal)sqlReader["k_otvazn"];
									if (rs.osn_zap == 0)
									{
										sqlCom2.CommandText = string.Format("select double1, double2, int1 from schet_pera where schet_id in " +
											"(select schet_id from schetovodna where kad_id = {0} and do_data in (select min(do_data) from schetovodna where kad_id = {0} and do_data > '{1}')) " +
											"and pero_id in (select pero_id from pera where pero_tip = 1)",
											(int)sqlReader["kad_id"], ((DateTime)sqlReader["k_data_promqna"]).ToString("MM-dd-yyyy"));

										SqlDataReader sqlR = sqlCom2.ExecuteReader();
										if (sqlR.Read())
										{
											if ((int)sqlR["int1"] > 0)
												rs.osn_zap = (decimal)sqlR["double2"];
											else
												rs.osn_zap = (decimal)sqlR["double1"];
										}
										sqlR.Close();
									}

									// k_oid -1 selects the month's own oid code, and the group
									// always comes from kv_grupa_nom. A pair missing from
									// dicMinPrag throws, ending the whole run through the catch.
									if ((int)sqlReader["k_oid"] == -1)
										rs.minOsd = dicMinPrag[oidKod][(int)sqlReader["kv_grupa_nom"]];
									else
										rs.minOsd = dicMinPrag[(int)sqlReader["k_oid"]][(int)sqlReader["kv_grupa_nom"]];

									// Service in years: 5 years, 6 months and 0 days give 5 + 6/12
									// = 5.5, passed with category 1 to prk.Procent.
									int kategoriq = 1;
									decimal staj = sqlReader.IsDBNull(sqlReader.GetOrdinal("k_tr_staj_god")) ? 0m : (int)sqlReader["k_tr_staj_god"] + (decimal)(int)sqlReader["k_tr_staj_mes"] / 12 + (decimal)(int)sqlReader["k_tr_staj_dni"] / 365;
									rs.procentKlas = prk.Procent(staj, kategoriq);

									// Example: base 1234.50 at 3% gives 37.035, which rounds away
									// from zero to 37.04, so bruto is 1271.54.
									rs.bruto = rs.osn_zap + Math.Round(rs.osn_zap * rs.procentKlas / 100, 2, MidpointRounding.AwayFromZero);
								}
								else if (!sqlReader.IsDBNull(sqlReader.GetOrdinal("pdl_nkpd")))
								{
									// Post row with no person: the first digit of pdl_nkpd picks
									// the group under the month's oid code, so a code starting
									// with 2 uses group 2. A non-digit first character leaves
									// minOsd at 0.
									int n;
									
									if (sqlReader["pdl_nkpd"].ToString() != "" && int.TryParse(sqlReader["pdl_nkpd"].ToString().Substring(0, 1), out n))
										rs.minOsd = dicMinPrag[oidKod][n];
								}

								lstBuf.Add(rs);
							}
						}
						}
					}
					sqlReader.Close();

					// Slots still open after the reader finishes become rows; the same RedStatno
					// object is added once per remaining slot.
					foreach (KeyValuePair<DlKey, int> kvp in dict_dl)
						if (kvp.Value > 0)
						{
							RedStatno rs = new RedStatno();

							rs.podelenie = kvp.Key.podelenie;
							rs.dl_nomer = kvp.Key.dl_nom;

							sqlCom2.CommandText = "select dl_id from pod_dlajnost where pod_shifar = @pod and pdl_nom = " + kvp.Key.dl_nom;
							// sqlCom2 is reused for every key, so its parameters are cleared
							// before @pod is added again.
							sqlCom2.Parameters.Clear();
							sqlCom2.Parameters.AddWithValue("@pod", kvp.Key.podelenie);
							rs.dl_id = (int)sqlCom2.ExecuteScalar();

							sqlCom2.CommandText = "select dl_ime from dlajnosti where dl_id = " + rs.dl_id;
							rs.dlajnost = sqlCom2.ExecuteScalar().ToString();

							for (int n = 0; n < kvp.Value; n++)
								lstBuf.Add(rs);
						}

				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "FrmLSStatno::StatnoSpravka", MessageBoxButtons.OK, MessageBoxIcon.Hand);

					return false;
				}
				finally
				{
					conn.Close();
				}
			}

			// Rows reach globalRes only after the whole read succeeds.
			lock (globalRes)
				globalRes.AddRange(lstBuf);

			return true;
		}

		private void ZapisSpravka() 
		{
			// Sorting by CompareTo groups rows by unit, which InitDataGrid relies on for its
			// subtotals. The result window becomes an MDI child of this dialog's owner.
			globalRes.Sort();

			FrmDataGridResultati frm = new FrmDataGridResultati(sprFN, "ПОИМЕННО РАЗПИСАНИЕ НА ДЛЪЖНОСТИТЕ НА " + Podelenie.ImePodelenie(eZveno.Text, edtpData.data, true) + " към " + edtpData.data.ToString("dd.MM.yyyyг."));
			InitDataGrid(frm.dataGrid);
			frm.MdiParent = this.Owner;
			frm.Show();
		}

		private void InitDataGrid(DataGridView dgv)
		{
			// Holds one width number per column, in column order, and is stored in dgv.Tag.
			List<int> headerWidth = new List<int>();

			dgv.Columns.Clear();

			DataGridViewTextBoxColumn dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colNo";
			dgvcm.HeaderText = "№ по ред";
			dgvcm.Width = 40;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(4);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colDl";
			dgvcm.HeaderText = "Длъжност";
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(25);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colIme";
			dgvcm.HeaderText = "Име, презиме, фамилия";
			dgvcm.Width = 250;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(35);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colObr";
			dgvcm.HeaderText = "Образование";
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(15);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colKT";
			dgvcm.HeaderText = "КТ";
			dgvcm.Width = 40;
			dgvcm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(3);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colSO";
			dgvcm.HeaderText = "Вид правоотношение";
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(15);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colNKPD";
			dgvcm.HeaderText = "Код по НКПД";
			dgvcm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(8);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colZaplata";
			dgvcm.HeaderText = "Основна заплата";
			dgvcm.Width = 80;
			dgvcm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(12);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colMinOsd";
			dgvcm.HeaderText = "Осиг. праг";
			dgvcm.Width = 80;
			dgvcm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(12);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colStaj";
			dgvcm.HeaderText = "Трудов стаж";
			dgvcm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(11);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colKlProcent";
			dgvcm.HeaderText = "ПТСПО %";
			dgvcm.Width = 50;
			dgvcm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(7);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colKlSuma";
			dgvcm.HeaderText = "ПТСПО сума";
			dgvcm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(6);

			dgvcm = new DataGridViewTextBoxColumn();
			dgvcm.Name = "colBruto";
			dgvcm.HeaderText = "Общо сума";
			dgvcm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			dgv.Columns.Add(dgvcm);
			headerWidth.Add(10);

			dgv.Tag = headerWidth;

			// i numbers detail rows only. "-" means no unit has been opened yet.
			int i = 1;
			string pod = "-";

			int broiPod = 0, broiObsto = 0;
			decimal osnZapPod = 0, klasPod = 0, osnZapObsto = 0, klasObsto = 0;

			foreach (RedStatno red in globalRes)
			{
				if (pod == "-" || red.podelenie != pod)
				{
					// On a unit change, the previous unit's last detail row and its new subtotal
					// row are tagged "razdelitel". The subtotal puts the row count in the КТ
					// column, plus base pay sum, class amount sum and their total.
					if (pod != "-")
					{
						dgv.Rows[dgv.Rows.Count - 1].Tag = "razdelitel";
						dgv.Rows.Add("", "", "", "", 
							broiPod, "", "", 
							osnZapPod.ToString("0.00"), "", "", "", klasPod.ToString("0.00"), 
							(osnZapPod + klasPod).ToString("0.00"));
						dgv.Rows[dgv.Rows.Count - 1].Tag = "razdelitel";
					}

					pod = red.podelenie;

					dgv.Rows.Add("", Podelenie.ImePodelenie(pod, edtpData.data, false));

					// Running unit totals move into the grand totals; on the first unit they are
					// still 0.
					broiObsto += broiPod; 
					broiPod = 0;

					osnZapObsto += osnZapPod;
					osnZapPod = 0;

					klasObsto += klasPod;
					klasPod = 0;
				}
				// The class amount is recomputed with the same rounding as bruto, and the same
				// value feeds klasPod, so subtotals equal the sum of the shown amounts.
				dgv.Rows.Add(i++,
					red.dlajnost,
					red.ime,
					red.obrazovanie,
					red.vid_osiguren, red.vo_text,
					red.nkpd,
					red.osn_zap.ToString("0.00"),
					red.minOsd.ToString("0.00"), red.staj, red.procentKlas.ToString("0.00"),
					Math.Round(red.osn_zap * red.procentKlas / 100, 2, MidpointRounding.AwayFromZero).ToString("0.00"),
					red.bruto.ToString("0.00"));
				broiPod++;

				osnZapPod += red.osn_zap;
				klasPod += Math.Round(red.osn_zap * red.procentKlas / 100, 2, MidpointRounding.AwayFromZero);
			}
			// After the loop, the last unit is closed the same way and the grand total row "Общо:"
			// follows.
			dgv.Rows[dgv.Rows.Count - 1].Tag = "razdelitel";
			dgv.Rows.Add("", "", "", "", 
				broiPod, "", "", 
				osnZapPod.ToString("0.00"), "", "", "", klasPod.ToString("0.00"),
				(osnZapPod + klasPod).ToString("0.00"));
			dgv.Rows[dgv.Rows.Count - 1].Tag = "razdelitel";

			broiObsto += broiPod;
			osnZapObsto += osnZapPod;
			klasObsto += klasPod;
			dgv.Rows.Add("", "Общо:", "", "",
				broiObsto, "", "",
				osnZapObsto.ToString("0.00"), "", "", "", klasObsto.ToString("0.00"),
				(osnZapObsto + klasObsto).ToString("0.00"));
		}

		private void bHelp_Click(object sender, EventArgs e)
		{
			// Opens topic 1070 in the help file set on hlpLSStatno.
			Help.ShowHelp(this, hlpLSStatno.HelpNamespace, HelpNavigator.TopicId, "1070");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. bOK and bZatvori are the accept and cancel buttons, and F1 on the form
		/// opens help topic 1070.
		/// </summary>
		private void InitializeComponent()
		{
            this.eZveno = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.edtpData = new custKalendar.Edit_DateTimePicker();
            this.hlpLSStatno = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(41, 13);
            label1.TabIndex = 0;
            label1.Text = "Звено:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 42);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(58, 13);
            label2.TabIndex = 3;
            label2.Text = "Към дата:";
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(76, 12);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(121, 20);
            this.eZveno.TabIndex = 1;
            // 
            // bOK
            // 
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(41, 73);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 4;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(122, 73);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 5;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // edtpData
            // 
            this.edtpData.data = new System.DateTime(2009, 10, 21, 0, 0, 0, 0);
            this.edtpData.Location = new System.Drawing.Point(76, 38);
            this.edtpData.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpData.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpData.Name = "edtpData";
            this.edtpData.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
            this.edtpData.Size = new System.Drawing.Size(121, 20);
            this.edtpData.TabIndex = 2;
            this.edtpData.text = "21-10-2009г.";
            // 
            // hlpLSStatno
            // 
            this.hlpLSStatno.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpLSStatno.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 73);
            this.bHelp.Name = "bHelp";
            this.hlpLSStatno.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 58;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmLSStatno
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(209, 108);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(label2);
            this.Controls.Add(this.edtpData);
            this.Controls.Add(this.eZveno);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpLSStatno.SetHelpKeyword(this, "1070");
            this.hlpLSStatno.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLSStatno";
            this.hlpLSStatno.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Щатно разписание";
            this.Load += new System.EventHandler(this.FrmLSStatno_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#region DlKey

		/// <summary>
		/// Key for dict_dl made of unit code and post number. Equality and hashing use both fields,
		/// so podelenie must not be null.
		/// </summary>
		class DlKey
		{
			public DlKey(string pod, int nom)
			{
				podelenie = pod;
				dl_nom = nom;
			}

			public string podelenie;
			public int dl_nom;

			#region Object Members

			public override int GetHashCode()
			{
				return podelenie.GetHashCode() + dl_nom;
			}

			public override bool Equals(object obj)
			{
				DlKey s = obj as DlKey;
				return (s != null && s.podelenie == podelenie && s.dl_nom == dl_nom);
			}

			#endregion
		}

		#endregion
	}
}
