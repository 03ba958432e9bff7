/*
 * Edits one employer record and five lists of related persons in a single dialog whose nine group
 * boxes share one spot, with the side buttons showing one group at a time. On load the record is
 * read from the database into dRab and copied into the controls by FillForm. Запази writes the
 * controls back into dRab and saves; closing instead builds a fresh record from the controls,
 * compares it with dRab and offers to save. Each person list keeps a current object that its
 * selection handler fills by looking up the list item's text. Add and edit open a child dialog,
 * reload the list and reselect the entry whose first two characters match the dialog's newId.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
	public partial class FrmDanniRab : Form
	{
		/// <summary>
		/// Employer record as last loaded or saved. FillForm reads it, bApply writes into it, and
		/// the closing check compares a fresh copy of the controls against it.
		/// </summary>
		private DanniRab dRab;

		/// <summary>
		/// Person shown in the Приносител panel. It becomes a new empty object on load, whenever
		/// the list has no selection, and after a successful delete; the next four fields do the
		/// same for their own panels.
		/// </summary>
		private Prinositel curPrn;
		private Predstavliavasht curPred;
		private Upylnomoshtitel curUpl;
		private Upylnomoshten curUpn;
		private Predstavitel curPrl;
		/// <summary>
		/// Caption for the identifier label. It is swapped for lnchLabel when the selected person's
		/// lnch flag is set, and put back whenever a panel is reset.
		/// </summary>
		private const string egnLabel = "ЕГН:.......................";
		private const string lnchLabel = "ЛНЧ:.......................";

		/// <summary>
		/// Last text each validated box accepted. Its TextChanged handler restores this value when
		/// new text holds a disallowed character.
		/// </summary>
		private string sRabBulstat;
		private string sTpNoiKod;
		private string sPK;

		private string sTelefon;
		private string sGSM;


		/// <summary>
		/// Town text captured on entering cbNasm, so cbNasm_Leave can tell whether the user changed
		/// it.
		/// </summary>
		private string tmpNasm;
		/// <summary>
		/// Set on Enter and cleared by the first Leave after it, so the district list is rebuilt at
		/// most once per visit.
		/// </summary>
		private bool nasmLeave;


		public FrmDanniRab()
		{
			InitializeComponent();
		}

		private void FrmDanniRab_Load(object sender, EventArgs e)
		{
			// Each group is placed straight on the form at the same point, so the nine panels
			// overlap and visibility alone decides which one shows.
			groupRabotodatel.Parent = this;
			groupAddress.Parent = this;
			groupContact.Parent = this;
			groupDlLica.Parent = this;
			groupPrinositel.Parent = this;
			groupPredstavliavasht.Parent = this;
			groupUpylnomoshtitel.Parent = this;
			groupUpylnomoshten.Parent = this;
			groupPredstavitel.Parent = this;

			groupRabotodatel.Location = new Point(149, 12);
			groupAddress.Location = new Point(149, 12);
			groupContact.Location = new Point(149, 12);
			groupDlLica.Location = new Point(149, 12);
			groupPrinositel.Location = new Point(149, 12);
			groupPredstavliavasht.Location = new Point(149, 12);
			groupUpylnomoshtitel.Location = new Point(149, 12);
			groupUpylnomoshten.Location = new Point(149, 12);
			groupPredstavitel.Location = new Point(149, 12);

			// The employer panel is the one shown first.
			HideGroups();
			groupRabotodatel.Visible = true;

			//Запазване на старото съдържание на текстовите полета
			sRabBulstat = eRabBulstat.Text;
			sTpNoiKod = eTpNoiKod.Text;
			sPK = ePK.Text;

			sTelefon = eTelefon.Text;
			sGSM = eGSM.Text;

			// The town list is bound before the record loads, so FillForm can look the stored town
			// up among its items.
			bsNasm.DataSource = new NasmCollection();
			dRab = new DanniRab();
			dRab.LoadFromDB();
			// The district list is picked from the stored town, before FillForm puts it into
			// cbNasm. Keep this town-to-collection
			// mapping in step with cbNasm_Leave.
			if (dRab.nasm == "София")
			{
				bsRaioni.DataSource = new RaioniCollection(1);
			}
			else if (dRab.nasm == "Пловдив")
			{
				bsRaioni.DataSource = new RaioniCollection(2);
			}
			else if (dRab.nasm == "Варна")
			{
				bsRaioni.DataSource = new RaioniCollection(3);
			}
			else
			{
				bsRaioni.DataSource = new RaioniCollection(0);
			}
			 
			// FillForm must run after the baselines above are taken and after both lists are
			// bound. Setting the boxes fires their validators, and the town and district combos
			// search their bound items for the stored values.
			FillForm();

			// Each list section follows the same steps: start from an empty current object and
			// fill the list. Then select the first entry, which fires the selection handler and
			// shows its details, or clear the detail labels when the list is empty.
			curPrn = new Prinositel();
			RefreshLbPrin();
			if (lbPrin.Items.Count > 0) 
			{
				lbPrin.SelectedIndex = 0;
			}
			else 
			{
				ResetPrinLabels();
			}

			curPred = new Predstavliavasht();
			RefreshLbPred();
			if (lbPred.Items.Count > 0) 
			{
				lbPred.SelectedIndex = 0;
			}
			else 
			{
				ResetPredLabels();
			}

			curUpl = new Upylnomoshtitel();
			RefreshLbUpl();
			if (lbUpl.Items.Count > 0) 
			{
				lbUpl.SelectedIndex = 0;
			}
			else 
			{
				ResetUplLabels();
			}
			
			curUpn = new Upylnomoshten();
			RefreshLbUpn();
			if (lbUpn.Items.Count > 0) 
			{
				lbUpn.SelectedIndex = 0;
			}
			else 
			{
				ResetUpnLabels();
			}

			curPrl = new Predstavitel();
			RefreshLbPrl();
			if (lbPrl.Items.Count > 0) 
			{
				lbPrl.SelectedIndex = 0;
			}
			else 
			{
				ResetPrlLabels();
			}
		}

		private void bClose_Click(object sender, EventArgs e)
		{
			// Closing raises FormClosing, where unsaved edits are detected.
			Close();
		}

		private void FrmDanniRab_FormClosing(object sender, FormClosingEventArgs e)
		{
			//Проверка за нови данни
			DanniRab novDRab = new DanniRab();
			// oid and oidIme are read-only on the form and are not copied into novDRab.
			novDRab.addressCor = eAdrKor.Text;
			novDRab.addressReg = eAdrReg.Text;
			novDRab.bulstat = eRabBulstat.Text;
			novDRab.companyName = eRabIme.Text;
			novDRab.dlajnost1 = eDlaj1.Text;
			novDRab.dlajnost2 = eDlaj2.Text;
			novDRab.dlajnost3 = eDlaj3.Text;
			novDRab.dlajnost4 = eDlaj4.Text;
			novDRab.dlIme1 = eDLIme1.Text;
			novDRab.dlIme2 = eDLIme2.Text;
			novDRab.dlIme3 = eDLIme3.Text;
			novDRab.dlIme4 = eDLIme4.Text;
			novDRab.email = eEmail.Text;
			novDRab.garVzemania = ckbGV.Checked;
			novDRab.gsm = eGSM.Text;
			novDRab.nasm = cbNasm.Text;
			novDRab.osigKasa = ckbOsigKasa.Checked;
			novDRab.biujPredpr = ckbBiujPredpr.Checked;
			novDRab.phone = eTelefon.Text;
			novDRab.pk = ePK.Text;
			novDRab.raion = cbRaion.Text;
			novDRab.tpNoiIme = cbTpNoi.Text;
			novDRab.tpNoiKod = eTpNoiKod.Text;

			// Any difference between the control values and dRab prompts the user, and answering
			// No closes without saving. After a successful save dRab takes a clone of the new
			// values. The closing event is never cancelled, so the form closes whatever the answer
			// or the save result.
			if (novDRab != dRab)
			{
				if (MessageBox.Show("Желаете ли да запазите направените промени?", "Данни работодател",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					if (novDRab.SaveInDB()) 
					{
						dRab = novDRab.Clone();
					}
				}
			}
		}

		/// <summary>
		/// Rejects the whole edit if any character is outside 0–9, bringing back the previous
		/// accepted text with the caret at its end. For example, typing 'A' after '1234' restores
		/// '1234'. Setting Text here fires this handler again; that pass finds only digits and
		/// keeps the value.
		/// </summary>
		private void eRabBulstat_TextChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < eRabBulstat.Text.Length; i++)
			{
				if (eRabBulstat.Text[i] < '0' || eRabBulstat.Text[i] > '9')
				{
					eRabBulstat.Text = sRabBulstat;
					eRabBulstat.SelectionStart = eRabBulstat.Text.Length;
					return;
				}
			}
			sRabBulstat = eRabBulstat.Text;
		}

		/// <summary>
		/// Applies the same digit-only rule as the Bulstat box to this four-character code.
		/// </summary>
		private void eTpNoiKod_TextChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < eTpNoiKod.Text.Length; i++)
			{
				if (eTpNoiKod.Text[i] < '0' || eTpNoiKod.Text[i] > '9')
				{
					eTpNoiKod.Text = sTpNoiKod;
					eTpNoiKod.SelectionStart = eTpNoiKod.Text.Length;
					return;
				}
			}
			sTpNoiKod = eTpNoiKod.Text;
		}

		/// <summary>
		/// Applies the same digit-only rule to the postcode. An empty box passes, since the loop
		/// has nothing to check.
		/// </summary>
		private void ePK_TextChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < ePK.Text.Length; i++)
			{
				if (ePK.Text[i] < '0' || ePK.Text[i] > '9')
				{
					ePK.Text = sPK;
					ePK.SelectionStart = ePK.Text.Length;
					return;
				}
			}
			sPK = ePK.Text;
		}

		/// <summary>
		/// Besides digits, this box accepts '(', ')', '+', '-' and a space. So '(02) 123-45'
		/// passes, while any letter restores the previous text.
		/// </summary>
		private void eTelefon_TextChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < eTelefon.Text.Length; i++)
			{
				if (eTelefon.Text[i] < '0' || eTelefon.Text[i] > '9')
				{
					if (eTelefon.Text[i] != '(' && eTelefon.Text[i] != ')' && eTelefon.Text[i] != '+' && eTelefon.Text[i] != '-' && eTelefon.Text[i] != ' ')
					{
						eTelefon.Text = sTelefon;
						eTelefon.SelectionStart = eTelefon.Text.Length;
						return;
					}
				}
			}
			sTelefon = eTelefon.Text;
		}

		/// <summary>
		/// Uses the telephone rule except that a space is not allowed, so '088 123' is rejected and
		/// the previous text returns.
		/// </summary>
		private void eGSM_TextChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < eGSM.Text.Length; i++)
			{
				if (eGSM.Text[i] < '0' || eGSM.Text[i] > '9')
				{
					if (eGSM.Text[i] != '(' && eGSM.Text[i] != ')' && eGSM.Text[i] != '+' && eGSM.Text[i] != '-')
					{
						eGSM.Text = sGSM;
						eGSM.SelectionStart = eGSM.Text.Length;
						return;
					}
				}
			}
			sGSM = eGSM.Text;
		}

		private void cbNasm_Enter(object sender, EventArgs e)
		{
			tmpNasm = cbNasm.Text;
			nasmLeave = true;
		}
		/// <summary>
		/// Acts at most once per Enter. The district list is rebuilt only when the town text
		/// changed, and only then does the district position return to the first entry.
		/// </summary>
		private void cbNasm_Leave(object sender, EventArgs e)
		{
			if (!nasmLeave)
			{
				return;
			}
			nasmLeave = false;

			if (cbNasm.Text != tmpNasm)
			{
				if (cbNasm.Text == "София")
				{
					bsRaioni.DataSource = new RaioniCollection(1);
				}
				else if (cbNasm.Text == "Пловдив")
				{
					bsRaioni.DataSource = new RaioniCollection(2);
				}
				else if (cbNasm.Text == "Варна")
				{
					bsRaioni.DataSource = new RaioniCollection(3);
				}
				else
				{
					bsRaioni.DataSource = new RaioniCollection(0);
				}
				// Moves the district selection to the first entry of the newly bound list.
				bsRaioni.Position = 0;
			}
		}

		private void RefreshLbPrin() 
		{
			// The person class fills the list box itself. The item text it writes is what getObj
			// and the newId search later read.
			Prinositel.PopylniSpisak(lbPrin);
		}

		private void ResetPrinLabels() 
		{
			sImePrin.Text = "";
			sEgnLabelPrin.Text = egnLabel;
			sEgnPrin.Text = "";
			sLKNPrin.Text = "";
			sLKIzdNaPrin.Text = "";
			sLKIzdOtPrin.Text = "";
			sDlajnostPrin.Text = "";
		}

		private void lbPrin_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no selection, the current person is dropped and the panel is blanked.
			if (lbPrin.SelectedIndex < 0) 
			{
				curPrn = new Prinositel();
				ResetPrinLabels();
				return;
			}
			// Loads the person matching the selected item's text into curPrn.
			curPrn.getObj(lbPrin.SelectedItem.ToString());
			// If no person was found, the selection is cleared. That fires this handler again with
			// index -1, which resets curPrn and the labels.
			if (curPrn.IsNull()) 
			{
				lbPrin.SelectedIndex = -1;
				return;
			}

			sImePrin.Text = curPrn.ime;
			if (curPrn.lnch)
			{
				sEgnLabelPrin.Text = lnchLabel;
			}
			else 
			{
				sEgnLabelPrin.Text = egnLabel;
			}		
			sEgnPrin.Text = curPrn.egn;

			sLKNPrin.Text = curPrn.lkn;
			sLKIzdNaPrin.Text = curPrn.sLkIzdNa;
			sLKIzdOtPrin.Text = curPrn.lkIzdOt;
			sDlajnostPrin.Text = curPrn.dlajnost;
		}

		private void bAddPrin_Click(object sender, EventArgs e)
		{
			// Adding starts the editor on a new empty person; on OK the list is reloaded and the
			// added entry selected.
			Prinositel p = new Prinositel();

			FrmDRPrin fPrin = new FrmDRPrin(p);
			if (fPrin.ShowDialog() == DialogResult.OK)
			{
				RefreshLbPrin();

				// Looks for the item whose first two characters parse to the dialog's newId. For
				// example, an item starting '07' yields 7. If no item matches, nothing is selected
				// here.
				int activePrinositel = -1;
				for (int i = 0; i < lbPrin.Items.Count; i++) 
				{
					int itemId = -1;
					// A failed parse sets itemId to 0, replacing the initial -1.
					Int32.TryParse(lbPrin.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fPrin.newId)
					{
						activePrinositel = i;
						break;
					}
				}

				if (activePrinositel >= 0) 
				{
					lbPrin.SelectedIndex = activePrinositel;
				}
			}
		}

		private void bEditPrin_Click(object sender, EventArgs e)
		{
			// Editing needs both a loaded person and a selected item; otherwise the click does
			// nothing.
			if (curPrn.id < 0 || lbPrin.SelectedIndex < 0)
			{
				return;
			}

			// The editor receives curPrn itself rather than a new object.
			FrmDRPrin fPrin = new FrmDRPrin(curPrn);
			if (fPrin.ShowDialog() == DialogResult.OK)
			{
				RefreshLbPrin();

				int activePrinositel = -1;
				for (int i = 0; i < lbPrin.Items.Count; i++)
				{
					int itemId = -1;
					Int32.TryParse(lbPrin.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fPrin.newId)
					{
						activePrinositel = i;
						break;
					}
				}
				if (activePrinositel >= 0) 
				{
					lbPrin.SelectedIndex = activePrinositel;
				}
			}
		}

		private void bDelPrin_Click(object sender, EventArgs e)
		{
			if (curPrn.id < 0 || lbPrin.SelectedIndex < 0)
			{
				return;
			}

			// Asks for confirmation, naming the selected entry.
			if (MessageBox.Show("Сигурен ли сте, че искате да изтриете " + lbPrin.SelectedItem.ToString(), "Данни работодател",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			// Only a successful delete reloads the list and blanks the panel. On failure the panel
			// keeps showing the person.
			if (curPrn.DelFromDB()) 
			{
				RefreshLbPrin();
				curPrn = new Prinositel();
				ResetPrinLabels();
			}
		}



		/// <summary>
		/// The Представляващ section repeats the Приносител pattern with its own list, dialog and
		/// labels. Its panel also shows the capacity field and has no position field.
		/// </summary>
		private void RefreshLbPred()
		{
			Predstavliavasht.PopylniSpisak(lbPred);
		}

		private void ResetPredLabels() 
		{
			sImePred.Text = "";
			sEgnLabelPred.Text = egnLabel;
			sEgnPred.Text = "";
			sKachPred.Text = "";
			sLKNPred.Text = "";
			sLKIzdNaPred.Text = "";
			sLKIzdOtPred.Text = "";
		}

		private void lbPred_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lbPred.SelectedIndex < 0) 
			{
				curPred = new Predstavliavasht();
				ResetPredLabels();
				return;
			}
			// Loads the selected entry's person, or falls back to index -1 if it is not found,
			// exactly as in the Приносител handler.
			curPred.getObj(lbPred.SelectedItem.ToString());
			if (curPred.IsNull()) 
			{
				lbPred.SelectedIndex = -1;
				return;
			}

			sImePred.Text = curPred.ime;
			if (curPred.lnch)
			{
				sEgnLabelPred.Text = lnchLabel;
			}
			else 
			{
				sEgnLabelPred.Text = egnLabel;
			}	
			sKachPred.Text = curPred.kachestvo;
			sEgnPred.Text = curPred.egn;

			sLKNPred.Text = curPred.lkn;
			sLKIzdNaPred.Text = curPred.sLkIzdNa;
			sLKIzdOtPred.Text = curPred.lkIzdOt;
		}
		private void bAddPred_Click(object sender, EventArgs e)
		{
			Predstavliavasht p = new Predstavliavasht();

			FrmDRPred fPred = new FrmDRPred(p);
			if (fPred.ShowDialog() == DialogResult.OK)
			{
				RefreshLbPred();

				// Reselects the saved entry by matching the item's first two characters to
				// fPred.newId.
				int activePredstavliavasht = -1;
				for (int i = 0; i < lbPred.Items.Count; i++)
				{
					int itemId = -1;
					Int32.TryParse(lbPred.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fPred.newId)
					{
						activePredstavliavasht = i;
						break;
					}
				}
				if (activePredstavliavasht >= 0) 
				{
					lbPred.SelectedIndex = activePredstavliavasht;
				}
			}
		}

		private void bEditPred_Click(object sender, EventArgs e)
		{
			if (curPred.id < 0 || lbPred.SelectedIndex < 0)
			{
				return;
			}

			FrmDRPred fPred = new FrmDRPred(curPred);
			if (fPred.ShowDialog() == DialogResult.OK)
			{
				RefreshLbPred();

				int activePredstavliavasht = -1;
				for (int i = 0; i < lbPred.Items.Count; i++)
				{
					int itemId = -1;
					Int32.TryParse(lbPred.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fPred.newId)
					{
						activePredstavliavasht = i;
						break;
					}
				}
				if (activePredstavliavasht >= 0) 
				{
					lbPred.SelectedIndex = activePredstavliavasht;
				}
			}
		}

		private void bDelPred_Click(object sender, EventArgs e)
		{
			if (curPred.id < 0 || lbPred.SelectedIndex < 0)
			{
				return;
			}

			if (MessageBox.Show("Сигурен ли сте, че искате да изтриете " + lbPred.SelectedItem.ToString(), "Данни работодател",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			// Only a successful delete reloads the list and clears the panel.
			if (curPred.DelFromDB())
			{
				RefreshLbPred();
				curPred = new Predstavliavasht();
				ResetPredLabels();
			}
		}



		/// <summary>
		/// The Упълномощител section follows the same pattern. Its panel also shows address, town,
		/// municipality, region and country.
		/// </summary>
		private void RefreshLbUpl()
		{
			Upylnomoshtitel.PopylniSpisak(lbUpl);
		}

		private void ResetUplLabels()
		{
			sImeUpl.Text = "";
			sEgnLabelUpl.Text = egnLabel;
			sEgnUpl.Text = "";
			sAddressUpl.Text = "";
			sNasmUpl.Text = "";
			sObshtinaUpl.Text = "";
			sOblastUpl.Text = "";
			sStranaUpl.Text = "";
			sLKNUpl.Text = "";
			sLKIzdNaUpl.Text = "";
			sLKIzdOtUpl.Text = "";
		}

		private void lbUpl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lbUpl.SelectedIndex < 0) 
			{
				curUpl = new Upylnomoshtitel();
				ResetUplLabels();
				return;
			}
			curUpl.getObj(lbUpl.SelectedItem.ToString());
			if (curUpl.IsNull()) 
			{
				lbUpl.SelectedIndex = -1;
				return;
			}

			sImeUpl.Text = curUpl.ime;
			if (curUpl.lnch)
			{
				sEgnLabelUpl.Text = lnchLabel;
			}
			else 
			{
				sEgnLabelUpl.Text = egnLabel;
			}	
			sEgnUpl.Text = curUpl.egn;

			sAddressUpl.Text = curUpl.address;
			sNasmUpl.Text = curUpl.nasm;
			sObshtinaUpl.Text = curUpl.obshtina;
			sOblastUpl.Text = curUpl.oblast;
			sStranaUpl.Text = curUpl.strana;

			sLKNUpl.Text = curUpl.lkn;
			sLKIzdNaUpl.Text = curUpl.sLkIzdNa;
			sLKIzdOtUpl.Text = curUpl.lkIzdOt;
		}

		private void bAddUpl_Click(object sender, EventArgs e)
		{
			Upylnomoshtitel u = new Upylnomoshtitel();

			// On OK the list is reloaded, and the entry whose leading two characters parse to
			// fUpl.newId is selected.
			FrmDrUpl fUpl = new FrmDrUpl(u);
			if (fUpl.ShowDialog() == DialogResult.OK)
			{
				RefreshLbUpl();

				int activeUpl = -1;
				for (int i = 0; i < lbUpl.Items.Count; i++)
				{
					int itemId = -1;
					Int32.TryParse(lbUpl.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fUpl.newId)
					{
						activeUpl = i;
						break;
					}
				}
				if (activeUpl >= 0)
				{
					lbUpl.SelectedIndex = activeUpl;
				}
			}
		}

		private void bEditUpl_Click(object sender, EventArgs e)
		{
			// Editing or deleting needs a loaded person and a selected item.
			if (curUpl.id < 0 || lbUpl.SelectedIndex < 0)
			{
				return;
			}

			FrmDrUpl fUpl = new FrmDrUpl(curUpl);
			if (fUpl.ShowDialog() == DialogResult.OK)
			{
				RefreshLbUpl();

				int activeUpl = -1;
				for (int i = 0; i < lbUpl.Items.Count; i++)
				{
					int itemId = -1;
					Int32.TryParse(lbUpl.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fUpl.newId)
					{
						activeUpl = i;
						break;
					}
				}
				if (activeUpl >= 0) 
				{
					lbUpl.SelectedIndex = activeUpl;
				}
			}
		}

		private void bDelUpl_Click(object sender, EventArgs e)
		{
			if (curUpl.id < 0 || lbUpl.SelectedIndex < 0)
			{
				return;
			}

			if (MessageBox.Show("Сигурен ли сте, че искате да изтриете " + lbUpl.SelectedItem.ToString(), "Данни работодател",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			if (curUpl.DelFromDB())
			{
				RefreshLbUpl();
				curUpl = new Upylnomoshtitel();
				ResetUplLabels();
			}
		}



		/// <summary>
		/// The Упълномощен section mirrors the Упълномощител one, with its own list, dialog and
		/// labels.
		/// </summary>
		private void RefreshLbUpn()
		{
			Upylnomoshten.PopylniSpisak(lbUpn);
		}

		private void ResetUpnLabels()
		{
			sImeUpn.Text = "";
			sEgnLabelUpn.Text = egnLabel;
			sEgnUpn.Text = "";
			sAddressUpn.Text = "";
			sNasmUpn.Text = "";
			sObshtinaUpn.Text = "";
			sOblastUpn.Text = "";
			sStranaUpn.Text = "";
			sLKNUpn.Text = "";
			sLKIzdNaUpn.Text = "";
			sLKIzdOtUpn.Text = "";
		}

		private void lbUpn_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lbUpn.SelectedIndex < 0) 
			{
				curUpn = new Upylnomoshten();
				ResetUpnLabels();
				return;
			}
			curUpn.getObj(lbUpn.SelectedItem.ToString());
			if (curUpn.IsNull()) 
			{
				lbUpn.SelectedIndex = -1;
				return;
			}

			sImeUpn.Text = curUpn.ime;
			if (curUpn.lnch)
			{
				sEgnLabelUpn.Text = lnchLabel;
			}
			else 
			{
				sEgnLabelUpn.Text = egnLabel;
			}
			sEgnUpn.Text = curUpn.egn;

			sAddressUpn.Text = curUpn.address;
			sNasmUpn.Text = curUpn.nasm;
			sObshtinaUpn.Text = curUpn.obshtina;
			sOblastUpn.Text = curUpn.oblast;
			sStranaUpn.Text = curUpn.strana;

			sLKNUpn.Text = curUpn.lkn;
			sLKIzdNaUpn.Text = curUpn.sLkIzdNa;
			sLKIzdOtUpn.Text = curUpn.lkIzdOt;
		}

		private void bAddUpn_Click(object sender, EventArgs e)
		{
			Upylnomoshten u = new Upylnomoshten();

			// On OK the list is reloaded, and the entry matching fUpn.newId by its first two
			// characters is selected.
			FrmDrUpn fUpn = new FrmDrUpn(u);
			if (fUpn.ShowDialog() == DialogResult.OK)
			{
				RefreshLbUpn();

				int activeUpn = -1;
				for (int i = 0; i < lbUpn.Items.Count; i++)
				{
					int itemId = -1;
					Int32.TryParse(lbUpn.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fUpn.newId)
					{
						activeUpn = i;
						break;
					}
				}
				if (activeUpn >= 0)
				{
					lbUpn.SelectedIndex = activeUpn;
				}
			}
		}

		private void bEditUpn_Click(object sender, EventArgs e)
		{
			if (curUpn.id < 0 || lbUpn.SelectedIndex < 0)
			{
				return;
			}

			FrmDrUpn fUpn = new FrmDrUpn(curUpn);
			if (fUpn.ShowDialog() == DialogResult.OK)
			{
				RefreshLbUpn();

				int activeUpn = -1;
				for (int i = 0; i < lbUpn.Items.Count; i++)
				{
					int itemId = -1;
					Int32.TryParse(lbUpn.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fUpn.newId)
					{
						activeUpn = i;
						break;
					}
				}
				if (activeUpn >= 0) 
				{
					lbUpn.SelectedIndex = activeUpn;
				}
			}
		}

		private void bDelUpn_Click(object sender, EventArgs e)
		{
			if (curUpn.id < 0 || lbUpn.SelectedIndex < 0)
			{
				return;
			}

			if (MessageBox.Show("Сигурен ли сте, че искате да изтриете " + lbUpn.SelectedItem.ToString(), "Данни работодател",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			// Only a successful delete reloads the list and resets the panel.
			if (curUpn.DelFromDB())
			{
				RefreshLbUpn();
				curUpn = new Upylnomoshten();
				ResetUpnLabels();
			}
		}



		/// <summary>
		/// The Представител section follows the same pattern and shows only name, identifier and ID
		/// card fields.
		/// </summary>
		private void RefreshLbPrl()
		{
			Predstavitel.PopylniSpisak(lbPrl);
		}

		private void ResetPrlLabels()
		{
			sImePrl.Text = "";
			sEgnLabelPrl.Text = egnLabel;
			sEgnPrl.Text = "";
			sLKNPrl.Text = "";
			sLKIzdNaPrl.Text = "";
			sLKIzdOtPrl.Text = "";
		}

		private void lbPrl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lbPrl.SelectedIndex < 0) 
			{
				curPrl = new Predstavitel();
				ResetPrlLabels();
				return;
			}
			curPrl.getObj(lbPrl.SelectedItem.ToString());
			if (curPrl.IsNull()) 
			{
				lbPrl.SelectedIndex = -1;
				return;
			}

			sImePrl.Text = curPrl.ime;
			if (curPrl.lnch)
			{
				sEgnLabelPrl.Text = lnchLabel;
			}
			else 
			{
				sEgnLabelPrl.Text = egnLabel;
			}	
			sEgnPrl.Text = curPrl.egn;

			sLKNPrl.Text = curPrl.lkn;
			sLKIzdNaPrl.Text = curPrl.sLkIzdNa;
			sLKIzdOtPrl.Text = curPrl.lkIzdOt;
		}

		private void bAddPrl_Click(object sender, EventArgs e)
		{
			Predstavitel p = new Predstavitel();

			// On OK the list is reloaded, and the entry matching fPrl.newId is selected.
			FrmDrPrl fPrl = new FrmDrPrl(p);
			if (fPrl.ShowDialog() == DialogResult.OK)
			{
				RefreshLbPrl();

				int activePrl = -1;
				for (int i = 0; i < lbPrl.Items.Count; i++)
				{
					int itemId = -1;
					Int32.TryParse(lbPrl.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fPrl.newId)
					{
						activePrl = i;
						break;
					}
				}
				if (activePrl >= 0) 
				{
					lbPrl.SelectedIndex = activePrl;
				}
			}
		}

		private void bEditPrl_Click(object sender, EventArgs e)
		{
			if (curPrl.id < 0 || lbPrl.SelectedIndex < 0)
			{
				return;
			}

			FrmDrPrl fPrl = new FrmDrPrl(curPrl);
			if (fPrl.ShowDialog() == DialogResult.OK)
			{
				RefreshLbPrl();

				int activePrl = -1;
				for (int i = 0; i < lbPrl.Items.Count; i++)
				{
					int itemId = -1;
					Int32.TryParse(lbPrl.Items[i].ToString().Substring(0, 2), out itemId);
					if (itemId == fPrl.newId)
					{
						activePrl = i;
						break;
					}
				}
				if (activePrl >= 0) 
				{
					lbPrl.SelectedIndex = activePrl;
				}
			}
		}

		private void bDelPrl_Click(object sender, EventArgs e)
		{
			if (curPrl.id < 0 || lbPrl.SelectedIndex < 0)
			{
				return;
			}

			if (MessageBox.Show("Сигурен ли сте, че искате да изтриете " + lbPrl.SelectedItem.ToString(), "Данни работодател",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			if (curPrl.DelFromDB()) 
			{
				RefreshLbPrl();
				curPrl = new Predstavitel();
				ResetPrlLabels();
			}
		}

		/// <summary>
		/// Copies dRab into the controls. Setting the validated boxes runs their TextChanged checks
		/// against the baselines taken on load.
		/// </summary>
		private void FillForm() 
		{
			eRabIme.Text = dRab.companyName;
			eRabBulstat.Text = dRab.bulstat;
			// The numeric oid is shown as text. These two boxes are read-only and are never
			// written back into the record.
			eOid.Text = dRab.oid.ToString();
			eOidIme.Text = dRab.oidIme;
			eTpNoiKod.Text = dRab.tpNoiKod;
			eAdrReg.Text = dRab.addressReg;
			eAdrKor.Text = dRab.addressCor;
			ePK.Text = dRab.pk;

			eTelefon.Text = dRab.phone;
			eGSM.Text = dRab.gsm;
			eEmail.Text = dRab.email;

			eDlaj1.Text = dRab.dlajnost1;
			eDLIme1.Text = dRab.dlIme1;
			eDlaj2.Text = dRab.dlajnost2;
			eDLIme2.Text = dRab.dlIme2;
			eDlaj3.Text = dRab.dlajnost3;
			eDLIme3.Text = dRab.dlIme3;
			eDlaj4.Text = dRab.dlajnost4;
			eDLIme4.Text = dRab.dlIme4;

			ckbGV.Checked = dRab.garVzemania;
			ckbOsigKasa.Checked = dRab.osigKasa;
			ckbBiujPredpr.Checked = dRab.biujPredpr;



			// A stored town found among the list items is selected, and one not in the list is
			// still shown by setting the combo text. The district and ТП на НОИ combos follow the
			// same rule.
			int i = cbNasm.Items.IndexOf(dRab.nasm);
			if (i < 0)
			{
				cbNasm.Text = dRab.nasm;
			}
			else 
			{
				cbNasm.SelectedIndex = i;
			}

			int j = cbRaion.Items.IndexOf(dRab.raion);
			if (j < 0)
			{
				cbRaion.Text = dRab.raion;
			}
			else 
			{
				cbRaion.SelectedIndex = j;
			}

			int k = cbTpNoi.Items.IndexOf(dRab.tpNoiIme);
			if (k < 0)
			{
				cbTpNoi.Text = dRab.tpNoiIme;
			}
			else 
			{
				cbTpNoi.SelectedIndex = k;
			}
		}
		private void bApply_Click(object sender, EventArgs e)
		{
			// Writes the controls into dRab before saving, so a later close compares against these
			// values and does not prompt for them again.
			dRab.addressCor = eAdrKor.Text;
			dRab.addressReg = eAdrReg.Text;
			dRab.bulstat = eRabBulstat.Text;
			dRab.companyName = eRabIme.Text;
			dRab.dlajnost1 = eDlaj1.Text;
			dRab.dlajnost2 = eDlaj2.Text;
			dRab.dlajnost3 = eDlaj3.Text;
			dRab.dlajnost4 = eDlaj4.Text;
			dRab.dlIme1 = eDLIme1.Text;
			dRab.dlIme2 = eDLIme2.Text;
			dRab.dlIme3 = eDLIme3.Text;
			dRab.dlIme4 = eDLIme4.Text;
			dRab.email = eEmail.Text;
			dRab.garVzemania = ckbGV.Checked;
			dRab.gsm = eGSM.Text;
			dRab.nasm = cbNasm.Text;
			dRab.osigKasa = ckbOsigKasa.Checked;
			dRab.biujPredpr = ckbBiujPredpr.Checked;
			dRab.phone = eTelefon.Text;
			dRab.pk = ePK.Text;
			dRab.raion = cbRaion.Text;
			dRab.tpNoiIme = cbTpNoi.Text;
			dRab.tpNoiKod = eTpNoiKod.Text;

			dRab.SaveInDB();
		}

		/// <summary>
		/// Hides all nine panels. Every side button calls this and then shows its own panel.
		/// </summary>
		private void HideGroups() 
		{
			groupRabotodatel.Visible = false;
			groupAddress.Visible = false;
			groupContact.Visible = false;
			groupDlLica.Visible = false;
			groupPrinositel.Visible = false;
			groupPredstavliavasht.Visible = false;
			groupUpylnomoshtitel.Visible = false;
			groupUpylnomoshten.Visible = false;
			groupPredstavitel.Visible = false;
		}

		private void bRabotodatel_Click(object sender, EventArgs e)
		{
			HideGroups();
			groupRabotodatel.Visible = true;
		}

		private void bAddress_Click(object sender, EventArgs e)
		{
			HideGroups();
			groupAddress.Visible = true;
		}

		private void bContact_Click(object sender, EventArgs e)
		{
			HideGroups();
			groupContact.Visible = true;
		}

		private void bDlLica_Click(object sender, EventArgs e)
		{
			HideGroups();
			groupDlLica.Visible = true;
		}

		private void bPrinositel_Click(object sender, EventArgs e)
		{
			HideGroups();
			groupPrinositel.Visible = true;
		}

		private void bPredstavliavasht_Click(object sender, EventArgs e)
		{
			HideGroups();
			groupPredstavliavasht.Visible = true;
		}

		private void bUpylnomoshtitel_Click(object sender, EventArgs e)
		{
			HideGroups();
			groupUpylnomoshtitel.Visible = true;
		}

		private void bUpylnomoshten_Click(object sender, EventArgs e)
		{
			HideGroups();
			groupUpylnomoshten.Visible = true;
		}


		private void bPredstavitel_Click(object sender, EventArgs e)
		{
			HideGroups();
			groupPredstavitel.Visible = true;
		}
	}
}
