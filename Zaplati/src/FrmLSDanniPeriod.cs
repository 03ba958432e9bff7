/*
 * Lists, for one field of the current employee, the dates its value changed and each new value.
 * The Load handler picks a SQL query from the field's source. Fields without a source read their
 * history from lichen_systav. Fields of the "Кадрова информация" group read one column of kadri,
 * some joined to a lookup table for a name, and any other source closes the form. Rows are added
 * only when the value differs from the one before, and Refresh repeats the whole load.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.ZPLichenSastav;

namespace Zaplati
{
    public partial class FrmLSDanniPeriod : Form
    {
        /// <summary>
        /// Field whose history is shown; it is set once in the constructor and read on every load.
        /// </summary>
        private LS_pole lsPole;

        public FrmLSDanniPeriod(LS_pole pole)
            : base()
        {
            this.InitializeComponent();

            lsPole = pole;
        }

        private void FrmLSDanniPeriod_Load(object sender, EventArgs e)
        {
            // The title is the name in Global.kad[0], followed by the field code in angle brackets
            // and the field's name.
            Text = Global.kad[0].ime + ": <" + lsPole.kod.ToString() +
                    "> " + lsPole.ime;
            // Clearing first lets a repeated load through Refresh rebuild the list instead of
            // appending to it.
            lstDanni.Items.Clear();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // Every query below filters by @kadId, so this parameter is added before the branch;
            // @poleId is only needed by the lichen_systav query.
            cmd.Parameters.AddWithValue("@kadId", Global.kad.kadID);

            try
            {
                conn.Open();
                // A piID of 0 sends the read to lichen_systav, where values are kept per field id
                // and employee.
                if (lsPole.iztochnik.piID == 0)
                {
                    cmd.Parameters.AddWithValue("@poleId", lsPole.poleID);
                    cmd.CommandText = "select ls_data_promqna, ls_danni from lichen_systav " +
                        "where ls_pole_id = @poleId and kad_id = @kadId";
                }
                else
                {
                    switch (lsPole.iztochnik.grupa)
                    {
                    case "Кадрова информация":
                        // Template for the plain cases: {0} is replaced by a fixed column name of
                        // kadri and never by user input.
                        string s = "select k_data_promqna, {0} from kadri where kad_id = @kadId";
                        switch (lsPole.iztochnik.poleIx)
                        {
                        case 23: cmd.CommandText = "select k_data_promqna, dl_ime from kadri k, dlajnosti d " +
                                 " where k.dl_id = d.dl_id and kad_id = @kadId"; break;
                        case 24: cmd.CommandText = string.Format(s, "k_proekt"); break;
                        case 25: break;
                        case 26: break;
                        // A text field joins the lookup table to show a name instead of the stored
                        // code. The NKID and NKPD joins also match nk_godina to the change year,
                        // so each date takes the name valid in that year.
                        case 30: if (lsPole.iztochnik.tip == TipDanni.текст)
                                        cmd.CommandText = "select k_data_promqna, nkid_ime from kadri k, nkid " +
                                    " where k.nkid_kod = nkid.nkid_kod and year(k_data_promqna) = nk_godina and kad_id = @kadId";
                                 else cmd.CommandText = string.Format(s, "nkid_kod"); break;
                        case 31: if (lsPole.iztochnik.tip == TipDanni.текст)
                                        cmd.CommandText = "select k_data_promqna, nkpd_ime from kadri k, nkpd " +
                                    " where k.nkpd_kod = nkpd.nkpd_kod and year(k_data_promqna) = nk_godina and kad_id = @kadId";
                                 else cmd.CommandText = string.Format(s, "nkpd_kod"); break;
                        // Unlike the NKID and NKPD joins, this join to kv_grupa does not match a
                        // year.
                        case 32: if (lsPole.iztochnik.tip == TipDanni.текст)
                                        cmd.CommandText = "select k_data_promqna, kv_grupa_ime from kadri k, kv_grupa kv " +
                                    " where k.kv_grupa_nom = kv.kv_grupa_nom and kad_id = @kadId";
                                 else cmd.CommandText = string.Format(s, "kv_grupa_nom"); break;
                        case 33: cmd.CommandText = string.Format(s, "k_prabd"); break;
                        case 34: cmd.CommandText = string.Format(s, "k_palenrd"); break;
                        case 36: cmd.CommandText = string.Format(s, "vo_id"); break;
                        case 39: if (lsPole.iztochnik.tip == TipDanni.текст)
                                        cmd.CommandText = "select k_data_promqna, dog_osn_text from kadri k, dog_osn d " +
                                    " where k.k_osn_dog = d.dog_osn and kad_id = @kadId";
                                 else cmd.CommandText = string.Format(s, "k_osn_dog"); break;
                        case 40: cmd.CommandText = string.Format(s, "k_nom_dog"); break;
                        case 41: cmd.CommandText = string.Format(s, "k_otvazn"); break;
                        case 42: cmd.CommandText = string.Format(s, "k_data_dog"); break;
                        case 43: cmd.CommandText = string.Format(s, "k_dop_sporaz"); break;
                        case 44: cmd.CommandText = string.Format(s, "k_srok_dog"); break;
                        case 52: cmd.CommandText = string.Format(s, "k_nom_dop_sporaz"); break;
                        // An index with no query here closes the form before anything is read.
                        default: Close(); return;
                        }
                        break;
                    default:
                        Close();
                        return;
                    }
                }

                // Each row gives the change date in column 0 and the value in column 1.
                SqlDataReader rdr = cmd.ExecuteReader();
                string stPrev = "";
                bool bFirst = true;
                while (rdr.Read())
                {
                    string s = rdr[1].ToString();
                    // Passed by ref so it can rewrite the raw value into the form used for the
                    // field's type before the comparison below.
                    TipDanniServiz.ParseStoinost(ref s, lsPole.tip);
                    // The date is first formatted as dd.MM.yyyy and then passed through the same
                    // rewrite as values of the date type.
                    string sd = ((DateTime)rdr[0]).ToString("dd.MM.yyyy");
                    TipDanniServiz.ParseStoinost(ref sd, TipDanni.дата);
                    // Only changes are listed: values A, A, B on three dates give two rows, the
                    // first A with its own date and B with its date.
                    if (bFirst || s != stPrev) lstDanni.Items.Add(new ListViewItem(new string[] { sd, s }));
                    bFirst = false;
                    stPrev = s;
                }
            }
            catch (Exception ex)
            {
                // Any failure from opening the connection, running the query or casting a value is
                // shown with the form's title, and rows already added stay in the list.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success, on failure and on the early returns inside the switch, so the
                // connection is closed in each case.
                conn.Close();
            }
        }

        /// <summary>
        /// Repaints, then reruns the load handler to query the database again and rebuild the list.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            FrmLSDanniPeriod_Load(this, new EventArgs());
        }
    }
}
