/*
 * Builds a leave order for one employee from a text template and opens the filled document. The
 * constructors group the employee's absence records by absence code into dicOtsastviq and work out
 * their days. The user picks a .mak template from the working directory or through a file dialog,
 * which sets sIzbranFile. Printing copies the template, replaces each "<-...->" marker with
 * absence dates, day counts, years, the substitute's name or personnel-card values, writes the
 * result beside the template as a .dok file, and opens it in FrmLSMaket. A <-KOD-> marker switches
 * otsastvie, danniOts and tekKod while the template is being filled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using System.IO;
using System.Text;

namespace Zaplati
{
    public partial class FrmZapovedOtp : Form
    {
        /// <summary>
        /// Template path used by printing. From the combo it is a bare name plus ".mak", resolved
        /// against the current directory. From the browse dialog it is a full path. While it is
        /// null or empty, printing is refused.
        /// </summary>
        private string sIzbranFile;
        
        private ZPClasses.KadarCollection clKad;
        private ZPClasses.Otsastvie otsastvie;
        private ZPClasses.DanniOtsastvie danniOts;
        /// <summary>
        /// Keyed by kodPero. Each value holds every absence record of that code, and the
        /// &lt;-KOD-&gt; and &lt;-DANNIKOD-&gt; markers look their data up here.
        /// </summary>
        private Dictionary<int, Otsastvie> dicOtsastviq;

        /// <summary>
        /// Code chosen by the last &lt;-KOD-&gt; marker, or 0 when none is chosen. The field keeps
        /// its value between prints, so a second print starts with the code left by the first.
        /// </summary>
        private int tekKod = 0;

        /// <summary>
        /// Single-record form: the dictionary ends up with exactly one entry, keyed by the pero's
        /// kodPero.
        /// </summary>
        public FrmZapovedOtp(KadarCollection kad, DanniOtsastvie danni, Pero p)
        {
            InitializeComponent();

            clKad = kad;
            danniOts = danni;

            otsastvie = (Otsastvie)Pero.ClasPoTip(p.tipPero, p.peroId);
            // Records that start on or before the working month use clKad.schet[0]. Later ones use
            // the schet entry indexed by their start date.
            if (danniOts.otData <= clKad.rabMesec)
                otsastvie.schetovodna = clKad.schet[0];
            else
                otsastvie.schetovodna = clKad.schet[danniOts.otData];
            
            // The record has to be in otsastviq before SmetniDni runs, so that its days are
            // counted.
            otsastvie.otsastviq.Add(danniOts);
            otsastvie.SmetniDni();

            dicOtsastviq = new Dictionary<int, Otsastvie>();
            dicOtsastviq.Add(otsastvie.kodPero, otsastvie);
        }

        /// <summary>
        /// danni and pera are paired by index, so danni needs at least pera.Count items. The first
        /// pair supplies danniOts and otsastvie.
        /// </summary>
        public FrmZapovedOtp(KadarCollection kad, List<DanniOtsastvie> danni, List<Pero> pera)
        {
            InitializeComponent();

            clKad = kad;
            danniOts = danni[0];

            otsastvie = (Otsastvie)Pero.ClasPoTip(pera[0].tipPero, pera[0].peroId);

            dicOtsastviq = new Dictionary<int, Otsastvie>();
            
            //попълване на dicOtsastviq
            for (int i = 0; i < pera.Count; i++)
            {
                // Groups records by code. With pera codes [5, 7, 5], key 5 receives danni[0] and
                // danni[2], and key 7 receives danni[1]. schetovodna is taken only from the first
                // record of each code.
                if (!dicOtsastviq.ContainsKey(pera[i].kodPero))
                {
                    Otsastvie ots = (Otsastvie)Pero.ClasPoTip(pera[i].tipPero, pera[i].peroId);

                    dicOtsastviq.Add(pera[i].kodPero, ots);

                    ots.otsastviq.Add(danni[i]);
                    
                    if (danni[i].otData <= clKad.rabMesec)
                        ots.schetovodna = clKad.schet[0];
                    else
                        ots.schetovodna = clKad.schet[danni[i].otData];
                }
                else
                    dicOtsastviq[pera[i].kodPero].otsastviq.Add(danni[i]);
            }

            //смятане на дните за всеки вид отсъствие
            foreach (KeyValuePair<int, Otsastvie> kVP in dicOtsastviq)
                kVP.Value.SmetniDni();
        }

        private void FrmZapovedOtp_Load(object sender, EventArgs e)
        {
            // The period shown is that of danniOts, which is the first record when the list
            // constructor was used.
            if (danniOts != null)
                lInfo.Text = string.Format("За {0}\n период: {1} - {2}", clKad[0].ime, danniOts.otData.ToString("dd.MM.yyyy"), danniOts.doData.ToString("dd.MM.yyyy"));
            else
                lInfo.Text = "За " + clKad[0].ime;

            DirectoryInfo dir = new DirectoryInfo(Environment.CurrentDirectory);
            // Only the current directory is searched, not its subfolders.
            FileInfo[] files = dir.GetFiles("*.mak");

            cbMaket.BeginUpdate();
            foreach (FileInfo fi in files)
                cbMaket.Items.Add(fi.Name.Remove(fi.Name.LastIndexOf(".")));

            cbMaket.EndUpdate();

            if (cbMaket.Items.Count > 0)
            {
                // Setting the index raises cbMaket_SelectedIndexChanged, which already stores the
                // same path. The next line repeats it.
                cbMaket.SelectedIndex = 0;
                sIzbranFile = cbMaket.Text + ".mak";
            }
        }

        private void bOpenMak_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "mak";
            ofd.Filter = "Макети|*.mak|Всички файлове|*.*";
            ofd.Title = "Отваряне на макет";
            ofd.InitialDirectory = Environment.CurrentDirectory;
            ofd.RestoreDirectory = true;

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            // Clearing the combo first means its handler meets -1 and returns, so it neither
            // overwrites the browsed path nor blanks the label. The label then shows only the part
            // of the name after the last backslash.
            cbMaket.SelectedIndex = -1;
            sIzbranFile = ofd.FileName;
            lIzbranFile.Text = ofd.FileName.Substring(ofd.FileName.LastIndexOf("\\") + 1);
        }

        private void cbMaket_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 comes from the browse handler, and returning here keeps the browsed path.
            if (cbMaket.SelectedIndex == -1)
                return;
            
            lIzbranFile.Text = "";
            sIzbranFile = cbMaket.Text + ".mak";
        }

        private void bPechat_Click(object sender, EventArgs e)
        {
            // bPechat has DialogResult OK, so setting None keeps the dialog open when no template
            // is chosen.
            if (string.IsNullOrEmpty(sIzbranFile))
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            // Swaps the last extension, so "C:\m\otp.mak" becomes "C:\m\otp.dok" in the template's
            // folder.
            string fn = sIzbranFile.Remove(sIzbranFile.LastIndexOf(".")) + ".dok";
            PopalniZapoved(clKad, sIzbranFile, fn, danniOts, eZamestvast.Text);
            FrmLSMaket maket = new FrmLSMaket(fn, true);
            // MdiParent is whichever open form is named "MainForm".
            maket.MdiParent = Application.OpenForms["MainForm"];
            maket.Text = fn.Substring(fn.LastIndexOf("\\") + 1);
            maket.Show();
        }

        /// <summary>
        /// Reads the template at mak_fn, replaces its markers in order and writes the whole result
        /// to dok_fn. danni is fixed for the whole run, even if a &lt;-KOD-&gt; marker later
        /// replaces danniOts.
        /// </summary>
        void PopalniZapoved(KadarCollection kad, string mak_fn, string dok_fn, DanniOtsastvie danni, string zamestvast)
        {
            string maket = "";

            // Template and output both use windows-1251, so the RTF hex escapes added below match
            // the bytes written.
            using (StreamReader sr = new StreamReader(mak_fn, Encoding.GetEncoding("windows-1251")))
            {
                maket = sr.ReadToEnd();
                sr.Close();
            }

            DanniRab danniRab = new DanniRab();
            // Worker data is reloaded from the database on every fill and is used only by DopPole.
            danniRab.LoadFromDB();

            string pole = "";
            
            using (StreamWriter sw = new StreamWriter(dok_fn, false, Encoding.GetEncoding("windows-1251")))
            {
                // The output file is already open for overwrite at this point, so returning here
                // writes nothing to it.
                if (kad.LS == null)
                {
                    MessageBox.Show("Липсват данни за личен картон! Заповедта не може да бъде изготвена.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // sTekLS always ends with the part of maket that is not yet processed. Cutting at
                // IndexOf(pole) therefore drops that tail so a value can be appended.
                string sTekLS = maket;
                int kodLS = 0, tip = 0, promNom;
                LS_pole p;

                int ix1 = 0;
                // Each pass handles the marker at or after ix1. Every branch moves ix1 forward so
                // the search cannot find the same "<-" again.
                while ((ix1 = maket.IndexOf("<-", ix1)) >= 0)
                {
                    pole = maket.Substring(ix1);

                    // Order matters: order markers come first, then DopPole, then personnel-card
                    // codes, so the earlier handlers win for any marker they recognise.
                    if (ZapovedPole(pole, ref sTekLS, maket, ref ix1, danni, zamestvast))
                        continue;
                    //продължение на друга информация - 2014.01.13
                    if (FrmLSDokumenti.DopPole(pole, ref sTekLS, maket, ref ix1, danniRab))
                        continue;
                    
                    // Shortens pole from "rest of template" to just the marker, ending at its
                    // "->".
                    if (!pole.EndsWith("->"))
                        pole = pole.Remove((pole.IndexOf("->") + 2));

                    // An unparsable or unknown marker stays in the output unchanged. ix1 is left
                    // on its "->", and the next "<-" search starts from there.
                    if (!FrmLSDokumenti.ParseLSKod(pole, ref kodLS, ref tip))
                    {
                        ix1 = maket.IndexOf("->", ix1);
                        continue;
                    }

                    p = kad.LS[tip, (LKartoni)kodLS];
                    if (p == null)
                    {
                        ix1 = maket.IndexOf("->", ix1);
                        continue;
                    }

                    // Cuts off the marker and everything after it, ready for the value to be
                    // appended.
                    sTekLS = sTekLS.Remove(sTekLS.IndexOf(pole));
                    if (danni != null && danni.otData > clKad.rabMesec)
                    {
                        // Picks the value in force on the absence start date. With promeni [x, d1,
                        // d2] and d1 <= otData < d2, promNom stops at 2, so stoinosti[1] is used.
                        // Index 0 of promeni is never compared. Without danni, or for a start in
                        // or before the working month, the first value is used.
                        for (promNom = 1; promNom < p.promeni.Length && p.promeni[promNom] <= danni.otData; promNom++) ;
                    }
                    else
                    {
                        promNom = 1;
                    }

                    switch (p.tip)
                    {
                        case TipDanni.дата:
                            // Replaces the letter with the RTF hex escape of its windows-1251
                            // code, so the date text survives in the RTF.
                            sTekLS += p.stoinosti[promNom - 1].Replace("г", "\\'e3");
                            break;
                        case TipDanni.десетичен:
                        case TipDanni.целочислен:
                            sTekLS += FrmLSDokumenti.RTFCyrKamHex(p.stoinosti[promNom - 1]);
                            break;
                        // Service-length text gets the same escaping for each of its three unit
                        // letters.
                        case TipDanni.стаж:
                            string s = p.stoinosti[promNom - 1];
                            s = s.Replace("г", "\\'e3");
                            s = s.Replace("м", "\\'ec");
                            s = s.Replace("д", "\\'e4");
                            sTekLS += s;
                            break;
                        default:
                            sTekLS += p.stoinosti[promNom - 1];
                            break;
                    }

                    // Appends the template text after this marker's "->" and resumes the search
                    // just past it.
                    sTekLS += maket.Substring(maket.IndexOf("->", ix1) + 2);
                    ix1 = maket.IndexOf("->", ix1) + 2;
                }

                // The whole document is written once, after every marker has been processed.
                sw.WriteLine(sTekLS);
                sw.Flush();
            }
        }
        
        /// <summary>
        /// Fills one order-specific marker. Returns true when the marker was handled, with ix
        /// moved past its "-&gt;" and text filled when the marker was replaced.
        /// </summary>
        bool ZapovedPole(string kod_text, ref string text, string maket, ref int ix, DanniOtsastvie danni, string zamestvast)
        {
            // The year comes from Global.rabMesec, not from clKad.rabMesec.
            int tekGod = Global.rabMesec.Year;

            #region нови дати и нови данни

            // Each branch below follows the same pattern: cut text at the marker, append the
            // value, append the template after "->", and move ix past it. For example,
            // "A<-TEKG->B" becomes "A", then the year, then "B", with ix set just after "->".
            if (kod_text.StartsWith("<-PERIODOT->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += danni.otData.ToString("dd.MM.yyyy");
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            if (kod_text.StartsWith("<-PERIODDO->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += danni.doData.ToString("dd.MM.yyyy");
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }

            // Working days between the start and end dates, as counted by FrmKalendar.
            if (kod_text.StartsWith("<-DNIOBSTO->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += FrmKalendar.GetRabDniPeriod(danni.otData, danni.doData);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            if (kod_text.StartsWith("<-DNITEKG->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                // Days left for the current year: dniMes minus the three dniMG counts that the
                // POMG markers print one by one.
                text += (danni.dniMes - danni.dniMG[0] - danni.dniMG[1] - danni.dniMG[2]).ToString();
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            if (kod_text.StartsWith("<-POMG1->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += danni.dniMG[0].ToString();
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            if (kod_text.StartsWith("<-POMG2->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += danni.dniMG[1].ToString();
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            if (kod_text.StartsWith("<-POMG3->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += danni.dniMG[2].ToString();
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            if (kod_text.StartsWith("<-TEKG->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += tekGod.ToString();
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            // MG1 to MG3 give the working year minus 1, 2 and 3.
            if (kod_text.StartsWith("<-MG1->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += (tekGod - 1).ToString();
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            if (kod_text.StartsWith("<-MG2->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += (tekGod - 2).ToString();
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            if (kod_text.StartsWith("<-MG3->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += (tekGod - 3).ToString();
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }

            if (kod_text.StartsWith("<-ZAMESTVAST->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += FrmLSDokumenti.RTFCyrKamHex(zamestvast);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }

            #endregion

            #region <-KOD-N-> и <-DANNIKOD-> (swobodna zapoved)

            // A <-KOD-N-> marker selects absence code N for the <-DANNIKOD-> markers that follow
            // it.
            if (kod_text.StartsWith("<-KOD"))
            {
                // "<-KOD-12->" gives "KOD-12" and then "12".
                string sKod = kod_text.Substring(2, kod_text.IndexOf("->") - 2).Replace("KOD-", "");
                // On failure TryParse sets tekKod to 0, the marker stays in the text, and a later
                // <-DANNIKOD-> shows a warning.
                if (!int.TryParse(sKod, out tekKod))
                {
                    ix = maket.IndexOf("->", ix) + 2;
                    return true;
                }

                // A parsed code that is not in the dictionary still has its marker removed. tekKod
                // keeps the code, so <-DANNIKOD-> then adds no lines.
                if (dicOtsastviq.ContainsKey(tekKod))
                {
                    otsastvie = dicOtsastviq[tekKod];
                    danniOts = dicOtsastviq[tekKod][0];
                }
                
                text = text.Remove(text.IndexOf(kod_text));
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }

            if (kod_text.StartsWith("<-DANNIKOD->"))
            {
                
                // A warning is shown and the marker is left in the text unchanged.
                if (tekKod == 0)
                {
                    MessageBox.Show(this, "Невалидно зададено поле <-DANNIKOD-> без поле <-KOD-> преди това!", this.Text, 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ix = maket.IndexOf("->", ix) + 2;
                    return true;
                }

                text = text.Remove(text.IndexOf(kod_text));
                int dni, dniObsto;
                dniObsto = 0;

                if (dicOtsastviq.ContainsKey(tekKod))
                {
                    // Writes one RTF paragraph per record. Records of 3 days and 1 day give "... -
                    // 3 дни", "... - 1 ден" and then "общо 4 дни".
                    for (byte i = 0; i < dicOtsastviq[tekKod].broi; i++)
                    {
                        dni = FrmKalendar.GetRabDniPeriod(dicOtsastviq[tekKod][i].otData, dicOtsastviq[tekKod][i].doData);
                        string s = "от {0} до {1} - {2} {3}";
                        string sT = string.Format(s, dicOtsastviq[tekKod][i].otData.ToString("dd.MM.yyyy"),
                            dicOtsastviq[tekKod][i].doData.ToString("dd.MM.yyyy"), dni, dni == 1 ? "ден" : "дни");

                        dniObsto += dni;

                        text += FrmLSDokumenti.RTFCyrKamHex(sT);
                        text += @"\par";
                    }
                }

                // The total line appears only when at least one working day was counted.
                if (dniObsto > 0)
                {
                    text += FrmLSDokumenti.RTFCyrKamHex(string.Format("общо {0} {1}", dniObsto, dniObsto == 1 ? "ден" : "дни"));
                    text += @"\par";
                }

                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }

            #endregion

            return false;
        }
        
    }
}
