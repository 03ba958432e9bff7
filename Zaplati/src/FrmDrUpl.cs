/*
 * Edits an authorizing person's record, including address and ID-card data, in a dialog. The
 * constructor fills the controls from the given object. Save copies them back, calls SaveInDB,
 * stores the id in newId and closes with OK, or with Cancel on a negative id. The EGN and ID-card
 * boxes accept only digits. The issue-date picker can be set to an empty "няма" state by Escape or
 * a quick double click, and back to a date by a digit key or another double click.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public partial class FrmDrUpl : Form
    {
        private Upylnomoshtitel upn;
        /// <summary>
        /// Stays -1 until a save runs; a negative value means no record was stored.
        /// </summary>
        public int newId = -1;
        /// <summary>
        /// Time of the last slow mouse-up on the date picker, shared by all instances of this form.
        /// </summary>
        private static DateTime dDtpClick;

        public FrmDrUpl(Upylnomoshtitel aUpn)
            : base()
        {
            InitializeComponent();

            upn = aUpn;
            if (upn.id < 0)
            {
                Text = "Добавяне на упълномощител";
                dtpLKIzdNa.Value = Konstanti.NullDate;
            }
            else
            {
                Text = "Редакция на упълномощител";
                eIme.Text = upn.ime;
                eEgn.Text = upn.egn;
                ckbLnch.Checked = upn.lnch;
                eAddress.Text = upn.address;
                eNasm.Text = upn.nasm;
                eObshtina.Text = upn.obshtina;
                eOblast.Text = upn.oblast;
                eStrana.Text = upn.strana;
                eLKN.Text = upn.lkn;
                dtpLKIzdNa.Value = upn.lkIzdNa;
                eLKIzdOt.Text = upn.lkIzdOt;
            }
            // Seeding the filters after both branches means a rejected keystroke reverts to the
            // loaded value, or to empty in add mode.
            sEgn = eEgn.Text;
            sLKN = eLKN.Text;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            if (!ValidateInpData()) return;

            upn.ime = eIme.Text;
            upn.egn = eEgn.Text;
            upn.lnch = ckbLnch.Checked;
            upn.address = eAddress.Text;
            upn.nasm = eNasm.Text;
            upn.obshtina = eObshtina.Text;
            upn.oblast = eOblast.Text;
            upn.strana = eStrana.Text;
            upn.lkn = eLKN.Text;
            upn.lkIzdNa = dtpLKIzdNa.Value;
            upn.lkIzdOt = eLKIzdOt.Text;

            // SaveInDB returns the id, negative on error; the error path sets Cancel so the dialog
            // never ends with OK.
            newId = upn.SaveInDB();
            if (newId < 0)
            {
                MessageBox.Show("Грешка при запазване на данните!", "Упълномощител",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            else this.DialogResult = DialogResult.OK;
        }

        private bool ValidateInpData()
        {
            // Only a non-empty EGN with ЛНЧ unchecked is checksum-tested. A Yes answer keeps the
            // invalid value; only No blocks the save, returning focus with the text selected.
            if (eEgn.Text.Length > 0 && !ckbLnch.Checked && !Kadar.IsEGNCorrect(eEgn.Text))
            {
                DialogResult result = MessageBox.Show("Въведен е некоректен ЕГН! Искате ли да го запазите?", "Упълномощител",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    eEgn.Focus();
                    eEgn.SelectAll();
                    return false;
                }
            }
            return true;
        }

        private void dtpLKIzdNa_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                dtpLKIzdNa.CustomFormat = "няма";
                dtpLKIzdNa.Value = new DateTime(1753, 1, 1);
            }
            else if (dtpLKIzdNa.CustomFormat == "няма")
            {
                // KeyValue 48–57 are the top-row digits and 96–105 the numpad digits. Either one,
                // while "няма" is shown, jumps to today so the keystroke edits a real date.
                if (e.KeyValue >= '0' && e.KeyValue <= '9' || e.KeyValue >= 96 && e.KeyValue <= 105)
                {
                    dtpLKIzdNa.CustomFormat = "dd-MM-yyyy";
                    dtpLKIzdNa.Value = DateTime.Today;
                }
            }
        }

        /// <summary>
        /// Only exactly 1 Jan 1753, the DateTimePicker minimum that Escape sets, displays as
        /// "няма". Because Format is Custom, CustomFormat decides the shown text.
        /// </summary>
        private void dtpLKIzdNa_ValueChanged(object sender, EventArgs e)
        {
            if (dtpLKIzdNa.Value == new DateTime(1753, 1, 1)) dtpLKIzdNa.CustomFormat = "няма";
            else dtpLKIzdNa.CustomFormat = "dd-MM-yyyy";
        }

        /// <summary>
        /// The check box doubles as the label of eEgn, so its text names the number type in use.
        /// </summary>
        private void ckbLnch_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbLnch.Checked) ckbLnch.Text = "ЛНЧ:";
            else ckbLnch.Text = "ЕГН:";
        }

        private string sEgn = "";
        private string sLKN = "";

        /// <summary>
        /// Rejects a change containing any non-digit by restoring sEgn with the caret at the end,
        /// e.g. "12" turned "129a" returns to "12". The restore re-enters the handler, which
        /// accepts it.
        /// </summary>
        private void eEgn_TextChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < eEgn.Text.Length; i++)
            {
                if (eEgn.Text[i] < '0' || eEgn.Text[i] > '9')
                {
                    eEgn.Text = sEgn;
                    eEgn.SelectionStart = eEgn.Text.Length;
                    return;
                }
            }
            sEgn = eEgn.Text;
        }

        private void eLKN_TextChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < eLKN.Text.Length; i++)
            {
                if (eLKN.Text[i] < '0' || eLKN.Text[i] > '9')
                {
                    eLKN.Text = sLKN;
                    eLKN.SelectionStart = eLKN.Text.Length;
                    return;
                }
            }
            sLKN = eLKN.Text;
        }

        /// <summary>
        /// Two mouse-ups within 200 ms toggle between today and "няма" with NullDate; a slower one
        /// only records its time.
        /// </summary>
        private void dtpLKIzdNa_MouseUp(object sender, MouseEventArgs e)
        {
            if (!(sender is DateTimePicker)) return;
            DateTime dt = DateTime.Now;
            TimeSpan ts = dt - dDtpClick;
            if (ts.TotalMilliseconds > 200)
            {
                dDtpClick = dt;
                return;
            }

            DateTimePicker dtp = (DateTimePicker)sender;
            if (dtp.CustomFormat == "няма")
            {
                dtp.CustomFormat = "dd-MM-yyyy";
                dtp.Value = DateTime.Today;
            }
            else
            {
                dtp.CustomFormat = "няма";
                dtp.Value = Konstanti.NullDate;
            }            
        }
    }
}
