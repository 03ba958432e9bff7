/*
 * Holds the variable bases of one working month and reads and writes them as one prom_bazi row
 * keyed by the first day of that month. The month constructor reads the row. Zapis writes it as an
 * update when the month exists and as an insert otherwise, so DobaviDB, ObnoviDB and
 * KopiraiSlMesec all end in the same upsert. The paid and accrued states share one integer of bit
 * flags, and the tax table is built lazily from rabMesec on first use. Database errors are shown
 * in a message box, and writes report them as false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Променливите бази за един работен месец (таблица prom_bazi): минимална заплата, максимален и
    /// минимален осигурителен доход, детски, средномесечни коефициенти и настройките на месеца.
    /// Всеки работен месец има свой ред. Ако месецът няма ред, rabMesec остава 1.1.1753 и сумите са 0.
    /// </summary>
    public class PromBazi
    {
        private DateTime dRabMesec;
        private decimal fMinZap;
        private decimal fMaxOsd;
        private decimal fMinOsd;
        private decimal fDeteDo2;
        private decimal fDete2do3;
        private decimal fDetski;
        private decimal fSrMesKoef5;
        private decimal fSrMesKoef6;
        private decimal fOblekchenieDeca;
        private bool bIzvajdaneKorekcii;
        private bool bDodTip25;
        private bool bRzSlMesec;
        private bool bDodNachisleni;
        /// <summary>
        /// Kept as float and read with Convert.ToSingle, unlike the decimal amounts.
        /// </summary>
        private float fProcentZKPO;
        private int iFlag;                  // 1 - заплатите за месеца са изплатени, 2 - начислени
        /// <summary>
        /// Built on first access to tablicaDOD and reused afterwards.
        /// </summary>
        private TablicaDodCollection clTablicaDod;

        private const string strKoloni = "pb_rab_mesec, pb_min_zap, pb_max_osd, pb_min_osd, pb_dete_do2, pb_dete_2do3, " +
            "pb_detski, pb_srmes_koef5, pb_srmes_koef6, pb_oblekchenie_deca, pb_izv_korekcii, pb_dod_tip25, " +
            "pb_rz_sl_mesec, pb_dod_nachisleni, pb_procent_zkpo, pb_flag";

        /// <summary>
        /// Amounts stay 0 and flags false, with the month at the null date, the same state as a
        /// month that has no row.
        /// </summary>
        public PromBazi()
        {
            dRabMesec = Konstanti.NullDate;
        }

        public PromBazi(DateTime mes)
        {
            dRabMesec = Konstanti.NullDate;
            // Any day of the month finds the row, since rows are stored under day 1: a date on the
            // 20th looks up the 1st of the same month.
            DateTime dMes = new DateTime(mes.Year, mes.Month, 1);

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select " + strKoloni +
                " from prom_bazi where pb_rab_mesec = @mes", conn);
            cmd.Parameters.AddWithValue("@mes", dMes);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // With no matching row every field keeps its default value.
                if (dr.Read())
                {
                    dRabMesec = (DateTime)dr["pb_rab_mesec"];
                    fMinZap = Convert.ToDecimal(dr["pb_min_zap"]);
                    fMaxOsd = Convert.ToDecimal(dr["pb_max_osd"]);
                    fMinOsd = Convert.ToDecimal(dr["pb_min_osd"]);
                    fDeteDo2 = Convert.ToDecimal(dr["pb_dete_do2"]);
                    fDete2do3 = Convert.ToDecimal(dr["pb_dete_2do3"]);
                    fDetski = Convert.ToDecimal(dr["pb_detski"]);
                    fSrMesKoef5 = Convert.ToDecimal(dr["pb_srmes_koef5"]);
                    fSrMesKoef6 = Convert.ToDecimal(dr["pb_srmes_koef6"]);
                    fOblekchenieDeca = Convert.ToDecimal(dr["pb_oblekchenie_deca"]);
                    bIzvajdaneKorekcii = Convert.ToBoolean(dr["pb_izv_korekcii"]);
                    bDodTip25 = Convert.ToBoolean(dr["pb_dod_tip25"]);
                    bRzSlMesec = Convert.ToBoolean(dr["pb_rz_sl_mesec"]);
                    bDodNachisleni = Convert.ToBoolean(dr["pb_dod_nachisleni"]);
                    fProcentZKPO = Convert.ToSingle(dr["pb_procent_zkpo"]);
                    // Only pb_flag may be NULL, and then counts as 0; a NULL in any other column
                    // makes its Convert call throw, which ends in the catch below.
                    iFlag = dr["pb_flag"] == DBNull.Value ? 0 : Convert.ToInt32(dr["pb_flag"]);
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                // A failed read resets the month to NullDate, so rabMesec marks the month as
                // missing even if some fields were already assigned.
                dRabMesec = Konstanti.NullDate;
                MessageBox.Show(ex.Message, "PromBazi(mes)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        #region Свойства
        public DateTime rabMesec
        {
            get { return dRabMesec; }
            set { dRabMesec = value; }
        }
        public decimal minZap
        {
            get { return fMinZap; }
            set { fMinZap = value; }
        }
        public decimal maxOsd
        {
            get { return fMaxOsd; }
            set { fMaxOsd = value; }
        }
        public decimal minOsd
        {
            get { return fMinOsd; }
            set { fMinOsd = value; }
        }
        public decimal deteDo2
        {
            get { return fDeteDo2; }
            set { fDeteDo2 = value; }
        }
        public decimal dete2do3
        {
            get { return fDete2do3; }
            set { fDete2do3 = value; }
        }
        public decimal detski
        {
            get { return fDetski; }
            set { fDetski = value; }
        }
        public decimal srMesKoef5
        {
            get { return fSrMesKoef5; }
            set { fSrMesKoef5 = value; }
        }
        public decimal srMesKoef6
        {
            get { return fSrMesKoef6; }
            set { fSrMesKoef6 = value; }
        }
        public decimal oblekchenieDeca
        {
            get { return fOblekchenieDeca; }
            set { fOblekchenieDeca = value; }
        }
        /// <summary>
        /// true - за минал месец се вадят отделно записаните корекции (flag 0x02 в schetovodna)
        /// </summary>
        public bool izvajdaneKorekcii
        {
            get { return bIzvajdaneKorekcii; }
            set { bIzvajdaneKorekcii = value; }
        }
        public bool dodTip25
        {
            get { return bDodTip25; }
            set { bDodTip25 = value; }
        }
        /// <summary>
        /// true - декемврийските възнаграждения се изплащат през следващия месец
        /// </summary>
        public bool rzSlMesec
        {
            get { return bRzSlMesec; }
            set { bRzSlMesec = value; }
        }
        public bool dodNachisleni
        {
            get { return bDodNachisleni; }
            set { bDodNachisleni = value; }
        }
        public float procentZKPO
        {
            get { return fProcentZKPO; }
            set { fProcentZKPO = value; }
        }
        /// <summary>
        /// Заплатите за месеца са изплатени (ведомост с изплащане)
        /// </summary>
        public bool izplateniZaplati
        {
            get { return (iFlag & 1) != 0; }
            // Only bit 1 changes: with iFlag 3, setting false gives 2; with iFlag 0, setting true
            // gives 1.
            set { iFlag = value ? (iFlag | 1) : (iFlag & ~1); }
        }
        /// <summary>
        /// Заплатите за месеца са начислени (ведомост с начисляване)
        /// </summary>
        public bool nachisleniZaplati
        {
            get { return (iFlag & 2) != 0; }
            // Only bit 2 changes: with iFlag 1, setting true gives 3.
            set { iFlag = value ? (iFlag | 2) : (iFlag & ~2); }
        }
        /// <summary>
        /// Таблицата за данъка върху доходите за месеца
        /// </summary>
        public TablicaDodCollection tablicaDOD
        {
            get
            {
                if (clTablicaDod == null)
                    clTablicaDod = new TablicaDodCollection(new DateTime(dRabMesec.Year, dRabMesec.Month, 1));
                return clTablicaDod;
            }
        }
        #endregion

        /// <summary>
        /// Записва базите за rabMesec: ако месецът вече има запис, го обновява.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            // DobaviDB and ObnoviDB run the same upsert, so either gives the same result for a new
            // or an existing month.
            return Zapis(trans);
        }

        public bool ObnoviDB(SqlTransaction trans)
        {
            return Zapis(trans);
        }

        /// <summary>
        /// Записва същите бази за следващия месец; той започва без изплатени и начислени заплати.
        /// </summary>
        public bool KopiraiSlMesec(SqlTransaction trans)
        {
            // MemberwiseClone copies every field into a new object; only the copy is changed and
            // written, and this object stays as it was.
            PromBazi sl = (PromBazi)this.MemberwiseClone();
            // The day is set to 1 before adding a month, so a December month moves to January of
            // the next year.
            sl.dRabMesec = new DateTime(dRabMesec.Year, dRabMesec.Month, 1).AddMonths(1);
            // The copy starts with both bits cleared, neither paid nor accrued.
            sl.iFlag = 0;
            // Cleared so the copy does not reuse this month's cached tax table and builds its own
            // for the new month.
            sl.clTablicaDod = null;
            return sl.Zapis(trans);
        }

        private bool Zapis(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            // Without a transaction the command gets its own connection and closes it in finally;
            // with one it uses the transaction's connection and leaves it open.
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            // The upsert is keyed on the month: an existing row gets every column overwritten,
            // pb_flag included, otherwise a full row is inserted.
            cmd.CommandText =
                "if exists (select pb_rab_mesec from prom_bazi where pb_rab_mesec = @mes) " +
                "update prom_bazi set pb_min_zap = @min_zap, pb_max_osd = @max_osd, pb_min_osd = @min_osd, " +
                "pb_dete_do2 = @dete_do2, pb_dete_2do3 = @dete_2do3, pb_detski = @detski, pb_srmes_koef5 = @koef5, " +
                "pb_srmes_koef6 = @koef6, pb_oblekchenie_deca = @oblekchenie, pb_izv_korekcii = @izv_korekcii, " +
                "pb_dod_tip25 = @dod_tip25, pb_rz_sl_mesec = @rz_sl_mesec, pb_dod_nachisleni = @dod_nachisleni, " +
                "pb_procent_zkpo = @procent_zkpo, pb_flag = @flag where pb_rab_mesec = @mes " +
                "else insert into prom_bazi (" + strKoloni + ") values (@mes, @min_zap, @max_osd, @min_osd, " +
                "@dete_do2, @dete_2do3, @detski, @koef5, @koef6, @oblekchenie, @izv_korekcii, @dod_tip25, " +
                "@rz_sl_mesec, @dod_nachisleni, @procent_zkpo, @flag)";
            // The day is set to 1, the same key the constructor uses, so a rabMesec on another day
            // still writes the month's row.
            cmd.Parameters.AddWithValue("@mes", new DateTime(dRabMesec.Year, dRabMesec.Month, 1));
            cmd.Parameters.AddWithValue("@min_zap", fMinZap);
            cmd.Parameters.AddWithValue("@max_osd", fMaxOsd);
            cmd.Parameters.AddWithValue("@min_osd", fMinOsd);
            cmd.Parameters.AddWithValue("@dete_do2", fDeteDo2);
            cmd.Parameters.AddWithValue("@dete_2do3", fDete2do3);
            cmd.Parameters.AddWithValue("@detski", fDetski);
            cmd.Parameters.AddWithValue("@koef5", fSrMesKoef5);
            cmd.Parameters.AddWithValue("@koef6", fSrMesKoef6);
            cmd.Parameters.AddWithValue("@oblekchenie", fOblekchenieDeca);
            cmd.Parameters.AddWithValue("@izv_korekcii", bIzvajdaneKorekcii);
            cmd.Parameters.AddWithValue("@dod_tip25", bDodTip25);
            cmd.Parameters.AddWithValue("@rz_sl_mesec", bRzSlMesec);
            cmd.Parameters.AddWithValue("@dod_nachisleni", bDodNachisleni);
            cmd.Parameters.AddWithValue("@procent_zkpo", fProcentZKPO);
            cmd.Parameters.AddWithValue("@flag", iFlag);
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Every save path reports under this caption, DobaviDB and KopiraiSlMesec
                // included.
                MessageBox.Show(ex.Message, "PromBazi::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
    }
}
