/*
 * Edits a single earnings record held in the zarabotka field. Load fills the employee name, the
 * operation-type, operation and order lists, the day, the quantity and the sums from that record.
 * While the user edits, validation handlers check the typed values and refresh the sum shown in
 * eSuma. Save writes the edited values back and calls ObnoviDB; if that fails, DialogResult is
 * reset so the dialog stays open. The record is changed in place, and the operation is written to
 * it as soon as it is selected, not only on save.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Sdelno
{
    public partial class FrmRedakZarabotka : Form
    {
        /// <summary>
        /// Record read in Load and written to when an operation is selected and when Save is
        /// pressed.
        /// </summary>
        private Zarabotka zarabotka;

        public FrmRedakZarabotka(Zarabotka zar)
        {
            InitializeComponent();
            zarabotka = zar;
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmRedakZarabotka_Load(object sender, EventArgs e)
        {
            // Finds the employee in Global.kadList by IndexOf on the record's kadID and shows that
            // entry's name.
            eSlujitel.Text = Global.kadList[Global.kadList.IndexOf(zarabotka.kadID)].ime;

            VidOperaciq.PopalniSpisak(cbVidOperaciq.Items);
            // The blank type at index 0 stands for "any type": its empty text makes
            // cbVidOperaciq_SelectedIndexChanged list every operation.
            cbVidOperaciq.Items.Insert(0, new VidOperaciq(""));
            cbVidOperaciq.SelectedItem = zarabotka.operaciq.vidOperaciq; //този ред ТРЯБВА да е след предния (т.е. след попълване на списъка с операции)! 
            // Called directly so that cbOperaciq is filled for the chosen type before the record's
            // operation is selected in it on the next line.
            cbVidOperaciq_SelectedIndexChanged(cbVidOperaciq, new EventArgs());
            cbOperaciq.SelectedItem = zarabotka.operaciq;

            Porachka.PopalniSpisak(cbPorachki.Items, true);
            // The blank order at index 0 serves as the "no order" choice.
            cbPorachki.Items.Insert(0, new Porachka());
            cbPorachki.SelectedItem = zarabotka.porachka;

            eOtDen.Text = zarabotka.dataOt.Day.ToString("00");
            eBroi.Text = zarabotka.broi.ToString("0.00");

            // Setting Checked raises ckbGotovaSuma_CheckedChanged, which enables eGotovaSuma.
            if (zarabotka.tvardaSuma)
            {
                ckbGotovaSuma.Checked = true;
                eGotovaSuma.Text = zarabotka.gotovaSuma.ToString("0.00");
            }
            eSuma.Text = zarabotka.smetnataSuma.ToString("0.00");
        }

        private void cbVidOperaciq_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbVidOperaciq.SelectedIndex == -1)
            {
                cbOperaciq.SelectedIndex = -1; //причинява изпълнение и на cbOperaciq_SelectedIndexChanged
                return;
            }
            // Empty text means the blank type, so all operations are listed; otherwise only those
            // of the selected type are listed.
            if (cbVidOperaciq.Text == "")
            {
                cbOperaciq.Items.Clear();
                Operaciq.PopalniSpisak(cbOperaciq.Items);
                return;
            }
            cbOperaciq.Items.Clear();
            Operaciq.PopalniSpisak(cbOperaciq.Items, (VidOperaciq)cbVidOperaciq.SelectedItem);
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
        }

        private void ckbGotovaSuma_CheckedChanged(object sender, EventArgs e)
        {
            eGotovaSuma.Enabled = ckbGotovaSuma.Checked;
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            decimal gotovaSuma = 0;
            // The sum is parsed only when the box is checked, so gotovaSuma stays 0 otherwise.
            // Setting DialogResult to None cancels the OK that bZapazi would otherwise return, so
            // the form stays open.
            if (ckbGotovaSuma.Checked && !decimal.TryParse(eGotovaSuma.Text, out gotovaSuma))
            {
                errProv.SetError(eGotovaSuma, "Невалидна стойност!");
                DialogResult = DialogResult.None;
                return;
            }
            // With nothing selected, an empty Porachka is stored.
            if (cbPorachki.SelectedItem != null)
                zarabotka.porachka = (Porachka)cbPorachki.SelectedItem;
            else
                zarabotka.porachka = new Porachka();

            zarabotka.tvardaSuma = ckbGotovaSuma.Checked;
            if (ckbGotovaSuma.Checked) zarabotka.gotovaSuma = gotovaSuma;
            zarabotka.broi = decimal.Parse(eBroi.Text);
            // An empty day keeps the old dataOt. Otherwise the day is placed in the working month,
            // e.g. "05" with rabMesec in March gives 5 March of that year.
            if (eOtDen.Text != "")
                zarabotka.dataOt = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, int.Parse(eOtDen.Text));
            if (!zarabotka.ObnoviDB())
            {
                MessageBox.Show(this, "Данните не бяха запазени!", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Shared by eBroi and eGotovaSuma. Cancelling keeps focus in the box until its text parses
        /// as a decimal, and a valid value clears the error.
        /// </summary>
        private void eDecimal_Validating(object sender, CancelEventArgs e)
        {
            decimal decSt;
            if (!decimal.TryParse(((TextBox)sender).Text, out decSt))
            {
                errProv.SetError((Control)sender, "Невалидна стойност!");
                e.Cancel = true;
            }
            else
                errProv.SetError((Control)sender, "");
        }

        private void eOtDen_Validating(object sender, CancelEventArgs e)
        {
            // The day must be 1 to DaysInMonth of the working month, so "30" fails in February.
            if (eOtDen.Text != "")  //Допълнително за възможността ден да е празен.
            {
                int dat;
                if (!int.TryParse(eOtDen.Text, out dat) || dat > DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month) || dat < 1)
                {
                    errProv.SetError((Control)eOtDen, "Невалидна стойност!");
                    e.Cancel = true;
                    return;
                }
            }
            errProv.SetError((Control)eOtDen, "");
        }

        private void eBroi_Validated(object sender, EventArgs e)
        {
            // Quantity times the operation's rate, rounded to two places away from zero, e.g. 3 ×
            // 1.255 = 3.765 becomes 3.77, shown as culture currency.
            if (!ckbGotovaSuma.Checked)
                eSuma.Text = Math.Round(decimal.Parse(eBroi.Text) * zarabotka.operaciq.razcenka, 2, MidpointRounding.AwayFromZero).ToString("C");
        }

        private void eGotovaSuma_Validated(object sender, EventArgs e)
        {
            eSuma.Text = decimal.Parse(eGotovaSuma.Text).ToString("C");
        }

        private void eEdit_Enter(object sender, EventArgs e)
        {
            TextBox eEdit = sender as TextBox;
            if (eEdit == null)
                return;
            eEdit.SelectAll();
        }

        /// <summary>
        /// Lets the user type an operation code. Exact text matches are kept, and empty or
        /// non-numeric text clears the selection. Otherwise the item whose kod equals the number is
        /// selected (the last match if several), e.g. "12" selects kod 12; with no match the
        /// selection stays cleared.
        /// </summary>
        private void cbOperaciq_Validating(object sender, CancelEventArgs e)
        {
            int operInt = -1;
            if (cbOperaciq.FindStringExact(cbOperaciq.Text) >= 0)
                return;
            if (cbOperaciq.Text == "" || !int.TryParse(cbOperaciq.Text, out operInt))
            {
                cbOperaciq.SelectedIndex = -1;
                return;
            }

            cbOperaciq.SelectedIndex = -1;
            for (int i = 0; i < cbOperaciq.Items.Count; i++)
                if (((Operaciq)cbOperaciq.Items[i]).kod == operInt)
                    cbOperaciq.SelectedIndex = i;
        }

        private void cbOperaciq_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbOperaciq.SelectedItem != null)
            {
                zarabotka.operaciq = ((Operaciq)cbOperaciq.SelectedItem); //вече с добавения клас ЗАРАБОТКА, това присвояване не е безсмислено, тъй като трябва променена операция да моде да се запази в екземпляра на Заработка който да бъде обновен
                // A fixed sum overrides the computed one, so eSuma is refreshed only when the box
                // is unchecked.
                if (!ckbGotovaSuma.Checked)
                    eSuma.Text = zarabotka.smetnataSuma.ToString("C");
            }
        }
    }
}
