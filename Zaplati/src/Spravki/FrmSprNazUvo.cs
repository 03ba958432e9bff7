/*
 * A dialog that collects a unit prefix, a date range and a report kind, checks them, and then runs
 * SpravkaNazUvo through FrmInfoEkran. The trailing constructor arguments otDate, doDate,
 * eZveno.Text and tipSpr arrive in SpravkaNazUvo as param[0] to param[3], in that order.
 * SpravkaNazUvo reads kadri joined with kad_naz_uvo, merges consecutive rows and sorts them, then
 * writes a fixed-width text report. If the run is not interrupted, bOK_Click opens that same file
 * in a FrmDocument window. The two methods are linked only by the shared file name sRefNazUvo.
 */
using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
	public class FrmSprNazUvo : Form
	{
		/// <summary>
		/// This is a relative path, so it resolves against the process's current directory.
		/// SpravkaNazUvo writes it, FrmDocument reads it, and it is also the report window's title.
		/// </summary>
		private const string sRefNazUvo = "sprnazuvo.ref";

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.Button bOK;

		private System.Windows.Forms.TextBox eDo;
		private System.Windows.Forms.TextBox eOt;
		private System.Windows.Forms.TextBox eZveno;

		private System.Windows.Forms.RadioButton rbRab;
		private System.Windows.Forms.RadioButton rbNazUvo;

		private System.Windows.Forms.CheckBox ckbUvo;
		private System.Windows.Forms.CheckBox ckbNaz;
		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null))
			{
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
			this.ckbUvo = new System.Windows.Forms.CheckBox();
			this.ckbNaz = new System.Windows.Forms.CheckBox();
			this.rbRab = new System.Windows.Forms.RadioButton();
			this.rbNazUvo = new System.Windows.Forms.RadioButton();
			this.eDo = new System.Windows.Forms.TextBox();
			this.eOt = new System.Windows.Forms.TextBox();
			this.eZveno = new System.Windows.Forms.TextBox();
			this.bZatvori = new System.Windows.Forms.Button();
			this.bOK = new System.Windows.Forms.Button();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
			panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// panel1
			//
			panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(this.ckbUvo);
			panel1.Controls.Add(this.ckbNaz);
			panel1.Controls.Add(this.rbRab);
			panel1.Controls.Add(this.rbNazUvo);
			panel1.Controls.Add(panel3);
			panel1.Controls.Add(panel2);
			panel1.Controls.Add(this.eDo);
			panel1.Controls.Add(this.eOt);
			panel1.Controls.Add(label5);
			panel1.Controls.Add(this.eZveno);
			panel1.Controls.Add(label6);
			panel1.Controls.Add(label1);
			panel1.Controls.Add(label7);
			panel1.Controls.Add(label8);
			panel1.Location = new System.Drawing.Point(12, 12);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(282, 165);
			panel1.TabIndex = 8;
			//
			// ckbUvo
			//
			this.ckbUvo.AutoSize = true;
			this.ckbUvo.Checked = true;
			this.ckbUvo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbUvo.Location = new System.Drawing.Point(23, 110);
			this.ckbUvo.Name = "ckbUvo";
			this.ckbUvo.Size = new System.Drawing.Size(76, 17);
			this.ckbUvo.TabIndex = 7;
			this.ckbUvo.Text = "Уволнени";
			this.ckbUvo.UseVisualStyleBackColor = true;
			//
			// ckbNaz
			//
			this.ckbNaz.AutoSize = true;
			this.ckbNaz.Checked = true;
			this.ckbNaz.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbNaz.Location = new System.Drawing.Point(23, 87);
			this.ckbNaz.Name = "ckbNaz";
			this.ckbNaz.Size = new System.Drawing.Size(81, 17);
			this.ckbNaz.TabIndex = 6;
			this.ckbNaz.Text = "Назначени";
			this.ckbNaz.UseVisualStyleBackColor = true;
			//
			// rbRab
			//
			this.rbRab.AutoSize = true;
			this.rbRab.Location = new System.Drawing.Point(6, 133);
			this.rbRab.Name = "rbRab";
			this.rbRab.Size = new System.Drawing.Size(149, 17);
			this.rbRab.TabIndex = 5;
			this.rbRab.TabStop = true;
			this.rbRab.Text = "На работа през периода";
			this.rbRab.UseVisualStyleBackColor = true;
			//
			// rbNazUvo
			//
			this.rbNazUvo.AutoSize = true;
			this.rbNazUvo.Location = new System.Drawing.Point(6, 64);
			this.rbNazUvo.Name = "rbNazUvo";
			this.rbNazUvo.Size = new System.Drawing.Size(210, 17);
			this.rbNazUvo.TabIndex = 4;
			this.rbNazUvo.TabStop = true;
			this.rbNazUvo.Text = "Назначени / уволнени през периода";
			this.rbNazUvo.UseVisualStyleBackColor = true;
			this.rbNazUvo.CheckedChanged += new System.EventHandler(this.rbNazUvo_CheckedChanged);
			//
			// panel3
			//
			panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel3.Location = new System.Drawing.Point(-2, 57);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(282, 1);
			panel3.TabIndex = 4;
			//
			// panel2
			//
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel2.Location = new System.Drawing.Point(109, -2);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(1, 60);
			panel2.TabIndex = 3;
			//
			// eDo
			//
			this.eDo.Location = new System.Drawing.Point(147, 28);
			this.eDo.MaxLength = 10;
			this.eDo.Name = "eDo";
			this.eDo.Size = new System.Drawing.Size(65, 20);
			this.eDo.TabIndex = 3;
			//
			// eOt
			//
			this.eOt.Location = new System.Drawing.Point(147, 2);
			this.eOt.MaxLength = 10;
			this.eOt.Name = "eOt";
			this.eOt.Size = new System.Drawing.Size(65, 20);
			this.eOt.TabIndex = 2;
			//
			// label5
			//
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(218, 31);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(57, 13);
			label5.TabIndex = 0;
			label5.Text = "[дд-мм-гг]";
			//
			// eZveno
			//
			this.eZveno.Location = new System.Drawing.Point(3, 29);
			this.eZveno.Name = "eZveno";
			this.eZveno.Size = new System.Drawing.Size(100, 20);
			this.eZveno.TabIndex = 1;
			//
			// label6
			//
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(218, 6);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(57, 13);
			label6.TabIndex = 0;
			label6.Text = "[дд-мм-гг]";
			//
			// label1
			//
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(3, 6);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(41, 13);
			label1.TabIndex = 0;
			label1.Text = "Звено:";
			//
			// label7
			//
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(116, 31);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(25, 13);
			label7.TabIndex = 0;
			label7.Text = "До:";
			//
			// label8
			//
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(116, 5);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(23, 13);
			label8.TabIndex = 0;
			label8.Text = "От:";
			//
			// bZatvori
			//
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(219, 183);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 7;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			//
			// bOK
			//
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point(138, 183);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 6;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			//
			// FrmSprNazUvo
			//
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(306, 218);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bOK);
			this.Controls.Add(panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "FrmSprNazUvo";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Справка назначени";
			this.Load += new System.EventHandler(this.FrmSprNazUvo_Load);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			this.ResumeLayout(false);

        }
		#endregion

		public FrmSprNazUvo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Setting rbNazUvo.Checked at the end raises rbNazUvo_CheckedChanged, which enables both
		/// check boxes for the default mode.
		/// </summary>
		private void FrmSprNazUvo_Load(object sender, System.EventArgs e)
		{
			eOt.Text = Global.rabMesec.ToString("dd-MM-yyyy");
			// This is one month on, minus a day. For 01-03-2024 it gives 31-03-2024.
			eDo.Text = Global.rabMesec.AddMonths(1).AddDays(-1).ToString("dd-MM-yyyy");
			rbNazUvo.Checked = true;
		}

		/// <summary>
		/// Both radio buttons sit in panel1, so checking rbRab unchecks rbNazUvo and also triggers
		/// this handler. The check boxes keep their state while disabled, and bOK_Click ignores
		/// them in that mode.
		/// </summary>
		private void rbNazUvo_CheckedChanged(object sender, System.EventArgs e)
		{
			ckbNaz.Enabled = rbNazUvo.Checked;
			ckbUvo.Enabled = rbNazUvo.Checked;
		}

		/// <summary>
		/// The checks run in this order: report kind, start date, end date, then period. Each one
		/// that fails shows a warning, resets DialogResult and stops before any report work begins.
		/// </summary>
		private void bOK_Click(object sender, System.EventArgs e)
		{
			if (rbNazUvo.Checked && !ckbNaz.Checked && !ckbUvo.Checked)
			{
				MessageBox.Show(this, "Изберете дали справката е за назначени и/или уволнени служители!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// bOK carries DialogResult.OK, so resetting it to None keeps the dialog open after
				// a warning.
				DialogResult = DialogResult.None;
				return;
			}

			// 8 means "employed during the period". Otherwise bit 1 marks the hired/dismissed
			// mode, 2 adds hires and 4 adds dismissals.
			byte tipSpr = 8;
			// For example, with both boxes checked tipSpr is 1|2|4 = 7. With only Назначени it is
			// 3. With rbRab it stays 8, which SpravkaNazUvo sends to the overlap query.
			if (rbNazUvo.Checked)
			{
				tipSpr = 1;
				if (ckbNaz.Checked) tipSpr |= 2;
				if (ckbUvo.Checked) tipSpr |= 4;
			}

			DateTime otDate;
			if (!DateTime.TryParse(eOt.Text, out otDate))
			{
				MessageBox.Show(this, "Невалидна дата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				eOt.Focus();
				DialogResult = DialogResult.None;
				return;
			}
			DateTime doDate;
			if (!DateTime.TryParse(eDo.Text, out doDate))
			{
				MessageBox.Show(this, "Невалидна дата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				eDo.Focus();
				DialogResult = DialogResult.None;
				return;
			}
			// The end date must fall before the first day of the month after Global.tekMesec.
			if (otDate > doDate || doDate >= Global.tekMesec.AddMonths(1))
			{
				// Focus returns to eOt even when the end date is the cause, for instance an end
				// date in the month after Global.tekMesec.
				MessageBox.Show(this, "Невалиден период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				eOt.Focus();
				DialogResult = DialogResult.None;
				return;
			}

			// FrmInfoEkran receives the method as a SpravkaMetod delegate along with the four
			// values, and then exposes prekasvane once it is closed.
			FrmInfoEkran frmInfoEkran = new FrmInfoEkran(false, Text, new SpravkaMetod(SpravkaNazUvo), otDate, doDate, eZveno.Text, tipSpr);
			frmInfoEkran.ShowDialog(this);
			// When frmInfoEkran.prekasvane is set, the dialog stays open and no report is shown.
			if (frmInfoEkran.prekasvane)
			{
				DialogResult = DialogResult.None;
				return;
			}

			// Code page 1251 must match the encoding the report is written with.
			FrmDocument frmPrint = new FrmDocument(sRefNazUvo, Encoding.GetEncoding(1251));
			// The report window becomes an MDI child of whatever form owns this dialog.
			frmPrint.MdiParent = Owner;
			frmPrint.Text = sRefNazUvo;
			frmPrint.Show();
		}

		/// <summary>
		/// This runs with a BackgroundWorker. It sends one ReportProgress call per written line and
		/// stops early when CancellationPending is set. Database or parsing errors end up in the
		/// catch below rather than reaching the caller.
		/// </summary>
		private void SpravkaNazUvo(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
		{
			// The file is emptied first, so a run that throws leaves an empty report rather than
			// an older one.
			File.WriteAllLines(sRefNazUvo, new string[] { "" });

			DateTime pOt = (DateTime)param[0];
			DateTime pDo = (DateTime)param[1];
			string zveno = (string)param[2];
			byte tipSpr = (byte)param[3];

			// Column layout: row number right-aligned in 5, unit number right-aligned in 12, name
			// left-aligned in 50, EGN and both dates in 10, VO in 2, and position unpadded. The
			// header written below follows the same spacing.
			string fmtStr = "{0,5}   {1,12}   {2,-50}   {3,10}   {4,10}   {5,10}   {6,2}   {7}";

			SqlConnection cnConn = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlComm = new SqlCommand("", cnConn);

			SqlConnection cnConn2 = new SqlConnection(Global.strPredprConn);
			SqlCommand uvoComm = new SqlCommand("", cnConn2);
			try
			{
				// Only zveno goes through a parameter. It is used as a prefix of k_slno through
				// LIKE @zveno + '%'. The dates are inserted as MM-dd-yyyy literals.
				sqlComm.Parameters.AddWithValue("@zveno", zveno);
				// The flags are tested with OR masks: 254 passes when bit 1 is set, 252 when 1 and
				// 2 are set, 250 when 1 and 4 are set, and 248 when all of 1, 2 and 4 are set. So
				// tipSpr 3 gives hires only, 5 dismissals only, and 7 the UNION of both.
				if ((tipSpr | 254) == 255)
				{
					string naz = "", uvo = "";
					if ((tipSpr | 252) == 255)
					{
						// BETWEEN includes both ends. Besides the start falling in the range, each
						// row's k_data_promqna must also lie in the range.
						naz = string.Format("SELECT kadri.kad_id, kadri.k_slno, kadri.k_ime, kadri.k_egn, kadri.dl_id, kad_naz_uvo.knu_data_ot, kad_naz_uvo.knu_data_do, kadri.k_data_promqna, vo_id " +
							" FROM kadri INNER JOIN kad_naz_uvo ON kadri.kad_id=kad_naz_uvo.kad_id" +
							" WHERE (kad_naz_uvo.knu_data_ot BETWEEN '{0}' AND '{1}')" +
							" AND kadri.k_slno LIKE @zveno + '%' AND kadri.k_data_promqna BETWEEN '{0}' AND '{1}'", pOt.ToString("MM-dd-yyyy"), pDo.ToString("MM-dd-yyyy"));
						// Rows for one kad_id come out together, newest k_data_promqna first. The
						// merge loop below depends on this order.
						sqlComm.CommandText = naz + " ORDER BY kadri.kad_id ASC, kadri.k_data_promqna DESC";
					}
					if ((tipSpr | 250) == 255)
					{
						uvo = string.Format("SELECT kadri.kad_id, kadri.k_slno, kadri.k_ime, kadri.k_egn, kadri.dl_id, kad_naz_uvo.knu_data_ot, kad_naz_uvo.knu_data_do, kadri.k_data_promqna, vo_id " +
							" FROM kadri INNER JOIN kad_naz_uvo ON kadri.kad_id=kad_naz_uvo.kad_id" +
							" WHERE (kad_naz_uvo.knu_data_do BETWEEN '{0}' AND '{1}')" +
							" AND kadri.k_slno LIKE @zveno + '%' AND kadri.k_data_promqna BETWEEN '{0}' AND '{1}'", pOt.ToString("MM-dd-yyyy"), pDo.ToString("MM-dd-yyyy"));
						sqlComm.CommandText = uvo + " ORDER BY kadri.kad_id ASC, kadri.k_data_promqna DESC";
					}
					// When both flags are set, this overwrites the CommandText set above. UNION
					// drops the rows that both subqueries return.
					if ((tipSpr | 248) == 255)
						sqlComm.CommandText = "SELECT kad_id, k_slno, k_ime, k_egn, dl_id, knu_data_ot, knu_data_do, k_data_promqna, vo_id "
							+ "FROM (" + naz + " UNION " + uvo + ") AS TBL ORDER BY kad_id ASC, k_data_promqna DESC";
				}
				else
				{
					// A period counts if it starts in the range, ends in the range, or covers the
					// whole range.
					sqlComm.CommandText = string.Format("SELECT kadri.kad_id, kadri.k_slno, kadri.k_ime, kadri.k_egn, kadri.dl_id, kad_naz_uvo.knu_data_ot, kad_naz_uvo.knu_data_do, kadri.k_data_promqna, kadri.vo_id" +
						" FROM kadri INNER JOIN kad_naz_uvo ON kadri.kad_id=kad_naz_uvo.kad_id" +
						" WHERE ((kad_naz_uvo.knu_data_ot BETWEEN '{0}' AND '{1}') OR (kad_naz_uvo.knu_data_do BETWEEN '{0}' AND '{1}') OR (kad_naz_uvo.knu_data_ot <= '{0}' AND kad_naz_uvo.knu_data_do >= '{1}'))" +
						" AND kadri.k_slno LIKE @zveno + '%' AND kadri.k_data_promqna BETWEEN '{0}' AND '{1}' ORDER BY kadri.kad_id ASC, kadri.k_data_promqna DESC", pOt.ToString("MM-dd-yyyy"), pDo.ToString("MM-dd-yyyy"));
				}
				if (cnConn.State != System.Data.ConnectionState.Open) cnConn.Open();
				// This is a second connection because cnConn is busy with the open reader while
				// uvoComm runs per row.
				cnConn2.Open();

				SqlDataReader sdr = sqlComm.ExecuteReader();
				ArrayList arrRed = new ArrayList();
				// With no rows, arrRed stays empty and the file gets only the two header lines.
				if (sdr.HasRows)
					while (sdr.Read())
					{
						// The vo_id column is cast straight to int, while the other numbers go
						// through ToString and int.Parse.
						sprRed red = new sprRed(int.Parse(sdr["kad_id"].ToString()), sdr["k_slno"].ToString(), sdr["k_ime"].ToString(),
							sdr["k_egn"].ToString(), int.Parse(sdr["dl_id"].ToString()), DateTime.Parse(sdr["k_data_promqna"].ToString()),
							DateTime.Parse(sdr["knu_data_ot"].ToString()), DateTime.Parse(sdr["knu_data_do"].ToString()), (int)sdr["vo_id"]);
						// The first row is added as it comes, without the VO 0 period check that
						// later rows get.
						if (arrRed.Count == 0) arrRed.Add(red);
						else
						{
							if (red.VO == 0)
							{
								// A row with VO 0 is kept only if its k_data_promqna falls within
								// one of that employee's hire/dismissal periods. ExecuteScalar
								// returns null when no such period exists.
								uvoComm.CommandText = string.Format("select knu_data_ot, knu_data_do from kad_naz_uvo where '{0}' between knu_data_ot and knu_data_do and kad_id = {1}", red.kDataPromqna.ToString("MM-dd-yyyy"), red.kID);
								// continue skips both the merge and the add, so the row is dropped
								// completely.
								if (uvoComm.ExecuteScalar() == null) continue;
							}
							// Consecutive rows with the same kID, position and VO collapse into
							// one entry, which keeps the values of the row with the earliest
							// k_data_promqna. This only works if rows for one kad_id arrive
							// together.
							if (red.kID != ((sprRed)arrRed[arrRed.Count - 1]).kID || red.kDlajnost != ((sprRed)arrRed[arrRed.Count - 1]).kDlajnost || red.VO != ((sprRed)arrRed[arrRed.Count - 1]).VO) arrRed.Add(red);
							else if (red.kDataPromqna < ((sprRed)arrRed[arrRed.Count - 1]).kDataPromqna)
							{
								((sprRed)arrRed[arrRed.Count - 1]).kSlNo = red.kSlNo;
								((sprRed)arrRed[arrRed.Count - 1]).kIme = red.kIme;
								((sprRed)arrRed[arrRed.Count - 1]).kEGN = red.kEGN;
								((sprRed)arrRed[arrRed.Count - 1]).kDlajnost = red.kDlajnost;
								((sprRed)arrRed[arrRed.Count - 1]).kDataPromqna = new DateTime(red.kDataPromqna.Ticks);
								((sprRed)arrRed[arrRed.Count - 1]).kNaz = new DateTime(red.kNaz.Ticks);
								((sprRed)arrRed[arrRed.Count - 1]).kUvo = new DateTime(red.kUvo.Ticks);
								((sprRed)arrRed[arrRed.Count - 1]).VO = red.VO;
							}
						}
					}
				sdr.Close();

				// Sorting happens only after merging, because the merge relies on the database
				// order.
				arrRed.Sort(new sprRedComparer());

				// Passing false overwrites the placeholder written at the start, so each run
				// produces a fresh file.
				using (StreamWriter sw = new StreamWriter(sRefNazUvo, false, Encoding.GetEncoding(1251)))
				{
					sw.WriteLine(pOt.ToString("dd.MM.yyyy") + " - " + pDo.ToString("dd.MM.yyyy"));
					sw.WriteLine("           Сл. номер   Име                                                  ЕГН          От           До           СО   Длъжност");

					for (int i = 0; i < arrRed.Count; i++)
					{
						// Returning here disposes the writer through using, and finally still
						// closes both connections.
						if (worker.CancellationPending) { e.Cancel = true; return; }

						// The percentage is always 0. Only the object passed with it changes from
						// row to row.
						worker.ReportProgress(0, new KadarPoRed(((sprRed)arrRed[i]).kSlNo, ((sprRed)arrRed[i]).kIme, ((sprRed)arrRed[i]).kEGN, (byte)0, Konstanti.NullDate));

						// The dates are copied into local values so that the two sentinel
						// comparisons below read them once per row.
						DateTime kNaz = new DateTime(((sprRed)arrRed[i]).kNaz.Ticks), kUvo = new DateTime(((sprRed)arrRed[i]).kUvo.Ticks);

						// The dates 1753-01-01 and 9998-12-31 are printed as "няма" instead of a
						// date.
						sw.WriteLine(fmtStr, i + 1, ((sprRed)arrRed[i]).kSlNo, ((sprRed)arrRed[i]).kIme, ((sprRed)arrRed[i]).kEGN,
							kNaz == Konstanti.NullDate || kNaz == Konstanti.EndDate ? "няма" : kNaz.ToString("dd.MM.yyyy"),
							kUvo == Konstanti.NullDate || kUvo == Konstanti.EndDate ? "няма" : kUvo.ToString("dd.MM.yyyy"),
							((sprRed)arrRed[i]).VO, ((sprRed)arrRed[i]).kDlajnost);
					}
				}
			}
			catch (Exception exc)
			{
				// The exception is shown and not rethrown, so e.Cancel stays false and the worker
				// ends as if it had completed.
				MessageBox.Show(exc.Message, "FrmSprNazUvo::SpravkaNazUvo", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// SqlConnection.Close does nothing harmful on a connection that was never opened,
				// so this also runs safely when a failure happens before Open.
				cnConn.Close();
				cnConn2.Close();
			}
		}
	}
}
