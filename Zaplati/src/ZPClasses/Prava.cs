/*
 * Loads one row of the dostap table, matched on a user string and a predpriqtie string, and keeps
 * it as an admin flag plus two 16-bit masks, prava and prava2. Each Boolean flag property except
 * administrator and SSOtvarqne reads or writes one bit of iPrava, and its getter also returns true
 * whenever bAdmin is set. The setters change only the in-memory fields; nothing here writes them
 * back to the database.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Zaplati.ZPClasses
{
    public class Prava
    {
        private Boolean bAdmin;	        //za admin
        private UInt16 iPrava;	        // za ostanali
        private UInt16 iPrava2;
        private Boolean bSSOtvarqne;


        /// <summary>
        /// If no row matches, the fields keep their defaults: bAdmin false and both masks 0, so
        /// every flag reads false. An error part way through leaves whatever was set before it.
        /// </summary>
        public Prava(String potrebitel, String predpriqtie)
        {
            SqlConnection mainConn = new SqlConnection(Zaplati.ZPGlobal.Global.strMainConn); //Global
            SqlCommand mainComm = new SqlCommand();
            mainComm.Connection = mainConn;
            mainComm.CommandText = "select dostap_tip, prava, prava2 from dostap where p_ime = @p_ime and predpriqtie = @predpriqtie";
            // A null argument is sent as an empty string rather than DBNull, so the query still
            // runs and can only match rows with empty keys.
            mainComm.Parameters.AddWithValue("@p_ime", potrebitel ?? "");
            mainComm.Parameters.AddWithValue("@predpriqtie", predpriqtie ?? "");
            SqlDataReader rdr;
            try
            {
                mainConn.Open();
                rdr = mainComm.ExecuteReader();
                if (rdr.Read())
                {
                    // dostap_tip 0 marks an administrator and any other value clears the flag; the
                    // cast expects an int column.
                    if (((int)rdr[0]) == 0)
                        bAdmin = true;
                    else
                        bAdmin = false;

                    // Parsing through ToString accepts any numeric column type but only values
                    // 0..65535; a larger value throws OverflowException, and DBNull becomes an
                    // empty string that throws FormatException, both ending in the catch below.
                    iPrava = UInt16.Parse(rdr[1].ToString());
                    iPrava2 = UInt16.Parse(rdr[2].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Prava", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                mainConn.Close();
            }
        }

        public Boolean administrator
        {
            get
            {
                return bAdmin;
            }
            set
            {
                bAdmin = value;
            }
        }
        public UInt16 prava
        {
            get
            {
                return iPrava;
            }
        }
        public UInt16 prava2
        {
            get
            {
                return iPrava2;
            }
        }

        public Boolean kadRedak
        {
            get
            {
                // Example: with iPrava 0x0005 this reads true, kadNaz reads false and schetRedak
                // reads true; with bAdmin set, all of them read true whatever the bits are.
                return bAdmin || ((iPrava & 0x0001) != 0);
            }
            set
            {
                UInt16 mask = 0x0001;

                // ~ promotes the mask to int, hence the cast back to UInt16. Example: setting
                // kadNaz on 0x0005 gives 0x0007, and clearing this bit on 0x0007 gives 0x0006.
                // Clearing a bit has no visible effect while bAdmin is true.
                if (value == true)
                    iPrava |= mask;
                else
                    iPrava &= (UInt16)~mask;
            }
        }
        public Boolean kadNaz
        {
            get
            {
                return bAdmin || ((iPrava & 0x0002) != 0);
            }
            set
            {
                UInt16 mask = 0x0002;

                if (value == true)
                    iPrava |= mask;
                else
                    iPrava &= (UInt16)~mask;
            }
        }
        public Boolean schetRedak
        {
            get
            {
                return bAdmin || ((iPrava & 0x0004) != 0);
            }
            set
            {
                UInt16 mask = 0x0004;

                if (value == true)
                    iPrava |= mask;
                else
                    iPrava &= (UInt16)~mask;
            }
        }

        public Boolean SSRedak
        {
            get
            {
                return bAdmin || ((iPrava & 0x0010) != 0); //16
            }
            set
            {
                UInt16 mask = 0x0010;

                if (value == true)
                    iPrava |= mask;
                else
                    iPrava &= (UInt16)~mask;
            }
        }
        /// <summary>
        /// Held in its own field, not loaded by the constructor and not affected by bAdmin, so it
        /// stays false until set.
        /// </summary>
        public Boolean SSOtvarqne
        {
            get
            {
                return bSSOtvarqne;
            }
            set
            {
                bSSOtvarqne = value;
            }
        }

        public Boolean LSRedak
        {
            get
            {
                return bAdmin || ((iPrava & 0x0040) != 0); //64
            }
            set
            {
                UInt16 mask = 0x0040;

                if (value == true)
                    iPrava |= mask;
                else
                    iPrava &= (UInt16)~mask;
            }

        }

        public Boolean smqnaRabMes
        {
            get
            {
                return bAdmin || ((iPrava & 0x0100) != 0); //256
            }
            set
            {
                UInt16 mask = 0x0100;

                if (value == true)
                    iPrava |= mask;
                else
                    iPrava &= (UInt16)~mask;
            }

        }
    }
}
