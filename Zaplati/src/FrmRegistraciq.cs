/*
 * Registration dialog: on load it shows the registration held in Global.registraciq, then takes
 * the user through three steps in order. OK derives an ID number from the company name and enables
 * the key field and Register. Register builds a new Registraciq from the key, ID and name and
 * enables Save. Save stores whatever the reg field holds at that moment.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public partial class FrmRegistraciq : Form
    {
        /// <summary>
        /// Load sets this to the global registration, a successful Register replaces it, and Save
        /// stores whichever object is current.
        /// </summary>
        Registraciq reg;

        public FrmRegistraciq()
        {
            InitializeComponent();
        }

        private void FrmRegistraciq_Load(object sender, EventArgs e)
        {
            this.Text = "Регистрация - версия 14.0.0.4 Демо";

            reg = Global.registraciq;

            // With no company registered yet, the name field starts from Global.predpriqtie.
            if (reg.firma == "")
            {
                eFirma.Text = Global.predpriqtie;
            }
            else
            {
                eFirma.Text = reg.firma;
            }

            eBroiFirmi.Text = reg.broiFirmi.ToString();
            eBroiStancii.Text = reg.broiStancii.ToString();

            eIDNomer.Text = reg.idNomer;
            eRegKliuch.Text = reg.regKliuch;


            // Each module enum value becomes an item, with underscores shown as spaces, and is
            // checked when it shares any bit with zapModuli.
            Array vals = Enum.GetValues(typeof(ZaplatiModuli));
            clbModuli.Items.Clear();

            foreach (ZaplatiModuli z in vals)
            {
                string m = z.ToString().Replace("_", " ");

                clbModuli.Items.Add(m, ((reg.zapModuli & z) > 0));
            }

        }

        private void bOK_Click(object sender, EventArgs e)
        {
            if (eFirma.Text == "") return;
            // The key is cleared so that a key typed for an earlier ID is not sent with the new
            // one.
            eIDNomer.Text = Registraciq.GetIDNumber(eFirma.Text);
            eRegKliuch.Text = "";
            eRegKliuch.Enabled = bRegistrirai.Enabled = true;
        }

        private void bRegistrirai_Click(object sender, EventArgs e)
        {
            try
            {
                // A rejected key throws; its message is shown, and both reg and the displayed data
                // stay unchanged.
                reg = new Registraciq(eRegKliuch.Text, eIDNomer.Text, eFirma.Text, "14.0.0.4 Демо");
            }
            catch (Exception f)
            {
                MessageBox.Show(this, f.Message, "Неуспешен опит за регистрация");
                return;
            }

            eBroiFirmi.Text = reg.broiFirmi.ToString();
            eBroiStancii.Text = reg.broiStancii.ToString();

            Array vals = Enum.GetValues(typeof(ZaplatiModuli));
            clbModuli.Items.Clear();

            foreach (ZaplatiModuli z in vals)
            {
                string m = z.ToString().Replace("_", " ");

                clbModuli.Items.Add(m, ((reg.zapModuli & z) > 0));
            }

            bZapazi.Enabled = true;
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            // A non-empty result is the error text; an empty one means the registration was
            // stored.
            string greshka = reg.ZapaziDB();

            if (greshka != "")
            {
                MessageBox.Show(this, greshka, "Регистрацията не беше запазена!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show(this, "Регистрацията е успешна.\n\nПромените ще влезнат в сила след рестартиране на програмата.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
