/*
 * Builds a series of KlasStaj records for one category and the current work month from a range, a
 * step and a growing percentage entered in the dialog, and stores them in place of the existing
 * ones. bOK_Click checks the fields, asks for confirmation, builds a KlasCollection in memory,
 * then in one transaction deletes that month's and category's rows and adds each new record. Each
 * early exit sets DialogResult to None so the OK button does not close the form.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public partial class FrmKlasoveGen : Form
    {
        public FrmKlasoveGen()
        {
            InitializeComponent();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            if ((eOt.Text == "") || (eDo.Text == "") || (ePrez.Text == "") || (eKoef.Text == "") || (eOtProcent.Text == "") || (eKat.Text == ""))
            {
                MessageBox.Show(this, "Не сте въвели всички данни!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // bOK is declared with DialogResult.OK, so without this reset the dialog would
                // close despite the warning.
                DialogResult = DialogResult.None;
                return;
            }
            if (MessageBox.Show(this, "Старите класове ще бъдат изтрити и заменени с новите!\nИскате ли да продължите?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                DialogResult = DialogResult.None;
                return;
            }
            decimal otStaj, doStaj, prez, kr, procent;
            int i;
            // A positive step is required because a zero or negative one would keep the loop below
            // from ever passing doStaj.
            if ((!Decimal.TryParse(eOt.Text, out otStaj)) || (!Decimal.TryParse(eDo.Text, out doStaj)) || (!Decimal.TryParse(ePrez.Text, out prez)) || (!Decimal.TryParse(eKoef.Text, out kr)) || (!Decimal.TryParse(eOtProcent.Text, out procent)) || (!Int32.TryParse(eKat.Text, out i)) || (prez <= 0))
            {
                MessageBox.Show(this, "Въвели сте некоректни данни!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            Cursor = Cursors.WaitCursor;
            KlasCollection klasove = new KlasCollection();
            // Each step adds kr to the percentage; e.g. from 0 to 10 by 5, starting at 1 with 0.5
            // gives 0→1, 5→1.5, 10→2.
            for (decimal ii = otStaj; ii <= doStaj; ii += prez)
            {
                klasove.Dobavi(new KlasStaj(ii, i, procent, Global.rabMesec));
                procent += kr;
            }
            using(SqlConnection conn = new SqlConnection(Global.strPredprConn))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DialogResult = DialogResult.None;
                    return;
                }
                SqlTransaction tr = conn.BeginTransaction();
                SqlCommand command = new SqlCommand();
                command.Connection = conn;
                command.Transaction = tr;
                // Old rows for this work month and category are removed in the same transaction as
                // the inserts.
                command.CommandText = "delete from klasove where kl_rab_mesec = @rabMesec and kl_kategoriq = @kategoriq";
                command.Parameters.AddWithValue("@rabMesec", Global.rabMesec.Date);
                command.Parameters.AddWithValue("@kategoriq", i);
                command.ExecuteNonQuery();
                for (int ii = 0; ii < klasove.Count; ii++)
                {
                    // A failed insert leaves before Commit, so neither the delete nor earlier
                    // inserts are committed.
                    if (!klasove[ii].DobaviDB(tr))
                        return;
                }
                tr.Commit();
            }
            Cursor = Cursors.Default;
        }
    }
}
