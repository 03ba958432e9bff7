/*
 * NKBase holds a code, a name, a year and a table name in sTip ("nkpd" or "nkid"). Its static
 * helpers bulk-import a year from a text file, copy one year's rows into another year, delete a
 * year and fill a list with a year's entries. Both tables are written in the column order code,
 * name, year. Nkpd sets sTip to "nkpd" and adds database operations through OperaciiDB. Its
 * code-and-year constructor looks up the stored name, and DobaviDB switches to an update when that
 * lookup finds the code. Equals, GetHashCode, == and != all compare only code and year.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{

    /// <summary>
    /// sTip is set only in derived constructors, since every NKBase constructor leaves it null, and
    /// DobaviDBContext builds its table name from it.
    /// </summary>
    public abstract class NKBase
    {//NKBase se zanimava so zarejdane na dannite za nkpd i nkid v comboBox-ove
        //i dobavqne na nkid i nkpd

        protected string sKod;
        protected string sIme;
        protected int iGodina;
        protected string sTip;
   
        public string kodIme 
        { 
            get 
            { 
                // The code is left-aligned in 10 characters before the name, so code "123" and
                // name "X" give "123", seven spaces, then "X"; the "0" code from the year-only
                // constructor and an empty code both give "".
                if(sKod != "0" && sKod != "")
                    return String.Format("{0,-10}{1}", sKod, sIme);
                return "";
            } 
        }

        public string tip { get { return sTip; } }
        /// <summary>
        /// The kod and godina setters throw away the value, so code and year stay as constructed;
        /// only Clone writes the fields directly.
        /// </summary>
        public string kod { get { return sKod; } set { } }
        public string ime { get { return sIme; } set { sIme = value; } }
        public int godina { get { return iGodina; } set { } }

        /// <summary>
        /// Each line is "code,name". All commas after the first are dropped from the name, so
        /// "12,a,b" gives code 12 and name "ab". Blank lines are skipped. Any other line with no
        /// comma throws at Remove(-1).
        /// </summary>
        public static void ImportDanni(int Godina, string sFile, string strTip)
        {
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "NKBase::ImportDanni", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The file is decoded as code page 1251.
            StreamReader str = new StreamReader(sFile, Encoding.GetEncoding(1251));
            while (str.Peek() != -1)
            {
                string strLine = str.ReadLine();
                if (strLine.Trim().Length == 0)
                    continue;
                int part = strLine.IndexOf(',');
                string strKod = strLine.Remove(part);
                string strIme = strLine.Substring(part).Replace(",", "");
                // Any strTip other than "nkpd" or "nkid" reads the whole file but inserts nothing.
                // An insert that throws is not caught here, and the lines before it stay in the
                // table.
                if (strTip == "nkpd")
                    (new Nkpd(strKod, strIme, Godina)).DobaviDBContext(conn);
                else if (strTip == "nkid")
                    (new Nkid(strKod, strIme, Godina)).DobaviDBContext(conn);   
            }
            str.Close();
            conn.Close();
        }

        /// <summary>
        /// One INSERT...SELECT copies every code and name of staraGodina under novaGodina; any
        /// strTip other than "nkpd" copies nkid. Rows already in novaGodina are not removed first.
        /// </summary>
        public static void ImportDanni(int novaGodina, int staraGodina, string strTip)
        {
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            if (strTip == "nkpd")
                comm.CommandText = "insert into nkpd select nkpd_kod, nkpd_ime, " + novaGodina 
                    + " from nkpd where nk_godina = " + staraGodina;
            else
                comm.CommandText = "insert into nkid select nkid_kod, nkid_ime, " + novaGodina 
                    + " from nkid where nk_godina = " + staraGodina;
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex) 
            {
                MessageBox.Show(ex.Message, "NKBase::ImportDanni", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Code "0" with an empty name is the placeholder that kodIme shows as "".
        /// </summary>
        public NKBase(int aGodina)
        {
            sKod = "0";
            sIme = "";
            iGodina = aGodina;
        }

        public NKBase(string Kod, string Ime, int Godina)
        {
            sKod = Kod;
            sIme = Ime;
            iGodina = Godina;
        }

        /// <summary>
        /// sIme is left null here; the Nkpd constructor with the same arguments fills it from the
        /// database.
        /// </summary>
        public NKBase(string Kod, int Godina)
        {
            sKod = Kod;
            iGodina = Godina;
        }

        /// <summary>
        /// The caller must pass an already open connection, and errors propagate to the caller.
        /// Names longer than 100 characters are cut to their first 100.
        /// </summary>
        protected void DobaviDBContext(SqlConnection conn)
        {            
            SqlCommand comm = new SqlCommand("insert into " + sTip 
                + " values(@kod, @ime, " + iGodina.ToString() + ")", conn); 
            comm.Parameters.AddWithValue("@kod", sKod ?? "");
            comm.Parameters.AddWithValue("@ime", sIme.Length <= 100 ? sIme : sIme.Remove(100));
            comm.ExecuteNonQuery();
        }

        public static void IztriiGodina(int Godina, string strTip)
        {
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            // strTip is used directly as the table name.
            SqlCommand comm = new SqlCommand("delete from " + strTip + " where nk_godina = " + Godina.ToString(), conn);
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "IztriiGodina", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { conn.Close(); }
        }
                
        /// <summary>
        /// Entries are appended to spisak without clearing it, using column 0 as the code and
        /// column 1 as the name. Any tip other than "nkid" produces Nkpd entries. The early return
        /// on an empty result still closes the connection through finally.
        /// </summary>
        public static void PopalniListControl(IList spisak, int Godina, string tip)
        {
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            SqlCommand comm1 = new SqlCommand("select * from " + tip + " where nk_godina = " + Godina.ToString(), conn);
            try
            {
                conn.Open();
                SqlDataReader datRead = comm1.ExecuteReader();
                if (!datRead.HasRows) return;
                while (datRead.Read())
                {
                    if (tip == "nkid")
                        spisak.Add(new Nkid(datRead.GetString(0), datRead.GetString(1), Godina));
                    else
                        spisak.Add(new Nkpd(datRead.GetString(0), datRead.GetString(1), Godina));
                }
                datRead.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "NKBase::PopalniListControl", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { conn.Close(); }
        }
    }

    public class Nkpd : NKBase, OperaciiDB
    {//nkpd se zanimava so dobavqne na nkpd

        /// <summary>
        /// Every Nkpd constructor sets sTip after the base call, because the base constructors
        /// leave it unset.
        /// </summary>
        public Nkpd(int aGodina) : base(aGodina) { sTip = "nkpd"; }
        public Nkpd(string Kod, string Ime, int Godina) : base(Kod, Ime, Godina) { sTip = "nkpd"; }
        /// <summary>
        /// Looks up the name for the code and year. A missing row or a failed query sets sKod to
        /// "", and DobaviDB reads that as "not stored yet".
        /// </summary>
        public Nkpd(string Kod, int Godina) : base(Kod, Godina) 
        { 
            sTip = "nkpd";
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select nkpd_ime from nkpd where nkpd_kod = @kod and nk_godina = " + iGodina;
            comm.Parameters.AddWithValue("@kod", sKod ?? "");
            try
            {
                conn.Open();
                object obj = comm.ExecuteScalar();
                if (obj != null)
                    sIme = obj.ToString();
                else 
                    sKod = "";
            }
            catch (Exception ex) 
            {
                sKod = "";
                MessageBox.Show(ex.Message, "Nkpd", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { conn.Close(); }
        }

        /// <summary>
        /// The name is ignored, and any argument that is not an Nkpd, DBNull included, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            Nkpd nkpd = obj as Nkpd;
            if (((Object)nkpd == null) || Convert.IsDBNull(obj))
                return false;
            else if (sKod == nkpd.sKod && iGodina == nkpd.iGodina)
                return true;
            else return false;
        }

        /// <summary>
        /// The hash comes from the code and year that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return (sKod ?? "").GetHashCode() ^ iGodina.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("{0,-10}{1}", sKod, sIme);
        }

        /// <summary>
        /// Two null operands are equal; a single null operand makes == false.
        /// </summary>
        public static bool operator ==(Nkpd a, Nkpd b)
        {
            // Reference equality covers both the same instance and two nulls before any field is
            // read.
            if ((Object)a == (Object)b)
                return true;
            else if (((Object)a == null) || ((Object)b == null))
                return false;
            else if (a.iGodina != b.iGodina)
                return false;
            else if (a.sKod != b.sKod)
                return false;
            else return true;
        }

        public static bool operator !=(Nkpd a, Nkpd b)
        {
            // Each branch returns the opposite of the matching branch in ==.
            if ((Object)a == (Object)b)
                return false;
            else if (((Object)a == null) || ((Object)b == null))
                return true;
            else if (a.iGodina != b.iGodina)
                return true;
            else if (a.sKod != b.sKod)
                return true;
            else return false;
        }

        public Nkpd Clone()
        {
            // The year-only constructor does no database access, and all four fields are then
            // copied over.
            Nkpd newnkpd = new Nkpd(this.iGodina);
            newnkpd.iGodina = iGodina;
            newnkpd.sKod = sKod;
            newnkpd.sIme = sIme;
            newnkpd.sTip = sTip;
            return newnkpd;
        }

        public bool DobaviDB(SqlTransaction trans)
        {
            // The existence check opens its own connection outside trans. When the code is found,
            // the call becomes an update of the name.
            Nkpd aNKPD = new Nkpd(sKod, iGodina);
            if (aNKPD.kod != "")
                return ObnoviDB(trans);
            SqlCommand comm = new SqlCommand("insert into nkpd values(@kod, @ime, " + iGodina + ")");
            comm.Parameters.AddWithValue("@kod", sKod ?? "");
            comm.Parameters.AddWithValue("@ime", sIme ?? "");
            // Without a transaction the command gets its own connection, which finally closes;
            // with one, it joins the transaction's connection and leaves it open for the caller.
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strMainConn);
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }

            try
            {
                // Opening only a closed connection lets an already open transaction connection be
                // reused as it is.
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Nkpd::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) comm.Connection.Close(); }
            return true;
        }

        public bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand("delete from nkpd where nkpd_kod = @kod and nk_godina = " + iGodina.ToString());
            comm.Parameters.AddWithValue("@kod", sKod.ToString());
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strMainConn);
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Nkpd::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) comm.Connection.Close(); }
            return true;
        }

        /// <summary>
        /// Matching zero rows is not an error, so a missing code still returns true.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strMainConn);
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }

            comm.CommandText = "update nkpd set nkpd_ime = @ime where nkpd_kod = @kod and nk_godina = " + iGodina.ToString();
            comm.Parameters.AddWithValue("@ime", sIme ?? "");
            comm.Parameters.AddWithValue("@kod", sKod ?? "");
            
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Nkpd::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) comm.Connection.Close(); }
            return true;
        }

    }
}
