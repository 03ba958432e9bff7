/*
 * Lets the user choose accrual and deduction codes, one or more units and a month range, then
 * builds a table of per-employee sums per code, writes it to a Windows-1251 text file and opens
 * that file in a document window. The chosen codes live in lbPera: an accrual header followed by
 * accrual items in ascending code order, then a deduction header followed by deduction items in
 * ascending code order, with a header removed once its section is empty. bOK_Click validates the
 * input, saves the whole list through NastroikiAS, and calls Spravka once per unit or once for all
 * units. Spravka runs SpravkaMesec for each month through FrmInfoEkran and merges the sums into
 * globalDictKadri. ZapisSpravka then reads globalDictKadri, so the dictionary must be cleared
 * before each Spravka call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
   public partial class FrmAvtSpisaci : Form
   {
      #region NastroikiAS
      /// <summary>
      /// Stores the code list from lbPera as plain strings in a configuration section, so the same
      /// picks reappear the next time the form loads.
      /// </summary>
      private class NastroikiAS : Nastroiki
      {
         /// <summary>
         /// Display texts of the listed codes, in list order and without the two headers; Load
         /// matches them back with FindStringExact against the combo box items.
         /// </summary>
         public List<string> pera;

         internal NastroikiAS()
         { }

         /// <summary>
         /// Rebuilds pera from every stored value in enumeration order; when config is null the
         /// list stays empty, so Load simply restores nothing.
         /// </summary>
         protected override void ZarediNastroiki()
         {
            pera = new List<string>();

            if (config != null)
            {
               foreach (var item in config.Stoinosti)
                  pera.Add(((KeyValueConfigurationElement)item).Value);
            }
         }
         /// <summary>
         /// Replaces the stored values with keys "0", "1", "2" and so on in list order, so
         /// reloading returns the same order that was saved.
         /// </summary>
         protected override void ZapazvaneNastroiki()
         {
            config.Stoinosti.Clear();
            for (int i = 0; i < pera.Count; i++)
               config.Stoinosti.Add(i.ToString(), pera[i]);
         }
         protected override void SetSectionName()
         {
            sectionName = "AvtSpisaci";
         }
      }
      #endregion

      /// <summary>
      /// Holds the saved code list, loaded by the constructor and written back from bOK_Click.
      /// </summary>
      NastroikiAS nastr;
      /// <summary>
      /// Report totals keyed by employee id, then by column key (for example "105" for an accrual,
      /// "-105" for a deduction, "105-1" to "105-4" for a type-99 code). SpravkaMesec fills it and
      /// ZapisSpravka reads it.
      /// </summary>
      Dictionary<int, Dictionary<string, decimal>> globalDictKadri;
      /// <summary>
      /// Unit list shared by reference with the selection dialog opened in bIzberiPod_Click.
      /// </summary>
      List<string> lstPodeleniq;

      /// <summary>
      /// Creates the shared state before Load runs, since Load reads nastr.pera straight away.
      /// </summary>
      public FrmAvtSpisaci()
      {
         InitializeComponent();

         nastr = new NastroikiAS();
         globalDictKadri = new Dictionary<int, Dictionary<string, decimal>>();
         lstPodeleniq = new List<string>();
      }

      /// <summary>
      /// Fills both combo boxes with every code except type 98, then puts the saved codes back into
      /// lbPera in their sections.
      /// </summary>
      private void AvtSpisaci_Load(object sender, EventArgs e)
      {
         PeroCollection pera = new PeroCollection(TipPeroCollection.vsichki);

         pera.IztriiPoTipPero(new TIP_PERO[] { TIP_PERO.t98_CORRECT_TYPE });
         
         pera.PopalniSpisakNach(cbNach.Items);
         pera.PopalniSpisakUdr(cbUdr.Items);

         // Both headers are added first so saved accruals can be inserted before the deduction
         // header; any header left without items is dropped further down.
         lbPera.Items.Add("Начисления:");
         lbPera.Items.Add("Удръжки:");

         int i;
         // A saved text that matches neither combo box is skipped without notice. Accruals go in
         // just above the deduction header in saved order, which is already sorted because it was
         // saved from the sorted list.
         foreach (string item in nastr.pera)
         {
            i = cbNach.FindStringExact(item);
            if (i >= 0)
               lbPera.Items.Insert(lbPera.FindStringExact("Удръжки:"), cbNach.Items[i]);
            else
               if ((i = cbUdr.FindStringExact(item)) >= 0)
                  lbPera.Items.Add(cbUdr.Items[i]);
         }

         // Drops headers with no items below them. With nothing saved, the list [accrual header,
         // deduction header] first loses index 0 because the deduction header sits at 1, then
         // loses the deduction header because it is now last, leaving the list empty.
         if (lbPera.FindStringExact("Удръжки:") == 1)
            lbPera.Items.RemoveAt(0);
         if (lbPera.FindStringExact("Удръжки:") == lbPera.Items.Count - 1)
            lbPera.Items.RemoveAt(lbPera.Items.Count - 1);

         // Both period boxes start at the working month, written as two-digit month, dash,
         // two-digit year.
         eOt.Text = eDo.Text = Global.rabMesec.ToString("MM-yy");
      }

      /// <summary>
      /// Inserts the chosen accrual into the accrual section at its code-order position and ignores
      /// it when an item with the same display text is already listed.
      /// </summary>
      private void cbNach_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (lbPera.FindStringExact(cbNach.SelectedItem.ToString()) >= 0)
            return;

         if (lbPera.FindStringExact("Начисления:") < 0)
            lbPera.Items.Insert(0, "Начисления:");

         // A count of 1 means the list holds only the accrual header, so the item is simply
         // appended after it.
         if (lbPera.Items.Count == 1)
         {
            lbPera.Items.Add(cbNach.SelectedItem);
            return;
         }

         // The accrual section ends at the deduction header, or at the end of the list when there
         // are no deductions; every item from index 1 up to that point is cast to Pero.
         int udrIndex = lbPera.FindStringExact("Удръжки:");
         int endIndex = udrIndex < 0 ? lbPera.Items.Count : udrIndex;
         
         // Inserts before the first item with a higher code. With codes 10 and 30 already listed,
         // picking 20 stops at 30 and lands between the two; a code higher than all of them falls
         // through to endIndex.
         for (int i = 1; i < endIndex; i++)         
            if (((Pero)lbPera.Items[i]).kodPero > ((Pero)cbNach.SelectedItem).kodPero) 
            {
               lbPera.Items.Insert(i, cbNach.SelectedItem);
               return;
            }

         lbPera.Items.Insert(endIndex, cbNach.SelectedItem);
      }

      /// <summary>
      /// Mirror of the accrual handler for the deduction section, which always runs from just after
      /// its header to the end of the list.
      /// </summary>
      private void cbUdr_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (lbPera.FindStringExact(cbUdr.SelectedItem.ToString()) >= 0)
            return;

         // A missing deduction header goes last, so it never splits the accrual section.
         if (lbPera.FindStringExact("Удръжки:") < 0)
            lbPera.Items.Add("Удръжки:");

         int startIndex = lbPera.FindStringExact("Удръжки:");

         for (int i = startIndex + 1; i < lbPera.Items.Count; i++)
            if (((Pero)lbPera.Items[i]).kodPero > ((Pero)cbUdr.SelectedItem).kodPero)
            {
               lbPera.Items.Insert(i, cbUdr.SelectedItem);
               return;
            }

         lbPera.Items.Add(cbUdr.SelectedItem);
      }

      /// <summary>
      /// Together with ckbPalenMesec_CheckedChanged, keeps the rule that ckbDogRZ can be checked
      /// only while ckbPalenMesec is checked.
      /// </summary>
      private void ckbDogRZ_CheckedChanged(object sender, EventArgs e)
      {
         if (ckbDogRZ.Checked == true)
            ckbPalenMesec.Checked = true;         
      }

      private void ckbPalenMesec_CheckedChanged(object sender, EventArgs e)
      {
         if (ckbPalenMesec.Checked == false)
            ckbDogRZ.Checked = false;
      }

      /// <summary>
      /// Checks the selection, the units and the period, saves the code list, then builds the
      /// report. bOK carries DialogResult.OK, so each early exit resets DialogResult to None to
      /// keep the dialog open.
      /// </summary>
      private void bOK_Click(object sender, EventArgs e)
      {
         if (lbPera.SelectedItems.Count == 0)
         {
            MessageBox.Show(this, "Няма избрани пера!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            return;
         }
         string str = eZveno.Text;
         List<string> zvena;
         // Units are separated by ';' and empty pieces are dropped; an empty box becomes a single
         // "" entry, so the later loops always see at least one unit.
         zvena = new List<string>(str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
         if (zvena.Count == 0)
            zvena.Add("");

         // Under the unit report mode, a combined report is refused when more than one unit is
         // given.
         if (Global.usrSettings.rejimSpravki == RejimSpravki.zveno && rbPodObsta.Checked == true && zvena.Count > 1)
         {
            MessageBox.Show(this, "Обща справка по звена не може да се изпълни при режим на справките Звено!", 
               this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            return;
         }

         //Проверяване дали има дублиращи се звена
         bool zvenaSaDublirashti = false;
         // Two units count as overlapping when one starts with the other, so "01" with "0105" and
         // also a repeated "01" are caught. This blocks only the combined report, where the
         // overlap would likely count the same employees twice.
         if (zvena.Count > 1)
            for (int i = 0; i < zvena.Count; i++)
            {
               for (int j = 0; j < zvena.Count; j++)
               {
                  if (i != j && zvena[j].StartsWith(zvena[i]))
                  {
                     zvenaSaDublirashti = true;
                     break;
                  }
               }
               if (zvenaSaDublirashti)
                  break;
            }
         if (zvenaSaDublirashti == true && rbPodObsta.Checked == true)
         {
            MessageBox.Show(this, "Некоректно избрани звена",this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            return;
         }

         // Every listed code is saved, not only the selected ones, so the whole list is kept for
         // the next session.
         nastr.pera.Clear();

         for (int i = 0; i < lbPera.Items.Count; i++)
            if (lbPera.Items[i].ToString() != "Начисления:" && lbPera.Items[i].ToString() != "Удръжки:")
               nastr.pera.Add(lbPera.Items[i].ToString());
         
         nastr.Zapazvane();

         DateTime otmes, domes;

         // Each month box accepts one- or two-digit months, two- or four-digit years, and either
         // '-' or '.' as separator, parsed with the current culture. The range must satisfy start
         // ≤ end ≤ Global.tekMesec.
         if (!DateTime.TryParseExact(eOt.Text, new string[] { "MM-yy", "MM-yyyy", "MM.yy", "MM.yyyy", "M-y", "M.y", "MM-y", "MM.y", "M-yy", "M.yy", "M-yyyy", "M.yyyy" },
               null, System.Globalization.DateTimeStyles.None, out otmes) ||
             !DateTime.TryParseExact(eDo.Text, new string[] { "MM-yy", "MM-yyyy", "MM.yy", "MM.yyyy", "M-y", "M.y", "MM-y", "MM.y", "M-yy", "M.yy", "M-yyyy", "M.yyyy" },
               null, System.Globalization.DateTimeStyles.None, out domes) ||                 
             otmes > domes || otmes > Global.tekMesec || domes > Global.tekMesec)
         {
            MessageBox.Show(this, "Невалиден период!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            eOt.Focus();
            return;
         }
         
         PeroCollection pera = new PeroCollection();
         // Index of the deduction header, or Count when there are no deductions, so it never
         // matches a selected index. Index 0 is always a header, so it is skipped as well.
         int index = lbPera.FindStringExact("Удръжки:");
         if (index < 0)
            index = lbPera.Items.Count;

         // SelectedIndices and SelectedItems are paired by position. Only real codes are kept, so
         // a selection made only of headers ends with an empty collection and the second warning.
         for (int i = 0; i < lbPera.SelectedItems.Count; i++)
            if (lbPera.SelectedIndices[i] != index && lbPera.SelectedIndices[i] != 0) 
               pera.Dobavi((Pero)lbPera.SelectedItems[i]);

         if (pera.Count == 0)
         {
            MessageBox.Show(this, "Няма избрани пера!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            return;
         }
         
         // Bit 1 carries the full-month option and bit 2 carries the agreed-salary option;
         // SpravkaMesec reads them back from param[1].
         int flags = 0;
         if (ckbPalenMesec.Checked)
            flags |= 1;
         if (ckbDogRZ.Checked)
            flags |= 2;

         // The title is the first chosen code's full name, followed by ",..." when more codes are
         // chosen, then the month range.
         string zaglavie = "";
         if (pera.Count > 1)
            zaglavie = pera[0].palnoIme + ",... / " + otmes.ToString("MM-yyг. - ") + domes.ToString("MM-yyг.");
         else
            zaglavie = pera[0].palnoIme + " / " + otmes.ToString("MM-yyг. - ") + domes.ToString("MM-yyг.");


         // Separate mode runs one complete report per unit with a freshly cleared globalDictKadri.
         // Combined mode runs a single report whose totals span all the units.
         if (rbPodOtdelni.Checked == true)
         {
            for (int i = 0; i < zvena.Count; i++)
            {
               globalDictKadri.Clear();
               var ednoZveno = new List<string>();
               ednoZveno.Add(zvena[i]);
               Spravka(pera, otmes, domes, flags, zaglavie, ednoZveno);
            }
         }
         else
         {
            globalDictKadri.Clear();
            Spravka(pera, otmes, domes, flags, zaglavie, zvena);
         }            
      }

      /// <summary>
      /// Collects sums month by month from otMes to doMes, then writes and opens the report. It
      /// returns early, leaving DialogResult at None, when the user interrupts or when no month
      /// produced any data.
      /// </summary>
      private void Spravka(PeroCollection pera, DateTime otMes, DateTime doMes, int flags, string zaglavie, List<string> zvena)
      {
         for (var month = otMes; month <= doMes; month = month.AddMonths(1))
         {
            // Employee ids from every unit for this month are gathered into one list.
            var kadri = new List<int>();
            for (var i = 0; i < zvena.Count; i++)
            {
               kadri.AddRange(Schetovodna.KadriSKod(zvena[i], month, pera, true));
            }

            if (kadri.Count == 0)
            {
               MessageBox.Show("Няма лица с избраните кодове в месец " + month.ToString("MMM, yyyy") + ".", 
                  "Автоматични списъци", MessageBoxButtons.OK, MessageBoxIcon.Information);
               continue;
            }

            // A month with ids but no matching employees raises the missing-unit warning and is
            // skipped, just like a month with no ids at all.
            KadriPoRedCollection kprc = new KadriPoRedCollection(kadri, month, 0);
            if (kprc.Count == 0)
            {
               MessageBox.Show("Звено '" + eZveno.Text + "' не съществува в м. " + month.ToString("MMM, yyyyг."), "Автоматични списъци", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               continue;
            }
         
            // The order of the array must match the casts in SpravkaMesec: units, flags, start
            // month, the current month, codes, then employees. The current month takes the doMes
            // slot.
            FrmInfoEkran frmInfo = new FrmInfoEkran(zaglavie, new SpravkaMetod(SpravkaMesec), 
               new object[] { zvena, flags, otMes, month, pera, kprc }, new string[] { "Месец:", "Служител:" });
            frmInfo.ShowDialog(this);
            // An interruption in any month stops the whole run and keeps the dialog open, while
            // totals from earlier months stay in globalDictKadri.
            if (frmInfo.prekasvane)
            {
               this.DialogResult = System.Windows.Forms.DialogResult.None;
               return;
            }
         }

         // No month contributed any employee, so nothing is written.
         if (globalDictKadri.Count == 0)
         {
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            return;
         }

         // Report rows come from the employees of each unit in the working month, not in the
         // queried months. ZapisSpravka prints only those rows whose id also appears in
         // globalDictKadri.
         KadriPoRedCollection kadriPoRed = new KadriPoRedCollection(zvena[0], Global.rabMesec, true, 0);

         for (int i = 1; i < zvena.Count; i++)
         {
            KadriPoRedCollection kadriZveno = new KadriPoRedCollection(zvena[i], Global.rabMesec, true, 0);
            for (int j = 0; j < kadriZveno.Count; j++)
            {
               kadriPoRed.Dobavi(kadriZveno[j]);
            }
         }

         if (kadriPoRed.Count == 0)
            return;

         // The file name depends only on the first chosen code, for example "ALST005.ref" for code
         // 5, because of the "000" format; ZapisSpravka builds the same name.
         if (!ZapisSpravka(pera, kadriPoRed, otMes, doMes, zvena))
            return;

         string fileName = "ALST" + pera[0].kodPero.ToString("000") + ".ref";      
         var frmDoc = new FrmDocument(fileName, Encoding.GetEncoding(1251));
         frmDoc.MdiParent = Owner;
         frmDoc.Text = fileName;
         frmDoc.Show();
      }

      /// <summary>
      /// The attribute's paramIx of 5 is the position of kprc in the array built by Spravka.
      /// </summary>
      [RazdelqneSpravka(paramIx = 5)]
      private void SpravkaMesec(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
      {
         // Unpacks the array built in Spravka. doMes here is the single month being processed, not
         // the end of the period.
         List<string> zvena = (List<string>)param[0];
         bool palenMesec = ((int)param[1] & 1) != 0;
         bool dogRZ = ((int)param[1] & 2) != 0;
         DateTime otMes = (DateTime)param[2];
         DateTime doMes = (DateTime)param[3];
         PeroCollection pera = (PeroCollection)param[4];
         KadriPoRedCollection kprc = (KadriPoRedCollection)param[5];

         // Sums are built locally and merged into the shared dictionary only once, at the end,
         // under a lock.
         Dictionary<int, Dictionary<string, decimal>> _dictKadri = new Dictionary<int, Dictionary<string, decimal>>();

         Schetovodna scht;
         int peroIx = 0;
         for (int i = 0; i < kprc.Count; i++)
         {
            if (worker.CancellationPending)
            {
               e.Cancel = true;
               return;
            }
            var list = new List<string>();
            list.Add(doMes.ToString("MMM, yyyyг."));
            list.Add(kprc[i].kadSlNo + ", " + kprc[i].ime);
            // Progress counts employees done, so the second of four reports 50.
            worker.ReportProgress((int)((float)(i + 1) / (float)kprc.Count * 100), list);
            Application.DoEvents();
            Dictionary<string, decimal> _dictKadr = new Dictionary<string, decimal>();
            // An employee listed twice in kprc keeps adding into one inner dictionary instead of
            // getting a second one.
            if (!_dictKadri.ContainsKey(kprc[i].kadID))
               _dictKadri.Add(kprc[i].kadID, _dictKadr);
            else
               _dictKadr = _dictKadri[kprc[i].kadID];
            peroIx = 0;

            SchetovodnaCollection scc;
            // The source of the data follows the report mode: by employee id in employee mode,
            // otherwise by employee number within the first unit only.
            if (Global.usrSettings.rejimSpravki == RejimSpravki.slujitel)
               scc = new SchetovodnaCollection(kprc[i].kadID, doMes, false);
            else //zveno
               scc = new SchetovodnaCollection(kprc[i].kadSlNo, doMes, zvena[0]);

            if (scc.Count == 0)
               continue;

            // With several records, the result of SazdaiObsta on the last one is used; with one,
            // that record is used directly.
            if (scc.Count > 1)
               scht = scc[scc.Count - 1].SazdaiObsta();
            else
               scht = scc[0];        
                  
            // The two options must be set before SmetniSumi, which computes the sums that are read
            // below.
            scht.palenMesec = palenMesec;
            scht.dogovorenaRZ = dogRZ;

            scht.SmetniSumi();
            peroIx = 0;
            for (; peroIx < pera.Count; peroIx++)
            {
               if (pera[peroIx].tipPero != TIP_PERO.t99_CORDOP_TYPE)
               {
                  Pero peroSchet = scht.pera[pera[peroIx].kodPero, pera[peroIx].nachislenie];
                  if (peroSchet == null)
                     peroSchet = scht.otsastviq[pera[peroIx].kodPero, pera[peroIx].nachislenie];

                  // The key is the code for an accrual and the code with a leading "-" for a
                  // deduction, for example "105" and "-105", so the two sides of one code stay
                  // apart.
                  string key = (pera[peroIx].nachislenie == false ? "-" : "") + pera[peroIx].kodPero.ToString();
                  decimal val = 0m;

                  // val ends up holding the return value, because the assignment runs after the
                  // call has written the out parameter.
                  val = scht.KorekciiPoKod(pera[peroIx].kodPero, pera[peroIx].nachislenie, doMes, SravnenieData.ravno, out val);

                  // The code's rounded amount, looked up first among the ordinary items and then
                  // among the absences (0 when neither has it), plus the correction value, is
                  // added to the key's total.
                  if (_dictKadr.ContainsKey(key))
                     _dictKadr[key] += (peroSchet != null ? peroSchet.zakraglenaSumaPero : 0) + val;
                  else
                     _dictKadr.Add(key, (peroSchet != null ? peroSchet.zakraglenaSumaPero : 0) + val);
               }
               else //Тип 99
               {
                  // Every type-99 correction on the record is added under the selected code's key.
                  // The suffix comes from two flags: -1 korNach and sumira, -2 sumira only, -3
                  // korNach only, -4 neither.
                  if (scht.korekcii.Count == 0)
                     continue;

                  for (int j = 0; j < scht.korekcii.Count; j++)
                  {
                     if (scht.korekcii[j].tipPero == TIP_PERO.t99_CORDOP_TYPE)
                     {
                        var pero = (Tip99)scht.korekcii[j];

                        if (pero.korNach)
                        {
                           if (pero.sumira == true)
                           {
                              string key = pera[peroIx].kodPero.ToString() + "-1";
                              if (_dictKadr.ContainsKey(key))
                                 _dictKadr[key] += pero.zakraglenaSumaPero;
                              else
                                 _dictKadr.Add(key, pero.zakraglenaSumaPero);
                           }
                           else
                           {
                              string key = pera[peroIx].kodPero.ToString() + "-3";
                              if (_dictKadr.ContainsKey(key))
                                 _dictKadr[key] += pero.zakraglenaSumaPero;
                              else
                                 _dictKadr.Add(key, pero.zakraglenaSumaPero);
                           }
                        }
                        else
                        {
                           if (pero.sumira == true)
                           {
                              string key = pera[peroIx].kodPero.ToString() + "-2";
                              if (_dictKadr.ContainsKey(key))
                                 _dictKadr[key] += pero.zakraglenaSumaPero;
                              else
                                 _dictKadr.Add(key, pero.zakraglenaSumaPero);
                           }
                           else
                           {
                              string key = pera[peroIx].kodPero.ToString() + "-4";
                              if (_dictKadr.ContainsKey(key))
                                 _dictKadr[key] += pero.zakraglenaSumaPero;
                              else
                                 _dictKadr.Add(key, pero.zakraglenaSumaPero);
                           }
                        }
                     }
                  }//for
               }//else
            }//for
         }//for main

         // Merges this month into the shared totals. A known employee's inner values are added key
         // by key, and a new employee takes the local inner dictionary as is.
         lock (globalDictKadri)
         {
            foreach (var _item in _dictKadri)
            {
               if (globalDictKadri.ContainsKey(_item.Key))
               {
                  foreach (var item2 in _item.Value)
                  {                     
                     if (globalDictKadri[_item.Key].ContainsKey(item2.Key))
                        globalDictKadri[_item.Key][item2.Key] += item2.Value;
                     else
                        globalDictKadri[_item.Key].Add(item2.Key, item2.Value);
                  }
               }
               else
                  globalDictKadri.Add(_item.Key, _item.Value);
            }
         }
      }

      /// <summary>
      /// Writes the report file, overwriting any earlier one in the working directory, and always
      /// returns true. Rows come from kprc, and values come from globalDictKadri.
      /// </summary>
      bool ZapisSpravka(PeroCollection pera, KadriPoRedCollection kprc, DateTime otMes, DateTime doMes,List<string> zveno)
      {
         string filestr = "ALST" + pera[0].kodPero.ToString("000") + ".ref";

         using (StreamWriter sw = new StreamWriter(filestr, false, Encoding.GetEncoding(1251)))
         {
            string s = "";
            // A type-99 code gets four caption lines, one for each of its four columns. Only the
            // last line is kept in s and counted toward the underline width.
            if (pera[0].tipPero != TIP_PERO.t99_CORDOP_TYPE)
               s = string.Format("Суми по код: {0,3}.{1}", pera[0].kodPero, pera[0].imePero);
            else
            {
               sw.WriteLine("Суми по код: {0,3}.{1} (нач.)", pera[0].kodPero, pera[0].imePero);
               sw.WriteLine("{0,16}.{1} (удр.)", pera[0].kodPero, pera[0].imePero);
               sw.WriteLine("{0,12}~{1,3}.{2} (нач.)", "", pera[0].kodPero, pera[0].imePero);
               s = string.Format("{0,12}~{1,3}.{2} (удр.)", "", pera[0].kodPero, pera[0].imePero);
            }

            // The '=' underline below matches the longest caption held in s.
            int maxImeLen = s.Length;
            sw.WriteLine(s);
            for (int i = 1; i < pera.Count; i++)
            {
               if (pera[i].tipPero != TIP_PERO.t99_CORDOP_TYPE)
                  s = string.Format("{0,16}.{1}", pera[i].kodPero, pera[i].imePero);
               else
               {
                  sw.WriteLine("{0,16}.{1} (нач.)", pera[i].kodPero, pera[i].imePero);
                  sw.WriteLine("{0,16}.{1} (удр.)", pera[i].kodPero, pera[i].imePero);
                  sw.WriteLine("{0,12}~{1,3}.{2} (нач.)", "", pera[i].kodPero, pera[i].imePero);
                  s = string.Format("{0,12}~{1,3}.{2} (удр.)", "", pera[i].kodPero, pera[i].imePero);
               }

               if (s.Length > maxImeLen)
                  maxImeLen = s.Length;

               sw.WriteLine(s);
            }

            for (int i = 0; i < maxImeLen; i++)
               sw.Write('=');
           

            sw.WriteLine("\r\nЗа {0}", otMes == doMes ? ("м. " + otMes.ToString("MMM, yyyyг.")) :
                                                       ("периода " + otMes.ToString("MMM,yyyyг. - ") + doMes.ToString("MMM-yyyyг.")));
            sw.WriteLine();

            for (int i = 0; i < zveno.Count; i++)
            {
               sw.WriteLine(Podelenie.ImePodelenie(zveno[i], doMes, true));
            }

            sw.WriteLine();

            // The fixed part of the header is 18 + 27 + 9 = 54 characters wide, the same width as
            // each row's prefix and the "ОБЩО:" label, so the value columns line up.
            string naslov = " No     Сл. No    " + ObstiFunkcii.CenterText("Име", 27) + "Сума код:";
            for (int i = 0; i < pera.Count; i++)
            {
               if (pera[i].tipPero != TIP_PERO.t99_CORDOP_TYPE)
                  naslov += " " + ObstiFunkcii.CenterText(pera[i].kodPero + (pera[i].nachislenie ? "(нач.)" : "(удр.)"), 12);
               else
                  naslov += " " + ObstiFunkcii.CenterText(pera[i].kodPero + "(нач.)", 12) + " " + ObstiFunkcii.CenterText(pera[i].kodPero + "(удр.)", 12) +
                            " " + ObstiFunkcii.CenterText("~" + pera[i].kodPero + "(нач.)", 12) + " " + ObstiFunkcii.CenterText("~" + pera[i].kodPero + "(удр.)", 12);
            }

            sw.WriteLine(naslov);
            for (int i = 0; i < naslov.Length; i++)
               sw.Write('_');

            // Slots 0 to Count-1 hold each code's column; for a type-99 code that is its "-1"
            // part. The three extra slots hold the "-2", "-3" and "-4" parts, shared by all
            // type-99 codes.
            decimal[] itogi = new decimal[pera.Count + 3];
            PrintSettings.CalcDefLinesPerPage();
            int lineNo = 0;
            int printNo = 0;

            // Employees without collected sums are skipped, and printNo numbers only the rows
            // actually written.
            for (int i = 0; i < kprc.Count; i++)
            {
               if (!globalDictKadri.ContainsKey(kprc[i].kadID))
                  continue;

               // The prefix is 4 + 1 + 12 + 1 + 36 = 54 characters, and each value adds 13: one
               // space plus a 12-wide field with two decimals.
               string line = string.Format("\r\n{0, 4} {1, 12} {2, -36}", printNo + 1, kprc[i].kadSlNo, ObstiFunkcii.PodravnqvaneText(kprc[i].ime, 35, HorizontalAlignment.Left));
               bool vsichkoNula = true;
               for (int j = 0; j < pera.Count; j++)
               {
                  string key = "";
                  decimal val = 0;

                  if (pera[j].tipPero != TIP_PERO.t99_CORDOP_TYPE)
                  {
                     key = (pera[j].nachislenie == false ? "-" : "") + pera[j].kodPero.ToString();

                     if (globalDictKadri[kprc[i].kadID].ContainsKey(key))
                     {
                        val = globalDictKadri[kprc[i].kadID][key];
                     }
                     else
                        val = 0m;
                     itogi[j] += val;

                     // A value counts as nonzero from 0.01 up, in either sign. A row whose values
                     // are all smaller than that is left out, although its values are still added
                     // to the totals.
                     if (Math.Abs(val) >= 0.01m)
                        vsichkoNula = false;

                     line += string.Format(" {0, 12:F2}", val);
                  }
                  else
                  {                    
                     // The four parts are read from keys "-1" to "-4" and printed in that order,
                     // matching the four headings built for a type-99 code.
                     key = pera[j].kodPero.ToString() + "-1";
                     if (globalDictKadri[kprc[i].kadID].ContainsKey(key))
                        val = globalDictKadri[kprc[i].kadID][key];
                     else
                        val = 0m;
                     itogi[j] += val;

                     if (Math.Abs(val) >= 0.01m)
                        vsichkoNula = false;

                     line += string.Format(" {0, 12:F2}", val);

                     key = pera[j].kodPero.ToString() + "-2";
                     if (globalDictKadri[kprc[i].kadID].ContainsKey(key))
                        val = globalDictKadri[kprc[i].kadID][key];
                     else
                        val = 0m;
                     itogi[pera.Count] += val;

                     if (Math.Abs(val) >= 0.01m)
                        vsichkoNula = false;

                     line += string.Format(" {0, 12:F2}", val);

                     key = pera[j].kodPero.ToString() + "-3";
                     if (globalDictKadri[kprc[i].kadID].ContainsKey(key))
                        val = globalDictKadri[kprc[i].kadID][key];
                     else
                        val = 0m;
                     itogi[pera.Count + 1] += val;

                     if (Math.Abs(val) >= 0.01m)
                        vsichkoNula = false;

                     line += string.Format(" {0, 12:F2}", val);

                     key = pera[j].kodPero.ToString() + "-4";
                     if (globalDictKadri[kprc[i].kadID].ContainsKey(key))
                        val = globalDictKadri[kprc[i].kadID][key];
                     else
                        val = 0m;
                     itogi[pera.Count + 2] += val;

                     if (Math.Abs(val) >= 0.01m)
                        vsichkoNula = false;

                     line += string.Format(" {0, 12:F2}", val);
                  }
               }

               // Only rows with at least one nonzero value are written.
               if (!vsichkoNula)
               {
                  sw.Write(line);
                  lineNo++;
                  printNo++;
               }
            }

            sw.WriteLine();
            for (int i = 0; i < naslov.Length; i++)
               sw.Write('_');

            //Изчисляване на общи суми
            sw.Write("\r\n{0, 54}", "ОБЩО:");
            // The grand total adds every column, the shared type-99 slots included, and is printed
            // only when more than one code is chosen.
            decimal vsichko = 0m;
            for (int i = 0; i < pera.Count; i++)
            {
               if (pera[i].tipPero == TIP_PERO.t99_CORDOP_TYPE)
               {
                  sw.Write(" {0, 12:F2}", itogi[i]);
                  sw.Write(" {0, 12:F2}", itogi[pera.Count]);
                  sw.Write(" {0, 12:F2}", itogi[pera.Count + 1]);
                  sw.Write(" {0, 12:F2}", itogi[pera.Count + 2]);
                  vsichko += itogi[i] + itogi[pera.Count] + itogi[pera.Count + 1] + itogi[pera.Count + 2];
               }
               else
               {
                  sw.Write(" {0, 12:F2}", itogi[i]);
                  vsichko += itogi[i];
               }
            }

            if (pera.Count > 1)
               sw.WriteLine("\r\n\r\n{0, 54} {1, 12:F2}", "ВСИЧКО:", vsichko);

            sw.Write(DanniRab.DlLicaText(naslov.Length));            
         }        

         return true;
      }

      /// <summary>
      /// Opens help topic 103 from the same help file the form's HelpProvider uses.
      /// </summary>
      private void bHelp_Click(object sender, EventArgs e)
      {
         System.Windows.Forms.Help.ShowHelp(this, hlpAvtSpisak.HelpNamespace, System.Windows.Forms.HelpNavigator.TopicId, "103");
      }

      /// <summary>
      /// Removes the double-clicked code, then drops any header left with nothing below it.
      /// Double-clicking a header, or with nothing selected, does nothing.
      /// </summary>
      private void lbPera_DoubleClick(object sender, EventArgs e)
      {
         if (lbPera.SelectedIndex == -1 || lbPera.SelectedItem.ToString() == "Удръжки:" || lbPera.SelectedItem.ToString() == "Начисления:")
            return;

         lbPera.Items.RemoveAt(lbPera.SelectedIndex);

         int begIndex = lbPera.FindStringExact("Начисления:"),
             endIndex = lbPera.FindStringExact("Удръжки:");

         // An accrual header directly followed by the deduction header, or standing alone, has no
         // items. Example: removing A from [accrual header, A, deduction header, B] leaves the
         // deduction header at index 1, so the accrual header is removed.
         if (begIndex >= 0)
         {
            if (endIndex == begIndex + 1 || lbPera.Items.Count == 1)
            {
               lbPera.Items.RemoveAt(begIndex);
               return;
            }
         }

         // A deduction header in the last place has no items. Example: removing B from [accrual
         // header, A, deduction header, B] leaves it last, so it goes too.
         if (endIndex >= 0)
            if (endIndex == lbPera.Items.Count - 1)
               lbPera.Items.RemoveAt(endIndex);
      }

      /// <summary>
      /// Passes the units already typed to the selection dialog through the shared list, then
      /// rewrites the box from that list.
      /// </summary>
      private void bIzberiPod_Click(object sender, EventArgs e)
      {
         lstPodeleniq.Clear();
         lstPodeleniq.AddRange(eZveno.Text.Split(new char[] { ';' },
            StringSplitOptions.RemoveEmptyEntries));

         FrmIzborString frmIzbor = new FrmIzborString(typeof(Podelenie), new object[] { lstPodeleniq, true });
         frmIzbor.ShowDialog(this);

         // The box is rebuilt from lstPodeleniq however the dialog was closed, with a ';' after
         // each unit. bOK_Click drops the resulting trailing empty piece when it splits the text.
         eZveno.Text = "";

         foreach (var item in lstPodeleniq)
         {
            eZveno.Text += item + ";";
         }
      }      
   }
}
