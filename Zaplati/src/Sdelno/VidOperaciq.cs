/*
 * Keeps the catalogue of operation kinds from sdelno_vid_operaciq in a static dictionary keyed by
 * id, filled on first use of the class and refilled by OpresniVidOperacii. Each instance carries
 * an id and a name, and DobaviDB, ObnoviDB and IztriiDB each write one row on their own connection
 * and then update the dictionary to match. An id below 1 means the kind is not yet saved, and
 * database errors are shown in a message box and returned as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Pechat;

namespace Sdelno
{
    //Vid operaciq

    public class VidOperaciq : OperaciiDB2
    {
        private int iID;
        private string sVid;

        /// <summary>
        /// The id constructor reads names from this cache, and the DB methods keep it matching the
        /// table.
        /// </summary>
        public static Dictionary<int, VidOperaciq> vidoveOperacii;
        /// <summary>
        /// A load error is only shown, leaving the cache empty.
        /// </summary>
        static VidOperaciq()
        {
            vidoveOperacii = new Dictionary<int, VidOperaciq>();
            List<VidOperaciq> vidove = new List<VidOperaciq>();
            PopalniSpisak(vidove);
            foreach (VidOperaciq vop in vidove)
            {
                vidoveOperacii.Add(vop.ID, vop);
            }
        }

        /// <summary>
        /// Leaves iID at 0, marking an unsaved kind that DobaviDB will insert.
        /// </summary>
        public VidOperaciq(string Vid)
        {
            sVid = Vid;
        }

        public VidOperaciq(int id)
        {
            // An id missing from the cache gives iID -1 and an empty name instead of an error.
            if (vidoveOperacii.ContainsKey(id))
            {
                iID = id;
                sVid = vidoveOperacii[id].sVid;

            }
            else
            {
                iID = -1;
                sVid = "";
            }
        }

        private VidOperaciq(SqlDataReader rdr)
        {
            ZarediDanni(rdr);
        }

        public int ID
        {
            get
            {
                return iID;
            }
        }

        public string vid
        {
            get
            {
                return sVid;
            }
            set
            {
                sVid = value;
            }
        }

        private void ZarediDanni(SqlDataReader rdr)
        {
            iID = (int)rdr["vop_id"];
            sVid = rdr["vop_vid"].ToString();
        }

        /// <summary>
        /// Adds one VidOperaciq per row, sorted by name, to any IList; after an error the list
        /// keeps the rows read so far.
        /// </summary>
        public static void PopalniSpisak(System.Collections.IList spisak)
        {
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select vop_id, vop_vid from sdelno_vid_operaciq order by vop_vid", conn);
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    spisak.Add(new VidOperaciq(rdr));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "VidOperaciq::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                conn.Close();
            }
        }

        public static void OpresniVidOperacii()
        {
            // Cleared before reloading, so a failed reload leaves the cache empty or partial.
            vidoveOperacii.Clear();
            List<VidOperaciq> vidove = new List<VidOperaciq>();
            PopalniSpisak(vidove);
            foreach (VidOperaciq vop in vidove)
            {
                vidoveOperacii.Add(vop.ID, vop);
            }
        }

        public override string ToString()
        {
            return sVid;
        }

        /// <summary>
        /// Equality and hash go by id only, so two unsaved kinds with id 0 compare equal whatever
        /// their names.
        /// </summary>
        public override bool Equals(object obj)
        {
            VidOperaciq v = obj as VidOperaciq;
            if (v == null)
            {
                return false;
            }

            return v.iID == this.iID;
        }

        public override int GetHashCode()
        {
            return iID;
        }

        //Добавя в БД вида операция и запомня id-то
        public bool DobaviDB()
        {
            // DobaviDB and ObnoviDB hand off on exclusive tests, id above 0 versus below 1, so
            // neither calls back into the other.
            if (iID > 0)
            {
                return ObnoviDB();
            }
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("insert into sdelno_vid_operaciq values(@vid)"
                + "\r\nselect scope_identity()", conn);
            cmd.Parameters.AddWithValue("@vid", sVid ?? "");
            try
            {
                conn.Open();
                // scope_identity returns a decimal, hence the double cast; the new id and this
                // instance then enter the cache.
                iID = (int)(decimal)cmd.ExecuteScalar();
                vidoveOperacii.Add(iID, this);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "VidOperaciq::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        public bool IztriiDB()
        {
            // An unsaved kind has no row, so deleting it succeeds at once.
            if (iID < 1)
            {
                return true;
            }
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("delete from sdelno_vid_operaciq where vop_id = " + iID.ToString(), conn);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();

                // The cache drops the entry only after the delete succeeds.
                vidoveOperacii.Remove(iID);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "VidOperaciq::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }

        }

        public bool ObnoviDB()
        {
            if (iID < 1)
            {
                return DobaviDB();
            }
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = String.Format("update sdelno_vid_operaciq set vop_vid = @vid where vop_id = {0}", iID);
            cmd.Parameters.AddWithValue("@vid", sVid ?? "");
            cmd.Connection = conn;

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();

                // The entry is replaced by this instance, so later lookups see this object.
                vidoveOperacii[iID] = this;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "VidOperaciq::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
