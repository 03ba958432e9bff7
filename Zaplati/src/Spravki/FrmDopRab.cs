/*
 * Lets the user view and edit one person's amounts from up to three additional employers, plus
 * deductions and the main employer's refunded tax, held in a DopRabotodatel built from the kad_id
 * given to the constructor. On load the boxes are filled from that object. OK writes the boxes
 * back, checks each employer block and the amounts, and calls ObnoviDB only when all checks pass.
 * The two reset buttons act at once, even if the dialog is then closed with Cancel.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace Zaplati.Spravki
{
    public partial class FrmDopRab : Form
    {
        /// <summary>
        /// Created in the constructor and never replaced, so dopDanni hands the caller the same
        /// object this form edited.
        /// </summary>
        private DopRabotodatel csDopDanni;
        /// <summary>
        /// ime and slno only set the two header labels; the amounts are loaded from csDopDanni on
        /// Load.
        /// </summary>
        public FrmDopRab( int kad_id, string ime, string slno )
        {
            InitializeComponent();
            csDopDanni = new DopRabotodatel( kad_id );
            lIme.Text = ime;
            lSlNo.Text = slno;
        }

        public DopRabotodatel dopDanni
        {
            get { return csDopDanni; }
        }

        private void FrmDopRab_Load(object sender, EventArgs e)
        {
            ZarediDanni();
        }

        /// <summary>
        /// Copies every stored value into its box, formatting amounts with "0.00" in the current
        /// culture, so 3.5 shows as "3.50". It runs on load, after each reset and after a rejected
        /// amount, and each time it overwrites whatever the user had typed.
        /// </summary>
        private void ZarediDanni()
        {
            // първи доп. работодател
            eIme1.Text = csDopDanni.rabIme1;
            eBuls1.Text = csDopDanni.bulstat1;
            eOblDoh1.Text = csDopDanni.oblDohod1.ToString("0.00");
            // втори доп. работодател
            eIme2.Text = csDopDanni.rabIme2;
            eBuls2.Text = csDopDanni.bulstat2;
            eOblDoh2.Text = csDopDanni.oblDohod2.ToString("0.00");
            // трети доп. работодател
            eIme3.Text = csDopDanni.rabIme3;
            eBuls3.Text = csDopDanni.bulstat3;
            eOblDoh3.Text = csDopDanni.oblDohod3.ToString("0.00");
            // Други

            eLO.Text = csDopDanni.LO.ToString("0.00");
            eZO.Text = csDopDanni.ZO.ToString("0.00");
            eDZPO.Text = csDopDanni.DZPO.ToString("0.00");
            ePens.Text = csDopDanni.pensionni.ToString("0.00");
            eBezrab.Text = csDopDanni.bezrabotica.ToString("0.00");
            eJivot.Text = csDopDanni.jivot.ToString("0.00");
            eZdravno.Text = csDopDanni.zdravno.ToString("0.00");
            eUdarjanDod.Text = csDopDanni.udarjanDod.ToString("0.00");
            // Данъчни облекчения
            eOsigStaj.Text = csDopDanni.zaOsigStaj.ToString("0.00");
            eDar5.Text = csDopDanni.darenie5.ToString("0.00");
            eDar15.Text = csDopDanni.darenie15.ToString("0.00");
            eDar50.Text = csDopDanni.darenie50.ToString("0.00");
            eOsChujbina.Text = csDopDanni.osChujbina.ToString("0.00");
            // Основен работодател
            eVastanovenDod.Text = csDopDanni.vazstanovenDod.ToString("0.00");

        }

        // Натискане н на бутон Нулирай - за текущо избраното лице
        private void bNulirai_Click(object sender, EventArgs e)
        {
            // Order matters: IztriiDB, then Zanuli, and only then ZarediDanni, so the boxes show
            // the values left in the object after both calls.
            csDopDanni.IztriiDB();
            csDopDanni.Zanuli();
            ZarediDanni();
        }

        // Натискане на бутон Нулирай - за всички лица
        private void bNuliraiVs_Click(object sender, EventArgs e)
        {
            // IztriiVsichkiDB is static and not tied to this record; only this form's object is
            // then zeroed and shown again.
            DopRabotodatel.IztriiVsichkiDB();
            csDopDanni.Zanuli();
            ZarediDanni();
        }

        // Натискане на бутон OK
        private void bOK_Click(object sender, EventArgs e)
        {
            // Cleared first so that the check further down sees only a flag raised by the
            // assignments in this click.
            csDopDanni.greshka = false;
            csDopDanni.sOblDoh1 = eOblDoh1.Text;
            //Невалидни данни за първи допълнителен работодател
            if ((csDopDanni.oblDohod1 < 0) ||
                ((csDopDanni.oblDohod1 > 0) && ((eIme1.Text == "") || (eBuls1.Text == ""))))
            {
                MessageBox.Show(this, "Невалидни данни за първи допълнителен работодател!",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // bOK has DialogResult.OK, so without this reset the click would close the form
                // even after the warning.
                DialogResult = DialogResult.None;
                return;
            }
            csDopDanni.sOblDoh2 = eOblDoh2.Text;
            //Невалидни данни за втори допълнителен работодател
            if ((csDopDanni.oblDohod2 < 0) ||
                ((csDopDanni.oblDohod2 > 0) && ((eIme2.Text == "") || (eBuls2.Text == ""))))
            {
                MessageBox.Show(this, "Невалидни данни за втори допълнителен работодател!",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            csDopDanni.sOblDoh3 = eOblDoh3.Text;
            //Невалидни данни за трети допълнителен работодател
            if ((csDopDanni.oblDohod3 < 0) ||
                ((csDopDanni.oblDohod3 > 0) && ((eIme3.Text == "") || (eBuls3.Text == ""))))
            {
                MessageBox.Show(this, "Невалидни данни за трети допълнителен работодател!",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            csDopDanni.sBezrab = eBezrab.Text;
            csDopDanni.sOsChujbina = eOsChujbina.Text;
            csDopDanni.sDarenie15 = eDar15.Text;
            csDopDanni.sDarenie5 = eDar5.Text;
            csDopDanni.sDarenie50 = eDar50.Text;
            csDopDanni.sDZPO = eDZPO.Text;
            csDopDanni.sJivot = eJivot.Text;
            csDopDanni.sLO = eLO.Text;
            csDopDanni.sPens = ePens.Text;
            csDopDanni.sUDod = eUdarjanDod.Text;
            csDopDanni.sVDod = eVastanovenDod.Text;
            csDopDanni.sVnOsigStaj = eOsigStaj.Text;
            csDopDanni.sZdravno = eZdravno.Text;
            csDopDanni.sZO = eZO.Text;
            // Names and Bulstat numbers are copied only after this check, so on failure
            // ZarediDanni also puts back the stored ones.
            if (csDopDanni.greshka)
            {
                MessageBox.Show(this, "Некоректна сума!",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                ZarediDanni();
                return;
            }
            // първи доп. работодател
            csDopDanni.rabIme1 = eIme1.Text;
            csDopDanni.bulstat1 = eBuls1.Text;
            // втори доп. работодател
            csDopDanni.rabIme2 = eIme2.Text;
            csDopDanni.bulstat2 = eBuls2.Text;
            // трети доп. работодател
            csDopDanni.rabIme3 = eIme3.Text;
            csDopDanni.bulstat3 = eBuls3.Text;
            // записваме в БД
            csDopDanni.ObnoviDB();
        }


    }
}
