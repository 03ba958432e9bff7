/*
 * Builds a list of KadarPoRed items from rows of the kadri table for one month, each constructor
 * choosing the rows another way: all rows, a k_slno prefix pattern, a list of kad_id values, a
 * list of k_slno or k_egn values, or a prefix with longer sub-prefixes left out. Every query
 * bounds k_data_promqna by the first and last day of the given month. Each row also gets a second
 * date, taken from k_dr_chujd when k_lnch is nonzero and otherwise read from the leading digits of
 * k_egn. When a row matches an item already held, the one with the later k_data_promqna stays,
 * decided through the htKad map or through IndexOf(int) and Dobavi, which find items by KadarPoRed
 * equality. Errors inside the query and reading loop are shown in a message box, and the
 * constructor returns with what it loaded.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Items sit in the untyped InnerList of CollectionBase and the indexer casts them back, so
    /// only KadarPoRed values may be stored.
    /// </summary>
    public class KadriPoRedCollection: System.Collections.CollectionBase
	{
        /// <summary>
        /// Loads every kadri row of the month of aRabMesec with no k_slno or vo_id filter; only the
        /// year and month of aRabMesec are used.
        /// </summary>
        public KadriPoRedCollection(DateTime aRabMesec) // vsichki
        {
            string sql = "";
            // Keeps, per id, the k_data_promqna of the item now in the list, so later rows for
            // that id can be skipped or made to replace it.
            Hashtable htKad = new Hashtable(); // <int kad_id, DateTime dat_promqna>
            SqlConnection myConn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            try
            {
                SqlCommand myComm = new SqlCommand("", myConn);
                myComm.CommandText =   "SELECT kadri.kad_id, kadri.k_slno, kadri.k_data_promqna, kadri.k_ime, " +
                        "kadri.k_egn, kadri.k_lnch, kadri.k_dr_chujd " +
                        "FROM kadri WHERE (k_data_promqna BETWEEN '{0}' AND '{1}') " +
                        "order by k_slno, kadri.k_data_promqna DESC";
                // Fills the two placeholders with the first and last day of the month as
                // MM-dd-yyyy text; a February outside a leap year gives day 01 and day 28. Hyphens
                // in a custom format are literal, so the culture's date separator does not change
                // this text.
                myComm.CommandText = String.Format(   myComm.CommandText,
                                           new DateTime(aRabMesec.Year, aRabMesec.Month, 1).ToString("MM-dd-yyyy"),
                                           new DateTime(aRabMesec.Year, aRabMesec.Month, DateTime.DaysInMonth(aRabMesec.Year, aRabMesec.Month)).ToString("MM-dd-yyyy")
                                            );

                if (myConn.State != ConnectionState.Open)
                {
                    myConn.Open();
                }
                // Allows 150 seconds, against 90 in the pattern constructors and the 30-second
                // SqlCommand default where no timeout is set.
                myComm.CommandTimeout = 150;
                SqlDataReader myReader = myComm.ExecuteReader();
                while (myReader.Read())
                {
                    // kad_id is read through its text form; a NULL gives an empty string,
                    // int.Parse throws, and the load ends in the catch block.
                    int iKadID = int.Parse(myReader["kad_id"].ToString());
                    DateTime datTmp = (DateTime)myReader["k_data_promqna"];
                    // Rows for one id can carry different k_slno values and so arrive out of date
                    // order; this date comparison, not the ORDER BY, decides which row stays. An
                    // equal or earlier date is skipped, and a later one replaces the held item.
                    if (htKad.ContainsKey(iKadID))
                    {
                        if ((DateTime)htKad[iKadID] >= datTmp)
                        {
                            continue;
                        }
                        // Drops the older item for this id, found by id through IndexOf, before
                        // the newer row is added below.
                        RemoveAt(IndexOf(iKadID));
                    }
                    DateTime datChujd;
                    // A nonzero k_lnch takes the stored k_dr_chujd; that cast throws on a NULL
                    // column and ends the load in the catch block.
                    if (int.Parse(myReader["k_lnch"].ToString()) != 0)
                    {
                        datChujd = (DateTime)myReader["k_dr_chujd"];
                    }
                    else
                    {
                        // Otherwise the date is read from at most the first six characters of
                        // k_egn.
                        string str_egn = myReader["k_egn"].ToString();
                        if (str_egn.Length > 6)
                        {
                            str_egn = str_egn.Remove(6);
                        }
                        int mm;
                        // When the middle pair is above 40, 40 is taken off it and 20 is put in
                        // front, so six digits ab4cde become the eight digits 20ab0cde, parsed
                        // below as yyyyMMdd; pairs of 40 or less leave six digits for yyMMdd.
                        if (str_egn.Length == 6 && int.TryParse(str_egn.Substring(2, 2), out mm) && mm > 40)
                            str_egn = "20" + str_egn.Remove(2) + (mm - 40).ToString("00") + str_egn.Substring(4);
                        // Six digits parse as yyMMdd, with the century chosen by the current
                        // culture's calendar. A shorter, empty or non-numeric value, or an
                        // impossible month or day, fails and NullDate is used.
                        if (!DateTime.TryParseExact(str_egn, str_egn.Length == 8 ? "yyyyMMdd" : "yyMMdd", null, DateTimeStyles.None, out datChujd))
                        {
                            datChujd = ZPGlobal.Konstanti.NullDate;
                        }
                    }
                    // (byte) unboxes k_lnch, so the column must come back as a byte value (SQL
                    // tinyint) or the cast throws.
                    KadarPoRed kp = new KadarPoRed( iKadID,
                        myReader["k_slno"].ToString(),
                        datTmp,
                        myReader["k_ime"].ToString(),
                        myReader["k_egn"].ToString(),
                        (byte)myReader["k_lnch"],
                        datChujd);
                    // Dobavi repeats the check through KadarPoRed equality; after the RemoveAt
                    // above it normally just appends.
                    Dobavi(kp);
                    // Records the date of the item now held for this id, for the comparison on
                    // later rows.
                    htKad[iKadID] = new DateTime(datTmp.Ticks);
                }
                myReader.Close();
            }
            catch (Exception excp)
            {
                // Shows the error and returns normally, leaving the collection with the rows added
                // before the failure.
                MessageBox.Show(excp.Message + "\r\n" + sql,
                    "KadriPoRedCollection.KadriPoRedCollection(string shablon, DateTime aRabMesec)", MessageBoxButtons.OK);
            }
            finally
            {
                // Runs after success and failure alike, so the connection closes even when reading
                // stops on an exception.
                myConn.Close();
            }
        }
        //po shablon
        public KadriPoRedCollection(string Shablon, DateTime aRabMesec, bool bVkliuchiUvo, int sortiranePo)
        {
            // Selects rows with nonzero vo_id whose k_slno starts with Shablon. With bVkliuchiUvo
            // true every such row of the month is taken; with false only those joined to a
            // kad_naz_uvo period that overlaps the month are taken. htKad plays the same
            // keep-the-latest role as in the first constructor.
            Hashtable htKad = new Hashtable(); // <int kad_id, DateTime dat_promqna>
            SqlConnection myConn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            string sql = "";
            // ? becomes the LIKE single-character wildcard _ and % is added at the parameter, so
            // pattern 01? becomes 01_% and matches any k_slno of three or more characters that
            // starts with 01. A null Shablon throws here, before the try, and reaches the caller.
            string shabl = Shablon.Replace('?', '_');
            try
            {
                SqlCommand myComm = new SqlCommand("", myConn);
                if (bVkliuchiUvo)
                {
                    myComm.CommandText = String.Format(
                        "SELECT kadri.kad_id, kadri.k_slno, kadri.k_data_promqna, kadri.k_ime, " +
                        "kadri.k_egn, kadri.k_lnch, kadri.k_dr_chujd " +
                        "FROM kadri WHERE (k_data_promqna BETWEEN '{0}' AND '{1}') " +
                        "AND k_slno LIKE @shabl and vo_id<>0",
                        new DateTime(aRabMesec.Year, aRabMesec.Month, 1).ToString("MM-dd-yyyy"),
                        new DateTime(aRabMesec.Year, aRabMesec.Month, DateTime.DaysInMonth(aRabMesec.Year, aRabMesec.Month)).ToString("MM-dd-yyyy"));
                }
                else
                {
                    // The four OR tests together accept any kad_naz_uvo period that overlaps the
                    // month: the month start inside the period, the month end inside it, or the
                    // period starting or ending inside the month. DISTINCT removes repeats when
                    // several periods match one row. k_proekt is selected because with DISTINCT,
                    // SQL Server allows ORDER BY only on selected columns, and case 3 sorts by it.
                    myComm.CommandText = String.Format(
                        "SELECT DISTINCT kadri.kad_id, kadri.k_slno, kadri.k_data_promqna, kadri.k_ime, " +
                        "kadri.k_egn, kadri.k_lnch, kadri.k_dr_chujd, kadri.k_proekt " +
                        "FROM kadri INNER JOIN kad_naz_uvo ON kadri.kad_id=kad_naz_uvo.kad_id " +
                        "WHERE (kadri.k_data_promqna BETWEEN '{0}' AND '{1}') " +
                        "AND (k_slno LIKE @shabl) and vo_id <> 0 " +
                        "AND (('{0}' BETWEEN kad_naz_uvo.knu_data_ot AND kad_naz_uvo.knu_data_do) " +
                        "OR ('{1}' BETWEEN kad_naz_uvo.knu_data_ot AND kad_naz_uvo.knu_data_do) " +
                        "OR (kad_naz_uvo.knu_data_ot BETWEEN '{0}' AND '{1}') " +
                        "OR (kad_naz_uvo.knu_data_do BETWEEN '{0}' AND '{1}'))",
                        new DateTime(aRabMesec.Year, aRabMesec.Month, 1).ToString("MM-dd-yyyy"),
                        new DateTime(aRabMesec.Year, aRabMesec.Month, DateTime.DaysInMonth(aRabMesec.Year, aRabMesec.Month)).ToString("MM-dd-yyyy"));
                }
                // The trailing % makes the pattern a prefix match, and passing it as @shabl keeps
                // Shablon text out of the SQL string.
                myComm.Parameters.AddWithValue("@shabl", shabl + "%");

                // Values outside 0 to 3 add no ORDER BY at all.
                switch (sortiranePo)
                {
                    case 0:
                        myComm.CommandText += " ORDER BY k_slno"; 
                        break;
                    case 1:         
                        myComm.CommandText += " ORDER BY k_ime"; 
                        break;
                    case 2:
                        myComm.CommandText += " ORDER BY k_egn"; 
                        break;
                    case 3:
                        myComm.CommandText += " ORDER BY k_proekt";
                        break;
                    default: ;
                        break;
                }

                // This date key is appended after whichever ORDER BY was chosen, so with
                // bVkliuchiUvo false the path expects sortiranePo between 0 and 3. The
                // bVkliuchiUvo true query gets no date ordering and depends only on the date check
                // in the loop.
                if (!bVkliuchiUvo)
                {
                    myComm.CommandText += ", kadri.k_data_promqna DESC";
                }
                if (myConn.State != ConnectionState.Open)
                {
                    myConn.Open();
                }
                myComm.CommandTimeout = 90;
                SqlDataReader myReader = myComm.ExecuteReader();
                while (myReader.Read())
                {
                    int iKadID = int.Parse(myReader["kad_id"].ToString());
                    DateTime datTmp = (DateTime)myReader["k_data_promqna"];
                    // Same per-id rule as the first constructor: a later k_data_promqna replaces
                    // the held item, and an equal or earlier one is skipped.
                    if (htKad.ContainsKey(iKadID))
                    {
                        if ((DateTime)htKad[iKadID] >= datTmp)
                        {
                            continue;
                        }
                        RemoveAt(IndexOf(iKadID));
                    }
                    DateTime datChujd;
                    // The second date is chosen as in the first constructor: k_dr_chujd when
                    // k_lnch is nonzero, else the leading digits of k_egn.
                    if (int.Parse(myReader["k_lnch"].ToString()) != 0)
                    {
                        datChujd = (DateTime)myReader["k_dr_chujd"];
                    }
                    else
                    {
                        string str_egn = myReader["k_egn"].ToString();
                        if (str_egn.Length > 6)
                        {
                            str_egn = str_egn.Remove(6);
                        }
                        int mm;
                        if (str_egn.Length == 6 && int.TryParse(str_egn.Substring(2, 2), out mm) && mm > 40)
                            str_egn = "20" + str_egn.Remove(2) + (mm - 40).ToString("00") + str_egn.Substring(4);
                        if (!DateTime.TryParseExact(str_egn, str_egn.Length == 8 ? "yyyyMMdd" : "yyMMdd", null, DateTimeStyles.None, out datChujd))
                        {
                            datChujd = ZPGlobal.Konstanti.NullDate;
                        }
                    }
                    KadarPoRed kp = new KadarPoRed(iKadID,
                        myReader["k_slno"].ToString(),
                        datTmp,
                        myReader["k_ime"].ToString(),
                        myReader["k_egn"].ToString(),
                        (byte)myReader["k_lnch"],
                        datChujd);
                    Dobavi(kp);
                    htKad[iKadID] = new DateTime(datTmp.Ticks);
                }
                myReader.Close();
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message + "\r\n" + sql,
                    "KadriPoRedCollection.KadriPoRedCollection(string shablon, DateTime aRabMesec)", MessageBoxButtons.OK);
            }
            finally
            {
                myConn.Close();
            }
        }
        //po shablon
        public KadriPoRedCollection(string Shablon, DateTime aRabMesec, int sortiranePo, string dopUsl)
        {
            // Works like the pattern constructor with bVkliuchiUvo true, but the caller's dopUsl
            // is added to the WHERE clause, and rows are ordered newest date first within the
            // chosen sort key.
            Hashtable htKad = new Hashtable(); // <int kad_id, DateTime dat_promqna>
            SqlConnection myConn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            string sql = "";
            string shabl = Shablon.Replace('?', '_');
            try
            {
                SqlCommand myComm = new SqlCommand("", myConn);
                myComm.CommandText =
                    "SELECT kadri.kad_id, kadri.k_slno, kadri.k_data_promqna, kadri.k_ime, " +
                    "kadri.k_egn, kadri.k_lnch, kadri.k_dr_chujd " +
                    "FROM kadri WHERE (k_data_promqna BETWEEN '{0}' AND '{1}') " +
                    "AND k_slno LIKE @shabl and vo_id <> 0";
                myComm.CommandText = String.Format(myComm.CommandText,
                       new DateTime(aRabMesec.Year, aRabMesec.Month, 1).ToString("MM-dd-yyyy"),
                       new DateTime(aRabMesec.Year, aRabMesec.Month, DateTime.DaysInMonth(aRabMesec.Year, aRabMesec.Month)).ToString("MM-dd-yyyy"));
                myComm.Parameters.AddWithValue("@shabl", shabl + "%");
                // dopUsl is spliced in as SQL text after the vo_id test and before ORDER BY, so it
                // must continue the condition, for example by starting with AND; an empty string
                // adds only a space.
                myComm.CommandText = myComm.CommandText + " " + dopUsl;

                switch (sortiranePo)
                {
                    case 0:
                        myComm.CommandText += " ORDER BY k_slno";
                        break;
                    case 1:
                        myComm.CommandText += " ORDER BY k_ime";
                        break;
                    case 2:
                        myComm.CommandText += " ORDER BY k_egn";
                        break;
                    case 3:
                        myComm.CommandText += " ORDER BY k_proekt";
                        break;
                    default: ;
                        break;
                }

                // Added on every call, so sortiranePo has to be 0 to 3 for this comma to follow an
                // ORDER BY.
                myComm.CommandText += ", kadri.k_data_promqna DESC";

                if (myConn.State != ConnectionState.Open)
                {
                    myConn.Open();
                }
                myComm.CommandTimeout = 90;
                SqlDataReader myReader = myComm.ExecuteReader();
                while (myReader.Read())
                {
                    int iKadID = int.Parse(myReader["kad_id"].ToString());
                    DateTime datTmp = (DateTime)myReader["k_data_promqna"];
                    if (htKad.ContainsKey(iKadID))
                    {
                        if ((DateTime)htKad[iKadID] >= datTmp)
                        {
                            continue;
                        }
                        RemoveAt(IndexOf(iKadID));
                    }
                    DateTime datChujd;
                    if (int.Parse(myReader["k_lnch"].ToString()) != 0)
                    {
                        datChujd = (DateTime)myReader["k_dr_chujd"];
                    }
                    else
                    {
                        string str_egn = myReader["k_egn"].ToString();
                        if (str_egn.Length > 6)
                        {
                            str_egn = str_egn.Remove(6);
                        }
                        int mm;
                        if (str_egn.Length == 6 && int.TryParse(str_egn.Substring(2, 2), out mm) && mm > 40)
                            str_egn = "20" + str_egn.Remove(2) + (mm - 40).ToString("00") + str_egn.Substring(4);
                        if (!DateTime.TryParseExact(str_egn, str_egn.Length == 8 ? "yyyyMMdd" : "yyMMdd", null, DateTimeStyles.None, out datChujd))
                        {
                            datChujd = ZPGlobal.Konstanti.NullDate;
                        }
                    }
                    KadarPoRed kp = new KadarPoRed(iKadID,
                        myReader["k_slno"].ToString(),
                        datTmp,
                        myReader["k_ime"].ToString(),
                        myReader["k_egn"].ToString(),
                        (byte)myReader["k_lnch"],
                        datChujd);
                    Dobavi(kp);
                    htKad[iKadID] = new DateTime(datTmp.Ticks);
                }
                myReader.Close();
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message + "\r\n" + sql,
                    "KadriPoRedCollection.KadriPoRedCollection(string shablon, DateTime aRabMesec)", MessageBoxButtons.OK);
            }
            finally
            {
                myConn.Close();
            }
        }
        /// <summary>
        /// Loads the month's rows with nonzero vo_id for the kad_id values given, keeping per id
        /// the row with the latest k_data_promqna.
        /// </summary>
        public KadriPoRedCollection(System.Collections.Generic.List<int> kad_ids, 
                                    DateTime aRabMesec,
                                    int sortiranePo)
        {
            // An empty list returns an empty collection before any query, so no empty IN () is
            // built.
            if (kad_ids.Count == 0)
            {
                return;
            }
            SqlConnection myConn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            string sql = "";
            try
            {
                string zaqvka =   "SELECT kadri.kad_id, kadri.k_slno, kadri.k_data_promqna, kadri.k_ime, " +
                        "kadri.k_egn, kadri.k_lnch, kadri.k_dr_chujd FROM kadri " +
                        "WHERE k_data_promqna >= '{0}' AND k_data_promqna <= '{1}' and vo_id <> 0 AND kad_id in (";
                zaqvka = String.Format(   zaqvka,
                                           new DateTime(aRabMesec.Year, aRabMesec.Month, 1).ToString("MM-dd-yyyy"),
                                           new DateTime(aRabMesec.Year, aRabMesec.Month, DateTime.DaysInMonth(aRabMesec.Year, aRabMesec.Month)).ToString("MM-dd-yyyy"));
                // Writes each id followed by a comma and then drops the last comma, so ids 5 and 7
                // give IN (5,7); the values are integers and go into the text as they are.
                for (int i = 0; i < kad_ids.Count; i++)
                {
                    zaqvka += kad_ids[i] + ",";
                }
                zaqvka = zaqvka.Remove(zaqvka.Length - 1);
                zaqvka += ")";

                // No CommandTimeout is set here, so the SqlCommand default of 30 seconds applies.
                SqlCommand myComm = new SqlCommand(zaqvka, myConn);

                switch (sortiranePo)
                {
                    case 0:         
                        myComm.CommandText += " order by k_slno";
                        break;
                    case 1:
                        myComm.CommandText += " order by k_ime";
                        break;
                    case 2:
                        myComm.CommandText += " order by k_egn";
                        break;
                    case 3:
                        myComm.CommandText += " order by k_proekt";
                        break;
                    default: ;
                        break;
                }

                if (myConn.State != ConnectionState.Open)
                {
                    myConn.Open();
                }
                SqlDataReader myReader = myComm.ExecuteReader();
                while (myReader.Read())
                {
                    // Rows with NULL in any of kad_id, k_slno, k_data_promqna, k_ime or k_egn are
                    // skipped; k_lnch and k_dr_chujd are not checked.
                    if (!myReader.IsDBNull(0) && !myReader.IsDBNull(1) && !myReader.IsDBNull(2)
                        && !myReader.IsDBNull(3) && !myReader.IsDBNull(4))
                    {
                        DateTime datChujd;
                        if (int.Parse(myReader["k_lnch"].ToString()) != 0)
                        {
                            datChujd = (DateTime)myReader["k_dr_chujd"];
                        }
                        else
                        {
                            string str_egn = myReader["k_egn"].ToString();
                            if (str_egn.Length > 6)
                            {
                                str_egn = str_egn.Remove(6);
                            }
                            int mm;
                            if (str_egn.Length == 6 && int.TryParse(str_egn.Substring(2, 2), out mm) && mm > 40)
                                str_egn = "20" + str_egn.Remove(2) + (mm - 40).ToString("00") + str_egn.Substring(4);
                            if (!DateTime.TryParseExact(str_egn, str_egn.Length == 8 ? "yyyyMMdd" : "yyMMdd", null, DateTimeStyles.None, out datChujd))
                            {
                                datChujd = ZPGlobal.Konstanti.NullDate;
                            }
                        }
                        KadarPoRed Kp = new KadarPoRed(int.Parse(myReader["kad_id"].ToString()),
                            myReader["k_slno"].ToString(),
                            (DateTime)myReader["k_data_promqna"],
                            myReader["k_ime"].ToString(),
                            myReader["k_egn"].ToString(),
                            (byte)myReader["k_lnch"],
                            datChujd);
                        // The query has no date ordering, so each row is compared with the item
                        // held for its id: with none held, the row is added; a later date replaces
                        // the held item; an equal or earlier date drops the row.
                        int index = IndexOf(Kp.kadID);
                        if (index < 0)
                        {
                            Dobavi(Kp);
                        }
                        else if (Kp.dataPromqna > this[index].dataPromqna) // zamenq s 
                        {
                            RemoveAt(index);
                            // InnerList.Add appends without the CollectionBase validation and
                            // insert hooks that List.Add in Dobavi runs. The replacing item lands
                            // at the end, outside the ORDER BY sequence.
                            InnerList.Add(Kp);
                        }
                    }
                }
                myReader.Close();
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message + "\r\n" + sql,
                    "KadriPoRedCollection.KadriPoRedCollection(List<kad_id>)", MessageBoxButtons.OK);
            }
            finally
            {
                myConn.Close();
            }
        }
        /// <summary>
        /// Loads the month's rows whose k_slno (egnSlno 0) or k_egn (any other egnSlno) is one of
        /// the kList values, keeping per id the row with the latest date. Unlike the other filtered
        /// constructors, there is no vo_id test.
        /// </summary>
        public KadriPoRedCollection(int egnSlno,
                                    System.Collections.Specialized.StringCollection kList,
                                    DateTime aRabMesec,
                                    int sortiranePo)
        {
            // An empty kList returns an empty collection without a query.
            if (kList.Count < 1)
            {
                return;
            }
            SqlConnection myConn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            string sql = "";
            try
            {
                string zaqvka;
                if (egnSlno == 0)
                {
                    zaqvka = "SELECT kadri.kad_id, kadri.k_slno, kadri.k_data_promqna, kadri.k_ime, " +
                        "kadri.k_egn, kadri.k_lnch, kadri.k_dr_chujd FROM kadri " +
                        "WHERE k_data_promqna >= '{0}' AND k_data_promqna <= '{1}' AND k_slno IN (";
                }
                else
                {
                    zaqvka = "SELECT kadri.kad_id, kadri.k_slno, kadri.k_data_promqna, kadri.k_ime, " +
                        "kadri.k_egn, kadri.k_lnch, kadri.k_dr_chujd FROM kadri " +
                        "WHERE k_data_promqna >= '{0}' AND k_data_promqna <= '{1}' AND k_egn IN (";
                }
                zaqvka = String.Format(zaqvka,
                                           new DateTime(aRabMesec.Year, aRabMesec.Month, 1).ToString("MM-dd-yyyy"),
                                           new DateTime(aRabMesec.Year, aRabMesec.Month, DateTime.DaysInMonth(aRabMesec.Year, aRabMesec.Month)).ToString("MM-dd-yyyy"));
                for (int i = 0; i < kList.Count; i++)
                {
                    // Each entry is parsed and written back as an invariant-culture decimal, so it
                    // enters the IN list as a number: 007 becomes 7, and 1.50 stays 1.50. An entry
                    // that is not a number throws FormatException, and the load stops in the catch
                    // block before any query.
                    decimal kod = decimal.Parse(kList[i].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);
                    zaqvka += kod.ToString(CultureInfo.InvariantCulture) + ",";
                }
                zaqvka = zaqvka.Remove(zaqvka.Length - 1);
                zaqvka += ")";

                SqlCommand myComm = new SqlCommand(zaqvka, myConn);

                switch (sortiranePo)
                {
                    case 0:
                        myComm.CommandText += " ORDER BY k_slno";
                        break;
                    case 1:
                        myComm.CommandText += " ORDER BY k_ime";
                        break;
                    case 2:
                        myComm.CommandText += " ORDER BY k_egn";
                        break;
                    case 3:
                        myComm.CommandText += " ORDER BY k_proekt";
                        break;
                    default: ;
                        break;
                }

                if (myConn.State != ConnectionState.Open)
                {
                    myConn.Open();
                }
                SqlDataReader myReader = myComm.ExecuteReader();
                while (myReader.Read())
                {
                    if (!myReader.IsDBNull(0) && !myReader.IsDBNull(1) && !myReader.IsDBNull(2)
                        && !myReader.IsDBNull(3) && !myReader.IsDBNull(4))
                    {
                        DateTime datChujd;
                        if (int.Parse(myReader["k_lnch"].ToString()) != 0)
                        {
                            datChujd = (DateTime)myReader["k_dr_chujd"];
                        }
                        else
                        {
                            string str_egn = myReader["k_egn"].ToString();
                            if (str_egn.Length > 6)
                            {
                                str_egn = str_egn.Remove(6);
                            }
                            int mm;
                            if (str_egn.Length == 6 && int.TryParse(str_egn.Substring(2, 2), out mm) && mm > 40)
                                str_egn = "20" + str_egn.Remove(2) + (mm - 40).ToString("00") + str_egn.Substring(4);
                            if (!DateTime.TryParseExact(str_egn, str_egn.Length == 8 ? "yyyyMMdd" : "yyMMdd", null, DateTimeStyles.None, out datChujd))
                            {
                                datChujd = ZPGlobal.Konstanti.NullDate;
                            }
                        }
                        KadarPoRed Kp = new KadarPoRed(int.Parse(myReader["kad_id"].ToString()),
                            myReader["k_slno"].ToString(),
                            (DateTime)myReader["k_data_promqna"],
                            myReader["k_ime"].ToString(),
                            myReader["k_egn"].ToString(),
                            (byte)myReader["k_lnch"],
                            datChujd);
                        // Same keep-the-latest rule per id as in the kad_id list constructor.
                        int index = IndexOf(Kp.kadID);
                        if (index < 0)
                        {
                            Dobavi(Kp);
                        }
                        else if (Kp.dataPromqna > this[index].dataPromqna) // zamenq s 
                        {
                            RemoveAt(index);
                            InnerList.Add(Kp);
                        }
                    }
                }
                myReader.Close();
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message + "\r\n" + sql,
                    "KadriPoRedCollection.KadriPoRedCollection(List<kad_id>)", MessageBoxButtons.OK);
            }
            finally
            {
                myConn.Close();
            }
        }
        // po zadaden shablon + podelenie
        public KadriPoRedCollection(string Shablon,
                                    DateTime rabMesec,
                                    int sortiranePo,
                                    bool vklPodPodeleniq)
        {
            // Loads the month's rows with nonzero vo_id whose k_slno starts with Shablon, with ?
            // as a single-character wildcard. When vklPodPodeleniq is false, k_slno values under
            // the longer patterns gathered below are left out.
            string shabl = Shablon.Replace('?', '_');
            System.Collections.Generic.List<string> podShabloni = new System.Collections.Generic.List<string>();
            // The list that Podelenie.PopalniSpisak fills from shabl becomes the set of prefixes
            // to exclude, less the first entry equal to shabl itself. With vklPodPodeleniq true it
            // stays empty and nothing is excluded.
            if (!vklPodPodeleniq)
            {
                Podelenie.PopalniSpisak(podShabloni, shabl, true);
                podShabloni.Sort();
                podShabloni.Remove(shabl);
            }

            SqlConnection myConn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            string sql = "";
            try
            {
                SqlCommand myComm = new SqlCommand(String.Format(
                        "SELECT kadri.kad_id, kadri.k_slno, kadri.k_data_promqna, kadri.k_ime, " +
                        "kadri.k_egn, kadri.k_lnch, kadri.k_dr_chujd FROM kadri " +
                        "WHERE k_data_promqna >= '{0}' AND k_data_promqna <= '{1}' AND " +
                        "k_slno LIKE @shabl and vo_id <> 0",
                                           new DateTime(rabMesec.Year, rabMesec.Month, 1).ToString("MM-dd-yyyy"),
                                           new DateTime(rabMesec.Year, rabMesec.Month, DateTime.DaysInMonth(rabMesec.Year, rabMesec.Month)).ToString("MM-dd-yyyy")),
                                           myConn);
                myComm.Parameters.AddWithValue("@shabl", shabl + "%");
                // Each remaining entry adds its own parameter, @pod0, @pod1 and so on. If shabl is
                // 01 and the list holds 012, rows under 01 are kept except those whose k_slno
                // starts with 012.
                for (int i = 0; i < podShabloni.Count; i++)
                {
                    myComm.CommandText += String.Format(" and not k_slno like @pod{0}", i);
                    myComm.Parameters.AddWithValue("@pod" + i, podShabloni[i] + "%");
                }

                switch (sortiranePo)
                {
                    case 0:
                        myComm.CommandText += " order by k_slno";
                        break;
                    case 1:
                        myComm.CommandText += " order by k_ime";
                        break;
                    case 2:
                        myComm.CommandText += " order by k_egn";
                        break;
                    case 3:
                        myComm.CommandText += " order by k_proekt";
                        break;
                    default: ;
                        break;
                }

                if (myConn.State != ConnectionState.Open)
                {
                    myConn.Open();
                }
                myComm.CommandTimeout = 90;
                SqlDataReader myReader = myComm.ExecuteReader();
                while (myReader.Read())
                {
                    if (!myReader.IsDBNull(0) && !myReader.IsDBNull(1) && !myReader.IsDBNull(2)
                        && !myReader.IsDBNull(3) && !myReader.IsDBNull(4))
                    {
                        DateTime datChujd;
                        if (int.Parse(myReader["k_lnch"].ToString()) != 0)
                        {
                            datChujd = (DateTime)myReader["k_dr_chujd"];
                        }
                        else
                        {
                            string str_egn = myReader["k_egn"].ToString();
                            if (str_egn.Length > 6)
                            {
                                str_egn = str_egn.Remove(6);
                            }
                            int mm;
                            if (str_egn.Length == 6 && int.TryParse(str_egn.Substring(2, 2), out mm) && mm > 40)
                                str_egn = "20" + str_egn.Remove(2) + (mm - 40).ToString("00") + str_egn.Substring(4);
                            if (!DateTime.TryParseExact(str_egn, str_egn.Length == 8 ? "yyyyMMdd" : "yyMMdd", null, DateTimeStyles.None, out datChujd))
                            {
                                datChujd = ZPGlobal.Konstanti.NullDate;
                            }
                        }
                        KadarPoRed Kp = new KadarPoRed(int.Parse(myReader["kad_id"].ToString()),
                            myReader["k_slno"].ToString(),
                            (DateTime)myReader["k_data_promqna"],
                            myReader["k_ime"].ToString(),
                            myReader["k_egn"].ToString(),
                            (byte)myReader["k_lnch"],
                            datChujd);
                        // There is no separate date check here; Dobavi alone keeps the item with
                        // the later k_data_promqna among equal items.
                        Dobavi(Kp);
                    }
                }
                myReader.Close();
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message + "\r\n" + sql,
                    "KadriPoRedCollection.KadriPoRedCollection(string shablon, DateTime aRabMesec)", MessageBoxButtons.OK);
            }
            finally
            {
                myConn.Close();
            }
        }
        /// <summary>
        /// Creates an empty collection, to be filled later through Dobavi.
        /// </summary>
        public KadriPoRedCollection()
		{
        }
        /// <summary>
        /// The getter casts from the untyped InnerList. The setter writes InnerList directly,
        /// skipping the CollectionBase hooks and the date check in Dobavi.
        /// </summary>
        public KadarPoRed this[int index]
        {
            get
            {
                return (KadarPoRed)(InnerList[index]);
            }
            set
            {
                InnerList[index] = value;
            }
        }

        /// <summary>
        /// Adds value unless an equal item is already held. An equal item with an earlier date is
        /// removed and value is appended at the end, and its new index is returned. Otherwise value
        /// is not added, and the held item's index is returned.
        /// </summary>
        public int Dobavi(KadarPoRed value)
        {
            int index = InnerList.IndexOf(value);
            if (index > -1)
            {
                if (value.dataPromqna > this[index].dataPromqna) // zamenq s 
                {
                    RemoveAt(index);
                }
                else
                {
                    return index;
                }
            }
            return (List.Add(value));
        }

        /// <summary>
        /// Looks up by id through a probe item that carries only aKadID plus empty and NullDate
        /// fields. List.IndexOf compares with Equals, so a member is found only if KadarPoRed
        /// equality matches the probe on its id; -1 means no match.
        /// </summary>
        public int IndexOf(int aKadID)
        {
            KadarPoRed k = new KadarPoRed(aKadID, "", 
                ZPGlobal.Konstanti.NullDate, "", "", (byte)0, ZPGlobal.Konstanti.NullDate);
            return List.IndexOf(k);
        }

        /// <summary>
        /// Removes the first equal item; CollectionBase throws ArgumentException when no item is
        /// equal.
        /// </summary>
        public void Iztrii(KadarPoRed value)
        {
            List.Remove(value);
        }


    }
}
