/*
 * Edits summators for the working month, where each has a numeric code, a name and a list of
 * accrual and deduction items. The left list shows summators as right-aligned "code. name"
 * strings, and selecting one loads its items into the right list under the "Начисления:" and
 * "Удръжки:" header rows. The combo boxes insert further items in sorted position, and save
 * rebuilds the item collection from the rows. Unsaved item edits are marked by a trailing '~' in
 * the form title, which Promqna sets and clears and which is checked before switching summator or
 * closing. Saving or deleting a summator, and saving its items, writes through Sumator and then
 * calls Schetovodna.ResetSmqtaneSchet for Global.rabMesec.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Clipboard = Zaplati.ZPGlobal.Clipboard;

namespace Zaplati
{
    /// <summary>
    /// Форма суматори
    /// </summary>
	public class FrmSumatori : Form
	{
        /// <summary>
        /// Holds the two context menus, which are created with it, so Dispose releases them.
        /// </summary>
        private IContainer components;
		private Button bZatvori;
        private Button bZapaziSum;
		private Button bIztriiSum;
		private Button bIztriiPero;
		private Button bZapziPera;
		private ListBox lstSumatori;
		private ListBox lstPera;
		private TextBox eKod;
		private TextBox eIme;
		private Label lSumIme;
		private ComboBox cbUdr;
		private ComboBox cbNach;
		private ContextMenuStrip popMenuPera;
		private ContextMenuStrip popMenuSum;
		private ToolStripMenuItem menuIztriiPero;
		private ToolStripMenuItem menuIztriiSum;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem menuKopiraiSum;
		private ToolStripMenuItem menuVmakniSum;
        private RadioButton rbDdpbo;
        private RadioButton rbDdzozj;
        private CheckBox ckbPens;
        private HelpProvider hlpSumator;
        private Button bHelp;

        /// <summary>
        /// Конструктор
        /// </summary>
		public FrmSumatori()
		{
			InitializeComponent();
		}

        /// <summary>
        /// При отваряне на формата, пълни списъците със съществуващите суматори, начисления и удръжки
        /// </summary>
		private void FrmSumatori_Load(object sender, EventArgs e)
		{
            // -1 means no summator is loaded; the combo handlers and the item save return early
            // while it holds -1.
            iIzbranSum = -1;
            bInit = false;

            // Пълни списък с начисления
			cbNach.Items.Clear();
            // Item save later parses the first three characters of these combo texts as the item
            // code, and the pension checks parse characters 4 to 7 as the item type.
            new PeroCollection(TipPeroCollection.nachisleniq).PopalniSpisak(cbNach.Items);

            // Пълни списък с удръжки
			cbUdr.Items.Clear();
            new PeroCollection(TipPeroCollection.udrajki).PopalniSpisak(cbUdr.Items);

            // Пълни списъка със суматорите
            lstSumatori.Items.Clear();
            // Entries use the "{0,3}. {1}" layout, so the first three characters are the padded
            // code. In the sorted list, code 7 becomes "  7. …" and sorts before " 12. …", which
            // keeps codes up to three digits in numeric order.
            Sumator.PopalniSpisak(lstSumatori.Items, Global.rabMesec);
		}

        /// <summary>
        /// При натиснат enter, извиква запазване на суматора
        /// </summary>
        private void eIme_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Character 13 is Enter, so pressing it in the name box saves the same way as the
			// button.
			if (e.KeyChar == 13)
			{
				bZapaziSum_Click(sender, e);
			}
		}

        /// <summary>
        /// Creates a summator when no list entry starts with the padded code, otherwise renames the
        /// existing one; item lists are not touched here.
        /// </summary>
        private void bZapaziSum_Click(object sender, EventArgs e)
		{
            // Both code and name are required; with either empty the click does nothing and shows
            // no message.
            if (eKod.Text == "" || eIme.Text == "")
                return;

            // Проврява дали кода е целочислен
            int iKod = 0;
            // eKod is limited to three characters, so only non-numeric text can fail here, and it
            // is reported as a FormatException.
            try
            {
                iKod = int.Parse(eKod.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show(this, "Номерът на суматор трябва да е число!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Търси дали има такъв суматор
            int index = lstSumatori.FindString(String.Format("{0, 3}", eKod.Text));
			if (index < 0)
			{
                // Създава нов суматор
                Sumator sum = new Sumator(iKod, eIme.Text, Global.rabMesec, 0, 0, new PeroCollection());
                
                // Добавя нов суматор в дб и го показва в списъка
                if (sum.DobaviDB(null))
                {
                    // Add returns the sorted position of the entry, and selecting it raises
                    // SelectedIndexChanged, which loads the new summator into the editor.
                    int iNewIndex = lstSumatori.Items.Add(String.Format("{0,3}. {1}", iKod, eIme.Text));
                    lstSumatori.SelectedIndex = iNewIndex;
                }
			}
			else // суматор със съответния код е намерен
			{
                // Създава нов суматор и го запълня с подадения от потребителя код
                Sumator sum = new Sumator(iKod, true, Global.rabMesec);
                sum.ime = eIme.Text;
                
                // Обнови суматор в дб и го показва в списъка
                if (sum.ObnoviDB(null))
                {
                    // The code prefix is unchanged, so replacing the text in place keeps the
                    // sorted position valid.
                    lstSumatori.Items[index] = String.Format("{0,3}. {1}", iKod, eIme.Text);
				    lstSumatori.SelectedIndex = index;
                }
            }

            // Ресет на смятаните  и на преизчислениета
            Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
		}

        // Променлива която пази суматора селектиран в момента 
        private int iIzbranSum;

        /// <summary>
        /// Re-entry guard: while true, the selection and pension-checkbox handlers return at once,
        /// which lets code change the selection without reloading.
        /// </summary>
        private bool bInit;

        /// <summary>
        /// При селектиране на суматор се показват неговите данни и пера
        /// </summary>
		private void lstSumatori_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Set only while the Cancel branch below restores the previous selection.
            if (bInit)
                return;

            // Проверка дали има направени промени, ако има попитай дали иска да ги запази
            if (Text[Text.Length - 1] == '~')
            { 
                // The selection has already moved, but iIzbranSum and lstPera still hold the
                // previous summator, so Yes saves that one before the new one is loaded.
                DialogResult dr = MessageBox.Show(this, "Не сте запазили промените в суматор " + lSumIme.Text + "!\nИскате ли да ги запазите сега?",
                                               "Суматори", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                    bZapziPera_Click(sender, e);
                else
                    if (dr == DialogResult.Cancel)
                    {
                        // Cancel selects the previous entry again, for example code 12 gives the
                        // prefix " 12". It returns before Promqna, so the '~' mark and the unsaved
                        // rows stay.
                        bInit = true;
                        lstSumatori.SelectedIndex = lstSumatori.FindString(String.Format("{0,3}", iIzbranSum));
                        bInit = false;
                        return;
                    }
            }
			// Няма избран
			if (lstSumatori.SelectedIndex == -1)
			{
                // Изтрий пера в списъка със суматори
				lstPera.Items.Clear();

                // Нулира комбобоксите
				cbNach.SelectedIndex = -1;
				cbUdr.SelectedIndex = -1;
                iIzbranSum = -1;
                // Unchecking raises ckbPens_CheckedChanged, which disables the radio buttons and
                // sets the '~' mark; Promqna(false) at the end removes that mark again.
                ckbPens.Checked = false;
                ckbPens.Enabled = false;
                eIme.Text = "";
                eKod.Text = "";
            }
            else
            {
                // The pension option can be toggled only while a summator is selected.
                ckbPens.Enabled = true;
                // Изтрий пера в списъка 
                lstPera.Items.Clear();

                // Зарежда данни за суматор
                Sumator sum = new Sumator(int.Parse(lstSumatori.SelectedItem.ToString().Remove(3).Trim()), true, Global.rabMesec);
                eKod.Text = sum.kod.ToString();
                eIme.Text = sum.ime;
                // Stored before the rows are filled, so later combo, checkbox and save handlers
                // act on this code.
                iIzbranSum = sum.kod;
                lSumIme.Text = '\'' + sum.ime + '\'';

                // Слага пера в списъка
                sum.pera.PopalniSpisakNach(lstPera.Items);
                // k counts the accrual rows before any header is inserted. With 2 accruals and 3
                // deductions, the accrual header makes 3 rows and the deductions make 6, which is
                // more than k+1 = 3, so "Удръжки:" goes in at index 3. With no accruals, the
                // header goes at index 0.
                int k = lstPera.Items.Count;

                if (k > 0)
                    lstPera.Items.Insert(0, "Начисления:");

                sum.pera.PopalniSpisakUdr(lstPera.Items);

                // Слага Удръжки
                if (k > 0 && lstPera.Items.Count > k + 1)
                    lstPera.Items.Insert(k + 1, "Удръжки:");
                else
                    if (k == 0 && lstPera.Items.Count > 0)
                        lstPera.Items.Insert(0, "Удръжки:");

                // The radio button is set before the checkbox, so the checkbox handler keeps this
                // choice and does not fall back to rbDdpbo. The value 1 selects rbDdpbo and any
                // other positive value selects rbDdzozj.
                if (sum.t55 > 0)
                {
                    if (sum.t55 == 1)
                        rbDdpbo.Checked = true;
                    else
                        rbDdzozj.Checked = true;

                    ckbPens.Checked = true;
                }
                else 
                    ckbPens.Checked = false;
            }
            // Clears the '~' that the checkbox handler sets while the summator loads, so a freshly
            // loaded summator counts as unchanged.
            Promqna(false);
        }

        /// <summary>
        /// Натиснат е бутон изтрий суматор
        /// </summary>
		private void bIztriiSum_Click(object sender, EventArgs e)
		{
            // Няма селектиран суматор
			if (lstSumatori.SelectedIndex == -1)
				return;

            // Системен суматор да не позволи да го трие
            if (int.Parse(lstSumatori.SelectedItem.ToString().Remove(3).Trim()) < 5)
            {
                // Codes below 5 are refused as system summators, both from the button and through
                // the Delete key or context menu that share this handler.
                MessageBox.Show(this, "Не можете да триете системни суматори!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Пита дали е сигурен
            if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете суматор '" + lstSumatori.SelectedItem.ToString() + "'?",
                                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // изтрива от базата
            new Sumator(int.Parse(lstSumatori.SelectedItem.ToString().Remove(3).Trim()), true, Global.rabMesec).IztriiDB(null);

            // Изтрива го от списъка
            lstSumatori.Items.RemoveAt(lstSumatori.SelectedIndex);

            // Ресет на смятаните  и на преизчислениета
            Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
        }

        /// <summary>
        /// Добавя пере в списъка със пера за суматор
        /// </summary>
		private void cbNach_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The handler also fires when the selection is cleared, and without a loaded summator
			// there is nowhere to add the item.
			if (cbNach.SelectedIndex == -1 || iIzbranSum == -1)
				return;

            // Проверява да не е суматор за пенсинно осигуриване
            if (ckbPens.Checked)
            {
                // A pension summator accepts no accruals at all.
                MessageBox.Show(this, "Суматорът е за пенсионно застраховане/осигуряване!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

			// проверка дали веч има пеото в суматора
			if (lstPera.FindStringExact(cbNach.Text) >= 0)
				return;
			
            // Няма такова перо в суматор, проверка дали има хедъри
            if (lstPera.FindStringExact("Начисления:") < 0)
			{
				// Without an accrual section, the header and the item go at the top, ahead of any
				// deduction section.
				lstPera.Items.Insert(0, "Начисления:");
				lstPera.Items.Insert(1, cbNach.Text);
			}
			else
			{
				// Вмъкване на нов елемент в сортиран списък
				int index = 1;
				// Linear insertion starts after the header at index 1 and moves on while the new
				// text sorts after the current row. For example, "103" placed among "101" and
				// "105" stops at index 2. The scan also meets the "Удръжки:" row, so it stops
				// there only if the item text sorts before that header.
				while (index < lstPera.Items.Count && cbNach.Text.CompareTo(lstPera.Items[index].ToString()) > 0)
				{
					index++;
				}
				lstPera.Items.Insert(index, cbNach.Text);
			}
			// Any accepted addition marks the summator as changed.
			Promqna(true);
		}

        /// <summary>
        /// Добавя пера от тип удръжка в суматора
        /// </summary>
		private void cbUdr_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbUdr.SelectedIndex == -1 || iIzbranSum == -1)
				return;

            // Проверява да не е суматор за пенсинно осигуриване и да е селектирано перо 55
            if (ckbPens.Checked && int.Parse(cbUdr.Text.Substring(4).Remove(4).Trim()) != 55)
            {
                MessageBox.Show(this, "Суматорът е за пенсионно застраховане/осигуряване!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

			// Проверка дали вече има пеото в суматора
			if (lstPera.FindStringExact(cbUdr.Text) >= 0)
				return;
			
            // Няма такова перо
			int index = lstPera.FindStringExact("Удръжки:");
			if (index < 0)
			{
				lstPera.Items.Add("Удръжки:");
				lstPera.Items.Add(cbUdr.Text);
			}
			else
			{
				// Вмъкване на нов елемент в сортиран списък
				do
				{
					// The do-while first steps past the header, then scans the deductions until it
					// finds the sorted place or reaches the end.
					index++;
				} while (index < lstPera.Items.Count && cbUdr.Text.CompareTo(lstPera.Items[index].ToString()) > 0);
				lstPera.Items.Insert(index, cbUdr.Text);
			}
			Promqna(true);
		}

        /// <summary>
        /// Запазва съществуващите промени и затваря формата
        /// </summary>
		private void bZatvori_Click(object sender, EventArgs e)
		{
            // Проверка дали има запазени промени
            if (Text[Text.Length - 1] == '~')
            {
                // Yes saves and then closes even if the save stops at its warning; Cancel keeps
                // the form open.
                DialogResult dr = MessageBox.Show(this, "Не сте запазили промените в суматор " + lSumIme.Text + "!\nИскате ли да ги запазите сега?",
                                               "Суматори", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                    bZapziPera_Click(sender, e);
                else
                    if (dr == DialogResult.Cancel)
                        return;
            }
			Close();
		}

        /// <summary>
        /// Изтрива перо от суматор
        /// </summary>
		private void lstPera_DoubleClick(object sender, EventArgs e)
		{
            // The double-click, the Delete key, the delete button and the context menu all route
            // here.
            if (lstPera.SelectedIndex == -1)
                return;

            // Проверка дали перо е хедър
            if (lstPera.SelectedItem.ToString() == "Начисления:" || lstPera.SelectedItem.ToString() == "Удръжки:")
                return;

			// Menu Изтрий
			lstPera.Items.RemoveAt(lstPera.SelectedIndex);
			// Header rows are left in place even when their section becomes empty; the save loops
			// handle empty sections.
			Promqna(true);
		}

        private void lstPera_KeyUp(object sender, KeyEventArgs e)
		{
			// Delete removes the selected item row.
			if (e.KeyCode == Keys.Delete)
				lstPera_DoubleClick(sender, e);
		}

        private void lstSumatori_KeyUp(object sender, KeyEventArgs e)
		{
			// Delete removes the selected summator, after confirmation.
			if (e.KeyCode == Keys.Delete)
				bIztriiSum_Click(sender, e);
		}

        // При true добавя ~ в края на заглавието, при false го маха
		private void Promqna(bool bPromqna)
		{
			// The title is the non-empty "Суматори" set in InitializeComponent, so indexing its
			// last character is valid. The mark is added at most once.
			if (bPromqna)	// Значи съществува промяна
			{
				if (Text[Text.Length - 1] != '~')
					Text += '~';
			}
			else		// Само проверка дали има промяна
			{
				if (Text[Text.Length - 1] == '~')
					Text = Text.Remove(Text.Length - 1);
			}
		}

        /// <summary>
        /// Запазва избрания суматор
        /// </summary>
   		private void bZapziPera_Click(object sender, EventArgs e)
		{
			// Няма избран суматор
			if (iIzbranSum == -1)
				return;

            // Няма нито едно перо в списъка
			if (lstPera.Items.Count == 0)
			{
				// Header rows count here, so a list with only headers passes this check and is
				// caught after the rebuild below.
				MessageBox.Show(this, "Не сте въвели пера за суматора!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Promqna(false);

			// The summator is taken by the selected code, its items are cleared, and the
			// collection is rebuilt from the visible rows.
			Sumator sum = new Sumator(iIzbranSum, true, Global.rabMesec);
			sum.pera.Clear();

            // Начисления
            int j = 0;
            
            // The list is not empty at this point. With rows "Начисления:", "101…", "Удръжки:",
            // "201…", this adds Pero(101, true) and then Pero(201, false), taking each code from
            // the first three characters of the row.
            if (lstPera.Items[j].ToString() == "Начисления:")
            {
                j++;
                while (j < lstPera.Items.Count && lstPera.Items[j].ToString() != "Удръжки:")
                {
                    sum.pera.Dobavi(new Pero(int.Parse(lstPera.Items[j].ToString().Remove(3)), true));
                    j++;
                }
            }

            if (j < lstPera.Items.Count && lstPera.Items[j].ToString() == "Удръжки:")
            {
                j++;
                // There is only one deduction header, so this loop runs to the end of the list.
                while (j < lstPera.Items.Count && lstPera.Items[j].ToString() != "Удръжки:") 
                {
                    sum.pera.Dobavi(new Pero(int.Parse(lstPera.Items[j].ToString().Remove(3)), false));
                    j++;
                }
			}

			// Catches a list that contains only header rows.
			if (sum.pera.Count == 0)
			{
				MessageBox.Show(this, "Не сте въвели пера за суматора!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

            // t55 stores 0 for a normal summator, 1 for rbDdpbo and 2 for rbDdzozj.
            if (ckbPens.Checked)
            {
                if (rbDdpbo.Checked)
                    sum.t55 = 1;
                else
                    if (rbDdzozj.Checked)
                        sum.t55 = 2;
            }
            else
                sum.t55 = 0;
            
            // Записва в БД
			sum.ObnoviDB(null);

            // Ресет на смятаните  и на преизчислениета
            Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
		}

        /// <summary>
        /// Опреснява формата, като при нужда презарежда данните
        /// </summary>
        public override void Refresh()
        {
            // Пълни данни
            if (Global.bOpresniFormi)
                FrmSumatori_Load(this, new EventArgs());
            // When Global.bOpresniFormi is set, the Load handler runs first, so iIzbranSum is
            // reset and the three lists are refilled before the repaint.
            base.Refresh();
        }

        /// <summary>
        /// Enabling pension mode first checks the limit on pension summators and the item types,
        /// then enables the two options.
        /// </summary>
        private void ckbPens_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            if (ckbPens.Checked)
            {
                // Remembers whether the mark was already set, so a refused toggle leaves the title
                // as it was.
                bool bBilaPromqna = Text[Text.Length - 1] == '~';
                // The refusal applies only when broiT55() returns 2 and the selected summator is
                // not already stored with t55 of 1 or more, so an existing pension summator can
                // still be checked again.
                if (Sumator.broiT55() == 2 && new Sumator(iIzbranSum, true, Global.rabMesec).t55 < 1)
                {
                    MessageBox.Show(this, "Не може да има повече от 2 суматора за пенсионно застраховане/осигуряване!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Unchecking fires this handler again, which disables the options and sets the
                    // change mark. Promqna below then restores the mark as it was before.
                    ckbPens.Checked = false;
                    Promqna(bBilaPromqna);
                    return;
                }

                for (int i = 0; i < lstPera.Items.Count; i++ )
                {
                    // Every non-header row, accruals included, must have type 55 in characters 4
                    // to 7, the same position the deduction combo check uses.
                    if (lstPera.Items[i].ToString() != "Начисления:" && lstPera.Items[i].ToString() != "Удръжки:" && int.Parse(lstPera.Items[i].ToString().Substring(4).Remove(4).Trim()) != 55)
                    {
                        MessageBox.Show(this, "В суматор за пенсионно застраховане/осигуряване могат да участват само пера от тип 55!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ckbPens.Checked = false;
                        Promqna(bBilaPromqna);
                        return;
                    }
                }

                rbDdpbo.Enabled = true;
                rbDdzozj.Enabled = true;

                // Defaults to rbDdpbo so that save always has an option and writes t55 = 1.
                if (!rbDdpbo.Checked && !rbDdzozj.Checked)
                    rbDdpbo.Checked = true;
            }
            else
            {
                // The radio buttons keep their checked state while disabled; save writes 0 when
                // the box is unchecked.
                rbDdzozj.Enabled = false;
                rbDdpbo.Enabled = false;
            }
            // Any accepted toggle, including unchecking, marks the summator as changed.
            Promqna(true);
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens topic 903 of the help file, which is the same topic id the form registers for
            // F1.
            Help.ShowHelp(this, hlpSumator.HelpNamespace, HelpNavigator.TopicId, "903");
        }

        /// <summary>
        /// копирай даден суматор обект
        /// </summary>
        private void menuKopiraiSum_Click(object sender, EventArgs e)
        {
            // Only reachable with a selection, because popMenuSum_Opening disables the item
            // otherwise. The Sumator object itself is stored as the clipboard object.
            Sumator sum =  new Sumator(int.Parse(lstSumatori.SelectedItem.ToString().Remove(3).Trim()), true, Global.rabMesec);
            Clipboard.obekt = (object)sum;
        }

        /// <summary>
        /// Asks for a new code and pastes the copied summator under it, then reloads the form so
        /// the new entry appears.
        /// </summary>
        private void menuVmakniSum_Click(object sender, EventArgs e)
        {
            // The box shows the last parsed value as its default. Non-numeric text makes TryParse
            // reset it to 0, and a taken code such as 5 is offered again. The loop accepts only
            // codes from 1 to 999 whose sum_id is below 0, or an empty reply, which ends the
            // operation.
            int iZalogaPero = 0;    // Променливата, която ще пази кода
            string sZaloga = iZalogaPero.ToString();

            // Циклим докато не е въведен коректен код на нов суматор, или операцията е анулирана
            while (true)
            {
                // Остойностим входната кутия със стойността от променливата sZaloga
                sZaloga = Interaction.InputBox("Въведете код на суматора:", "Вмъкване на суматор", iZalogaPero.ToString(), this.Left, this.Top);

                // Ако потребителят е анулирал операцията - прекратяваме цикъла
                if (sZaloga == "")
                    break;

                // Проверка дали е целочислен код
                if (int.TryParse(sZaloga, out iZalogaPero) && iZalogaPero > 0 && iZalogaPero < 1000)
                {
                    // Ако кода е числов, проверяваме дали вече съществува суматор с него
                    if (new Sumator(iZalogaPero, true, Global.rabMesec).sum_id < 0)
                        break;
                    else
                        MessageBox.Show("Вече съществува суматор с този код!", "Вмъкване на суматор", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                    MessageBox.Show(this, "Не сте въвели число!", "Вмъкване на суматор", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Проверка дали операцията е анулирана
            if (sZaloga == "")
                return;

            // Вмъква копирания суматор
            ((Clipboard.IPaste)Clipboard.obekt).Paste(iZalogaPero);

            // Презарежда формата за да се визуализира вмъкнатия суматор
            FrmSumatori_Load(this, new EventArgs());
        }

        /// <summary>
        /// Copy and delete need a selected summator; paste is enabled only when the clipboard holds
        /// a Sumator, which is what makes the IPaste cast in menuVmakniSum_Click succeed.
        /// </summary>
        private void popMenuSum_Opening(object sender, CancelEventArgs e)
        {
            // Oпределя дали трябва да отключи менюто копирай и изтрий
            menuKopiraiSum.Enabled = menuIztriiSum.Enabled = (lstSumatori.SelectedItem == null ? false : true);

            // ако в клипборда има нещо което може да бъде вмъкнато го активираме
            menuVmakniSum.Enabled = Clipboard.tip == typeof(Sumator) ? true : false;
        }

        /// <summary>
        /// Delete needs a selected row; header rows are still refused by the shared handler.
        /// </summary>
        private void popMenuPera_Opening(object sender, CancelEventArgs e)
        {
            // Oпределя дали трябва да отключи изтрий
            menuIztriiPero.Enabled = (lstPera.SelectedItem == null ? false : true);
        }

        /// <summary>
        /// Releases the container that owns the context menus, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The lists and edit boxes use fixed-width Courier New so the padded codes line up.
        /// lstSumatori sorts itself, while lstPera keeps the order the handlers insert. eKod allows
        /// three characters. CancelButton routes Escape to bZatvori_Click. The item delete button
        /// and menu share lstPera_DoubleClick, and the summator delete menu shares
        /// bIztriiSum_Click.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            eIme = new TextBox();
            bIztriiSum = new Button();
            bZapaziSum = new Button();
            eKod = new TextBox();
            lstSumatori = new ListBox();
            ckbPens = new CheckBox();
            rbDdzozj = new RadioButton();
            rbDdpbo = new RadioButton();
            bIztriiPero = new Button();
            bZapziPera = new Button();
            cbUdr = new ComboBox();
            cbNach = new ComboBox();
            lstPera = new ListBox();
            bZatvori = new Button();
            popMenuSum = new ContextMenuStrip(components);
            menuIztriiSum = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            menuKopiraiSum = new ToolStripMenuItem();
            menuVmakniSum = new ToolStripMenuItem();
            lSumIme = new Label();
            popMenuPera = new ContextMenuStrip(components);
            menuIztriiPero = new ToolStripMenuItem();
            hlpSumator = new HelpProvider();
            bHelp = new Button();
            Label label1 = new Label();
            Panel panel1 = new Panel();
            Label label3 = new Label();
            Label label2 = new Label();
            Label label4 = new Label();
            Panel panel2 = new Panel();
            Label label6 = new Label();
            Label label5 = new Label();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            popMenuSum.SuspendLayout();
            popMenuPera.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(3, 11);
            label1.Name = "label1";
            label1.Size = new Size(29, 13);
            label1.TabIndex = 4;
            label1.Text = "Код:";
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            panel1.BorderStyle = BorderStyle.Fixed3D;
            panel1.Controls.Add(eIme);
            panel1.Controls.Add(bIztriiSum);
            panel1.Controls.Add(bZapaziSum);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(eKod);
            panel1.Controls.Add(lstSumatori);
            panel1.Controls.Add(label1);
            panel1.Location = new Point(12, 25);
            panel1.Name = "panel1";
            panel1.Size = new Size(221, 271);
            panel1.TabIndex = 0;
            // 
            // eIme
            // 
            eIme.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            eIme.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            eIme.Location = new Point(32, 27);
            eIme.MaxLength = 50;
            eIme.Name = "eIme";
            eIme.Size = new Size(182, 21);
            eIme.TabIndex = 2;
            eIme.KeyPress += new KeyPressEventHandler(eIme_KeyPress);
            // 
            // bIztriiSum
            // 
            bIztriiSum.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bIztriiSum.Location = new Point(58, 236);
            bIztriiSum.Name = "bIztriiSum";
            bIztriiSum.Size = new Size(75, 23);
            bIztriiSum.TabIndex = 3;
            bIztriiSum.Text = "Изтрий";
            bIztriiSum.UseVisualStyleBackColor = true;
            bIztriiSum.Click += new EventHandler(bIztriiSum_Click);
            // 
            // bZapaziSum
            // 
            bZapaziSum.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bZapaziSum.Location = new Point(139, 236);
            bZapaziSum.Name = "bZapaziSum";
            bZapaziSum.Size = new Size(75, 23);
            bZapaziSum.TabIndex = 4;
            bZapaziSum.Text = "Запази";
            bZapaziSum.UseVisualStyleBackColor = true;
            bZapaziSum.Click += new EventHandler(bZapaziSum_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(38, 11);
            label3.Name = "label3";
            label3.Size = new Size(86, 13);
            label3.TabIndex = 6;
            label3.Text = "Наименование:";
            // 
            // eKod
            // 
            eKod.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            eKod.Location = new Point(3, 27);
            eKod.MaxLength = 3;
            eKod.Name = "eKod";
            eKod.Size = new Size(29, 21);
            eKod.TabIndex = 1;
            // 
            // lstSumatori
            // 
            lstSumatori.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lstSumatori.ContextMenuStrip = popMenuSum;
            lstSumatori.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            lstSumatori.FormattingEnabled = true;
            lstSumatori.ItemHeight = 15;
            lstSumatori.Location = new Point(3, 59);
            lstSumatori.Name = "lstSumatori";
            lstSumatori.Size = new Size(211, 169);
            lstSumatori.Sorted = true;
            lstSumatori.TabIndex = 0;
            lstSumatori.SelectedIndexChanged += new EventHandler(lstSumatori_SelectedIndexChanged);
            lstSumatori.KeyUp += new KeyEventHandler(lstSumatori_KeyUp);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 9);
            label2.Name = "label2";
            label2.Size = new Size(56, 13);
            label2.TabIndex = 6;
            label2.Text = "Суматори";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(224, 9);
            label4.Name = "label4";
            label4.Size = new Size(87, 13);
            label4.TabIndex = 7;
            label4.Text = "Пера в суматор";
            // 
            // panel2
            // 
            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel2.BorderStyle = BorderStyle.Fixed3D;
            panel2.Controls.Add(ckbPens);
            panel2.Controls.Add(rbDdzozj);
            panel2.Controls.Add(rbDdpbo);
            panel2.Controls.Add(label6);
            panel2.Controls.Add(bIztriiPero);
            panel2.Controls.Add(bZapziPera);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(cbUdr);
            panel2.Controls.Add(cbNach);
            panel2.Controls.Add(lstPera);
            panel2.Location = new Point(239, 25);
            panel2.Name = "panel2";
            panel2.Size = new Size(305, 271);
            panel2.TabIndex = 1;
            // 
            // ckbPens
            // 
            ckbPens.AutoSize = true;
            ckbPens.Enabled = false;
            ckbPens.Location = new Point(3, 204);
            ckbPens.Name = "ckbPens";
            ckbPens.Size = new Size(197, 17);
            ckbPens.TabIndex = 5;
            ckbPens.Text = "Пенс. застраховане/осигуряване";
            ckbPens.UseVisualStyleBackColor = true;
            ckbPens.CheckedChanged += new EventHandler(ckbPens_CheckedChanged);
            // 
            // rbDdzozj
            // 
            rbDdzozj.AutoSize = true;
            rbDdzozj.Enabled = false;
            rbDdzozj.Location = new Point(19, 247);
            rbDdzozj.Name = "rbDdzozj";
            rbDdzozj.Size = new Size(76, 17);
            rbDdzozj.TabIndex = 1;
            rbDdzozj.TabStop = true;
            rbDdzozj.Text = "ДДЗОЗЖ";
            rbDdzozj.UseVisualStyleBackColor = true;
            // 
            // rbDdpbo
            // 
            rbDdpbo.AutoSize = true;
            rbDdpbo.Enabled = false;
            rbDdpbo.Location = new Point(19, 227);
            rbDdpbo.Name = "rbDdpbo";
            rbDdpbo.Size = new Size(66, 17);
            rbDdpbo.TabIndex = 0;
            rbDdpbo.TabStop = true;
            rbDdpbo.Text = "ДДПБО";
            rbDdpbo.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(3, 30);
            label6.Name = "label6";
            label6.Size = new Size(57, 13);
            label6.TabIndex = 4;
            label6.Text = "Удръжки:";
            // 
            // bIztriiPero
            // 
            bIztriiPero.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bIztriiPero.Location = new Point(142, 236);
            bIztriiPero.Name = "bIztriiPero";
            bIztriiPero.Size = new Size(75, 23);
            bIztriiPero.TabIndex = 3;
            bIztriiPero.Text = "Изтрий";
            bIztriiPero.UseVisualStyleBackColor = true;
            bIztriiPero.Click += new EventHandler(lstPera_DoubleClick);
            // 
            // bZapziPera
            // 
            bZapziPera.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bZapziPera.Location = new Point(223, 236);
            bZapziPera.Name = "bZapziPera";
            bZapziPera.Size = new Size(75, 23);
            bZapziPera.TabIndex = 4;
            bZapziPera.Text = "Запази";
            bZapziPera.UseVisualStyleBackColor = true;
            bZapziPera.Click += new EventHandler(bZapziPera_Click);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(3, 6);
            label5.Name = "label5";
            label5.Size = new Size(71, 13);
            label5.TabIndex = 3;
            label5.Text = "Начисления:";
            // 
            // cbUdr
            // 
            cbUdr.FormattingEnabled = true;
            cbUdr.Location = new Point(77, 27);
            cbUdr.Name = "cbUdr";
            cbUdr.Size = new Size(221, 21);
            cbUdr.Sorted = true;
            cbUdr.TabIndex = 2;
            cbUdr.SelectedIndexChanged += new EventHandler(cbUdr_SelectedIndexChanged);
            // 
            // cbNach
            // 
            cbNach.FormattingEnabled = true;
            cbNach.Location = new Point(77, 3);
            cbNach.Name = "cbNach";
            cbNach.Size = new Size(221, 21);
            cbNach.Sorted = true;
            cbNach.TabIndex = 1;
            cbNach.SelectedIndexChanged += new EventHandler(cbNach_SelectedIndexChanged);
            // 
            // lstPera
            // 
            lstPera.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lstPera.ContextMenuStrip = popMenuPera;
            lstPera.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            lstPera.FormattingEnabled = true;
            lstPera.ItemHeight = 15;
            lstPera.Location = new Point(3, 59);
            lstPera.Name = "lstPera";
            lstPera.Size = new Size(295, 139);
            lstPera.TabIndex = 0;
            lstPera.DoubleClick += new EventHandler(lstPera_DoubleClick);
            lstPera.KeyUp += new KeyEventHandler(lstPera_KeyUp);
            // 
            // bZatvori
            // 
            bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bZatvori.DialogResult = DialogResult.Cancel;
            bZatvori.Location = new Point(464, 302);
            bZatvori.Name = "bZatvori";
            bZatvori.Size = new Size(75, 23);
            bZatvori.TabIndex = 3;
            bZatvori.Text = "Затвори";
            bZatvori.UseVisualStyleBackColor = true;
            bZatvori.Click += new EventHandler(bZatvori_Click);
            // 
            // popMenuSum
            // 
            popMenuSum.Items.AddRange(new ToolStripItem[] {
                menuIztriiSum,
                toolStripSeparator1,
                menuKopiraiSum,
                menuVmakniSum});
            popMenuSum.Name = "popMenu";
            popMenuSum.Size = new Size(140, 76);
            popMenuSum.Opening += new CancelEventHandler(popMenuSum_Opening);
            // 
            // menuIztriiSum
            // 
            menuIztriiSum.Name = "menuIztriiSum";
            menuIztriiSum.Size = new Size(152, 22);
            menuIztriiSum.Text = "Изтриване";
            menuIztriiSum.Click += new EventHandler(bIztriiSum_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(149, 6);
            // 
            // menuKopiraiSum
            // 
            menuKopiraiSum.Name = "menuKopiraiSum";
            menuKopiraiSum.Size = new Size(152, 22);
            menuKopiraiSum.Text = "Копиране";
            menuKopiraiSum.Click += new EventHandler(menuKopiraiSum_Click);
            // 
            // menuVmakniSum
            // 
            menuVmakniSum.Name = "menuVmakniSum";
            menuVmakniSum.Size = new Size(152, 22);
            menuVmakniSum.Text = "Вмъкване";
            menuVmakniSum.Click += new EventHandler(menuVmakniSum_Click);
            // 
            // lSumIme
            // 
            lSumIme.AutoSize = true;
            lSumIme.Location = new Point(317, 9);
            lSumIme.Name = "lSumIme";
            lSumIme.Size = new Size(0, 13);
            lSumIme.TabIndex = 9;
            // 
            // popMenuPera
            // 
            popMenuPera.Items.AddRange(new ToolStripItem[] {
                menuIztriiPero});
            popMenuPera.Name = "popMenuPera";
            popMenuPera.Size = new Size(153, 48);
            popMenuPera.Opening += new CancelEventHandler(popMenuPera_Opening);
            // 
            // menuIztriiPero
            // 
            menuIztriiPero.Name = "menuIztriiPero";
            menuIztriiPero.Size = new Size(139, 22);
            menuIztriiPero.Text = "Изтриване";
            menuIztriiPero.Click += new EventHandler(lstPera_DoubleClick);
            // 
            // hlpSumator
            // 
            hlpSumator.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            bHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            bHelp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            hlpSumator.SetHelpKeyword(bHelp, "");
            bHelp.Location = new Point(12, 302);
            bHelp.Name = "bHelp";
            hlpSumator.SetShowHelp(bHelp, true);
            bHelp.Size = new Size(23, 23);
            bHelp.TabIndex = 56;
            bHelp.Text = "?";
            bHelp.UseVisualStyleBackColor = true;
            bHelp.Click += new EventHandler(bHelp_Click);
            // 
            // FrmSumatori
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bZatvori;
            ClientSize = new Size(556, 337);
            Controls.Add(bHelp);
            Controls.Add(panel1);
            Controls.Add(label2);
            Controls.Add(label4);
            Controls.Add(lSumIme);
            Controls.Add(panel2);
            Controls.Add(bZatvori);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            hlpSumator.SetHelpKeyword(this, "903");
            hlpSumator.SetHelpNavigator(this, HelpNavigator.TopicId);
            MaximizeBox = false;
            Name = "FrmSumatori";
            hlpSumator.SetShowHelp(this, true);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Суматори";
            Load += new EventHandler(FrmSumatori_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            popMenuSum.ResumeLayout(false);
            popMenuPera.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
	}
}
