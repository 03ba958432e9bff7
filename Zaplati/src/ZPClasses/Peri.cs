/*
 * Defines four pay-item types that the program picks up through the ImeGrupa attribute, which
 * gives a group caption, column specs and a query listing the items of one pero_tip. Tip23 is an
 * absence built on Tip20: it works out a coefficient from length of service and age, and it adds
 * sick-leave certificate, attachment-code and NOI bank fields to the inherited edit dialog. Tip30
 * and Tip31 are accruals over Tip06 that only set their type tag and zero the sum, and Tip31 also
 * answers true from KopiraiSlMesec. Tip39 is an absence made of several entries, each holding
 * either a ready amount or a flag to compute one from the dismissal date and a daily rate. It
 * reads and writes these entries as schet_pera rows, and all its methods share the accounting
 * month csSchet, the list arrOts and the entry being edited, danniOts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Zaplati.ZPGlobal;
using Zaplati;
using Pechat;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The query lists the items with pero_tip 23 as the code cast to three characters, a dot and
    /// the name, paired with pero_id for selection.
    /// </summary>
    [Serializable]
    [ImeGrupa("Отсъствия",
        new string[] { "Дни болничен::3:10", "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 23", podGrID = true)]
    public class Tip23 : Tip20
    {
        public Tip23(int pero_id, int schet_id)
            : base(pero_id, schet_id)
        {
        }

        public Tip23(int pero_id, Schetovodna schet)
            : base(pero_id, schet)
        {
        }

        public Tip23()
        {
            enTipPero = TIP_PERO.t23_BREMIR_TYPE;
        }

        // Returns 0 or 0.9. Service comes from KadarCollection.GetStaj as years, months and days,
        // and the birth date comes from the personnel record valid on the month's start date. The
        // result is 0 only for a person who has less than six months of service and is not under
        // 18.
        public override decimal Koeficient()
        {
            int yy, mmm, dd;
            // колко е стажа
            KadarCollection.GetStaj(csSchet.schetovodni.kadID, csSchet.rabMesec, out yy, out mmm, out dd, 1);

            KadarPoRed kad = new KadarPoRed(csSchet.schetovodni.kadID, csSchet.otData);
            if (kad.dataRajdane == Konstanti.NullDate)
            {
                MessageBox.Show("Датата на раждане не може да бъде определена.", "Отсъствие", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // With no birth date the age test is skipped and only service counts: yy = 0, mmm
                // = 7 gives 0.9, and yy = 0, mmm = 3 gives 0.
                return (yy >= 1 || mmm >= 6) ? 0.9M : 0;
            }

            // Under 18 means the year difference is below 18, or it is exactly 18 and the 18th
            // birthday falls after csSchet.doData. Example: born 15.06.2000, month May 2018 ending
            // 31.05.2018, the 18th birthday 15.06.2018 is later, so the person counts as under 18
            // and the result is 0.9 even with short service.
            if ((yy < 1 && mmm < 6) && !(csSchet.rabMesec.Year - kad.dataRajdane.Year < 18 || (csSchet.rabMesec.Year - kad.dataRajdane.Year == 18 && kad.dataRajdane.AddYears(18) > csSchet.doData)))
                return 0;
            else
                return 0.9M;
        }

        // Extends the base dialog: it shows the primary sick-leave start date, then either a
        // checkbox (months before 2009) or a four-way combo. For qualifying periods it also shows
        // the certificate, attachment-code and NOI bank fields.
        protected override void InitDialog(IWin32Window owner)
        {
            base.InitDialog(owner);

            label1.Text = "Начало на първичен болничен:";
            label1.Visible = true;

            // The format string adds a literal "г." after the year, e.g. 05-03-2010г.
            textBox1.Text = danniOts.nachaloParvBoln.ToString("dd-MM-yyyyг.");
            textBox1.Visible = true;

            if (csSchet.rabMesec.Year < 2009)
            {
                checkBox1.Text = "До 315 дни";
                checkBox1.Show();
                checkBox1.Location = label11.Location;
                // The box is ticked for every vidBrem value except do135dni.
                checkBox1.Checked = (danniOts.vidBrem != VidBremennost.do135dni);
            }
            else
            {
                comboBox1.Items.Clear();
                // The combo is moved 30 pixels left and widened by 30 so its right edge stays in
                // place while the longer captions fit.
                comboBox1.Location = new System.Drawing.Point(comboBox1.Location.X - 30, comboBox1.Location.Y);
                comboBox1.Size = new System.Drawing.Size(comboBox1.Size.Width + 30, comboBox1.Size.Height);
                comboBox1.Items.Add("Бр. и раждане до 135 дни");
                comboBox1.Items.Add("Бр. и раждане до 410 дни");
                comboBox1.Items.Add("Баща до 15 дни");
                comboBox1.Items.Add("Баща до 410 дни");
                comboBox1.DropDownWidth = 150;
                // The enum value is used directly as the item index, so the order of VidBremennost
                // must match the order of the four items added above.
                comboBox1.SelectedIndex = (int)danniOts.vidBrem;
                comboBox1.Show();
            }

            // The fields stay hidden for months before 2007. They also stay hidden when the
            // primary sick-leave start year is before 2007 and either that date is set or the
            // absence itself starts before 2007.
            if (csSchet.rabMesec.Year >= 2007 && 
                !(danniOts.nachaloParvBoln.Year < 2007 && (!danniOts.nachaloParvBoln.Equals(Konstanti.NullDate) || danniOts.otData.Year < 2007)))
            {
                label2.Text = "Серия и № на б.л.: ";
                label2.Show();
                textBox2.Text = danniOts.dnevnikZapis.blNomer.ToString();
                textBox2.Show();
                textBox5.Text = danniOts.dnevnikZapis.blSeriq.ToString();
                textBox5.Show();
                label3.Text = "Година на б.л.: ";
                label3.Show();
                // An unset year (zero or less) is shown as 2006.
                textBox3.Text = (danniOts.dnevnikZapis.blGodina > 0)? danniOts.dnevnikZapis.blGodina.ToString() : "2006";
                textBox3.Show();
                label4.Text = "Кодове на прил.: ";
                label4.Show();
                textBox4.Text = danniOts.dnevnikZapis.prilKodove;
                textBox4.ReadOnly = true;
                textBox4.Show();
                button1.Text = "...";
                button1.Show();
                // The handler is attached on each InitDialog call; the overridden button1_Click
                // picks the attachment document type.
                button1.Click += new EventHandler(button1_Click);
                checkBox2.Text = "Промяна";
                checkBox2.Show();
                checkBox2.Location = label10.Location;
                
                // ownerKad is indexed by the month's start date, so the NOI declaration flag, BIC
                // and IBAN come from the employee data valid on that day.
                ckbDeklNoi.Checked = csSchet.ownerKad[csSchet.otData].noiDekl;
                ckbDeklNoi.Show();
                eBIC.Text = csSchet.ownerKad[csSchet.otData].noiBic;
                eBIC.Show();
                lBIC.Show();
                eIBAN.Text = csSchet.ownerKad[csSchet.otData].noiIBAN;
                eIBAN.Show();
                lIBAN.Show();
            }
        }

        // Opens the attachment-code picker with the entry's current codes and a document type
        // chosen by the combo: index 0 gives DISK_35, 1 gives BREM_410, 2 gives BTA_15.
        protected override void button1_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex == 0)
            {
                FrmBolnPril frm = new FrmBolnPril(danniOts.dnevnikZapis.prilKodove, new TipDokument(TIP_DOK.DISK_35));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // On OK the chosen codes are stored in the log record and shown in the
                    // read-only box in one chained assignment; on cancel nothing changes.
                    textBox4.Text = danniOts.dnevnikZapis.prilKodove = frm.kodove;
                }
            }
            else if (comboBox1.SelectedIndex == 1)
            {
                FrmBolnPril frm = new FrmBolnPril(danniOts.dnevnikZapis.prilKodove, new TipDokument(TIP_DOK.BREM_410));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    textBox4.Text = danniOts.dnevnikZapis.prilKodove = frm.kodove;
                }
            }
            else if (comboBox1.SelectedIndex == 2)
            {
                FrmBolnPril frm = new FrmBolnPril(danniOts.dnevnikZapis.prilKodove, new TipDokument(TIP_DOK.BTA_15));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    textBox4.Text = danniOts.dnevnikZapis.prilKodove = frm.kodove;
                }
            }
            else
            {
                FrmBolnPril frm = new FrmBolnPril(danniOts.dnevnikZapis.prilKodove, new TipDokument(TIP_DOK.BTA_410));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    textBox4.Text = danniOts.dnevnikZapis.prilKodove = frm.kodove;
                }
            }
        }
    }

    /// <summary>
    /// Tip30 and Tip31 below only differ from Tip06 in their type tag and query filter (30 or 31);
    /// both zero fSuma in the parameterless constructor.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления",
    new string[] { "Сума::5:15" },
    "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 30", podGrID = true)]
    public class Tip30 : Tip06
	{
		public Tip30(int pero_id, int schet_id)
			: base(pero_id, schet_id)
		{
			
		}

        public Tip30(int pero_id, Schetovodna schet)
            : base(pero_id, schet)
		{

		}

        public Tip30()
		{
			enTipPero = TIP_PERO.t30_TIP30_TYPE;
			fSuma = 0;
        }
    }

    [Serializable]
    [ImeGrupa("Начисления",
    new string[] { "Сума::5:15" },
    "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 31", podGrID = true)]
    public class Tip31 : Tip06
    {
        public Tip31(int pero_id, int schet_id)
            : base(pero_id, schet_id)
        {

        }

        public Tip31(int pero_id, Schetovodna schet)
            : base(pero_id, schet)
        {

        }

        public Tip31()
        {
            enTipPero = TIP_PERO.t31_TIP31_TYPE;
            fSuma = 0;
        }

        // Returns true without touching the database, so the transaction argument is ignored.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return true;
        }
    }

	/// <summary>
	/// Tip39 lists items with pero_tip 39 and shows a days column and a monthly sum column.
	/// </summary>
	[Serializable]
    [ImeGrupa("Отсъствия",
    new string[] { "Дни::3:5", "Сума за месеца::5:15" },
    "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 39", podGrID = true)]
    public class Tip39 : Otsastvie
	{
        public Tip39(int pero_id, int schet_id)
            : base(pero_id, schet_id)
        {

        }

        public Tip39(int pero_id, Schetovodna schet)
            : base(pero_id, schet)
        {

        }

        public Tip39()
        {
            enTipPero = TIP_PERO.t39_C222A1_TYPE;
        }

        // Gives one "N дни" line per entry with more than zero counted days; entries with zero
        // days are left out, so the array may be shorter than broi.
        public override string[] danni
        {
            get
            {
                List<string> arrDanni = new List<string>();
                for (byte i = 0; i < broi; ++i)
                {
                    if (this[i].dniSchet > 0)
                    {
                        arrDanni.Add(this[i].dniSchet.ToString() + " дни");
                    }
                }
                return arrDanni.ToArray();
            }
        }

        // Inserts one schet_pera row per entry: double1 holds the ready amount and int1 the
        // compute flag (1 or 0). date2 and date3 hold the entry's dates without the time part.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlConnection connZap = new SqlConnection(Global.strPredprConn);
            SqlCommand cmdZap = new SqlCommand();
            // Without a transaction the command gets its own connection, opened here and closed in
            // finally. With one, it reuses the transaction's connection and leaves it open.
            if (trans == null)
                cmdZap.Connection = connZap;
            else
                cmdZap.Connection = trans.Connection;
            cmdZap.Transaction = trans;
            try
            {
                if (cmdZap.Connection.State == ConnectionState.Closed)
                {
                    cmdZap.Connection.Open();
                }
                for (byte i = 0; i < broi; ++i)
                {
                    cmdZap.CommandText =
                        "insert into schet_pera (pero_id, schet_id, double1, int1, date2, date3) values (@pero_id, @schet_id, @double1, @int1, @date2, @date3)";
                    // Parameters are cleared on each pass because the same command object is
                    // reused for every entry.
                    cmdZap.Parameters.Clear();
                    cmdZap.Parameters.AddWithValue("@pero_id", iPero_id);
                    cmdZap.Parameters.AddWithValue("@schet_id", csSchet.schetID);
                    cmdZap.Parameters.AddWithValue("@double1", this[i].suma222);
                    cmdZap.Parameters.AddWithValue("@int1", (this[i].smqtaneSuma222 ? 1 : 0));
                    cmdZap.Parameters.AddWithValue("@date2", this[i].otData.Date);
                    cmdZap.Parameters.AddWithValue("@date3", this[i].doData.Date);
                    cmdZap.ExecuteNonQuery();
                }
            }
            catch (Exception excp)
            {
                // On any error a message box appears and false is returned. Without a transaction,
                // rows inserted before the failure stay in the table.
                MessageBox.Show(excp.Message, "Tip39::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null) cmdZap.Connection.Close();
            }
            return true;
        }

        public override string[] pokajiDanni()
        {
            ArrayList aList = new ArrayList();
            for (byte i = 0; i < arrOts.Count; ++i)
            {
                if (this[i].dniSchet > 0)
                {
                    // The code is right-aligned in three characters and the name left-aligned in
                    // 32, so the day counts line up in a column.
                    aList.Add(String.Format("{0,3}. {1, -32}{2} дни", iKodPero, sImePero, this[i].dniSchet));
                }
            }
            return (string[])aList.ToArray(typeof(string));
        }

        // Sums the amounts of the entries that overlap the accounting month, storing each amount
        // back into its entry. Entries outside the month are skipped and keep their previous suma.
        protected override decimal SmetniSuma()
        {
            // The base result is discarded; the call is made before SmetniDni, which refreshes
            // dniSchet used below.
            base.SmetniSuma();
            decimal retVal = 0;
            SmetniDni();
            for (byte i = 0; i < broi; ++i)
            {
                // An entry overlaps the month unless it ends before the month starts or starts
                // after it ends; otS and doS then clip it to the month.
                if (csSchet.otData > this[i].doData || this[i].otData > csSchet.doData) continue;
                DateTime otS, doS;
                if (this[i].doData > csSchet.doData) doS = csSchet.doData;
                else doS = this[i].doData;
                if (this[i].otData > csSchet.otData) otS = this[i].otData;
                else otS = csSchet.otData;

                // Index 1 ("Готова") in the dialog clears the flag, so the entered ready amount is
                // taken as it is.
                if (!this[i].smqtaneSuma222)
                {
                    this[i].suma = this[i].suma222;
                    retVal += this[i].suma;
                }
                else
                {
                    NazUvoPeriodCollection periods = new NazUvoPeriodCollection(csSchet.schetovodni.kadID);
                    // A computed amount needs a dismissal date at the clipped start; if there is
                    // none, the entry's amount is set to 0 and it adds nothing to the total.
                    if (periods.GetDateUvo(otS) == Konstanti.NullDateNazUvo)
                    {
                        MessageBox.Show("Служителят не е уволнен!", "Чл.222 ал.1", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this[i].suma = 0;
                        continue;
                    }
                    else if (periods.GetDateUvo(doS) > this[i].otData)
                    {
                        // The dismissal date found at the clipped end must not be later than the
                        // entry's start; otherwise the amount is set to 0 as well.
                        MessageBox.Show("Невалидна начална дата за обезщетението!", "Чл.222 ал.1", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this[i].suma = 0;
                        continue;
                    }
                    DateTime nOts = NachaloOtsastvie(this[i].otData);
                    // Amount is counted days times the daily rate from the absence start, minus
                    // the ready amount, rounded half away from zero. Example: 10 days at 45.50
                    // minus 100.00 gives 355.00.
                    retVal += this[i].suma = Math.Round((this[i].dniSchet * Tip11SumaDen(nOts, false, 1, false)) - this[i].suma222, 2, MidpointRounding.AwayFromZero);
                }
            }
            // Each part is already rounded, so the final rounding only guards the sum's scale.
            return Math.Round(retVal, 2, MidpointRounding.AwayFromZero);
        }

        // Adds the compute/ready choice, the ready amount, a days summary and the base month to
        // the inherited dialog.
        protected override void InitDialog(IWin32Window owner)
        {
            base.InitDialog(owner);
            label3.Text = "Получаване на сумата:";
            label3.Show();
            comboBox1.Location = textBox3.Location;
            comboBox1.Items.Clear();
            comboBox1.Items.AddRange(new object[] { "Изчисляване", "Готова" });
            // The flag maps to combo index 0 ("Изчисляване") and its absence to 1 ("Готова");
            // ObrabotiDanni reverses this mapping.
            comboBox1.SelectedIndex = (danniOts.smqtaneSuma222) ? 0 : 1;
            comboBox1.Show();

            label4.Text = "Готова сума:";
            label4.Show();
            textBox4.Text = danniOts.suma222.ToString("0.00");
            textBox4.Show();

            label5.Text = "Раб./кал. дни за периода:";
            label5.Show();
            DateTime otS, doS;
            otS = NachaloOtsastvie(danniOts.otData);
            doS = KraiOtsastvie(danniOts.doData, Konstanti.NullDate, 0);
            // Shows counted days over the work days of the schedule, computed from the
            // day-of-month parts of the absence start and end.
            label9.Text = danniOts.dniMes.ToString() + "/" + csSchet.ownerKad.grafik.RabDniPeriod(otS.Day, doS.Day).ToString();
            label9.Show();

            label6.Text = "Базов месец:";
            label6.Show();
            DateTime bm = NachalenMesecOtsastvie(danniOts.otData, 1);
            label10.Text = bm.ToString("MMM, yyyyг.");
            label10.Show();
        }

        protected override void ObrabotiDanni()
        {
            // 1. въведената сума не е валидна
            decimal suma = 0;
            // Parsing uses the current culture, so the decimal separator must match the system
            // settings.
            if (!decimal.TryParse(textBox4.Text, out suma))
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // DialogResult.None keeps the form open so the user can correct the amount.
                form.DialogResult = DialogResult.None;
                textBox4.Focus();
                return;
            }

            danniOts.smqtaneSuma222 = (comboBox1.SelectedIndex == 0);
            danniOts.suma222 = suma;

            // не е задължително да има разчетен месец
            if (csSchet == null)
                return;

            // The database is rewritten only when this item is already in the month's absence
            // list. If that write fails, the dialog result becomes Cancel.
            if (csSchet.otsastviq.SadarjaPero(this) && !ObnoviDB(null))
            {
                form.DialogResult = DialogResult.Cancel;
            }
        }

        // Appends every schet_pera row of this item and month to arrOts in date2 order, without
        // clearing the list first. It uses and closes its own connection.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;   // утвърдена сума ли е
            SqlConnection connZap = new SqlConnection(Global.strPredprConn);
            SqlCommand cmdZap = new SqlCommand();
            cmdZap.Connection = connZap;
            cmdZap.CommandText = "select id, date2, date3, int1, double1, double4, int4 from schet_pera where pero_id = @pero_id" +
                " and schet_id = @schet_id order by date2";
            cmdZap.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmdZap.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            try
            {
                connZap.Open();
                SqlDataReader rdr = cmdZap.ExecuteReader();
                fSumaPero = 0;
                iDniPero = 0;
                while (rdr.Read())
                {
                    // The first constructor argument, the primary sick-leave start, is always
                    // NullDate here; the stored columns do not hold it.
                    DanniOtsastvie dtOs = new DanniOtsastvie(Konstanti.NullDate, (DateTime)rdr[1], (DateTime)rdr[2]);
                    dtOs.otsID = (long)rdr[0];
                    dtOs.smqtaneSuma222 = ((int)rdr[3] == 1);
                    // double1 is parsed through its string form, so the conversion depends on the
                    // current culture.
                    dtOs.suma222 = decimal.Parse(rdr[4].ToString());
                    // Stored amount and days are taken only for a month with finalized sums and a
                    // non-null double4. They are also added to fSumaPero and iDniPero, which start
                    // from zero above.
                    if (this.csSchet.prikliucheniSumi && !rdr.IsDBNull(5))
                    {
                        dtOs.suma = (decimal)rdr[5];
                        dtOs.dniMes = (int)rdr[6];
                        fSumaPero += dtOs.suma;
                        iDniPero += dtOs.dniMes;
                    }

                    this.arrOts.Add(dtOs);
                }
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, "Tip39::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                connZap.Close();
            }
        }

        // Same load as the overload above, but on a connection supplied by the caller, which must
        // already be open. This method neither opens nor closes it.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;   // утвърдена сума ли е
            SqlCommand cmdZap = new SqlCommand();
            cmdZap.Connection = conn;
            cmdZap.CommandText = "select id, date2, date3, int1, double1, double4, int4 from schet_pera where pero_id = @pero_id" +
                " and schet_id = @schet_id order by date2";
            cmdZap.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmdZap.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            try
            {
                SqlDataReader rdrr = cmdZap.ExecuteReader();
                fSumaPero = 0;
                iDniPero = 0;
                while (rdrr.Read())
                {
                    DanniOtsastvie dtOs = new DanniOtsastvie(Konstanti.NullDate, (DateTime)rdrr[1], (DateTime)rdrr[2]);
                    dtOs.otsID = (long)rdrr[0];
                    dtOs.smqtaneSuma222 = ((int)rdrr[3] == 1);
                    dtOs.suma222 = decimal.Parse(rdrr[4].ToString());
                    if (this.csSchet.prikliucheniSumi && !rdrr.IsDBNull(5))
                    {
                        dtOs.suma = (decimal)rdrr[5];
                        dtOs.dniMes = (int)rdrr[6];
                        fSumaPero += dtOs.suma;
                        iDniPero += dtOs.dniMes;
                    }

                    this.arrOts.Add(dtOs);
                }
                // Closing the reader frees the caller's connection for the next command; after an
                // exception the reader is left as it is.
                rdrr.Close();
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, "Tip39::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } 

    }
}
