/*
 * Maps rows of the dog_osn table, each a numeric code and a text, to DogOsn objects and back, and
 * fills a ListBox or ComboBox with those rows. Every DogOsn database routine opens its own
 * SqlConnection from Global.strPredprConn and closes it in finally. None of them throws: an
 * exception is shown in a MessageBox, and the routine returns false or leaves the object zeroed.
 * DobaviDB decides between saving a new row and updating one, handing existing codes to ObnoviDB.
 * SchetPero pairs a Pero with two display strings and uses a flag to choose which one ToString
 * shows.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// A code/text pair mirroring one dog_osn row; the code is the key that the DELETE, the UPDATE
	/// and DobaviDB's first lookup match on.
	/// </summary>
	public class DogOsn:OperaciiDB2
	{

        #region deklaracii

        /// <summary>
        /// Zero means no row: the loading constructor resets to 0 when nothing is found, and
        /// kodSTekst treats any value not above zero as empty.
        /// </summary>
        private int iOsn;
        private string sText;

        #endregion	
        #region potrebiteli

        /// <summary>
        /// The setter stores nothing, so osn can change only through a constructor or Clone.
        /// </summary>
        public int osn
        {
            get { return iOsn;}
            set{}
        }

        public string text 
        {
            get{ return sText;}
            set{}
        }

        /// <summary>
        /// Pads the code to at least two digits: code 5 with text "X" gives "05. X", code 123 gives
        /// "123. X", and code 0 or a negative code gives "".
        /// </summary>
        public string kodSTekst
        {
            get
            {
                if (iOsn > 0) return iOsn.ToString("00") + ". " + sText;
                else return "";
            }
            set {}
        }

        #endregion
        #region konstruktori

        public DogOsn()
        {
            iOsn = 0; sText = "";
        }

        public DogOsn(int kod_osn, string text_osn)
        {
            iOsn = kod_osn;
            sText = text_osn;
        }

        /// <summary>
        /// Looks the code up in dog_osn; a missing row or any exception leaves code 0 and empty
        /// text, and the exception is also reported in a MessageBox.
        /// </summary>
        public DogOsn(int kod_osn)
        {
            System.Data.SqlClient.SqlConnection sqlKon = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            System.Data.SqlClient.SqlCommand sqlZaradi = new System.Data.SqlClient.SqlCommand("SELECT * FROM dog_osn WHERE dog_osn = " + kod_osn.ToString(), sqlKon);
            try
            {
                if (sqlKon.State != System.Data.ConnectionState.Open)
                {
                    sqlKon.Open();
                }
                System.Data.SqlClient.SqlDataReader sqlChetec = sqlZaradi.ExecuteReader();
                // Only the first returned row is read.
                if (sqlChetec.HasRows && sqlChetec.Read())
                {
                    sText = sqlChetec["dog_osn_text"].ToString();
                    // The code is taken back from the row rather than from the argument,
                    // round-tripped through its string form.
                    iOsn = int.Parse(sqlChetec["dog_osn"].ToString());
                }
                else
                {
                    iOsn = 0; sText = "";
                }
            }
            catch (System.Exception e)
            {
                iOsn = 0; sText = "";
                MessageBox.Show(e.Message, "Zaplati.DogOsn.DogOsn(int kod_osn)");
            }
            finally
            {
                sqlKon.Close();
            }
        }

        /// <summary>
        /// Matches on the exact runtime type name, so a class derived from ListBox or ComboBox is
        /// neither cleared nor filled. Any other control gets no items, though the query still
        /// runs. With kodove set, each item uses the same "05. text" form as kodSTekst.
        /// </summary>
        public static void PopylniSpisyk(Control ctrl, bool kodove)
        {
            //izchistvame spiska
            if (ctrl.GetType().Name == "ListBox")
            {
                ((ListBox)(object)ctrl).Items.Clear();
            }
            else if (ctrl.GetType().Name == "ComboBox")
            {
                ((ComboBox)(object)ctrl).Items.Clear();
            }

            System.Data.SqlClient.SqlConnection sqlKon = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            System.Data.SqlClient.SqlCommand sqlPodgotovka = new System.Data.SqlClient.SqlCommand(
                "SELECT dog_osn, dog_osn_text FROM dog_osn ORDER BY dog_osn", sqlKon);
            int kod;

            try
            {
                if (sqlKon.State != System.Data.ConnectionState.Open)
                {
                    sqlKon.Open();
                }

                System.Data.SqlClient.SqlDataReader sqlChetec = sqlPodgotovka.ExecuteReader();

                if (sqlChetec.HasRows)
                {
                    while (sqlChetec.Read())
                    {
                        // A row with a null code or null text is skipped, so the list can hold
                        // fewer items than the table has rows.
                        if (sqlChetec.IsDBNull(0) || sqlChetec.IsDBNull(1)) 
                            { continue; }

                        kod = int.Parse(sqlChetec[0].ToString());
                        if (ctrl.GetType().Name == "ListBox")
                        {
                            if (kodove)
                            {
                                ((ListBox)(object)ctrl).Items.Add(kod.ToString("00") + ". " + sqlChetec[1].ToString());
                            }
                            else
                            {
                                ((ListBox)(object)ctrl).Items.Add(sqlChetec[1].ToString());
                            }
                        }
                        else if (ctrl.GetType().Name == "ComboBox")
                        {
                            if (kodove)
                            {
                                ((ComboBox)(object)ctrl).Items.Add(kod.ToString("00") + ". " + sqlChetec[1].ToString());
                            }
                            else
                            {
                                ((ComboBox)(object)ctrl).Items.Add(sqlChetec[1].ToString());
                            }
                        }
                    }
                }
                sqlChetec.Close();
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "Zaplati.DogOsn.PopylniSpisyk(Control ctrl, bool kodove)");
            }
            finally
            {
                sqlKon.Close();
            }
        }

        #endregion
        #region metodi

        /// <summary>
        /// Three steps on one command. If the code already exists, the result comes from ObnoviDB.
        /// If the text exists under any code, nothing is saved and false is returned. Otherwise a
        /// new row is inserted, and true comes back only if it affected at least one row.
        /// </summary>
        public bool DobaviDB()
        {
            System.Data.SqlClient.SqlConnection sqlKon = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            System.Data.SqlClient.SqlCommand sqlZaradi = new System.Data.SqlClient.SqlCommand(
                "SELECT dog_osn FROM dog_osn WHERE dog_osn=" + this.iOsn.ToString(), sqlKon);

            try
            {
                if (sqlKon.State != System.Data.ConnectionState.Open)
                {
                    sqlKon.Open();
                }

                System.Data.SqlClient.SqlDataReader sqlChetec = sqlZaradi.ExecuteReader();
                if (sqlChetec.HasRows)
                {
                    if (sqlChetec.Read())
                    {
                        if (!System.Convert.IsDBNull(sqlChetec[0]))
                        {
                            // The reader is closed before delegating; ObnoviDB works on its own
                            // connection, and this one is still closed by the finally block.
                            sqlChetec.Close();
                            return ObnoviDB();
                        }
                    }
                }
                sqlChetec.Close();

                sqlZaradi.CommandText = "SELECT dog_osn_text FROM dog_osn WHERE dog_osn_text=@text";
                // This parameter stays in the command's Parameters collection, which is why the
                // INSERT below can use @text without adding it again.
                sqlZaradi.Parameters.AddWithValue("@text", this.sText ?? "");
                sqlChetec = sqlZaradi.ExecuteReader();
                if (sqlChetec.HasRows)
                {
                    if (sqlChetec.Read())
                    {
                        if (!System.Convert.IsDBNull(sqlChetec[0]))
                        {
                            sqlChetec.Close();
                            return false;
                        }
                    }
                }
                sqlChetec.Close();

                sqlZaradi.CommandText = string.Format("INSERT INTO dog_osn (dog_osn, dog_osn_text) VALUES ({0}, @text)", this.iOsn);
                if (sqlZaradi.ExecuteNonQuery() < 1) return false;

            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "DogOsn.DobaviDB()");
                return false;
            }
            finally
            {
                sqlKon.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns true only when at least one row was deleted; a code that is not in the table
        /// returns false without any message.
        /// </summary>
        public bool IztriiDB()
        {
            System.Data.SqlClient.SqlConnection sqlKon = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            System.Data.SqlClient.SqlCommand sqlZaradi = new System.Data.SqlClient.SqlCommand(
                "DELETE FROM dog_osn WHERE dog_osn=" + this.iOsn.ToString(), sqlKon);

            try
            {
                if (sqlKon.State != System.Data.ConnectionState.Open)
                {
                    sqlKon.Open();
                }
                if (sqlZaradi.ExecuteNonQuery() < 1)
                    return false;
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "DogOsn.IztriiDB()");
                return false;
            }
            finally
            {
                sqlKon.Close();
            }
            return true;
        }

        /// <summary>
        /// Refuses the update when any row, this code's own included, already has the same text.
        /// For example, if code 3 is stored with text "A", calling this with (3, "A") finds "A" and
        /// returns false without writing.
        /// </summary>
        public bool ObnoviDB()
        {
            System.Data.SqlClient.SqlConnection sqlKon = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            System.Data.SqlClient.SqlCommand sqlZaradi = new System.Data.SqlClient.SqlCommand(
                "SELECT dog_osn_text FROM dog_osn WHERE dog_osn_text=@text", sqlKon);
            sqlZaradi.Parameters.AddWithValue("@text", this.sText ?? "");

            try
            {
                if (sqlKon.State != System.Data.ConnectionState.Open)
                {
                    sqlKon.Open();
                }

                //za da ne iztrivame ot bazata starata stoinost
                //proveriavme dali ne sme iskali da zamenim stoinost vyv sushtiq
                //s dokument koito sushto sydyrja tazi stoinost

                System.Data.SqlClient.SqlDataReader sqlChetec = sqlZaradi.ExecuteReader();
                if (sqlChetec.HasRows)
                {
                    if (sqlChetec.Read())
                    {
                        if (!System.Convert.IsDBNull(sqlChetec[0]))
                        {
                            sqlChetec.Close();
                            return false;
                        }
                    }
                }
                sqlChetec.Close();

                // Reuses the @text parameter added before the SELECT; the code is formatted into
                // the SQL as an integer.
                sqlZaradi.CommandText = string.Format("UPDATE dog_osn SET dog_osn_text = @text WHERE dog_osn={0}", this.iOsn);
                // False if no row has this code, because then nothing is updated.
                if (sqlZaradi.ExecuteNonQuery() < 1) return false;

            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "DogOsn.ObnoviDB()");
                return false;
            }
            finally
            {
                sqlKon.Close();
            }
            return true;
        }


        /// <summary>
        /// Copies both fields straight across without touching the database, unlike the
        /// single-argument constructor.
        /// </summary>
        public DogOsn Clone()
        {
            DogOsn nov = new DogOsn(); 
            nov.iOsn = iOsn; nov.sText = sText;

            return nov;
        }
        #endregion
    }

    /// <summary>
    /// Display wrapper around a Pero; the pokajiSuma flag decides which of its two strings is the
    /// visible one.
    /// </summary>
    public class SchetPero
    {
        private Pero csPero;
        private string sDanni;
        private string sSuma;
        /// <summary>
        /// When true, ToString returns sSuma and drugText returns sDanni; when false, it is the
        /// other way round. drugText always gives the string that ToString does not.
        /// </summary>
        private bool bSuma;

        public SchetPero(Pero p, string textDanni, string textSuma, bool pokajiSuma)
        {
            csPero = p; sDanni = textDanni; sSuma = textSuma; bSuma = pokajiSuma;
        }

        public Pero pero
        {
            get { return csPero; }
            set { csPero = value; }
        }

        public string danniText
        {
            get { return sDanni; }
            set { sDanni = value; }
        }

        public string sumaText
        {
            get { return sSuma; }
        }

        public string drugText
        {
            get
            {
                if (!bSuma) return sSuma;
                else return sDanni;
            }
        }

        /// <summary>
        /// Delegates through the pero property, so the constructor's Pero must not be null for this
        /// or IsKorekciq.
        /// </summary>
        public bool IsOtsastvie()
        {
            return pero.IsOtsastvie();
        }

        public bool IsKorekciq()
        {
            return pero.IsKorekciq();
        }

        public override string ToString()
        {
            if(!bSuma) return sDanni;
            else return sSuma;
        }

        /// <summary>
        /// Same result as the base implementation; Equals is not overridden either, so both stay
        /// reference-based.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

}
