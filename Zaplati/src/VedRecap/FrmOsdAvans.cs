/*
 * Computes insurable income (OsD) for one unit for the working month, in either advance mode or
 * remainder mode, and writes a report file. The constructor fills the combo with advance-type
 * items. The user picks a unit, a mode, an optional corrections flag and an ordered list of
 * advances. bOK_Click checks the unit and runs OsdAvans through FrmInfoEkran with a parameter
 * array. OsdAvans totals the amounts per VO id into a DanniOsd and merges them into the shared
 * field. Zapis then writes OsDAvans.ref from the OsDAvans.tpl template, and bOK_Click opens that
 * file. danniOsd is reset before each run and read only after the run finishes.
 */
namespace Zaplati.VedRecap
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Zaplati.ZPClasses;
    using Zaplati.ZPGlobal;
    using Zaplati.Pechat;

    public class FrmOsdAvans : Form
    {
        #region helper class

        /// <summary>
        /// Result container: dicSO maps a VO id to two totals, index 0 for records with predi60 set
        /// and index 1 for the rest. dicGV maps a VO id to its gv total, sumaZO is the overall zo
        /// total and broiSlujiteli counts processed staff records.
        /// </summary>
        private class DanniOsd
        {
            public Dictionary<int, decimal[]> dicSO;
            public Dictionary<int, decimal> dicGV;
            public decimal sumaZO;
            public int broiSlujiteli;

            public DanniOsd()
            {
                dicGV = new Dictionary<int, decimal>();
                dicSO = new Dictionary<int, decimal[]>();
            }

            /// <summary>
            /// Returns a new instance whose dictionaries merge d1 and d2, adding values on shared
            /// keys. Because the dicSO copy holds the same decimal[] objects as d1, the in-place
            /// additions below also change d1's arrays, and keys found only in d2 take d2's array
            /// itself.
            /// </summary>
            public static FrmOsdAvans.DanniOsd operator +(FrmOsdAvans.DanniOsd d1, FrmOsdAvans.DanniOsd d2)
            {
                FrmOsdAvans.DanniOsd osd = new FrmOsdAvans.DanniOsd();
                osd.dicSO = new Dictionary<int, decimal[]>(d1.dicSO);
                foreach (KeyValuePair<int, decimal[]> keyValuePair in d2.dicSO)
                {
                    if (osd.dicSO.ContainsKey(keyValuePair.Key))
                    {
                        osd.dicSO[keyValuePair.Key][0] += keyValuePair.Value[0];
                        osd.dicSO[keyValuePair.Key][1] += keyValuePair.Value[1];
                    }
                    else
                    {
                        osd.dicSO.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }
                osd.dicGV = new Dictionary<int, decimal>(d1.dicGV);
                foreach (KeyValuePair<int, decimal> keyValuePair in d2.dicGV)
                {
                    if (osd.dicGV.ContainsKey(keyValuePair.Key))
                    {
                        osd.dicGV[keyValuePair.Key] += keyValuePair.Value;
                    }
                    else
                    {
                        osd.dicGV.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }
                osd.sumaZO = d1.sumaZO + d2.sumaZO;
                osd.broiSlujiteli = d1.broiSlujiteli + d2.broiSlujiteli;
                return osd;
            }
        }

        #endregion

        #region члено-данни

        /// <summary>
        /// Totals shared between OsdAvans, which fills them, and Zapis, which prints them;
        /// bOK_Click replaces the instance before each run.
        /// </summary>
        FrmOsdAvans.DanniOsd danniOsd;
        /// <summary>
        /// Ordered advances picked by the user; the order matters because OsdAvans treats the last
        /// one found on a record as the current advance.
        /// </summary>
        List<Pero> lstAvansi;
        private System.ComponentModel.IContainer components;

        #endregion

        #region конструктор

        /// <summary>
        /// конструктор, ползва генерирания InitializeComponent
        /// попълва cbAvansi.Items с всички аванси
        /// </summary>
        public FrmOsdAvans()
        {
            // Must run first, because the lines below fill cbAvansi.Items.
            this.InitializeComponent();
            //
            this.danniOsd = new FrmOsdAvans.DanniOsd();
            this.lstAvansi = new List<Pero>();
            //
            PeroCollection peroCollection = new PeroCollection();
            // Keeps only advance-type items, so the combo offers nothing else.
            peroCollection.DobaviPoTipPero(new TIP_PERO[] { TIP_PERO.t42_AVANS_TYPE });
            peroCollection.PopalniSpisak(cbAvansi.Items);
        }

        #endregion

        #region събития от контролите

        /// <summary>
        /// настройва позволените контроли спрямо rbAvans
        /// </summary>
        /// <param name="sender">rbAvans</param>
        /// <param name="e">null</param>
        private void rbAvans_CheckedChanged(object sender, EventArgs e)
        {
            // The advance list controls work only in advance mode, while ckbKor is used only by
            // the remainder branch of OsdAvans; rbFrz_CheckedChanged keeps the same state from the
            // other button.
            this.cbAvansi.Enabled = this.lbRedAvansi.Enabled = this.bIzchisti.Enabled = this.rbAvans.Checked;
            this.ckbKor.Enabled = !this.rbAvans.Checked;
        }

        /// <summary>
        /// настройва позволените контроли спрямо rbFrz
        /// </summary>
        /// <param name="sender">rbFrz</param>
        /// <param name="e">null</param>
        private void rbFrz_CheckedChanged(object sender, EventArgs e)
        {
            this.bIzchisti.Enabled = cbAvansi.Enabled = this.lbRedAvansi.Enabled = !rbFrz.Checked;
            this.ckbKor.Enabled = rbFrz.Checked;
        }

        /// <summary>
        /// събира и проверява данните от контролите и извиква метода за пресмятане
        /// ако не е ставало въпрос за прекъсване на процеса записва резултата и предлага печатната форма
        /// </summary>
        /// <param name="sender">bOK</param>
        /// <param name="e">null</param>
        private void bOK_Click(object sender, EventArgs e)
        {
            // Bit 1 marks advance mode and bit 2 marks corrections; OsdAvans decodes them from
            // param[1].
            int flags = 0;
            if (this.rbAvans.Checked)
            {
                flags |= 1;
            }
            if (ckbKor.Checked)
            {
                flags |= 2;
            }
            // Staff records for the typed unit in the working month; an empty result is taken to
            // mean the unit does not exist.
            KadriPoRedCollection kadriPoRedCollection = new KadriPoRedCollection(this.eZveno.Text, Global.rabMesec, false, 0);
            if (kadriPoRedCollection.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.eZveno.Focus();
                // bOK has DialogResult.OK, so setting None keeps the dialog open after a rejected
                // input.
                base.DialogResult = DialogResult.None;
                return;
            }
            // A fresh container stops totals from an earlier run on this form from adding into the
            // new report.
            this.danniOsd = new FrmOsdAvans.DanniOsd();
            //създаване и показване на информационен екран за хода на изпълнение
            FrmInfoEkran frmInfoEkran = new FrmInfoEkran("Осигурителен доход 'Аванс'", new SpravkaMetod(this.OsdAvans), new object[]
            {
                kadriPoRedCollection,
                flags,
                this.eZveno.Text,
                this.lstAvansi
            });
            frmInfoEkran.ShowDialog(this);
            // Short-circuit order means Zapis runs only when the run was not cancelled; both
            // failure paths keep the dialog open.
            if (frmInfoEkran.prekasvane || !this.Zapis())
            {
                base.DialogResult = DialogResult.None;
                return;
            }
            MessageBox.Show(this, "Обработени са " + this.danniOsd.broiSlujiteli + " служители.", "ОсД 'Аванс'", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Opens the file Zapis just wrote with the same code page 1251, as an MDI child of the
            // owner form.
            FrmDocument frmDocument = new FrmDocument("OsDAvans.ref", Encoding.GetEncoding(1251));
            frmDocument.MdiParent = this.Owner;
            frmDocument.Text = "OsDAvans.ref";
            frmDocument.Show();
        }

        #endregion

        #region бизнес логика

        /// <summary>
        /// променя danniOsd с получените от параметрите данни
        /// </summary>
        /// <param name="worker">thread worker</param>
        /// <param name="e">събитието на worker-а</param>
        /// <param name="param">пораметрите за обработка</param>
        [Zaplati.ZPClasses.RazdelqneSpravkaAttribute(paramIx = 0)]
        private void OsdAvans(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // Parameter indexes match the array built in bOK_Click: 0 staff list, 1 flags, 2 unit
            // text, 3 advance list.
            KadriPoRedCollection kadriPoRedCollection = (KadriPoRedCollection)param[0];
            //  &1 - rbAvans
            bool rejimAvans = ((int)param[1] & 1) != 0;
            //  &2 - ckbKor
            bool corr99 = ((int)param[1] & 2) != 0;
            List<Pero> avansi = (List<Pero>)param[3];

            FrmOsdAvans.DanniOsd danniOsd = new FrmOsdAvans.DanniOsd();
            // Its pera list is used only below, to detect correction items on each record.
            Sumator sumator = new Sumator(-513, true, Global.rabMesec);

            // Counts every staff record reached: the skipped zero-advance case and the aggregated
            // case both increment it.
            ulong broi = 0UL;
            decimal avansOsD = 0.0M;
            for (int i = 0; i < kadriPoRedCollection.Count; i++)
            {
                // Returning here leaves this.danniOsd untouched, because the merge happens only
                // after the loop.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                // Percent of records done, e.g. the first of 4 records reports 25.
                worker.ReportProgress((int)((float)(i + 1) / (float)kadriPoRedCollection.Count * 100f), kadriPoRedCollection[i]);
                KadarCollection kadarCollection = new KadarCollection(kadriPoRedCollection[i].kadID, Global.rabMesec);
                // Accounting records for this staff member in the working month, filtered by the
                // unit text from param[2].
                SchetovodnaCollection schetovodnaCollection = new SchetovodnaCollection(kadriPoRedCollection[i].kadSlNo, Global.rabMesec, (string)param[2]);
                kadarCollection.schet = schetovodnaCollection;
                // Expects at least one accounting record. With more than one, the object built by
                // SazdaiObsta() from the last record is used; otherwise the single record is used.
                Schetovodna schetovodna = (schetovodnaCollection.Count > 1) ? schetovodnaCollection[schetovodnaCollection.Count - 1].SazdaiObsta() : schetovodnaCollection[0];
                schetovodna.ownerKad = kadarCollection;
                schetovodna.SmetniSumi();
                // For the three listed VO ids, valid on doData, zo stays 0 in both modes.
                bool bezZo = kadarCollection[schetovodna.doData].VO.id == 21 || kadarCollection[schetovodna.doData].VO.id == 23 || kadarCollection[schetovodna.doData].VO.id == 27;
                // An empty list means OsD is computed over the total of all advance-type items on
                // the record.
                if (avansi.Count == 0)
                {
                    avansOsD = schetovodna.OsD(schetovodna.SumaPoTip(TIP_PERO.t42_AVANS_TYPE));
                }
                else
                {
                    decimal sumaAvansi = 0.0M;
                    decimal posledenAvans = 0.0M;
                    for (int j = 0; j < avansi.Count; j++)
                    {
                        // Advances absent from this record are skipped, so posledenAvans is the
                        // last listed advance actually present, or 0 if none is present.
                        if (schetovodna.pera[avansi[j].kodPero, false] != null)
                        {
                            posledenAvans = schetovodna.pera[avansi[j].kodPero, false].zakraglenaSumaPero;
                            sumaAvansi += posledenAvans;
                        }
                    }
                    // Keeps only the part of the insurable income that belongs to the last advance
                    // found on the record. Example: advances of 100 and 150 give sumaAvansi = 250.
                    // If OsD(250) = 300, then avansOsD = 300 - 250 + 150 = 200.
                    avansOsD = schetovodna.OsD(sumaAvansi) - sumaAvansi + posledenAvans;
                    // Clamped so the subtraction above never yields a negative advance part.
                    if (avansOsD < 0.0M)
                    {
                        avansOsD = 0.0M;
                    }
                }
                // In advance mode a record with no advance income (below 0.01) is counted but adds
                // nothing, not even a VO key.
                if (rejimAvans && avansOsD < 0.01M)
                {
                    broi += 1UL;
                }
                else
                {
                    // True when any item listed by the sumator exists on the record with type
                    // KorekciaOsD; only then is gv filled.
                    bool imaKorekciaOsD = false;
                    for (int k = 0; k < sumator.pera.Count; k++)
                    {
                        Pero pero = schetovodna.pera[sumator.pera[k].kodPero, false];
                        if (pero != null && pero.tipPero == TIP_PERO.KorekciaOsD)
                        {
                            imaKorekciaOsD = true;
                            break;
                        }
                    }
                    decimal zo = 0.0M;
                    decimal sumaOsD = 0.0M;
                    decimal gv = 0.0M;
                    // In advance mode all three amounts equal avansOsD. bezSO blocks both sumaOsD
                    // and gv, and bezZo blocks zo.
                    if (rejimAvans)
                    {
                        if (!kadarCollection[schetovodna.doData].bezSO)
                        {
                            sumaOsD = avansOsD;
                        }
                        if (!kadarCollection[schetovodna.doData].bezSO)
                        {
                            if (imaKorekciaOsD)
                            {
                                gv = avansOsD;
                            }
                        }
                        if (!bezZo)
                        {
                            zo = avansOsD;
                        }
                    }
                    else
                    {
                        if (!kadarCollection[schetovodna.doData].bezSO)
                        {
                            // Remainder mode takes the full amount for the month and subtracts the
                            // advance part avansOsD. corr99 affects only this branch, which is why ckbKor
                            // is enabled only for rbFrz.
                            sumaOsD = schetovodna.SumaOsD(VidOsD.Vsichko, corr99) - avansOsD;
                        }
                        if (!kadarCollection[schetovodna.doData].bezSO)
                        {
                            if (imaKorekciaOsD)
                            {
                                // Capped base minus the advance part, e.g. maxOsd 3000, fFrzSuma
                                // 3500 and avansOsD 200 give gv = 2800.
                                gv = Math.Min(schetovodna.maxOsd, schetovodna.fFrzSuma) - avansOsD;
                            }
                        }
                        if (!bezZo)
                        {
                            // zo uses the VidOsD.F amount rather than the full amount, with the
                            // same advance part subtracted.
                            zo = schetovodna.SumaOsD(VidOsD.F, corr99) - avansOsD;
                        }
                    }
                    // Amounts are added even when they are 0, so a VO id can appear in the report
                    // with zero totals.
                    danniOsd.sumaZO += zo;
                    decimal[] noviSumiSO = new decimal[2];
                    decimal[] sumiSO;
                    // predi60 chooses the column: true adds to index 0, false to index 1.
                    if (danniOsd.dicSO.ContainsKey(kadarCollection[schetovodna.doData].VO.id))
                    {
                        sumiSO = danniOsd.dicSO[kadarCollection[schetovodna.doData].VO.id];
                        if (kadarCollection.predi60)
                        {
                            sumiSO[0] += sumaOsD;
                        }
                        else
                        {
                            sumiSO[1] += sumaOsD;
                        }
                        danniOsd.dicSO[kadarCollection[schetovodna.doData].VO.id] = sumiSO;
                    }
                    else
                    {
                        if (kadarCollection.predi60)
                        {
                            noviSumiSO[0] = sumaOsD;
                            noviSumiSO[1] = 0.0M;
                        }
                        else
                        {
                            noviSumiSO[0] = 0.0M;
                            noviSumiSO[1] = sumaOsD;
                        }
                        danniOsd.dicSO.Add(kadarCollection[schetovodna.doData].VO.id, noviSumiSO);
                    }
                    // gv is recorded per VO id on the same terms, including zero values.
                    if (danniOsd.dicGV.ContainsKey(kadarCollection[schetovodna.doData].VO.id))
                    {
                        danniOsd.dicGV[kadarCollection[schetovodna.doData].VO.id] += gv;
                    }
                    else
                    {
                        danniOsd.dicGV.Add(kadarCollection[schetovodna.doData].VO.id, gv);
                    }
                    broi += 1UL;
                }
            }
            // Merged so OsdAvans only adds to the shared totals, under a lock on the instance the
            // field held at entry.
            danniOsd.broiSlujiteli = (int)broi;
            FrmOsdAvans.DanniOsd obj;
            Monitor.Enter(obj = this.danniOsd);
            try
            {
                this.danniOsd += danniOsd;
            }
            finally
            {
                Monitor.Exit(obj);
            }
        }

        /// <summary>
        /// Записва получените данни във файла 'OsDAvans.ref' по шаблона 'tpl'
        /// </summary>
        /// <returns>true - успешно завършил процес</returns>
        private bool Zapis()
        {
            // KraiNaFile being true right after opening is treated as a missing template.
            TplFile tplFile = new TplFile("OsDAvans.tpl");
            if (tplFile.KraiNaFile)
            {
                MessageBox.Show("Файлът 'OsDAvans.tpl' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                tplFile.Close();
                return false;
            }
            // Overwrites any earlier report in code page 1251, the same encoding FrmDocument later
            // reads it with.
            using (StreamWriter streamWriter = new StreamWriter("OsDAvans.ref", false, Encoding.GetEncoding(1251)))
            {
                string text = "";
                // The title depends on the mode, and its length sets both the '=' underline and
                // the argument passed to DlLicaText.
                if (this.rbAvans.Checked)
                {
                    text = string.Format("ОсД 'Аванс' за месец {0}", Global.rabMesec.ToString("MMM, yyyyг."));
                }
                else
                {
                    text = string.Format("Остатък ОсД 'ФРЗ' за месец {0}", Global.rabMesec.ToString("MMM, yyyyг."));
                }
                streamWriter.WriteLine(text);
                for (int i = 0; i < text.Length; i++)
                {
                    streamWriter.Write("=");
                }
                // Only remainder mode uses ckbKor, so only that report states whether corrections
                // were included.
                if (!this.rbAvans.Checked)
                {
                    streamWriter.WriteLine((this.ckbKor.Checked ? "\r\n(С" : "\r\n(Без") + " корекции тип99)");
                }
                streamWriter.WriteLine("\r\n\r\n" + Podelenie.ImePodelenie(this.eZveno.Text, Global.rabMesec, true) + "\r\n");
                // Each SledvastFormat call takes the next format from the template. Calls must
                // stay in this order: SO rows, SO totals, ZO total, GV rows, GV total, closing
                // text.
                string format = tplFile.SledvastFormat(streamWriter);
                decimal obsto = 0.0M;
                decimal obstoOstanali = 0.0M;
                // One row per VO id with its name and both columns, while the column totals build
                // up for the next line.
                foreach (KeyValuePair<int, decimal[]> keyValuePair in this.danniOsd.dicSO)
                {
                    obsto += keyValuePair.Value[0];
                    obstoOstanali += keyValuePair.Value[1];
                    streamWriter.WriteLine(format, new object[]
                    {
                        keyValuePair.Key,
                        new Vid_osiguren(keyValuePair.Key).ime,
                        keyValuePair.Value[0],
                        keyValuePair.Value[1]
                    });
                }
                format = tplFile.SledvastFormat(streamWriter);
                streamWriter.WriteLine(format, obsto, obstoOstanali);
                streamWriter.WriteLine(tplFile.SledvastFormat(streamWriter), this.danniOsd.sumaZO);
                format = tplFile.SledvastFormat(streamWriter);
                // obsto is reused here as the gv total.
                obsto = 0.0M;
                foreach (KeyValuePair<int, decimal> keyValuePair in this.danniOsd.dicGV)
                {
                    obsto += keyValuePair.Value;
                    streamWriter.WriteLine(format, keyValuePair.Key, new Vid_osiguren(keyValuePair.Key).ime, keyValuePair.Value);
                }
                format = tplFile.SledvastFormat(streamWriter);
                streamWriter.WriteLine(format, obsto);
                // The closing template section is written as is, with no format arguments.
                streamWriter.Write(tplFile.SledvastFormat());
                streamWriter.Write(DanniRab.DlLicaText(text.Length));
                tplFile.Close();
            }
            return true;
        }

        /// <summary>
        /// пуска помощта
        /// </summary>
        /// <param name="sender">bHelp</param>
        /// <param name="e">null</param>
        private void bHelp_Click(object sender, EventArgs e)
        {
            // Topic "102" matches the help keyword set on the form itself.
            Help.ShowHelp(this, this.hlpOsDAvans.HelpNamespace, HelpNavigator.TopicId, "102");
        }
        #endregion

        #region допълнителни функционалности

        /// <summary>
        /// Clears the display list and the backing list together, so numbering and order stay in
        /// step.
        /// </summary>
        private void bIzchisti_Click(object sender, EventArgs e)
        {
            this.lbRedAvansi.Items.Clear();
            this.lstAvansi.Clear();
        }

        /// <summary>
        /// SelectedIndex -1 means no selection, for example after the items change.
        /// </summary>
        private void cbAvansi_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbAvansi.SelectedIndex == -1)
            {
                return;
            }
            Pero item = (this.cbAvansi.SelectedItem as Pero);
            // Duplicates are rejected by List.Contains, so each advance takes one place in the
            // order.
            if (this.lstAvansi.Contains(item))
            {
                MessageBox.Show(this, "Този аванс вече присъства в списъка!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The shown number is the item's 1-based position in lstAvansi, which is the order
            // OsdAvans uses.
            this.lbRedAvansi.Items.Add((this.lbRedAvansi.Items.Count + 1).ToString() + " - " + item.ToString());
            this.lstAvansi.Add(item);
        }
        #endregion

        #region generirana ot konstruktora InitializeComponent

        /// <summary>
        /// Освобождаване на всички използвани ресурси.
        /// </summary>
        /// <param name="disposing">истина, ако управляваните ресурси трябва да се освободят; фалш в противен случай.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing managed resources and only if it was
            // created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void InitializeComponent()
        {
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.rbAvans = new System.Windows.Forms.RadioButton();
            this.rbFrz = new System.Windows.Forms.RadioButton();
            this.ckbKor = new System.Windows.Forms.CheckBox();
            this.hlpOsDAvans = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            this.cbAvansi = new System.Windows.Forms.ComboBox();
            this.lbRedAvansi = new System.Windows.Forms.ListBox();
            this.bIzchisti = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(41, 13);
            label1.TabIndex = 2;
            label1.Text = "Звено:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(141, 9);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(113, 13);
            label2.TabIndex = 4;
            label2.Text = "Осигурителен доход:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 103);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(157, 13);
            label3.TabIndex = 60;
            label3.Text = "Ред на плащане на авансите:";
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(12, 199);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(268, 31);
            label4.TabIndex = 62;
            label4.Text = "*ОсД се смята за последния аванс в списъка или за всички ако списъкът е празен";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(124, 233);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 4;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(205, 233);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 5;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(12, 25);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(100, 20);
            this.eZveno.TabIndex = 0;
            // 
            // rbAvans
            // 
            this.rbAvans.AutoSize = true;
            this.rbAvans.Checked = true;
            this.rbAvans.Location = new System.Drawing.Point(153, 26);
            this.rbAvans.Name = "rbAvans";
            this.rbAvans.Size = new System.Drawing.Size(89, 17);
            this.rbAvans.TabIndex = 1;
            this.rbAvans.TabStop = true;
            this.rbAvans.Text = "ОсД \' Аванс\'";
            this.rbAvans.UseVisualStyleBackColor = true;
            this.rbAvans.CheckedChanged += new System.EventHandler(this.rbAvans_CheckedChanged);
            // 
            // rbFrz
            // 
            this.rbFrz.AutoSize = true;
            this.rbFrz.Location = new System.Drawing.Point(153, 49);
            this.rbFrz.Name = "rbFrz";
            this.rbFrz.Size = new System.Drawing.Size(100, 17);
            this.rbFrz.TabIndex = 2;
            this.rbFrz.Text = "Остатък \'ФРЗ\'";
            this.rbFrz.UseVisualStyleBackColor = true;
            this.rbFrz.CheckedChanged += new System.EventHandler(this.rbFrz_CheckedChanged);
            // 
            // ckbKor
            // 
            this.ckbKor.AutoSize = true;
            this.ckbKor.Enabled = false;
            this.ckbKor.Location = new System.Drawing.Point(12, 51);
            this.ckbKor.Name = "ckbKor";
            this.ckbKor.Size = new System.Drawing.Size(75, 17);
            this.ckbKor.TabIndex = 3;
            this.ckbKor.Text = "Корекции";
            this.ckbKor.UseVisualStyleBackColor = true;
            // 
            // hlpOsDAvans
            // 
            this.hlpOsDAvans.HelpNamespace = "Zaplati.chm";
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpOsDAvans.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 233);
            this.bHelp.Name = "bHelp";
            this.hlpOsDAvans.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 58;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // cbAvansi
            // 
            this.cbAvansi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAvansi.FormattingEnabled = true;
            this.cbAvansi.Location = new System.Drawing.Point(12, 74);
            this.cbAvansi.Name = "cbAvansi";
            this.cbAvansi.Size = new System.Drawing.Size(268, 21);
            this.cbAvansi.TabIndex = 59;
            this.cbAvansi.SelectedIndexChanged += new System.EventHandler(this.cbAvansi_SelectedIndexChanged);
            // 
            // lbRedAvansi
            // 
            this.lbRedAvansi.FormattingEnabled = true;
            this.lbRedAvansi.IntegralHeight = false;
            this.lbRedAvansi.Location = new System.Drawing.Point(12, 127);
            this.lbRedAvansi.Name = "lbRedAvansi";
            this.lbRedAvansi.Size = new System.Drawing.Size(268, 69);
            this.lbRedAvansi.TabIndex = 61;
            // 
            // bIzchisti
            // 
            this.bIzchisti.Location = new System.Drawing.Point(175, 98);
            this.bIzchisti.Name = "bIzchisti";
            this.bIzchisti.Size = new System.Drawing.Size(105, 23);
            this.bIzchisti.TabIndex = 63;
            this.bIzchisti.Text = "Изчисти списък";
            this.bIzchisti.UseVisualStyleBackColor = true;
            this.bIzchisti.Click += new System.EventHandler(this.bIzchisti_Click);
            // 
            // FrmOsdAvans
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(292, 268);
            this.Controls.Add(this.bIzchisti);
            this.Controls.Add(label4);
            this.Controls.Add(this.lbRedAvansi);
            this.Controls.Add(label3);
            this.Controls.Add(this.cbAvansi);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.ckbKor);
            this.Controls.Add(this.rbFrz);
            this.Controls.Add(this.rbAvans);
            this.Controls.Add(label2);
            this.Controls.Add(this.eZveno);
            this.Controls.Add(label1);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpOsDAvans.SetHelpKeyword(this, "102");
            this.hlpOsDAvans.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmOsdAvans";
            this.hlpOsDAvans.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ОсД \'Аванс\'";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Button bOK;
        private Button bZatvori;
        private TextBox eZveno;
        private RadioButton rbAvans;
        private RadioButton rbFrz;
        /// <summary>
        /// Starts disabled because rbAvans starts checked and ckbKor applies only to remainder
        /// mode.
        /// </summary>
        private CheckBox ckbKor;
        private HelpProvider hlpOsDAvans;
        private Button bHelp;
        /// <summary>
        /// DropDownList style limits the choice to the advance items loaded in the constructor.
        /// </summary>
        private System.Windows.Forms.ComboBox cbAvansi;
        private System.Windows.Forms.ListBox lbRedAvansi;
        private System.Windows.Forms.Button bIzchisti;

        #endregion



        #endregion
    }
}
