/*
 * Holds one row of the grafik table and works with its day marks. Each instance has a month, a
 * name, a description, three counts and a ';'-separated string with one mark per day. Constructors
 * fill it from the database (by id, by name and month, or by kad_id and month), from a calendar
 * string, or from given values; a failed or empty load sets the id to -1. Day-counting members
 * read the mark string by 1-based day, and PromqnaKadriOtrDni copies it into kadri rows. Static
 * helpers list, search and copy rows from one month to the next, and members taking a
 * SqlTransaction run on its connection and leave it open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using Zaplati.ZPGlobal;


/*Grafik
 * type == 0  => rabotni i seiziniski dni
 * type == 1  => 2 smenen rezhim
 * type == 2  => OT, GD, DT
 * */
namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Instances hold plain values only; no connection or reader is kept in a field, so every
    /// database member builds its own command.
    /// </summary>
    public class Grafik : OperaciiDB
    {
        #region [Db] Polета

        /// <summary>
        /// 0 on a new in-memory instance, -1 after a failed or empty load, and the table's id once
        /// read or inserted; DobaviDB and ObnoviDB choose insert or update by whether it is above
        /// 0.
        /// </summary>
        int iGr_id;
        /// <summary>
        /// Several queries compare this to gr_rab_mesec for exact equality, so its day part must
        /// match the stored value; the calendar and kad_id constructors force day 1.
        /// </summary>
        DateTime dRab_mesec;
        string sIme;
        /// <summary>
        /// One entry per day separated by ';', with or without a trailing ';'; the marks read here
        /// are '*', '$', '-' and '='. Day d sits at index d-1 after splitting.
        /// </summary>
        string sGrafik;
        string sOpisanie;
        /// <summary>
        /// These three counts decide VidGrafik; KopiraiSlMesec uses iRab and iPochiva as the
        /// lengths of a repeating cycle when iRs is 0.
        /// </summary>
        int iRs;
        int iRab;
        int iPochiva;
        #endregion region [Db] Polета

        #region Constructors

        /// <summary>
        /// Builds an unsaved record (id 0) for the calendar month of mes with the fixed name, rs 5
        /// and both cycle counts 0, so VidGrafik reports 0. The day string comes from
        /// FrmKalendar.GetCalendar with no transaction, and the other constructors reuse this one
        /// only to get that fallback string.
        /// </summary>
        public Grafik(DateTime mes)
        {
            dRab_mesec = new DateTime(mes.Year, mes.Month, 1);
            sIme = "По подразбиране";
            iRs = 5;
            sOpisanie = "";
            iRab = iPochiva = 0;
            

            sGrafik = FrmKalendar.GetCalendar(null, mes);
        }

        /// <summary>
        /// Copies the values as given, with no database access and no normalising of the date;
        /// iGr_id stays 0 until the caller sets it or DobaviDB inserts.
        /// </summary>
        public Grafik(DateTime Rab_mesec, string Ime, string Grafik,
                    int rs, int rab, int pochiva, string opisanie)
        {
            this.dRab_mesec = Rab_mesec;
            this.sIme = Ime;
            this.sGrafik = Grafik;
            this.iRs = rs;
            this.iRab = rab;
            this.iPochiva = pochiva;
            this.sOpisanie = opisanie;
        }

        /// <summary>
        /// Loads the row whose name and stored month equal the arguments. When no row exists or the
        /// read fails, id is -1, the day string falls back to the calendar for that month, and all
        /// three counts stay 0, so VidGrafik of the fallback is 2.
        /// </summary>
        public Grafik(DateTime Rab_mesec, string Ime)
        {
            this.dRab_mesec = Rab_mesec;
            this.sIme = Ime;
            SqlConnection con = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            // The name is passed as a parameter, with null sent as an empty string; the month is
            // embedded as MM-dd-yyyy text.
            cmd.CommandText = string.Format("select * from grafik where " +
                    "gr_ime = @ime and gr_rab_mesec = '{0}'", dRab_mesec.ToString("MM-dd-yyyy"));
            cmd.Parameters.AddWithValue("@ime", sIme ?? "");
            try
            {
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows)
                {
                    this.iGr_id = -1;
                    // Only the day string is taken from the temporary instance; its rs of 5 is not
                    // copied.
                    this.sGrafik = new Grafik(dRab_mesec).grafik;
                    return;
                }

                // If several rows match, only the first row read is used.
                dr.Read();
                this.iGr_id = dr.GetInt32(dr.GetOrdinal("gr_id"));
                this.sGrafik = dr.GetString(dr.GetOrdinal("gr_grafik"));
                this.iRs = dr.GetInt32(dr.GetOrdinal("gr_rs"));
                this.iRab = dr.GetInt32(dr.GetOrdinal("gr_rab"));
                this.iPochiva = dr.GetInt32(dr.GetOrdinal("gr_pochiva"));
                this.sOpisanie = dr.GetString(dr.GetOrdinal("gr_opisanie"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Grafik", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.iGr_id = -1;
                this.sGrafik = new Grafik(dRab_mesec).grafik;
            }
            finally { con.Close(); }
        }

        /// <summary>
        /// Finds the grafik row referenced by kadri rows of kad_id whose k_data_promqna falls in
        /// mes's calendar month. For a mes in a 29-day February, the range runs from day 1 to day
        /// 29.
        /// </summary>
        public Grafik(int kad_id, DateTime mes)
        {
            // This is normalized to the first of the month. The query itself covers the whole
            // month of mes.
            this.dRab_mesec = new DateTime(mes.Year, mes.Month, 1);
            SqlConnection con = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            // When the subquery yields several gr_id values, the first row the outer query returns
            // is used; no row gives the same -1 fallback as the name constructor.
            cmd.CommandText = string.Format("select * from grafik where gr_id in " +
                    "(select gr_id from kadri where kad_id = {0} and k_data_promqna between '{1}' and '{2}')", kad_id,
                    new DateTime(mes.Year, mes.Month, 1).ToString("MM-dd-yyyy"),
                    new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month)).ToString("MM-dd-yyyy"));
            try
            {
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows)
                {
                    this.iGr_id = -1;
                    this.sGrafik = new Grafik(dRab_mesec).grafik;
                    return;
                }

                dr.Read();
                this.iGr_id = dr.GetInt32(dr.GetOrdinal("gr_id"));
                this.sGrafik = dr.GetString(dr.GetOrdinal("gr_grafik"));
                // Read through the indexer and ToString, so a NULL name becomes an empty string
                // instead of throwing as the GetString calls do.
                this.sIme = dr["gr_ime"].ToString();
                this.iRs = dr.GetInt32(dr.GetOrdinal("gr_rs"));
                this.iRab = dr.GetInt32(dr.GetOrdinal("gr_rab"));
                this.iPochiva = dr.GetInt32(dr.GetOrdinal("gr_pochiva"));
                this.sOpisanie = dr.GetString(dr.GetOrdinal("gr_opisanie"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Grafik", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.iGr_id = -1;
                this.sGrafik = new Grafik(dRab_mesec).grafik;
            }
            finally { con.Close(); }
        }

        /// <summary>
        /// Loads by id on its own connection. With no row, id becomes -1 and every other field
        /// keeps its default, including a null sGrafik; an error also sets id to -1.
        /// </summary>
        public Grafik(int id)
        {
            this.iGr_id = id;
            SqlConnection con = new SqlConnection(Global.strPredprConn);

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            cmd.CommandText = string.Format("select * from grafik where gr_id = {0}", iGr_id);
            try
            {
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows)
                {
                    iGr_id = -1;
                    return;
                }

                dr.Read();

                sIme = dr.GetString(dr.GetOrdinal("gr_ime"));
                sGrafik = dr.GetString(dr.GetOrdinal("gr_grafik"));
                iRs = dr.GetInt32(dr.GetOrdinal("gr_rs"));
                iRab = dr.GetInt32(dr.GetOrdinal("gr_rab"));
                iPochiva = dr.GetInt32(dr.GetOrdinal("gr_pochiva"));
                // Unlike the name and kad_id constructors, the month here comes from the row, not
                // from an argument.
                dRab_mesec = dr.GetDateTime(dr.GetOrdinal("gr_rab_mesec"));
                sOpisanie = dr.GetString(dr.GetOrdinal("gr_opisanie"));
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Grafik", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                iGr_id = -1;
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Does the same load as Grafik(int) but can run inside a caller's transaction: with trans,
        /// its connection and transaction are used, the connection is opened only if not already
        /// open, and it is never closed here.
        /// </summary>
        public Grafik(SqlTransaction trans, int id)
        {
            this.iGr_id = id;
            SqlCommand cmd = new SqlCommand();

            try
            {
                cmd.CommandText = string.Format("select * from grafik where gr_id = {0}", iGr_id);
                if (trans == null)
                    cmd.Connection = new SqlConnection(Global.strPredprConn);
                else
                    cmd.Connection = trans.Connection;
                cmd.Transaction = trans;

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                SqlDataReader dr = cmd.ExecuteReader();

                if (!dr.HasRows)
                {
                    // The reader is closed before returning because, without MARS, the shared
                    // connection cannot run another command while a reader is open on it.
                    dr.Close();
                    iGr_id = -1;
                    return;
                }

                dr.Read();

                sIme = dr.GetString(dr.GetOrdinal("gr_ime"));
                sGrafik = dr.GetString(dr.GetOrdinal("gr_grafik"));
                iRs = dr.GetInt32(dr.GetOrdinal("gr_rs"));
                iRab = dr.GetInt32(dr.GetOrdinal("gr_rab"));
                iPochiva = dr.GetInt32(dr.GetOrdinal("gr_pochiva"));
                dRab_mesec = dr.GetDateTime(dr.GetOrdinal("gr_rab_mesec"));
                sOpisanie = dr.GetString(dr.GetOrdinal("gr_opisanie"));
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Grafik", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // With a transaction, the error reaches the caller as an exception instead of
                // leaving a -1 instance; without one, the instance is only marked with id -1.
                if (trans != null)
                    throw new Exception();

                iGr_id = -1;
            }
            finally
            {
                // Only a connection created here is closed; a transaction's connection stays with
                // the caller.
                if (trans == null)
                    cmd.Connection.Close();
            }
        }
        #endregion region Constructors


        #region properties

        /// <summary>
        /// връща вида на графика
        /// 0  =>  rabotni i seiziniski dni
        /// 1  2 smenen rezhim
        /// 2  OT, GD, DT
        /// </summary>
        public int VidGrafik
        {
            // rs is tested first, so any rs above 0 gives 0 even when rab or pochiva are set. For
            // example, rs 0, rab 2, pochiva 2 gives 1, and all three at 0 gives 2; a single
            // positive cycle count also gives 1.
            get
            {
                if (this.iRs > 0) return 0;
                if (this.iRab == 0 && this.iPochiva == 0) return 2;
                return 1;
            }
        }

        public System.DateTime rab_mesec
        {
            get { return dRab_mesec; }
            set { }
        }

        public int pochiva
        {
            get { return iPochiva; }
            set { iPochiva = value; }
        }
        public int rab
        {
            get { return iRab; }
            set { iRab = value; }
        }
        public int rs
        {
            get { return iRs; }
            set { iRs = value; }
        }
        public string grafik
        {
            get { return sGrafik; }
            set { sGrafik = value; }
        }

        public string[] grafikDniMasiv
        {
            // Drops one trailing ';' before splitting, so no empty last element appears: "*;-;=;"
            // gives three entries, while a plain Split of the same text gives a fourth, empty one.
            get { return sGrafik.EndsWith(";") ? sGrafik.Substring(0, sGrafik.Length - 1).Split(';') : sGrafik.Split(';'); }
        }

        public string ime
        {
            get { return sIme; }
            set { sIme = value; }
        }
        public string opisanie
        {
            get { return sOpisanie; }
            set { sOpisanie = value; }
        }

        /// <summary>
        /// Брой на работните дни
        /// </summary>
        public int rabDni
        {
            // Counts characters over the whole string, not entries, so an entry holding both '*'
            // and '$' counts twice; separators are ignored.
            get
            {
                int rd = 0;
                for (int i = 0; i < sGrafik.Length; i++)
                    if (sGrafik[i] == '*' || sGrafik[i] == '$')
                        rd++;
                return rd;
            }
        }
        public int gr_id { get { return iGr_id; } }
        #endregion

        /// <summary>
        /// Брой на работните дни за зададен период
        /// </summary>
        /// <param name="otDen">от ден</param>
        /// <param name="doDen">до ден</param>
        /// <returns>брой на дните</returns>
        public int RabDniPeriod(int otDen, int doDen)
        {
            // Days are 1-based and both ends inclusive; day i reads entry i-1 and counts it when
            // it contains '*' or '$'. For "*;-;$;" over days 1 to 3 the result is 2. doDen must
            // not exceed the number of entries.
            int rd = 0;
            string[] str = sGrafik.Split(';');
            for (int i = otDen; i <= doDen; i++)
                if (str[i - 1].Contains("*") || str[i - 1].Contains("$"))
                    rd++;
            return rd;
        }

        /// <summary>
        /// Adds to the caller's counters without resetting them, so repeated calls over several
        /// ranges accumulate. calDni grows by doDen-otDen+1, and rabDni by the entries containing
        /// '*' or '$'; days 2 to 4 of "*;-;$;*;" add 3 and 2.
        /// </summary>
        public void RabCalDniPeriod(int otDen, int doDen, ref int rabDni, ref int calDni)
        {
            string[] str = sGrafik.Split(';');
            for (int i = otDen; i <= doDen; i++)
            {
                calDni++;
                if (str[i - 1].Contains("*") || str[i - 1].Contains("$"))
                    rabDni++;
            }
        }

        /// <summary>
        /// Броят на отработените дни 
        /// </summary>
        /// <param name="otDen">от ден</param>
        /// <param name="doDen">до ден</param>
        /// <returns>брой на отработените дни</returns>
        public int OtrDniPeriod(int otDen, int doDen)
        {
            // Walks the same 1-based inclusive range as RabDniPeriod but counts only '$', so over
            // the same range it never exceeds RabDniPeriod.
            int rd = 0;
            string[] str = sGrafik.Split(';');
            for (int i = otDen; i <= doDen; i++)
                if (str[i - 1].Contains("$"))
                    rd++;
            return rd;
        }

        /// <summary>
        /// Counts entries containing '-' over the inclusive 1-based range, reading day i from entry
        /// i-1.
        /// </summary>
        public int NerabDniPeriod(int otDen, int doDen)
        {
            int rd = 0;
            string[] str = sGrafik.Split(';');
            for (int i = otDen; i <= doDen; i++)
                if (str[i - 1].Contains("-"))
                    rd++;
            return rd;
        }

        /// <summary>
        /// Counts entries containing '=' the same way; an entry holding several marks is counted by
        /// each method that looks for one of them.
        /// </summary>
        public int PrazDniPeriod(int otDen, int doDen)
        {
            int rd = 0;
            string[] str = sGrafik.Split(';');
            for (int i = otDen; i <= doDen; i++)
                if (str[i - 1].Contains("="))
                    rd++;
            return rd;
        }
        /// <summary>
        /// Populira spisak s graficite
        /// </summary>
        /// <param name="ctrl">ListBox ili ComboBox</param>
        /// <param name="mes">Mesec za koito se pro vejda</param>
        /// <returns>vryshta mastiv ot grafici</returns>
        public static ArrayList PopalniSpisak(object ctrl, DateTime mes)
        {
            // Fills the list and ctrl in step, so list index k and control item k refer to the
            // same row. Rows named "По подразбиране" are inserted at position 0 of both; all
            // others are appended in the descending name order the query returns.
            ArrayList Spisak = new ArrayList();
            SqlConnection Con = new SqlConnection(Global.strPredprConn);
            SqlCommand Cmd = new SqlCommand("select gr_id, gr_ime from grafik " +
                            "where gr_rab_mesec = '" + mes.ToString("MM-dd-yyyy") + "' order by gr_ime desc", Con);
            try
            {
                Con.Open();
                SqlDataReader Dr = Cmd.ExecuteReader();
                while (Dr.Read())
                    if (Dr.GetString(1) != "По подразбиране")
                    {
                        // Each entry is fully loaded through Grafik(int), which opens a second
                        // connection per row while this reader stays open on Con.
                        Spisak.Add(new Grafik(Dr.GetInt32(0)));

                        // The control is matched by its exact runtime type name, so any other
                        // control, including a derived class with another name, gets no items
                        // while the list is still filled. A null ctrl ends in the catch block with
                        // an empty list.
                        if (ctrl.GetType().Name == "ListBox")
                            ((ListBox)ctrl).Items.Add(Dr.GetString(1));
                        else if (ctrl.GetType().Name == "ComboBox")
                            ((ComboBox)ctrl).Items.Add(Dr.GetString(1));
                    }
                    else
                    {
                        Spisak.Insert(0, new Grafik(Dr.GetInt32(0)));

                        if (ctrl.GetType().Name == "ListBox")
                            ((ListBox)ctrl).Items.Insert(0, Dr.GetString(1));
                        else if (ctrl.GetType().Name == "ComboBox")
                            ((ComboBox)ctrl).Items.Insert(0, Dr.GetString(1));
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Grafik::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // On failure the caller gets an empty list; items already added to the control
                // remain.
                Spisak.Clear();
            }
            finally
            {
                Con.Close();
            }

            return Spisak;
        }
        /// <summary>
        /// Copies every grafik row of mes's month into the next month and returns OldNewGrafik
        /// pairs of old and new id. On error it returns null when there is no transaction, and
        /// throws when there is one.
        /// </summary>
        public static ArrayList KopiraiSlMesec(SqlTransaction trans, DateTime mes)
        {
            mes = new DateTime(mes.Year, mes.Month, 1);

            ArrayList cngIDs = new ArrayList();

            SqlCommand cmd = new SqlCommand();



            List<Grafik> grafici = new List<Grafik>();



            try
            {
                // All rows are read into memory and the reader closed before any insert, because
                // the inserts reuse this command and its connection.
                cmd.CommandText = string.Format("SELECT * FROM grafik WHERE gr_rab_mesec='{0}'", mes.ToString("MM-dd-yyyy"));

                if (trans == null)
                    cmd.Connection = new SqlConnection(Global.strPredprConn);
                else
                    cmd.Connection = trans.Connection;
                cmd.Transaction = trans;

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                    while (dr.Read())
                    {
                        // Values are parsed from their text form; the month read from the row, not
                        // mes, is moved forward by one month.
                        int grID = int.Parse(dr["gr_id"].ToString());

                        DateTime dt = DateTime.Parse(dr["gr_rab_mesec"].ToString());
                        dt = dt.AddMonths(1);


                        string ime = dr["gr_ime"].ToString();
                        string opisanie = dr["gr_opisanie"].ToString();

                        int rs = int.Parse(dr["gr_rs"].ToString());
                        int rab = int.Parse(dr["gr_rab"].ToString());
                        int pochiva = int.Parse(dr["gr_pochiva"].ToString());

                        string grafik = dr["gr_grafik"].ToString();

                        grafici.Add(new Grafik(dt, ime, grafik, rs, rab, pochiva, opisanie));
                        // The old id is kept on the copy so that gr_id can supply it for the
                        // OldNewGrafik pair after the insert.
                        grafici[grafici.Count - 1].iGr_id = grID;
                    }
                dr.Close();

                // One calendar string for the target month is shared by every copied row.
                string calendar = FrmKalendar.GetCalendar(trans, mes.AddMonths(1));

                for (int i = 0; i < grafici.Count; i++)
                {
                    // Only rows with rs 0 and both cycle counts positive keep their cycle. It is
                    // continued from the first '-' to '*' change found in the old days followed by
                    // the new calendar entries.
                    if (grafici[i].iRs == 0 && grafici[i].iRab > 0 && grafici[i].iPochiva > 0)
                    {
                        string[] grafMasiv = grafici[i].sGrafik.EndsWith(";") ? grafici[i].sGrafik.Substring(0, grafici[i].sGrafik.Length - 1).Split(';') : grafici[i].sGrafik.Split(';');
                        string[] calMasiv = calendar.EndsWith(";") ? calendar.Substring(0, calendar.Length - 1).Split(';') : calendar.Split(';');

                        
                        List<string> newGrafik = new List<string>();
                        newGrafik.AddRange(grafMasiv);
                        newGrafik.AddRange(calMasiv);

                        // smqna is the cycle length. Example: with rab 2 and pochiva 2, old days
                        // "-;*;*;-;-" and calendar "*;*;=", the change is at j=1; removing one
                        // entry leaves 7, rewriting gives *,*,-,-,*,*,- and the last 3 become
                        // "*;*;-;".
                        int smqna = grafici[i].iRab + grafici[i].iPochiva;
                        int j = 1;
                        for (; j < newGrafik.Count; j++)
                        {
                            if (newGrafik[j] == "*" && newGrafik[j - 1] == "-")
                                break;
                        }

                        // Everything before the found '*' is removed, so index 0 starts a working
                        // run and j % smqna < rab marks the first rab days of each cycle.
                        newGrafik.RemoveRange(0, j);

                        for (j = 0; j < newGrafik.Count; j++)
                        {
                            newGrafik[j] = j % smqna < grafici[i].iRab ? "*" : "-";
                        }

                        grafici[i].sGrafik = "";

                        // Only the last calMasiv.Length entries are kept, which are the positions
                        // of the new month's days; each is written with a trailing ';'.
                        for (j = newGrafik.Count - calMasiv.Length; j < newGrafik.Count; j++)
                        {
                            grafici[i].sGrafik += newGrafik[j] + ";";
                        }

                    }
                    else
                    {
                        // Any other row, including one with only one positive cycle count, gets
                        // the plain calendar with both counts zeroed. rs is copied unchanged, so
                        // such a single-count row moves from VidGrafik 1 to 2.
                        grafici[i].iRab = grafici[i].iPochiva = 0;
                        grafici[i].sGrafik = calendar;
                    }


                    // Month and counts are embedded as text, while name, day string and
                    // description are parameters, with null sent as an empty string.
                    cmd.CommandText = string.Format("INSERT INTO grafik (gr_rab_mesec, " +
                            "gr_ime, gr_grafik, gr_opisanie, gr_rs, gr_rab, gr_pochiva) " +
                            "VALUES ('{0}', @ime, @grafik, @opisanie, {1}, {2}, {3})",
                            grafici[i].dRab_mesec.ToString("MM-dd-yyyy"),
                                grafici[i].iRs, grafici[i].iRab, grafici[i].iPochiva);
                    // Clearing is needed because the same command object is reused for every row,
                    // and it still carries the previous row's parameters.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@ime", grafici[i].sIme ?? "");
                    cmd.Parameters.AddWithValue("@grafik", grafici[i].sGrafik ?? "");
                    cmd.Parameters.AddWithValue("@opisanie", grafici[i].sOpisanie ?? "");

                    cmd.ExecuteNonQuery();

                    // @@IDENTITY is read on the same connection right after the insert to get the
                    // new row's id.
                    cmd.CommandText = "SELECT @@IDENTITY";

                    int newGrID = int.Parse(cmd.ExecuteScalar().ToString());
                    cngIDs.Add(new OldNewGrafik(grafici[i].gr_id, newGrID));
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                if (trans != null)
                    throw new Exception();

                return null;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            return cngIDs;
        }

        /// <summary>
        /// Vryshta masiv s grafici kato string
        /// </summary>
        /// <param name="stoinost">Stoinost za koqto se trysi</param>
        /// <param name="pole">Kakvo pole da se proverqva</param>
        /// <param name="mes">Mesec za koito se pro vejda</param>
        /// <returns>masiv s grafici</returns>
        public static Grafik[] GrafikPoStrPole(string stoinost, string pole, DateTime mes)
        {
            // The column name is quoted with QuoteIdentifier and the value passed as a parameter,
            // with null sent as an empty string; the month must equal the stored value exactly.
            // Returns null both when nothing matches and on error; otherwise one fully loaded
            // instance per matching id.
            ArrayList Grafici = new ArrayList();
            SqlConnection Con = new SqlConnection(Global.strPredprConn);
            SqlCommand Cmd = new SqlCommand();
            Cmd.Connection = Con;
            Cmd.CommandText = string.Format("select gr_id from grafik where " +
                    "{0} = @stoinost and gr_rab_mesec = '{1}'", new SqlCommandBuilder().QuoteIdentifier(pole), mes.ToString("MM-dd-yyyy"));
            Cmd.Parameters.AddWithValue("@stoinost", stoinost ?? "");
            try
            {
                Con.Open();
                SqlDataReader Dr = Cmd.ExecuteReader();
                if (!Dr.HasRows) return null;

                while (Dr.Read())
                    Grafici.Add(new Grafik(Dr.GetInt32(0)));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GrafikPoStrPole", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
            finally
            {
                Con.Close();
            }

            return (Grafik[])Grafici.ToArray(typeof(Grafik));
        }

        /// <summary>
        /// Vryshta masiv s grafici kato int
        /// </summary>
        /// <param name="stoinost">Stoinost za koqto se trysi</param>
        /// <param name="pole">Kakvo pole da se proverqva</param>
        /// <param name="mes">Mesec za koito se pro vejda</param>
        /// <returns>masiv s grafici</returns>
        public static Grafik[] GrafikPoIntPole(int stoinost, string pole, DateTime mes)
        {
            // Works like GrafikPoStrPole except that the integer value is embedded directly in the
            // text; no match and an error both give null.
            ArrayList Grafici = new ArrayList();
            SqlConnection Con = new SqlConnection(Global.strPredprConn);
            SqlCommand Cmd = new SqlCommand();
            Cmd.Connection = Con;
            Cmd.CommandText = string.Format("select gr_id from grafik " +
                    "where {0} = {1} and gr_rab_mesec = '{2}'", new SqlCommandBuilder().QuoteIdentifier(pole), stoinost, mes.ToString("MM-dd-yyyy"));
            try
            {
                Con.Open();
                SqlDataReader Dr = Cmd.ExecuteReader();
                if (!Dr.HasRows) return null;

                while (Dr.Read())
                    Grafici.Add(new Grafik(Dr.GetInt32(0)));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GrafikPoIntPole", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
            finally
            {
                Con.Close();
            }

            return (Grafik[])Grafici.ToArray(typeof(Grafik));
        }
        /// <summary>
        /// Vryshta ID-to na defaultniq grafik via zadadenia mesec
        /// </summary>
        /// <param name="mes">mesec za koito shte se pro veri</param>
        public static int GetDefGrID(DateTime mes)
        {
            // Returns 0 when no row matches, when the value does not parse, or when the query
            // fails; otherwise it returns the gr_id of the first row with the fixed name anywhere
            // in mes's month.
            int id = 0;
            // Moves back to day 1: day 17 becomes 17 - 17 + 1 = day 1 of the same month.
            if (mes.Day != 1)
                mes = mes.AddDays(-mes.Day + 1);

            SqlConnection con = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("", con);
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();

                // The upper bound adds DaysInMonth - 1 days to day 1, for example 30 days for a
                // 31-day month, which reaches the last day.
                cmd.CommandText = string.Format("SELECT gr_id FROM grafik " +
                            "WHERE gr_ime='По подразбиране' AND " +
                            "(gr_rab_mesec BETWEEN '{0}' AND '{1}')", mes.ToString("MM-dd-yyyy"),
                            mes.AddDays(DateTime.DaysInMonth(mes.Year, mes.Month) - 1).ToString("MM-dd-yyyy"));

                object o = cmd.ExecuteScalar();
                // ExecuteScalar gives null when there is no row; Convert.ToString turns that into
                // an empty string, which fails TryParse and leaves 0.
                if (!int.TryParse(Convert.ToString(o), out id))
                    id = 0;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Grafik::GetDefGrID", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                con.Close();
            }

            return id;
        }

        /// <summary>
        /// Builds through the month constructor, which also calls FrmKalendar.GetCalendar, and then
        /// overwrites every field, so the fetched calendar string is discarded. Strings cannot be
        /// changed in place, so sharing sGrafik with the copy is enough.
        /// </summary>
        public Grafik Clone()
        {
            Grafik cln = new Grafik(this.dRab_mesec);

            cln.dRab_mesec = this.dRab_mesec;
            cln.iGr_id = this.iGr_id;
            cln.iPochiva = this.iPochiva;
            cln.iRab = this.iRab;
            cln.iRs = this.iRs;
            cln.sGrafik = this.sGrafik;
            cln.sIme = this.sIme;
            cln.sOpisanie = this.sOpisanie;

            return cln;
        }


        /// <summary>
        /// Writes this day string's marks into k_otrd of every kadri row linked to this id whose
        /// k_data_promqna lies between dRab_mesec and the end of that month. Returns false without
        /// doing anything when the id is below 1 or no transaction is given; errors are not caught
        /// here.
        /// </summary>
        public bool PromqnaKadriOtrDni(SqlTransaction trans)
        {
            if (iGr_id < 1)
                return false;
            if (trans == null)
                return false;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = "select kad_id, k_data_promqna, k_otrd from kadri " +
                    "where gr_id = " + this.iGr_id + 
                    " and k_data_promqna between '" + this.dRab_mesec.ToString("MM-dd-yyyy") +
                    "' and '" + new DateTime(this.dRab_mesec.Year, this.dRab_mesec.Month, DateTime.DaysInMonth(this.dRab_mesec.Year, this.dRab_mesec.Month)).ToString("MM-dd-yyyy") + "'";

            // Rows are collected first and updated only after the reader closes, because without
            // MARS the transaction's connection cannot run the updates while the reader is open.
            List<string> ListUpdate = new List<string>();
            List<int> ListKadId = new List<int>();
            List<DateTime> ListData = new List<DateTime>();

            string[] newGrafikMasiv = this.grafikDniMasiv;
            int kad_id = -1;
            DateTime k_data_promqna = new DateTime();
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                kad_id = (int)dr[0];
                k_data_promqna = (DateTime)dr[1];
                // Empty entries are dropped, so a trailing ';' does not create an extra day.
                string[] otrDni = dr[2].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                // Entry i takes day i+1 of this record: each '*', '-', '=' or '$' in it becomes
                // the new mark and other characters stay, so "$x" with new day "-" becomes "-x".
                // The stored row must not have more entries than this record has days.
                for (int i = 0; i < otrDni.Length; i++)
                    otrDni[i] = otrDni[i].Replace("*", newGrafikMasiv[i].ToString()).Replace("-", newGrafikMasiv[i].ToString()).Replace("=", newGrafikMasiv[i].ToString()).Replace("$", newGrafikMasiv[i].ToString());

                // MasivKamString rebuilds the ';'-terminated text from the updated entries.
                ListUpdate.Add(MasivKamString(otrDni));
                ListKadId.Add(kad_id);
                ListData.Add(k_data_promqna);
            }
            dr.Close();

            for (int i = 0; i < ListUpdate.Count; i++)
            {
                cmd.CommandText = "update kadri set k_otrd = @otrd where kad_id = " +
                        ListKadId[i] + " and k_data_promqna = '" + ListData[i].ToString("MM-dd-yyyy") + "'";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@otrd", ListUpdate[i]);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Joins the elements with a ';' after each one and drops a last element that is empty:
        /// {"*","-",""} gives "*;-;". The array needs at least one element, since its last one is
        /// inspected first.
        /// </summary>
        public static string MasivKamString(string[] str)
        {
            string ret = "";
            int len = str[str.Length - 1] == "" ? str.Length - 1 : str.Length;
            for (int i = 0; i < len; i++)
            {
                ret += str[i] + ";";
            }
            return ret;
        }

        #region Neobhodimi fynkcii

        /// <summary>
        /// Inserts through sp_InsertGrafik and stores the id from its output parameter; a record
        /// whose id is above 0 is updated instead. DobaviDB hands off when id &gt; 0 and ObnoviDB
        /// when id &lt; 1, and both can never hold at once, so the hand-off cannot loop.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            if (iGr_id > 0)
                return ObnoviDB(trans);


            SqlCommand cmd = new SqlCommand("sp_InsertGrafik");
            if (trans == null)
                cmd.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@gr_id", SqlDbType.Int).Direction = ParameterDirection.Output;

            // Unlike in the update, a null name or description is passed as it is, not replaced
            // with an empty string.
            cmd.Parameters.AddWithValue("@ime", this.sIme);
            cmd.Parameters.AddWithValue("@opisanie", this.sOpisanie);
            cmd.Parameters.AddWithValue("@rab_mesec", this.dRab_mesec);
            cmd.Parameters.AddWithValue("@rs", this.iRs);
            cmd.Parameters.AddWithValue("@rab", this.iRab);
            cmd.Parameters.AddWithValue("@pochiva", this.iPochiva);
            cmd.Parameters.AddWithValue("@grafik", this.sGrafik);
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();

                cmd.ExecuteNonQuery();
                // Read after ExecuteNonQuery, once the procedure has filled the output parameter.
                this.iGr_id = (int)cmd.Parameters["@gr_id"].Value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Grafik::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Errors are shown and reported as false with id -1 even inside a transaction,
                // whereas ObnoviDB throws in that case.
                this.iGr_id = -1;
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
        /// <summary>
        /// Deletes by the current id. Returns false when no row was affected or on an error, which
        /// is never rethrown; the instance keeps its id either way.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand("delete from grafik where gr_id = " + this.iGr_id.ToString());
            if (trans == null)
                cmd.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                if (cmd.ExecuteNonQuery() < 1) return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Grafik::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
        /// <summary>
        /// Rewrites every column of the row with this id and returns false when no row matched.
        /// Counts, month and id are embedded as text, and the three strings are parameters with
        /// null sent as empty.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            if (iGr_id < 1)
                return DobaviDB(trans);

            SqlCommand cmd = new SqlCommand();

            if (trans == null)
                cmd.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = string.Format("update grafik set gr_ime = @ime, gr_opisanie = @opisanie, " +
                    "gr_grafik = @grafik, gr_rs = {0}, gr_rab = {1}, gr_pochiva = {2}, " +
                    "gr_rab_mesec = '{3}' where gr_id = {4}",
                    iRs, iRab, iPochiva, dRab_mesec.ToString("MM-dd-yyyy"), iGr_id);
            cmd.Parameters.AddWithValue("@ime", sIme ?? "");
            cmd.Parameters.AddWithValue("@opisanie", sOpisanie ?? "");
            cmd.Parameters.AddWithValue("@grafik", sGrafik ?? "");

                try
                {
                    if (cmd.Connection.State == ConnectionState.Closed)
                        cmd.Connection.Open();

                    if (cmd.ExecuteNonQuery() < 1) return false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Grafik::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // With a transaction, the failure reaches the caller as an exception instead
                    // of a false result.
                    if (trans != null)
                        throw new Exception();
                    return false;
                }
                finally
                {
                    if (trans == null)
                        cmd.Connection.Close();
                }
                return true;
        }


        #endregion region Neobhodimi fynkcii

    }
}
