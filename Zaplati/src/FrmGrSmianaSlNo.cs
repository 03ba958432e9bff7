/*
 * Lists the kadri rows of the working month in ZPGlobal.Global.rabMesec whose k_slno starts with
 * any of the semicolon-separated prefixes typed in eZvena. It then lets the user replace the
 * leading characters of the checked numbers with the text in eNovaMaska. bZaredi_Click fills the
 * grid and sets slNoMinLen and slNoMaxLen, which CheckCell, validateRow and bPromeniSlNo_Click
 * later read, so a load must come before any marking or saving. Marking a row builds its new
 * number in CheckCell, and validateRow puts the current number back with an error text when the
 * length, a clash inside the grid or a clash in the database rules the change out.
 * bPromeniSlNo_Click updates each checked row without error text, writes a report to the daily
 * .klg log and to refPromeneniSlNo, shows that report and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Text;

using Zaplati.ZPClasses;
using Zaplati.Pechat;

namespace Zaplati
{
    /// <summary>
    /// Форма за групова смяна на служебни номера
    /// </summary>
    public class FrmGrSmianaSlNo : Form
    {
        /// <summary>
        /// Refilled from eZvena in bIzberiPod_Click and handed to FrmIzborString; eZvena is then
        /// rebuilt from whatever the list holds once the dialog closes.
        /// </summary>
        private List<String> lstPodeleniq;  /* Звена за търсене на служебни номера */
        /// <summary>
        /// Both come from MIN and MAX of LEN(k_slno) over the loaded rows, and the load stops
        /// unless they are equal, so after a successful load slNoMinLen is the single length every
        /// new number must have.
        /// </summary>
        private int slNoMinLen,             /* Минимална дължина на служебния номер в списъка */
                    slNoMaxLen;             /* Максимална дължина на служебния номер в списъка */

        private IContainer components = null;
        private DataGridView dgvSlujiteli;
        private TextBox eZvena;
        private Button bOtmetkiNaVsickki;
        private Button bIzchistiOtmetkite;
        private Button bZaredi;
        private TextBox eNovaMaska;
        private Button bPromeniSlNo;
        private DataGridViewCheckBoxColumn izbran;
        private DataGridViewTextBoxColumn tekSlNo;
        private DataGridViewTextBoxColumn imeSlujitel;
        private DataGridViewTextBoxColumn novSlNo;
        private Button bOtmetkiNaIzbranite;
        private Button bIzberiPod;

        /// <summary>
        /// A relative path, so the report lands in the process's current directory and is
        /// overwritten on every save.
        /// </summary>
        private String refPromeneniSlNo = "NoviSlNo.ref";

        /// <summary>
        /// Конструктор
        /// </summary>
        public FrmGrSmianaSlNo()
        {
            // InitializeComponent also attaches every event handler of the form, so nothing reacts
            // to clicks before this call.
            InitializeComponent();

            lstPodeleniq = new List<String>();
        }

        private void FrmGrSmianaSlNo_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Зареждане на съдържанието спрямо зададени условия
        /// </summary>
        private void bZaredi_Click(object sender, EventArgs e)
        {
            int cRow;
            // A new connection per click, closed in the finally block whether the load succeeds or
            // not.
            SqlConnection cnZaplati = new SqlConnection(ZPGlobal.Global.strPredprConn);
            SqlCommand cmdZaplati = new SqlCommand("", cnZaplati);
            SqlDataReader dtrZaplati;
            String podelenie;

            // Clearing first means a refused or failed load leaves an empty grid instead of rows
            // from the previous prefixes.
            dgvSlujiteli.Rows.Clear();

            // Сформиране на звената
            List<String> lstZvena = new List<String>();
            // For example "12;305;" gives the prefixes "12" and "305"; empty entries are dropped,
            // so the trailing semicolon written by bIzberiPod_Click does no harm.
            lstZvena.AddRange(this.eZvena.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));

            // Reset so that values from an earlier load never survive a load that fails before the
            // queries run.
            slNoMinLen = 0; slNoMaxLen = 0;
            try
            {
                if (cnZaplati.State != ConnectionState.Open) 
                {
                    cnZaplati.Open();
                }

                // Зареждане на служителите
                podelenie = "";
                // Two prefixes give " AND (k_slno LIKE @zveno0 OR k_slno LIKE @zveno1)" with the
                // values "12%" and "305%"; with no prefixes the text stays empty and the queries
                // cover every row of the month.
                for (int f = 0; f < lstZvena.Count; f++)
                {
                    // The parenthesis opened on the first term and closed on the last keeps the OR
                    // group apart, so the date range still applies to every alternative.
                    if (f == 0) { podelenie += " AND (k_slno LIKE @zveno" + f; }
                    else { podelenie += " OR k_slno LIKE @zveno" + f; }
                    cmdZaplati.Parameters.AddWithValue("@zveno" + f, lstZvena[f] + "%");

                    if (f == lstZvena.Count - 1) { podelenie += ")"; }
                }

                // Изчисляване на минималната и максаимлна дължина на служебния номер
                cmdZaplati.CommandText = String.Format("SELECT MIN(LEN(k_slno)) FROM kadri WHERE k_data_promqna BETWEEN '{0}' AND '{1}'{2}",
                    new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, 1).ToString("MM-dd-yyyy"),
                    new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, DateTime.DaysInMonth(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month)).ToString("MM-dd-yyyy"),
                    podelenie);
                // The range runs from day 1 to DaysInMonth of the working month in MM-dd-yyyy
                // form; when no row matches, MIN returns NULL, TryParse fails and the length stays
                // 0.
                Int32.TryParse(cmdZaplati.ExecuteScalar().ToString(), out slNoMinLen);

                cmdZaplati.CommandText = String.Format("SELECT MAX(LEN(k_slno)) FROM kadri WHERE k_data_promqna BETWEEN '{0}' AND '{1}'{2}",
                    new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, 1).ToString("MM-dd-yyyy"),
                    new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, DateTime.DaysInMonth(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month)).ToString("MM-dd-yyyy"),
                    podelenie);
                Int32.TryParse(cmdZaplati.ExecuteScalar().ToString(), out slNoMaxLen);

                // Prefixes matching numbers of length 5 and 6 give 5 and 6 here, so the load is
                // refused and the grid stays empty; with no matches both are 0 and the load goes
                // on to an empty grid.
                if (slNoMinLen != slNoMaxLen)
                {
                    MessageBox.Show(this, "Операцията не може да бъде извършена!\nЗададените служебни номера са с различна дължина!",
                        "Групова смяна на служебни номера", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // The mask is kept one character shorter than the numbers, so CheckCell always
                // keeps at least the last character of the current number; with length 6 the mask
                // takes up to 5 characters, and with no matches 1.
                eNovaMaska.MaxLength = slNoMinLen > 0 ? slNoMinLen - 1 : 1;

                // DISTINCT works on the three columns together, so one kad_id whose number or name
                // differs within the month would appear on more than one row.
                cmdZaplati.CommandText = String.Format("SELECT DISTINCT k_slno, k_ime, kad_id FROM kadri WHERE k_data_promqna BETWEEN '{0}' AND '{1}'{2} ORDER BY k_slno ASC",
                    new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, 1).ToString("MM-dd-yyyy"),
                    new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, DateTime.DaysInMonth(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month)).ToString("MM-dd-yyyy"),
                    podelenie);
                dtrZaplati = cmdZaplati.ExecuteReader();
                if (dtrZaplati.HasRows)
                {
                    while (dtrZaplati.Read())
                    {
                        // Добавляне в грида
                        cRow = dgvSlujiteli.Rows.Add(false, dtrZaplati["k_slno"].ToString(), dtrZaplati["k_ime"].ToString(), "");
                        // The kad_id is kept in the row Tag, which validateRow and
                        // bPromeniSlNo_Click use in their SQL and to tell rows apart; each row
                        // starts unchecked with an empty new number.
                        dgvSlujiteli.Rows[cRow].Tag = dtrZaplati["kad_id"];
                    }
                }
                dtrZaplati.Close();
            }
            catch (Exception)
            {
                // Any failure ends the load with this message; rows already added before the
                // failure stay in the grid.
                MessageBox.Show(this, "Възникна грешка при зареждане на служебните номера!\nОперацията ще бъде прекратена!",
                    "Групова смяна на служебни номера", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            finally { cnZaplati.Close(); }
        }

        /// <summary>
        /// Маркиране/икономване на клетки в грида
        /// </summary>
        private void CheckCell(Int32 rowIX, Boolean cellChecked)
        {
            // With current number "123456" and mask "99" the new number is "993456"; a mask at
            // least as long as the number copies the current number, which validateRow then flags
            // as unchangeable, and unchecking clears the new number.
            if (cellChecked)
            {
                if (eNovaMaska.Text.Length < dgvSlujiteli.Rows[rowIX].Cells["tekSlNo"].Value.ToString().Length)
                {
                    dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value = eNovaMaska.Text + dgvSlujiteli.Rows[rowIX].Cells["tekSlNo"].Value.ToString().Substring(eNovaMaska.Text.Length);
                }
                else { dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value = dgvSlujiteli.Rows[rowIX].Cells["tekSlNo"].Value.ToString(); }
            }
            else { dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value = ""; }
        }

        private void dgvSlujiteli_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header arrive with row index -1 and are ignored.
            if (e.RowIndex == -1) { return; }

            if (e.ColumnIndex == 0)
            {
                // EditedFormattedValue gives the state the checkbox shows right now, before the
                // click is committed to the cell Value; this handler serves both single and double
                // content clicks.
                CheckCell(e.RowIndex, (Boolean)dgvSlujiteli.CurrentCell.EditedFormattedValue);
            }
        }

        /// <summary>
        /// Валидиране на данните за служебен номер
        /// </summary>
        private void validateRow(Int32 rowIX)
        {
            SqlConnection cnZaplati = new SqlConnection(ZPGlobal.Global.strPredprConn);
            SqlCommand cmdZaplati = new SqlCommand("", cnZaplati);

            // Only checked rows are tested; the cast relies on the checkbox cell holding a
            // Boolean, which rows added by bZaredi_Click do, and unchecked rows just lose their
            // error text.
            if ((Boolean)dgvSlujiteli.Rows[rowIX].Cells[0].Value)
            {
                // Ако е въведен невалидният нов служебен номер, както и ако номерът е въведен от някой друг от списъка
                // да се игнорира промяната
                if (dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value == null ||
                    dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value.ToString().Length != slNoMinLen)
                {
                    // The new-number column is editable up to 12 characters, so a hand-typed
                    // number of another length is replaced here by the current number.
                    dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value = dgvSlujiteli.Rows[rowIX].Cells["tekSlNo"].Value.ToString();
                }

                // Every row is compared, so when two rows are given the same new number in turn,
                // the one validated later falls back; unchecked rows hold an empty new number and
                // never match.
                for (int f = 0; f < dgvSlujiteli.Rows.Count; f++)
                {
                    if (dgvSlujiteli.Rows[f].Cells["novSlNo"].Value.ToString() == dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value.ToString()
                        && dgvSlujiteli.Rows[f].Tag != dgvSlujiteli.Rows[rowIX].Tag)
                    {
                        dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value = dgvSlujiteli.Rows[rowIX].Cells["tekSlNo"].Value.ToString();
                        break;
                    }
                }

                try
                {
                    if (cnZaplati.State != ConnectionState.Open)
                    {
                        cnZaplati.Open();
                    }

                    // The trailing % means any other kad_id in the month whose k_slno starts with
                    // the new number counts as a clash; ExecuteScalar returns null when there is
                    // none.
                    cmdZaplati.Parameters.AddWithValue("@novSlNo", dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value.ToString() + "%");
                    cmdZaplati.CommandText = String.Format("SELECT k_slno FROM kadri WHERE k_data_promqna BETWEEN '{0}' AND '{1}' AND k_slno LIKE @novSlNo AND kad_id<>{2}",
                        new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, 1).ToString("MM-dd-yyyy"),
                        new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, DateTime.DaysInMonth(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month)).ToString("MM-dd-yyyy"),
                        dgvSlujiteli.Rows[rowIX].Tag.ToString());
                    if (cmdZaplati.ExecuteScalar() != null)
                    {
                        dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value = dgvSlujiteli.Rows[rowIX].Cells["tekSlNo"].Value.ToString();
                    }
                }
                catch (Exception)
                {
                    // A database error cancels the change for this row in the same way as a clash.
                    dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value = dgvSlujiteli.Rows[rowIX].Cells["tekSlNo"].Value.ToString();
                }
                finally { cnZaplati.Close(); }

                // Every rejection path leaves the new number equal to the current one, and the
                // error text set here is what makes bPromeniSlNo_Click skip the row.
                if (dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].Value.ToString() == dgvSlujiteli.Rows[rowIX].Cells["tekSlNo"].Value.ToString())
                {
                    dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].ErrorText = "Служебният номер не може да бъде променен поради някоя от следните причини:\n" +
                        "   - Дължината но новия служебен номер не отговаря на длълцината на останалите\n" +
                        "   - Въведеният нов служебен номер е зададен като нов за друго лице от списъка\n" +
                        "   - В базата данни вече фигурира лице с този служебен номер през работния месец\n\n" +
                        "При запазването на новите служебни номера в базата данни,\nпромяната на този служител ще бъде игнорирана!";
                }
                else { dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].ErrorText = ""; }
            }
            else { dgvSlujiteli.Rows[rowIX].Cells["novSlNo"].ErrorText = ""; }
        }

        private void dgvSlujiteli_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Runs each time focus leaves a row, so numbers typed by hand in the new-number column
            // are checked too.
            validateRow(e.RowIndex);
        }

        /// <summary>
        /// Отбелязване на избраните полета
        /// </summary>
        private void bOtmetkiNaIzbranite_Click(object sender, EventArgs e)
        {
            // Checkbox, new number and validation are set in this order because validateRow reads
            // the first two; rows are handled in selection order.
            foreach (DataGridViewRow row in dgvSlujiteli.SelectedRows)
            {
                row.Cells[0].Value = true;
                CheckCell(row.Index, true);
                validateRow(row.Index);
            }
        }

        /// <summary>
        /// Отбелязване на всички в грида
        /// </summary>
        private void bOtmetkiNaVsickki_Click(object sender, EventArgs e)
        {
            // Same steps for every row, in grid order, so in a grid clash the lower row is the one
            // that falls back.
            foreach (DataGridViewRow row in dgvSlujiteli.Rows)
            {
                row.Cells[0].Value = true;
                CheckCell(row.Index, true);
                validateRow(row.Index);
            }
        }

        /// <summary>
        /// Отмяна на отметките на редовете в грида
        /// </summary>
        private void bIzchistiOtmetkite_Click(object sender, EventArgs e)
        {
            // After unchecking, validateRow only clears the error text and CheckCell has emptied
            // the new number.
            foreach (DataGridViewRow row in dgvSlujiteli.Rows)
            {
                row.Cells[0].Value = false;
                CheckCell(row.Index, false);
                validateRow(row.Index);
            }
        }

        /// <summary>
        /// Промяна на служебния номер на всички служители, отметнати в грида
        /// </summary>
        private void bPromeniSlNo_Click(object sender, EventArgs e)
        {
            SqlConnection cnZaplati = new SqlConnection(ZPGlobal.Global.strPredprConn);
            SqlCommand cmdZaplati = new SqlCommand("", cnZaplati);
            String Komentar, PropuskKom;
            StreamWriter swFile;
            Zaplati.Pechat.FrmDocument frmDoc;
            //
            Komentar = 
                "===== ГРУПОВА ПРОМЯНА НА СЛУЖЕБНИ НОМЕРА =================================================================\r\n" + 
                String.Format("===== {0, 16}                                                        Работен месец: {1, 7} =====\r\n",
                    DateTime.Now.ToString("dd-MM-yyyy HH:mm"), ZPGlobal.Global.rabMesec.ToString("MM-yyyy")) + 
                String.Format("===== Потребител: {0, -15}                                                                    =====\r\n",
                    ZPGlobal.Global.tekushtPotrebitel) + 
                "==========================================================================================================\r\n";
            // Collects the names of rows that were not changed, one per line, for the report.
            PropuskKom = "";

            //
            try
            {
                if (cnZaplati.State != ConnectionState.Open) 
                {
                    cnZaplati.Open();
                }

                // No transaction is used: each row is checked and updated on its own, so rows
                // updated before a failure stay updated.
                for (int f = 0; f < dgvSlujiteli.Rows.Count; f++)
                {
                    // @tekSlNo and @novSlNo are added again for each row, so the parameters must
                    // be cleared first or the names would repeat.
                    cmdZaplati.Parameters.Clear();
                    cmdZaplati.Parameters.AddWithValue("@tekSlNo", dgvSlujiteli.Rows[f].Cells["tekSlNo"].Value.ToString());
                    cmdZaplati.CommandText = String.Format("SELECT COUNT (*) FROM kadri WHERE kad_id={0} AND k_slno=@tekSlNo AND k_data_promqna BETWEEN '{1}' AND '{2}'",
                        dgvSlujiteli.Rows[f].Tag.ToString(),
                        new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, 1).ToString("MM-dd-yyyy"),
                        new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, DateTime.DaysInMonth(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month)).ToString("MM-dd-yyyy"));
                    // The row is skipped when no kadri row of this kad_id in the month still holds
                    // the current number shown in the grid.
                    if (Int32.Parse(cmdZaplati.ExecuteScalar().ToString()) == 0) 
                    {
                        PropuskKom += dgvSlujiteli.Rows[f].Cells["imeSlujitel"].Value.ToString();
                        PropuskKom += "\r\n";
                        continue; 
                    }
                    // Unchecked rows, rows without a kad_id, rows with error text and new numbers
                    // of the wrong length are all listed as skipped.
                    if (!((Boolean)dgvSlujiteli.Rows[f].Cells[0].Value) || dgvSlujiteli.Rows[f].Tag == null ||
                        dgvSlujiteli.Rows[f].Cells["novSlNo"].ErrorText.Length > 0 ||
                        dgvSlujiteli.Rows[f].Cells["novSlNo"].Value.ToString().Length != slNoMinLen)
                    {
                        PropuskKom += dgvSlujiteli.Rows[f].Cells["imeSlujitel"].Value.ToString();
                        PropuskKom += "\r\n";
                        continue;
                    }

                    cmdZaplati.Parameters.AddWithValue("@novSlNo", dgvSlujiteli.Rows[f].Cells["novSlNo"].Value.ToString());
                    // Every kadri row of this kad_id inside the working month gets the new number,
                    // not just one.
                    cmdZaplati.CommandText = String.Format("UPDATE kadri SET k_slno=@novSlNo WHERE kad_id={0} AND k_data_promqna BETWEEN '{1}' AND '{2}'",
                        dgvSlujiteli.Rows[f].Tag.ToString(),
                        new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, 1).ToString("MM-dd-yyyy"),
                        new DateTime(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month, DateTime.DaysInMonth(ZPGlobal.Global.rabMesec.Year, ZPGlobal.Global.rabMesec.Month)).ToString("MM-dd-yyyy"));
                    cmdZaplati.ExecuteNonQuery();
                    // Adds a line such as "123456 -> 993456" followed by the name.
                    Komentar += String.Format("{0} -> {1} {2}\r\n", 
                        dgvSlujiteli.Rows[f].Cells["tekSlNo"].Value.ToString(), dgvSlujiteli.Rows[f].Cells["novSlNo"].Value.ToString(),
                        dgvSlujiteli.Rows[f].Cells["imeSlujitel"].Value.ToString());
                }
            }
            catch (Exception er)
            {
                // The message ends the loop, but the report below is still written with the rows
                // done so far.
                System.Windows.Forms.MessageBox.Show(this, er.Message, "FrmGrSmianaSlNo::bPromeniSlNo_Click",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            }
            finally { cnZaplati.Close(); }

            // Запис на журнала в *.klg файла
            if (ZPGlobal.Global.logDir.Length > 0)
            {
                // The skipped list and closing line are added to the report only in this branch,
                // so without logDir the shown report lacks them.
                if (PropuskKom.Length > 0) { PropuskKom = "\r\n\r\nПРОПУСНАТИ ЛИЦА:\r\n" + PropuskKom; }
                Komentar += PropuskKom;
                Komentar += "==========================================================================================================\r\n\r\n\r\n";
                // logDir is joined directly to the yyyyMMdd name, so it must end with a path
                // separator; the file is appended to in UTF-16.
                swFile = new StreamWriter(ZPGlobal.Global.logDir + DateTime.Now.ToString("yyyyMMdd") + ".klg", true, UnicodeEncoding.Unicode);
                swFile.Write(Komentar);
                swFile.Flush();
                swFile.Close();
            }

            // Overwritten each time in code page 1251, the same encoding FrmDocument is given to
            // read it back.
            swFile = new StreamWriter(refPromeneniSlNo, false, Encoding.GetEncoding(1251));
            try
            {
                swFile.Write(Komentar);
                swFile.Flush();
                swFile.Close();
            }
            finally { if (swFile != null) ((IDisposable)swFile).Dispose(); }

            // Shown as a child of this form's MDI parent, titled with the file name.
            frmDoc = new FrmDocument(refPromeneniSlNo, Encoding.GetEncoding(1251));
            frmDoc.MdiParent = this.MdiParent;
            frmDoc.Text = refPromeneniSlNo;
            frmDoc.Show();

            // Reloading with the same prefixes shows the stored numbers; changed rows whose new
            // number no longer starts with a prefix drop out of the list.
            eNovaMaska.Text = "";
            bZaredi_Click(sender, e);
        }

        /// <summary>
        /// Избиране на определени звена
        /// </summary>
        private void bIzberiPod_Click(object sender, EventArgs e)
        {
            FrmIzborString frmIzbSt;

            // Seeds the list with the prefixes already typed so the dialog opens with them.
            lstPodeleniq.Clear();
            lstPodeleniq.AddRange(eZvena.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            frmIzbSt = new FrmIzborString(typeof(Podelenie), new Object[] { lstPodeleniq, true });
            frmIzbSt.ShowDialog(this);

            // Rebuilt as "a;b;" form, which bZaredi_Click splits again.
            eZvena.Text = "";
            foreach (String podelenie in lstPodeleniq)
            {
                eZvena.Text += podelenie + ";";
            }
        }

        private void eZvena_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the prefix box loads the grid without pressing the button.
            if (e.KeyCode == Keys.Return)
            {
                bZaredi_Click(sender, new EventArgs());
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the controls are disposed by the
            // base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The new-number column is editable with up to 12 characters, and eNovaMaska starts at
        /// MaxLength 11 until a load sets it from the number length.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvSlujiteli = new DataGridView();
            this.izbran = new DataGridViewCheckBoxColumn();
            this.tekSlNo = new DataGridViewTextBoxColumn();
            this.imeSlujitel = new DataGridViewTextBoxColumn();
            this.novSlNo = new DataGridViewTextBoxColumn();
            this.eZvena = new TextBox();
            this.bOtmetkiNaVsickki = new Button();
            this.bIzchistiOtmetkite = new Button();
            this.bZaredi = new Button();
            this.eNovaMaska = new TextBox();
            this.bPromeniSlNo = new Button();
            this.bOtmetkiNaIzbranite = new Button();
            this.bIzberiPod = new Button();
            Label label1 = new Label();
            Label label2 = new Label();
            ((ISupportInitialize)(this.dgvSlujiteli)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 9);
            label1.Name = "label1";
            label1.Size = new Size(41, 13);
            label1.TabIndex = 3;
            label1.Text = "Звена:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(384, 9);
            label2.Name = "label2";
            label2.Size = new Size(129, 13);
            label2.TabIndex = 8;
            label2.Text = "Маска нови сл. номера:";
            // 
            // dgvSlujiteli
            // 
            this.dgvSlujiteli.AllowUserToAddRows = false;
            this.dgvSlujiteli.AllowUserToDeleteRows = false;
            this.dgvSlujiteli.AllowUserToResizeColumns = false;
            this.dgvSlujiteli.AllowUserToResizeRows = false;
            this.dgvSlujiteli.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvSlujiteli.CellBorderStyle = DataGridViewCellBorderStyle.RaisedVertical;
            this.dgvSlujiteli.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSlujiteli.Columns.AddRange(new DataGridViewColumn[] {
                this.izbran,
                this.tekSlNo,
                this.imeSlujitel,
                this.novSlNo});
            this.dgvSlujiteli.Location = new Point(12, 51);
            this.dgvSlujiteli.Name = "dgvSlujiteli";
            this.dgvSlujiteli.RowHeadersVisible = false;
            this.dgvSlujiteli.RowHeadersWidth = 40;
            this.dgvSlujiteli.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvSlujiteli.Size = new Size(510, 331);
            this.dgvSlujiteli.TabIndex = 1;
            this.dgvSlujiteli.CellContentDoubleClick += new DataGridViewCellEventHandler(this.dgvSlujiteli_CellContentClick);
            this.dgvSlujiteli.RowValidated += new DataGridViewCellEventHandler(this.dgvSlujiteli_RowValidated);
            this.dgvSlujiteli.CellContentClick += new DataGridViewCellEventHandler(this.dgvSlujiteli_CellContentClick);
            // 
            // izbran
            // 
            this.izbran.Frozen = true;
            this.izbran.HeaderText = "";
            this.izbran.Name = "izbran";
            this.izbran.ToolTipText = "Смяната на служебен номер ще засегне само отбелязаните служители в тази колонка";
            this.izbran.Width = 25;
            // 
            // tekSlNo
            // 
            this.tekSlNo.HeaderText = "Текущ сл. номер:";
            this.tekSlNo.Name = "tekSlNo";
            this.tekSlNo.ReadOnly = true;
            this.tekSlNo.Resizable = DataGridViewTriState.False;
            this.tekSlNo.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.tekSlNo.Width = 105;
            // 
            // imeSlujitel
            // 
            this.imeSlujitel.HeaderText = "Име на служител:";
            this.imeSlujitel.Name = "imeSlujitel";
            this.imeSlujitel.ReadOnly = true;
            this.imeSlujitel.Resizable = DataGridViewTriState.False;
            this.imeSlujitel.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.imeSlujitel.Width = 255;
            // 
            // novSlNo
            // 
            this.novSlNo.HeaderText = "Нов сл. номер:";
            this.novSlNo.MaxInputLength = 12;
            this.novSlNo.Name = "novSlNo";
            this.novSlNo.Resizable = DataGridViewTriState.False;
            this.novSlNo.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.novSlNo.Width = 105;
            // 
            // eZvena
            // 
            this.eZvena.Location = new Point(12, 25);
            this.eZvena.Name = "eZvena";
            this.eZvena.Size = new Size(155, 20);
            this.eZvena.TabIndex = 2;
            this.eZvena.KeyDown += new KeyEventHandler(this.eZvena_KeyDown);
            // 
            // bOtmetkiNaVsickki
            // 
            this.bOtmetkiNaVsickki.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bOtmetkiNaVsickki.FlatStyle = FlatStyle.Flat;
            this.bOtmetkiNaVsickki.Location = new Point(138, 383);
            this.bOtmetkiNaVsickki.Name = "bOtmetkiNaVsickki";
            this.bOtmetkiNaVsickki.Size = new Size(125, 25);
            this.bOtmetkiNaVsickki.TabIndex = 4;
            this.bOtmetkiNaVsickki.Text = "Отметки на всички";
            this.bOtmetkiNaVsickki.UseVisualStyleBackColor = true;
            this.bOtmetkiNaVsickki.Click += new EventHandler(this.bOtmetkiNaVsickki_Click);
            // 
            // bIzchistiOtmetkite
            // 
            this.bIzchistiOtmetkite.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bIzchistiOtmetkite.FlatStyle = FlatStyle.Flat;
            this.bIzchistiOtmetkite.Location = new Point(264, 383);
            this.bIzchistiOtmetkite.Name = "bIzchistiOtmetkite";
            this.bIzchistiOtmetkite.Size = new Size(125, 25);
            this.bIzchistiOtmetkite.TabIndex = 5;
            this.bIzchistiOtmetkite.Text = "Изчисти отметките";
            this.bIzchistiOtmetkite.UseVisualStyleBackColor = true;
            this.bIzchistiOtmetkite.Click += new EventHandler(this.bIzchistiOtmetkite_Click);
            // 
            // bZaredi
            // 
            this.bZaredi.Location = new Point(198, 23);
            this.bZaredi.Name = "bZaredi";
            this.bZaredi.Size = new Size(75, 23);
            this.bZaredi.TabIndex = 6;
            this.bZaredi.Text = "Зареди";
            this.bZaredi.UseVisualStyleBackColor = true;
            this.bZaredi.Click += new EventHandler(this.bZaredi_Click);
            // 
            // eNovaMaska
            // 
            this.eNovaMaska.Location = new Point(387, 25);
            this.eNovaMaska.MaxLength = 11;
            this.eNovaMaska.Name = "eNovaMaska";
            this.eNovaMaska.Size = new Size(135, 20);
            this.eNovaMaska.TabIndex = 7;
            // 
            // bPromeniSlNo
            // 
            this.bPromeniSlNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bPromeniSlNo.Location = new Point(402, 388);
            this.bPromeniSlNo.Name = "bPromeniSlNo";
            this.bPromeniSlNo.Size = new Size(120, 23);
            this.bPromeniSlNo.TabIndex = 9;
            this.bPromeniSlNo.Text = "Промени сл. номера";
            this.bPromeniSlNo.UseVisualStyleBackColor = true;
            this.bPromeniSlNo.Click += new EventHandler(this.bPromeniSlNo_Click);
            // 
            // bOtmetkiNaIzbranite
            // 
            this.bOtmetkiNaIzbranite.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bOtmetkiNaIzbranite.FlatStyle = FlatStyle.Flat;
            this.bOtmetkiNaIzbranite.Location = new Point(12, 383);
            this.bOtmetkiNaIzbranite.Name = "bOtmetkiNaIzbranite";
            this.bOtmetkiNaIzbranite.Size = new Size(125, 25);
            this.bOtmetkiNaIzbranite.TabIndex = 10;
            this.bOtmetkiNaIzbranite.Text = "Отметки на избрани";
            this.bOtmetkiNaIzbranite.UseVisualStyleBackColor = true;
            this.bOtmetkiNaIzbranite.Click += new EventHandler(this.bOtmetkiNaIzbranite_Click);
            // 
            // bIzberiPod
            // 
            this.bIzberiPod.Location = new Point(166, 24);
            this.bIzberiPod.Name = "bIzberiPod";
            this.bIzberiPod.Size = new Size(26, 22);
            this.bIzberiPod.TabIndex = 37;
            this.bIzberiPod.Text = "...";
            this.bIzberiPod.UseVisualStyleBackColor = true;
            this.bIzberiPod.Click += new EventHandler(this.bIzberiPod_Click);
            // 
            // FrmGrSmianaSlNo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(534, 423);
            this.Controls.Add(this.bIzberiPod);
            this.Controls.Add(this.bOtmetkiNaIzbranite);
            this.Controls.Add(this.bPromeniSlNo);
            this.Controls.Add(label2);
            this.Controls.Add(this.eNovaMaska);
            this.Controls.Add(this.bZaredi);
            this.Controls.Add(this.bIzchistiOtmetkite);
            this.Controls.Add(this.bOtmetkiNaVsickki);
            this.Controls.Add(label1);
            this.Controls.Add(this.eZvena);
            this.Controls.Add(this.dgvSlujiteli);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGrSmianaSlNo";
            this.ShowInTaskbar = false;
            this.Text = "Групова смяна на служебни номера";
            ((ISupportInitialize)(this.dgvSlujiteli)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
