/*
 * Event handlers of the personnel form that open pick lists for the position and for the contract
 * and termination grounds, open the log, and carry seniority forward month by month. The two
 * ground buttons share IzberiOsnovanie, which builds a dialog in code, fills it from DogOsn or
 * UvoOsn, and returns the chosen line or null. The text box keeps its value when the result is
 * null. The seniority carry works only on stored data. It reads the working month's
 * KadarCollection, copies it into the next month, and builds a fresh collection for that month
 * before each further step.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    public partial class FrmKadri
    {
        // Избор на длъжност от списъка с длъжности; без избор остава текущата.
        private void bDlajnost_Click(object sender, EventArgs e)
        {
            // The current text is passed in so the list can start from it, and the result is read
            // back from novaDlajnost after the modal dialog has closed.
            FrmDlajnosti frmDlaj = new FrmDlajnosti(true, eDlajnost.Text);
            frmDlaj.ShowDialog(this);
            eDlajnost.Text = frmDlaj.novaDlajnost;
        }

        // Избор на основание на договора ("05. текст").
        private void bDogOsn_Click(object sender, EventArgs e)
        {
            string izbor = IzberiOsnovanie("Основание на трудов договор", true, eDogOsn.Text);
            // A null result means Cancel or no selected line, so the field is left untouched.
            if (izbor != null)
                eDogOsn.Text = izbor;
        }

        // Избор на основание за прекратяване ("05. текст").
        private void bUvoOsn_Click(object sender, EventArgs e)
        {
            string izbor = IzberiOsnovanie("Основание за напускане", false, cbUvoOsn.Text);
            if (izbor != null)
                cbUvoOsn.Text = izbor;
        }

        /// <summary>
        /// Списък с основанията (dog_osn или uvo_osn) с кодовете им; връща избрания ред или null.
        /// </summary>
        private string IzberiOsnovanie(string zaglavie, bool dogovor, string tekushto)
        {
            // The dialog is built in code and disposed by the using block after ShowDialog
            // returns, but the selected item is read before that.
            using (Form frm = new Form())
            {
                ListBox lb = new ListBox();
                Button bOK = new Button();
                Button bOtkaz = new Button();
                frm.Text = zaglavie;
                frm.ClientSize = new System.Drawing.Size(420, 300);
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.MinimizeBox = frm.MaximizeBox = false;
                frm.ShowInTaskbar = false;
                lb.SetBounds(12, 12, 396, 244);
                lb.HorizontalScrollbar = true;
                bOK.SetBounds(252, 266, 75, 23);
                bOK.Text = "OK";
                bOK.DialogResult = DialogResult.OK;
                bOtkaz.SetBounds(333, 266, 75, 23);
                bOtkaz.Text = "Отказ";
                bOtkaz.DialogResult = DialogResult.Cancel;
                frm.Controls.AddRange(new Control[] { lb, bOK, bOtkaz });
                frm.AcceptButton = bOK;
                frm.CancelButton = bOtkaz;
                // A double-click closes with OK only when a line is selected. Setting DialogResult
                // on a modal form ends ShowDialog.
                lb.DoubleClick += delegate { if (lb.SelectedIndex >= 0) frm.DialogResult = DialogResult.OK; };

                if (dogovor)
                    DogOsn.PopylniSpisyk(lb, true);
                else
                    UvoOsn.PopylniSpisyk(lb, true);
                // FindStringExact returns -1 when the current text is not an exact line of the
                // list, for example an empty field, and setting -1 leaves nothing selected.
                lb.SelectedIndex = lb.FindStringExact(tekushto);

                // Cancel and OK without a selected line both give null, so callers cannot tell
                // them apart.
                if (frm.ShowDialog(this) != DialogResult.OK || lb.SelectedIndex < 0)
                    return null;
                return lb.SelectedItem.ToString();
            }
        }

        private void bLog_Click(object sender, EventArgs e)
        {
            FrmLog frmL = new FrmLog();
            frmL.ShowDialog(this);
        }

        // Разнасянето на кадъра е разнасяне на избрани полета от записа към записите на периода
        // (FrmKadRaznesiDanni пише в дневника "РАЗНАСЯНЕ НА КАДЪР").
        private void bRaznesiKad_Click(object sender, EventArgs e)
        {
            bRaznesi_Click(sender, e);
        }

        /// <summary>
        /// Стажовете от работния месец се пренасят месец по месец до текущия: всеки следващ месец
        /// получава стажа на предишния плюс придобития през него (KadarCollection.KopiraiSlMesec).
        /// Ползват се запазените данни.
        /// </summary>
        private void bRaznesiStaj_Click(object sender, EventArgs e)
        {
            if (!Global.prava.kadRedak)
            {
                MessageBox.Show("Нямате права да променяте кадровата информация!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // With no current employee, or a negative id, there is nothing to carry and no message
            // is shown.
            if (Global.kad == null || Global.kad.kadID < 0)
                return;
            string strLog;
            string strLogCollection;
            // The || short-circuits, so when the employee record has changed the collection check
            // is skipped and strLogCollection is not read.
            if (HasFormChangedKadar(out strLog) || HasFormChangedKadarCollection(out strLogCollection))
            {
                if (MessageBox.Show("Промените на кадровата информация,\n" +
                    "направени след последното запазване,\n" +
                    "няма да бъдат взети под внимание!\n" +
                    "Желаете ли да продължите с разнасянето?", "Кадрова информация",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
            }

            Cursor = Cursors.WaitCursor;
            int broi = 0;
            KadarCollection kc = new KadarCollection(Global.kad.kadID, Global.rabMesec);
            // The loop runs from the first of the working month and stops before tekMesec. With a
            // working month of March and tekMesec on the first of June, it runs for March, April
            // and May, giving at most three copies, into April, May and June.
            for (DateTime mes = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, 1);
                mes < Global.tekMesec; mes = mes.AddMonths(1))
            {
                // The chain stops early when a month has no records or when storing the copied
                // month fails, so broi counts only the months that were completed.
                if (kc.Count == 0)
                    break;
                KadarCollection sl = kc.KopiraiSlMesec();
                if (!sl.NovStajPComplete(null))
                    break;
                broi++;
                // The next step reads the month just written, so each copy builds on what was
                // stored rather than on the in-memory copy.
                kc = new KadarCollection(Global.kad.kadID, mes.AddMonths(1));
            }
            Cursor = Cursors.Default;
            MessageBox.Show("Стажовете са разнесени в " + broi + " месеца.", "Кадрова информация",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
