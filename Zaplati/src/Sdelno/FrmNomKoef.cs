/*
 * Maintains the list of brigade coefficients: adding, deleting, renaming in place and setting two
 * flags, each of which only one coefficient may hold. Adding, deleting and renaming first go to
 * the database through DobaviDB, IztriiDB or ObnoviDB, and the list box changes only when that
 * call returns true. Renaming uses a hidden text box laid over the double-clicked item. The two
 * check boxes mirror the selected coefficient's kOtraboteniDni and kBrojSlujiteli and save them
 * through ObnoviDB when toggled.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Sdelno
{
    public partial class FrmNomKoef : Form
    {
        public FrmNomKoef()
        {
            InitializeComponent();
            // Making the list box the edit box's parent puts its Location in list-box client
            // coordinates, the same ones GetItemRectangle returns in lbKoef_DoubleClick.
            eKoefRedac.Parent = lbKoef;
        }

        private void FrmNomKoef_Load(object sender, EventArgs e)
        {
            lbKoef.Items.Clear();
            KoeficientBrig.PopalniSpisak(lbKoef.Items);
        }

        private void bDobavi_Click(object sender, EventArgs e)
        {
            KoeficientBrig k = 
                new KoeficientBrig(eKoef.Text);
            // The conditions short-circuit, so the database is touched only for a non-empty name
            // that no item matches. FindStringExact ignores case, so a name differing only in case
            // counts as a duplicate.
            if (eKoef.Text != "" && 
                lbKoef.FindStringExact(eKoef.Text) == -1 && 
                k.DobaviDB())
                lbKoef.Items.Add(k);
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            if (lbKoef.SelectedItem == null) return;
            // The item leaves the list only if the database delete reported success.
            if (((KoeficientBrig)lbKoef.SelectedItem).IztriiDB())
                lbKoef.Items.RemoveAt(lbKoef.SelectedIndex);
        }

        private void eKoefRedac_Leave(object sender, EventArgs e)
        {
            // Losing focus closes the editor without saving the typed name.
            this.eKoefRedac.Hide();
            this.CancelButton = this.bZatvori;
            this.AcceptButton = this.bDobavi;
        }

        private void eKoefRedac_KeyUp(object sender, KeyEventArgs e)
        {
            // Return on an empty name does nothing, and the editor stays open.
            if (e.KeyCode == Keys.Escape)
            {
                eKoefRedac.Hide();
                this.CancelButton = this.bZatvori;
                this.AcceptButton = this.bDobavi;
                return;
            }
            else if (e.KeyCode == Keys.Return && eKoefRedac.Text != "")
            {
                if (lbKoef.FindStringExact(eKoefRedac.Text) >= 0)
                {
                    MessageBox.Show(this, "Коефициент с това име вече съществува!",
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                KoeficientBrig k = (KoeficientBrig)lbKoef.SelectedItem;
                k.ime = eKoefRedac.Text;
                if (k.ObnoviDB())
                {
                    // Removing and re-adding the item makes the list box show the new name, and
                    // the renamed item moves to the end of the list.
                    lbKoef.Items.RemoveAt(lbKoef.SelectedIndex);
                    lbKoef.Items.Add(k);
                }
                eKoefRedac.Hide();
                this.CancelButton = this.bZatvori;
                this.AcceptButton = this.bDobavi;
            }
        }

        private void lbKoef_DoubleClick(object sender, EventArgs e)
        {
            if (lbKoef.SelectedIndex != -1)
            {
                Rectangle r = lbKoef.GetItemRectangle(lbKoef.SelectedIndex);
                eKoefRedac.Location = new Point(r.Left, r.Top);
                eKoefRedac.Text = ((KoeficientBrig)lbKoef.SelectedItem).ime;
                eKoefRedac.Show();
                eKoefRedac.Focus();
                // Clearing CancelButton and AcceptButton lets Escape and Enter reach the edit box
                // instead of closing the form or adding a coefficient. Every exit from editing
                // restores them.
                CancelButton = null;
                AcceptButton = null;
            }
        }

        private void lbKoef_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Assigning Checked below raises the CheckedChanged handlers whenever the value
            // differs, so selecting an item can write its flags back through ObnoviDB.
            ckbBroi.Enabled = ckbOtrDni.Enabled = lbKoef.SelectedIndex >= 0;
            if (lbKoef.SelectedItem != null)
            {
                KoeficientBrig k = (KoeficientBrig)lbKoef.SelectedItem;
                ckbBroi.Checked = k.kBrojSlujiteli;
                ckbOtrDni.Checked = k.kOtraboteniDni;
            }
        }

        private void ckbOtrDni_CheckedChanged(object sender, EventArgs e)
        {
            if (lbKoef.SelectedItem == null)
                return;
            else if (ckbOtrDni.Checked == false)
            {
                KoeficientBrig k = (KoeficientBrig)lbKoef.SelectedItem;
                k.kOtraboteniDni = false; k.ObnoviDB();
                return;
            }
            else
            {
                // Scans the other items and refuses the change if another one already has this
                // flag.
                foreach (KoeficientBrig k in lbKoef.Items)
                {
                    if (!k.Equals(lbKoef.SelectedItem) && k.kOtraboteniDni)
                    {
                        MessageBox.Show(this,
                            "Вече има коефициент, който се смята от отработените дни!",
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Unchecking re-enters this handler through its false branch, which clears
                        // the flag on the selected item and saves it.
                        ckbOtrDni.Checked = false;
                        return;
                    }
                }
                KoeficientBrig k2 = (KoeficientBrig)lbKoef.SelectedItem;
                k2.kOtraboteniDni = true;
                k2.ObnoviDB();
                // If ckbBroi was checked, this re-enters ckbBroi_CheckedChanged, which clears
                // kBrojSlujiteli and saves it, so one coefficient never holds both flags.
                this.ckbBroi.Checked = false;
            }
            
        }

        private void ckbBroi_CheckedChanged(object sender, EventArgs e)
        {
            if (lbKoef.SelectedItem == null)
                return;
            else if (ckbBroi.Checked == false)
            {
                KoeficientBrig k = (KoeficientBrig)lbKoef.SelectedItem;
                k.kBrojSlujiteli = false; k.ObnoviDB();
                return;
            }
            else
            {
                foreach (KoeficientBrig k in lbKoef.Items)
                {
                    if (!k.Equals(lbKoef.SelectedItem) && k.kBrojSlujiteli)
                    {
                        MessageBox.Show(this,
                            "Вече има коефициент, който се смята от броя служители в бригадата!",
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ckbBroi.Checked = false;
                        return;
                    }
                }
                KoeficientBrig k2 = (KoeficientBrig)lbKoef.SelectedItem;
                k2.kBrojSlujiteli = true;
                k2.ObnoviDB();
                // This is the same exclusion in the other direction: ckbOtrDni_CheckedChanged
                // clears kOtraboteniDni and saves it.
                this.ckbOtrDni.Checked = false;
            }
        }

    }
}
