/*
 * Imports a comma-separated text file of values into the database for one chosen item, all inside
 * one SQL transaction. On load the form fills the combo box from a filtered item collection, and
 * the browse button records the chosen path. OK checks the inputs, then reads the file line by
 * line. The first field of each line is looked up as a service number, EGN or project code to find
 * a kad_id and then a schetovodna row for the working month. DobaviPero then writes the remaining
 * fields into schet_pera, either directly or through the Tip10, Tip42 and Tip46 classes. The
 * commit runs only after the loop finishes, so any return from inside it leaves nothing committed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    public partial class FrmVanshniDanni : Form
    {
        /// <summary>
        /// Path from the file dialog. bOK_Click falls back to the text box when this is empty and
        /// clears it when the file is missing, so a typed path is read again on the next OK. A
        /// browsed path still wins over later edits to the text box.
        /// </summary>
        private string sIzbranFile;
        /// <summary>
        /// bOK_Click and DobaviPero index this with cbPero.SelectedIndex, so they rely on the combo
        /// holding its items in the same order.
        /// </summary>
        private PeroCollection pera;

        public FrmVanshniDanni()
        {
            InitializeComponent();
        }

        private void FrmVanshniDanni_Load(object sender, EventArgs e)
        {
            // Only these ten types are kept, and DobaviPero has a case for each one. A type added
            // here without a matching case there gets no write, yet DobaviPero still returns true.
            pera = new PeroCollection(TipPeroCollection.vsichki).
                PeraPoTip(new TIP_PERO[] { TIP_PERO.t05_IZVTRUD_TYPE, TIP_PERO.t06_TIP6_TYPE,
                    TIP_PERO.t07_TIP7_TYPE, TIP_PERO.t10_ZAR_TYPE, TIP_PERO.t34_DETNADB_TYPE, TIP_PERO.t71_TIP71_TYPE,
                    TIP_PERO.t42_AVANS_TYPE, TIP_PERO.t46_TIP46_TYPE, TIP_PERO.t55_PZ_TYPE,
                    TIP_PERO.t49_BEZKP_TYPE });

            pera.PopalniSpisak(cbPero.Items);
        }

        private void bIzberi_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofDialog = new OpenFileDialog();
            ofDialog.DefaultExt = "txt";
            ofDialog.Filter = "Текстови файлове|*.txt|Всички файлове|*.*";
            ofDialog.Title = "Файл с външни данни";
            // RestoreDirectory puts the process current directory back after the dialog closes, so
            // the next browse starts from the same folder.
            ofDialog.InitialDirectory = Environment.CurrentDirectory;
            ofDialog.RestoreDirectory = true;
                
            // Cancelling leaves the earlier path and text box unchanged.
            if (ofDialog.ShowDialog() != DialogResult.OK)
                return;

            sIzbranFile = ofDialog.FileName;
            eFile.Text = sIzbranFile;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // bOK has DialogResult.OK, so a click would close the form. Resetting it to None keeps
            // the form open for the missing choice or path.
            if (cbPero.SelectedIndex == -1 || eFile.Text == "")
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            if (string.IsNullOrEmpty(sIzbranFile))
                sIzbranFile = eFile.Text;
            if (!File.Exists(sIzbranFile))
            {
                MessageBox.Show(this, "Файлът " + sIzbranFile + " не съществува!",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Clearing the path makes the next OK read eFile.Text again.
                sIzbranFile = null;
                eFile.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }
            // Moves the progress label beside the checked radio button so the current key appears
            // on that row. The X position always comes from rbSlNo.
            if (rbSlNo.Checked)
                lSlNo.Location = new Point(rbSlNo.Location.X + rbSlNo.Width, rbSlNo.Location.Y);
            else if (rbEgn.Checked)
                lSlNo.Location = new Point(rbSlNo.Location.X + rbSlNo.Width, rbEgn.Location.Y);
            else
                lSlNo.Location = new Point(rbSlNo.Location.X + rbSlNo.Width, rbProekt.Location.Y);

            // Both the reader and the connection are disposed on every return. Disposing the
            // connection with the transaction still open leaves its work uncommitted.
            using (StreamReader sReader = new StreamReader(sIzbranFile))
            {
                SqlConnection conn;
                
                using (conn = new SqlConnection(Global.strPredprConn))
                {
                    try
                    {
                        // A failed open shows the exception message and abandons the import before
                        // any line is read.
                        conn.Open();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // One transaction covers the whole file. Every command below joins it,
                    // including those in DobaviPero, which takes its connection from
                    // trans.Connection.
                    SqlTransaction trans = conn.BeginTransaction("vanshniTrans");

                    // Peek returns -1 only at end of stream, so a last line without a trailing
                    // newline is still read.
                    while (sReader.Peek() != -1)
                    {
                        string red = sReader.ReadLine();
                        // Field 0 is the lookup key and the later fields go to DobaviPero. For
                        // example, "1234,150.50" gives key "1234" and value "150.50".
                        string[] danni = red.Split(',');
                        // A line with fewer than two fields, including an empty one (which splits
                        // into a single empty field), asks the user. Yes skips the line; No
                        // returns without committing.
                        if (danni.Length < 2)
                            if (MessageBox.Show(this, red + "\n\nИскате ли да продължите?",
                                "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                continue;
                            else
                                return;

                        if (rbSlNo.Checked)
                            lSlNo.Text = "Служебен номер: " + danni[0];
                        else if (rbEgn.Checked)
                            lSlNo.Text = "Егн: " + danni[0];
                        else
                            lSlNo.Text = "Проект: " + danni[0];
                        // Lets the label repaint during this synchronous loop. It also processes
                        // any other pending window messages.
                        Application.DoEvents();

                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = conn;
                        cmd.Transaction = trans;

                        // The radio button picks which kadri column the key is matched against.
                        // k_data_promqna must fall between Global.rabMesec and the last day of
                        // that month, which comes from DaysInMonth (29 for a leap-year February).
                        if (rbSlNo.Checked)
                            cmd.CommandText = "select kad_id from kadri where k_slno = @kod" +
                                " and k_data_promqna between '" + Global.rabMesec.ToString("MM-dd-yyyy") +
                                "' and '" + new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)).ToString("MM-dd-yyyy") + "'";
                        else if (rbEgn.Checked)
                            cmd.CommandText = "select kad_id from kadri where k_egn = @kod" +
                                " and k_data_promqna between '" + Global.rabMesec.ToString("MM-dd-yyyy") +
                                "' and '" + new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)).ToString("MM-dd-yyyy") + "'";
                        else
                            cmd.CommandText = "select kad_id from kadri where k_proekt = @kod" +
                                " and k_data_promqna between '" + Global.rabMesec.ToString("MM-dd-yyyy") +
                                "' and '" + new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)).ToString("MM-dd-yyyy") + "'";
                        // Only the key goes in as a parameter; the date bounds are part of the
                        // query text.
                        cmd.Parameters.AddWithValue("@kod", danni[0]);

                        // ExecuteScalar returns the first column of the first row, so when several
                        // kadri rows match only one kad_id is used. Null means no match.
                        object dann = cmd.ExecuteScalar();

                        if (dann == null)
                            if (MessageBox.Show(this, "Не е намерен служител " + (rbSlNo.Checked ? "със служебен номер " : " с егн ") +
                                danni[0] + ".\n\nИскате ли да продължите?",
                                "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                continue;
                            else
                                return;

                        int kad_id = Convert.ToInt32(dann.ToString());

                        // Selects every schetovodna row for this employee in the working month.
                        cmd.CommandText = "select kad_id, schet_id, do_data from schetovodna where kad_id = " + kad_id
                            + " and rab_mesec = '" + Global.rabMesec.ToString("MM-dd-yyyy") + "'";

                        SqlDataReader rdr = cmd.ExecuteReader();
                        int schet_id = 0;
                        DateTime do_data;
                        // Each row overwrites schet_id, and the loop stops at the first row whose
                        // do_data IsUvo rejects. If IsUvo accepts every row, the last row read is
                        // kept. A new NazUvoPeriodCollection is built for each row.
                        while (rdr.Read())
                        {
                            do_data = (DateTime)rdr[2];
                            schet_id = (int)rdr[1];
                            if (!new NazUvoPeriodCollection(kad_id).IsUvo(do_data))
                                break;
                        }
                        // The reader has to be closed before the connection runs another command,
                        // because a connection allows only one open reader unless multiple active
                        // result sets are enabled.
                        rdr.Close();

                        // With no schetovodna row for the month, schet_id stays 0 and the line is
                        // skipped without a message.
                        if (schet_id <= 0)
                            continue;


                        // A false result means the user stopped or a write failed, and the method
                        // returns before Commit.
                        if (!DobaviPero(kad_id, schet_id, pera[cbPero.SelectedIndex], red, danni, trans))
                            return;
                    }
                    
                    trans.Commit();
                    conn.Close();
                        
                }
            }
        }

        /// <summary>
        /// Writes one line's values for the chosen item under trans. It returns false only when the
        /// user answers No or a Tip object's write fails. After a parse failure answered Yes it
        /// breaks out and returns true, so that line is skipped. The switch reads
        /// pera[cbPero.SelectedIndex] rather than the pero parameter; bOK_Click passes the same
        /// element.
        /// </summary>
        private bool DobaviPero(int kad_id, int schet_id, Pero pero,
            string red, string[] danni, SqlTransaction trans)
        {
            // Shared parse targets, reused by several cases.
            int iZnak = 0;
            decimal dZnak = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            switch (pera[cbPero.SelectedIndex].tipPero)
            {
                case TIP_PERO.t05_IZVTRUD_TYPE:
                    int int1 = 0;
                    decimal double2 = 0;

                    // t05 accepts two fields (value only, with int1 and double2 left at 0) or at
                    // least four (value, integer, decimal). Exactly three fails. For example,
                    // "1234,100" stores 100, 0, 0, and "1234,100,5,20.5" stores 100, 5, 20.5.
                    if (!decimal.TryParse(danni[1], out dZnak) ||
                            danni.Length > 2 && (danni.Length < 4 || !int.TryParse(danni[2], out int1) ||
                                !decimal.TryParse(danni[3], out double2)))
                        if (MessageBox.Show(this, red + "\n\nИскате ли да продължите?",
                            "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            break;
                        else
                            return false;

                    // Parses again the same fields TryParse already accepted, so the values match.
                    if (danni.Length > 2)
                    {
                        int1 = int.Parse(danni[2]);
                        double2 = decimal.Parse(danni[3]);
                    }

                    // Upsert keyed on pero_id and schet_id. When no id is found the row is
                    // inserted; otherwise it is updated in place.
                    cmd.CommandText = "select id from schet_pera where pero_id = " + pero.peroId.ToString() +
                        " and schet_id = " + schet_id.ToString();
                    if (cmd.ExecuteScalar() == null)
                        cmd.CommandText = "insert into schet_pera (pero_id, schet_id, double1, double2, int1) " +
                            "values (" + pero.peroId.ToString() + ", " + schet_id.ToString() + ", " + 
                            dZnak.ToString() + ", " + double2.ToString() + ", " + int1 + ")";
                    else
                        cmd.CommandText = "update schet_pera set double1 = " + dZnak.ToString() +
                            ", double2 = " + double2.ToString() + ", int1 = " + int1 + 
                            " where pero_id = " + pero.peroId.ToString() +
                            " and schet_id = " + schet_id.ToString();
                    cmd.ExecuteNonQuery();
                    break;
                case TIP_PERO.t34_DETNADB_TYPE:
                    int int2;
                    // t34 needs three integer fields: the count and a flag. Any nonzero flag is
                    // stored as 1. For example, "1234,2,5" stores int1 2 and int2 1.
                    if (danni.Length < 3 || !int.TryParse(danni[1], out iZnak) || !int.TryParse(danni[2], out int2))
                        if (MessageBox.Show(this, red + "\n\nИскате ли да продължите?",
                            "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            break;
                        else
                            return false;
                    // A count of zero or less writes nothing and leaves any existing row
                    // unchanged.
                    if (iZnak <= 0)
                        break;
                    cmd.CommandText = "select int1 from schet_pera where schet_id = " + schet_id.ToString() +
                       " and pero_id = " + pero.peroId.ToString();
                    if (cmd.ExecuteScalar() != null)
                        cmd.CommandText = "update schet_pera set int1 = " + iZnak.ToString() + ", int2 = " +
                            ((int2 == 0) ? "0" : "1") + " where schet_id = " + schet_id.ToString() +
                            " and pero_id = " + pero.peroId.ToString();
                    else
                        cmd.CommandText = "insert into schet_pera (pero_id, schet_id, int1, int2) values (" +
                            pero.peroId.ToString() + ", " + schet_id.ToString() + ", " + iZnak.ToString() +
                            ", " + ((int2 == 0) ? "0" : "1") + ")";
                    cmd.ExecuteNonQuery();
                    break;
                // These three types share a single-value upsert into double1. danni[1] always
                // exists because bOK_Click skips lines with fewer than two fields.
                case TIP_PERO.t06_TIP6_TYPE:
                case TIP_PERO.t07_TIP7_TYPE:
                case TIP_PERO.t71_TIP71_TYPE:
                    if (!decimal.TryParse(danni[1], out dZnak))
                        if (MessageBox.Show(this, red + "\n\nИскате ли да продължите?",
                            "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            break;
                        else
                            return false;
                    cmd.CommandText = "select id from schet_pera where pero_id = " + pero.peroId.ToString() +
                        " and schet_id = " + schet_id.ToString();
                    if (cmd.ExecuteScalar() == null)
                    {
                        cmd.CommandText = "insert into schet_pera (pero_id, schet_id, double1) values (" + pero.peroId.ToString() +
                            ", " + schet_id.ToString() + ", " + dZnak.ToString() + ")";
                        cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        cmd.CommandText = "update schet_pera set double1 = " + dZnak.ToString() + " where pero_id = " +
                            pero.peroId.ToString() + " and schet_id = " + schet_id.ToString();
                        cmd.ExecuteNonQuery();
                    }
                    break;
                case TIP_PERO.t10_ZAR_TYPE:
                    // t10 needs a decimal sum and an integer day count.
                    if (danni.Length < 3 || !decimal.TryParse(danni[1], out dZnak) ||
                            !int.TryParse(danni[2], out iZnak))
                        if (MessageBox.Show(this, red + "\n\nИскате ли да продължите?",
                           "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            break;
                        else
                            return false;
                    Tip10 tPero10 = new Tip10(pero.peroId, schet_id);
                    tPero10.sumaZaMesec = dZnak;
                    tPero10.otraboteniDni = iZnak;
                    // Tip10 updates when schetovodna.pera already holds this item and adds
                    // otherwise.
                    if (tPero10.schetovodna.pera.SadarjaPero(tPero10))
                    {
                        if (!tPero10.ObnoviDB(trans))
                        {
                            // A failed write rolls back the whole transaction, which discards
                            // every earlier line. Returning false makes bOK_Click return before
                            // Commit, which could not run on a rolled-back transaction.
                            trans.Rollback();
                            return false;
                        }
                    }
                    else
                        if (!tPero10.DobaviDB(trans))
                        {
                            trans.Rollback();
                            return false;
                        }
                    break;
                case TIP_PERO.t42_AVANS_TYPE:
                    Tip42 tPero42 = new Tip42(pero.peroId, schet_id);
                    // A failed parse skips the line or stops the import; nothing is stored for it.
                    if (!decimal.TryParse(danni[1], out dZnak))
                    {
                        if (MessageBox.Show(this, red + "\n\nИскате ли да продължите?",
                           "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            break;
                        else
                            return false;
                    }
                    // Follows the same update-or-add and rollback pattern as Tip10, with the
                    // amount going to sumaTekMesec.
                    tPero42.sumaTekMesec = dZnak;
                    if (tPero42.schetovodna.pera.SadarjaPero(tPero42))
                    {
                        if (!tPero42.ObnoviDB(trans))
                        {
                            trans.Rollback();
                            return false;
                        }
                    }
                    else
                        if (!tPero42.DobaviDB(trans))
                        {
                            trans.Rollback();
                            return false;
                        }
                    break;
                case TIP_PERO.t46_TIP46_TYPE:
                    Tip46 tPero46 = new Tip46(pero.peroId, schet_id);                    
                    if (!decimal.TryParse(danni[1], out dZnak))
                    {
                        if (MessageBox.Show(this, red + "\n\nИскате ли да продължите?",
                           "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            break;
                        else
                            return false;
                    }
                    // Same pattern again; the amount goes to suma.
                    tPero46.suma = dZnak;
                    if (tPero46.schetovodna.pera.SadarjaPero(tPero46))
                    {
                        if (!tPero46.ObnoviDB(trans))
                        {
                            trans.Rollback();
                            return false;
                        }
                    }
                    else
                        if (!tPero46.DobaviDB(trans))
                        {
                            trans.Rollback();
                            return false;
                        }
                    break;
                case TIP_PERO.t55_PZ_TYPE:
                // Same single-value double1 upsert as the t06, t07 and t71 case.
                case TIP_PERO.t49_BEZKP_TYPE:
                    if (!decimal.TryParse(danni[1], out dZnak))
                    {
                        if (MessageBox.Show(this, red + "\n\nИскате ли да продължите?",
                            "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            break;
                        else
                            return false;
                    }
                    cmd.CommandText = "select id from schet_pera where pero_id = " + pero.peroId.ToString() +
                        " and schet_id = " + schet_id.ToString();
                    if (cmd.ExecuteScalar() == null)
                    {
                        cmd.CommandText = "insert into schet_pera (pero_id, schet_id, double1) values (" + pero.peroId.ToString() +
                            ", " + schet_id.ToString() + ", " + dZnak.ToString() + ")";
                        cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        cmd.CommandText = "update schet_pera set double1 = " + dZnak.ToString() + " where pero_id = " +
                            pero.peroId.ToString() + " and schet_id = " + schet_id.ToString();
                        cmd.ExecuteNonQuery();
                    }
                    break;
            }
            // Also returned for a line skipped after a Yes answer, so the import goes on with the
            // next line.
            return true;
        }
    }
}
