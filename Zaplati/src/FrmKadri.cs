/*
 * Windows Forms window that shows and edits the personnel data of one employee for the working
 * month. On load it fills the choice lists and autocomplete sources. It then either lists the
 * change dates of the globally selected employee (Global.kad, Global.CurrentKadIx) or shows a
 * blank, disabled record. FillForm copies one record into the controls, keeps a clone in fKad,
 * sets the window title when the employee is dismissed at the shown date, and enables the previous
 * and next buttons. Refresh and Activated run FillCbKadChanges again when Global.bOpresniFormi is
 * set, or when Global.kad no longer matches the employee in fKad.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    /// <summary>
    /// Контролния за въвеждане и наблюдение на данните </summary>
    public partial class FrmKadri : Form
    {
        /// <summary>
        /// Whether the form is editable; starts true.
        /// </summary>
        private bool formEnabled = true;
        /// <summary>
        /// Full oblast text as loaded, including any part after the first "|", which the text box
        /// does not show.
        /// </summary>
        private string eOblastTmp = "";
        private string eObstinaTmp = "";
        private string eNasmTmp = "";
        /// <summary>
        /// Starts at -1, the same value that Global.CurrentKadIx uses for no selection.
        /// </summary>
        int lastKadIx = -1;
        // записът, който формата редактира (копие), и датата на промяна, която е показана
        private Kadar fKad;
        /// <summary>
        /// Change date of the record shown; it is also the date at which dismissal is checked for
        /// the title and navigation.
        /// </summary>
        private DateTime cDataPromqna;
        private DateTime lastDataPromqna;
        private Grafik grafik;
        /// <summary>
        /// The back colour the new button had when the form loaded.
        /// </summary>
        private System.Drawing.Color bNovDefaultColor;
        // текстовете, заредени в полетата (за сравнение при промяна)
        private string sSlNo, sAdres, sPK, sAdresChujb, sEGN, sLKN, sOTVasn, sObrazovanie, sLKOt, sEmail, sProekt, sIBAN, sNoiIBAN, sBic, sDogN, sDopSporazN, sZapN, sOsStajGod, sOsStajMes, sOsStajDen, sOsStajChas, sTrStajKlasGod, sTrStajKlasMes, sTrStajKlasDen, sTrStajSysGod, sTrStajSysMes, sTrStajSysDen, sTrStajPredprGod, sTrStajPredprMes, sTrStajPredprDen, sTrStajPMes, sOsStajPMes, sRabDen, sPalenRabDen;

        // Constructor
        public FrmKadri()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        // Изпълнява се при зареждане на формата
        private void Kadri_Load(object sender, System.EventArgs e)
        {
            // An empty item is put at index 0 so that index 0 means no choice. FillForm falls back
            // to index 0 when a value is not found.
            UvoOsn.PopylniSpisyk(cbUvoOsn, true);
            cbUvoOsn.Items.Insert(0, "");

            var VOCol = new VOCollection(true);
            VOCol.PopylniListControl(cbVO.Items);
            cbVO.Items.Insert(0, "");

            eNKID.AutoCompleteCustomSource = Global.nkidList;
            eNKPD.AutoCompleteCustomSource = Global.nkpdList;

            Kv_grupa.PopalniSpisak(cbKvGrupa.Items, 0);
            cbKvGrupa.Items.Insert(0, "");

            eObrazovanie.AutoCompleteCustomSource = Global.obrList;


            // Creating a new employee is allowed only for users with the kadNaz right.
            bNov.Enabled = Global.prava.kadNaz;
            bNovDefaultColor = bNov.BackColor;

            // An index above -1 means an employee is selected, so its change dates are listed.
            // Otherwise an empty Kadar is shown and the form is disabled, dated the first day of
            // the working month.
            if (Global.CurrentKadIx > -1)
            {
                cDataPromqna = Global.kadList[Global.CurrentKadIx].dataPromqna;
                FillCbKadChanges();
            }
            else 
            {
                cDataPromqna = new DateTime(Global.kad.rabMesec.Year, Global.rabMesec.Month, 1);
                FillForm(new Kadar(null));
                EnableForm(false);
            }

            // The snapshot is taken after the fill above, so it holds the loaded values and not
            // the designer defaults.
            sSlNo = eSlNo.Text;
            sAdres = eAdres.Text;
            sPK = ePK.Text;
            sAdresChujb = eAdresChujb.Text;
            sEGN = eEgn.Text;
            sLKN = eLKN.Text;
            sOTVasn = eOTVazn.Text;
            sObrazovanie = eObrazovanie.Text;
            sLKOt = eLKOt.Text;
            sEmail = eEmail.Text;
            sProekt = eProekt.Text;
            sIBAN = eIBAN.Text;
            sNoiIBAN = eNoiIBAN.Text;
            sBic = eBic.Text;
            sDogN = eDogN.Text;
            sDopSporazN = eDopSporazN.Text;
            sZapN = eZapN.Text;
            sOsStajGod = eOsStajGod.Text;
            sOsStajMes = eOsStajMes.Text;
            sOsStajDen = eOsStajDen.Text;
            sOsStajChas = eOsStajChas.Text;
            sTrStajKlasGod = eTrStajKlasGod.Text;
            sTrStajKlasMes = eTrStajKlasMes.Text;
            sTrStajKlasDen = eTrStajKlasDen.Text;
            sTrStajSysGod = eTrStajSysGod.Text;
            sTrStajSysMes = eTrStajSysMes.Text;
            sTrStajSysDen = eTrStajSysDen.Text;
            sTrStajPredprGod = eTrStajPredprGod.Text;
            sTrStajPredprMes = eTrStajPredprMes.Text;
            sTrStajPredprDen = eTrStajPredprDen.Text;
            sTrStajPMes = eTrStajPMes.Text;
            sOsStajPMes = eOsStajPMes.Text;
            sRabDen = eRabDen.Text;
            sPalenRabDen = ePalenRabDen.Text;

            // This overwrites any grafik that FillForm took from the record's owner collection.
            grafik = Global.kad.grafik;
            // The log button is shown only to administrators.
            bLog.Visible = Global.prava.administrator;
        }

        private void FillCbKadChanges()
        {
            // Cleared first, so a repeated call does not add the same dates twice.
            cbKadChanges.Items.Clear();

            // With no employees at all the combo is hidden and a blank record is shown disabled.
            if (Global.kadList.Count < 1)
            {
                cbKadChanges.Visible = false;
                FillForm(new Kadar(null));
                EnableForm(false);
                return;
            }

            // A single record means no changes in the month, so it is shown directly and no date
            // choice is offered.
            if (Global.kad.Count < 2)
            {
                FillForm(Global.kad[0]);
                cbKadChanges.Items.Clear();
                cbKadChanges.Visible = false;
                sKadChanges.Text = "Няма промени за този кадър през месеца";
                return;
            }

            // One entry per record of the employee, in the collection's order, so a combo index
            // equals an index into Global.kad.
            for (var i = 0; i < Global.kad.Count; i++)
                cbKadChanges.Items.Add(Global.kad[i].dataPromqna.ToShortDateString());

            cbKadChanges.Visible = true;
            cbKadChanges.SelectedIndex = 0;
            // The first record is the base state, so the change count is Count - 1. Two records
            // give the singular text; five records give "Този кадър има 4 промени през месеца".
            if (Global.kad.Count == 2)
            {
                sKadChanges.Text = "Този кадър има 1 промяна през месеца";
            }
            else
            {
                sKadChanges.Text = "Този кадър има " + (Global.kad.Count - 1) + " промени през месеца";
            }

        }

        private void FillForm(Kadar tmpKad)
        {
            // The distribute-service button appears only while the working month is before the
            // current month.
            bRaznesiStaj.Visible = (Global.rabMesec.Ticks < Global.tekMesec.Ticks) ? true : false;
            cDataPromqna = tmpKad.dataPromqna;
            // Whether the form showed another employee until now (nothing yet on the first fill).
            bool drugKadar = fKad == null || fKad.KadID != Global.kad.kadID;
            // The clone is stored before the text clean-up below, which writes into tmpKad itself.
            fKad = tmpKad.Clone();
            // grafik is replaced only when the record belongs to a collection; otherwise the
            // previous value stays.
            if (fKad.OwnerCollection != null)
            {
                grafik = fKad.OwnerCollection.grafik;
            }
            // The warning depends on the globally selected employee, not on tmpKad, and shows each
            // time another employee is filled in. A refill of the same one (as when the form is
            // activated again on closing the warning) does not repeat it.
            if (drugKadar && Global.kad.kadID > -1 && Global.kad.nuCollection.Count == 0)
            {
                MessageBox.Show("Не е въведена дата на назначаване!", "Кадрова информация",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


            eSlNo.Text = tmpKad.slNo;
            eIme.Text = tmpKad.ime;
            eDlajnost.Text = tmpKad.dlajnost.ime;
            ckbEgn.Checked = tmpKad.lnch;
            eEgn.Text = tmpKad.egn;
            cbPol.SelectedIndex = tmpKad.pol;
            // Commas, apostrophes, backslashes and slashes are turned into spaces, and the cleaned
            // text is written back into tmpKad before it goes into the box. Most text fields below
            // repeat this.
            tmpKad.obrazovanie = (tmpKad.obrazovanie).Replace(",", " ");
            tmpKad.obrazovanie = (tmpKad.obrazovanie).Replace("'", " ");
            tmpKad.obrazovanie = (tmpKad.obrazovanie).Replace("\\", " ");
            tmpKad.obrazovanie = (tmpKad.obrazovanie).Replace("/", " ");
            eObrazovanie.Text = tmpKad.obrazovanie;

            eLKN.Text = tmpKad.LKNomer;
            edtpLKIzd.data = tmpKad.LKIzdadenaNa;
            tmpKad.LKIzdadenaOt = (tmpKad.LKIzdadenaOt).Replace(",", " ");
            tmpKad.LKIzdadenaOt = (tmpKad.LKIzdadenaOt).Replace("'", " ");
            tmpKad.LKIzdadenaOt = (tmpKad.LKIzdadenaOt).Replace("\\", " ");
            tmpKad.LKIzdadenaOt = (tmpKad.LKIzdadenaOt).Replace("/", " ");
            eLKOt.Text = tmpKad.LKIzdadenaOt;
            edtpRD.data = tmpKad.dataRChujd;

            ePK.Text = tmpKad.PK;

            tmpKad.oblast = (tmpKad.oblast).Replace(",", " ");
            tmpKad.oblast = (tmpKad.oblast).Replace("'", " ");
            tmpKad.oblast = (tmpKad.oblast).Replace("\\", " ");
            tmpKad.oblast = (tmpKad.oblast).Replace("/", " ");
            // The box shows only the text before the first "|", so "A|B" shows "A". The full
            // string is kept in eOblastTmp; the same holds for obstina and nasm.
            eOblastTmp = tmpKad.oblast;
            eOblast.Text = tmpKad.oblast.Contains("|") ? tmpKad.oblast.Substring(0, tmpKad.oblast.IndexOf("|")) : tmpKad.oblast;

            tmpKad.obstina = (tmpKad.obstina).Replace(",", " ");
            tmpKad.obstina = (tmpKad.obstina).Replace("'", " ");
            tmpKad.obstina = (tmpKad.obstina).Replace("\\", " ");
            tmpKad.obstina = (tmpKad.obstina).Replace("/", " ");
            eObstinaTmp = tmpKad.obstina;
            eObstina.Text = tmpKad.obstina.Contains("|") ? tmpKad.obstina.Substring(0, tmpKad.obstina.IndexOf("|")) : tmpKad.obstina;

            tmpKad.nasm = (tmpKad.nasm).Replace(",", " ");
            tmpKad.nasm = (tmpKad.nasm).Replace("'", " ");
            tmpKad.nasm = (tmpKad.nasm).Replace("\\", " ");
            tmpKad.nasm = (tmpKad.nasm).Replace("/", " ");
            eNasmTmp = tmpKad.nasm;
            eNasm.Text = tmpKad.nasm.Contains("|") ? tmpKad.nasm.Substring(0, tmpKad.nasm.IndexOf("|")) : tmpKad.nasm;

            tmpKad.raion = (tmpKad.raion).Replace(",", " ");
            tmpKad.raion = (tmpKad.raion).Replace("'", " ");
            tmpKad.raion = (tmpKad.raion).Replace("\\", " ");
            tmpKad.raion = (tmpKad.raion).Replace("/", " ");
            eRaion.Text = tmpKad.raion;

            tmpKad.adres = tmpKad.adres.Replace(",", " ");
            tmpKad.adres = tmpKad.adres.Replace("'", " ");
            tmpKad.adres = tmpKad.adres.Replace("\\", " ");
            tmpKad.adres = tmpKad.adres.Replace("/", " ");
            eAdres.Text = tmpKad.adres;

            // A country missing from the list falls back to the first item.
            var idxStrana = cbStrana.Items.IndexOf(tmpKad.strana);
            if (idxStrana > -1)
            {
                cbStrana.SelectedIndex = idxStrana;
            }
            else
            {
                cbStrana.SelectedIndex = 0;
            }

            tmpKad.adresChujbina = (tmpKad.adresChujbina).Replace(",", " ");
            tmpKad.adresChujbina = (tmpKad.adresChujbina).Replace("'", " ");
            tmpKad.adresChujbina = (tmpKad.adresChujbina).Replace("\\", " ");
            tmpKad.adresChujbina = (tmpKad.adresChujbina).Replace("/", " ");
            eAdresChujb.Text = tmpKad.adresChujbina;
            tmpKad.email = (tmpKad.email).Replace(",", " ");
            tmpKad.email = (tmpKad.email).Replace("'", " ");
            tmpKad.email = (tmpKad.email).Replace("\\", " ");
            tmpKad.email = (tmpKad.email).Replace("/", " ");
            eEmail.Text = tmpKad.email;
            // A default DateTime counts as no date and shows "няма".
            eNaz.Text = tmpKad.naz != new DateTime() ? tmpKad.naz.ToShortDateString() : "няма";
            eUvo.Text = tmpKad.uvo != new DateTime() ? tmpKad.uvo.ToShortDateString() : "няма";

            // The dismissed suffix is added only when the owner collection reports dismissal at
            // the shown change date. pol 2 selects the feminine word. The dismissal basis is
            // appended when it has text, e.g. "Кадрова информация - (Уволнена - X)".
            if (tmpKad.OwnerCollection.IsUvo(cDataPromqna) && Global.kadList.Count > 0)
            {
                if (tmpKad.pol == 2)
                {
                    Text = "Кадрова информация - (Уволнена";
                }
                else
                {
                    Text = "Кадрова информация - (Уволнен";
                }
                if (tmpKad.uvoOsnovanie.text != "")
                {
                    Text = Text + " - " + tmpKad.uvoOsnovanie.text + ")";
                }
                else
                {
                    Text += ")";
                }
            }
            else
            {
                Text = "Кадрова информация";
            }

            // Slashes are kept here; only commas, apostrophes and backslashes are replaced. The
            // same holds for the contract, agreement and order numbers below.
            tmpKad.proekt = (tmpKad.proekt).Replace(",", " ");
            tmpKad.proekt = (tmpKad.proekt).Replace("'", " ");
            tmpKad.proekt = (tmpKad.proekt).Replace("\\", " ");
            eProekt.Text = tmpKad.proekt;
            ckbBezSO.Checked = tmpKad.bezSO;
            cbVO.Text = tmpKad.VO.kodIme;
            // The tab is captioned for an order only when VO.id is 5; every other value uses the
            // contract caption.
            TabPDanniDog.Text = tmpKad.VO.id == 5 ? "Данни заповед" : "Данни договор";
            cbGVO.Text = tmpKad.gVO.ime;
            cbGVD.Text = tmpKad.gVD.ime;
            tmpKad.IBAN = (tmpKad.IBAN).Replace(",", " ");
            tmpKad.IBAN = (tmpKad.IBAN).Replace("'", " ");
            tmpKad.IBAN = (tmpKad.IBAN).Replace("\\", " ");
            tmpKad.IBAN = (tmpKad.IBAN).Replace("/", " ");
            eIBAN.Text = tmpKad.IBAN;
            tmpKad.noiIBAN = (tmpKad.noiIBAN).Replace(",", " ");
            tmpKad.noiIBAN = (tmpKad.noiIBAN).Replace("'", " ");
            tmpKad.noiIBAN = (tmpKad.noiIBAN).Replace("\\", " ");
            tmpKad.noiIBAN = (tmpKad.noiIBAN).Replace("/", " ");
            eNoiIBAN.Text = tmpKad.noiIBAN;
            tmpKad.noiBic = (tmpKad.noiBic).Replace(",", " ");
            tmpKad.noiBic = (tmpKad.noiBic).Replace("'", " ");
            tmpKad.noiBic = (tmpKad.noiBic).Replace("\\", " ");
            tmpKad.noiBic = (tmpKad.noiBic).Replace("/", " ");
            eBic.Text = tmpKad.noiBic;
            ckbNoiDekl.Checked = tmpKad.noiDekl;
            cbUvoOsn.Text = tmpKad.uvoOsnovanie.kodIme;

            // Negative values select the first item, for both combos.
            if (tmpKad.sisZap > -1)
            {
                cbSysZap.SelectedIndex = tmpKad.sisZap;
            }
            else
            {
                cbSysZap.SelectedIndex = 0;
            }
            if (tmpKad.Klasove > -1)
            {
                cbKlasove.SelectedIndex = tmpKad.Klasove;
            }
            else
            {
                cbKlasove.SelectedIndex = 0;
            }

            eNKID.Text = tmpKad.nkid.kodIme;
            eNKPD.Text = tmpKad.nkpd.kodIme;
            // The entry is found by its display form, the number with two digits, a dot, a space
            // and the name: number 3 and name "X" give "03. X". A miss selects the empty item
            // inserted at load.
            var idxKvGrupa = cbKvGrupa.Items.IndexOf(tmpKad.kvGrupa.nom.ToString("00") + ". " + tmpKad.kvGrupa.ime);
            cbKvGrupa.SelectedIndex = idxKvGrupa > -1 ? idxKvGrupa : 0;
            // A basis number of 0 or less leaves the field empty.
            eDogOsn.Text = tmpKad.osnovanieDogovor.osn > 0 ? tmpKad.osnovanieDogovor.kodSTekst : "";
            eRabDen.Text = tmpKad.prodRabDen.ToString("0.0");
            // Paid working days, notes and the stazh values come from the owner collection and not
            // from the record, so they are the same for every change date of the employee.
            ePalenRabDen.Text = tmpKad.OwnerCollection.palenRabDen.ToString();
            eOID.Text = tmpKad.oid.ToString();
            eBelejka.Text = tmpKad.OwnerCollection.belejki;

            eOsStajGod.Text = tmpKad.OwnerCollection.osStajGod.ToString();
            eOsStajMes.Text = tmpKad.OwnerCollection.osStajMes.ToString();
            eOsStajDen.Text = tmpKad.OwnerCollection.osStajDni.ToString();
            eOsStajChas.Text = tmpKad.OwnerCollection.osStajChas.ToString("0.0");

            eTrStajKlasGod.Text = tmpKad.OwnerCollection.trStajGod.ToString();
            eTrStajKlasMes.Text = tmpKad.OwnerCollection.trStajMes.ToString();
            eTrStajKlasDen.Text = tmpKad.OwnerCollection.trStajDni.ToString();

            eTrStajSysGod.Text = tmpKad.OwnerCollection.trStajSisGod.ToString();
            eTrStajSysMes.Text = tmpKad.OwnerCollection.trStajSisMes.ToString();
            eTrStajSysDen.Text = tmpKad.OwnerCollection.trStajSisDni.ToString();

            eTrStajPredprGod.Text = tmpKad.OwnerCollection.trStajPredprGod.ToString();
            eTrStajPredprMes.Text = tmpKad.OwnerCollection.trStajPredprMes.ToString();
            eTrStajPredprDen.Text = tmpKad.OwnerCollection.trStajPredprDni.ToString();

            eOsStajPMes.Text = tmpKad.OwnerCollection.osStajChasPMes.ToString("0.0");
            eTrStajPMes.Text = tmpKad.OwnerCollection.trStajDniPMes.ToString();

            tmpKad.nomerDogovor = (tmpKad.nomerDogovor).Replace(",", " ");
            tmpKad.nomerDogovor = (tmpKad.nomerDogovor).Replace("'", " ");
            tmpKad.nomerDogovor = (tmpKad.nomerDogovor).Replace("\\", " ");
            eDogN.Text = tmpKad.nomerDogovor.ToString();
            tmpKad.nomerDopSporaz = (tmpKad.nomerDopSporaz).Replace(",", " ");
            tmpKad.nomerDopSporaz = (tmpKad.nomerDopSporaz).Replace("'", " ");
            tmpKad.nomerDopSporaz = (tmpKad.nomerDopSporaz).Replace("\\", " ");
            eDopSporazN.Text = tmpKad.nomerDopSporaz.ToString();
            eOTVazn.Text = tmpKad.osnTrudovoVazn.ToString("0.00");

            edtpDogData.data = tmpKad.dataDogovor;
            edtpDopSporazData.data = tmpKad.dopSporazumenie;
            edtpDogSrok.data = tmpKad.srokDogovor;

            tmpKad.ZapN = (tmpKad.ZapN).Replace(",", " ");
            tmpKad.ZapN = (tmpKad.ZapN).Replace("'", " ");
            tmpKad.ZapN = (tmpKad.ZapN).Replace("\\", " ");
            eZapN.Text = tmpKad.ZapN;
            edtpZapData.data = tmpKad.ZapData;
            edtpZapSrok.data = tmpKad.ZapSrok;

            // Without a selected employee both navigation buttons are disabled.
            if (Global.CurrentKadIx < 0)
            {
                bPredishen.Enabled = false;
                bSledvasht.Enabled = false;
                return;
            }

            // When dismissed employees are shown, the buttons depend only on the position in
            // kadList: previous is off at index 0, next is off at the last index.
            if (Global.appSettings.pokajiUvolneni > 0)
            {
                if (Global.CurrentKadIx == 0)
                {
                    bPredishen.Enabled = false;
                }
                else
                {
                    bPredishen.Enabled = true;
                }
                if (Global.CurrentKadIx == Global.kadList.Count - 1)
                {
                    bSledvasht.Enabled = false;
                }
                else
                {
                    bSledvasht.Enabled = true;
                }

                return;
            }

            // Otherwise previous is enabled only if some earlier employee is not dismissed at
            // cDataPromqna. With index 3, where employees 2 and 1 are dismissed and 0 is not, it
            // is enabled; if all three are dismissed it stays disabled.
            bPredishen.Enabled = false;
            for (var i = Global.CurrentKadIx; i > 0; i--)
            {
                if (!KadarCollection.IsUvo(Global.kadList[i - 1].kadID, cDataPromqna))
                {
                    bPredishen.Enabled = true;
                    break;
                }
            }

            bSledvasht.Enabled = false;
            // The same check forward: next is enabled only when some later employee is not
            // dismissed at the shown date.
            for (var i = Global.CurrentKadIx; i < Global.kadList.Count - 1; i++)
            {
                if (!KadarCollection.IsUvo(Global.kadList[i + 1].kadID, cDataPromqna))
                {
                    bSledvasht.Enabled = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Прерисува формата след зареждане на глобалните променливи </summary>
        public override void Refresh()
        {
            base.Refresh();
            // The sources are assigned again so that the boxes use the lists Global holds now.
            eNKID.AutoCompleteCustomSource = Global.nkidList;
            eNKPD.AutoCompleteCustomSource = Global.nkpdList;
            // Reloads only while Global.bOpresniFormi is set: Mono also refreshes the form when a
            // dialog closes, and a reload there would drop what was typed.
            if (Global.bOpresniFormi) FillCbKadChanges();
        }
        private void FrmKadri_Activated(object sender, EventArgs e)
        {
            // Reloads only when another window changed the current employee or all forms are
            // refreshed (Mono activates the form each time a dialog or message box closes).
            if (Global.bOpresniFormi || fKad.KadID != Global.kad.kadID) FillCbKadChanges();
        }
    }
}
