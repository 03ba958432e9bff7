/*
 * Builds the "old sums" report. The user picks fields, a month range and a unit. On OK, each input
 * is checked, and then SprSS runs through FrmInfoEkran with a BackgroundWorker. SprSS writes the
 * plain-text report to OsRef.ref in code page 1251, and the form then opens that file in an MDI
 * child window. The report is either one block per person with a row per month, or a single table
 * of per-person totals. SprSS runs off the UI thread, so it reads the list selection through Index
 * and IndicesCnt, which marshal those reads back to the list's thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
    public partial class SpravkaSS : Form
    {
        public SpravkaSS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the default range to six months. If the current month is the working month, the
        /// range ends the month before it (working month M gives M-6 to M-1). Otherwise it ends at
        /// the working month itself (M-5 to M). The "MM-yyг." text is read back in bOK_Click by
        /// putting "01-" in front of it.
        /// </summary>
        private void SpravkaSS_Load(object sender, EventArgs e)
        {
            if (Global.tekMesec == Global.rabMesec)
            {
                eOt.Text = Global.rabMesec.AddMonths(-6).ToString("MM-yyг.");
                eDo.Text = Global.rabMesec.AddMonths(-1).ToString("MM-yyг.");
            }
            else
            {
                eOt.Text = Global.rabMesec.AddMonths(-5).ToString("MM-yyг.");
                eDo.Text = Global.rabMesec.ToString("MM-yyг.");
            }

            // Each list item is the text before "::" in a poleta entry, so list index i and
            // poleta[i] refer to the same field. Antetka and SprSS rely on this when they cast a
            // selected index to StariSumiPole.
            string[] poleta = new StariSumiRed().poleta;
            foreach (string red in poleta)
                lbPoleta.Items.Add(red.Remove(red.IndexOf("::")));
        }

        /// <summary>
        /// Acts as a toggle: it selects every item when nothing is selected and clears the
        /// selection otherwise.
        /// </summary>
        private void bVsichki_Click(object sender, EventArgs e)
        {
            if (lbPoleta.SelectedItems.Count == 0)
                for (int i = 0; i < lbPoleta.Items.Count; i++)
                    lbPoleta.SetSelected(i, true);
            else
                lbPoleta.SelectedItems.Clear();
        }

        /// <summary>
        /// Recounts the selection by testing every item against SelectedItems, then shows the count
        /// in the label under the list.
        /// </summary>
        private void lbPoleta_SelectedIndexChanged(object sender, EventArgs e)
        {
            int cnt = 0;
            for (int i = 0; i < lbPoleta.Items.Count; i++)
                if (lbPoleta.SelectedItems.Contains(lbPoleta.Items[i]))
                    cnt++;
            lIzbrani.Text = "Избрани полета: " + cnt;
        }

        /// <summary>
        /// Every failed check sets DialogResult to None, so the OK button's DialogResult.OK does
        /// not close the form. Checks run in order: at least one field, a valid start, a valid end,
        /// a valid period, then an existing unit.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            if (lbPoleta.SelectedItems.Count < 1)
            {
                lbPoleta.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            DateTime datOt;
            // Putting "01-" first turns the month text into the first day of that month, parsed
            // with the current culture's rules.
            if (!DateTime.TryParse("01-" + eOt.Text, out datOt))
            {
                MessageBox.Show(this, "Невалидна дата!", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eOt.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            DateTime datDo;
            if (!DateTime.TryParse("01-" + eDo.Text, out datDo))
            {
                MessageBox.Show(this, "Невалидна дата!", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eDo.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            // The period must not run backwards, and both ends must fall before the current month.
            // For example, an end month equal to the current month is rejected.
            if (datOt > datDo || datOt >= Global.tekMesec || datDo >= Global.tekMesec)
            {
                MessageBox.Show(this, "Невалиден период!", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eOt.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            // The unit is checked by loading its people for the working month; an empty result is
            // taken to mean the unit does not exist.
            KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
            if (kadri.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", Text,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eZveno.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            // The extra arguments are passed in the order SprSS reads them from param: people,
            // totals-only flag, start, end, unit code.
            SpravkaMetod prenos = new SpravkaMetod(SprSS);
            FrmInfoEkran frmInfo = new FrmInfoEkran(Text, prenos,
                kadri, ckbObsto.Checked, datOt, datDo, eZveno.Text);
            frmInfo.ShowDialog(this);
            // If the run was interrupted, the form stays open, but the code below still opens the
            // report file.
            if (frmInfo.prekasvane) DialogResult = DialogResult.None;

            // Reads the file SprSS just wrote, using the same 1251 encoding. The window is
            // attached to this form's Owner as its MDI parent.
            FrmDocument newMDIChild = new FrmDocument("OsRef.ref", System.Text.Encoding.GetEncoding(1251));
            newMDIChild.MdiParent = this.Owner;
            newMDIChild.Text = "OsRef.ref";
            newMDIChild.Show();
        }

        /// <summary>
        /// Writes the report header: the title, an '=' underline as long as the title, the period
        /// line (a single month when start equals end), and the unit's name. In totals mode the
        /// column header is written once here. razmer is the length of the header's first line,
        /// which sizes every '_' rule.
        /// </summary>
        private void SprSS(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            bool bObsto = (bool)param[1];
            DateTime datOt = (DateTime)param[2];
            DateTime datDo = (DateTime)param[3];

            System.IO.StreamWriter file = new System.IO.StreamWriter("OsRef.ref", false,
                System.Text.Encoding.GetEncoding(1251));

            string zaglavie = "Справка 'Стари суми'";
            file.WriteLine(zaglavie);
            for (int i = 0; i < zaglavie.Length; i++) file.Write('=');
            if (datOt == datDo)
                file.WriteLine("\r\nЗа м. " + datOt.ToString("MMM, yyyyг."));
            else
                file.WriteLine("\r\nЗа периода " + datOt.ToString("MMM, yyyyг.") + " - " +
                    datDo.ToString("MMM, yyyyг."));
            file.WriteLine("\r\n" + Podelenie.ImePodelenie((string)param[4], Global.rabMesec, true));
            zaglavie = Antetka(bObsto);
            int razmer = 0;
            if (bObsto)
            {
                razmer = (zaglavie.IndexOf("\r\n") >= 0 ? zaglavie.Remove(zaglavie.IndexOf("\r\n")).Length : zaglavie.Length);
                for (int i = 0; i < razmer; i++) file.Write('_');
                file.WriteLine("\r\n");
                file.WriteLine(zaglavie);
                for (int i = 0; i < razmer; i++) file.Write('_');
                file.WriteLine();
            }

            KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
            int kad = 0;
            PrintSettings.CalcDefLinesPerPage();
            StariSumiCollection ssc;
            decimal[] pos;
            // Grand totals per selected field, summed across all people; used only in totals mode.
            decimal[] obsto = new decimal[IndicesCnt()];
            decimal col;
            for (int i = 0; i < kadri.Count; i++)
            {
                // On cancel the file is closed before returning, so the partial report is still
                // flushed to disk.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    file.Close();
                    return;
                }
                // Percent done counts the current person as finished, e.g. person 1 of 4 reports
                // 25.
                worker.ReportProgress((int)((float)(i + 1) / kadri.Count * 100f), kadri[i]);
                Application.DoEvents();

                ssc = new StariSumiCollection(kadri[i].kadID);
                pos = new decimal[IndicesCnt()];
                col = 0;

                if (!bObsto)
                {
                    // In per-person mode each person gets a numbered name line and their own copy
                    // of the column header.
                    zaglavie = Antetka(bObsto);
                    razmer = (zaglavie.IndexOf("\r\n") >= 0 ?
                        zaglavie.Remove(zaglavie.IndexOf("\r\n")).Length : zaglavie.Length);
                    file.WriteLine("\r\n{0,4}. {1}, сл.No: {2}", i + 1, kadri[i].ime, kadri[i].kadSlNo);
                    for (int j = 0; j < razmer; j++) file.Write('_');
                    file.WriteLine();
                    file.WriteLine(zaglavie);
                    for (int j = 0; j < razmer; j++) file.Write('_');
                    file.WriteLine();
                }

                // Walks the range one month at a time, including both ends; both dates are the
                // first of a month, so AddMonths lands exactly on datDo.
                for (DateTime dat = datOt; dat <= datDo; dat = dat.AddMonths(1))
                {
                    if (!bObsto) file.Write(dat.ToString(" MM yyyy"));
                    for (int j = 0; j < IndicesCnt(); j++)
                    {
                        // Months 1-12 are read from row indexes 0-11 of the year. In January,
                        // fields marked by Sumira13Red also add row index 12 of the previous year,
                        // but only when that year's data exists.
                        col = ssc[dat.Year][dat.Month - 1][(StariSumiPole)Index(j)];
                        if (dat.Month == 1 && StariSumiRed.Sumira13Red((StariSumiPole)Index(j)) && ssc[dat.Year - 1] != null)
                            col += ssc[dat.Year - 1][12][(StariSumiPole)Index(j)];
                        if (!bObsto) file.Write("{0,14:F2}", col);
                        pos[j] += col;
                    }
                    if (!bObsto) file.WriteLine();
                }

                if (bObsto)
                {
                    // The totals row starts with widths 4 + 1 + 12 + 1 + 33 = 51, names being cut
                    // to 33 characters. This matches the 51-wide "ОБЩО :" label of the grand
                    // total. Each value column is 14 wide, like the header cells.
                    file.Write("{0,4} {1,-12} {2,-33}", i + 1, kadri[i].kadSlNo,
                        (kadri[i].ime.Length > 33 ? kadri[i].ime.Remove(33) : kadri[i].ime));
                    for (int j = 0; j < IndicesCnt(); j++)
                    {
                        file.Write("{0,14:F2}", pos[j]);
                        obsto[j] += pos[j];
                    }
                    file.WriteLine();
                    kad++;
                }
                else
                {
                    for (int j = 0; j < razmer; j++) file.Write('_');
                    file.WriteLine();
                    file.Write("{0,8}", "ОБЩО :");
                    for (int j = 0; j < IndicesCnt(); j++) file.Write("{0,14:F2}", pos[j]);
                    file.WriteLine();
                }
            }

            if (bObsto)
            {
                for (int j = 0; j < razmer; j++) file.Write('_');
                file.WriteLine();
                file.Write("{0,51}", "ОБЩО :");
                for (int j = 0; j < IndicesCnt(); j++) file.Write("{0,14:F2}", obsto[j]);
            }

            file.Close();
        }

        /// <summary>
        /// Index(ix) returns the list index of the ix-th selected item. When called from the worker
        /// thread it re-runs itself on the list's thread through Invoke.
        /// </summary>
        delegate int IndexCallback(int ix);
        int Index(int ix)
        {
            if (lbPoleta.InvokeRequired)
            {
                IndexCallback d = new IndexCallback(Index);
                return (int)Invoke(d, ix);
            }
            else return lbPoleta.SelectedIndices[ix];
        }
        /// <summary>
        /// Gives the number of selected fields, marshalled to the list's thread in the same way as
        /// Index.
        /// </summary>
        delegate int IndicesCntCallback();
        int IndicesCnt()
        {
            if (lbPoleta.InvokeRequired)
            {
                IndicesCntCallback d = new IndicesCntCallback(IndicesCnt);
                return (int)Invoke(d);
            }
            else return lbPoleta.SelectedIndices.Count;
        }

        /// <summary>
        /// Returns a three-line header. The first line starts with the mode's prefix; lines two and
        /// three start with blanks of the same length. Each selected field adds a 14-character cell
        /// to every line, holding at most 13 characters, centred with (14 - length) / 2 spaces on
        /// the left. For example, 8 characters get 3 spaces on each side.
        /// </summary>
        string Antetka(bool bObsto)
        {
            string ret;
            if (bObsto)
                ret = " No     Сл.No                    Име               ";
            else
                ret = "Мес.  Год. ";
            string red1 = string.Format("{0," + ret.Length + "}", "");
            string red2 = string.Format("{0," + ret.Length + "}", "");
            string[] poleta = new StariSumiRed().poleta;
            
            int ix, sp;
            string chast, left;
            for(int i = 0; i < IndicesCnt(); i++)
            {
                ix = Index(i);
                poleta[ix] = poleta[ix].Remove(poleta[ix].IndexOf("::"));
                // A name of 14 or more characters is split at the last space within its first 13
                // characters. Names that are shorter, or have no such space, go on the first line
                // cut to 13 characters, and the other two lines get blank cells.
                if (poleta[ix].Length >= 14 &&
                    (sp = poleta[ix].Substring(0, 13).LastIndexOf(' ')) >= 0)
                {
                    chast = poleta[ix].Remove(sp);
                    left = string.Format("{0," + (14 - chast.Length) / 2 + "}", "");
                    ret += left + chast + string.Format("{0," + (14 - chast.Length - left.Length) + "}", "");
                    // Looks for a second break in the next 13 characters from the first space. If
                    // one is found, the second line gets the text up to it and the third line gets
                    // the rest, cut to 13.
                    int j = poleta[ix].Substring(sp,
                        13 + sp > poleta[ix].Length ? poleta[ix].Length - sp : 13).LastIndexOf(' ');
                    if (j > 0)
                    {
                        chast = poleta[ix].Substring(sp).Remove(j);
                        left = string.Format("{0," + (14 - chast.Length) / 2 + "}", "");
                        red1 += left + chast + string.Format("{0," + (14 - chast.Length - left.Length) + "}", "");
                    }
                    else
                    {
                        // With no second break, the remainder is cut to 13 characters on the
                        // second line, and the third line gets a blank cell.
                        chast = (poleta[ix].Substring(sp).Length > 13 ?
                            poleta[ix].Substring(sp).Remove(13) : poleta[ix].Substring(sp));
                        left = string.Format("{0," + (14 - chast.Length) / 2 + "}", "");
                        red1 += left + chast + string.Format("{0," + (14 - chast.Length - left.Length) + "}", "");
                        red2 += string.Format("{0,14}", "");
                        continue;
                    }
                    chast = (poleta[ix].Substring(sp + j).Length > 13 ?
                        poleta[ix].Substring(sp + j).Remove(13) : poleta[ix].Substring(sp + j));
                    left = string.Format("{0," + (14 - chast.Length) / 2 + "}", "");
                    red2 += left + chast + string.Format("{0," + (14 - chast.Length - left.Length) + "}", "");
                }
                else
                {
                    chast = poleta[ix].Length > 13 ? poleta[ix].Remove(13) : poleta[ix];
                    left = string.Format("{0," + (14 - chast.Length) / 2 + "}", "");
                    ret += left + chast + string.Format("{0," + (14 - chast.Length - left.Length) + "}", "");
                    red1 += string.Format("{0,14}", "");
                    red2 += string.Format("{0,14}", "");
                }
            }

            return ret + "\r\n" + red1 + "\r\n" + red2;
        }
    }
}
