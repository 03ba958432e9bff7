/*
 * Lets the user view, add, edit, delete and bulk-import pay items, kept as earnings in one list
 * box and deductions in another. On load, the form copies the shared Pero.nachisleniq and
 * Pero.udrajki dictionaries into sorted PeroCollection objects and fills the two lists from them.
 * Every later change updates four things together: the database row through the Pero methods, the
 * shared dictionary, the collection and the list box. Collection and list must stay index-aligned,
 * because handlers look up a Pero by the list's SelectedIndex. Each side has three text boxes
 * (code, type, name); typing on one side clears the other, and that choice decides which side a
 * save goes to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
	public class FrmRazpPera : Form
	{
		private System.ComponentModel.IContainer components;

		private Button bZatvori;
		private ContextMenuStrip popMenuNach;
		private ToolStripMenuItem menuIztriiNach;
		private ListBox lstUdr;
		private ContextMenuStrip popMenuUdr;
		private ToolStripMenuItem menuIztriiUdr;
		private Button bZapazi;
		private GroupBox pNach;
		private ListBox lstNach;
		private GroupBox pUdr;
		private Button bIztrii;
		/// <summary>
		/// Parallel to lstNach: entry i is the Pero shown as list item i. Every add and remove
		/// below changes both at the same index.
		/// </summary>
		private PeroCollection peraNach;
		/// <summary>
		/// Parallel to lstUdr in the same way that peraNach is parallel to lstNach.
		/// </summary>
		private PeroCollection peraUdr;
		private HelpProvider hlpRazpPera;
		private Button bHelp;
        /// <summary>
        /// The six edit boxes are built in the constructor, not by the designer, so they can be
        /// sized from the list boxes.
        /// </summary>
        private TextBox eImeNach;
        private TextBox eKodNach;
        private TextBox eTipNach;
        private TextBox eImeUdr;
        private TextBox eKodUdr;
        private TextBox eTipUdr;
        /// <summary>
        /// Re-entrancy guard for the two TextChanged handlers. Clearing one side's boxes fires the
        /// other side's TextChanged, which would otherwise clear this side back.
        /// </summary>
        private bool bInit;
        private Button bImport;
        private OpenFileDialog ofdImport;

		/// <summary>
		/// Each side gets code, type and name boxes in one row at y 31, between the captions at y
		/// 16 and the list at y 59. For lstNach at x 6 and 259 wide: code sits at x 6, type at x
		/// 36, and name at x 66 with width 199. Code and type take at most 3 characters, so
		/// int.Parse on them cannot overflow.
		/// </summary>
		public FrmRazpPera()
		{
			InitializeComponent();

            eKodNach = new TextBox();
            eKodNach.Size = new Size(30, 15);
            eKodNach.Parent = pNach;
            eKodNach.Location = new Point(lstNach.Left, 31);
            eKodNach.MaxLength = 3;
            eKodNach.Visible = true;
            eKodNach.TabIndex = 10;
            // All three earnings boxes share one KeyPress and one TextChanged handler, so Enter,
            // Escape and cross-clearing behave the same in each.
            eKodNach.KeyPress += new KeyPressEventHandler(eImeNach_KeyPress);
            eKodNach.TextChanged += new EventHandler(eImeNach_TextChanged);

            eTipNach = new TextBox();
            eTipNach.Size = new Size(30, 15);
            eTipNach.Parent = pNach;
            eTipNach.Location = new Point(lstNach.Left + eKodNach.Width, 31);
            eTipNach.MaxLength = 3;
            eTipNach.Visible = true;
            eTipNach.TabIndex = 11;
            eTipNach.KeyPress += new KeyPressEventHandler(eImeNach_KeyPress);
            eTipNach.TextChanged += new EventHandler(eImeNach_TextChanged);

            eImeNach = new TextBox();
            // The name box takes whatever width is left after the two 30-pixel boxes, so the row
            // lines up with the list below.
            eImeNach.Size = new Size(lstNach.Width - eKodNach.Width - eTipNach.Width, 15);
            eImeNach.Parent = pNach;
            eImeNach.Location = new Point(lstNach.Left + eKodNach.Width + eTipNach.Width, 31);
            eImeNach.MaxLength = 30;
            eImeNach.Visible = true;
            eImeNach.TabIndex = 12;
            eImeNach.KeyPress += new KeyPressEventHandler(eImeNach_KeyPress);
            eImeNach.TextChanged += new EventHandler(eImeNach_TextChanged);

            eKodUdr = new TextBox();
            eKodUdr.Size = new Size(30, 15);
            eKodUdr.Parent = pUdr;
            eKodUdr.Location = new Point(lstUdr.Left, 31);
            eKodUdr.MaxLength = 3;
            eKodUdr.Visible = true;
            eKodUdr.TabIndex = 10;
            // The deduction boxes use the deduction-side handlers. A save is routed by whichever
            // side's code box is non-empty.
            eKodUdr.KeyPress += new KeyPressEventHandler(eImeUdr_KeyPress);
            eKodUdr.TextChanged += new EventHandler(eImeUdr_TextChanged);

            eTipUdr = new TextBox();
            eTipUdr.Size = new Size(30, 15);
            eTipUdr.Parent = pUdr;
            eTipUdr.Location = new Point(lstUdr.Left + eKodUdr.Width, 31);
            eTipUdr.MaxLength = 3;
            eTipUdr.Visible = true;
            eTipUdr.TabIndex = 11;
            eTipUdr.KeyPress += new KeyPressEventHandler(eImeUdr_KeyPress);
            eTipUdr.TextChanged += new EventHandler(eImeUdr_TextChanged);

            eImeUdr = new TextBox();
            eImeUdr.Size = new Size(lstUdr.Width - eKodUdr.Width - eTipUdr.Width, 15);
            eImeUdr.Parent = pUdr;
            eImeUdr.Location = new Point(lstUdr.Left + eKodUdr.Width + eTipUdr.Width, 31);
            eImeUdr.MaxLength = 30;
            eImeUdr.Visible = true;
            eImeUdr.TabIndex = 12;
            eImeUdr.KeyPress += new KeyPressEventHandler(eImeUdr_KeyPress);
            eImeUdr.TextChanged += new EventHandler(eImeUdr_TextChanged);
        }

        /// <summary>
        /// Orders Pero objects by kodPero for Array.Sort. For example, codes 12 and 7 give 1, so 7
        /// sorts first.
        /// </summary>
        private int SravniPero(Pero p1, Pero p2)
        {
            if (p1.kodPero == p2.kodPero)
                return 0;
            if (p1.kodPero < p2.kodPero)
                return -1;
            return 1;
        }

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// Copies each shared dictionary into an array, sorts it by code and wraps it in a
		/// collection. PopalniSpisak then fills the matching list, which sets up the index
		/// alignment the handlers depend on.
		/// </summary>
		private void FrmRazpPera_Load( object sender, EventArgs e )
		{
            // The array is sized from the key count, so CopyTo of the values fills it exactly.
            Pero[] nachMasiv = new Pero[Pero.nachisleniq.Keys.Count];
            Pero.nachisleniq.Values.CopyTo(nachMasiv, 0);
            Array.Sort(nachMasiv, SravniPero);
            peraNach = new PeroCollection(nachMasiv, false);

            Pero[] udrMasiv = new Pero[Pero.udrajki.Keys.Count];
            Pero.udrajki.Values.CopyTo(udrMasiv, 0);
            Array.Sort(udrMasiv, SravniPero);
            peraUdr = new PeroCollection(udrMasiv, false);

			// BeginUpdate and EndUpdate stop the list repainting once per added item.
			lstNach.BeginUpdate();
			peraNach.PopalniSpisak( lstNach.Items );
			lstNach.EndUpdate();
			lstUdr.BeginUpdate();
			peraUdr.PopalniSpisak( lstUdr.Items );
			lstUdr.EndUpdate();
		}

		/// <summary>
		/// Before closing, refreshes the combo boxes of any open child form named FrmSchetovodna or
		/// FrmOtsastviq, so they show the edited pay items.
		/// </summary>
		private void bZatvori_Click(object sender, EventArgs e)
		{
            eImeNach.Dispose();
            eKodNach.Dispose();
            eTipNach.Dispose();
            // MdiParent is dereferenced without a check, so this form must be opened as an MDI
            // child.
            for(int MdiChIdx = 0; MdiChIdx < MdiParent.MdiChildren.Length; ++MdiChIdx)
            {
                if (MdiParent.MdiChildren[MdiChIdx].Name == "FrmSchetovodna")
                    (MdiParent.MdiChildren[MdiChIdx] as FrmSchetovodna).PopalniCB();
                if (MdiParent.MdiChildren[MdiChIdx].Name == "FrmOtsastviq")
                    (MdiParent.MdiChildren[MdiChIdx] as FrmOtsastviq).PopalniCB();
            }
            Close();
        }

		/// <summary>
		/// Loads the selected earnings item into the edit boxes and clears the deduction side, so
		/// that a later save targets earnings.
		/// </summary>
		private void lstNach_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lstNach.SelectedIndex == -1)
			{
				eKodNach.Text = eTipNach.Text = eImeNach.Text = "";
				return;
			}
			// Clearing the other list's selection fires its SelectedIndexChanged with -1, which
			// also clears its boxes.
			lstUdr.ClearSelected();
			eKodUdr.Text = eTipUdr.Text = eImeUdr.Text = "";
			// The item text is split by fixed columns: chars 0-2 hold the code, 5-7 the type, and
			// 10 onward the name. "  7   12  Basic" gives code 7, type 12, name Basic. Items must
			// be at least 10 characters long.
			string txt = lstNach.Items[lstNach.SelectedIndex].ToString();
			this.eImeNach.Text = txt.Substring(10);
			this.eKodNach.Text = txt.Remove(3).Trim();
			this.eTipNach.Text = txt.Substring(5).Remove(3).Trim();
		}

        /// <summary>
        /// Enter saves and returns focus to the list, and Escape only returns focus. Handled stops
        /// the key from reaching the text box.
        /// </summary>
        private void eImeNach_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                e.Handled = true;
                bZapazi_Click(sender, e);
                lstNach.Focus();
            }
            if (e.KeyChar == 27)
            {
                e.Handled = true;
                lstNach.Focus();
            }
        }

		/// <summary>
		/// Deletes the selected earnings item on the Delete key; the context menu and the Delete
		/// button also come here. The usage check, the confirmation and any paired deduction all
		/// happen before this item's own row is deleted.
		/// </summary>
		private void lstNach_KeyUp(object sender, KeyEventArgs e)
		{
			if (lstNach.SelectedIndex == -1)
				return;
            if (e.KeyCode == Keys.Delete)
            {
                Pero delp = peraNach[lstNach.SelectedIndex];
                // IzpolzvaSeSchet returns a date. NullDate.AddMonths(1) ends the handler with no
                // message. Any other value except NullDate is shown as the month that blocks the
                // delete.
                DateTime mes = delp.IzpolzvaSeSchet();
                if (mes == Konstanti.NullDate.AddMonths(1)) return;
                if (mes != Konstanti.NullDate)
                {
                    MessageBox.Show(this, "Перото се използва в месец " + mes.ToString("MM-yyyyг.") + " и не може да бъде изтрито!", delp.palnoIme, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (MessageBox.Show(this, string.Format("Сигурни ли сте, че искате да изтриете перото \"{0}\"?\n", delp.palnoIme), "Разплащателни пера", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;

                // Types t32 and t33 exist as an earnings/deduction pair with the same code, so the
                // deduction with that code is deleted first. If its DB delete fails, nothing more
                // is removed.
                if ((delp.tipPero == TIP_PERO.t32_TIP32_TYPE) || (delp.tipPero == TIP_PERO.t33_TIP33_TYPE))
                {
                    Pero udrPero = peraUdr[delp.kodPero, false];
                    if (udrPero != null)
                    {
                        if (udrPero.IztriiDB(null) == true)
                        {
                            Pero.udrajki.Remove(delp.kodPero);
                            peraUdr.IztriiPoStoinost(udrPero);
                            // The deduction list is searched by its exact text, because its index
                            // in lstUdr is unrelated to this list's selection.
                            lstUdr.Items.RemoveAt(lstUdr.FindStringExact(udrPero.palnoIme));
                        }
                        else
                            return;
                    }
                }
                // IztriiDB is given null here, whereas the import passes its open SqlTransaction.
                if (delp.IztriiDB(null) == true)
                {
                    Pero.nachisleniq.Remove(delp.kodPero);
                    // The collection is removed first, while SelectedIndex still points at the
                    // row. Removing the list item changes the selection.
                    peraNach.RemoveAt(lstNach.SelectedIndex);
                    lstNach.Items.RemoveAt(lstNach.SelectedIndex);
            }
		}
        }

		/// <summary>
		/// Reuses the Delete-key path by building a synthetic Delete KeyEventArgs.
		/// </summary>
		private void menuIztriiNach_Click(object sender, EventArgs e)
		{
			lstNach_KeyUp(sender, new KeyEventArgs(Keys.Delete));
		}

		private void lstNach_MouseDown(object sender, MouseEventArgs e)
		{
			// A right-click selects the row under the cursor, so the context menu acts on it. A
			// click on empty space gives NoMatches, taken as -1, and the delete handlers then do nothing.
			int idx = lstNach.IndexFromPoint(e.Location);
			lstNach.SelectedIndex = idx == ListBox.NoMatches ? -1 : idx;
		}

        /// <summary>
        /// Typing into any earnings box clears the deduction boxes. bInit stops the resulting
        /// deduction TextChanged from clearing this side in turn.
        /// </summary>
        private void eImeNach_TextChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            bInit = true;
            eKodUdr.Text = eTipUdr.Text = eImeUdr.Text = "";
            bInit = false;
        }

		/// <summary>
		/// Mirror of lstNach_SelectedIndexChanged: fills the deduction boxes from the fixed columns
		/// and clears the earnings side.
		/// </summary>
		private void lstUdr_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(lstUdr.SelectedIndex == -1)
			{
				eKodUdr.Text = eTipUdr.Text = eImeUdr.Text = "";
				return ;
			}
			lstNach.ClearSelected();
			eKodNach.Text = eTipNach.Text = eImeNach.Text = "";
			string txt = lstUdr.Items[lstUdr.SelectedIndex].ToString();
			this.eImeUdr.Text = txt.Substring(10);
			this.eKodUdr.Text = txt.Remove(3).Trim();
			this.eTipUdr.Text = txt.Substring(5).Remove(3).Trim();
		}

        /// <summary>
        /// Same Enter and Escape handling as the earnings boxes, with focus returned to lstUdr.
        /// </summary>
        private void eImeUdr_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                e.Handled = true;
                bZapazi_Click(sender, e);
                lstUdr.Focus();
            }
            if (e.KeyChar == 27)
            {
                e.Handled = true;
                lstUdr.Focus();
            }
        }

		/// <summary>
		/// Mirror of lstNach_KeyUp for deductions. For t32 and t33, the earnings item with the same
		/// code is deleted first.
		/// </summary>
		private void lstUdr_KeyUp(object sender, KeyEventArgs e)
		{
			if (lstUdr.SelectedIndex == -1) return;
            if (e.KeyCode == Keys.Delete)
            {
                Pero delp = peraUdr[lstUdr.SelectedIndex];
                DateTime mes = delp.IzpolzvaSeSchet();
                if (mes == Konstanti.NullDate.AddMonths(1)) return;
                if (mes != Konstanti.NullDate)
                {
                    MessageBox.Show(this, "Перото се използва в месец " + mes.ToString("MM-yyyyг.") + " и не може да бъде изтрито!", delp.palnoIme, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (MessageBox.Show(this, string.Format("Сигурни ли сте, че искате да изтриете перото \"{0}\"?\n", peraUdr[lstUdr.SelectedIndex].palnoIme), "Разплащателни пера", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
                if ((delp.tipPero == TIP_PERO.t32_TIP32_TYPE) ||
					    (delp.tipPero == TIP_PERO.t33_TIP33_TYPE))
                {
                    // The second indexer argument is true here and false when the earnings path
                    // looks up deductions; the code calls each collection with its own value.
                    Pero nachPero = peraNach[delp.kodPero, true];
                    if (nachPero != null)
                    {
                        if (nachPero.IztriiDB(null) == true)
                        {
                            Pero.nachisleniq.Remove(delp.kodPero);
                            peraNach.IztriiPoStoinost(nachPero);
                            lstNach.Items.RemoveAt(lstNach.FindStringExact(nachPero.palnoIme));
            }
						else
							return;
					}
				}
                if (delp.IztriiDB(null) == true)
                {
                    Pero.udrajki.Remove(delp.kodPero);
                    peraUdr.RemoveAt(lstUdr.SelectedIndex);
                    lstUdr.Items.RemoveAt(lstUdr.SelectedIndex);
			}
		}
		}

		private void menuIztriiUdr_Click(object sender, EventArgs e)
		{
			lstUdr_KeyUp(sender, new KeyEventArgs(Keys.Delete));
		}

		/// <summary>
		/// Same right-click selection as lstNach_MouseDown.
		/// </summary>
		private void lstUdr_MouseDown(object sender, MouseEventArgs e)
		{
			int idx = lstUdr.IndexFromPoint(e.Location);
			lstUdr.SelectedIndex = idx == ListBox.NoMatches ? -1 : idx;
		}

        /// <summary>
        /// Typing into any deduction box clears the earnings boxes, guarded by bInit in the same
        /// way.
        /// </summary>
        private void eImeUdr_TextChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            bInit = true;
            eImeNach.Text = eKodNach.Text = eTipNach.Text = "";
            bInit = false;
        }

        /// <summary>
        /// Adds or updates one pay item from the edit boxes. A non-empty earnings code picks the
        /// earnings branch, otherwise the deduction branch runs. Each branch parses and checks the
        /// type, can hand the item over to the other side, enforces single-instance types, creates
        /// a paired item where the type needs one, and then inserts a new item or updates the
        /// existing item with that code.
        /// </summary>
        private void bZapazi_Click(object sender, EventArgs e)
        {
            if (eKodNach.Text != "")
            {
                // An incomplete row is ignored silently.
                if (eTipNach.Text == "" || eImeNach.Text == "")
                    return;

                int kodPero = 0;
                TIP_PERO tipPero;

                try
                {
                    // The enum cast accepts any integer, so an unknown type is caught by the
                    // NachUdr check below, not here.
                    kodPero = int.Parse(eKodNach.Text);
                    tipPero = (TIP_PERO)int.Parse(eTipNach.Text);
                }
                catch (FormatException)
                {
                    MessageBox.Show(this, "Кодът и типът трябва да са числени стойности!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // NachUdr 0 rejects the type. In this branch 2 offers a move to deductions, and 3
                // or t93 also creates a deduction.
                if (Pero.NachUdr(tipPero) == 0)
                {
                    MessageBox.Show(this, "Несъществуващ тип!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Pero.NachUdr(tipPero) == 2)
                {
                    if (MessageBox.Show(this, "Този тип е за удръжки!\nИскате ли да го добавите като удръжка?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Moves the values to the deduction boxes and clears the earnings code, so
                        // the recursive call takes the deduction branch. The locals kodPero and
                        // tipPero keep the values while the boxes are cleared.
                        eImeUdr.Text = eImeNach.Text;
                        eKodUdr.Text = kodPero.ToString();
                        eTipUdr.Text = ((int)tipPero).ToString();
                        eImeNach.Text = "";
                        eKodNach.Text = "";
                        eTipNach.Text = "";
                        bZapazi_Click(sender, e);
                    }
                    return;
                }
                // For a single-instance type, saving is refused only when another code already
                // holds that type. Re-saving the same code is allowed.
                if (Pero.Edinichen(tipPero) && peraNach[tipPero] != null && peraNach[tipPero].kodPero != kodPero)
                {
                    MessageBox.Show(this, "Този тип е единичен и не можете да го добавите втори път!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // For these types the deduction with the same code is created first. If it already
                // exists, or its insert fails, no earnings item is written.
                if (Pero.NachUdr(tipPero) == 3 || tipPero == TIP_PERO.t93_OsVn_NCC19)
                {
                    if (peraUdr[kodPero, false] != null)
                    {
                        MessageBox.Show(this, "Пера от тип " + (int)tipPero + " се добавят едновременно като начисление и удръжка с еднакъв код, а удръжка с код " + kodPero + " вече съществува!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    Pero udrPero = new Pero(eImeNach.Text, tipPero, kodPero, false, 0);
                    if (!udrPero.DobaviDB(null))
                        return;
                    // The list is Sorted, so Add returns the position where the text landed.
                    // Inserting the Pero at that index keeps the collection aligned.
                    int index = lstUdr.Items.Add(udrPero.palnoIme);
                    peraUdr.Insert(index, udrPero);
                    Pero.udrajki.Add(udrPero.kodPero, udrPero);
                }

                // Right-aligns the code to width 3 and finds the first item that starts with it.
                // Code 7 searches for "  7", and code 12 for " 12". -1 means this code is new.
                int nachIx = lstNach.FindString(string.Format("{0, 3}", kodPero));
                if (nachIx == -1)
                {
                    Pero nachPero = new Pero(eImeNach.Text, tipPero, kodPero, true, 0);
                    if (nachPero.DobaviDB(null))
                    {
                        nachIx = lstNach.Items.Add(nachPero.palnoIme);
                        peraNach.Insert(nachIx, nachPero);
                        Pero.nachisleniq.Add(nachPero.kodPero, nachPero);
                    }
                }
                else
                {
                    // Ако типът му е променен, да се провери дали перото е ползвано през този месец
                    if (tipPero != peraNach[nachIx].tipPero)
                    {
                        // Only a date later than NullDate.AddMonths(1) blocks the type change.
                        DateTime mes = peraNach[nachIx].IzpolzvaSeSchet();
                        if (mes > Konstanti.NullDate.AddMonths(1))
                        {
                            MessageBox.Show(this, "Перото се използва в месец " + mes.ToString("MM-yyyyг.") + " и типът му не може да бъде променен!", peraNach[nachIx].palnoIme, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    // ZadaiFlagove runs after the new type is set and before ObnoviDB writes the
                    // row. The list text and the dictionary entry are then replaced with the
                    // updated object.
                    peraNach[nachIx].imePero = eImeNach.Text;
                    peraNach[nachIx].kodPero = kodPero;
                    peraNach[nachIx].tipPero = tipPero;
                    peraNach[nachIx].ZadaiFlagove();
                    peraNach[nachIx].ObnoviDB(null);
                    lstNach.Items[nachIx] = peraNach[nachIx].palnoIme;
                    Pero.nachisleniq[kodPero] = peraNach[nachIx];
                }
                // Selecting the saved row refills the edit boxes from its list text.
                lstNach.SelectedIndex = nachIx;
            }
            else
            {
                // Same flow as the earnings branch, with the two sides swapped.
                if (eKodUdr.Text == "" || eTipUdr.Text == "" || eImeUdr.Text == "")
                    return;

                int kodPero = 0;
                TIP_PERO tipPero;

                try
                {
                    kodPero = int.Parse(eKodUdr.Text);
                    tipPero = (TIP_PERO)int.Parse(eTipUdr.Text);
                }
                catch (FormatException)
                {
                    MessageBox.Show(this, "Кодът и типът трябва да са числени стойности!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (Pero.NachUdr(tipPero) == 0)
                {
                    MessageBox.Show(this, "Несъществуващ тип!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // t19 and t73 are always offered as earnings, whatever NachUdr
                // returns for them.
                if (Pero.NachUdr(tipPero) == 1 || tipPero == TIP_PERO.t19_TIP19_TYPE || tipPero == TIP_PERO.t73_VAUCHER_DEN)
                {
                    if (MessageBox.Show(this, "Този тип е за начисления!\nИскате ли да го добавите като начисление?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        eImeNach.Text = eImeUdr.Text;
                        eKodNach.Text = kodPero.ToString();
                        eTipNach.Text = ((int)tipPero).ToString();
                        eImeUdr.Text = "";
                        eKodUdr.Text = "";
                        eTipUdr.Text = "";
                        bZapazi_Click(sender, e);
                    }
                    return;
                }
                // Same single-instance rule, checked against the deduction collection.
                if (Pero.Edinichen(tipPero) && peraUdr[tipPero] != null && peraUdr[tipPero].kodPero != kodPero)
                {
                    MessageBox.Show(this, "Този тип е единичен и не можете да го добавите втори път!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only NachUdr 3 creates a paired earnings item from this side; t93 is not checked
                // here.
                if (Pero.NachUdr(tipPero) == 3)
                {
                    if (peraNach[kodPero, true] != null)
                    {
                        MessageBox.Show(this, "Пера от тип " + (int)tipPero + " се добавят едновременно като начисление и удръжка с еднакъв код, а начисление с код " + kodPero + " вече съществува!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    Pero nachPero = new Pero(eImeUdr.Text, tipPero, kodPero, true, 0);
                    if (!nachPero.DobaviDB(null))
                        return;
                    int index = lstNach.Items.Add(nachPero.palnoIme);
                    peraNach.Insert(index, nachPero);
                    Pero.nachisleniq.Add(nachPero.kodPero, nachPero);
                }

                // Same right-aligned width-3 prefix lookup as in the earnings branch.
                int udrIx = lstUdr.FindString(string.Format("{0, 3}", kodPero));
                if (udrIx == -1)
                {
                    Pero udrPero = new Pero(eImeUdr.Text, tipPero, kodPero, false, 0);
                    if (udrPero.DobaviDB(null))
                    {
                        udrIx = lstUdr.Items.Add(udrPero.palnoIme);
                        peraUdr.Insert(udrIx, udrPero);
                        Pero.udrajki.Add(udrPero.kodPero, udrPero);
                    }
                }
                else
                {
                    // Ако типът му е променен, да се провери дали перото е ползвано през този месец
                    if (tipPero != peraUdr[udrIx].tipPero)
                    {
                        // Same usage check as in the earnings branch.
                        DateTime mes = peraUdr[udrIx].IzpolzvaSeSchet();
                        if (mes > Konstanti.NullDate.AddMonths(1))
                        {
                            MessageBox.Show(this, "Перото се използва в месец " + mes.ToString("MM-yyyyг.") + " и типът му не може да бъде променен!", peraUdr[udrIx].palnoIme, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    peraUdr[udrIx].imePero = eImeUdr.Text;
                    peraUdr[udrIx].kodPero = kodPero;
                    peraUdr[udrIx].tipPero = tipPero;
                    peraUdr[udrIx].ZadaiFlagove();
                    peraUdr[udrIx].ObnoviDB(null);
                    lstUdr.Items[udrIx] = peraUdr[udrIx].palnoIme;
                    Pero.udrajki[kodPero] = peraUdr[udrIx];
                }
                lstUdr.SelectedIndex = udrIx;
            }
            // Runs only when a save reaches the end of either branch. Each early return skips it.
            Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
        }

        /// <summary>
        /// The earnings selection wins. Because selecting one list clears the other, normally only
        /// one is set. The reset runs even when the user cancels the confirmation.
        /// </summary>
        private void bIztrii_Click(object sender, EventArgs e)
        {
            if (lstNach.SelectedIndex != -1)
            {
                menuIztriiNach_Click(sender, e);
                Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
            }
            else if (lstUdr.SelectedIndex != -1)
            {
                menuIztriiUdr_Click(sender, e);
                Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
            }
        }

		/// <summary>
		/// Opens help topic 8000 in the file named by hlpRazpPera.HelpNamespace.
		/// </summary>
		private void bHelp_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this, hlpRazpPera.HelpNamespace, HelpNavigator.TopicId, (object) "8000");
		}

        /// <summary>
        /// Bulk-loads pay items from a text file. Each line is "code,type,name", read as
        /// Windows-1251. The whole file is parsed into memory before the database is touched, and
        /// all inserts share one transaction.
        /// </summary>
        private void bImport_Click(object sender, EventArgs e)
        {
            // Allowed only while both shared dictionaries are empty, so imported codes cannot
            // clash with existing ones.
            if (Pero.nachisleniq.Count > 0 || Pero.udrajki.Count > 0)
            {
                MessageBox.Show(this, "Тази функция може да се използва само при празна БД 'Разплащателни пера'!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (ofdImport.ShowDialog(this) != DialogResult.OK)
                return;
            // noviPera and naNach are parallel: naNach[i] tells whether noviPera[i] goes to
            // earnings.
            List<Pero> noviPera = new List<Pero>();
            List<bool> naNach = new List<bool>();
            using (StreamReader sr = new StreamReader(ofdImport.FileName, Encoding.GetEncoding("Windows-1251")))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Processes pending window messages between lines, so the form keeps
                    // repainting during a long file.
                    Application.DoEvents();
                    string[] parts = line.Split(new char[] { ',' });
                    int kod, tip;
                    // Split must give exactly three parts, so a name that contains a comma makes
                    // the line invalid. Answering No aborts before any database write.
                    if (parts.Length != 3 || !int.TryParse(parts[0], out kod) ||
                        !int.TryParse(parts[1], out tip))
                    {
                        if (MessageBox.Show(this, "Невалиден формат на ред! Искате ли да продължите?",
                            line, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                        continue;
                    }
                    // Types classed 1 or 4 are imported as earnings and 2 as deductions. Type 3
                    // adds two objects with the same code, one for each side.
                    switch (Pero.NachUdr((TIP_PERO)tip))
                    {
                        case 1:
                        case 4:
                            noviPera.Add(new Pero(parts[2], (TIP_PERO)tip, kod, true, 0));
                            naNach.Add(true);
                            break;
                        case 2:
                            noviPera.Add(new Pero(parts[2], (TIP_PERO)tip, kod, false, 0));
                            naNach.Add(false);
                            break;
                        case 3:
                            noviPera.Add(new Pero(parts[2], (TIP_PERO)tip, kod, true, 0));
                            naNach.Add(true);
                            noviPera.Add(new Pero(parts[2], (TIP_PERO)tip, kod, false, 0));
                            naNach.Add(false);
                            break;
                        default:
                            if (MessageBox.Show(this, "Неизвестен тип! Искате ли да продължите?",
                                line, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                            break;
                    }
                }
            }

            #region DB
            // One connection and one transaction cover every insert. The lists and dictionaries
            // are updated only after Commit succeeds.
            using (SqlConnection dbConn = new SqlConnection(Global.strPredprConn))
            {
                try
                {
                    dbConn.Open();
                    SqlTransaction dbTran = dbConn.BeginTransaction();
                    List<int> dobaveni = new List<int>();
                    // Rows whose DobaviDB returns false are skipped, and only the indices that
                    // succeeded are recorded.
                    for (int i = 0; i < noviPera.Count; ++i)
                    {
                        if (noviPera[i].DobaviDB(dbTran))
                            dobaveni.Add(i);
                    }
                    // An exception before this point jumps to the catch block, so no in-memory
                    // state changes.
                    dbTran.Commit();
                    foreach (int i in dobaveni)
                    {
                        Pero pero = noviPera[i];
                        if (naNach[i])
                        {
                            // Same sorted-insert alignment as in bZapazi_Click: the index returned
                            // by Add is used for the collection.
                            peraNach.Insert(lstNach.Items.Add(pero.palnoIme), pero);
                            // Indexer assignment, not Add, so a code repeated in the file replaces
                            // the earlier dictionary entry instead of throwing.
                            Pero.nachisleniq[pero.kodPero] = pero;
                        }
                        else
                        {
                            peraUdr.Insert(lstUdr.Items.Add(pero.palnoIme), pero);
                            Pero.udrajki[pero.kodPero] = pero;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    dbConn.Close();
                }
            }
            #endregion
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			this.bIztrii = new System.Windows.Forms.Button();
			this.pUdr = new System.Windows.Forms.GroupBox();
			this.lstUdr = new System.Windows.Forms.ListBox();
			this.popMenuUdr = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuIztriiUdr = new System.Windows.Forms.ToolStripMenuItem();
			this.pNach = new System.Windows.Forms.GroupBox();
			this.lstNach = new System.Windows.Forms.ListBox();
			this.popMenuNach = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuIztriiNach = new System.Windows.Forms.ToolStripMenuItem();
			this.bZapazi = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.hlpRazpPera = new System.Windows.Forms.HelpProvider();
			this.bHelp = new System.Windows.Forms.Button();
			this.bImport = new System.Windows.Forms.Button();
			this.ofdImport = new System.Windows.Forms.OpenFileDialog();
			panel1.SuspendLayout();
			this.pUdr.SuspendLayout();
			this.popMenuUdr.SuspendLayout();
			this.pNach.SuspendLayout();
			this.popMenuNach.SuspendLayout();
			this.SuspendLayout();
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(76, 16);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(89, 13);
			label6.TabIndex = 3;
			label6.Text = "Наименование: ";
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(41, 16);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(29, 13);
			label7.TabIndex = 2;
			label7.Text = "Тип:";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(6, 16);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(29, 13);
			label8.TabIndex = 1;
			label8.Text = "Код:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(6, 16);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(29, 13);
			label2.TabIndex = 1;
			label2.Text = "Код:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(41, 16);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(29, 13);
			label3.TabIndex = 2;
			label3.Text = "Тип:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(76, 16);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(89, 13);
			label4.TabIndex = 3;
			label4.Text = "Наименование: ";
			// 
			// panel1
			// 
			panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(this.bImport);
			panel1.Controls.Add(this.bIztrii);
			panel1.Controls.Add(this.pUdr);
			panel1.Controls.Add(this.pNach);
			panel1.Controls.Add(this.bZapazi);
			panel1.Location = new System.Drawing.Point(12, 12);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(567, 239);
			panel1.TabIndex = 8;
			// 
			// bIztrii
			// 
			this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bIztrii.Location = new System.Drawing.Point(404, 209);
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size(75, 23);
			this.bIztrii.TabIndex = 8;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
			// 
			// pUdr
			// 
			this.pUdr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.pUdr.Controls.Add(this.lstUdr);
			this.pUdr.Controls.Add(label6);
			this.pUdr.Controls.Add(label7);
			this.pUdr.Controls.Add(label8);
			this.pUdr.Location = new System.Drawing.Point(280, 3);
			this.pUdr.Name = "pUdr";
			this.pUdr.Size = new System.Drawing.Size(280, 204);
			this.pUdr.TabIndex = 7;
			this.pUdr.TabStop = false;
			this.pUdr.Text = "Удръжки";
			// 
			// lstUdr
			// 
			this.lstUdr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lstUdr.ContextMenuStrip = this.popMenuUdr;
			this.lstUdr.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lstUdr.FormattingEnabled = true;
			this.lstUdr.ItemHeight = 15;
			this.lstUdr.Location = new System.Drawing.Point(6, 59);
			this.lstUdr.Name = "lstUdr";
			this.lstUdr.Size = new System.Drawing.Size(268, 139);
			this.lstUdr.Sorted = true;
			this.lstUdr.TabIndex = 0;
			this.lstUdr.SelectedIndexChanged += new System.EventHandler(this.lstUdr_SelectedIndexChanged);
			this.lstUdr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstUdr_MouseDown);
            this.lstUdr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstUdr_KeyUp);
			// 
			// popMenuUdr
			// 
			this.popMenuUdr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIztriiUdr});
			this.popMenuUdr.Name = "popMenuUdr";
			this.popMenuUdr.Size = new System.Drawing.Size(140, 26);
			// 
			// menuIztriiUdr
			// 
			this.menuIztriiUdr.Name = "menuIztriiUdr";
			this.menuIztriiUdr.Size = new System.Drawing.Size(139, 22);
			this.menuIztriiUdr.Text = "Изтриване";
			this.menuIztriiUdr.Click += new System.EventHandler(this.menuIztriiUdr_Click);
			// 
			// pNach
			// 
			this.pNach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.pNach.Controls.Add(label4);
			this.pNach.Controls.Add(this.lstNach);
			this.pNach.Controls.Add(label2);
			this.pNach.Controls.Add(label3);
			this.pNach.Location = new System.Drawing.Point(3, 3);
			this.pNach.Name = "pNach";
			this.pNach.Size = new System.Drawing.Size(271, 204);
			this.pNach.TabIndex = 6;
			this.pNach.TabStop = false;
			this.pNach.Text = "Начисления";
			// 
			// lstNach
			// 
			this.lstNach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lstNach.ContextMenuStrip = this.popMenuNach;
			this.lstNach.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lstNach.FormattingEnabled = true;
			this.lstNach.ItemHeight = 15;
			this.lstNach.Location = new System.Drawing.Point(6, 59);
			this.lstNach.Name = "lstNach";
			this.lstNach.Size = new System.Drawing.Size(259, 139);
			this.lstNach.Sorted = true;
			this.lstNach.TabIndex = 0;
			this.lstNach.SelectedIndexChanged += new System.EventHandler(this.lstNach_SelectedIndexChanged);
			this.lstNach.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstNach_MouseDown);
            this.lstNach.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstNach_KeyUp);
			// 
			// popMenuNach
			// 
			this.popMenuNach.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIztriiNach});
			this.popMenuNach.Name = "popMenuNach";
			this.popMenuNach.Size = new System.Drawing.Size(122, 26);
			// 
			// menuIztriiNach
			// 
			this.menuIztriiNach.Name = "menuIztriiNach";
			this.menuIztriiNach.Size = new System.Drawing.Size(121, 22);
			this.menuIztriiNach.Text = "Изтрий";
			this.menuIztriiNach.Click += new System.EventHandler(this.menuIztriiNach_Click);
			// 
			// bZapazi
			// 
			this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZapazi.Location = new System.Drawing.Point(485, 209);
			this.bZapazi.Name = "bZapazi";
			this.bZapazi.Size = new System.Drawing.Size(75, 23);
			this.bZapazi.TabIndex = 5;
			this.bZapazi.Text = "Запази";
			this.bZapazi.UseVisualStyleBackColor = true;
			this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(499, 257);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 1;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
			// 
			// hlpRazpPera
			// 
			this.hlpRazpPera.HelpNamespace = "Zaplati.chm";
			// 
			// bHelp
			// 
			this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.hlpRazpPera.SetHelpKeyword(this.bHelp, "");
			this.bHelp.Location = new System.Drawing.Point(12, 257);
			this.bHelp.Name = "bHelp";
			this.hlpRazpPera.SetShowHelp(this.bHelp, true);
			this.bHelp.Size = new System.Drawing.Size(23, 23);
			this.bHelp.TabIndex = 55;
			this.bHelp.Text = "?";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
			// 
			// bImport
			// 
			this.bImport.Location = new System.Drawing.Point(9, 209);
			this.bImport.Name = "bImport";
			this.bImport.Size = new System.Drawing.Size(75, 23);
			this.bImport.TabIndex = 9;
			this.bImport.Text = "Импорт";
			this.bImport.UseVisualStyleBackColor = true;
			this.bImport.Click += new System.EventHandler(this.bImport_Click);
			// 
			// ofdImport
			// 
			this.ofdImport.FileName = "openFileDialog1";
			this.ofdImport.Filter = "Текстови файлове|*.txt|Всички файлове|*.*";
			this.ofdImport.Title = "Файл за импорт на разплащателни пера";
			// 
			// FrmRazpPera
			// 
			this.AcceptButton = this.bZapazi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(591, 292);
			this.Controls.Add(this.bHelp);
			this.Controls.Add(panel1);
			this.Controls.Add(this.bZatvori);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.hlpRazpPera.SetHelpKeyword(this, "8000");
			this.hlpRazpPera.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.MaximizeBox = false;
			this.Name = "FrmRazpPera";
			this.hlpRazpPera.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Разплащателни пера";
			this.Load += new System.EventHandler(this.FrmRazpPera_Load);
			panel1.ResumeLayout(false);
			this.pUdr.ResumeLayout(false);
			this.pUdr.PerformLayout();
			this.popMenuUdr.ResumeLayout(false);
			this.pNach.ResumeLayout(false);
			this.pNach.PerformLayout();
			this.popMenuNach.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
