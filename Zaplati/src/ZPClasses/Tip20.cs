/*
 * Computes, stores and edits absence entries of the Otsastvie kind, whose behaviour switches on
 * enTipPero (t20, t21, t23, t25, t26, t27). SmetniSuma works out each period's amount from six
 * months of past sums held in csSchet.clStariSumi, and for statement years from 2007 it also
 * builds up csSchet.fZOObez. Each period carries a DnevnikZapis journal record: ZarediDanniSchet
 * finds it after loading, DobaviDB links it to the saved period, and IztriiDB can detach it before
 * deletion. InitDialog shows extra controls by type, owner form and year. ObrabotiDanni checks
 * those controls on OK and writes them back into danniOts, the journal record and the employee's
 * bank details.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The ImeGrupa attribute gives the group caption, two column specs and the SQL that lists pera
    /// rows with pero_tip = 20. Each item is text made of a three-character code, '. ' and the
    /// name, plus the pero_id.
    /// </summary>
    [Serializable()]
    [ImeGrupa("Отсъствия", new string[] {"Дни болничен::3:10", "Сума за месеца::5:15"},
        @"select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 20", podGrID = true)]
    public class Tip20 : Otsastvie
    {
        #region Constructors

        // Leaves enTipPero to the base constructor. Only the parameterless constructor sets it to
        // t20.
        public Tip20(Int32 pero_id, Int32 schet_id)
            : base(pero_id, schet_id)
        {
        }

        public Tip20(Int32 pero_id, Schetovodna schet)
            : base(pero_id, schet)
        {
        }
        
        // Sets the type explicitly to t20. Other branches in the class test enTipPero, so a wrong
        // value here changes both the calculation and the dialog.
        public Tip20()
        {
            this.enTipPero = TIP_PERO.t20_BOLN_TYPE;
        }

        #endregion

        // Returns the month's total and stores per-period suma and bazaBoln. For t25 from
        // statement year 2007 the base result is returned unchanged. In every other case the base
        // calculation still runs first, but its return value is discarded here.
        protected override decimal SmetniSuma()
        {
            if (this.enTipPero == TIP_PERO.t25_BOLNR_TYPE && csSchet.rabMesec.Year >= 2007)
                return base.SmetniSuma();

            base.SmetniSuma();
            decimal s_suma = 0;
            // SmetniDni runs before the loop because dniSchet, read below for each period, is used
            // in every proration and product.
            SmetniDni();

            for (Byte i = 0; i < this.arrOts.Count; i++)
            {
                // Skips periods that lie wholly outside the statement's otData..doData range. A
                // period only has to overlap the range to be processed.
                if (this.csSchet.otData > this[i].doData || this[i].otData > this.csSchet.doData) continue;

                // The history is anchored at the start of the primary sick leave when one is
                // recorded. When nachaloParvBoln equals NullDate, the period's own otData is used
                // instead.
                DateTime startSd =
                    this[i].nachaloParvBoln != Konstanti.NullDate ? this[i].nachaloParvBoln.AddDays(0) : this[i].otData.AddDays(0);
                // nmos is the month from which the six-month lookback below is counted.
                DateTime nmos = NachalenMesecOtsastvie(startSd, 0);

                // From statement year 2007, fZOObez is built up for every overlapping period. This
                // happens before the check on startSd, so periods that end up with suma 0 still
                // add to it.
                if (this.csSchet.rabMesec.Year >= 2007)
                {
                    Decimal dZaplata = 0;
                    Decimal dOsigurDohod = 0;
                    Kadar.KadRabDen(this.csSchet.schetovodni.kadID, this.csSchet.otData, out dZaplata, out dOsigurDohod);
                    Decimal max15zap = this.csSchet.schetovodni.promBazi.minOsd * 2; // 14.12.2023
                    // A period covering the whole working schedule sets fZOObez to the full cap.
                    // Otherwise a share is prorated by days. Example: minOsd 500 gives a cap of
                    // 1000, and 5 of 20 working days adds 1000 / 20 * 5 = 250. The next line keeps
                    // the running total at or below the cap.
                    if (this[i].dniSchet == this.csSchet.grafik.rabDni)
                        this.csSchet.fZOObez = max15zap;
                    else this.csSchet.fZOObez += max15zap / this.csSchet.grafik.rabDni * this[i].dniSchet;
                    this.csSchet.fZOObez = Math.Min(max15zap, this.csSchet.fZOObez);

                    // Periods whose start falls in 2007 or later get suma 0 here. Only absences
                    // started earlier continue to the history-based calculation.
                    if (startSd.Year >= 2007)
                    {
                        this[i].suma = 0;
                        continue;
                    }
                }

                // Each ObstoNazad call reads a six-month total counting back from nmos. Worked
                // days include paid-leave days (platenOtpDni), and that total is the divisor for
                // the daily net wage below.
                Decimal s_netnaSuma = this.csSchet.clStariSumi.ObstoNazad(StariSumiPole.netnaSuma, nmos, 6);
                Int32 i_robotniDni = (Int32)this.csSchet.clStariSumi.ObstoNazad(StariSumiPole.rabotniDni, nmos, 6);
                Int32 i_otraboteniDni = (Int32)this.csSchet.clStariSumi.ObstoNazad(StariSumiPole.otraboteniDni, nmos, 6) + (Int32)this.csSchet.clStariSumi.ObstoNazad(StariSumiPole.platenOtpDni, nmos, 6);

                // A zero divisor in either total gives the period suma 0. No division takes place
                // and the period adds nothing to s_suma.
                if (i_robotniDni == 0 || i_otraboteniDni == 0)
                    this[i].suma = 0;
                else
                {
                    Decimal zsbrut = 0;
                    Decimal ZO = 0;
                    Decimal ODFOND = 0;
                    
                    // di_finalMesec starts at nmos and steps back one month while it stays after
                    // nmos minus six months, so six months are visited. Example: nmos 2006-03
                    // visits 2006-03 down to 2005-10. The walk stops early at the first year
                    // missing from clStariSumi.
                    for (DateTime di = nmos.AddMonths(-6), di_finalMesec = nmos.AddDays(0);
                        di_finalMesec > di;
                        di_finalMesec = di_finalMesec.AddMonths(-1))
                    {
                        if (this.csSchet.clStariSumi[di_finalMesec.Year] == null)
                            break;
                        // Month arrays are zero-based, hence Month - 1. suma1 is that month's
                        // maximalenOsd ceiling, which the next lines may override.
                        Decimal suma1 = this.csSchet.clStariSumi[di_finalMesec.Year][di_finalMesec.Month - 1][StariSumiPole.maximalenOsd];
                        Decimal nrDni;
                        this.csSchet.clStariSumi.SumaDniNaMZ(di_finalMesec, 1, out nrDni);
                        // For 2001 months the ceiling is not read from storage. It is nrDni times
                        // 10, where nrDni comes from SumaDniNaMZ for that single month.
                        if (di_finalMesec.Year == 2001)
                            suma1 = nrDni * 10;
                        Decimal zauvazena;
                        // Up to 2002 the counted income is the gross salary capped at suma1. From
                        // 2003 on it is the stored osiguritelenDohod, with no cap.
                        if (di_finalMesec.Year <= 2002)
                            zauvazena = Math.Min(this.csSchet.clStariSumi[di_finalMesec.Year][di_finalMesec.Month - 1][StariSumiPole.brutnaZaplata], suma1);
                        else
                            zauvazena = this.csSchet.clStariSumi[di_finalMesec.Year][di_finalMesec.Month - 1][StariSumiPole.osiguritelenDohod];
                        zsbrut += zauvazena;
                        // odFond is computed from the counted income and the month's
                        // bazaBolnichniSuma. ZO is then computed from income plus odFond against
                        // nrDni, so the two calls must keep this order.
                        Decimal odFond = Schetovodna.OsD(zauvazena, this.csSchet.clStariSumi[di_finalMesec.Year][di_finalMesec.Month - 1][StariSumiPole.bazaBolnichniSuma], suma1);
                        ODFOND += odFond;
                        ZO += Schetovodna.OsD(zauvazena + odFond, nrDni, suma1);
                    }

                    // Daily base: the six-month sum of counted income, ODFOND and ZO divided by
                    // the working days. Example: (6000 + 300 + 900) / 120 = 60.
                    this[i].bazaBoln = (zsbrut + ODFOND + ZO) / i_robotniDni;

                    // Daily benefit: the daily base times Koeficient(), rounded to cents with
                    // midpoints away from zero.
                    Decimal boln = Math.Round(this[i].bazaBoln * this.Koeficient(), 2, MidpointRounding.AwayFromZero);
                    // Daily net wage over the six months. It stays unrounded for t23 and is
                    // rounded to cents for the other types. Example: 3000 / 100 = 30.00.
                    Decimal os1zap = i_otraboteniDni == 0
                        ? 0
                        : (enTipPero == TIP_PERO.t23_BREMIR_TYPE
                            ? s_netnaSuma / i_otraboteniDni
                            : Math.Round(s_netnaSuma / i_otraboteniDni, 2,
                                MidpointRounding.AwayFromZero));
                    // Daily minimum: minZap spread over the current schedule's working days. It is
                    // unrounded for t23 and applies only to t23 below.
                    Decimal minOsnDnevno = i_robotniDni == 0
                        ? 0
                        : (enTipPero == TIP_PERO.t23_BREMIR_TYPE
                            ? csSchet.schetovodni.promBazi.minZap / csSchet.grafik.rabDni
                            : Math.Round(csSchet.schetovodni.promBazi.minZap / csSchet.grafik.rabDni, 2,
                                MidpointRounding.AwayFromZero));
                    // Caps both the benefit and the daily base at the daily net wage. The cap is
                    // skipped when that wage is 0, and for t21 in statement months from August
                    // 2000 on. Example: boln 32.50 and os1zap 30.00 give 30.00.
                    if (os1zap > 0
                    && !(enTipPero == TIP_PERO.t21_TZ_TYPE && csSchet.rabMesec >= new DateTime(2000, 8, 1)))
                    {
                        boln = Math.Min(boln, os1zap);
                        this[i].bazaBoln = Math.Min(this[i].bazaBoln, os1zap);
                    }
                    // For t23 the floor is applied after the cap, so the minimum wins when the two
                    // conflict.
                    if (enTipPero == TIP_PERO.t23_BREMIR_TYPE)
                    {
                        boln = Math.Max(minOsnDnevno, boln);
                        this[i].bazaBoln = Math.Max(minOsnDnevno, this[i].bazaBoln);
                    }
                    // After this line bazaBoln no longer holds a daily figure. It holds the base
                    // for all counted days of the period.
                    this[i].bazaBoln = Math.Round(this[i].bazaBoln * this[i].dniSchet, 2, MidpointRounding.AwayFromZero);
                    // Stores the period amount and adds it to the return total in one step.
                    // Example: 5 days × 30.00 = 150.00.
                    s_suma += this[i].suma = Math.Round(this[i].dniSchet * boln, 2, MidpointRounding.AwayFromZero);
                }
            }
            // fZOObez is rounded only once, after every period has added to it, so the
            // intermediate prorations keep full precision.
            this.csSchet.fZOObez = Math.Round(this.csSchet.fZOObez, 2, MidpointRounding.AwayFromZero);
            return s_suma;
        }

        #region OBEKTI

        // True only while the employer-paid checkbox is ticked and the type is not t23.
        public Boolean t25
        {
            get
            {
                return this.checkBox1.Checked && !(enTipPero == TIP_PERO.t23_BREMIR_TYPE);
            }
        }

        // Returns 0 when t25 is false. Otherwise it expects the combo text to begin with a
        // three-character code and parses it. Example: "12 . Name" keeps "12 ", trims it and gives
        // 12. Other text makes Int32.Parse throw.
        public Int32 t25kod
        {
            get
            {
                if (!this.t25) return 0;
                return Int32.Parse(this.comboBox1.Text.Remove(3).Trim());
            }
        }

        // Maps the selected index of the 1/2/3 list to a day count, so index 2 gives 3. With no
        // selection, -1 gives 0.
        public Int32 t25dni
        {
            get
            {
                return this.comboBox2.SelectedIndex + 1;
            }
        }
        #endregion

        #region BAZI / DB

        // Saves through the base class and then links each qualifying period's journal record.
        // With prikliucheniSumi set, only the base save runs.
        public override Boolean DobaviDB(SqlTransaction trans)
        {
            if (this.csSchet.prikliucheniSumi) return base.DobaviDB(trans);
            List<byte> l_ii = new List<byte>();
            for (Byte i = 0; i < this.broi; i++)
            {
                // Only periods that start in the statement's working month, matched on both month
                // and year, get their journal record updated.
                if (this[i].otData.Month != this.csSchet.rabMesec.Month) continue;
                if (this[i].otData.Year != this.csSchet.rabMesec.Year) continue;
                // For t25 a period qualifies only when no t20, t21, t26 or t27 absence in this
                // statement has an entry at the same otData.
                if (this.enTipPero == TIP_PERO.t25_BOLNR_TYPE)
                {
                    PeroCollection clOtsastviq = csSchet.otsastviq.PeraPoTip(
                        TIP_PERO.t20_BOLN_TYPE, TIP_PERO.t21_TZ_TYPE, TIP_PERO.t26_BOLN26_TYPE, TIP_PERO.t27_BOLN27_TYPE);
                    // With none of those absence types present, the t25 period qualifies at once
                    // and the indexer checks are skipped.
                    if (clOtsastviq.Count == 0) 
                        l_ii.Add(i);
                    else
                    {
                        Boolean bSStrByte = false;
                        foreach (Otsastvie ots in clOtsastviq)
                        {
                            if (ots[this[i].otData] != null)
                            {
                                bSStrByte = true;
                                break;
                            }
                        }
                        if (!bSStrByte) l_ii.Add(i);
                    }
                }
                else l_ii.Add(i);
            }

            // Journal records are linked only after the base save succeeds, so the otsID copied is
            // whatever the period holds at that point. The first failed ObnoviDB returns false,
            // and records already written stay under the caller's transaction.
            if (base.DobaviDB(trans))
            {
                for (Byte i = 0; i < l_ii.Count; i++)
                {
                    this[l_ii[i]].dnevnikZapis.otsID = this[l_ii[i]].otsID;
                    this[l_ii[i]].dnevnikZapis.kadID = this.csSchet.schetovodni.kadID;
                    if (!this[l_ii[i]].dnevnikZapis.ObnoviDB(trans))
                        return false;
                }
                return true;
            }
            // When the base save fails, the statement's data is reloaded before false is returned.
            this.ZarediDanniSchet();
            return false;
        }

        // When the app setting named for this case is present with the exact, case-sensitive value
        // "True", each period's journal row has dn_ots_id cleared before the base delete, so the
        // journal rows stay in place. Otherwise the method goes straight to the base delete.
        public override Boolean IztriiDB(SqlTransaction trans)
        {
            if (Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Триене_на_отсъствие_НЕ_трие_запис_в_Дневник.ToString()] != null
                && Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Триене_на_отсъствие_НЕ_трие_запис_в_Дневник.ToString()].Value == "True")
            {
                SqlConnection conn; SqlCommand comm = new SqlCommand();
                // With a transaction, the updates share its connection, so a rollback by the
                // caller undoes them together with the delete.
                if (trans != null)
                {
                    conn = trans.Connection;
                    comm.Connection = conn;
                    comm.Transaction = trans;
                    for (int i = 0; i < this.arrOts.Count; i++)
                    {
                        comm.CommandText = "update dnevnik set dn_ots_id = null where dn_id = @dn_id";
                        comm.Parameters.Clear();
                        comm.Parameters.AddWithValue("@dn_id", this.arrOts[i].dnevnikZapis.dnevnikID);
                        comm.ExecuteNonQuery();
                    }
                }
                else
                {
                    // Without a transaction, a separate connection is opened and closed. An error
                    // is only shown in a message box, and the base delete below runs anyway.
                    conn = new SqlConnection(Global.strPredprConn);
                    comm.Connection = conn;

                    try
                    {
                        conn.Open();

                        for (int i = 0; i < this.arrOts.Count; i++)
                        {
                            comm.CommandText = "update dnevnik set dn_ots_id = null where dn_id = @dn_id";
                            comm.Parameters.Clear();
                            comm.Parameters.AddWithValue("@dn_id", this.arrOts[i].dnevnikZapis.dnevnikID);
                            comm.ExecuteNonQuery();
                        }
                    }
                    catch (Exception errore) { MessageBox.Show(errore.Message, "Tip20::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    finally { conn.Close(); }
                }
            }

            return base.IztriiDB(trans);
        }

        // Loads base data, then gives each period a journal record looked up by its own otsID. A
        // record with dnevnikID <= 0 means none was found, and a fallback search follows.
        protected override void ZarediDanniSchet()
        {
            base.ZarediDanniSchet();
            for (byte i = 0; i < this.broi; i++)
            {
                this[i].dnevnikZapis = new DnevnikZapis(this[i].otsID, this[i].otData, this[i].doData);
                if (this[i].dnevnikZapis.dnevnikID <= 0)
                {
                    SqlConnection conn = new SqlConnection(Global.strPredprConn);
                    SqlCommand comm = new SqlCommand(); comm.Connection = conn;
                    // Looks for other entries of the same employee (kad_id) whose date2..date3
                    // range contains the primary sick-leave start, or lies fully between that
                    // start and the period's doData. The period itself is excluded.
                    comm.CommandText = "select id from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = @kad_id"
                            + ") and id <> @ots_id"
                            + " and ((@nachalo between date2 and date3) or (date2 >= @nachalo and date3 <= @do_data))";
                    comm.Parameters.AddWithValue("@kad_id", this.csSchet.schetovodni.kadID);
                    comm.Parameters.AddWithValue("@ots_id", this[i].otsID);
                    comm.Parameters.AddWithValue("@nachalo", this[i].nachaloParvBoln.Date);
                    comm.Parameters.AddWithValue("@do_data", this[i].doData.Date);
                    SqlDataReader rdr;
                    try
                    {
                        conn.Open();
                        rdr = comm.ExecuteReader();
                        while (rdr.Read())
                        {
                            // Tries each returned id until one yields a journal record. The
                            // unboxing cast needs the id column to arrive as a 64-bit integer, or
                            // it throws into the catch below. Each period opens and closes its own
                            // connection.
                            this[i].dnevnikZapis = new DnevnikZapis((Int64)rdr[0], this[i].otData, this[i].doData);
                            if (this[i].dnevnikZapis.dnevnikID > 0) break;
                        }
                        rdr.Close();
                    }
                    catch (Exception errore) { MessageBox.Show(errore.Message, "Tip20::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    finally { conn.Close(); }
                }
            }
        }

        // Same lookup as above, but on the caller's connection, which is neither opened nor closed
        // here. Only the first returned row is tried.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            base.ZarediDanniSchet(conn);
            for (byte i = 0; i < this.broi; i++)
            {
                this[i].dnevnikZapis = new DnevnikZapis(this[i].otsID, this[i].otData, this[i].doData);
                if (this[i].dnevnikZapis.dnevnikID <= 0)
                {
                    SqlCommand comm = new SqlCommand(); comm.Connection = conn;
                    comm.CommandText = "select id from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = @kad_id"
                            + ") and id <> @ots_id"
                            + " and ((@nachalo between date2 and date3) or (date2 >= @nachalo and date3 <= @do_data))";
                    comm.Parameters.AddWithValue("@kad_id", this.csSchet.schetovodni.kadID);
                    comm.Parameters.AddWithValue("@ots_id", this[i].otsID);
                    comm.Parameters.AddWithValue("@nachalo", this[i].nachaloParvBoln.Date);
                    comm.Parameters.AddWithValue("@do_data", this[i].doData.Date);
                    SqlDataReader rdr = null;
                    try
                    {
                        rdr = comm.ExecuteReader();
                        if (rdr.Read())
                            this[i].dnevnikZapis = new DnevnikZapis((Int64)rdr[0], this[i].otData, this[i].doData);
                        rdr.Close();
                    }
                    catch (Exception errore) { MessageBox.Show(errore.Message, "Tip20::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    finally { if (rdr != null) rdr.Close(); }
                }
            }
        }

        #endregion

        #region FORMA IU

        // t23 returns right after the base setup, so none of the controls below are configured for
        // it.
        protected override void InitDialog(IWin32Window owner)
        {
            base.InitDialog(owner);
            if (enTipPero == TIP_PERO.t23_BREMIR_TYPE)
            {
                return;
            }

            // Only a warning: the dialog still opens when insurance service is under one year and
            // under six months.
            if (Global.kad.osStajGod < 1 && Global.kad.osStajMes < 6)
                MessageBox.Show(form, "Лицето няма 6 месеца осигурителен стаж!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);

            this.label1.Text = "Начало на първичен болничен:";
            this.label1.Visible = true;

            this.textBox1.Text = this.danniOts.nachaloParvBoln.ToString("dd-MM-yyyyг.");
            this.textBox1.Visible = true;

            PeroCollection pc;
            // The employer-paid controls appear only for t20, t21, t26 and t27, and only when the
            // dialog's owner form is named "FrmOtsastviq". The percentage defaults to 70 and the
            // day count to 3.
            if (this.enTipPero == TIP_PERO.t20_BOLN_TYPE
                || this.enTipPero == TIP_PERO.t21_TZ_TYPE
                || this.enTipPero == TIP_PERO.t26_BOLN26_TYPE
                || this.enTipPero == TIP_PERO.t27_BOLN27_TYPE)
            {
                if (form.Owner.Name == "FrmOtsastviq")
                {
                    #region Za smetka na raboipklvnikq
                    this.checkBox1.Text = "Включително за сметка на работодателя";
                    this.checkBox1.Visible = true;

                    this.label5.Text = "Перо за сметка на работодателя:";
                    this.label5.Visible = true;

                    pc = new PeroCollection();
                    pc.DobaviPoTipPero(TIP_PERO.t25_BOLNR_TYPE);
                    pc.PopalniSpisak(comboBox1.Items); comboBox1.DropDownWidth = 160;
                    comboBox1.Visible = true;

                    textBox6.Location = new Point(label10.Location.X, label10.Location.Y - 1);
                    textBox6.Text = "70";
                    textBox6.Show();

                    label10.Text = "%:";
                    label10.Location = new Point(label10.Location.X - 20, label10.Location.Y);
                    label10.Show();

                    label6.Text = "Дни за раб-ля:";
                    label6.Show();

                    // comboBox2 holds 1, 2 and 3. The value read back through t25dni is the
                    // selected index plus one.
                    comboBox2.Location = new Point(label6.Location.X + 100, label6.Location.Y - 1);
                    comboBox2.Items.Add(1); comboBox2.Items.Add(2); comboBox2.Items.Add(3);
                    comboBox2.SelectedIndex = 2;
                    comboBox2.Width = comboBox2.Width / 2 + 20;
                    comboBox2.Show();
                    #endregion
                }
            }
            // For t25 the stored percentage is shown. A stored 0 counts as unset and shows 70.
            if (this.enTipPero == TIP_PERO.t25_BOLNR_TYPE)
            {
                textBox6.Location = new Point(label10.Location.X, label10.Location.Y - 1);
                if (this.danniOts.procentRabotodatel == 0)
                    textBox6.Text = "70";
                else
                    textBox6.Text = this.danniOts.procentRabotodatel.ToString();
                textBox6.Show();

                label10.Text = "%:";
                label10.Location = new Point(label10.Location.X - 20, label10.Location.Y);
                label10.Show();
            }

            // Without a statement the employer-paid choice cannot be changed.
            if (this.csSchet == null)
            {
                this.checkBox1.Enabled = false;
                this.comboBox1.Enabled = false;
            }

            #region Illness Leave Form Ver2023
            if (this.csSchet != null)
            {
                // The sick-leave document fields are shown only in statement years from 2007, and
                // not when the primary sick leave started before 2007 and is set (or otData is
                // also before 2007). Example: a 2008 statement with a primary start of 2006-12-20
                // hides them, while a start of 2007-01-05 shows them. ObrabotiDanni repeats this
                // test.
                if (this.csSchet.rabMesec.Year >= 2007 && !(this.danniOts.nachaloParvBoln.Year < 2007
                        && (!this.danniOts.nachaloParvBoln.Equals(Konstanti.NullDate)
                        || this.danniOts.otData.Year < 2007)))
                {
                    label2.Text = "Серия и № на б.л.: "; label2.Show();
                    textBox2.Text = this.danniOts.dnevnikZapis.blNomer.ToString(); textBox2.Show();
                    textBox5.Text = this.danniOts.dnevnikZapis.blSeriq.ToString(); textBox5.Show();

                    label3.Text = "Година на б.л.: "; label3.Show();
                    textBox3.Text = this.danniOts.dnevnikZapis.blGodina > 0 ? this.danniOts.dnevnikZapis.blGodina.ToString() : "2012"; textBox3.Show();

                    label4.Text = "Кодове на прил.: "; label4.Show();
                    textBox4.Text = this.danniOts.dnevnikZapis.prilKodove;
                    textBox4.ReadOnly = true; textBox4.Show();
                    button1.Text = "..."; button1.Show(); button1.Click += new EventHandler(button1_Click);

                    this.checkBox2.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
                    this.checkBox2.Text = "Промяна в обстоятелствата"; checkBox2.Show(); checkBox2.Location = new Point(ckbDeklNoi.Location.X, label7.Location.Y);

                    // The declaration flag, BIC and IBAN are read from the owning employee's entry
                    // for the statement's otData, the same entry ObrabotiDanni writes back to.
                    ckbDeklNoi.Checked = csSchet.ownerKad[csSchet.otData].noiDekl; ckbDeklNoi.Show();

                    eBIC.Text = csSchet.ownerKad[csSchet.otData].noiBic; eBIC.Show(); lBIC.Show();
                    eIBAN.Text = csSchet.ownerKad[csSchet.otData].noiIBAN; eIBAN.Show(); lIBAN.Show();
                }
            }
            #endregion
        }

        // Checking asks for a positive attachment count until one is entered. "0" or non-numeric
        // input repeats the prompt, while empty input unticks the box, which raises this handler
        // again and re-enables button1.
        void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
            {
                button1.Enabled = false; textBox4.Enabled = false;
                Int32 l_brP = 0; String sInput;
                do
                {
                    l_brP = 0;
                    sInput = Interaction.InputBox("Въведете брой на приложенията", "Приложения за смяна на обстоятелствата", "0", this.form.Left, this.form.Top);
                    if (sInput == "" || (Int32.TryParse(sInput, out l_brP) && l_brP > 0)) { checkBox2.Checked = sInput != ""; break; }
                    MessageBox.Show(form, "Не сте въвели число!", "Брой приложения", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } while (true);
                // A journal entry is added only for a positive count and a Yes answer. It copies
                // the sheet's year, series and number, uses document type 3, and is saved with no
                // transaction.
                if (l_brP == 0 || MessageBox.Show(form, "Да бъде ли добавен запис за смяна на обстоятелствата в дневника на текущия месец?", form.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                DnevnikZapis dz = new DnevnikZapis(this.csSchet.rabMesec);
                dz.kadID = this.danniOts.dnevnikZapis.kadID;
                dz.blGodina = this.danniOts.dnevnikZapis.blGodina;
                dz.blSeriq = this.danniOts.dnevnikZapis.blSeriq;
                dz.blNomer = this.danniOts.dnevnikZapis.blNomer;
                dz.dataZapis = DateTime.Today;
                dz.tipDokument = new TipDokument(3);
                dz.prilKodove = "";
                dz.broiKodove = l_brP;
                dz.DobaviDB(null);
                button1.Enabled = false;
            }
            else button1.Enabled = true;
        }

        // The attachment codes are changed only when the dialog returns OK. The new codes go both
        // into the journal record and into the read-only textBox4.
        protected virtual void button1_Click(object sender, EventArgs e)
        {
            FrmBolnPril frm = new FrmBolnPril(this.danniOts.dnevnikZapis.prilKodove, new TipDokument(0));
            if (frm.ShowDialog() == DialogResult.OK)
            {
                textBox4.Text = this.danniOts.dnevnikZapis.prilKodove = frm.kodove;
            }
        }

        // Shows the primary sick-leave start while the employer-paid option is ticked and otData
        // when it is not. Nothing changes for t23 or when the two dates are equal.
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (enTipPero != TIP_PERO.t23_BREMIR_TYPE &&
                this.danniOts.otData != this.danniOts.nachaloParvBoln)
            {
                if (checkBox1.Checked)
                    this.textBox1.Text = this.danniOts.nachaloParvBoln.ToString("dd-MM-yyyyг.");
                else this.textBox1.Text = this.danniOts.otData.ToString("dd-MM-yyyyг.");
            }
        }

        // Each failed check shows a warning, sets DialogResult to None so the dialog stays open,
        // focuses the field and returns. Values stored before the failing check stay assigned.
        protected override void ObrabotiDanni()
        {
            base.ObrabotiDanni();
            DateTime nachaloParvBoln;
            // The primary sick-leave start must parse as a date and must not fall after the
            // period's otData.
            if (!DateTime.TryParse(this.textBox1.Text, out nachaloParvBoln) || nachaloParvBoln > this.danniOts.otData)
            {
                MessageBox.Show(form, "Невалидна дата за начало на първичен болничен!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.form.DialogResult = DialogResult.None; this.textBox1.Focus();
                return;
            }
            this.danniOts.nachaloParvBoln = nachaloParvBoln;
            Int32 vl;
            Single sngVal;
            if (this.csSchet != null && this.csSchet.rabMesec.Year >= 2007 && !(this.danniOts.nachaloParvBoln.Year < 2007
                        && (!this.danniOts.nachaloParvBoln.Equals(Konstanti.NullDate)
                        || this.danniOts.otData.Year < 2007)))
            {
                this.danniOts.dnevnikZapis.kadID = this.csSchet.schetovodni.kadID;
                // For t23, the document type comes from the checkbox before 2009 (1 or 0). From
                // 2009 it comes from the combo index: 0 gives 0, 1 gives 1, 2 gives 6, and
                // anything else, including no selection, gives 7. Every other type uses 0.
                if (this.tipPero == TIP_PERO.t23_BREMIR_TYPE)
                {
                    if (csSchet.rabMesec.Year < 2009)
                        if (checkBox1.Checked)
                            this.danniOts.dnevnikZapis.tipDokument = new TipDokument(1);
                        else
                            this.danniOts.dnevnikZapis.tipDokument = new TipDokument(0);
                    else
                    {
                        if (comboBox1.SelectedIndex == 0)
                            this.danniOts.dnevnikZapis.tipDokument = new TipDokument(0);
                        else if (comboBox1.SelectedIndex == 1)
                            this.danniOts.dnevnikZapis.tipDokument = new TipDokument(1);
                        else if (comboBox1.SelectedIndex == 2)
                            this.danniOts.dnevnikZapis.tipDokument = new TipDokument(6);
                        else this.danniOts.dnevnikZapis.tipDokument = new TipDokument(7);
                    }
                }
                else this.danniOts.dnevnikZapis.tipDokument = new TipDokument(0);

                // A non-empty series must start with an uppercase Cyrillic letter (U+0410 to
                // U+042F) or a Latin A to Z. Only that first character is stored.
                if (this.textBox5.Text.Length > 0)
                    if (this.textBox5.Text[0] < '\u0410' || this.textBox5.Text[0] > '\u042F')
                        if (this.textBox5.Text[0] < 'A' || this.textBox5.Text[0] > 'Z')
                        {
                            MessageBox.Show(form, "Некоректна серия на болничен лист!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.textBox5.Focus(); form.DialogResult = DialogResult.None;
                            return;
                        }
                if (this.textBox5.Text.Length > 0)
                    this.danniOts.dnevnikZapis.blSeriq = this.textBox5.Text[0];

                // The sheet number must parse, and its decimal text may be at most seven
                // characters long. A minus sign counts toward the length, so -123456 passes and
                // 12345678 fails.
                if (!Int32.TryParse(this.textBox2.Text, out vl) || vl.ToString().Length > 7)
                {
                    MessageBox.Show(form, "Некоректен номер на болничен лист!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.textBox2.Focus(); form.DialogResult = DialogResult.None;
                    return;
                }
                this.danniOts.dnevnikZapis.blNomer = vl;

                if (!Int32.TryParse(this.textBox3.Text, out vl) || vl < 2006)
                {
                    MessageBox.Show(form, "Некоректна година на болничен лист!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.textBox3.Focus(); form.DialogResult = DialogResult.None;
                    return;
                }
                this.danniOts.dnevnikZapis.blGodina = vl;

                this.danniOts.dnevnikZapis.prilKodove = this.textBox4.Text;
                this.danniOts.dnevnikZapis.dataZapis = DateTime.Today;

                // A journal month at or before NullDate counts as unset and takes the current
                // month.
                if (this.danniOts.dnevnikZapis.mesec <= Konstanti.NullDate)
                    this.danniOts.dnevnikZapis.mesec = Global.tekMesec;
            }
            // The employer-paid checks run for t25, and for other types except t23 when the box is
            // ticked. Only non-t25 types must have a combo selection.
            if ((this.checkBox1.Checked && enTipPero != TIP_PERO.t23_BREMIR_TYPE) || enTipPero == TIP_PERO.t25_BOLNR_TYPE)
            {
                if (this.comboBox1.SelectedIndex == -1 && enTipPero != TIP_PERO.t25_BOLNR_TYPE)
                {
                    MessageBox.Show(form, "Не сте избрали перо за болничен за сметка на работодателя!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    form.DialogResult = DialogResult.None; this.comboBox1.Focus();
                    return;
                }
                // The percentage must parse and lie between 1 and 100 inclusive.
                if (!Single.TryParse(this.textBox6.Text, out sngVal) || sngVal > 100 || sngVal < 1)
                {
                    MessageBox.Show(form, "Некоректен процент!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    form.DialogResult = DialogResult.None; this.textBox6.Focus();
                    return;
                }
                this.danniOts.procentRabotodatel = sngVal;

                // With an employer-paid part, the primary sick-leave start must equal otData.
                if (this.danniOts.nachaloParvBoln != this.danniOts.otData)
                {
                    MessageBox.Show(form, "Ако първият ден е за сметка на работодателя началото на първичен болничен трябва да съвпада с началото на болничния!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    form.DialogResult = DialogResult.None; this.checkBox1.Focus();
                    return;
                }
            }
            if (enTipPero == TIP_PERO.t23_BREMIR_TYPE)
            {
                // The pregnancy kind comes from the checkbox for statement years before 2009.
                // Otherwise it is cast from the combo index, so no selection gives
                // (VidBremennost)(-1).
                if (this.csSchet != null && this.csSchet.rabMesec.Year < 2009) this.danniOts.vidBrem = (VidBremennost)(this.checkBox1.Checked ? 1 : 0); //v.04012013
                else this.danniOts.vidBrem = (VidBremennost)this.comboBox1.SelectedIndex;
            }

            if (this.csSchet == null) return;

            #region Potvyrdena deklaraciq za nedobitoto
            // The IBAN and BIC checks only warn and do not keep the dialog open, so the values
            // below are saved even after a warning.
            if (eIBAN.Text != "" && !new IBAN(eIBAN.Text).IsIbanCorrect())
            {
                MessageBox.Show(form, "Некоректен IBAN!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (eBIC.Text == "" && eIBAN.Text != "")
            {
                MessageBox.Show(form, "Не сте въвели BIC!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            #region prisvoqva sydyrjanieto ne danniteza promqna
            csSchet.ownerKad[csSchet.otData].noiBic = eBIC.Text;
            csSchet.ownerKad[csSchet.otData].noiIBAN = eIBAN.Text;
            // The declaration is recorded as true only when the box is ticked and both IBAN and
            // BIC are non-empty.
            csSchet.ownerKad[csSchet.otData].noiDekl = ckbDeklNoi.Checked && eIBAN.Text != "" && eBIC.Text != "";
            #endregion prisvoqva sydyrjanieto ne danniteza promqna
            KadarCollection.SetNOI_IBANDB((Int32)csSchet.ownerKad.kadID, csSchet.otData, eIBAN.Text, eBIC.Text, csSchet.ownerKad[csSchet.otData].noiDekl);
            #endregion Potvyrdena deklaraciq za nedobitoto

            // The period is saved right away only when the owner form's text contains
            // "FrmSchetovodna" and the statement's absences contain this item. A failed save
            // closes the dialog with Cancel.
            if (!this.form.Owner.ToString().Contains("FrmSchetovodna")) return;
            if (this.csSchet.otsastviq.SadarjaPero(this) && !this.danniOts.ObnoviDB())
            {
                this.form.DialogResult = DialogResult.Cancel;
            }
        }
        #endregion

        // The same two column captions and numbers as in the ImeGrupa attribute, but without the
        // last ':'-separated part.
        public override string[] poleta
        {
            get
            {
                string[] s = new string[2];
                s[0] = "Дни болничен::3";
                s[1] = "Сума за месеца::5";
                return s;
            }
        }
    }
}
