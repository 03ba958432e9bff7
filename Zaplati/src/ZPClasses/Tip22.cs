/*
 * Defines three absence items built on Otsastvie. Tip22 and Tip24 pay a fixed monthly base from
 * promBazi, prorated by working days in the part of the absence that falls in the month from otDen
 * to doData. Tip28 keeps days but pays nothing. Tip24 also drives csSchet.fZOObez from 2007 on.
 * For 2007 and later absences it extends the edit dialog with diary-entry fields and NOI bank
 * details, saving those through ObrabotiDanni and DobaviDB. Each SmetniSuma calls base.SmetniSuma
 * and SmetniDni before reading dniSchet.
 */
namespace Zaplati.ZPClasses
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Zaplati.ZPGlobal;

    #endregion

    /// <summary>
    /// Registers Tip22 in the absence group, listing pera rows of type 22 with a days column and a
    /// monthly sum column.
    /// </summary>
    [ImeGrupa("Отсъствия",
              new string[] { "Дни::3:5", "Сума за месеца::5:15" },
              "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 22",
              podGrID = true)]
    [Serializable]
    public class Tip22 : Otsastvie
    {
        #region Constructor

        public Tip22(int pero_id, int schet_id) : base(pero_id, schet_id)
        {
        }

        public Tip22(int pero_id, Schetovodna schet) : base(pero_id, schet)
        {
        }

        public Tip22()
        {
            enTipPero = TIP_PERO.t22_GLD23G_TYPE;
        }

        #endregion

        #region Properties

        // Builds one "н.dd.MM,Nд" string per entry that has counted days. Entries with zero days
        // are left out.
        public override string[] danni
        {
            get
            {
                System.Collections.Generic.List<string> sarr = new System.Collections.Generic.List<string>();

                for (byte i = 0; i < broi; ++i)
                {
                    if (this[i].dniSchet > 0)
                        sarr.Add("н." + this[i].otData.ToString("dd.MM") + "," + this[i].dniSchet + "д");
                }

                return sarr.ToArray();
            }
        }

        #endregion

        #region Methods

        // Gives the month's total for absences that started before 2007. Each entry pays dete2do3
        // per working day over the working days it covers in the month.
        protected override decimal SmetniSuma()
        {
            DateTime d, e, dt;

            byte i;
            decimal ret;
            DanniOtsastvie danniCurOt;

            base.SmetniSuma();
            ret = 0.0M;

            SmetniDni();
            for (i = 0; i < arrOts.Count; ++i)
            {
                danniCurOt = arrOts[i];

                // The month window starts at day otDen of rabMesec rather than at csSchet.otData.
                // Entries entirely outside it are skipped.
                if ((new DateTime(csSchet.rabMesec.Year, csSchet.rabMesec.Month, csSchet.otDen) > this[i].doData) ||
                    (this[i].otData > csSchet.doData))
                    continue;

                // e and d clamp the entry to the window, so RabDniPeriod counts only days inside
                // this month.
                if (this[i].doData > csSchet.doData)
                    e = csSchet.doData;
                else
                    e = this[i].doData;

                if (this[i].otData > new DateTime(csSchet.rabMesec.Year, csSchet.rabMesec.Month, csSchet.otDen))
                    d = this[i].otData;
                else
                    d = new DateTime(csSchet.rabMesec.Year, csSchet.rabMesec.Month, csSchet.otDen);

                DateTime tempDate;
                if (this[i].nachaloParvBoln != Konstanti.NullDate)
                    tempDate = this[i].nachaloParvBoln.AddDays(0);
                else
                    tempDate = this[i].otData.AddDays(0);

                dt = tempDate;

                // An absence whose start (nachaloParvBoln, else otData) is in 2007 or later is
                // zeroed and adds nothing.
                if (dt.Year >= 2007)
                {
                    this[i].suma = 0;
                    continue;
                }

                // For months before 2002-04-01, 0.01 is added to the base. For example, 50.00 over
                // 20 working days times 5 period days gives 12.50. When rabDni is zero, decimal
                // division throws DivideByZeroException. The catch then leaves the entry's suma
                // and ret unchanged.
                try
                {
                    ret += danniCurOt.suma = Math.Round((csSchet.schetovodni.promBazi.dete2do3 +
                            (csSchet.rabMesec < new DateTime(2002, 4, 1) ? 0.01M : 0.0M))/csSchet.grafik.rabDni*
                        csSchet.grafik.RabDniPeriod(d.Day, e.Day), 2, MidpointRounding.AwayFromZero);
                }
                catch (DivideByZeroException)
                {
                }
            }

            return ret;
        }

        // Lists each entry with counted days as the item code right-aligned in 3 characters, then
        // the name padded to 32, then the start date and days.
        public string[] pokajiDanni()
        {
            ArrayList toReturn = new ArrayList();

            for (byte i = 0; i < arrOts.Count; ++i)
            {
                if (this[i].dniSchet > 0)
                    toReturn.Add(string.Format("{0,3}. {1, -32}н.{2},{3}д",
                                               iKodPero, sImePero,
                                               this[i].otData.ToString("dd.MM"),
                                               this[i].dniSchet));
            }

            return (string[]) toReturn.ToArray(typeof(string));
        }

        // Both dialog overloads return OK without showing anything, so no entry can be edited
        // through them.
        public override DialogResult PokajiDialog(IWin32Window owner)
        {
            return DialogResult.OK;
        }

        public override DialogResult PokajiDialog(DanniOtsastvie danni, IWin32Window owner)
        {
            return DialogResult.OK;
        }

        #endregion
    }

    /// <summary>
    /// Registers Tip24 in the absence group, listing pera rows of type 24.
    /// </summary>
    [ImeGrupa("Отсъствия",
              new string[] { "Дни::3:5", "Сума за месеца::5:15" },
              "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 24",
              podGrID = true)]
    [Serializable]
    public class Tip24 : Otsastvie
    {
        #region Constructor

        public Tip24(int pero_id, int schet_id) : base(pero_id, schet_id)
        {
        }

        public Tip24(int pero_id, Schetovodna schet) : base(pero_id, schet)
        {
        }

        public Tip24()
        {
            enTipPero = TIP_PERO.t24_GLD2G_TYPE;
        }

        #endregion

        #region Properties

        // Unlike Tip22 and Tip28, this lists every entry, including those with zero counted days.
        public override string[] danni
        {
            get
            {
                System.Collections.Generic.List<string> sarr = new System.Collections.Generic.List<string>();

                for (byte i = 0; i < broi; ++i)
                {
                    sarr.Add("н." + this[i].otData.ToString("dd.MM") + "," + this[i].dniSchet + "д");
                }

                return sarr.ToArray();
            }
        }

        #endregion

        #region Methods

        // Does the same windowing as Tip22, but the base is minZap before 2002 and deteDo2 after.
        // From 2007 on, each entry also adds its share to csSchet.fZOObez. From July 2004 on,
        // payment requires enough insurance length.
        protected override decimal SmetniSuma()
        {
            DateTime d, e, dt;
            int statisticheskiOsig;
            int realenOsig;
            int osigGod;

            byte i;
            decimal ret;
            DanniOtsastvie danniCurOt;

            base.SmetniSuma();
            ret = 0.0M;

            SmetniDni();
            for (i = 0; i < arrOts.Count; ++i)
            {
                danniCurOt = arrOts[i];

                if ((new DateTime(csSchet.rabMesec.Year, csSchet.rabMesec.Month, csSchet.otDen) > this[i].doData) ||
                    (this[i].otData > csSchet.doData))
                    continue;

                if (this[i].doData > csSchet.doData)
                    e = csSchet.doData;
                else
                    e = this[i].doData;

                if (this[i].otData > new DateTime(csSchet.rabMesec.Year, csSchet.rabMesec.Month, csSchet.otDen))
                    d = this[i].otData;
                else
                    d = new DateTime(csSchet.rabMesec.Year, csSchet.rabMesec.Month, csSchet.otDen);

                DateTime tempDate;
                if (this[i].nachaloParvBoln != Konstanti.NullDate)
                    tempDate = this[i].nachaloParvBoln.AddDays(0);
                else
                    tempDate = this[i].otData.AddDays(0);

                dt = tempDate;

                // fZOObez lives on csSchet and is not reset here. It accumulates across entries,
                // and an entry covering every working day overwrites it with the full amount.
                if (csSchet.rabMesec.Year >= 2007)
                {
                    if (this[i].dniSchet == csSchet.grafik.rabDni)
                        csSchet.fZOObez = Math.Round(csSchet.schetovodni.promBazi.minOsd*2, 2,
                                                            MidpointRounding.AwayFromZero);
                    else
                    {
                        // The full amount is twice minOsd. For example, minOsd 200.00 gives
                        // 400.00; over 20 working days that is 20.00 per day, so 5 days add
                        // 100.00. The middle rounding has no mode given, so it uses
                        // round-half-to-even.
                        csSchet.fZOObez +=
                            Math.Round(
                                Math.Round(
                                    Math.Round(csSchet.schetovodni.promBazi.minOsd*2, 2, MidpointRounding.AwayFromZero)/
                                    csSchet.grafik.rabDni, 2)*this[i].dniSchet, 2, MidpointRounding.AwayFromZero);
                    }

                    // Caps the accumulated value at twice minOsd, so several partial entries
                    // cannot exceed one full month.
                    csSchet.fZOObez = Math.Round(Math.Min(csSchet.schetovodni.promBazi.minOsd*2, csSchet.fZOObez), 2,
                        MidpointRounding.AwayFromZero);

                    // The fZOObez update above still runs for 2007+ absences before they are
                    // zeroed. Older absences falling in 2007+ months go on to be paid.
                    if (dt.Year >= 2007)
                    {
                        this[i].suma = 0;
                        continue;
                    }
                }

                // The condition reads as July 2004 or later. For example, 2004-06 is not checked,
                // while 2004-07 and any 2005 month are.
                if (csSchet.rabMesec.Month >= 7 && csSchet.rabMesec.Year >= 2004 || csSchet.rabMesec.Year > 2004)
                {
                    KadarCollection.GetStaj(csSchet.schetovodni.kadID, csSchet.otData, out statisticheskiOsig, out realenOsig,
                        out osigGod, 1);

                    // Below 1 statistical and 6 real insurance, the entry is skipped without
                    // touching its suma.
                    if (statisticheskiOsig < 1 && realenOsig < 6)
                        continue;
                }

                try
                {
                    // Same proration as Tip22. A zero rabDni is caught and leaves the entry and
                    // ret unchanged.
                    ret += danniCurOt.suma = Math.Round((csSchet.rabMesec.Year < 2002
                            ? csSchet.schetovodni.promBazi.minZap
                            : csSchet.schetovodni.promBazi.deteDo2)/csSchet.grafik.rabDni*
                        csSchet.grafik.RabDniPeriod(d.Day, e.Day), 2, MidpointRounding.AwayFromZero);
                }
                catch (DivideByZeroException)
                {
                }
            }

            return ret;
        }

        public string[] pokajiDanni()
        {
            ArrayList toReturn = new ArrayList();

            for (byte i = 0; i < arrOts.Count; ++i)
            {
                if (this[i].dniSchet > 0)
                    toReturn.Add(string.Format("{0,3}. {1, -32}н.{2},{3}д",
                                               iKodPero, sImePero,
                                               this[i].otData.ToString("dd.MM"),
                                               this[i].dniSchet));
            }

            return (string[]) toReturn.ToArray(typeof(string));
        }

        // Only entries starting in 2007 or later reach the base dialog. Earlier ones return OK
        // without opening anything.
        public override DialogResult PokajiDialog(DanniOtsastvie danni, IWin32Window owner)
        {
            if (danni.otData.Year >= 2007)
                return base.PokajiDialog(danni, owner);

            return DialogResult.OK;
        }

        // After the base dialog is set up, the diary and NOI controls are shown and wired for a
        // 2007+ month. This applies when the absence starts in 2007 or later, judged by
        // nachaloParvBoln, or by otData when nachaloParvBoln is NullDate. The extra controls are
        // loaded from ownerKad as of csSchet.otData.
        protected override void InitDialog(IWin32Window owner)
        {
            base.InitDialog(owner);

            if (csSchet.rabMesec.Year >= 2007 &&
                (danniOts.nachaloParvBoln.Year >= 2007 ||
                 danniOts.nachaloParvBoln.Equals(Konstanti.NullDate) && danniOts.otData.Year >= 2007))
            {
                label4.Text = "Кодове на прил.: ";
                label4.Show();
                textBox4.Text = danniOts.dnevnikZapis.prilKodove;
                textBox4.ReadOnly = true;
                textBox4.Show();
                button1.Text = "...";
                button1.Show();
                // The handlers are attached on each call that passes the year test.
                button1.Click += new EventHandler(button1_Click);
                checkBox2.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
                checkBox2.Text = "Промяна";
                checkBox2.Show();
                checkBox2.Location = label10.Location;
                ckbDeklNoi.Checked = csSchet.ownerKad[csSchet.otData].noiDekl;
                ckbDeklNoi.Show();
                eBIC.Text = csSchet.ownerKad[csSchet.otData].noiBic;
                eBIC.Show();
                lBIC.Show();
                eIBAN.Text = csSchet.ownerKad[csSchet.otData].noiIBAN;
                eIBAN.Show();
                lIBAN.Show();
            }
        }

        // Ticking the box asks how many attachments a change-of-circumstances entry has. With a
        // positive count and a Yes answer, a diary record with that count is saved at once.
        // Unticking re-enables button1.
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
            {
                button1.Enabled = false;
                textBox4.Enabled = false;

                int broiPril = 0;
                string vavedeno;
                // Loops until the input is empty or a positive integer. The default "0", text, and
                // negative numbers all trigger the warning and ask again.
                while (true)
                {
                    vavedeno = Interaction.InputBox("Въведете брой на приложенията",
                                                    "Приложения за смяна на обстоятелствата", "0", form.Left, form.Top);
                    broiPril = 0;
                    if (vavedeno == "" || int.TryParse(vavedeno, out broiPril) && broiPril > 0)
                    {
                        // An empty input, as from Cancel, unticks the box. That re-enters this
                        // handler on the unchecked path and re-enables button1, and broiPril 0
                        // then returns.
                        checkBox2.Checked = vavedeno != "";
                        break;
                    }

                    MessageBox.Show(form, "Не сте въвели число!", "Брой приложения",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // With no count or a No answer, nothing is written and the box stays ticked.
                if (broiPril == 0 ||
                    MessageBox.Show(form,
                                    "Да бъде ли добавен запис за смяна на обстоятелствата в дневника на текущия месец?",
                                    form.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // The new record copies kadID and the sheet's blGodina, blSeriq and blNomer from
                // the entry's own diary record. It is dated today and carries the count instead of
                // codes.
                DnevnikZapis zapis = new DnevnikZapis(csSchet.rabMesec);
                zapis.kadID = danniOts.dnevnikZapis.kadID;
                zapis.blGodina = danniOts.dnevnikZapis.blGodina;
                zapis.blSeriq = danniOts.dnevnikZapis.blSeriq;
                zapis.blNomer = danniOts.dnevnikZapis.blNomer;
                zapis.dataZapis = DateTime.Today;
                zapis.tipDokument = new TipDokument(3);
                zapis.prilKodove = "";
                zapis.broiKodove = broiPril;
                // Saved immediately with a null transaction, independent of the dialog's later
                // result.
                zapis.DobaviDB(null);

                button1.Enabled = false;
                return;
            }

            button1.Enabled = true;
        }

        // Opens the code picker on the current attachment codes. On OK, the chosen codes go to
        // both the diary record and the read-only text box.
        protected virtual void button1_Click(object sender, EventArgs e)
        {
            FrmBolnPril frm = new FrmBolnPril(danniOts.dnevnikZapis.prilKodove, new TipDokument(2));
            if (frm.ShowDialog() == DialogResult.OK)
                textBox4.Text = danniOts.dnevnikZapis.prilKodove = frm.kodove;
        }

        // Copies the dialog state into the entry after the base processing. Under the same 2007
        // test as InitDialog, it fills the entry's diary record. Only when the dialog's owner is
        // FrmSchetovodna does it check, store and persist the NOI bank details, then update the
        // entry.
        protected override void ObrabotiDanni()
        {
            base.ObrabotiDanni();

            if (csSchet.rabMesec.Year >= 2007 &&
                (danniOts.nachaloParvBoln.Year >= 2007 ||
                 danniOts.nachaloParvBoln.Equals(Konstanti.NullDate) && danniOts.otData.Year >= 2007))
            {
                danniOts.dnevnikZapis.kadID = csSchet.schetovodni.kadID;
                danniOts.dnevnikZapis.prilKodove = textBox4.Text;
                // The change box selects TipDokument 3, else 2, matching the type used by the
                // record that checkBox2_CheckedChanged saves.
                if (checkBox2.Checked)
                    danniOts.dnevnikZapis.tipDokument = new TipDokument(3);
                else
                    danniOts.dnevnikZapis.tipDokument = new TipDokument(2);
                danniOts.dnevnikZapis.dataZapis = DateTime.Today;
                // A diary month at or before NullDate counts as unset and takes Global.tekMesec.
                if (danniOts.dnevnikZapis.mesec <= Konstanti.NullDate)
                    danniOts.dnevnikZapis.mesec = Global.tekMesec;
            }

            // Stops here when there is no csSchet or the owner form's ToString lacks
            // FrmSchetovodna.
            if (csSchet == null || !form.Owner.ToString().Contains("FrmSchetovodna"))
                return;

            // Both checks only warn. The IBAN and BIC are stored below whatever they contain.
            if (eIBAN.Text != "" && !new IBAN(eIBAN.Text).IsIbanCorrect())
                MessageBox.Show(form, "Некоректен IBAN!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            if (eBIC.Text == "" && eIBAN.Text != "")
                MessageBox.Show(form, "Не сте въвели BIC!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            csSchet.ownerKad[csSchet.otData].noiBic = eBIC.Text;
            csSchet.ownerKad[csSchet.otData].noiIBAN = eIBAN.Text;
            // The NOI declaration flag stays set only when the box is ticked and both IBAN and BIC
            // are non-empty.
            csSchet.ownerKad[csSchet.otData].noiDekl = ckbDeklNoi.Checked && eIBAN.Text != "" && eBIC.Text != "";
            KadarCollection.SetNOI_IBANDB((int)csSchet.ownerKad.kadID, csSchet.otData, eIBAN.Text, eBIC.Text,
                                          csSchet.ownerKad[csSchet.otData].noiDekl);

            // The entry is written back only if csSchet.otsastviq holds this item. A failed
            // ObnoviDB turns the dialog result into Cancel.
            if (csSchet.otsastviq.SadarjaPero(this) && !danniOts.ObnoviDB())
                form.DialogResult = DialogResult.Cancel;
        }

        // Saves the item, then updates the diary record of each entry that starts in the working
        // month, all within trans.
        public override bool DobaviDB(SqlTransaction trans)
        {
            // Once sums are closed (prikliucheniSumi), only the base save runs and no diary
            // records are touched.
            if (csSchet.prikliucheniSumi)
                return base.DobaviDB(trans);

            if (!base.DobaviDB(trans))
                return false;

            for (byte i = 0; i < broi; ++i)
            {
                // Only entries whose otData falls in rabMesec's month and year have their diary
                // record updated.
                if (this[i].otData.Month == csSchet.rabMesec.Month && this[i].otData.Year == csSchet.rabMesec.Year)
                {
                    // Runs after base.DobaviDB, so the diary record receives the entry's otsID as
                    // it stands after that save. The first failed update returns false and skips
                    // the rest.
                    this[i].dnevnikZapis.otsID = this[i].otsID;
                    this[i].dnevnikZapis.kadID = csSchet.schetovodni.kadID;
                    if (!this[i].dnevnikZapis.ObnoviDB(trans))
                        return false;
                }
            }

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Registers Tip28 in the absence group, listing pera rows of type 28.
    /// </summary>
    [ImeGrupa("Отсъствия",
              new string[] { "Дни::3:5", "Сума за месеца::5:15" },
              "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 28",
              podGrID = true)]
    [Serializable]
    public class Tip28 : Otsastvie
    {
        #region Constructor

        public Tip28(int pero_id, int schet_id) : base(pero_id, schet_id)
        {
        }

        public Tip28(int pero_id, Schetovodna schet) : base(pero_id, schet)
        {
        }

        public Tip28()
        {
            enTipPero = TIP_PERO.t28_ABSINFO_TYPE;
        }

        #endregion

        #region Methods

        // Counts days through SmetniDni for display but sets every entry's suma to 0 and returns
        // 0, so this item adds no money.
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();

            SmetniDni();
            for (byte i = 0; i < broi; ++i)
            {
                this[i].suma = 0;
            }

            return 0;
        }

        #endregion

        #region Properties

        // Lists only entries with counted days, in the same "н.dd.MM,Nд" form as Tip22.
        public override string[] danni
        {
            get
            {
                System.Collections.Generic.List<string> sarr = new System.Collections.Generic.List<string>();

                for (byte i = 0; i < broi; ++i)
                {
                    if (this[i].dniSchet > 0)
                        sarr.Add("н." + this[i].otData.ToString("dd.MM") + "," + this[i].dniSchet + "д");
                }

                return sarr.ToArray();
            }
        }

        // Same code, name, date and days layout as Tip22.pokajiDanni.
        public string[] pokajiDanni()
        {
            ArrayList toReturn = new ArrayList();

            for (byte i = 0; i < arrOts.Count; ++i)
            {
                if (this[i].dniSchet > 0)
                    toReturn.Add(string.Format("{0,3}. {1, -32}н.{2},{3}д",
                                               iKodPero, sImePero,
                                               this[i].otData.ToString("dd.MM"),
                                               this[i].dniSchet));
            }

            return (string[]) toReturn.ToArray(typeof(string));
        }

        #endregion

        #region Methods

        // Both overloads return OK without showing a dialog.
        public override DialogResult PokajiDialog(IWin32Window owner)
        {
            return DialogResult.OK;
        }

        public override DialogResult PokajiDialog(DanniOtsastvie danni, IWin32Window owner)
        {
            return DialogResult.OK;
        }

        #endregion
    }
}
