/*
 * Keeps one absence record in memory: three dates, an employer percentage, a VidBremennost value,
 * day counts, amounts and a DnevnikZapis, with plain properties over each field. ObnoviDB is the
 * only method that touches the database. It writes the dates, the enum and the percentage to the
 * schet_pera row whose id is iOtsID. After that update succeeds it may also ask the DnevnikZapis
 * to update itself, depending on the dates' years. Both constructors set the per-year flag,
 * allocate the three-slot day array and create a fresh DnevnikZapis, so none of these is null
 * after construction.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    [Serializable()]
    public class DanniOtsastvie
    {
        private long iOtsID;
        private DnevnikZapis csDnZapis;
        private float fProcentRab;
        private DateTime dNParvBoln;
        private DateTime dDoData;
        private DateTime dOtData;
        private VidBremennost enVidBrem;
        private int iDniMes;                        // obsto дни za месеца
        private int iDniSchet;                    // diferenciaten broi дни за изпълнението
        private decimal fBazaBoln;                // osnova за изчисляване на болничен
        private decimal fSuma;                        // формулата
        private bool bIndexirane;                // дали се индексират болничните листове

        private bool bDniMinGodini;
        private int iMinGodina;
        /// <summary>
        /// Three slots of days, one per previous year; dniMG exposes this same array, so callers
        /// fill it in place rather than replacing it.
        /// </summary>
        protected int[] iDniMG;
        
        private decimal fSuma222;
        /// <summary>
        /// Starts true for every new instance; only its property reads or changes it here.
        /// </summary>
        private bool bSmqtaneSuma = true;

        public decimal suma222
        {
            get { return fSuma222; }
            set { fSuma222 = value; }
        }

        /// <summary>
        /// Takes the first-date, start and end dates; everything else is initialised as in the
        /// parameterless constructor.
        /// </summary>
        public DanniOtsastvie(DateTime parv, DateTime nach, DateTime krai)
        {
            dNParvBoln = parv;
            dOtData = nach;
            dDoData = krai;

            bDniMinGodini = true;
            iDniMG = new int[3];
            dnevnikZapis = new DnevnikZapis();
        }

        /// <summary>
        /// Dates stay at DateTime's default value until set through the properties.
        /// </summary>
        public DanniOtsastvie()
        {
            bDniMinGodini = true;
            iDniMG = new int[3];
            dnevnikZapis = new DnevnikZapis();
        }

        public long otsID
        {
            get { return iOtsID; }
            set { iOtsID = value; }
        }

        public DnevnikZapis dnevnikZapis
        {
            get{ return csDnZapis; }
            set{ csDnZapis = value;}
        }

        public float procentRabotodatel
        {
            get{ return fProcentRab; }
            set{ fProcentRab = value;}
        }

        public DateTime nachaloParvBoln
        {
            get { return dNParvBoln; }
            set { dNParvBoln = value; }
        }

        public DateTime otData
        {
            get { return dOtData; }
            set { dOtData = value; }
        }

        public DateTime doData
        {
            get { return dDoData; }
            set { dDoData = value; }
        }

        public VidBremennost vidBrem
        {
            get { return enVidBrem; }
            set { enVidBrem = value; }
        }

        public int dniMes
        {
            get { return iDniMes; }
            set { iDniMes = value; }
        }

        public int dniSchet
        {
            get { return iDniSchet; }
            set { iDniSchet = value; }
        }

        public bool indexirane
        {
            get { return bIndexirane; }
            set { bIndexirane = value; }
        }

        public bool izpolzvaDniMG
        {
            get { return bDniMinGodini; }
            set { bDniMinGodini = value; }
        }

        public int minGodina
        {
            get { return iMinGodina; }
            set { iMinGodina = value; }
        }

        public int[] dniMG
        {
            get { return iDniMG; }
        }

        public decimal bazaBoln
        {
            get { return fBazaBoln; }
            set { fBazaBoln = value; }
        }

        public decimal suma
        {
            get { return fSuma; }
            set { fSuma = value; }
        }

        public bool smqtaneSuma222
        {
            get { return bSmqtaneSuma; }
            set { bSmqtaneSuma = value; }
        }

        public override bool Equals(object obj)
        {
            // Identity is the database id alone, so two records with different dates but the same
            // iOtsID are equal; obj has to be a DanniOtsastvie for the cast to succeed.
            return this.iOtsID == ((DanniOtsastvie)obj).iOtsID;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public bool ObnoviDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // Dates go out as month-day-year text (5 March 2008 becomes '03-05-2008'), the enum as
            // its integer value, and the float through the invariant culture so the decimal
            // separator is '.' whatever the UI culture is.
            cmd.CommandText = string.Format("update schet_pera set date1 = '{0}', date2 = '{1}', date3 = '{2}', int1 = {3}, double1 = {4} where id = {5}",
                dNParvBoln.ToString("MM-dd-yyyy"), dOtData.ToString("MM-dd-yyyy"), dDoData.ToString("MM-dd-yyyy"), (int)enVidBrem, fProcentRab.ToString(System.Globalization.CultureInfo.InvariantCulture), iOtsID);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // On any error the message is shown and false returned, so the journal update
                // below is skipped; the finally block still closes the connection.
                MessageBox.Show(ex.Message, "DanniOtsastvie::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
            // && binds tighter than ||, so the journal is updated when the first date is set and
            // its year is 2007 or later, or when it equals Konstanti.NullDate and the start date's
            // year is 2007 or later; for example NullDate with a start of 10 Jan 2008 triggers the
            // update.
            if (dNParvBoln != Konstanti.NullDate && dNParvBoln.Year >= 2007 ||
                dNParvBoln == Konstanti.NullDate && dOtData.Year >= 2007)
                    dnevnikZapis.ObnoviDB(null);
            return true;
        }
    }
}
