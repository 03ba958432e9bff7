/*
 * Holds one person's extra tax-report data, keyed by kadID, and moves it between the public fields
 * and a single row of dop_rabotodatel. The kad_id constructor loads the row at once. Forms then
 * fill the amounts through the s... setters, which all pass through Suma, and save with ObnoviDB,
 * which replaces the row. IztriiDB removes the person's row and IztriiVsichkiDB empties the table.
 * These three writing methods run through Izpalni, which shows any error in a message box and
 * returns false.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.Spravki
{
    /// <summary>
    /// Допълнителни данни за лицето за данъчните справки (таблица dop_rabotodatel, по един ред за
    /// kad_id): облагаем доход от до трима допълнителни работодатели, други суми от тях, данъчни
    /// облекчения и възстановен данък от основния работодател. Свойствата s... приемат текста на
    /// полетата; невалидна сума вдига greshka и оставя старата стойност.
    /// </summary>
    public class DopRabotodatel
    {
        /// <summary>
        /// Key of the row. It is set by the kad_id constructor; with the parameterless constructor
        /// the caller must set it before ObnoviDB or IztriiDB.
        /// </summary>
        public int kadID;
        /// <summary>
        /// Suma sets this on text it cannot parse. Nothing in this class clears it, and Zanuli
        /// leaves it alone, so it stays true after later valid input until the caller resets it.
        /// </summary>
        public bool greshka;

        public string rabIme1 = "";
        public string rabIme2 = "";
        public string rabIme3 = "";
        public string bulstat1 = "";
        public string bulstat2 = "";
        public string bulstat3 = "";
        /// <summary>
        /// Amounts that come through the s... setters are rounded to two places. Values read by
        /// ZarediDB or assigned directly are stored exactly as given.
        /// </summary>
        public decimal oblDohod1;
        public decimal oblDohod2;
        public decimal oblDohod3;
        public decimal LO;
        public decimal ZO;
        public decimal DZPO;
        public decimal pensionni;
        public decimal bezrabotica;
        public decimal jivot;
        public decimal zdravno;
        public decimal udarjanDod;
        public decimal zaOsigStaj;
        public decimal darenie5;
        public decimal darenie15;
        public decimal darenie50;
        public decimal osChujbina;
        public decimal vazstanovenDod;

        /// <summary>
        /// ZarediDB's select and ObnoviDB's insert share this column order. The insert's value list
        /// follows the same order, so a column added here needs a matching parameter there in the
        /// same position.
        /// </summary>
        private const string strKoloni = "dpr_rab_ime1, dpr_rab_ime2, dpr_rab_ime3, dpr_bulstat1, dpr_bulstat2, dpr_bulstat3, " +
            "dpr_obl_dohod1, dpr_obl_dohod2, dpr_obl_dohod3, dpr_lo, dpr_zo, dpr_dzpo, dpr_pensionni, dpr_bezrabotica, " +
            "dpr_jivot, dpr_zdravno, dpr_udarjan_dod, dpr_osig_staj, dpr_darenie5, dpr_darenie15, dpr_darenie50, " +
            "dpr_os_chujbina, dpr_vazst_dod";

        public DopRabotodatel()
        {
        }

        /// <summary>
        /// The result of ZarediDB is not checked here. If the select fails, the error is shown and
        /// the fields keep their defaults; if the person has no row, they also stay empty and zero.
        /// </summary>
        public DopRabotodatel(int kad_id)
        {
            kadID = kad_id;
            ZarediDB();
        }

        /// <summary>
        /// These properties have setters only, so callers read the decimal fields directly.
        /// </summary>
        public string sOblDoh1 { set { Suma(value, ref oblDohod1); } }
        public string sOblDoh2 { set { Suma(value, ref oblDohod2); } }
        public string sOblDoh3 { set { Suma(value, ref oblDohod3); } }
        public string sLO { set { Suma(value, ref LO); } }
        public string sZO { set { Suma(value, ref ZO); } }
        public string sDZPO { set { Suma(value, ref DZPO); } }
        public string sPens { set { Suma(value, ref pensionni); } }
        public string sBezrab { set { Suma(value, ref bezrabotica); } }
        public string sJivot { set { Suma(value, ref jivot); } }
        public string sZdravno { set { Suma(value, ref zdravno); } }
        public string sUDod { set { Suma(value, ref udarjanDod); } }
        public string sVnOsigStaj { set { Suma(value, ref zaOsigStaj); } }
        public string sDarenie5 { set { Suma(value, ref darenie5); } }
        public string sDarenie15 { set { Suma(value, ref darenie15); } }
        public string sDarenie50 { set { Suma(value, ref darenie50); } }
        public string sOsChujbina { set { Suma(value, ref osChujbina); } }
        public string sVDod { set { Suma(value, ref vazstanovenDod); } }

        // Празно поле е 0; текст, който не е сума, вдига greshka и не променя стойността.
        private void Suma(string text, ref decimal pole)
        {
            decimal d;
            // Blank or whitespace-only text gives 0. "12.345" parses with the current culture's
            // separators and rounds away from zero to 12.35. "abc" leaves the field unchanged and
            // sets greshka.
            if (text == null || text.Trim() == "")
                pole = 0;
            else if (decimal.TryParse(text.Trim(), out d))
                pole = Math.Round(d, 2, MidpointRounding.AwayFromZero);
            else
                greshka = true;
        }

        /// <summary>
        /// Clears the names, the identifiers and every amount. kadID is kept, so a cleared object
        /// still saves to and deletes the same row.
        /// </summary>
        public void Zanuli()
        {
            rabIme1 = rabIme2 = rabIme3 = "";
            bulstat1 = bulstat2 = bulstat3 = "";
            oblDohod1 = oblDohod2 = oblDohod3 = 0;
            LO = ZO = DZPO = 0;
            pensionni = bezrabotica = jivot = zdravno = udarjanDod = 0;
            zaOsigStaj = darenie5 = darenie15 = darenie50 = osChujbina = 0;
            vazstanovenDod = 0;
        }

        /// <summary>
        /// Reads at most one row for kadID. When dr.Read() is false there is no row and every field
        /// stays untouched. Returns false only when opening or reading throws, after showing the
        /// message.
        /// </summary>
        private bool ZarediDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select " + strKoloni + " from dop_rabotodatel where kad_id = @kad_id", conn);
            cmd.Parameters.AddWithValue("@kad_id", kadID);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // The text columns go through ToString, so a database null becomes an empty
                    // string.
                    rabIme1 = dr["dpr_rab_ime1"].ToString();
                    rabIme2 = dr["dpr_rab_ime2"].ToString();
                    rabIme3 = dr["dpr_rab_ime3"].ToString();
                    bulstat1 = dr["dpr_bulstat1"].ToString();
                    bulstat2 = dr["dpr_bulstat2"].ToString();
                    bulstat3 = dr["dpr_bulstat3"].ToString();
                    oblDohod1 = Convert.ToDecimal(dr["dpr_obl_dohod1"]);
                    oblDohod2 = Convert.ToDecimal(dr["dpr_obl_dohod2"]);
                    oblDohod3 = Convert.ToDecimal(dr["dpr_obl_dohod3"]);
                    LO = Convert.ToDecimal(dr["dpr_lo"]);
                    ZO = Convert.ToDecimal(dr["dpr_zo"]);
                    DZPO = Convert.ToDecimal(dr["dpr_dzpo"]);
                    pensionni = Convert.ToDecimal(dr["dpr_pensionni"]);
                    bezrabotica = Convert.ToDecimal(dr["dpr_bezrabotica"]);
                    jivot = Convert.ToDecimal(dr["dpr_jivot"]);
                    zdravno = Convert.ToDecimal(dr["dpr_zdravno"]);
                    udarjanDod = Convert.ToDecimal(dr["dpr_udarjan_dod"]);
                    zaOsigStaj = Convert.ToDecimal(dr["dpr_osig_staj"]);
                    darenie5 = Convert.ToDecimal(dr["dpr_darenie5"]);
                    darenie15 = Convert.ToDecimal(dr["dpr_darenie15"]);
                    darenie50 = Convert.ToDecimal(dr["dpr_darenie50"]);
                    osChujbina = Convert.ToDecimal(dr["dpr_os_chujbina"]);
                    vazstanovenDod = Convert.ToDecimal(dr["dpr_vazst_dod"]);
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DopRabotodatel::ZarediDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // This runs on both paths, so the connection is closed even after the error
                // message has been shown.
                conn.Close();
            }
            return true;
        }

        /// <summary>
        /// Saves by deleting the person's row and inserting a fresh one in a single command. After
        /// success there is one row for kadID, whether or not one existed before.
        /// </summary>
        public bool ObnoviDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("delete from dop_rabotodatel where kad_id = @kad_id; " +
                "insert into dop_rabotodatel (kad_id, " + strKoloni + ") values (@kad_id, @rab_ime1, @rab_ime2, @rab_ime3, " +
                "@bulstat1, @bulstat2, @bulstat3, @obl_dohod1, @obl_dohod2, @obl_dohod3, @lo, @zo, @dzpo, @pensionni, " +
                "@bezrabotica, @jivot, @zdravno, @udarjan_dod, @osig_staj, @darenie5, @darenie15, @darenie50, " +
                "@os_chujbina, @vazst_dod)", conn);
            cmd.Parameters.AddWithValue("@kad_id", kadID);
            // Null names and identifiers are sent as empty strings, matching what ZarediDB returns
            // for them.
            cmd.Parameters.AddWithValue("@rab_ime1", rabIme1 ?? "");
            cmd.Parameters.AddWithValue("@rab_ime2", rabIme2 ?? "");
            cmd.Parameters.AddWithValue("@rab_ime3", rabIme3 ?? "");
            cmd.Parameters.AddWithValue("@bulstat1", bulstat1 ?? "");
            cmd.Parameters.AddWithValue("@bulstat2", bulstat2 ?? "");
            cmd.Parameters.AddWithValue("@bulstat3", bulstat3 ?? "");
            cmd.Parameters.AddWithValue("@obl_dohod1", oblDohod1);
            cmd.Parameters.AddWithValue("@obl_dohod2", oblDohod2);
            cmd.Parameters.AddWithValue("@obl_dohod3", oblDohod3);
            cmd.Parameters.AddWithValue("@lo", LO);
            cmd.Parameters.AddWithValue("@zo", ZO);
            cmd.Parameters.AddWithValue("@dzpo", DZPO);
            cmd.Parameters.AddWithValue("@pensionni", pensionni);
            cmd.Parameters.AddWithValue("@bezrabotica", bezrabotica);
            cmd.Parameters.AddWithValue("@jivot", jivot);
            cmd.Parameters.AddWithValue("@zdravno", zdravno);
            cmd.Parameters.AddWithValue("@udarjan_dod", udarjanDod);
            cmd.Parameters.AddWithValue("@osig_staj", zaOsigStaj);
            cmd.Parameters.AddWithValue("@darenie5", darenie5);
            cmd.Parameters.AddWithValue("@darenie15", darenie15);
            cmd.Parameters.AddWithValue("@darenie50", darenie50);
            cmd.Parameters.AddWithValue("@os_chujbina", osChujbina);
            cmd.Parameters.AddWithValue("@vazst_dod", vazstanovenDod);
            // The result is Izpalni's: false after an error message, true otherwise.
            return Izpalni(cmd, "DopRabotodatel::ObnoviDB");
        }

        public bool IztriiDB()
        {
            SqlCommand cmd = new SqlCommand("delete from dop_rabotodatel where kad_id = @kad_id",
                new SqlConnection(Global.strPredprConn));
            cmd.Parameters.AddWithValue("@kad_id", kadID);
            return Izpalni(cmd, "DopRabotodatel::IztriiDB");
        }

        /// <summary>
        /// Static and with no where clause, so it removes the rows of every person in the table.
        /// </summary>
        public static bool IztriiVsichkiDB()
        {
            SqlCommand cmd = new SqlCommand("delete from dop_rabotodatel", new SqlConnection(Global.strPredprConn));
            return Izpalni(cmd, "DopRabotodatel::IztriiVsichkiDB");
        }

        /// <summary>
        /// Shared runner for the writing commands. It opens the command's own connection, runs the
        /// command, shows any exception under the given caption and returns false, and closes the
        /// connection in every case. The affected-row count is not checked, so deleting a missing
        /// row still returns true.
        /// </summary>
        private static bool Izpalni(SqlCommand cmd, string zaglavie)
        {
            try
            {
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, zaglavie, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cmd.Connection.Close();
            }
            return true;
        }
    }
}
