/*
 * Keeps a list of pictures with descriptions for the current `Global.kad.kadID`, shows one picture
 * at a time, and syncs each change with the `ls_snimka` table. `Zaredi` fills the list from the
 * database, `tekIx` points at the shown entry, and `PokajiSnimka` copies that entry into the
 * picture box and text box. The buttons work on the entry at `tekIx` through the nested `Snimka`
 * class, which tracks its database row by `id`. The form reads its title from `Owner` and casts
 * `Owner` to `FrmLSKarton` on close, so it must be shown with that kind of owner.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using System.IO;
using System.Drawing.Imaging;

namespace Zaplati
{
    public partial class FrmLSSnimka : Form
    {
        /// <summary>
        /// Pictures in database order, with any added in this session appended at the end.
        /// </summary>
        List<Snimka> lstSnimki;
        /// <summary>
        /// Index of the shown picture; it is only read while the list is non-empty, and the
        /// navigation and delete handlers keep it within 0..Count-1.
        /// </summary>
        int tekIx;

        public FrmLSSnimka()
        {
            InitializeComponent();
            lstSnimki = new List<Snimka>();
        }

        private void FrmLSSnimka_Load(object sender, EventArgs e)
        {
            Zaredi();
            // The designer starts the box with StretchImage while rbAuto is checked, so this call
            // sets the mode that matches the checked button (Zoom).
            rbZapalvane_CheckedChanged(this, new EventArgs());
        }

        public void Zaredi()
        {
            lstSnimki.Clear();
            // The index is reset so it cannot point past the end of the reloaded list.
            tekIx = 0;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmdReadSnimation = new SqlCommand("select lss_id, lss_opisanie, lss_snimka from ls_snimka where kad_id = " + Global.kad.kadID, conn);
            try
            {
                conn.Open();
                SqlDataReader readData = cmdReadSnimation.ExecuteReader();
                while (readData.Read())
                {
                    Snimka sn = new Snimka();
                    sn.opisanie = readData[1].ToString();
                    using (MemoryStream mem = new MemoryStream((byte[])readData[2]))
                    using (Image tmp = Image.FromStream(mem))
                    {
                        // Image.FromStream needs its stream for the image's whole life, so the
                        // picture is copied into a new Bitmap, letting both the stream and the
                        // temporary image be disposed.
                        sn.img = new Bitmap(tmp);
                    }
                    sn.id = (int)readData[0];

                    lstSnimki.Add(sn);
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show(this, ex1.Message, "FrmLSSnimka::Zaredi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }

            // The title is copied from the owner form, so this needs Owner to be set.
            Text = Owner.Text;
            PokajiSnimka();
        }

        /// <summary>
        /// With an empty list, the text box is disabled and cleared so that edits cannot reach a
        /// missing entry.
        /// </summary>
        private void PokajiSnimka()
        {
            if (lstSnimki.Count == 0)
            {
                imgSnimka.Image = null;
                eOpisanie.Enabled = false;
                eOpisanie.Text = "";
                return;
            }

            imgSnimka.Image = lstSnimki[tekIx].img;
            eOpisanie.Enabled = true;
            eOpisanie.Text = lstSnimki[tekIx].opisanie;
        }

        private void bPredishna_Click(object sender, EventArgs e)
        {
            // Stops at the first picture.
            if (tekIx == 0 || lstSnimki.Count <= tekIx - 1) return;

            tekIx--;
            PokajiSnimka();
        }

        private void bSledvasta_Click(object sender, EventArgs e)
        {
            // Stops at the last picture, and also when the list is empty, because Count - 1 is
            // then -1.
            if (tekIx >= lstSnimki.Count - 1) return;

            tekIx++;
            PokajiSnimka();
        }

        private void bDobavi_Click(object sender, EventArgs e)
        {
            if (ofdSnimka.ShowDialog(this) != DialogResult.OK) return;

            Image im;
            try
            {
                im = Image.FromStream(ofdSnimka.OpenFile());
            }
            catch (ArgumentException)
            {
                MessageBox.Show(this, "Файлът е с формат, който не се поддържа!", ofdSnimka.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A new picture is stored right away with an empty description, and it is added and
            // shown only if the insert works.
            Snimka sn = new Snimka(im, "");
            if (sn.DobaviDB())
            {
                lstSnimki.Add(sn);
                tekIx = lstSnimki.Count - 1;
                PokajiSnimka();
            }
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            // `ObnoviDB` shows its own error message, so its result is not checked.
            if (lstSnimki.Count == 0) return;

            lstSnimki[tekIx].ObnoviDB();
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            if (lstSnimki.Count == 0) return;

            if (!lstSnimki[tekIx].IztriiDB()) return;

            lstSnimki.RemoveAt(tekIx);
            // The index steps back after a removal. Example: with 3 pictures, deleting index 2
            // shows index 1, while deleting index 0 keeps index 0, which now holds the former
            // second picture.
            if (tekIx > 0) tekIx--;

            PokajiSnimka();
        }

        private void FrmLSSnimka_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((FrmLSKarton)Owner).ckbSnimka.Checked = false;
        }

        /// <summary>
        /// Edits change only the in-memory description, and the Save button writes them. The
        /// handler also runs when `PokajiSnimka` sets the text, which writes back the same value.
        /// </summary>
        private void eOpisanie_TextChanged(object sender, EventArgs e)
        {
            if (lstSnimki.Count == 0) return;

            lstSnimki[tekIx].opisanie = eOpisanie.Text;
        }

        private void rbZapalvane_CheckedChanged(object sender, EventArgs e)
        {
            if (rbZapalvane.Checked) imgSnimka.SizeMode = PictureBoxSizeMode.StretchImage;
            else if (rbCenter.Checked) imgSnimka.SizeMode = PictureBoxSizeMode.CenterImage;
            else if (rbAuto.Checked) imgSnimka.SizeMode = PictureBoxSizeMode.Zoom;
        }

        /// <summary>
        /// Centers the button row and the radio row by the outer form width while keeping their
        /// gaps. With the designer layout, the Add/Delete row is 247 wide (23 to 195+75), so at
        /// Width 400 Add moves to 200 - 123 = 77, Save to 77 + 86 = 163 and Delete to 77 + 172 =
        /// 249.
        /// </summary>
        private void FrmLSSnimka_SizeChanged(object sender, EventArgs e)
        {
            int dobL = bDobavi.Location.X;
            int izkR = bIztrii.Location.X + bIztrii.Width;
            int lenta = izkR - dobL;

            int delta1 = bIztrii.Location.X - bDobavi.Location.X;
            int delta2 = bZapazi.Location.X - bDobavi.Location.X;

            bDobavi.Location = new Point(Width / 2 - lenta / 2, bDobavi.Location.Y);
            bZapazi.Location = new Point(bDobavi.Location.X + delta2, bDobavi.Location.Y);
            bIztrii.Location = new Point(bDobavi.Location.X + delta1, bDobavi.Location.Y);

            // The next and previous buttons sit on either side of the middle, each spaced off by
            // its margin.
            bSledvasta.Location = new Point(Size.Width / 2 + bSledvasta.Margin.Left, bSledvasta.Location.Y);
            bPredishna.Location = new Point(Size.Width / 2 - bPredishna.Width - bPredishna.Margin.Right, bPredishna.Location.Y);

            int lenta1 = rbZapalvane.Location.X + rbZapalvane.Width - rbAuto.Location.X;
            int delta3 = rbCenter.Location.X - rbAuto.Location.X;
            int delta4 = rbZapalvane.Location.X - rbAuto.Location.X;

            rbAuto.Location = new Point(Width / 2 - lenta1 / 2, rbAuto.Location.Y);
            rbCenter.Location = new Point(rbAuto.Location.X + delta3, rbAuto.Location.Y);
            rbZapalvane.Location = new Point(rbAuto.Location.X + delta4, rbAuto.Location.Y);
        }

        private void bExport_Click(object sender, EventArgs e)
        {
            if (lstSnimki.Count == 0 || sfdSnimka.ShowDialog(this) != DialogResult.OK) return;

            lstSnimki[tekIx].ZapaziFile(sfdSnimka.FileName);
        }

        /// <summary>
        /// One stored picture. An `id` of -1 means it has no database row yet.
        /// </summary>
        class Snimka : OperaciiDB2
        {
            public int id;
            public Image img;
            public String opisanie;

            public Snimka(Image i, String opis)
            {
                img = i;
                opisanie = opis;
                id = -1;
            }

            public Snimka()
            {
                id = -1;
                opisanie = "";
            }

            /// <summary>
            /// Inserts the picture as JPEG bytes and takes the new row id from scope_identity. A
            /// picture that already has a row is sent to `ObnoviDB` instead, which updates only the
            /// description. Returns false after showing the error.
            /// </summary>
            public bool DobaviDB()
            {
                if (id >= 0) return ObnoviDB();
                
                List<byte> bytes = new List<byte>();

                using (MemoryStream mem = new MemoryStream())
                {
                    // The image is always encoded as JPEG before storing, whatever format the file
                    // had, which matches the .jpeg export filter.
                    img.Save(mem, ImageFormat.Jpeg);
                    mem.Position = 0;
                    while (mem.Position < mem.Length) bytes.Add((byte)mem.ReadByte());
                }

                SqlConnection conn = new SqlConnection(Global.strPredprConn);
                SqlCommand cmdInsertSnimation = new SqlCommand();
                cmdInsertSnimation.Connection = conn;
                
                cmdInsertSnimation.CommandText = string.Format("insert into ls_snimka values({0}, @opisanie, @bytes); select scope_identity()", Global.kad.kadID);
                cmdInsertSnimation.Parameters.AddWithValue("@opisanie", (object)opisanie ?? DBNull.Value);
                cmdInsertSnimation.Parameters.Add("@bytes", SqlDbType.VarBinary);
                cmdInsertSnimation.Parameters["@bytes"].Value = bytes.ToArray();

                try
                {
                    conn.Open();
                    // scope_identity returns a numeric value, so it is unboxed as decimal before
                    // narrowing to int. A null result leaves id at -1.
                    object retval = cmdInsertSnimation.ExecuteScalar();
                    if (retval != null) id = (int)((decimal)retval);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Snimka::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                finally
                {
                    conn.Close();
                }

                return true;
            }

            public bool IztriiDB()
            {
                // A picture with no row has nothing to delete, so it returns true and the caller
                // just drops it from the list.
                if (id < 0) return true;

                SqlConnection conn = new SqlConnection(Global.strPredprConn);
                SqlCommand cmdDeleteSnimation = new SqlCommand("delete from ls_snimka where lss_id = " + id.ToString(), conn);

                try
                {
                    conn.Open();
                    cmdDeleteSnimation.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Snimka::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                finally
                {
                    conn.Close();
                }

                return true;
            }

            /// <summary>
            /// Writes only the description, never the image bytes. A picture without a row is
            /// inserted instead; the two methods call each other only when `id` points the other
            /// way, so neither call loops.
            /// </summary>
            public bool ObnoviDB()
            {
                if (id < 0) return DobaviDB();

                SqlConnection conn = new SqlConnection(Global.strPredprConn);
                SqlCommand cmdUpdateSnimation = new SqlCommand();
                cmdUpdateSnimation.Connection = conn;
                cmdUpdateSnimation.CommandText = "update ls_snimka set lss_opisanie = @opisanie where lss_id = " + id.ToString();
                cmdUpdateSnimation.Parameters.AddWithValue("@opisanie", (object)opisanie ?? DBNull.Value);

                try
                {
                    conn.Open();
                    cmdUpdateSnimation.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Snimka::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                finally
                {
                    conn.Close();
                }

                return true;
            }

            /// <summary>
            /// Exports the bytes stored in the database rather than the in-memory image, so the
            /// file is the stored JPEG. A picture with no row finds nothing and shows an error, and
            /// all errors are shown in a message box instead of being thrown.
            /// </summary>
            public void ZapaziFile(String filename)
            {
                try
                {
                    SqlConnection conn = new SqlConnection(Global.strPredprConn);
                    SqlCommand cmdReadSnimation = new SqlCommand("select lss_snimka from ls_snimka where lss_id = " + id.ToString(), conn);

                    conn.Open();
                    SqlDataReader readData = cmdReadSnimation.ExecuteReader();
                    if (readData.Read()) File.WriteAllBytes(filename, (byte[])readData[0]);
                    else throw new Exception("Грешка при запазването на снимката!");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Запазване на снимка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
