/*
 * Edits or creates a Predstavitel passed in by the caller. The constructor fills the fields from
 * the object. bSave_Click validates, copies the fields back into the same object, calls SaveInDB
 * and keeps the result in newId. Escape or a double click switches the issue date between a real
 * date and an empty state shown with the "няма" format. The two number boxes undo any edit that
 * adds a non-digit.
 */
using System;
using System.Windows.Forms;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public partial class FrmDrPrl : Form
    {
        /// <summary>
        /// Holds SaveInDB's result after a save; it is -1 until then and negative if the save
        /// failed, so the caller can check it after the dialog closes.
        /// </summary>
        public int newId = -1;

        private Predstavitel prl;
        
        /// <summary>
        /// Last all-digit text of eEgn and eLKN; the TextChanged handlers restore these when a
        /// non-digit appears.
        /// </summary>
        private string sEgn = "", sLKN = "";

        public FrmDrPrl(Predstavitel aPrl)
        {
            InitializeComponent();

            prl = aPrl;
            // A negative id marks a new representative, so the fields stay blank and the date
            // starts at Konstanti.NullDate.
            if (prl.id < 0)
            {
                this.Text = "Добавяне на представител";
                dtpLKIzdNa.Value = Konstanti.NullDate;
            }
            else
            {
                this.Text = "Редакция на представител";
                eIme.Text = prl.ime;
                eEgn.Text = prl.egn;
                ckbLnch.Checked = prl.lnch;
                eLKN.Text = prl.lkn;
                dtpLKIzdNa.Value = prl.lkIzdNa;
                eLKIzdOt.Text = prl.lkIzdOt;

                // Keeps the fallback values equal to the loaded numbers, so the first rejected
                // keystroke restores them.
                sEgn = eEgn.Text;
                sLKN = eLKN.Text;
            }
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            if (!ValidateInpData())
                return;

            prl.ime = eIme.Text;
            prl.egn = eEgn.Text;
            prl.lnch = ckbLnch.Checked;
            prl.lkn = eLKN.Text;
            prl.lkIzdNa = dtpLKIzdNa.Value;
            prl.lkIzdOt = eLKIzdOt.Text;

            // A negative result shows the error and closes with Cancel, so the caller does not
            // treat the record as saved.
            if ((newId = prl.SaveInDB()) < 0)
            {
                MessageBox.Show("Грешка при запазване на данните!", "Представител", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private bool ValidateInpData()
        {
            // The ЕГН check runs only for a non-empty number with the ЛНЧ box unchecked, and
            // answering Yes keeps an invalid value.
            if (eEgn.Text.Length > 0 && !ckbLnch.Checked)
                if (!Kadar.IsEGNCorrect(eEgn.Text))
                    if (MessageBox.Show("Въведен е некоректен ЕГН! Искате ли да го запазите?", "Представител", 
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        eEgn.Focus();
                        eEgn.SelectAll();
                        return false;
                    }

            return true;
        }

        #region Дата издадена на
        private void dtpLKIzdNa_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // ValueChanged treats 1753-01-01 as the empty date; while it is set, typing a
                // digit restores the normal format from today's date.
                dtpLKIzdNa.CustomFormat = "няма";
                dtpLKIzdNa.Value = new DateTime(1753, 1, 1);
            }
            else
                if (dtpLKIzdNa.CustomFormat == "няма")
                    if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
                    {
                        dtpLKIzdNa.CustomFormat = "dd-MM-yyyy";
                        dtpLKIzdNa.Value = System.DateTime.Today;
                    }
        }

        private void dtpLKIzdNa_ValueChanged(object sender, EventArgs e)
        {
            if (dtpLKIzdNa.Value == new DateTime(1753, 1, 1))
                dtpLKIzdNa.CustomFormat = "няма";
            else
                dtpLKIzdNa.CustomFormat = "dd-MM-yyyy";
        }

        /// <summary>
        /// Static, so the last mouse-up time is shared by all instances of this form. Two releases
        /// within 200 ms count as a double click: releases at 0 ms and 150 ms toggle the date,
        /// while one at 400 ms only records the time.
        /// </summary>
        private static DateTime dDtpClick;
        private void dtpLKIzdNa_MouseUp(object sender, MouseEventArgs e)
        {
            DateTimePicker dtp = sender as DateTimePicker;
            if (dtp == null)
                return;

            DateTime now = System.DateTime.Now;
            if ((now - dDtpClick).TotalMilliseconds > 200)
            {
                dDtpClick = now;
                return;
            }

            if (dtp.CustomFormat == "няма")
            {
                dtp.CustomFormat = "dd-MM-yyyy";
                dtp.Value = System.DateTime.Today;
            }
            else
            {
                dtp.CustomFormat = "няма";
                dtp.Value = Zaplati.ZPGlobal.Konstanti.NullDate;
            }
        }
        #endregion

        private void ckbLnch_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbLnch.Checked)
                ckbLnch.Text = "ЛНЧ:";
            else
                ckbLnch.Text = "ЕГН:";
        }

        private void eEgn_TextChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < eEgn.Text.Length; ++i)
                if (eEgn.Text[i] < '0' || eEgn.Text[i] > '9')
                {
                    // Writing Text raises this handler again, and it accepts the restored digits;
                    // typing 'a' after '12' brings back '12' with the caret at the end.
                    eEgn.Text = sEgn;
                    eEgn.SelectionStart = eEgn.Text.Length;
                    return;
                }

            sEgn = eEgn.Text;
        }

        private void eLKN_TextChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < eLKN.Text.Length; ++i)
                if (eLKN.Text[i] < '0' || eLKN.Text[i] > '9')
                {
                    eLKN.Text = sLKN;
                    eLKN.SelectionStart = eLKN.Text.Length;
                    return;
                }

            sLKN = eLKN.Text;
        }
    }
}
