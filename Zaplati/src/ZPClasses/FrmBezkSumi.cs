/*
 * Dialog that edits one bezk_sumi row, found by the current employee from Global.kad, a pero id
 * and Global.rabMesec. The form has a label and a text box for each column in koloni. Zaredi looks
 * up an existing row and sets iBsId to its id, or leaves -1 when there is none. bOK_Click then
 * uses iBsId to choose between an insert and an update. The static OpresniSumaPlatejni changes
 * only the amount of such a row, inside the caller's transaction when one is given.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Данните за безкасовото плащане (bezk_sumi) на сумата по перо на текущия служител за
    /// работния месец: получател, IBAN, BIC, валута и основание.
    /// </summary>
    public class FrmBezkSumi : Form
    {
        /// <summary>
        /// koloni, nadpisi and poleta match by index; Zaredi reads column koloni[i] at reader
        /// position i + 1 because bs_id comes first.
        /// </summary>
        private static readonly string[] koloni = new string[] {
            "bs_poluchatel", "bs_iban", "bs_bic", "bs_valuta", "bs_osnovanie11", "bs_osnovanie12",
            "bs_osnovanie21", "bs_osnovanie22", "bs_osnovanie23", "bs_osnovanie24", "bs_osnovanie25" };
        private static readonly string[] nadpisi = new string[] {
            "Получател:", "IBAN:", "BIC:", "Валута:", "Основание 1:", "Основание 1 (продълж.):",
            "Още пояснения 1:", "Още пояснения 2:", "Още пояснения 3:", "Още пояснения 4:", "Още пояснения 5:" };

        private int iPeroId;
        private decimal fSuma;
        /// <summary>
        /// -1 means no stored row is loaded, so OK will insert a new one.
        /// </summary>
        private int iBsId = -1;
        private TextBox[] poleta = new TextBox[koloni.Length];
        private Label lSuma;
        private Button bOK;
        private Button bZatvori;

        public FrmBezkSumi(int pero_id, decimal suma)
        {
            iPeroId = pero_id;
            fSuma = suma;
            InitializeComponent();
            ZarediDanni(pero_id);
        }

        /// <summary>
        /// Зарежда наново данните за текущия служител; pero_id -1 запазва досегашното перо.
        /// </summary>
        public void ZarediDanni(int pero_id)
        {
            if (pero_id >= 0)
                iPeroId = pero_id;
            // Clearing the id and the boxes first means a lookup that finds nothing leaves an
            // empty form that inserts a new row instead of updating the previous one.
            iBsId = -1;
            for (int i = 0; i < poleta.Length; i++)
                poleta[i].Text = "";
            Zaredi();
        }

        /// <summary>
        /// Rows are 26 points apart, one per column; MaxLength is 34 for IBAN, 11 for BIC, 3 for
        /// currency and 100 for every other field.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            lSuma = new Label();
            lSuma.Location = new Point(12, 12);
            lSuma.Size = new Size(400, 20);
            this.Controls.Add(lSuma);
            for (int i = 0; i < koloni.Length; i++)
            {
                Label l = new Label();
                l.Text = nadpisi[i];
                l.Location = new Point(12, 43 + 26 * i);
                l.Size = new Size(150, 20);
                poleta[i] = new TextBox();
                poleta[i].Location = new Point(165, 40 + 26 * i);
                poleta[i].Size = new Size(250, 20);
                poleta[i].MaxLength = i == 1 ? 34 : (i == 2 ? 11 : (i == 3 ? 3 : 100));
                this.Controls.Add(l);
                this.Controls.Add(poleta[i]);
            }
            int y = 45 + 26 * koloni.Length;
            bOK = new Button();
            bOK.Text = "OK";
            bOK.Location = new Point(259, y);
            bOK.Click += new EventHandler(bOK_Click);
            bZatvori = new Button();
            bZatvori.Text = "Затвори";
            bZatvori.DialogResult = DialogResult.Cancel;
            bZatvori.Location = new Point(340, y);
            this.Controls.Add(bOK);
            this.Controls.Add(bZatvori);
            this.AcceptButton = bOK;
            this.CancelButton = bZatvori;
            this.ClientSize = new Size(428, y + 35);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Безкасово плащане";
            this.Name = "FrmBezkSumi";
            this.ResumeLayout(false);
        }

        private static long KadID
        {
            // With no current employee, the queries use -1 as the employee id.
            get { return Global.kad == null ? -1 : Global.kad.kadID; }
        }

        private void Zaredi()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select bs_id, " + String.Join(", ", koloni) + ", bs_suma" +
                " from bezk_sumi where kad_id = @kad_id and pero_id = @pero_id and bs_rab_mesec = @mes", conn);
            cmd.Parameters.AddWithValue("@kad_id", KadID);
            cmd.Parameters.AddWithValue("@pero_id", iPeroId);
            cmd.Parameters.AddWithValue("@mes", Global.rabMesec);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    iBsId = Convert.ToInt32(dr[0]);
                    // A nonzero amount from the constructor wins over the stored one. For example,
                    // suma 0 with a stored bs_suma of 150 shows "Сума: 150.00".
                    fSuma = fSuma == 0 ? Convert.ToDecimal(dr["bs_suma"]) : fSuma;
                    for (int i = 0; i < koloni.Length; i++)
                        poleta[i].Text = dr[i + 1].ToString();
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FrmBezkSumi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            // Set even after a failed read, showing the amount from the constructor.
            lSuma.Text = "Сума: " + fSuma.ToString("0.00");
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // An empty IBAN is accepted. Any other text must pass IBAN.IsIbanCorrect, but the text
            // is saved exactly as typed.
            if (poleta[1].Text != "" && !new IBAN(poleta[1].Text).IsIbanCorrect())
            {
                MessageBox.Show(this, "Невалиден IBAN!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // The insert also returns scope_identity(), which is kept in iBsId, so pressing OK
            // again on the same form updates that row.
            if (iBsId < 0)
                cmd.CommandText = "insert into bezk_sumi (bs_rab_mesec, kad_id, pero_id, bs_suma, " + String.Join(", ", koloni) +
                    ") values (@mes, @kad_id, @pero_id, @suma, @" + String.Join(", @", koloni) + "); select scope_identity()";
            else
            {
                string[] set = new string[koloni.Length];
                for (int i = 0; i < koloni.Length; i++)
                    set[i] = koloni[i] + " = @" + koloni[i];
                cmd.CommandText = "update bezk_sumi set bs_suma = @suma, " + String.Join(", ", set) + " where bs_id = @id";
                cmd.Parameters.AddWithValue("@id", iBsId);
            }
            cmd.Parameters.AddWithValue("@mes", Global.rabMesec);
            cmd.Parameters.AddWithValue("@kad_id", KadID);
            cmd.Parameters.AddWithValue("@pero_id", iPeroId);
            cmd.Parameters.AddWithValue("@suma", fSuma);
            for (int i = 0; i < koloni.Length; i++)
                cmd.Parameters.AddWithValue("@" + koloni[i], poleta[i].Text);
            try
            {
                conn.Open();
                if (iBsId < 0)
                    iBsId = Convert.ToInt32(cmd.ExecuteScalar());
                else
                    cmd.ExecuteNonQuery();
                // Reached only after success; on an error the dialog stays open with its input.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FrmBezkSumi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Нова сума по перото в безкасовото плащане на текущия служител за работния месец (ако
        /// има такова плащане).
        /// </summary>
        public static bool OpresniSumaPlatejni(SqlTransaction trans, int pero_id, decimal suma)
        {
            // Updates every matching row; when none exists nothing changes and true is still
            // returned.
            SqlCommand cmd = new SqlCommand("update bezk_sumi set bs_suma = @suma where kad_id = @kad_id and pero_id = @pero_id and bs_rab_mesec = @mes");
            cmd.Parameters.AddWithValue("@suma", suma);
            cmd.Parameters.AddWithValue("@kad_id", KadID);
            cmd.Parameters.AddWithValue("@pero_id", pero_id);
            cmd.Parameters.AddWithValue("@mes", Global.rabMesec);
            // Without a transaction, the method opens and closes its own connection; with one, it
            // uses that transaction's connection and leaves it open.
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Connection = trans.Connection;
                cmd.Transaction = trans;
            }
            // There is no catch here, so database errors reach the caller instead of a message
            // box.
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
    }
}
