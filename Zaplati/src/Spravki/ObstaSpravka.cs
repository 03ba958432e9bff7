/*
 * Loads, edits and saves one stored report template: a row of obsti_spravki holding a name, three
 * further strings, two bit-flag integers and one more integer, plus its list of OS_pole field rows
 * in os_poleta. The constructor that takes an id reads the row and then fills the field list. The
 * parameterless constructor sets defaults and leaves the id at 0, so the first save inserts.
 * DobaviDB and ObnoviDB hand over to each other depending on the id, and ObnoviPoletaDB needs the
 * template to have its id first, because it writes that id into every field row. Every database
 * method opens its own connection, closes it in finally, and reports failures in a message box
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections;
using System.Data;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using static Zaplati.ZPGlobal.Clipboard;

namespace Zaplati.Spravki
{
    public class ObstaSpravka : OperaciiDB2, IPaste
    {
        #region Fields

        /// <summary>
        /// Database key of the template: 0 for a new object never saved, -1 after a failed load or
        /// insert, and positive once a row exists. The save and delete methods branch on this
        /// value.
        /// </summary>
        private int iOS_id;
        /// <summary>
        /// Defaults for these are set only by the parameterless constructor. The id constructor
        /// overwrites them from the database row, and when the lookup fails they stay at their type
        /// defaults (null strings, zero ints).
        /// </summary>
        private string sIme, sRazdKoloni, sOgrLqvo, sOgrDqsno;
        /// <summary>
        /// iFlag1 and iFlag2 are bit sets, read and written through the bool properties below. The
        /// whole integers are stored unchanged in os_flag1 and os_flag2.
        /// </summary>
        private int iFlag1, iFlag2, iRazr;
        /// <summary>
        /// Field definitions, written to os_poleta in list order by ObnoviPoletaDB.
        /// </summary>
        private List<OS_pole> lstPoleta;

        #endregion

        #region Constructors

        /// <summary>
        /// Loads an existing template. Check osID afterwards: a missing row or a read error leaves
        /// it at -1 rather than throwing.
        /// </summary>
        public ObstaSpravka(int os_id)
        {
            iOS_id = os_id;
            lstPoleta = new List<OS_pole>();
            Zaredi();
        }

        /// <summary>
        /// Creates an unsaved template. The id stays 0, so the first DobaviDB inserts, and flag1 =
        /// 1 means only nomerRed is set.
        /// </summary>
        public ObstaSpravka()
        {
            lstPoleta = new List<OS_pole>();
            sRazdKoloni = " ";
            sOgrDqsno = sOgrLqvo = "";
            iFlag1 = 1;
            iFlag2 = iRazr = 0;
            sIme = "+";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only here; the id changes only through loading, DobaviDB or Paste.
        /// </summary>
        public int osID
        {
            get { return iOS_id; }
        }

       
        #region Flags

        /// <summary>
        /// Raw access to the bit set; assigning here replaces every bool flag from nomerRed to
        /// bezUvo at once.
        /// </summary>
        public int flag1
        {
            get { return iFlag1; }
            set { iFlag1 = value; }
        }

        /// <summary>
        /// Each bool property below owns one bit: the getter tests it, and the setter ORs it in or
        /// masks it out without touching the other bits. Example: from flag1 = 1, setting poMeseci
        /// true gives 1 | 2 = 3, then setting nomerRed false gives 3 &amp; ~1 = 2.
        /// </summary>
        public bool nomerRed
        {
            get { return (iFlag1 & 1) != 0; }
            set
            {
                int i = 1;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        public bool poMeseci
        {
            get { return (iFlag1 & 2) != 0; }
            set
            {
                int i = 2;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        public bool obstiSumi
        {
            get { return (iFlag1 & 4) != 0; }
            set
            {
                int i = 4;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        public bool poObstiSumi
        {
            get { return (iFlag1 & 8) != 0; }
            set
            {
                int i = 8;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        public bool grupirane
        {
            get { return (iFlag1 & 16) != 0; }
            set
            {
                int i = 16;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        public bool palenMesec
        {
            get { return (iFlag1 & 32) != 0; }
            set
            {
                int i = 32;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        public bool dogovorenaRZ
        {
            get { return (iFlag1 & 64) != 0; }
            set
            {
                int i = 64;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        public bool poPodeleniq
        {
            get { return (iFlag1 & 128) != 0; }
            set
            {
                int i = 128;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        public bool dlajnostniLica
        {
            get { return (iFlag1 & 256) != 0; }
            set
            {
                int i = 256;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        public bool bezUvo
        {
            get { return (iFlag1 & 512) != 0; }
            set
            {
                int i = 512;
                if (value)
                    iFlag1 = iFlag1 | i;
                else
                    iFlag1 = iFlag1 & ~i;
            }
        }

        /// <summary>
        /// The only named bit of iFlag2. The static PopalniSpisak filters templates on this same
        /// bit in the database.
        /// </summary>
        public bool lsSpravka
        {
            get { return (iFlag2 & 1) != 0; }
            set
            {
                int i = 1;
                if (value)
                    iFlag2 = iFlag2 | i;
                else
                    iFlag2 = iFlag2 & ~i;
            }
        }

        /// <summary>
        /// Assigning here also overwrites lsSpravka, since that flag lives in bit value 1 of this
        /// integer.
        /// </summary>
        public int flag2
        {
            get { return iFlag2; }
            set { iFlag2 = value; }
        }

        #endregion

        public string ime
        {
            get { return sIme; }
            set { sIme = value; }
        }

        public List<OS_pole> poleta
        {
            get { return lstPoleta; }
            set { }
        }

        public int razredka
        {
            get { return iRazr; }
            set { iRazr = value; }
        }

        public string razdelitelKoloni
        {
            get { return sRazdKoloni; }
            set { sRazdKoloni = value; }
        }

        public string ogranichitelLqvo
        {
            get { return sOgrLqvo; }
            set { sOgrLqvo = value; }
        }

        public string ogranichitelDqsno
        {
            get { return sOgrDqsno; }
            set { sOgrDqsno = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the template row by id, then fills lstPoleta through OS_pole.PopalniSpisak. The
        /// field list is filled even when the row is missing or the read fails, in which case the
        /// id is already -1.
        /// </summary>
        private void Zaredi()
        {
            SqlConnection cnSQL = new SqlConnection(Global.strPredprConn);
            SqlCommand cmSQL = new SqlCommand("select * from obsti_spravki where os_id = " + iOS_id, cnSQL);
            
            try
            {
                cnSQL.Open();
                SqlDataReader drSQL = cmSQL.ExecuteReader();
                // Only the first matching row is read.
                if (drSQL.Read())
                {
                    sIme = drSQL["os_ime"].ToString();
                    // These casts throw on a NULL column. The catch then shows the message and
                    // sets the id to -1, while fields assigned before the failing line keep their
                    // new values.
                    iFlag1 = (int)drSQL["os_flag1"];
                    iFlag2 = (int)drSQL["os_flag2"];
                    sRazdKoloni = drSQL["os_razd_koloni"].ToString();
                    sOgrLqvo = drSQL["os_lqvo"].ToString();
                    sOgrDqsno = drSQL["os_dqsno"].ToString();
                    iRazr = (int)drSQL["os_razredka"];
                }
                else
                    iOS_id = -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ObstaSpravka(os_id)", MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                iOS_id = -1;
            }
            finally
            {
                cnSQL.Close();
            }
            OS_pole.PopalniSpisak(this, lstPoleta);
        }

        /// <summary>
        /// Lets anything that formats the object as text show the template name.
        /// </summary>
        public override string ToString()
        {
            return sIme;
        }

        public bool DobaviDB()
        {
            if (iOS_id > 0)
                return ObnoviDB();

            SqlConnection cnSQL = new SqlConnection(Global.strPredprConn);
            SqlCommand cmSQL = new SqlCommand("sp_InsertObstaSpravka", cnSQL);
            cmSQL.CommandType = CommandType.StoredProcedure;

            cmSQL.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmSQL.Parameters.AddWithValue("@ime", sIme);
            cmSQL.Parameters.AddWithValue("@flag1", iFlag1);
            cmSQL.Parameters.AddWithValue("@flag2", iFlag2);
            cmSQL.Parameters.AddWithValue("@razd", sRazdKoloni);
            cmSQL.Parameters.AddWithValue("@lqvo", sOgrLqvo);
            cmSQL.Parameters.AddWithValue("@dqsno", sOgrDqsno);
            cmSQL.Parameters.AddWithValue("@razredka", iRazr);
            
            try
            {
                cnSQL.Open();
                cmSQL.ExecuteNonQuery();
                // Read only after ExecuteNonQuery, when the output value has been filled.
                iOS_id = (int)cmSQL.Parameters["@id"].Value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ObstaSpravka::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // -1 marks the failed insert; a later call to DobaviDB or ObnoviDB tries the
                // insert again.
                iOS_id = -1;
                return false;
            }
            finally
            {
                cnSQL.Close();
            }
            return true;
        }

        /// <summary>
        /// Deletes only the obsti_spravki row for this id. An id below 1 means nothing was stored,
        /// which counts as success. The id is left unchanged after deleting.
        /// </summary>
        public bool IztriiDB()
        {
            if (iOS_id < 1)
                return true;

            SqlConnection cnSQL = new SqlConnection(Global.strPredprConn);
            SqlCommand cmSQL = new SqlCommand("delete from obsti_spravki where os_id = " + iOS_id, cnSQL);

            try
            {
                cnSQL.Open();
                cmSQL.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ObstaSpravka::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cnSQL.Close();
            }
            return true;
        }

        /// <summary>
        /// Updates every stored column of the row whose os_id equals the current id; a non-positive
        /// id goes to DobaviDB instead. Null strings are sent as empty strings.
        /// </summary>
        public bool ObnoviDB()
        {
            if (iOS_id < 1)
                return DobaviDB();

            SqlConnection cnSQL = new SqlConnection(Global.strPredprConn);
            SqlCommand cmSQL = new SqlCommand();
            cmSQL.Connection = cnSQL;
            cmSQL.CommandText = "update obsti_spravki set os_ime = @ime" +
                      ", os_flag1 = @flag1" +
                      ", os_flag2 = @flag2" +
                      ", os_razd_koloni = @razd" +
                      ", os_lqvo = @lqvo" +
                      ", os_dqsno = @dqsno" +
                      ", os_razredka = @razredka" +
                      " where os_id = @id";
            cmSQL.Parameters.AddWithValue("@ime", sIme ?? "");
            cmSQL.Parameters.AddWithValue("@flag1", iFlag1);
            cmSQL.Parameters.AddWithValue("@flag2", iFlag2);
            cmSQL.Parameters.AddWithValue("@razd", sRazdKoloni ?? "");
            cmSQL.Parameters.AddWithValue("@lqvo", sOgrLqvo ?? "");
            cmSQL.Parameters.AddWithValue("@dqsno", sOgrDqsno ?? "");
            cmSQL.Parameters.AddWithValue("@razredka", iRazr);
            cmSQL.Parameters.AddWithValue("@id", iOS_id);

            try
            {
                cnSQL.Open();
                cmSQL.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ObstaSpravka::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cnSQL.Close();
            }
            return true;
        }

        /// <summary>
        /// Rewrites the field list under the current id, so for a new template DobaviDB must
        /// succeed first, as Paste does.
        /// </summary>
        public bool ObnoviPoletaDB()
        {
            SqlConnection cnSQL = new SqlConnection(Global.strPredprConn);
            // The field list is replaced wholesale: all existing rows for this template are
            // deleted first, then the list is written again. The delete and the inserts share one
            // transaction, so a failure part way leaves the stored rows as they were.
            SqlCommand cmSQL = new SqlCommand("delete from os_poleta where os_id = " + iOS_id, cnSQL);
            
            try
            {
                cnSQL.Open();
                SqlTransaction trSQL = cnSQL.BeginTransaction();
                cmSQL.Transaction = trSQL;
                cmSQL.ExecuteNonQuery();
                // An empty list leaves the template with no stored field rows after the delete.
                foreach (OS_pole op in lstPoleta)
                {
                    // The insert names no columns, so the eleven values must follow the column
                    // order of os_poleta.
                    cmSQL.CommandText = "insert into os_poleta values(@os_id, @nomer, @flag, @zaglavie, @zaglavie2, @iztochnik, @shirina, @drugi, @operator, @stoinost, @tip)";
                    // The same command object is reused for the delete and every insert, so the
                    // previous row's parameters are cleared before the new ones are added.
                    cmSQL.Parameters.Clear();
                    cmSQL.Parameters.AddWithValue("@os_id", iOS_id);
                    cmSQL.Parameters.AddWithValue("@nomer", op.nomer);
                    cmSQL.Parameters.AddWithValue("@flag", op.flag);
                    cmSQL.Parameters.AddWithValue("@zaglavie", (object)op.zaglavie ?? "");
                    cmSQL.Parameters.AddWithValue("@zaglavie2", (object)op.zaglavie2 ?? "");
                    // A field without a source is stored as NULL, otherwise by its piID. Text
                    // values fall back to empty strings, and drugi and tip are stored as their
                    // integer values.
                    cmSQL.Parameters.AddWithValue("@iztochnik", op.iztochnik == null ? (object)DBNull.Value : op.iztochnik.piID);
                    cmSQL.Parameters.AddWithValue("@shirina", op.shirina);
                    cmSQL.Parameters.AddWithValue("@drugi", (int)op.drugi);
                    cmSQL.Parameters.AddWithValue("@operator", (object)op.operatorSravnenie ?? "");
                    cmSQL.Parameters.AddWithValue("@stoinost", (object)op.stoinostSravnenie ?? "");
                    cmSQL.Parameters.AddWithValue("@tip", (int)op.tip);
                    cmSQL.ExecuteNonQuery();
                }
                trSQL.Commit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ObstaSpravka::ObnoviPoletaDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cnSQL.Close();
            }
            return true;
        }

        /// <summary>
        /// Adds one fully loaded template per matching id to spisak. obsti_ls = true selects rows
        /// whose os_flag2 bit value 1 is clear (lsSpravka false); false selects rows where it is
        /// set. Each item is loaded by the id constructor on its own connection, so it also reads
        /// its field list, and a load error there shows its own message without stopping the loop.
        /// </summary>
        public static void PopalniSpisak(IList spisak, bool obsti_ls)
        {
            SqlConnection cnSQL = new SqlConnection(Global.strPredprConn);
            SqlCommand cmSQL = new SqlCommand("select os_id from obsti_spravki where os_flag2 & 1 = " + (obsti_ls ? "0" : "1"), cnSQL);

            try
            {
                cnSQL.Open();
                SqlDataReader drSQL = cmSQL.ExecuteReader();
                while (drSQL.Read())
                {
                    ObstaSpravka os = new ObstaSpravka((int)drSQL[0]);
                    spisak.Add(os);
                }
            }
            catch (Exception ex)
            {
                // Items added before the error stay in spisak.
                MessageBox.Show(ex.Message, "ObstaSpravka::Popalnispisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cnSQL.Close();
            }
        }
        #endregion

        #region IPaste Members

        /// <summary>
        /// Works on this instance itself, not a copy. The id is reset to 0 so DobaviDB inserts a
        /// new row, the name gets the prefix, and the fields are written again under the new id.
        /// Returns the same object on success or null if either step fails, and on failure the
        /// object keeps the prefixed name. param is not used.
        /// </summary>
        public object Paste(object param)
        {
            ObstaSpravka os = this;
            os.iOS_id = 0;
            os.sIme = "Копие на " + os.sIme;
            if (os.DobaviDB() && os.ObnoviPoletaDB())
                return os;
            
            return null;
        }

        #endregion
    }
}
