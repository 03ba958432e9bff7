/*
 * Maintains a library of accounting schemes, each holding templates that pair a debit and a credit
 * account with a payroll item (pero), an accumulator (sumator) or a withholding-tax category
 * (OsD), plus a percent and filters. Selecting a scheme fills the template list, and selecting a
 * template copies its fields into the editors; the add/save handler reads them back and stores the
 * template with DobaviDB. The fields tekShema, tekShablon and their indices are the state every
 * handler shares, and the two SelectedIndexChanged handlers keep them in step with the lists.
 * Amounts come from CalcSumaShab, run inside FrmInfoEkran, which sums CalcSumaSlujitel over the
 * employees a template matches; bSpravka_Click formats these through Scheme.tpl into Scheme.ref.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;

namespace Zaplati.Spravki {
  /// <summary>
  /// Форма за поддръжка на библиотеката със счетоводни схеми
  /// </summary>
  public partial class FrmSchetShemi : Form {
    /// <summary>
    /// Scheme selected in lbShemi, or null when nothing is selected; selShemaIx is its list index,
    /// used to replace the entry after a rename.
    /// </summary>
    private SchetovodnaShema tekShema;
    private int                selShemaIx;
    /// <summary>
    /// Template selected in lbShabloni; while it is null the Запази button behaves like Добави.
    /// selShablonIx is where a saved template is written back into the list.
    /// </summary>
    private SchShablon         tekShablon;
    private int                selShablonIx;

    public FrmSchetShemi() {
      InitializeComponent();
      // Placing the rename box inside the list box lets lbShemi_DoubleClick use item rectangles,
      // which are relative to the list box, so the box covers the selected item.
      eSmqnaImeShema.Parent = lbShemi;
    }

    private void FrmSchetShemi_Load(object sender, EventArgs e) {
      SchetovodnaShema.PopalniSpisak(lbShemi.Items);
      // A protocol is offered only if its bit is set in the registered modules. bExport_Click
      // dispatches on the displayed text, so each string here must match a case label there
      // exactly.
      if ((Global.registraciq.zapModuli & ZaplatiModuli.AsWin99) > 0) {
        cbProtokol.Items.Add("AsWin99");
      }
      if ((Global.registraciq.zapModuli & ZaplatiModuli.SUN) > 0) {
        cbProtokol.Items.Add("SUN");
      }
      if ((Global.registraciq.zapModuli & ZaplatiModuli.AC2007) > 0) {
        cbProtokol.Items.Add("АС2007");
      }
      if ((Global.registraciq.zapModuli & ZaplatiModuli.Ажур) > 0) {
        cbProtokol.Items.Add("Ажур");
      }
      if ((Global.registraciq.zapModuli & ZaplatiModuli.Конто) > 0) {
        cbProtokol.Items.Add("Конто");
      }
      if ((Global.registraciq.zapModuli & ZaplatiModuli.Астра_Стандарт) > 0) {
        cbProtokol.Items.Add("Астра Стандарт");
      }
    }

    private void bDobaviShema_Click(object sender, EventArgs e) {
      // An empty name is ignored. The scheme enters the list only if DobaviDB returns true;
      // lbShemi is sorted, so Add returns the sorted position, which is then selected.
      if (eShema.Text != "") {
        SchetovodnaShema shema = new SchetovodnaShema(eShema.Text);
        if (shema.DobaviDB(null)) {
          int ix = lbShemi.Items.Add(shema);
          lbShemi.Focus();
          lbShemi.SelectedIndex = ix;
        }
      }
    }

    private void bIztriiShema_Click(object sender, EventArgs e) {
      if (lbShemi.SelectedIndices.Count == 0)
        return;
      // Only the first selected scheme is deleted, even with several selected. Selection then
      // stays at the same index or moves back one when the last item went; e.g. with three items,
      // deleting index 2 leaves two and selects index 1.
      if (MessageBox.Show(this, "Изтриване на схема '" + lShemaIme.Text + "'?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
        int ix = lbShemi.SelectedIndices[0];
        if (((SchetovodnaShema) lbShemi.SelectedItems[0]).IztriiDB(null))
          lbShemi.Items.RemoveAt(lbShemi.SelectedIndices[0]);
        if (ix == lbShemi.Items.Count) {
          lbShemi.SelectedIndex = ix - 1;
        } else {
          lbShemi.SelectedIndex = ix;
        }
      }
    }

    private void lbShemi_SelectedIndexChanged(object sender, EventArgs e) {
      // Clearing the selection resets the current scheme but leaves the template list and editors
      // as they were.
      if (lbShemi.SelectedIndex == -1) {
        selShemaIx = -1;
        tekShema = null;
        lShemaIme.Text = "";
        return;
      }
      selShemaIx = lbShemi.SelectedIndex;
      tekShema = (SchetovodnaShema) lbShemi.SelectedItem;
      lShemaIme.Text = "'" + tekShema.ime + "'";
      // The template list is rebuilt from the scheme's shabloni. Selecting index 0 raises
      // lbShabloni_SelectedIndexChanged, which fills the editors and sets tekShablon. With no
      // templates the editors get defaults, and index 2 picks the third cbRodeni item,
      // "Безусловно".
      lbShabloni.Items.Clear();
      lbShabloni.Items.AddRange(tekShema.shabloni.ToArray());
      tekShablon = null;
      if (lbShabloni.Items.Count > 0) {
        lbShabloni.SelectedIndex = 0;
      } else {
        eProcent.Text = eKodSum.Text = eKodPero.Text = "0";
        eImePero.Text = eImeSum.Text = "";
        cbRodeni.SelectedIndex = 2;
      }
    }

    private void lbShemi_DoubleClick(object sender, EventArgs e) {
      if (lbShemi.SelectedIndex == -1)
        return;
      // Starts the in-place rename; the context menu's edit item also lands here. Clearing
      // AcceptButton and CancelButton lets Enter and Escape reach eSmqnaImeShema_KeyUp instead of
      // running the report or closing the form; both are restored whenever the box hides.
      Rectangle selItemRect = lbShemi.GetItemRectangle(lbShemi.SelectedIndex);
      eSmqnaImeShema.Location = selItemRect.Location;
      eSmqnaImeShema.Text     = tekShema.ime;
      eSmqnaImeShema.Show();
      eSmqnaImeShema.Focus();
      CancelButton = null;
      AcceptButton = null;
    }

    private void lbShemi_KeyUp(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Delete)
        bIztriiShema_Click(sender, e);
    }

    private void eShema_KeyUp(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Return)
        bDobaviShema_Click(sender, e);
    }

    private void eSmqnaImeShema_KeyUp(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Return) {
        eSmqnaImeShema_Leave(sender, e);
      } else if (e.KeyCode == Keys.Escape) {
        // Escape restores the old name before hiding, so if Leave runs as the box loses focus it
        // finds no change and writes nothing.
        eSmqnaImeShema.Text = tekShema.ime;
        eSmqnaImeShema.Hide();
        CancelButton = bZatvori;
        AcceptButton = bSpravka;
      }
    }

    private void eSmqnaImeShema_Leave(object sender, EventArgs e) {
      // Writes only a non-empty, changed name. Assigning the same object back to Items[selShemaIx]
      // makes the list box redraw that entry's text.
      if (eSmqnaImeShema.Text != "" && tekShema.ime != eSmqnaImeShema.Text) {
        tekShema.ime = eSmqnaImeShema.Text;
        tekShema.ObnoviDB(null);
        lbShemi.Items[selShemaIx] = tekShema;
      }
      eSmqnaImeShema.Hide();
      CancelButton = bZatvori;
      AcceptButton = bSpravka;
    }

    private void menuKopiraiShema_Click(object sender, EventArgs e) {
      // Stores the first selected scheme in the application-wide clipboard holder for
      // menuVmakniShema_Click.
      ZPGlobal.Clipboard.obekt = lbShemi.SelectedItem;
    }

    private void menuVmakniShema_Click(object sender, EventArgs e) {
      // Pasting is delegated to the held object's IPaste implementation. Both lists are then
      // cleared and the Load handler reruns; cbProtokol must be cleared because Load adds the
      // protocols again.
      if (ZPGlobal.Clipboard.obekt == null)
        return;
      ((ZPGlobal.Clipboard.IPaste) ZPGlobal.Clipboard.obekt).Paste(null);
      lbShemi.Items.Clear();
      cbProtokol.Items.Clear();
      FrmSchetShemi_Load(this, e);
    }

    private void bDobaviShablon_Click(object sender, EventArgs e) {
      // Handles both Добави and Запази: the clicked button chooses between a new template and
      // updating tekShablon, and with no current template Запази is treated as Добави. Calls whose
      // sender is not a Button do nothing.
      if (tekShema == null || !(sender is Button))
        return;
      if (tekShablon == null)
        sender = bDobaviShablon;
      SchShablon shablon;
      if ((Button) sender == bDobaviShablon) {
        shablon = new SchShablon();
      } else {
        shablon = tekShablon;
      }
      // Fields are copied in order; each failed check below shows a warning and returns before
      // DobaviDB is called.
      shablon.shablon = eShablon.Text;
      shablon.shema   = tekShema;
      shablon.rodeni  = (FilterRodeni)cbRodeni.SelectedIndex;
      if (eDebit.Text == "") {
        MessageBox.Show(this, "Не сте въвели сметка дебит!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      shablon.smetkaDebit = eDebit.Text;
      if (eKredit.Text == "") {
        MessageBox.Show(this, "Не сте въвели сметка кредит!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      shablon.smetkaKredit = eKredit.Text;
      int kod;
      // A pero is built only from a code that parses and is zero or more; ckbNach selects accrual
      // or deduction. A pero whose peroId comes out below 1 is dropped and its name box cleared.
      if (int.TryParse(eKodPero.Text, out kod) && kod >= 0)
        shablon.pero = new Pero(kod, ckbNach.Checked);
      // A positive code means an accumulator for the working month. Zero or a negative code means
      // no accumulator, and the number itself is stored as the OsD category, e.g. -2 becomes
      // (OsD)(-2). Text that does not parse leaves sumator and osd unchanged.
      if (int.TryParse(eKodSum.Text, out kod)) {
        if (kod > 0)
          shablon.sumator = new Sumator(kod, true, Global.rabMesec);
        else {
          shablon.sumator = null;
          shablon.osd = (SchShablon.OsD) kod;
        }
      }
      if (shablon.pero == null || shablon.pero.peroId < 1) {
        shablon.pero = null;
        eImePero.Text = "";
      } else {
        eImePero.Text = shablon.pero.imePero;
      }
      // An accumulator whose sum_id is below 1 is dropped, like an unmatched pero above.
      if (shablon.sumator == null || shablon.sumator.sum_id < 1) {
        shablon.sumator = null;
        eImeSum.Text = "";
      } else {
        eImeSum.Text = shablon.sumator.ime;
      }
      decimal procent;
      // A percent of 0 is accepted; both CalcSumaSlujitel overloads treat 0 as 100.
      if (!decimal.TryParse(eProcent.Text, out procent)) {
        MessageBox.Show(this, "Невалидна стойност за процент!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      shablon.procent = procent;
      shablon.voKododove = "";
      // eVO takes insured-type codes separated by semicolons, with empty parts skipped. Each code
      // must parse and be present in VOCollection. A bad code shows a warning and is left out
      // while the rest are kept, e.g. "3;x;5" stores "3;5;" and warns once.
      if (eVO.Text != "") {
        string[] parts = eVO.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        VOCollection vidoveOs = new VOCollection(true);
        for (int i = 0; i < parts.Length; i++) {
          int kodVO;
          if (!int.TryParse(parts[i], out kodVO) || !vidoveOs.SadarjaVid(new Vid_osiguren(kodVO))) {
            MessageBox.Show(this, "Невалиден код за вид осигурен!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          } else {
            shablon.voKododove += kodVO.ToString() + ";";
          }
        }
      }
      shablon.opisanie = eOpisanie.Text;
      // DobaviDB serves both adding and saving. A new template is appended to the scheme's list
      // and to the sorted list box, whose Add returns its position; a saved one replaces its list
      // entry so the text redraws. Reselecting reloads the editors from the stored template.
      if (shablon.DobaviDB(null)) {
        if ((Button) sender == bDobaviShablon) {
          tekShema.shabloni.Add(shablon);
          selShablonIx = lbShabloni.Items.Add(shablon);
        } else {
          lbShabloni.Items[selShablonIx] = shablon;
        }
        lbShabloni.Focus();
        lbShabloni.SelectedIndex = selShablonIx;
      }
    }

    private void lbShabloni_SelectedIndexChanged(object sender, EventArgs e) {
      // With no selection the text editors are reset, but cbRodeni, eOpisanie, eVO and ckbNach
      // keep their values.
      if (lbShabloni.SelectedIndex == -1) {
        tekShablon  = null;
        selShablonIx = -1;
        eShablon.Text = eImePero.Text = eImeSum.Text = eKredit.Text = eDebit.Text = "";
        eKodPero.Text = eKodSum.Text = eProcent.Text = "0";
        lSuma.Text = "";
        return;
      }
      tekShablon   = (SchShablon) lbShabloni.SelectedItem;
      selShablonIx = lbShabloni.SelectedIndex;
      eShablon.Text = tekShablon.shablon;
      eDebit.Text = tekShablon.smetkaDebit;
      eKredit.Text = tekShablon.smetkaKredit;
      // Shows the accumulator code, or else the numeric OsD value ("0" for none). The name box
      // shows the OsD enum name with underscores turned into spaces.
      eKodSum.Text = (tekShablon.sumator == null) ? ((int) tekShablon.osd == 0) ? "0" : ((int) tekShablon.osd).ToString() : tekShablon.sumator.kod.ToString();
      eImeSum.Text = (tekShablon.sumator == null) ? ((int) tekShablon.osd == 0) ? "" : tekShablon.osd.ToString().Replace("_", " ") : tekShablon.sumator.ime;
      eKodPero.Text = (tekShablon.pero == null) ? "0" : tekShablon.pero.kodPero.ToString();
      eImePero.Text = (tekShablon.pero == null) ? "" : tekShablon.pero.imePero;
      // With no pero the box is checked, matching the accrual default.
      ckbNach.Checked = tekShablon.pero == null || tekShablon.pero.nachislenie;
      eProcent.Text = tekShablon.procent.ToString();
      // An empty stored description falls back to the accumulator name, then the pero name when
      // osd is 0, then the OsD name.
      if (tekShablon.opisanie == "") {
        if (tekShablon.sumator != null) {
          eOpisanie.Text = tekShablon.sumator.ime;
        } else if ((int)tekShablon.osd == 0) {
          eOpisanie.Text = (tekShablon.pero == null) ? "" : tekShablon.pero.imePero;
        } else {
          eOpisanie.Text = tekShablon.osd.ToString().Replace('_', ' ');
        }
      } else {
        eOpisanie.Text = tekShablon.opisanie;
      }
      // bDobaviShablon_Click casts the other way, so FilterRodeni values and the three cbRodeni
      // item positions must stay aligned.
      cbRodeni.SelectedIndex = (int) tekShablon.rodeni;
      eVO.Text = tekShablon.voKododove;
      // While ckbSuma is checked, every template selection opens the progress dialog to recompute
      // the amount.
      if (ckbSuma.Checked)
        PokajiSuma();
    }

    private void bIztriiShablon_Click(object sender, EventArgs e) {
      // On a successful IztriiDB the template leaves both the scheme's list and the list box, and
      // selection moves as in bIztriiShema_Click.
      if (tekShablon == null)
        return;
      if (tekShablon.IztriiDB(null)) {
        tekShema.shabloni.Remove(tekShablon);
        int ix = selShablonIx;
        lbShabloni.Items.RemoveAt(selShablonIx);
        if (ix == lbShabloni.Items.Count) {
          lbShabloni.SelectedIndex = ix - 1;
        } else {
          lbShabloni.SelectedIndex = ix;
        }
      }
    }

    private void lbShabloni_KeyUp(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Delete)
        bIztriiShablon_Click(sender, e);
    }

    private void ckbSuma_CheckedChanged(object sender, EventArgs e) {
      if (ckbSuma.Checked) {
        PokajiSuma();
      } else {
        lSuma.Text = "";
      }
    }

    /// <summary>
    /// Runs CalcSumaShab for tekShablon in the modal FrmInfoEkran; the three captions label the
    /// progress lines the worker reports. A cancelled run clears the label, otherwise the result is
    /// shown with two decimals.
    /// </summary>
    private void PokajiSuma() {
      FrmInfoEkran frmInfo = new FrmInfoEkran(this.Text, new SpravkaMetodRes(CalcSumaShab),
        new object[] { tekShablon }, "Схема:", "Шаблон:", "Служител:");
      frmInfo.ShowDialog(this);
      if (frmInfo.prekasvane) {
        lSuma.Text = "";
      } else {
        lSuma.Text = ((decimal)frmInfo.resultat).ToString("0.00");
      }
    }

    /// <summary>
    /// Background work for one template passed in param[0]. It returns 0 for a null template or one
    /// with no pero, no accumulator and OsD ОсД_без, and warns and returns 0 when the template
    /// matches no employees. For each employee it honours cancellation through e.Cancel, applies
    /// the birth-year filter (predi60 keeps years up to 1959, sled59 from 1960), reports progress,
    /// e.g. the 5th of 10 gives 50, and adds that employee's amount.
    /// </summary>
    internal static object CalcSumaShab(BackgroundWorker worker, DoWorkEventArgs e, object[] param) {
      decimal sumaShab = 0;
      SchShablon shablon = (SchShablon) param[0];
      if (shablon == null || shablon.pero == null && shablon.sumator == null && shablon.osd == SchShablon.OsD.ОсД_без)
        return sumaShab;

      KadriPoRedCollection kadri = new KadriPoRedCollection(shablon.shablon, Global.rabMesec, true, 0);
      if (kadri.Count == 0) {
        MessageBox.Show("Празен шаблон '" + shablon.shablon + " '!", shablon.shema.ime, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return sumaShab;
      }
      for (int i = 0; i < kadri.Count; i++) {
        if (worker.CancellationPending) {
          e.Cancel = true;
          return sumaShab;
        }
        if (shablon.rodeni == FilterRodeni.predi60 && kadri[i].dataRajdane.Year > 1959)
          continue;
        if (shablon.rodeni == FilterRodeni.sled59 && kadri[i].dataRajdane.Year < 1960)
          continue;
        List<string> txtPoleta = new List<string>();
        txtPoleta.Add(shablon.shema.ToString());
        txtPoleta.Add(shablon.shablon);
        txtPoleta.Add(kadri[i].kadSlNo + ", " + kadri[i].ime);
        worker.ReportProgress((int) (((float) (i + 1) / kadri.Count) * 100f), txtPoleta);

        sumaShab += CalcSumaSlujitel(kadri[i], shablon);
      }
      return sumaShab;
    }

    /// <summary>
    /// Computes one employee's amount from a ready Schetovodna. A percent of 0 means 100, and
    /// results are rounded to 2 places away from zero; e.g. an accumulator total of 1234.565 at 50%
    /// gives 617.2825, which becomes 617.28. When there is no accumulator and OsD is ОсД_без, the
    /// pero must be set; CalcSumaShab's early return ensures this for its calls.
    /// </summary>
    internal static decimal CalcSumaSlujitel(KadarPoRed kpr, Schetovodna schet, SchShablon shablon) {
      decimal procent = (shablon.procent == 0) ? 100 : shablon.procent;

      if (shablon.sumator != null)
        return Math.Round((schet.SumaSumator(null, shablon.sumator.kod, true) * procent) / 100, 2, MidpointRounding.AwayFromZero);
      if (shablon.osd == SchShablon.OsD.ОсД_без) {
        decimal sumaPero, sumaKorekcii, dummy = 0;
        Pero pero = shablon.pero;
        // The pero's rounded amount is looked up in pera, then in otsastviq, and is 0 if neither
        // holds it; corrections for the same code and kind are added before applying the percent.
        if (schet.pera[pero.kodPero, pero.nachislenie] != null) {
          sumaPero = schet.pera[pero.kodPero, pero.nachislenie].zakraglenaSumaPero;
        } else if (schet.otsastviq[pero.kodPero, pero.nachislenie] != null) {
          sumaPero = schet.otsastviq[pero.kodPero, pero.nachislenie].zakraglenaSumaPero;
        } else {
          // това би трябвало да е невъзможно
          sumaPero = 0;
        }
        sumaKorekcii = schet.KorekciiPoKod(pero.kodPero, pero.nachislenie, out dummy);
        return Math.Round(((sumaPero + sumaKorekcii) * procent) / 100, 2, MidpointRounding.AwayFromZero);
      }

      // Tax categories: advance is OsD of the advance-type total; ОсД_Остатък_ФРЗ is FRZ minus
      // that, e.g. 150 − 60 = 90. Any other value leaves the sum at 0.
      decimal sumaOsD = 0;
      switch (shablon.osd) {
      case SchShablon.OsD.ОсД_Аванс:
        sumaOsD = schet.OsD(schet.SumaPoTip(TIP_PERO.t42_AVANS_TYPE));
        break;
      case SchShablon.OsD.ОсД_ФРЗ:
        sumaOsD = schet.SumaOsD(VidOsD.FRZ, true);
        break;
      case SchShablon.OsD.ОсД_Остатък_ФРЗ:
        sumaOsD  = schet.SumaOsD(VidOsD.FRZ, true);
        sumaOsD -= schet.OsD(schet.SumaPoTip(TIP_PERO.t42_AVANS_TYPE));
        break;
      case SchShablon.OsD.ОсД_Социални:
        sumaOsD = schet.SumaOsD(VidOsD.SocialniR, true);
        break;
      case SchShablon.OsD.ОсД_Здравно_осигуряване:
        sumaOsD = schet.SumaOsD(VidOsD.OblagS, true);
        break;
      }
      return Math.Round((sumaOsD * procent) / 100, 2, MidpointRounding.AwayFromZero);
    }
  
    /// <summary>
    /// Loads the employee's accounting records for the working month: by kadID in per-employee
    /// report mode, otherwise by kadSlNo and the template text. The amount is then derived as in
    /// the other overload.
    /// </summary>
    internal static decimal CalcSumaSlujitel(KadarPoRed kpr, SchShablon shablon) {
      SchetovodnaCollection schetColl;
      if (Global.usrSettings.rejimSpravki == RejimSpravki.slujitel) {
        schetColl = new SchetovodnaCollection(kpr.kadID, Global.rabMesec, false);
      } else {
        schetColl = new SchetovodnaCollection(kpr.kadSlNo, Global.rabMesec, shablon.shablon);
      }

      Schetovodna schet;
      // With several records, all are attached to one shared KadarCollection owner and combined
      // through SazdaiObsta on the last; a single record is used as is.
      if (schetColl.Count > 1)
      {
        KadarCollection ownerKad = new KadarCollection(kpr.kadID, Global.rabMesec);
        ownerKad.schet = schetColl;
        for (int i = 0; i < schetColl.Count; i++) 
          schetColl[i].ownerKad = ownerKad;
        schet = schetColl[schetColl.Count - 1].SazdaiObsta();
      } else
      {
        schet = schetColl[0];
      }
      // Called before any of the totals below are read.
      schet.SmetniSumi();
      
      decimal procent = (shablon.procent == 0) ? 100 : shablon.procent;

      if (shablon.sumator != null)
        return Math.Round((schet.SumaSumator(null, shablon.sumator.kod, true) * procent) / 100, 2, MidpointRounding.AwayFromZero);
      if (shablon.osd == SchShablon.OsD.ОсД_без) {
        decimal sumaPero, sumaKorekcii, dummy = 0;
        Pero pero = shablon.pero;
        if (schet.pera[pero.kodPero, pero.nachislenie] != null) {
          sumaPero = schet.pera[pero.kodPero, pero.nachislenie].zakraglenaSumaPero;
        } else if (schet.otsastviq[pero.kodPero, pero.nachislenie] != null) {
          sumaPero = schet.otsastviq[pero.kodPero, pero.nachislenie].zakraglenaSumaPero;
        } else {
          // това би трябвало да е невъзможно
          sumaPero = 0;
        }
        sumaKorekcii = schet.KorekciiPoKod(pero.kodPero, pero.nachislenie, out dummy);
        return Math.Round(((sumaPero + sumaKorekcii) * procent) / 100, 2, MidpointRounding.AwayFromZero);
      }

      decimal sumaOsD = 0;
      switch (shablon.osd) {
      case SchShablon.OsD.ОсД_Аванс:
        sumaOsD = schet.OsD(schet.SumaPoTip(TIP_PERO.t42_AVANS_TYPE));
        break;
      case SchShablon.OsD.ОсД_ФРЗ:
        sumaOsD = schet.SumaOsD(VidOsD.FRZ, true);
        break;
      case SchShablon.OsD.ОсД_Остатък_ФРЗ:
        sumaOsD  = schet.SumaOsD(VidOsD.FRZ, true);
        sumaOsD -= schet.OsD(schet.SumaPoTip(TIP_PERO.t42_AVANS_TYPE));
        break;
      case SchShablon.OsD.ОсД_Социални:
        sumaOsD = schet.SumaOsD(VidOsD.SocialniR, true);
        break;
      case SchShablon.OsD.ОсД_Здравно_осигуряване:
        sumaOsD = schet.SumaOsD(VidOsD.OblagS, true);
        break;
      }
      return Math.Round((sumaOsD * procent) / 100, 2, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Builds a text report of the selected scheme in Scheme.ref using code page 1251. Each
    /// SledvastFormat call takes the next format from Scheme.tpl, so the writes must keep this
    /// order: title, company, line format, total. The POD and BEZFORMAT defines select template
    /// variants matching the checkboxes.
    /// </summary>
    private void bSpravka_Click(object sender, EventArgs e) {
      if (tekShema == null) {
        MessageBox.Show(this, "Не сте избрали схема!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      StreamWriter swResults = new StreamWriter("Scheme.ref", false, Encoding.GetEncoding(1251));
      TplFile tplRef = new TplFile("Scheme.tpl");
      if (tplRef.KraiNaFile) {
        MessageBox.Show("Файлът 'Scheme.tpl' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
        tplRef.Close();
        swResults.Close();
        return;
      }
      if (ckbPodeleniq.Checked)
        tplRef.Define("POD");
      if (ckbNeformatna.Checked)
        tplRef.Define("BEZFORMAT");
      // Writes the title with the scheme name and the month as "MMM, yyyyг.", then a row of '=' as
      // long as the title.
      string line = string.Format(tplRef.SledvastFormat(swResults), tekShema.ime, Global.rabMesec.ToString("MMM, yyyyг."));
      swResults.WriteLine(line);
      for (int i = 0; i < line.Length; i++)
        swResults.Write("=");
      swResults.WriteLine();
      swResults.WriteLine(tplRef.SledvastFormat(swResults), Global.predpriqtie);
      string format = tplRef.SledvastFormat(swResults);
      decimal sumaVseo = 0;
      // Templates are sorted first so that the numbering follows that order. Cancelling any
      // template closes both files and abandons the report without showing it.
      tekShema.shabloni.Sort();
      for (int i = 0; i < tekShema.shabloni.Count; i++) {
        using (FrmInfoEkran frmInfo = new FrmInfoEkran(this.Text, new SpravkaMetodRes(CalcSumaShab),
          new object[] { tekShema.shabloni[i] }, "Схема:", "Шаблон:", "Служител:")) {
          frmInfo.ShowDialog(this);
          if (frmInfo.prekasvane) {
            tplRef.Close();
            swResults.Close();
            return;
          }
          // Templates with a zero amount are skipped but still use up their number i + 1, so the
          // numbering can have gaps.
          if ((decimal)frmInfo.resultat == 0)
            continue;
          sumaVseo += (decimal)frmInfo.resultat;

          string sumaNa = (tekShema.shabloni[i].sumator == null) ? "" : tekShema.shabloni[i].sumator.ime;
          if (sumaNa.Length > 20)
            sumaNa = sumaNa.Remove(20);
          string opisanie = (tekShema.shabloni[i].pero == null) ? "" : tekShema.shabloni[i].pero.imePero;
          if (opisanie.Length > 24)
            opisanie = opisanie.Remove(24);
          // The division variant adds the division name for the template, padded to 25 characters;
          // accumulator and pero names were cut to 20 and 24 characters above.
          if (ckbPodeleniq.Checked) {
            swResults.WriteLine(format, i + 1
                                      , tekShema.shabloni[i].shablon
                                      , ZPGlobal.ObstiFunkcii.PodravnqvaneText(Podelenie.ImePodelenie(tekShema.shabloni[i].shablon, Global.rabMesec, false), 25, HorizontalAlignment.Left)
                                      , tekShema.shabloni[i].smetkaDebit
                                      , tekShema.shabloni[i].smetkaKredit
                                      , sumaNa
                                      , opisanie
                                      , tekShema.shabloni[i].procent
                                      , (decimal)frmInfo.resultat);
          } else {
            swResults.WriteLine(format, i + 1
                                      , tekShema.shabloni[i].shablon
                                      , tekShema.shabloni[i].smetkaDebit
                                      , tekShema.shabloni[i].smetkaKredit
                                      , sumaNa
                                      , opisanie
                                      , tekShema.shabloni[i].procent
                                      , (decimal)frmInfo.resultat);
          }
        }
      }
      // The last format takes the grand total; the finished file then opens as a child of the form
      // named MainForm.
      swResults.WriteLine(tplRef.SledvastFormat(swResults), sumaVseo);
      tplRef.Close();
      swResults.Close();
      FrmDocument frmPechat = new Pechat.FrmDocument("Scheme.ref", Encoding.GetEncoding(1251));
      frmPechat.MdiParent = Application.OpenForms["MainForm"];
      frmPechat.Text      = "Scheme.ref";
      frmPechat.Show();
    }

    /// <summary>
    /// Only the caption changes here; the Checked value itself becomes the Pero's accrual flag when
    /// a template is saved.
    /// </summary>
    private void ckbNach_CheckedChanged(object sender, EventArgs e) {
      if (ckbNach.Checked) {
        ckbNach.Text = "Начисление";
      } else {
        ckbNach.Text = "Удръжка";
      }
    }

    /// <summary>
    /// Collects every selected scheme and requires at least one plus a protocol. SUN and Ажур
    /// receive only the first selected scheme; the others get the whole list. The export dialogs
    /// are owned by this form's MdiParent.
    /// </summary>
    private void bExport_Click(object sender, EventArgs e) {
      List<SchetovodnaShema> izbraniSemi = new List<SchetovodnaShema>();
      foreach (SchetovodnaShema shema in lbShemi.SelectedItems) {
        izbraniSemi.Add(shema);
      }
      if (izbraniSemi.Count == 0) {
        MessageBox.Show(this, "Не сте избрали схема за експортиране!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      if (cbProtokol.SelectedIndex == -1) {
        MessageBox.Show(this, "Не сте избрали протокол за експорта!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      switch (cbProtokol.Text) {
      case "AsWin99" :      new FrmExpAsWin(izbraniSemi).ShowDialog(this.MdiParent); break;
      case "SUN" :          new FrmExpSun((SchetovodnaShema) lbShemi.SelectedItem).ShowDialog(this.MdiParent); break;
      case "Астра Стандарт" : new FrmExpAstra(izbraniSemi).ShowDialog(this.MdiParent); break;
      case "АС2007" :       new FrmExpAC2007(izbraniSemi).ShowDialog(this.MdiParent); break;
      case "Ажур" :         new FrmExpAjur((SchetovodnaShema) lbShemi.SelectedItem).ShowDialog(this.MdiParent); break;
      case "Конто" :        new FrmExpKonto(izbraniSemi).ShowDialog(this.MdiParent); break;
      }
    }

    /// <summary>
    /// bZatvori is also the CancelButton with DialogResult.Cancel, so Escape reaches the same
    /// close.
    /// </summary>
    private void bZatvori_Click(object sender, EventArgs e) {
      this.Close();
    }
  }
}
