/*
 * Holds one employee record from the kadri table as it stood on a given date: a number, a name, an
 * EGN, a flag and a birth date, all read-only once built. The loading constructors take the newest
 * row whose k_data_promqna is not later than the requested date and fill the fields from it. They
 * take the birth date from k_dr_chujd or work it out from the EGN. On any failure they show a
 * message box and leave kadID at -1. Equality and hashing follow kadID alone, while the < and >
 * operators order records by kadSlNo.
 */
using System;
using System.Data.SqlClient;

using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Globalization;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class KadarPoRed
    {
        /// <summary>
        /// Set to -1 by the constructors that take no kad_id and after a failed load, so a kadID of
        /// -1 marks an object that holds no loaded record.
        /// </summary>
        int iKadID;
        string sKadSlNo;
        DateTime dDataPromqna;
        string sIme;
        string sEGN;
        byte iFlLnch;
        DateTime dDataRajdane;

        public int kadID
        {
            get
            {
                return iKadID;
            }
        }

        public string kadSlNo
        {
            get
            {
                return sKadSlNo;
            }
        }

        public DateTime dataPromqna
        {
            get
            {
                return dDataPromqna;
            }
        }

        public string ime
        {
            get
            {
                return sIme;
            }
        }

        public string EGN
        {
            get
            {
                return sEGN;
            }
        }

        public byte flagLnch
        {
            get
            {
                return iFlLnch;
            }
        }

        public DateTime dataRajdane
        {
            get
            {
                return dDataRajdane;
            }
        }

        public KadarPoRed()
        {
            iKadID = -1;
            sKadSlNo = "";
            // sIme and sEGN stay null here, and dDataRajdane keeps the default DateTime rather
            // than NullDate.
            dDataPromqna = Konstanti.NullDate;
        }

        public KadarPoRed(string aKadSlNo, string aIme, string aEGN, byte lnch, DateTime rajdane)
        {
            iKadID = -1;
            sKadSlNo = aKadSlNo;
            sIme = aIme;
            sEGN = aEGN;
            iFlLnch = lnch;
            dDataRajdane = rajdane;
            // No kad_id or table date is given, so kadID is -1 and dataPromqna is NullDate while
            // the other fields come from the arguments.
            dDataPromqna = Konstanti.NullDate;
        }

        public KadarPoRed(int aKadID, string aKadSlNo, DateTime aDataPromqna, string aIme, string aEGN, byte lnch, DateTime rajdane)
        {
            iKadID = aKadID;
            sKadSlNo = aKadSlNo;
            dDataPromqna = aDataPromqna;
            sIme = aIme;
            sEGN = aEGN;
            iFlLnch = lnch;
            dDataRajdane = rajdane;
        }

        public KadarPoRed(int kad_id, DateTime data_promqna)
        {
            iKadID = kad_id;

            SqlConnection sqlConnPred = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = sqlConnPred;

            // The date filter combined with the descending order makes the first row the newest
            // version dated on or before @data. For example, with versions from an earlier and a
            // later day, a request for a day between them reads the earlier one.
            sqlComm.CommandText = "select k_slno, k_ime, k_data_promqna, k_egn, k_lnch, k_dr_chujd from kadri where k_data_promqna <= @data and kad_id = @kad_id order by k_data_promqna desc";
            // Only the date part is sent, so the parameter is midnight of the requested day.
            sqlComm.Parameters.AddWithValue("@data", data_promqna.Date);
            sqlComm.Parameters.AddWithValue("@kad_id", iKadID);
            try
            {
                sqlConnPred.Open();
                SqlDataReader sqlDtRd = sqlComm.ExecuteReader();
                // No row means the employee has no version on or before that date; the thrown
                // exception lands in the catch below, which shows its text and resets the object.
                if (!sqlDtRd.Read())
                    throw new Exception("Не е намерен запис към " + data_promqna.ToString("dd-MM-yyyy г.") + "!");

                // Columns are read by position, in the order of the SELECT list.
                sKadSlNo = sqlDtRd[0].ToString();
                sIme = sqlDtRd[1].ToString();
                dDataPromqna = (DateTime)sqlDtRd[2];
                sEGN = sqlDtRd[3].ToString();
                // A nonzero k_lnch takes the birth date from k_dr_chujd. A zero value derives it
                // from the first six EGN digits as yyMMdd (a month above 40 means year 20yy and
                // month minus 40), e.g. "850312..." gives 1985-03-12 under
                // the current culture's two-digit year rule. A string that does not parse gives
                // NullDate.
                iFlLnch = (byte)sqlDtRd["k_lnch"];
                DateTime dr_chujd;
                if (iFlLnch != 0)
                    dr_chujd = (DateTime)sqlDtRd["k_dr_chujd"];
                else
                {
                    string s = sqlDtRd["k_egn"].ToString();
                    // Only the first six characters of the EGN take part in the date.
                    if (s.Length > 6)
                        s = s.Remove(6);
 
                    int mm;
                    // The length check keeps Substring(2, 2) in range, and strings shorter than
                    // six characters go on to fail the parse below.
                    if (s.Length == 6 && int.TryParse(s.Substring(2, 2), out mm) && mm > 40)
                        s = "20" + s.Remove(2) + (mm - 40).ToString("00") + s.Substring(4);
                    // The format follows the length: the string has eight characters only after
                    // the rewrite above, and otherwise it is read as yyMMdd. The null provider
                    // means the current culture.
                    if ( !DateTime.TryParseExact(s, s.Length == 8 ? "yyyyMMdd" : "yyMMdd", null, System.Globalization.DateTimeStyles.None, out dr_chujd) )
                        dr_chujd = Konstanti.NullDate;
                }
                dDataRajdane = dr_chujd;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "KadarPoRed(kad_id, data_promqna)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only kadID, kadSlNo and dataPromqna are reset; fields read before the failure
                // keep the values they were given.
                iKadID = -1;
                sKadSlNo = "";
                dDataPromqna = Konstanti.NullDate;
            }
            finally
            {
                // Runs in finally, so the connection is closed whether the load succeeded or
                // threw.
                sqlConnPred.Close();
            }
        }

        /// <summary>
        /// Performs the same load as the constructor above, but against the database named by
        /// strConn instead of Global.strPredprConn.
        /// </summary>
        public KadarPoRed(int kad_id, DateTime data_promqna, string strConn)
        {
            iKadID = kad_id;

            SqlConnection sqlConnPred = new SqlConnection(strConn);
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = sqlConnPred;

            sqlComm.CommandText = "select k_slno, k_ime, k_data_promqna, k_egn, k_lnch, k_dr_chujd from kadri where k_data_promqna <= @data and kad_id = @kad_id order by k_data_promqna desc";
            sqlComm.Parameters.AddWithValue("@data", data_promqna.Date);
            sqlComm.Parameters.AddWithValue("@kad_id", iKadID);
            try
            {
                sqlConnPred.Open();
                SqlDataReader sqlDtRd = sqlComm.ExecuteReader();
                if (!sqlDtRd.Read())
                    throw new Exception("Не е намерен запис към " + data_promqna.ToString("dd-MM-yyyy г.") + "!");

                sKadSlNo = sqlDtRd[0].ToString();
                sIme = sqlDtRd[1].ToString();
                dDataPromqna = (DateTime)sqlDtRd[2];
                sEGN = sqlDtRd[3].ToString();
                iFlLnch = (byte)sqlDtRd["k_lnch"];
                DateTime dr_chujd;
                // The birth date comes from k_dr_chujd or from the EGN, by the same rule as in the
                // constructor above.
                if (iFlLnch != 0)
                    dr_chujd = (DateTime)sqlDtRd["k_dr_chujd"];
                else
                {
                    string s = sqlDtRd["k_egn"].ToString();
                    if (s.Length > 6)
                        s = s.Remove(6);

                    int mm;
                    if (s.Length == 6 && int.TryParse(s.Substring(2, 2), out mm) && mm > 40)
                        s = "20" + s.Remove(2) + (mm - 40).ToString("00") + s.Substring(4);
                    if (!DateTime.TryParseExact(s, s.Length == 8 ? "yyyyMMdd" : "yyMMdd", null, System.Globalization.DateTimeStyles.None, out dr_chujd))
                        dr_chujd = Konstanti.NullDate;
                }
                dDataRajdane = dr_chujd;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "KadarPoRed(kad_id, data_promqna, strConn)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iKadID = -1;
                sKadSlNo = "";
                dDataPromqna = Konstanti.NullDate;
            }
            finally
            {
                sqlConnPred.Close();
            }
        }

        /// <summary>
        /// Only kadID is compared, so two versions of one employee from different dates are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            KadarPoRed kpr = (KadarPoRed)obj;
            if (iKadID == kpr.iKadID)
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            // The hash follows kad_id, so records that are Equal hash alike.
            return iKadID.GetHashCode();
        }

        public static bool operator ==(KadarPoRed a, KadarPoRed b)
        {
            // Two nulls are equal and a single null is unequal to anything, so neither operand is
            // dereferenced when it is null.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return ReferenceEquals(a, b);
            if (a.iKadID == b.iKadID)
                return true;
            else
                return false;
        }

        public static bool operator !=(KadarPoRed a, KadarPoRed b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return !ReferenceEquals(a, b);
            if (a.iKadID == b.iKadID)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Orders by kadSlNo through string.CompareTo, a culture-sensitive text comparison, so "10"
        /// sorts before "9"; kadID plays no part in it.
        /// </summary>
        public static bool operator <(KadarPoRed a, KadarPoRed b)
        {
            if (a.sKadSlNo.CompareTo(b.sKadSlNo) < 0)
                return true;
            else
                return false;
        }

        public static bool operator >(KadarPoRed a, KadarPoRed b)
        {
            if (a.sKadSlNo.CompareTo(b.sKadSlNo) > 0)
                return true;
            else
                return false;
        }
    }
}
