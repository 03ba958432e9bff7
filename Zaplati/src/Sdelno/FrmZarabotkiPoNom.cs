/*
 * Records piecework earnings for one employee at a time. Load fills the operation-kind, order and
 * employee lookups. Choosing a kind narrows the operation list, and choosing an operation shows
 * its norm, unit and rate. A valid start day unlocks the employee and quantity group. Typing a
 * known employee number builds tekZarabotka, which save completes from the controls and stores
 * through DobaviDB. tekZarabotka and dicKadri are the state shared by all handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Pechat;

namespace Sdelno
{
    public partial class FrmZarabotkiPoNom : Form
    {
        /// <summary>
        /// The record being entered; it is non-null only while eSlNo holds a number found in
        /// dicKadri, and save does nothing while it is null.
        /// </summary>
        private Zarabotka tekZarabotka;
        /// <summary>
        /// Employees keyed by kadSlNo; Dictionary.Add throws if Global.kadList holds the same
        /// number twice.
        /// </summary>
        private Dictionary<string, KadarPoRed> dicKadri;

        public FrmZarabotkiPoNom()
        {
            InitializeComponent();
            dicKadri = new Dictionary<string, KadarPoRed>();
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmZarabotkiPoNom_Load(object sender, EventArgs e)
        {
            VidOperaciq.PopalniSpisak(cbVidOperaciq.Items);
            cbVidOperaciq.Items.Insert(0, new VidOperaciq(""));
            Porachka.PopalniSpisak(cbPorachki.Items, true);
            // A blank order at index 0 lets the user save without picking a real order.
            cbPorachki.Items.Insert(0, new Porachka());
            foreach (KadarPoRed kr in Global.kadList)
            {
                dicKadri.Add(kr.kadSlNo, kr);
            }
        }

        private void cbVidOperaciq_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselecting the kind also deselects the operation, whose handler then clears the
            // operation details.
            if (cbVidOperaciq.SelectedIndex == -1)
            {
                cbOperaciq.SelectedIndex = -1;
                return;
            }
            // Empty kind text means no filter, so every operation is loaded.
            if (cbVidOperaciq.Text == "")
            {
                cbOperaciq.Items.Clear();
                Operaciq.PopalniSpisak(cbOperaciq.Items);
                return;
            }
            cbOperaciq.Items.Clear();
            Operaciq.PopalniSpisak(cbOperaciq.Items, (VidOperaciq)cbVidOperaciq.SelectedItem);
        }

        private void cbOperaciq_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Losing the operation clears its details and the employee number, and locks every
            // later input until an operation is chosen again.
            if (cbOperaciq.SelectedIndex == -1)
            {
                eNorma.Text = eMqrka.Text = eRazcenka.Text = eSlNo.Text = "";
                grpDanni.Enabled = eOtDen.Enabled = cbPorachki.Enabled = false;
            }
            else
            {
                eOtDen.Enabled = cbPorachki.Enabled = true;
                Operaciq op = (Operaciq)cbOperaciq.SelectedItem;
                eMqrka.Text = op.mqrka;
                eRazcenka.Text = op.razcenka.ToString();
                // Quantity starts at the norm, so the below-norm warning only appears if the user
                // lowers it.
                eNorma.Text = eBroi.Text = op.norma.ToString();
                // Re-runs the employee lookup so the current record picks up the newly chosen
                // operation and its sum is recomputed.
                eSlNo_TextChanged(eSlNo, new EventArgs());
            }
        }

        private void eSlNo_TextChanged(object sender, EventArgs e)
        {
            // Only an exact key match counts; any other text drops the current record.
            if (dicKadri.ContainsKey(eSlNo.Text))
            {
                tekZarabotka = new Zarabotka();
                tekZarabotka.rabMesec = Global.rabMesec;
                tekZarabotka.operaciq = (Operaciq)cbOperaciq.SelectedItem;
                tekZarabotka.kadID = dicKadri[eSlNo.Text].kadID;
                eIme.Text = dicKadri[eSlNo.Text].ime;
                eBroi_Validated(sender, e);
            }
            else
                tekZarabotka = null;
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
            // The data group is enabled only while a start day is entered.
            if (tekZarabotka == null || !grpDanni.Enabled)
                return;
            // Below norm is a soft error: the user may keep the value, and answering No returns to
            // the quantity with its text selected.
            if (errProv.GetError(eBroi) != "" )
                if( MessageBox.Show(this, "Количеството е по-малко от зададената норма! Да бъде ли запазена заработката?", this.Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.No)
                {
                    eBroi.SelectAll();
                    return;
                }
            decimal gotovaSuma = 0;
            if (ckbGotovaSuma.Checked && !decimal.TryParse(eGotovaSuma.Text, out gotovaSuma))
            {
                errProv.SetError(eGotovaSuma, "Невалидна стойност!");
                return;
            }
            if (cbPorachki.SelectedItem != null)
                tekZarabotka.porachka = (Porachka)cbPorachki.SelectedItem;
            else
            {
                tekZarabotka.porachka = new Porachka();
            }
            // When the box is unchecked, gotovaSuma is left unassigned on the record.
            tekZarabotka.tvardaSuma = ckbGotovaSuma.Checked;
            if (ckbGotovaSuma.Checked)
                tekZarabotka.gotovaSuma = gotovaSuma;

            tekZarabotka.broi = decimal.Parse(eBroi.Text);
            // eOtDen_Validating limits the day to 1 through the days of the working month, so a
            // 30-day month rejects 31.
            tekZarabotka.dataOt = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, int.Parse(eOtDen.Text));
            if( !tekZarabotka.DobaviDB() )
                MessageBox.Show(this, "Данните не бяха запазени!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            // Operation, day and order stay filled, and focus returns to the employee number so
            // the next employee can be entered straight away.
            eSlNo.Focus();
            eSlNo.SelectAll();
        }

        /// <summary>
        /// Shared by quantity and fixed sum. Unparsable text cancels and keeps focus. With norm 10,
        /// quantity 8 sets an error but does not cancel, so save asks for confirmation.
        /// </summary>
        private void eDecimal_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string sSum = ((TextBox)sender).Text;
            decimal sum;
            if( !decimal.TryParse(sSum, out sum) )
            {
                errProv.SetError(((Control)sender), "Невалидна стойност!");
                e.Cancel = true;
                return;
            }
            if (sender.Equals(eBroi) && tekZarabotka != null && sum < tekZarabotka.operaciq.norma )
            {
                errProv.SetError(((Control)sender), "Количеството е по-малко от зададената норма!");
                return;
            }
            errProv.SetError(((Control)sender), "");
        }

        private void eOtDen_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An empty day is accepted but, below, it disables the data group.
            if (eOtDen.Text != "")
            {
                int otDen;
                if (!int.TryParse(eOtDen.Text, out otDen) || otDen > DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)
                    || otDen < 1)
                {
                    errProv.SetError(eOtDen, "Невалидна стойност!");
                    e.Cancel = true;
                    bZapazi.Enabled = false;
                    return;
                }
            }
            grpDanni.Enabled = eOtDen.Text != "";
            errProv.SetError(((Control)eOtDen), "");
            bZapazi.Enabled = true;
            if (tekZarabotka != null)
            {
                Zarabotka kopie = new Zarabotka(tekZarabotka);
                tekZarabotka = new Zarabotka(kopie);
            }
        }

        private void eBroi_Validated(object sender, EventArgs e)
        {
            // With quantity 7 and rate 1.235, 8.645 rounds away from zero to 8.65 and is shown in
            // currency format; with a fixed sum the sum box is left alone.
            if(!ckbGotovaSuma.Checked && tekZarabotka != null)
                eSuma.Text = Math.Round( decimal.Parse(eBroi.Text) * tekZarabotka.operaciq.razcenka,
                    2, MidpointRounding.AwayFromZero).ToString("C");
        }

        private void eGotovaSuma_Validated(object sender, EventArgs e)
        {
            // Runs only after eDecimal_Validating accepted the text, so it parses here.
            eSuma.Text = decimal.Parse(eGotovaSuma.Text).ToString("C");
        }

        /// <summary>
        /// Selecting all on entry lets typing replace the old value.
        /// </summary>
        private void eEdit_Enter(object sender, EventArgs e)
        {
            TextBox eEdit = sender as TextBox;
            if (eEdit == null)
                return;
            eEdit.SelectAll();
        }

        /// <summary>
        /// Text that exactly matches an item keeps that selection. Numeric text selects the item
        /// with that kod, and the last match wins, so typing 12 picks the operation whose kod is
        /// 12. Anything else deselects.
        /// </summary>
        private void cbOperaciq_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int kod = -1;
            if (cbOperaciq.FindStringExact(cbOperaciq.Text) >= 0)
                return;
            if (cbOperaciq.Text == "" || !int.TryParse(cbOperaciq.Text, out kod))
                cbOperaciq.SelectedIndex = -1;
            else
            {
                cbOperaciq.SelectedIndex = -1;
                for (int i = 0; i < cbOperaciq.Items.Count; i++)
                {
                    if (((Operaciq)cbOperaciq.Items[i]).kod == kod)
                        cbOperaciq.SelectedIndex = i;
                }
            }
            // The handler is called directly so the details and enabled state follow the resolved
            // selection.
            cbOperaciq_SelectedIndexChanged(cbOperaciq, new EventArgs());
        }
    }
}
