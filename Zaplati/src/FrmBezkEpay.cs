/*
 * Produces e-banking payment files in the Windows Cyrillic code page for the bank chosen on the
 * form, plugging into the FrmBezkasovo base form through overrides. The bank list depends on the
 * registered modules and the chosen payment kind, and picking a bank reloads that bank's saved
 * settings. ProverkaDanni validates the form and stores the payer IBAN, BIC and basis in sIBAN,
 * sBIC and sOsnovanie, which every record builder reads, so these must hold valid values before a
 * file is built. FileBezkasovo writes a template-based reference list plus one transfer record per
 * paid employee. FileOsigurovki writes one record per insurance paragraph with its summed amount.
 * Records are pipe-delimited lines or brace-delimited blocks ending in a form feed, and several
 * banks also get a header record with the record count and total.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    /// <summary>
    /// Калсата слуела за издаване на файлове за безкасово плащане през е-банкиране за сл. въведени на 
    /// постоянни трудови договори
    /// </summary>
    public class FrmBezkEpay : FrmBezkasovo
    {
        /// <summary>
        /// Holds designer components; it is created in InitializeComponent and disposed in Dispose
        /// when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // Създава нов обект от клас FrmBezkEpay
        public FrmBezkEpay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the base load first, then enables the options panel, shows the pDanniSI panel and
        /// moves the basis text box and its label into it, so these controls appear with that
        /// panel.
        /// </summary>
        protected override void FrmBezkasovo_Load(object sender, EventArgs e)
        {
            base.FrmBezkasovo_Load(sender, e);

            pOpcii.Enabled = true;
            PokajiPanel(pDanniSI);
            eOsnovanie.Parent = pDanniSI;
            lOsnovanie.Parent = pDanniSI;
            pDanniSI.Show();
            // Code page 1251 is the Windows Cyrillic page; every StreamWriter in this class opens
            // with iEncCodePage, so the reference list and the bank files are all written in it.
            iEncCodePage = Encoding.GetEncoding(1251).CodePage;
        }

        /// <summary>
        /// Rebuilds the bank list from the registered modules: a bank is added only when its flag
        /// is set in zapModuli. When one of the three insurance radio buttons is checked, only two
        /// banks can be offered.
        /// </summary>
        protected override void PopalniSpisakBanki()
        {
            cbBanka.Items.Clear();
            if (rbOsigAvansTek.Checked || rbOsigZap.Checked || rbOsigAvansSled.Checked)
            {
                if ((Global.registraciq.zapModuli & ZaplatiModuli.е_ОББ) > 0)
                    cbBanka.Items.Add("ОББ");
                if ((Global.registraciq.zapModuli & ZaplatiModuli.е_ДСК) > 0)
                    cbBanka.Items.Add("ДСК");
            }
            else
            {
                if ((Global.registraciq.zapModuli & ZaplatiModuli.е_ОББ) > 0)
                    cbBanka.Items.Add("ОББ");
                if ((Global.registraciq.zapModuli & ZaplatiModuli.е_ПроКредит) > 0)
                    cbBanka.Items.Add("ПРОКРЕДИТ БАНК");
                if ((Global.registraciq.zapModuli & ZaplatiModuli.е_Райфайзен) > 0)
                    cbBanka.Items.Add("РАЙФАЙЗЕН БАНК");
                if ((Global.registraciq.zapModuli & ZaplatiModuli.е_ДСК) > 0)
                    cbBanka.Items.Add("ДСК");
                if ((Global.registraciq.zapModuli & ZaplatiModuli.е_Креди_Агрикол) > 0)
                    cbBanka.Items.Add("КРЕДИ АГРИКОЛ");
                if ((Global.registraciq.zapModuli & ZaplatiModuli.е_Булбанк) > 0)
                    cbBanka.Items.Add("УниКредит Булбанк");
            }
            // Restores the bank saved in nastr.sBanka; FindStringExact returns -1 when it is not
            // in the rebuilt list, and the first item is then chosen. An empty list leaves the
            // index at -1.
            cbBanka.SelectedIndex = cbBanka.FindStringExact(nastr.sBanka);
            if ((cbBanka.SelectedIndex == -1) && (cbBanka.Items.Count > 0))
                cbBanka.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns the same file name for every bank and payment kind.
        /// </summary>
        protected override string ImeFile()
        {
            return "plastane.bgi";
        }

        /// <summary>
        /// Loads the settings stored for the chosen bank under a key built from its name: a dash
        /// followed by the name with spaces removed, so a name "A B" gives "-AB". The bank data
        /// fields and the window title are then refreshed from these settings.
        /// </summary>
        protected override void cbBanka_SelectedIndexChanged(object sender, EventArgs e)
        {
            nastr = new NastroikiBezk("-"+cbBanka.Text.Replace(" ", ""));
            PopalniDanniBanka();
            Text = Zaglavie();
        }

        /// <summary>
        /// Checks the form fields in a fixed order and stops at the first bad one, showing a
        /// warning, focusing that control and returning 1; 0 means all checks passed. Values that
        /// pass are copied into sIBAN, sBIC, sOsnovanie and nastr as the checks proceed, so fields
        /// before a failure are already stored.
        /// </summary>
        protected override int ProverkaDanni()
        {
            if (eIBAN.Text == "")
            {
                MessageBox.Show(this, "Некоректен IBAN!", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eIBAN.Focus();
                return 1;
            }
            // A non-empty IBAN must also pass IBAN.IsIbanCorrect before it is stored. The record
            // builders take sIBAN.Substring(4, 8), which needs at least twelve characters.
            IBAN ibn = new IBAN(eIBAN.Text);
            if (!ibn.IsIbanCorrect())
            {
                MessageBox.Show(this, "Некоректен IBAN!", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eIBAN.Focus();
                return 1;
            }
            sIBAN = eIBAN.Text;
            nastr.sIBAN = sIBAN;

            // The BIC is only checked for being empty; its format is not validated here.
            if (eBIC.Text == "")
            {
                MessageBox.Show(this, "Некоректен BIC / BAU!", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eBIC.Focus();
                return 1;
            }
            sBIC = eBIC.Text;
            nastr.sBIC = sBIC;

            // An item code is required only when none of the three insurance radio buttons is
            // checked; cbKod.Text is stored in nastr.sPero in every case.
            if ((cbKod.SelectedIndex == -1) && (!rbOsigAvansSled.Checked) && (!rbOsigAvansTek.Checked) && (!rbOsigZap.Checked))
            {
                MessageBox.Show(this, "Не сте избрали перо за безкасово плащне!", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbKod.Focus();
                return 1;
            }
            nastr.sPero = cbKod.Text;

            // The advance item is required only when one of the two advance radio buttons is
            // checked.
            if (cbKodAv.SelectedIndex == -1)
                if (rbAvansSledvast.Checked || rbAvansTekust.Checked)
                {
                    MessageBox.Show(this, "Не сте избрали перо за сумата на аванса!", Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cbKodAv.Focus();
                    return 1;
                }
            nastr.sPeroAv = cbKodAv.Text;

            // The basis may be empty when its text box is hidden; the text is stored either way
            // and is written into the records of both file kinds.
            if (eOsnovanie.Visible)
                if (eOsnovanie.Text == "")
                {
                    MessageBox.Show(this, "Некоректно основание!", Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eOsnovanie.Focus();
                    return 1;
                }
            sOsnovanie = eOsnovanie.Text;
            nastr.sOsnovanie = sOsnovanie;

            // Only emptiness of the date text is checked here.
            if (eData.text == "")
            {
                MessageBox.Show(this, "Некоректна дата!", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eData.textBox.Focus();
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Writes the salary transfer: first a readable list from the template to
        /// FrmBezkSpisak.sRefFN, then the bank file to finfile. Per-employee bank records are
        /// collected in memory during the loop because the header record needs the final count and
        /// total and must come first in the file. Returns false on a missing template,
        /// cancellation, an unknown bank or a zero total, and true after both files are written.
        /// </summary>
        protected override bool FileBezkasovo(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // param is positional: 0 employees, 1 the checked payment-kind radio button, 2 the
            // final-pay item, 3 bank name, 4 bank file path, 5 payment date, 6 payer, 7
            // registration number, 8 the advance item.
            KadriPoRedCollection lstKadri = (KadriPoRedCollection)param[0];
            Pero perRabKrai = (Pero)param[2];
            Pero perRabAv = (Pero)param[8];
            string banka = (string)param[3];
            string finfile = (string)param[4];
            DateTime datePlashtane = (DateTime)param[5];
            string platec = (string)param[6];
            string bulstat = (string)param[7];
            StringCollection stringCol = new StringCollection();
            StreamWriter sw = null;
            
            TplFile platehno = new TplFile(FrmBezkSpisak.sTplBPL);
            string red;
            // KraiNaFile being true right after opening is treated as a missing template; no file
            // is written then.
            if ( platehno.KraiNaFile )
            {
                MessageBox.Show("Файлът '" + FrmBezkSpisak.sTplBPL + "' не беше намерен! Няма да бъде изготвен списък.", "Грешка при отваряне на файл",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                platehno.Close();
                return false;
            }


            // Each SledvastFormat call returns the next format line of the template, so the calls
            // must stay in template order: title, division, payment kind, employee row and total.
            sw = new StreamWriter(FrmBezkSpisak.sRefFN, false, Encoding.GetEncoding(iEncCodePage));
            red = platehno.SledvastFormat(sw);
            string txt = String.Format(red, perRabKrai.imePero, Global.rabMesec.ToString("MM.yyyy г."));
            sw.WriteLine(txt);
            // The title is underlined with as many '=' as it has characters; a 20-character title
            // gets 20.
            for (int i = 0; i < txt.Length; i++)
                sw.Write("=");
            sw.WriteLine();

            red = platehno.SledvastFormat(sw);
            sw.WriteLine(red, Podelenie.ImePodelenie(platec, Global.rabMesec, true));

            platehno.Define("CONT");
            string vidPlashtane = VidPlastaneText((RadioButton)param[1]);
            red = platehno.SledvastFormat(sw);
            sw.WriteLine(red, vidPlashtane);
            // This last format line is reused for every employee row, filled with row number,
            // name, IBAN and amount.
            red = platehno.SledvastFormat(sw);

            decimal obstaSuma = 0;
            // For each employee the IBAN is read for the working month and its BIC derived from
            // it; SmetniSuma may replace the IBAN, BIC and bank name through its ref parameters
            // before they are used.
            for (int i = 0; i < lstKadri.Count; i++)
            {
                // On cancellation both files are closed, e.Cancel is set and nothing more is
                // written; the partly written list stays on disk.
                if (worker.CancellationPending)
                {
                    sw.Close();
                    platehno.Close();
                    e.Cancel = true;
                    return false;
                }
                string ibanSL = KadarCollection.GetIBANDB(lstKadri[i].kadID, Global.rabMesec);
                string bicSL=IBAN.GetBIC(ibanSL);
                string bankaSL = banka;
                
                
                // Progress is the share of employees handled so far; with 4 employees the reports
                // are 25, 50, 75 and 100.
                worker.ReportProgress((int)((float)(i + 1) / (float)lstKadri.Count * 100.0),
                    lstKadri[i]);
                Application.DoEvents();
                
                decimal suma = SmetniSuma(perRabKrai, perRabAv, ((RadioButton)param[1]).Name, lstKadri[i].kadID, Global.rabMesec, ref ibanSL, ref bicSL, ref bankaSL);
                // Employees with no IBAN or an amount below 0.01 get neither a list row nor a bank
                // record.
                if (ibanSL == "" || suma < new decimal(0.01))
                    continue;

                // The row number is stringCol.Count + 1, the position of the record about to be
                // added, so numbering has no gaps when employees are skipped.
                sw.WriteLine(red, stringCol.Count + 1, lstKadri[i].ime, ibanSL, suma);
                obstaSuma += suma;

                // The bank name selects the record builder, and the last two names share one
                // builder. Any other name closes both files and returns false, leaving a partial
                // list.
                switch (banka)
                {
                    case "ОББ":
                        stringCol.Add(OBBEdinichenRed(lstKadri[i].ime, suma, ibanSL, bicSL));
                        break;
                    case "ДСК":
                        stringCol.Add(DCKEdinichenRed(lstKadri[i], suma, datePlashtane, ibanSL, bicSL, banka, bankaSL, stringCol.Count, platec));
                        break;
                    case "РАЙФАЙЗЕН БАНК":
                        stringCol.Add(RBBEdinichenRed(lstKadri[i], suma, datePlashtane, ibanSL, bicSL, banka, bankaSL, stringCol.Count, platec));
                        break;
                    case "ПРОКРЕДИТ БАНК":
                        stringCol.Add(PRCEdinichenRed(lstKadri[i], suma, datePlashtane, ibanSL, bicSL, banka, bankaSL, platec));
                        break;
                    case "КРЕДИ АГРИКОЛ":
                    case "УниКредит Булбанк":
                        stringCol.Add(EMPEdinichenRed(lstKadri[i], suma, datePlashtane, ibanSL, bicSL, banka, bankaSL, stringCol.Count, platec));
                        break;
                    default:
                        sw.Close();
                        platehno.Close();
                        return false;
                }
            }
            // A zero total means every employee was skipped; the list is closed without a total
            // line and no bank file is created.
            if (obstaSuma <= 0)
            {
                MessageBox.Show("Няма служители за безкасово плащане!", "Безкасово плащане",
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                sw.Close(); 
                platehno.Close();
                return false;
            }
            else
            {
                // The total line comes from the next template line, followed by the text
                // DanniRab.DlLicaText returns for that line's length.
                red = platehno.SledvastFormat(sw);
                string suma = String.Format(red, obstaSuma);
                sw.WriteLine(suma);
                sw.Write(DanniRab.DlLicaText(suma.Length));
                // The list file is closed before sw is reused for the bank file.
                sw.Close();
                platehno.Close();

                sw = new StreamWriter(finfile, false, Encoding.GetEncoding(iEncCodePage));
                try
                {
                    // The pipe-format bank has no case here, so its file holds records with no
                    // header; each other bank gets one header before its records.
                    switch (banka)
                    {
                        case "ДСК":
                            sw.Write(DCKZaglavenRed(stringCol.Count, obstaSuma, datePlashtane));
                            break;
                        case "КРЕДИ АГРИКОЛ":
                        case "РАЙФАЙЗЕН БАНК":
                        case "УниКредит Булбанк":
                            sw.Write(ObstZaglavenRed(stringCol.Count, obstaSuma, datePlashtane));
                            break;
                        case "ПРОКРЕДИТ БАНК":
                            sw.Write(PRCZaglavenRed(stringCol.Count, obstaSuma, datePlashtane));
                            break;
                    }
                    foreach (string s in stringCol)
                    {
                        sw.Write(s);
                    }
                }
                finally
                {
                    if (sw != null)
                        sw.Dispose();
                }
                // The record count shown equals the number of list rows, since both are added for
                // the same employees.
                MessageBox.Show("Брой записи: " + stringCol.Count +
                ";\r\nОбща сума: " + obstaSuma.ToString("0.00"), "Безкасово плащане",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
        }


        /// <summary>
        /// Builds one pipe-delimited line: name, employee IBAN, BIC, the currency, amount with two
        /// decimals and the basis, ending in empty fields and CRLF. The amount uses the "0.00"
        /// format instead of the comma replacement the block builders use.
        /// </summary>
        private string OBBEdinichenRed(string ime, decimal suma, string iban_sl, string bic_sl)
        {
            string redZaPlovdiv = "IBAN311|{0}|{1}|{2}|BGN|{3}|{4}||\r\n";
            return string.Format(redZaPlovdiv, ime, iban_sl, bic_sl, suma.ToString("0.00"), sOsnovanie);
        }

        private object ObstZaglavenRed(int broi, decimal obstaSuma, DateTime data)
        {
            string zaglavenRed = "{{1:F01{0}XXXX0000000000}}"
                + "{{2:I198{1}XXXXN0000}}"
                + "{{4:\r\n"
                + ":20:{2}{3:D10}\r\n"
                + ":12:151\r\n"
                + ":77E::B01:{2}\r\n"
                + ":B1T:{4:D10}BGN{5}\r\n"
                + "-}}\u000C";

            return string.Format(zaglavenRed, sBIC, sBIC, data.ToString("yyMMdd"), 1, broi, obstaSuma.ToString().Replace('.', ','));
        }

        /// <summary>
        /// Same layout as the shared header, but the :20: reference is six zeros followed by 0 to
        /// ten digits, and the payment date goes only into :77E:.
        /// </summary>
        private object PRCZaglavenRed(int broi, decimal obstaSuma, DateTime data)
        {
            string Zaglaven = "{{1:F01{0}XXXX0000000000}}"
                + "{{2:I198{1}XXXXN0000}}"
                + "{{4:\r\n"
                + ":20:{2}{3:D10}\r\n"
                + ":12:151\r\n"
                + ":77E::B01:{4}\r\n"
                + ":B1T:{5:D10}BGN{6}\r\n"
                + "-}}\u000C";

            return string.Format(Zaglaven, sBIC, sBIC, "000000", 0, data.ToString("yyMMdd"), broi, obstaSuma.ToString().Replace('.', ','));
        }

        /// <summary>
        /// Builds one credit-transfer record in block layout for this bank. The sender and receiver
        /// bank fields take the eight characters after the country code and check digits of each
        /// IBAN; for BG80BNBG96611020345678 that is BNBG9661. The :20: reference is fixed zeros
        /// rather than a counter, and slot {15} before :71A: is empty.
        /// </summary>
        private string PRCEdinichenRed(KadarPoRed kad, decimal suma,
            DateTime data, string iban_sl, string bic_sl, string banka_f, string banka_sl, string platec)
        {
            string redPRCBanka = "{{1:F01{0}XXXX0000000000}}"
                + "{{2:I103{1}XXXXN0000}}"
                + "{{4:\r\n"
                + ":20:{2}{3:D10}\r\n"
                + ":23B:CRED\r\n"
                + ":32A:{4}BGN{5}\r\n"
                + ":50K:/{6}\r\n"
                + "{7}\r\n"
                + ":52D:{8}\r\n"
                + "{9}\r\n"
                + ":57D:{10}\r\n"
                + "{11}\r\n"
                + ":59:/{12}\r\n"
                + "{13}\r\n"
                + ":70:{14}\r\n"
                + ".\r\n"
                + "{15}:71A:SHA\r\n"
                + "{16}-}}\u000C";
            // Remove(35) keeps the first 35 characters, so a 40-character payer name loses its
            // last 5; shorter names pass unchanged.
            string platecZ;
            if (platec.Length > 35)
                platecZ = platec.Remove(35);
            else
                platecZ = platec;
            string imeSL;
            if (kad.ime.Length > 35)
                imeSL = kad.ime.Remove(35);
            else
                imeSL = kad.ime;
            

            return String.Format(redPRCBanka, sBIC, bic_sl, "000000", 0, data.ToString("yyMMdd"),
                suma.ToString().Replace('.', ','), sIBAN, platecZ, sIBAN.Substring(4, 8),
                banka_f, iban_sl.Substring(4, 8), banka_sl, iban_sl, imeSL, sOsnovanie,
                "", ":72:/DTYPE/SALR/OPER/BISERA\r\n/BAEREF/000000000000000000\r\n");
        }

        /// <summary>
        /// Same block layout as the previous builder, but the :20: reference is the payment date
        /// plus cnt + 2 to ten digits, and the :72: tail adds a /PROL/ line. The first record (cnt
        /// 0) gets 0000000002 after the date and the second gets 0000000003, while the header uses
        /// 1.
        /// </summary>
        private string RBBEdinichenRed(KadarPoRed kad, decimal suma,
            DateTime data, string iban_sl, string bic_sl, string banka_f, string banka_sl, int cnt, string platec)
        {
            string redRBBBanka = "{{1:F01{0}XXXX0000000000}}"
                + "{{2:I103{1}XXXXN0000}}"
                + "{{4:\r\n"
                + ":20:{2}{3:D10}\r\n"
                + ":23B:CRED\r\n"
                + ":32A:{4}BGN{5}\r\n"
                + ":50K:/{6}\r\n"
                + "{7}\r\n"
                + ":52D:{8}\r\n"
                + "{9}\r\n"
                + ":57D:{10}\r\n"
                + "{11}\r\n"
                + ":59:/{12}\r\n"
                + "{13}\r\n"
                + ":70:{14}\r\n"
                + ".\r\n"
                + "{15}:71A:SHA\r\n"
                + "{16}-}}\u000C";
            string platecZ;
            if (platec.Length > 35)
                platecZ = platec.Remove(35);
            else
                platecZ = platec;
            string imeSL;
            if (kad.ime.Length > 35)
                imeSL = kad.ime.Remove(35);
            else
                imeSL = kad.ime;
            
            return String.Format(redRBBBanka, sBIC, bic_sl, data.ToString("yyMMdd"), cnt + 2, data.ToString("yyMMdd"),
                suma.ToString().Replace('.', ','), sIBAN, platecZ, sIBAN.Substring(4, 8),
                banka_f, iban_sl.Substring(4, 8), banka_sl, iban_sl, imeSL, sOsnovanie,
                "", ":72:/DTYPE/PORD/OPER/BISER\r\n/BAEREF/000000000000000000\r\n/PROL/NORM/MASS/\r\n");
        }

        /// <summary>
        /// Header for this bank in both the salary and insurance files; apart from argument
        /// numbering it yields the same text as the shared header.
        /// </summary>
        private object DCKZaglavenRed(int broi, decimal obstaSuma, DateTime data)
        {
            string zaglavenRed = "{{1:F01{0}XXXX0000000000}}"
                + "{{2:I198{1}XXXXN0000}}"
                + "{{4:\r\n"
                + ":20:{2}{3:D10}\r\n"
                + ":12:151\r\n"
                + ":77E::B01:{4}\r\n"
                + ":B1T:{5:D10}BGN{6}\r\n"
                + "-}}\u000C";

            return string.Format(zaglavenRed, sBIC, sBIC, data.ToString("yyMMdd"), 1, data.ToString("yyMMdd"), broi, obstaSuma.ToString().Replace('.', ','));
        }

        /// <summary>
        /// Salary record for this bank: like the previous builder, with the date-plus-counter
        /// reference, but the basis is followed by a '/' line instead of '.'. Slot {15} carries the
        /// NTYPE and OPNAT lines, and the :72: tail ends with /SAL/ and the working month as
        /// two-digit month and four-digit year.
        /// </summary>
        private string DCKEdinichenRed(KadarPoRed kad, decimal suma,
            DateTime data, string iban_sl, string bic_sl, string banka_f, string banka_sl, int cnt, string platec)
        {
            string redDCKBanka = "{{1:F01{0}XXXX0000000000}}"
                + "{{2:I103{1}XXXXN0000}}"
                + "{{4:\r\n"
                + ":20:{2}{3:D10}\r\n"
                + ":23B:CRED\r\n"
                + ":32A:{4}BGN{5}\r\n"
                + ":50K:/{6}\r\n"
                + "{7}\r\n"
                + ":52D:{8}\r\n"
                + "{9}\r\n"
                + ":57D:{10}\r\n"
                + "{11}\r\n"
                + ":59:/{12}\r\n"
                + "{13}\r\n"
                + ":70:{14}\r\n"
                + "/\r\n"
                + "{15}:71A:SHA\r\n"
                + "{16}-}}\u000C";
            string platecZ;

            if (platec.Length > 35)
                platecZ = platec.Remove(35);
            else
                platecZ = platec;

            string imeSL;
            if (kad.ime.Length > 35)
                imeSL = kad.ime.Remove(35);
            else
                imeSL = kad.ime;

            string NTYPE = "/NTYPE/000000000000\r\n" //Вид на разплащателното плащане
                + "/OPNAT/J\r\n"; //задължително, ако НТYПЕ е указан
            
            return String.Format(redDCKBanka, sBIC, bic_sl, data.ToString("yyMMdd"), cnt + 2, data.ToString("yyMMdd"),
                suma.ToString().Replace('.', ','), sIBAN, platecZ, sIBAN.Substring(4, 8),
                banka_f, iban_sl.Substring(4, 8), banka_sl, iban_sl, imeSL, sOsnovanie, NTYPE,
                ":72:/DTYPE/PORD/OPER/BISER\r\n/BAEREF/000000000000000000\r\n/PROL/NORM/MASS//SAL/" + Global.rabMesec.ToString("MMyyyy") + "\r\n");
        }

        /// <summary>
        /// Record shared by the last two banks. Compared with the other builders the slots are
        /// swapped: blocks 1 and 2 take the eight-character bank parts of the payer and employee
        /// IBANs, while :52D: and :57D: take the payer BIC and the employee BIC.
        /// </summary>
        private string EMPEdinichenRed(KadarPoRed kad, decimal suma,
            DateTime data, string iban_sl, string bic_sl, string banka_f, string banka_sl, int cnt, string platec)
        {
            string redEMPBanka = "{{1:F01{0}XXXX0000000000}}"
                + "{{2:I103{1}XXXXN0000}}"
                + "{{4:\r\n"
                + ":20:{2}{3:D10}\r\n"
                + ":23B:CRED\r\n"
                + ":32A:{4}BGN{5}\r\n"
                + ":50K:/{6}\r\n"
                + "{7}\r\n"
                + ":52D:{8}\r\n"
                + "{9}\r\n"
                + ":57D:{10}\r\n"
                + "{11}\r\n"
                + ":59:/{12}\r\n"
                + "{13}\r\n"
                + ":70:{14}\r\n"
                + ".\r\n"
                + "{15}:71A:SHA\r\n"
                + "{16}-}}\u000C";
            string platecZ;
            if (platec.Length > 35)
                platecZ = platec.Remove(35);
            else
                platecZ = platec;
            string imeSL;
            if (kad.ime.Length > 35)
                imeSL = kad.ime.Remove(35);
            else
                imeSL = kad.ime;

            string NTYPE = "/NTYPE/000000000000\r\n" //Вид на разплащателното плащане
                + "/OPNAT/J\r\n"; //задължително, ако НТYПЕ е указан

            return String.Format(redEMPBanka, sIBAN.Substring(4, 8), iban_sl.Substring(4, 8), data.ToString("yyMMdd"), cnt + 2, data.ToString("yyMMdd"),
                suma.ToString().Replace('.', ','), sIBAN, platecZ, sBIC,
                banka_f, bic_sl, banka_sl, iban_sl, imeSL, sOsnovanie, NTYPE,
                ":72:/DTYPE/PORD/OPER/BISER\r\n/BAEREF/000000000000000000\r\n/PROL/NORM\r\n");
        }

        /// <summary>
        /// Builds the insurance payment file: amounts are summed over all employees per paragraph
        /// from Paragraf.ParagrafiBezkasovo, and one record is written per paragraph with a
        /// positive total, not per employee. No reference list is written. param has its own
        /// layout: 0 employees, 1 payment kind, 2 file path, 3 date, 5 payer, 6 bank.
        /// </summary>
        protected override bool FileOsigurovki(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection lstKadri = (KadriPoRedCollection)param[0];
            // The unboxing cast needs a boxed short; a boxed int here throws InvalidCastException.
            short vidPlastane = (short)param[1];
            string file = (string)param[2];
            DateTime datePlashtane = (DateTime)param[3];
            string platec = (string)param[5];
            string banka = (string)param[6];
            
            StringCollection stringCol = new StringCollection();
            decimal obstaSuma = 0;

            // No paragraphs for the month means no file and a false result, without any message.
            List<Paragraf> stoinosti = Paragraf.ParagrafiBezkasovo(Global.rabMesec);
            if (stoinosti.Count == 0)
                return false;
            // totalbyParag runs parallel to stoinosti: index j holds the sum for paragraph j
            // across all employees.
            List<decimal> totalbyParag = new List<decimal>(stoinosti.Count + 1);
            for (int i = 0; i < stoinosti.Count; i++)
                totalbyParag.Add(0.0M);

            for (int i = 0; i < lstKadri.Count; i++)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return false;
                }

                worker.ReportProgress((int)((float)(i + 1) / (float)lstKadri.Count * 100.0),
                    lstKadri[i]);
                Application.DoEvents();
                // Employees without a birth date are skipped with a warning, since the birth-year
                // filter below needs it.
                if (lstKadri[i].dataRajdane == Konstanti.NullDate)
                {
                    MessageBox.Show("Невалидна дата на раждане, служителят " + lstKadri[i] + ", сл.№ " + 
                        lstKadri[i].kadSlNo + ", ЕГН " + lstKadri[i].EGN + " се пропуска!",
                        "Безкасово плащане", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }
                // With several accounting records for the month, SazdaiObsta on the last one
                // builds a combined record; with exactly one, that record is used directly.
                SchetovodnaCollection schCol = new SchetovodnaCollection(lstKadri[i].kadID,
                    Global.rabMesec, false);
                Schetovodna schet;
                if (schCol.Count > 1)
                    schet = schCol[schCol.Count - 1].SazdaiObsta();
                else
                    schet = schCol[0];

                // Sums are computed on the record before any paragraph is evaluated against it.
                schet.SmetniSumi();
                for (int j = 0; j < stoinosti.Count; j++)
                {
                    // Paragraphs are filtered by birth year: predi60 applies only to people
                    // born before 1960 and sled59 only to those born in 1960 or later.
                    if ((lstKadri[i].dataRajdane.Year >= 1960)
                        && (stoinosti[j].rodeni == FilterRodeni.predi60))
                        continue;
                    if ((lstKadri[i].dataRajdane.Year < 1960)
                        && (stoinosti[j].rodeni == FilterRodeni.sled59))
                        continue;
                    // vidPlastane == 2 takes every paragraph and adds the remainder, while the other
                    // values take only paragraphs that contain an advance and add the advance
                    // part.
                    if ((vidPlastane == 2) || (stoinosti[j].SadarjaAvans()))
                    {
                        // The second argument is true only for payment kind 1. The paragraph's
                        // obstoOsigAvans or obstoOsigOstatak is read right after the call, before
                        // the next employee's call on the same paragraph.
                        stoinosti[j].SmetniParagraf(schet, (vidPlastane == 1), true, schet.rabMesec);
                        if (vidPlastane != 2)
                        {
                            totalbyParag[j] += stoinosti[j].obstoOsigAvans;
                        }
                        else
                        {
                            totalbyParag[j] += stoinosti[j].obstoOsigOstatak;

                        }
                    }
                }
            }
            // Bulstat for the working month supplies the registration number written into every
            // record.
            Bulstat bul = new Bulstat(Global.rabMesec);
            // Paragraphs with a zero or negative total get no record; with totals 100, 0 and 50,
            // two records are written and the overall total is 150.
            for (int i = 0; i < totalbyParag.Count; i++)
            {
                if (totalbyParag[i] > 0)
                {
                    obstaSuma += totalbyParag[i];
                    // The pipe-format bank uses OsigOBBEdinichen; every other bank gets the block
                    // record, whose counter is the number of records already added.
                    if (banka == "ОББ")
                        stringCol.Add(OsigOBBEdinichen(stoinosti[i], totalbyParag[i], platec, bul.bulstat, datePlashtane));
                    else
                        stringCol.Add(OsigEdinichenRed(stoinosti[i], totalbyParag[i], platec, bul.bulstat, datePlashtane, banka, stringCol.Count));
                }
            }

            // A zero overall total means no file is written; DialogResult is reset to None and
            // false is returned.
            if (obstaSuma <= 0)
            {
                MessageBox.Show("Няма служители за безкасово плащане!", "Безкасово плащане",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return false;
            }
            else
            {
                StreamWriter sw = new StreamWriter(file, false, Encoding.GetEncoding(iEncCodePage));
                try
                {
                    // Only one bank gets a header before the records; for every other bank the
                    // file holds records only.
                    switch (banka)
                    {
                        case "ДСК":
                            sw.Write(DCKZaglavenRed(stringCol.Count, obstaSuma, datePlashtane));
                            break;
                        default:
                            break;
                    }
                    foreach (string s in stringCol)
                    {
                        sw.Write(s);
                    }
                // sw is closed here and disposed again in finally; disposing a closed StreamWriter
                // does nothing more, and the finally still closes it when a write throws.
                sw.Close();
                }
                finally
                {
                    if (sw != null)
                        sw.Dispose();
                }
                MessageBox.Show("Брой записи: " + stringCol.Count +
                ";\r\nОбща сума: " + obstaSuma.ToString("0.00"), "Безкасово плащане",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
        }

        /// <summary>
        /// Builds one insurance record in block layout. Slots are reused: {2}, the payment date,
        /// fills the :20: reference and :32A:; {1}, the eight characters after the country code and
        /// check digits of the paragraph IBAN, fills block 2 and :57D:; {6}, the payer cut to 35
        /// characters, fills :50K: and /IZL/. The receiver line is the paragraph IBAN, PAY and the
        /// paragraph name, followed by the basis, while :70: holds the paragraph's own basis.
        /// </summary>
        private string OsigEdinichenRed(Paragraf paragraf, decimal suma, string platec,
            string bulstat, DateTime data, string banka, int cnt)
        {
            string redOsigBanka = "{{1:F01{0}XXXX0000000000}}"
                + "{{2:I103{1}XXXXN0000}}"
                + "{{4:\r\n"
                + ":20:{2}{3:D10}\r\n"
                + ":23B:CRED\r\n"
                + ":32A:{2}BGN{4}\r\n"
                + ":50K:/{5}\r\n"
                + "{6}\r\n"
                + ":52D:{7}\r\n"
                + "{8}\r\n"
                + ":57D:{1}\r\n"
                + "{9}\r\n"
                + ":59:/{10}PAY{11}\r\n"
                + "{12}\r\n"
                + ":70:{13}\r\n"
                + ".\r\n"
                + "{14}:71A:SHA\r\n"
                + "{15}\r\n"
                + "/PERIOD/BEG{16}END{17}\r\n"
                + "/BUL/{18}\r\n"
                + "/IZL/{6}\r\n"
                + "-}}\u000C";
            string platecZ;
            if (platec.Length > 35)
                platecZ = platec.Remove(35);
            else
                platecZ = platec;
            // The document line gets 9 inserted after NUM and ends in DAT with nothing after it;
            // it is appended to the fixed :72: lines.
            string subType = "/DOC/NUM{0}DAT";
            string docType = string.Format(subType, 9);
            string tipRazpl = string.Format(":72:/DTYPE/BUDJ/OPER/BISER\r\n/BAEREF/000000000000000000\r\n{0}", docType);
            string bicSL = paragraf.iban.Substring(4, 8);
            // Last day of the working month: DaysInMonth handles leap years, so February of a leap
            // year gives day 29. /PERIOD/ runs from rabMesec as stored to this day.
            DateTime kraiNaMes = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));

            return String.Format(redOsigBanka, sBIC, bicSL, data.ToString("yyMMdd"), cnt + 2,
                suma.ToString().Replace('.', ','), sIBAN, platecZ, sIBAN.Substring(4, 8), banka, "СИБАНК", 
                paragraf.iban, paragraf.ime, sOsnovanie, paragraf.osnovanieBezkasovo, "/PROL/NSSI\r\n/OPNAT/J\r\n",
                tipRazpl, Global.rabMesec.ToString("yyMMdd"), kraiNaMes.ToString("yyMMdd"), bulstat, platecZ);
        }

        /// <summary>
        /// Insurance line in the pipe format: basis, paragraph IBAN and BIC, amount to two
        /// decimals, the paragraph's basis and name, a fixed 9, the payment date, the period from
        /// rabMesec to the month's last day as ddMMyyyy, then payer and registration number. Unlike
        /// the block record, the payer name is not cut to 35 characters.
        /// </summary>
        private string OsigOBBEdinichen(Paragraf par, decimal suma, string platec,
            string bulstat, DateTime data)
        {
            DateTime kraiNaMes = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
            string redBG = "IBAN313|{0}|{1}|{2}|BGN|{3}|{4}||{5}||9|{6}|{7}|{8}|{9}|{10}|||\r\n";
            
            return String.Format(redBG, sOsnovanie, par.iban, par.bic, suma.ToString("0.00"), par.osnovanieBezkasovo, par.ime,
                            data.ToString("ddMMyyyy"), Global.rabMesec.ToString("ddMMyyyy"), kraiNaMes.ToString("ddMMyyyy"),
                            platec, bulstat);
        }

        /// <summary>
        /// Disposes the designer container, then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only scaling and the window title; the controls used above are inherited from the
        /// base form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Безкасово плащане - Е-банкиране";
        }
    }
}
