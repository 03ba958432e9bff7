/*
 * Maintains a list of entries, each a two-digit code and a name. On load the list box is filled
 * from a VOCollection, and selecting an item copies its parts into two text boxes. Saving stores a
 * Vid_osiguren through DobaviDB and then adds or updates the matching list line; deleting rebuilds
 * the entry from the selected line and calls IztriiDB. All item text is parsed by fixed positions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zaplati.ZPClasses;

namespace Zaplati
{
    public partial class FrmVO : Form
    {
        public FrmVO()
        {
            // The text boxes are created in code after InitializeComponent, because they are
            // placed inside pVO and sized from lstVo.
            InitializeComponent();


            //Code
            eKod = new TextBox();
            eKod.Size=new Size(20,15);
            eKod.Parent=pVO;
            eKod.Location=new Point(lstVo.Left,21);
            // Two characters match the two-digit code prefix used in every list line.
            eKod.MaxLength=2;
            eKod.Visible = true;
            eKod.TabIndex = 10;
            // Both boxes share one handler, so Enter in either box saves.
            eKod.KeyPress += new KeyPressEventHandler(eIme_KeyPress);
            //Ime
            eIme = new TextBox();
            eIme.Size=new Size(lstVo.Width-eKod.Width,15);
            eIme.Parent=pVO;
            eIme.Location=new Point(eKod.Width,21);
            eIme.MaxLength=20;
            eIme.Visible = true;
            eIme.TabIndex = 11;
            eIme.KeyPress += new KeyPressEventHandler(eIme_KeyPress);
        }

        private void FrmVO_Load(object sender, EventArgs e)
        {
            VOCollection voc = new VOCollection(true);
            voc.PopylniListControl(lstVo.Items);
        }

        private void lstVo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstVo.SelectedIndex == -1)
            {
                eIme.Text = eKod.Text = "";
                return;
            }
            // Lines look like "07.    Name": two digits, a dot and four spaces. The name therefore
            // starts at index 7, and the code is the first two characters.
            string ime = lstVo.Items[lstVo.SelectedIndex].ToString();
            eIme.Text = ime.Substring(7);
            eKod.Text = ime.Remove(2);
        }       

        private void eIme_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Marking the key handled stops the Enter character from reaching the box.
                e.Handled = true;
                bZapazi_Click(sender, e);
                lstVo.Focus();
            }
        }

        private void lstVo_KeyUp(object sender, KeyEventArgs e)
        {
            if (lstVo.SelectedIndex == -1) return;
            if (e.KeyCode == Keys.Delete)
            {
                string del = lstVo.Items[lstVo.SelectedIndex].ToString();
                // Rebuilds the entry from the line's text using the same fixed positions that
                // lstVo_SelectedIndexChanged uses.
                Vid_osiguren vo = new Vid_osiguren(int.Parse(del.Remove(2)),del.Substring(7));
                vo.IztriiDB(null);
                lstVo.Items.RemoveAt(lstVo.SelectedIndex);
            }
        }

        private void menuIztrii_Click(object sender, EventArgs e)
        {
            // Simulates the Delete key so the menu and the button reuse the keyboard path. It does
            // nothing when no item is selected.
            this.lstVo_KeyUp(sender, new KeyEventArgs(Keys.Delete));
        }

        private void lstVo_MouseDown(object sender, MouseEventArgs e)
        {
            // Selects the item under the pointer before the context menu opens, so delete acts on
            // the clicked item; a click below the items gives NoMatches, taken as -1, which clears
            // the selection.
            int idx = lstVo.IndexFromPoint(e.Location);
            lstVo.SelectedIndex = idx == ListBox.NoMatches ? -1 : idx;
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            int kod=0;
            try
            {
                kod=int.Parse(eKod.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show(this, "Кодът на вида осигурен трябва да е число!", "Вид осигурен", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }            
            Vid_osiguren vo = new Vid_osiguren(kod,eIme.Text);
            vo.DobaviDB(null);

            // FindString matches a prefix. A code of 5 formats as "05", so the existing "05." line
            // is replaced instead of a duplicate being added.
            int i = lstVo.FindString(kod.ToString("00"));
            if (i == -1)
            {
                lstVo.Items.Add(kod.ToString("00")+".    "+eIme.Text);
            }
            else
            {
                lstVo.Items[i] = kod.ToString("00") + ".    " + eIme.Text;
            }
        }
    }
}
