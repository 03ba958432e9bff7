/*
 * Holds one row of schet_shabloni that belongs to a SchetovodnaShema: debit and credit strings, a
 * percentage, a Pero, and in the shared sum_id column either a Sumator or a negative OsD code.
 * Zaredi fills it, either from a reader row passed in by SchetovodnaShema or from this class's own
 * query by id. DobaviDB, ObnoviDB and IztriiDB write it back. They use the caller's transaction
 * and its connection, or open and close a connection of their own when none is given. DobaviDB and
 * ObnoviDB hand off to each other depending on whether iShabID is positive, so either one works
 * for new or saved rows. Equality follows the id, and ordering follows the template text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPClasses;

namespace Zaplati.Spravki
{
    public class SchShablon : OperaciiDB, IComparable
    {
        /// <summary>
        /// Negative codes stored in sum_id in place of a Sumator code, with 0 meaning neither.
        /// Zaredi casts any negative sum_id to this type, so a stored -2 becomes ОсД_ФРЗ.
        /// </summary>
        public enum OsD
        {
            ОсД_без         = 0,
            ОсД_Аванс       = -1,
            ОсД_ФРЗ         = -2,
            ОсД_Остатък_ФРЗ = -3,
            ОсД_Социални    = -4,
            ОсД_Здравно_осигуряване = -5
        }

        #region private

        /// <summary>
        /// A value of 0 or less means the row is not saved yet. DobaviDB, ObnoviDB and IztriiDB all
        /// branch on this.
        /// </summary>
        private int             iShabID;
        private string          sShablon;
        private string          sSmetkaDebit;
        private string          sSmetkaKredit;
        /// <summary>
        /// Set only when sum_id is non-negative. Zaredi fills either this field or enOsD from that
        /// one column, never both.
        /// </summary>
        private Sumator         csSumator;
        private Pero            csPero;
        /// <summary>
        /// Only the procent setter turns 0 into 100. Zaredi and Kopirai assign this field directly,
        /// so a stored 0 stays 0.
        /// </summary>
        private decimal         fProcent;
        private FilterRodeni    enRodeni;
        private SchetovodnaShema csShema;
        private OsD             enOsD;
        private string          sVOKodove;
        private string          sOpisanie;

        #endregion private

        #region constructors

        // чете се от базата данни
        public SchShablon(int id, SchetovodnaShema shema)
        {
            // enOsD is reset before loading so that a NULL or non-negative sum_id leaves it at
            // ОсД_без. If no row matches, every field except the given id keeps its default.
            // Errors are shown in a message box and swallowed, which leaves the object partly
            // filled.
            csShema = shema;
            iShabID = id;
            enOsD = OsD.ОсД_без;

            SqlConnection cn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            SqlCommand comm  = new SqlCommand();

            comm.Connection = cn;
            comm.CommandText = String.Format("select * from schet_shabloni where shab_id = {0}", iShabID);

            try
            {
                cn.Open();
                SqlDataReader rdr = comm.ExecuteReader();

                // Each row overwrites the same fields, so if several rows come back the last one
                // wins.
                while (rdr.Read())
                {
                    Zaredi(rdr);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SchShablon(shab, shema)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cn.Close();
            }
        }

        // от текущия ред на прочетените от базата данни шаблони
        public SchShablon(SqlDataReader rdr, SchetovodnaShema shema)
        {
            // Reads only the row the reader is positioned on and does not advance it, so the
            // caller must already have called Read. The reader must expose every column that
            // Zaredi reads.
            enOsD   = OsD.ОсД_без;
            csShema = shema;
            
            Zaredi(rdr);
        }
        
        // директно създаваме шаблон
        public SchShablon()
        {
        }
        #endregion constructors

        #region public properties

        public int shabID
        {
            get
            {
                return iShabID;
            }
        }

        public SchetovodnaShema shema
        {
            get
            {
                return csShema;
            }
            set
            {
                csShema = value;
            }
        }
        
        public decimal procent
        {
            get
            {
                return fProcent;
            }
            set
            {
                // Zero is treated as the full amount: setting 0 stores 100, while setting 50
                // stores 50.
                if (value == 0)
                    fProcent = 100;
                else
                    fProcent = value;
            }
        }

        public Pero pero
        {
            get
            {
                return csPero;
            }
            set
            {
                csPero = value;
            }
        }

        public FilterRodeni rodeni
        {
            get
            {
                return enRodeni;
            }
            set
            {
                enRodeni = value;
            }
        }

        public Sumator sumator
        {
            get
            {
                return csSumator;
            }
            set
            {
                csSumator = value;
            }
        }
        
        public string shablon
        {
            get
            {
                return sShablon;
            }
            set
            {
                // An empty string becomes "?", but null passes through unchanged. DobaviDB and
                // ObnoviDB send a null as "".
                if (value == "")
                    sShablon = "?";
                else
                    sShablon = value;
            }
        }

        public string smetkaDebit
        {
            get
            {
                return sSmetkaDebit;
            }
            set
            {
                sSmetkaDebit = value;
            }
        }

        public string smetkaKredit
        {
            get
            {
                return sSmetkaKredit;
            }
            set
            {
                sSmetkaKredit = value;
            }
        }

        public OsD osd
        {
            get
            {
                return enOsD;
            }
            set
            {
                enOsD = value;
            }
        }

        public string voKododove
        {
            get
            {
                return sVOKodove;
            }
            set
            {
                sVOKodove = value;
            }
        }

        public string opisanie
        {
            get
            {
                return sOpisanie;
            }
            set
            {
                sOpisanie = value;
            }
        }

        #endregion public properties

        #region Зареждане на данните от DB
        
        /// <summary>
        /// Maps one reader row onto the fields. A NULL pero_id or sum_id leaves the matching field
        /// untouched rather than clearing it.
        /// </summary>
        private void Zaredi(SqlDataReader rdr)
        {
            iShabID         = (int)rdr["shab_id"];
            sShablon        = rdr["shab_shablon"].ToString();
            sSmetkaDebit    = rdr["shab_ska_debit"].ToString();
            sSmetkaKredit   = rdr["shab_ska_kredit"].ToString();

            if (!rdr.IsDBNull(rdr.GetOrdinal("pero_id")))
                csPero = new Pero((int)rdr["pero_id"]);
            if (!rdr.IsDBNull(rdr.GetOrdinal("sum_id")))
            {
                int val = (int)rdr["sum_id"];
                // The sign of sum_id picks the meaning: -4 becomes ОсД_Социални, while 15 builds a
                // Sumator for code 15 and the global rabMesec.
                if(val < 0)
                    enOsD = (OsD)val;
                else
                    csSumator = new Sumator((int)rdr["sum_id"], true, ZPGlobal.Global.rabMesec);
            }

            // The value round-trips through text in the current culture. A NULL column gives "",
            // and decimal.Parse then throws.
            fProcent        = decimal.Parse(rdr["shab_procent"].ToString());
            // Unboxing through byte requires the column to come back as a byte (tinyint). Any
            // other type throws InvalidCastException.
            enRodeni        = (FilterRodeni)(byte)rdr["shab_rodeni"];
            sOpisanie       = rdr["shab_opisanie"].ToString();
            sVOKodove       = rdr["shab_vo"].ToString();
        }
        
        #endregion

        #region Разбиране на аналитичностите

        /// <summary>
        /// Returns broiNiva + 1 entries: the text before the first space, then each space-separated
        /// part, padded with "". For example, "601 12 5" with broiNiva 3 gives main "601". The loop
        /// stores "12" and moves i1 to 6, the tail "5" fills slot 1, and the result is
        /// ["601","12","5",""].
        /// </summary>
        public List<string> AnalitichnostiDebit(int broiNiva)
        {
            List<string>allSubs = new List<string>();
            string main = "";

            for (int i = 0; i < broiNiva; i++)
                allSubs.Add("");

            int i1 = sSmetkaDebit.IndexOf(' ');
            
            if (i1 < 0)
                main = sSmetkaDebit;
            else
            {
                main = sSmetkaDebit.Remove(i1);

                int j = 0;
                // The loop stops when the next space is at position 0, so a double space ends the
                // splitting early. "601  12" puts " 12" in slot 0. Having more parts than
                // broiNiva, or any space when broiNiva is 0, indexes past the list and throws
                // ArgumentOutOfRangeException.
                while (sSmetkaDebit.Substring(i1 + 1).IndexOf(' ') > 0)
                {
                    int k = sSmetkaDebit.Substring(i1 + 1).IndexOf(' ');

                    allSubs[j++] = sSmetkaDebit.Substring(i1 + 1).Remove(k);

                    i1 += k + 1;
                }
                allSubs[j] = sSmetkaDebit.Substring(i1 + 1);
            }
            
            // The main part is inserted at the front only after the sub-parts are placed, which
            // shifts them to indices 1 through broiNiva.
            allSubs.Insert(0, main);

            return allSubs;
        }

        /// <summary>
        /// Uses the same splitting as AnalitichnostiDebit, applied to the credit string, with the
        /// same length and edge cases.
        /// </summary>
        public List<string> AnalitichnostiKredit(int broiNiva)
        {
            List<string>allSubs = new List<string>();
            string main = "";

            for (int i = 0; i < broiNiva; i++)
                allSubs.Add("");

            int i1 = sSmetkaKredit.IndexOf(' ');
            
            if (i1 < 0)
                main = sSmetkaKredit;
            else
            {
                main = sSmetkaKredit.Remove(i1);

                int j = 0;
                while (sSmetkaKredit.Substring(i1 + 1).IndexOf(' ') > 0)
                {
                    int k = sSmetkaKredit.Substring(i1 + 1).IndexOf(' ');

                    allSubs[j++] = sSmetkaKredit.Substring(i1 + 1).Remove(k);

                    i1 += k + 1;
                }
                allSubs[j] = sSmetkaKredit.Substring(i1 + 1);
            }
            allSubs.Insert(0, main);

            return allSubs;
        }

        #endregion Разбиране на аналитичностите

        #region Копиране

        public SchShablon Kopirai()
        {
            // Makes a shallow copy. iShabID is not copied, so the copy starts unsaved and DobaviDB
            // inserts a new row. csPero and csSumator are shared references, and csShema still
            // points to the source's scheme until the caller reassigns it.
            SchShablon sh = new SchShablon();

            sh.csShema = csShema;
            sh.csPero = csPero;
            sh.csSumator = csSumator;
            sh.enRodeni = enRodeni;
            sh.fProcent = fProcent;
            sh.sShablon = sShablon;
            sh.sSmetkaDebit = sSmetkaDebit;
            sh.sSmetkaKredit = sSmetkaKredit;
            sh.enOsD = enOsD;
            sh.sVOKodove = sVOKodove;
            sh.sOpisanie = sOpisanie;

            return sh;
        }

        #endregion Копиране

        #region IModel implementation

        //записва текущия clas(obekt)
        public bool DobaviDB(SqlTransaction trans)
        {
            // A saved row is routed to ObnoviDB, so calling DobaviDB twice never inserts twice.
            if (iShabID > 0)
                return ObnoviDB(trans);

            SqlCommand comm = new SqlCommand("sp_InsertShemaShablon");

            if (trans == null)
                comm.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            // The command must carry trans whenever it runs on trans.Connection. With no
            // transaction this is null, and the command runs on its own connection.
            comm.Transaction = trans;

            comm.CommandType = CommandType.StoredProcedure;

            comm.Parameters.Add("@id",      SqlDbType.Int).Direction = ParameterDirection.Output;
            // csShema must be set and saved first, because its schID is sent as the owning key.
            comm.Parameters.AddWithValue("@sch_id",   csShema.schID);
            comm.Parameters.AddWithValue("@shablon",  sShablon ?? "");
            comm.Parameters.AddWithValue("@debit",    sSmetkaDebit ?? "");
            comm.Parameters.AddWithValue("@kredit",   sSmetkaKredit ?? "");
            comm.Parameters.AddWithValue("@procent",  fProcent);
            comm.Parameters.AddWithValue("@rodeni",   (byte)enRodeni);
            // A missing payroll item or summing rule is sent as 0 here; sp_InsertShemaShablon
            // stores it as NULL, as ObnoviDB writes it.
            comm.Parameters.AddWithValue("@pero_id",  csPero == null ? 0 : csPero.peroId);
            comm.Parameters.AddWithValue("@vo",       sVOKodove ?? "");
            comm.Parameters.AddWithValue("@opisanie", sOpisanie ?? "");

            // A non-default OsD takes precedence over csSumator: ОсД_Аванс sends -1 whatever
            // Sumator is set. Otherwise the Sumator code is sent, or 0 when there is none.
            if (enOsD != OsD.ОсД_без)
                comm.Parameters.AddWithValue("@sum_id", (int)enOsD);
            else
                comm.Parameters.AddWithValue("@sum_id", csSumator == null ? 0 : csSumator.kod);

            try
            {
                // A connection that came with the transaction is already open and is left as it
                // is.
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
                // Storing the new key makes later DobaviDB calls on this object go to ObnoviDB.
                iShabID = (int)comm.Parameters["@id"].Value;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SchShablon::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection created here is closed, so the caller's transaction stays
                // usable.
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;

        }

        // триене на текущия обект от базата данни
        public bool IztriiDB(SqlTransaction trans)
        {
            // An unsaved row counts as deleted without contacting the database. After a delete,
            // iShabID keeps its old value.
            if (iShabID < 1)
                return true;

            SqlCommand comm = new SqlCommand("delete from schet_shabloni where shab_id = " + iShabID);

            if (trans == null)
                comm.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SchShablon::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // промяна на текущия обект в базата данни
        public bool ObnoviDB(SqlTransaction trans)
        {
            // An unsaved row is routed to DobaviDB. Integer keys are formatted into the SQL text,
            // while the strings and the percentage go as parameters.
            if (iShabID < 1)
                return DobaviDB(trans);

            SqlCommand comm = new SqlCommand();

            if (trans == null)
                comm.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;

            comm.CommandText = string.Format("update schet_shabloni set "  +
                "sch_id = {0}, "        +
                "shab_shablon = @shablon, "    +
                "shab_ska_debit = @debit, "  +
                "shab_ska_kredit = @kredit, " +
                "pero_id = {1}, "       +
                "sum_id = {2}, "        +
                "shab_procent = @procent, "  +
                "shab_rodeni = {3}, "   +
                "shab_vo = @vo, "     +
                "shab_opisanie = @opisanie "+
                "where shab_id = {4}", 
                csShema.schID,
                csPero        == null ? "NULL" : csPero.peroId.ToString(),
                csSumator     == null ? (enOsD == OsD.ОсД_без ? "NULL" : ((int)enOsD).ToString()) : csSumator.kod.ToString(),
                (int)enRodeni,
                iShabID);

            comm.Parameters.AddWithValue("@shablon",  sShablon ?? "");
            comm.Parameters.AddWithValue("@debit",    sSmetkaDebit ?? "");
            comm.Parameters.AddWithValue("@kredit",   sSmetkaKredit ?? "");
            comm.Parameters.AddWithValue("@procent",  fProcent);
            comm.Parameters.AddWithValue("@vo",       sVOKodove ?? "");
            comm.Parameters.AddWithValue("@opisanie", sOpisanie ?? "");

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SchShablon::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }
        public override string ToString()
        {
            return sShablon;
        }
        #endregion IModel implementation

        #region IComparable Members

        public override bool Equals(object obj)
        {
            // Equality uses only the id, so two unsaved templates, both with id 0, compare equal.
            // Objects of other types fall back to reference equality.
            if (obj is SchShablon)
                return iShabID == (obj as SchShablon).iShabID;

            return base.Equals(obj);
        }        
        public override int GetHashCode()
        {
            // The hash is the id, so it changes when DobaviDB assigns a key. A template hashed
            // before it is saved will not be found under the same hash afterwards.
            return iShabID;
        }

        public int CompareTo(object obj)
        {
            // null or a non-SchShablon returns 1, so those sort before this object.
            SchShablon shab = obj as SchShablon;
            if (shab == null)
                return 1;

            // Orders by template text using the culture-aware string comparison. A null shablon on
            // this side throws.
            return shablon.CompareTo(shab.shablon);
        }

        #endregion IComparable Members
    }
}
