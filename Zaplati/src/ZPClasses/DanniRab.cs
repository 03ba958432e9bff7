/*
 * Loads and saves the single employer-data row of danni_rab and compares two instances field by
 * field. LoadFromDB reads the first row into the public fields. When the table has no row, it
 * takes bulstat and company name from Bulstat for Global.rabMesec instead, and on both paths it
 * then fills oid and oidIme from Oid. SaveInDB replaces whatever the table holds with one row
 * built from the current fields. The equality operators cover exactly the columns SaveInDB writes,
 * and DlLicaText builds a report's signature block from a fresh load.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Данни за работодателя (таблица danni_rab, един ред): булстат, наименование, адреси, връзка,
    /// длъжностни лица за подписите, ТП на НОИ. Докато няма запис, булстатът и наименованието се
    /// вземат от таблица bulstat. oid и oidIme са на ОИД в сила за работния месец.
    /// </summary>
    public class DanniRab
    {
        /// <summary>
        /// Strings start as "" rather than null, so code that reads them before LoadFromDB, or
        /// after a load that found no row, gets empty text.
        /// </summary>
        public string bulstat = "";
        public string companyName = "";
        public string addressReg = "";
        public string addressCor = "";
        public string nasm = "";
        public string raion = "";
        public string pk = "";
        public string phone = "";
        public string gsm = "";
        public string email = "";
        public string dlajnost1 = "";
        public string dlajnost2 = "";
        public string dlajnost3 = "";
        public string dlajnost4 = "";
        public string dlIme1 = "";
        public string dlIme2 = "";
        public string dlIme3 = "";
        public string dlIme4 = "";
        public bool garVzemania;
        public bool osigKasa;
        public bool biujPredpr;
        public string tpNoiIme = "";
        public string tpNoiKod = "";
        /// <summary>
        /// Filled from Oid on each successful LoadFromDB rather than from danni_rab, and never
        /// written by SaveInDB.
        /// </summary>
        public int oid;
        public string oidIme = "";

        /// <summary>
        /// Shared by the select in LoadFromDB and the insert in SaveInDB; the insert pairs these
        /// columns with its values list by position, so both lists must keep the same order.
        /// </summary>
        private const string strKoloni = "dr_bulstat, dr_ime, dr_adres_reg, dr_adres_kor, dr_nasm, dr_raion, dr_pk, " +
            "dr_telefon, dr_gsm, dr_email, dr_dlajnost1, dr_dlajnost2, dr_dlajnost3, dr_dlajnost4, dr_dl_ime1, " +
            "dr_dl_ime2, dr_dl_ime3, dr_dl_ime4, dr_gar_vzemania, dr_osig_kasa, dr_biuj_predpr, dr_tp_noi_ime, dr_tp_noi_kod";

        public DanniRab()
        {
        }

        public bool LoadFromDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select " + strKoloni + " from danni_rab", conn);
            // Records whether danni_rab had a row; it alone decides whether the Bulstat fallback
            // runs after the read.
            bool bIma = false;
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // Only the first row is read; any further rows are ignored.
                if (dr.Read())
                {
                    bIma = true;
                    bulstat = dr["dr_bulstat"].ToString();
                    companyName = dr["dr_ime"].ToString();
                    addressReg = dr["dr_adres_reg"].ToString();
                    addressCor = dr["dr_adres_kor"].ToString();
                    nasm = dr["dr_nasm"].ToString();
                    raion = dr["dr_raion"].ToString();
                    pk = dr["dr_pk"].ToString();
                    phone = dr["dr_telefon"].ToString();
                    gsm = dr["dr_gsm"].ToString();
                    email = dr["dr_email"].ToString();
                    dlajnost1 = dr["dr_dlajnost1"].ToString();
                    dlajnost2 = dr["dr_dlajnost2"].ToString();
                    dlajnost3 = dr["dr_dlajnost3"].ToString();
                    dlajnost4 = dr["dr_dlajnost4"].ToString();
                    dlIme1 = dr["dr_dl_ime1"].ToString();
                    dlIme2 = dr["dr_dl_ime2"].ToString();
                    dlIme3 = dr["dr_dl_ime3"].ToString();
                    dlIme4 = dr["dr_dl_ime4"].ToString();
                    // A NULL in one of these bit columns makes Convert.ToBoolean throw, which
                    // lands in the catch below and makes the load return false.
                    garVzemania = Convert.ToBoolean(dr["dr_gar_vzemania"]);
                    osigKasa = Convert.ToBoolean(dr["dr_osig_kasa"]);
                    biujPredpr = Convert.ToBoolean(dr["dr_biuj_predpr"]);
                    tpNoiIme = dr["dr_tp_noi_ime"].ToString();
                    tpNoiKod = dr["dr_tp_noi_kod"].ToString();
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                // On error the method returns before the fallback and before oid is set, so fields
                // read before the failing column keep their new values and the rest keep their old
                // ones.
                MessageBox.Show(ex.Message, "DanniRab::LoadFromDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }

            // The fallback fills only bulstat and company name; the ?? "" keeps both non-null when
            // Bulstat has no value.
            if (!bIma)
            {
                Bulstat b = new Bulstat(Global.rabMesec);
                bulstat = b.bulstat ?? "";
                companyName = b.predpriqtie ?? "";
            }
            // Runs whether or not a row was found, so oid always follows the working month.
            Oid o = new Oid(Global.rabMesec);
            oid = o.kod;
            oidIme = o.ime ?? "";
            return true;
        }

        public bool SaveInDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            // Deleting first means the table ends up with just this one row, however many it held
            // before.
            SqlCommand cmd = new SqlCommand("delete from danni_rab; insert into danni_rab (" + strKoloni + ") values (" +
                "@bulstat, @ime, @adres_reg, @adres_kor, @nasm, @raion, @pk, @telefon, @gsm, @email, @dlajnost1, @dlajnost2, " +
                "@dlajnost3, @dlajnost4, @dl_ime1, @dl_ime2, @dl_ime3, @dl_ime4, @gar_vzemania, @osig_kasa, @biuj_predpr, " +
                "@tp_noi_ime, @tp_noi_kod)", conn);
            // Null fields are stored as empty strings rather than NULL, so a later load reads them
            // back as "".
            cmd.Parameters.AddWithValue("@bulstat", bulstat ?? "");
            cmd.Parameters.AddWithValue("@ime", companyName ?? "");
            cmd.Parameters.AddWithValue("@adres_reg", addressReg ?? "");
            cmd.Parameters.AddWithValue("@adres_kor", addressCor ?? "");
            cmd.Parameters.AddWithValue("@nasm", nasm ?? "");
            cmd.Parameters.AddWithValue("@raion", raion ?? "");
            cmd.Parameters.AddWithValue("@pk", pk ?? "");
            cmd.Parameters.AddWithValue("@telefon", phone ?? "");
            cmd.Parameters.AddWithValue("@gsm", gsm ?? "");
            cmd.Parameters.AddWithValue("@email", email ?? "");
            cmd.Parameters.AddWithValue("@dlajnost1", dlajnost1 ?? "");
            cmd.Parameters.AddWithValue("@dlajnost2", dlajnost2 ?? "");
            cmd.Parameters.AddWithValue("@dlajnost3", dlajnost3 ?? "");
            cmd.Parameters.AddWithValue("@dlajnost4", dlajnost4 ?? "");
            cmd.Parameters.AddWithValue("@dl_ime1", dlIme1 ?? "");
            cmd.Parameters.AddWithValue("@dl_ime2", dlIme2 ?? "");
            cmd.Parameters.AddWithValue("@dl_ime3", dlIme3 ?? "");
            cmd.Parameters.AddWithValue("@dl_ime4", dlIme4 ?? "");
            cmd.Parameters.AddWithValue("@gar_vzemania", garVzemania);
            cmd.Parameters.AddWithValue("@osig_kasa", osigKasa);
            cmd.Parameters.AddWithValue("@biuj_predpr", biujPredpr);
            cmd.Parameters.AddWithValue("@tp_noi_ime", tpNoiIme ?? "");
            cmd.Parameters.AddWithValue("@tp_noi_kod", tpNoiKod ?? "");
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any failure, in opening the connection or in the batch, is shown to the user and
                // reported as false.
                MessageBox.Show(ex.Message, "DanniRab::SaveInDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }

        public DanniRab Clone()
        {
            // A shallow copy; since strings are immutable, assigning a field on the copy never
            // changes the original.
            return (DanniRab)this.MemberwiseClone();
        }

        /// <summary>
        /// Сравнява записваните данни (без oid и oidIme, които не се въвеждат).
        /// </summary>
        public static bool operator ==(DanniRab a, DanniRab b)
        {
            // The casts to object keep the null tests from calling this operator again; two nulls
            // are equal, and one null is unequal to any instance.
            if ((object)a == null || (object)b == null)
                return (object)a == (object)b;
            // Strings compare by value, so a copy from Clone stays equal until one of these fields
            // changes.
            return a.bulstat == b.bulstat && a.companyName == b.companyName && a.addressReg == b.addressReg &&
                a.addressCor == b.addressCor && a.nasm == b.nasm && a.raion == b.raion && a.pk == b.pk &&
                a.phone == b.phone && a.gsm == b.gsm && a.email == b.email &&
                a.dlajnost1 == b.dlajnost1 && a.dlajnost2 == b.dlajnost2 && a.dlajnost3 == b.dlajnost3 &&
                a.dlajnost4 == b.dlajnost4 && a.dlIme1 == b.dlIme1 && a.dlIme2 == b.dlIme2 &&
                a.dlIme3 == b.dlIme3 && a.dlIme4 == b.dlIme4 && a.garVzemania == b.garVzemania &&
                a.osigKasa == b.osigKasa && a.biujPredpr == b.biujPredpr && a.tpNoiIme == b.tpNoiIme &&
                a.tpNoiKod == b.tpNoiKod;
        }

        public static bool operator !=(DanniRab a, DanniRab b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // The as cast turns any non-DanniRab argument into null, so Equals returns false for
            // other types and for null.
            return this == (obj as DanniRab);
        }

        public override int GetHashCode()
        {
            // Built from bulstat alone, which operator == also compares, so equal objects always
            // get equal hash codes; the ?? guards a null bulstat.
            return (bulstat ?? "").GetHashCode();
        }

        /// <summary>
        /// Редовете за подписите на длъжностните лица под справка с ширина shirina: за всяко
        /// въведено лице ред "длъжност: ......" и под него името в скоби, подравнени вдясно до
        /// shirina; между лицата - празен ред.
        /// </summary>
        public static string DlLicaText(int shirina)
        {
            // Each call reads the database again; if the load fails, the defaults stay empty and
            // so no signature lines are produced.
            DanniRab dr = new DanniRab();
            dr.LoadFromDB();
            string[] dlajnosti = new string[] { dr.dlajnost1, dr.dlajnost2, dr.dlajnost3, dr.dlajnost4 };
            string[] imena = new string[] { dr.dlIme1, dr.dlIme2, dr.dlIme3, dr.dlIme4 };

            // The two leading line breaks separate the block from the report text above it.
            StringBuilder sb = new StringBuilder("\r\n\r\n");
            for (int i = 0; i < dlajnosti.Length; i++)
            {
                // A person is skipped only when both position and name are empty; with just one of
                // them filled, both lines are still printed.
                if (String.IsNullOrEmpty(dlajnosti[i]) && String.IsNullOrEmpty(imena[i]))
                    continue;
                string red = dlajnosti[i] + ": ...............................";
                // PadLeft aligns to the right. With shirina 60 and a 40-character line, 20 spaces
                // go in front; a 70-character line raises shir to 70 and gets no padding.
                int shir = Math.Max(shirina, red.Length);
                sb.Append(red.PadLeft(shir));
                sb.Append("\r\n");
                // Padded to the same shir as the position line, so both lines end in the same
                // column.
                sb.Append(("(" + imena[i] + ")").PadLeft(shir));
                sb.Append("\r\n\r\n");
            }
            return sb.ToString();
        }
    }
}
