/*
 * Shows a bracket table of threshold amounts and percentages (TablicaDodCollection) as formatted
 * text and lets the user edit its rows in a panel of eleven amount/percent text box pairs. On load
 * the text is drawn and TextChanged handlers are wired. The Данни button expands the form and
 * fills the boxes through PokajiDanni, and completing the last visible row reveals the next one.
 * Edits are tracked by bPromqna and a trailing "~" in the title. Saving builds a new collection
 * from the boxes: in "ОК" mode it is handed back through tablicaDOD with DialogResult.OK,
 * otherwise it replaces the month's rows in the database and puts the old rows back if the write
 * fails.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

#endregion

namespace Zaplati.ZPClasses
{
    /// <summary>Представя таблица ДОД. Същността на таблица ДОД е колекцията от данни - действаща сума, процент</summary>
    public class FrmTablicaDod : Form
    {
        #region Декларации

        /// <summary>Масива с TextBox-ове за суми</summary>
        private List<TextBox> arrSumi;

        /// <summary>Масива с TextBox-ове за procenti</summary>
        private List<TextBox> arrProcenti;

        /// <summary>
        /// Collection that is displayed and edited; after a successful save, or an OK in review
        /// mode, it is replaced by the newly built collection, while the previous one is still used
        /// to restore the database if writing fails.
        /// </summary>
        private TablicaDodCollection clTablicaDod;
        /// <summary>
        /// Index in arrSumi of the last visible amount box, kept between 1 and 10 by PokajiDanni
        /// and the TextChanged handlers; bZapazi_Click uses it as the bound for reading rows. It is
        /// set by PokajiDanni before the edit panel is first shown.
        /// </summary>
        private int ixPosledenVidim;
        /// <summary>
        /// Month stamped on every row built in bZapazi_Click.
        /// </summary>
        private DateTime dRabMesec;
        /// <summary>
        /// True while the boxes hold edits that have not been saved; it is mirrored by the "~"
        /// suffix on the form title.
        /// </summary>
        private bool bPromqna;

        private IContainer components;
        private TextBox eTablicaDOD;
        private Button bZatvori;
        private Button bZapazi;
        private Button bDanni;
        private Panel pDanni;
        private TextBox s1;
        private TextBox p11;
        private TextBox p10;
        private TextBox p9;
        private TextBox p8;
        private TextBox p7;
        private TextBox p6;
        private TextBox p5;
        private TextBox p4;
        private TextBox p3;
        private TextBox p2;
        private TextBox p1;
        private TextBox s11;
        private TextBox s10;
        private TextBox s9;
        private TextBox s8;
        private TextBox s7;
        private TextBox s6;
        private TextBox s5;
        private TextBox s4;
        private TextBox s3;
        private TextBox s2;
        private Panel panel1;
        private TextBox s12;
        private HelpProvider hlpTDOD;
        private Button bHelp;

        #endregion

        #region Инициализация

        /// <summary>Конструктор, инициализиращ нова таблица ДОД</summary>
        /// <param name="mes">Месец/година за създаваната таблица ДОД - за запис в БД</param>
        public FrmTablicaDod(DateTime mes)
        {
            // InitializeComponent must run first, because the lines below set bZapazi.Text and the
            // Load handler relies on the designer controls.
            InitializeComponent();
            dRabMesec = mes;
            // Starts from a collection built for the month; in this mode saving writes straight to
            // the database.
            clTablicaDod = new TablicaDodCollection(dRabMesec);
            bZapazi.Text = "Запази";
        }

        /// <summary>Конструктор, инициализиращ съществуваща таблица ДОД</summary>
        /// <param name="tdc">TablicaDodCollection обект, който да се покаже за разглеждане. 
        /// Този обект да се използва като източник при извикването на tablicaDOD</param>
        public FrmTablicaDod(TablicaDodCollection tdc)
        {
            //В този случай - при разлисване на конкретен месец - бутонът за запис трябва да изглежда като ОК
            InitializeComponent();
            // The caller's collection object is shown directly, and it stays the result of
            // tablicaDOD unless a save replaces it.
            clTablicaDod = tdc;
            dRabMesec = tdc.rabMesec;
            bZapazi.Text = "ОК";
        }
        #endregion

        #region Методи
        /// <summary>Текущото съдържание на таблица ДОД, според редактиранията върху формата</summary>
        public TablicaDodCollection tablicaDOD
        {
            // Returns the collection currently held, which is the newly built one after OK, or the
            // original one if nothing was saved.
            get { return clTablicaDod; }
        }
        #endregion

        #region Обработващи метода -------------------------------------------------------

        /// <summary>Метод, изпълняващ се при зареждане на формата</summary>
        private void FrmTablicaDod_Load(object sender, System.EventArgs e)
        {
            // PokajiSumi uses only the collection and eTablicaDOD, so it can run before the box
            // lists exist.
            PokajiSumi();
            //Инициализираме масивите за работа с таблица ДОД
            arrSumi = new List<TextBox>();
            arrProcenti = new List<TextBox>();
            // s12 is left out of the lists; it is a read-only mirror of the last threshold. Data
            // pairs arrSumi[ix] with arrProcenti[ix], although on screen each percent box sits on
            // the row below its amount, next to the next threshold (p1 beside s2).
            arrSumi.AddRange(new TextBox[11] { s1, s2, s3, s4, s5, s6, s7, s8, s9, s10, s11 });
            arrProcenti.AddRange(new TextBox[11] { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11 });
            // Handlers are attached only after both lists are filled, because they look up the
            // sender's index in them.
            for (int ix = 0; ix < arrSumi.Count; ix++)
            {
                arrSumi[ix].TextChanged += Suma_TextChanged;
                arrProcenti[ix].TextChanged += Procent_TextChanged;
            }
            // 270 and 436 are the collapsed and expanded heights; bDanni_Click toggles by
            // comparing against exactly these values.
            Height = 270;
            pDanni.Visible = false;
            // Clears the change flag and any "~" so that the freshly opened form starts unchanged.
            Promqna(false);
        }

        /// <summary>Метод, регистриращ промени в сумата</summary>
        private void Suma_TextChanged(object sender, System.EventArgs e)
        {
            Promqna(true);
            // Emptying an amount box deletes the matching row from the collection at once and
            // redraws both views.
            if (((TextBox)sender).Text == "")
            {
                int ix = arrSumi.IndexOf((TextBox)sender);
                // An index at or beyond Count removes nothing. This is the case when PokajiDanni
                // blanks the spare entry box at arrSumi[Count].
                if (ix < clTablicaDod.Count) clTablicaDod.RemoveAt(ix);
                PokajiSumi();
                PokajiDanni();
                // Needed again because PokajiDanni ends with Promqna(false).
                Promqna(true);
                return;
            }
            decimal n = 0;
            decimal d = 0;
            // Editing the amount before the entry row copies its parsed value into the read-only
            // s12.
            if (sender == arrSumi[ixPosledenVidim - 1] && decimal.TryParse(((TextBox)sender).Text, out n))
            {
                //Присвоява сумата от предпоследния TextBox суми, за да я види потребителя
                s12.Text = n.ToString("0.00");
            }
            // The entry row counts as complete when its amount and the percent box beside it
            // (index one lower) both parse. Example: at 2, filling s3 while p2 holds a number
            // moves to 3 and shows s4, p3, label7 and label8. At the cap of 10, the same s11, p10
            // and label21/label22 are shown again.
            if (sender == arrSumi[ixPosledenVidim] && decimal.TryParse(((TextBox)sender).Text, out n) &&
                decimal.TryParse(arrProcenti[ixPosledenVidim - 1].Text, out d)
            )
            {
                //Ако има процент на предходния ред, значи сега се е допълнил последния ред
                if (ixPosledenVidim < 10) ixPosledenVidim++;
                arrSumi[ixPosledenVidim].Show();
                arrProcenti[ixPosledenVidim - 1].Show();
                // The row labels are locals of InitializeComponent, so they can only be reached by
                // name. Row k uses label(2k+1) "до:" and label(2k+2) "%", which means renaming
                // them would break this lookup.
                pDanni.Controls["label" + (ixPosledenVidim * 2 + 1)].Visible = true;
                pDanni.Controls["label" + (ixPosledenVidim * 2 + 2)].Visible = true;
                //Присвоява сумата от последния TextBox суми, за да я види потребителя
                s12.Text = n.ToString("0.00");
            }
        }

        /// <summary>Метод, регистриращ промени в процента</summary>
        private void Procent_TextChanged(object sender, System.EventArgs e)
        {
            Promqna(true);
            // Unlike an emptied amount, an emptied percent leaves the collection untouched.
            if (((TextBox)sender).Text == "") return;
            decimal n = 0;
            decimal d = 0;
            // Mirror of the amount case: the row is completed from the percent side when the last
            // percent parses and the amount next to it already holds a number.
            if (sender == arrProcenti[ixPosledenVidim - 1] && decimal.TryParse(((TextBox)sender).Text, out n) &&
                decimal.TryParse(arrSumi[ixPosledenVidim].Text, out d)
            )
            {
                //Ако има сума в последния TextBox, значи сега се е допълнил последния ред
                if (ixPosledenVidim < 10) ixPosledenVidim++;
                arrSumi[ixPosledenVidim].Show();
                arrProcenti[ixPosledenVidim - 1].Show();
                pDanni.Controls["label" + (ixPosledenVidim * 2 + 1)].Visible = true;
                pDanni.Controls["label" + (ixPosledenVidim * 2 + 2)].Visible = true;
                //Присвоява сумата от последния TextBox суми, за да я види потребителя
                s12.Text = d.ToString("0.00");
            }
        }

        /// <summary>Отбелязва дали има промяна в данните и променя заглавието на Формата според това</summary>
        /// <param name="bProm">True за да се промени заглавието на формата, посочващо, че е регистрирана промяна в данните</param>
        private void Promqna(bool bProm)
        {
            bPromqna = bProm;
            if (bProm)
            {
                // Text[Text.Length - 1] requires a non-empty title; InitializeComponent sets
                // "Таблица ДОД". Only one "~" is ever appended.
                if (Text[Text.Length - 1] != '~') Text += "~";
            }
            else
            {
                if (Text[Text.Length - 1] == '~') Text = Text.Remove(Text.Length - 1);
            }
        }

        /// <summary>Поставя данните за таблица ДОД като текст във върха на формата</summary>
        private void PokajiSumi()
        {
            // The text is rebuilt from scratch on every call; an empty collection leaves it blank.
            eTablicaDOD.Text = "";
            // Running fixed amount accumulated from the earlier brackets. Example rows (300, 10)
            // and (1000, 20): the second line adds (1000-300)*10/100 = 70, and the closing line
            // reads "над 1000 ... 70 + 20% за горницата над 1000".
            decimal sumaDo = 0;
            for(int ix = 0; ix < clTablicaDod.Count; ix++)
            {
                //Първият ред е малко по-различен
                if (ix == 0)
                    eTablicaDOD.Text += string.Format(
                        "{0,12}До {1,11} необлагаеми\r\n", "", clTablicaDod[0].nad.ToString("C")
                    );
                else if (ix == 1)
                {
                    // The percentage of row ix-1 applies between the thresholds of rows ix-1 and
                    // ix. The second line has no fixed amount yet, so a blank fills that column.
                    // The percent is stored as a whole number and divided by 100 before "P"
                    // formatting.
                    eTablicaDOD.Text += string.Format(
                        "от {0,8} до {1,11} {2,9}   {3} за горницата над {4,11}\r\n",
                        (clTablicaDod[ix-1].nad + 0.01m).ToString("0.00"),
                        clTablicaDod[ix].nad.ToString("C"),
                        " ",
                        (clTablicaDod[ix - 1].procent/100).ToString("P"),
                        clTablicaDod[ix - 1].nad.ToString("C")
                        );
                    sumaDo += (clTablicaDod[ix].nad - clTablicaDod[ix-1].nad) * clTablicaDod[ix - 1].procent / 100;
                }
                else
                {
                    eTablicaDOD.Text += string.Format(
                        "от {0,8} до {1,11} {2,9} + {3} за горницата над {4,11}\r\n",
                        (clTablicaDod[ix - 1].nad + 0.01m).ToString("0.00"),
                        clTablicaDod[ix].nad.ToString("C"),
                        sumaDo.ToString("C"),
                        (clTablicaDod[ix - 1].procent / 100).ToString("P"),
                        clTablicaDod[ix - 1].nad.ToString("C")
                        );
                    sumaDo += (clTablicaDod[ix].nad - clTablicaDod[ix - 1].nad)*clTablicaDod[ix-1].procent/100;
                }
                // After the last row comes the open-ended line using that row's own percent; with
                // a single row only the "До" line and this line appear.
                if (ix == clTablicaDod.Count - 1)
                    //Редът над последната сума
                    eTablicaDOD.Text += string.Format(
                        "{0,11}над {1,11} {2,9} + {3} за горницата над {1,11}\r\n",
                        "",
                        clTablicaDod[ix].nad.ToString("C"),
                        sumaDo.ToString("C"),
                        (clTablicaDod[ix].procent/100).ToString("P")
                        );
            }
        }

        /// <summary>Показва допълнително данните за таблица ДОД в панела за редакция</summary>
        private void PokajiDanni()
        {
            // Example with Count 4: the value is 4, and the loop hides s6..s11, p5..p10 and their
            // labels. The next loop fills s1..s3 and p1..p3. s4 and s12 get the last threshold,
            // p11 gets its percent, and s5 and p4 are left empty as the entry row.
            ixPosledenVidim = clTablicaDod.Count == 0 ? 1 : Math.Min(clTablicaDod.Count, 10);
            for (int ix = ixPosledenVidim + 1; ix < arrSumi.Count; ix++)
            {
                arrSumi[ix].Visible = false;
                arrProcenti[ix - 1].Visible = false;
                pDanni.Controls["label" + (ix*2+1)].Visible = false;
                pDanni.Controls["label" + (ix*2+2)].Visible = false;
            }
            // Setting Text here fires the TextChanged handlers, which set the change flag; the
            // final Promqna(false) clears it again.
            for (int ix = 0; ix < clTablicaDod.Count-1; ix++)
            {
                arrSumi[ix].Text = clTablicaDod[ix].nad.ToString("0.00");
                arrProcenti[ix].Text = clTablicaDod[ix].procent.ToString("0.00");
            }
            //Ако клТаблицаДОД е празна, няма да се напълнят позвените за редактиране 
            //(обърнатите надолу 1 и до безкрайност в табл ДОД).
            if (clTablicaDod.Count != 0)
            {
                //Последният ред (към безкрайност) е с малко по-различни места
                if (clTablicaDod.Count < arrSumi.Count) arrSumi[clTablicaDod.Count].Text = "";
                // The last row's percent is shown in p11 next to s12, so its normal slot is
                // blanked. The percent handler ignores the empty text.
                arrProcenti[clTablicaDod.Count - 1].Text = "";
                s12.Text = arrSumi[clTablicaDod.Count - 1].Text = clTablicaDod[clTablicaDod.Count - 1].nad.ToString("0.00");
                p11.Text = clTablicaDod[clTablicaDod.Count - 1].procent.ToString("0.00");
            }
            Promqna(false);
        }

        /// <summary>Метод, обработващ натискане на бутон Затвори. Затваря Формата</summary>
        private void bZatvori_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>Метод, обработващ натискането на бутон Данни</summary>
        private void bDanni_Click(object sender, System.EventArgs e)
        {
            if (Height == 270)
            {
                //Разширява Формата надолу, показва панела за редакция на данните от таблица ДОД
                //и бутона Запис
                Height = 436;
                pDanni.Visible = true;
                bZapazi.Visible = true;
                PokajiDanni();
            }
            else if (Height == 436)
            {
                //Свива Формата на първоначалния й размер и скрива панела и бутона Запис
                Height = 270;
                pDanni.Visible = bZapazi.Visible = false;
            }
        }

        /// <summary>Метод, обработващ натискането на бутон Запази. Записва данните в таблица ДОД</summary>
        private void bZapazi_Click(object sender, System.EventArgs e)
        {
            // Without edits nothing is written; only review mode closes with OK.
            if (bPromqna)
            {
                try
                {
                    // A fresh collection is built so that clTablicaDod keeps the previous rows for
                    // display and restore until the save succeeds.
                    TablicaDodCollection tdcNova = new TablicaDodCollection();
                    tdcNova.rabMesec = dRabMesec;
                    decimal nad = 0;
                    decimal proc = 0;
                    //За всеки ред взема сумата и процента от съответните TextBox-ове
                    for (int ix = 0; ix < ixPosledenVidim-1; ix++)
                    {
                        if (!decimal.TryParse(arrSumi[ix].Text, out nad))
                        {
                            MessageBox.Show(this, "Синтактична грешка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            arrSumi[ix].Focus();
                            return;
                        }
                        if (!decimal.TryParse(arrProcenti[ix].Text, out proc))
                        {
                            MessageBox.Show(this, "Синтактична грешка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            arrProcenti[ix].Focus();
                            return;
                        }
                        tdcNova.Dobavi(new RedTablicaDod(nad, proc, dRabMesec));
                    }
                    //Добавя последния ред в таблица ДОД
                    if (!s11.Visible || s11.Text == "")
                    {
                        if (!decimal.TryParse(arrSumi[ixPosledenVidim - 1].Text, out nad))
                        {
                            MessageBox.Show(this, "Синтактична грешка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            arrSumi[ixPosledenVidim - 1].Focus();
                            return;
                        }
                        if (!decimal.TryParse(p11.Text, out proc))
                        {
                            MessageBox.Show(this, "Синтактична грешка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            p11.Focus();
                            return;
                        }
                        tdcNova.Dobavi(new RedTablicaDod(nad, proc, dRabMesec));
                    }
                    else
                    {
                        if (!decimal.TryParse(s10.Text, out nad))
                        {
                            MessageBox.Show(this, "Синтактична грешка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            s10.Focus();
                            return;
                        }
                        if (!decimal.TryParse(p10.Text, out proc))
                        {
                            MessageBox.Show(this, "Синтактична грешка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            p10.Focus();
                            return;
                        }
                        tdcNova.Dobavi(new RedTablicaDod(nad, proc, dRabMesec));
                        if (!decimal.TryParse(s11.Text, out nad))
                        {
                            MessageBox.Show(this, "Синтактична грешка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            s11.Focus();
                            return;
                        }
                        if (!decimal.TryParse(p11.Text, out proc))
                        {
                            MessageBox.Show(this, "Синтактична грешка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            p11.Focus();
                            return;
                        }
                        tdcNova.Dobavi(new RedTablicaDod(nad, proc, dRabMesec));
                    }
                    //Ако формата е инициализирана да работи като ОК, значи бутонът Запази е трябвало да изглежда като ОК
                    //Това става при преглед на минали данни. В този случай, няма връзка с БД, и клиентът на формата 
                    //ще запише данните към БД чрез връщане на резултата чрез свойството tablicaDOD
                    if (bZapazi.Text == "ОК")
                    {
                        // Review mode: the new collection replaces the held one and is returned
                        // through tablicaDOD, leaving persistence to the caller.
                        clTablicaDod = tdcNova;
                        PokajiDanni();
                        PokajiSumi();
                        Promqna(false);
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        //Иначе - връзка с БД има
                        clTablicaDod.IztriiMesecDB(null);    //Изтриваме сегашните данни за месеца
                        //и записваме новите, като ако това е успешно
                        bool bZapisano = false;
                        // The month's rows were already deleted above. The finally block deletes
                        // and rewrites the old rows when DobaviDB returns false or throws; an
                        // exception still reaches the outer catch after that restore.
                        try
                        {
                            bZapisano = tdcNova.DobaviDB(null);
                        }
                        finally
                        {
                            //Ако записът не е успешен, връщаме предишните данни за месеца
                            if (!bZapisano)
                            {
                                clTablicaDod.IztriiMesecDB(null);
                                clTablicaDod.DobaviDB(null);
                            }
                        }
                        if (bZapisano) //връзка с БД има
                        {
                            // Once the write succeeds, the new collection is adopted, the views
                            // are redrawn and the account recalculation runs for Global.rabMesec.
                            clTablicaDod = tdcNova; //сменяме ръчно съдържанието на клТаблицаДОД
                            //Показваме промените
                            PokajiSumi();
                            PokajiDanni();
                            Promqna(false);
                            //И пишем графа 20 на платежното според нови данни
                            Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
                        }
                        else
                        {
                            // On failure the old collection is redrawn, which overwrites the
                            // user's edits in the boxes and clears the change flag.
                            PokajiSumi();
                            PokajiDanni();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the database calls are shown with the method name as the
                    // caption, and the form stays open.
                    MessageBox.Show(this, ex.Message, "bZapazi_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                //Няма промени, но в случай, че Формата е ОК, да се върне DialogResult.OK
                if (bZapazi.Text == "ОК")
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>Резултант на бутона Помощ - показва помощ</summary>
        private void bHelp_Click(object sender, System.EventArgs e)
        {
            // Opens the same help file and topic "902" that InitializeComponent assigns to the
            // form for F1.
            Help.ShowHelp(this, hlpTDOD.HelpNamespace, HelpNavigator.TopicId, "902");
        }
        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so only the base disposal
            // actually runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The labels are created as locals and are found later only through their Name values
        /// inside pDanni. bZapazi starts hidden and is the AcceptButton, while bZatvori returns
        /// DialogResult.Cancel as the CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.eTablicaDOD = new TextBox();
            this.bZatvori = new Button();
            this.bZapazi = new Button();
            this.bDanni = new Button();
            this.pDanni = new Panel();
            this.panel1 = new Panel();
            this.p11 = new TextBox();
            this.p10 = new TextBox();
            this.p9 = new TextBox();
            this.p8 = new TextBox();
            this.p7 = new TextBox();
            this.p6 = new TextBox();
            this.p5 = new TextBox();
            this.p4 = new TextBox();
            this.p3 = new TextBox();
            this.p2 = new TextBox();
            this.p1 = new TextBox();
            this.s12 = new TextBox();
            this.s11 = new TextBox();
            this.s10 = new TextBox();
            this.s9 = new TextBox();
            this.s8 = new TextBox();
            this.s7 = new TextBox();
            this.s6 = new TextBox();
            this.s5 = new TextBox();
            this.s4 = new TextBox();
            this.s3 = new TextBox();
            this.s2 = new TextBox();
            this.s1 = new TextBox();
            this.hlpTDOD = new HelpProvider();
            this.bHelp = new Button();
            Label label1 = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            Label label4 = new Label();
            Label label5 = new Label();
            Label label6 = new Label();
            Label label7 = new Label();
            Label label8 = new Label();
            Label label9 = new Label();
            Label label10 = new Label();
            Label label11 = new Label();
            Label label12 = new Label();
            Label label13 = new Label();
            Label label14 = new Label();
            Label label15 = new Label();
            Label label16 = new Label();
            Label label17 = new Label();
            Label label18 = new Label();
            Label label20 = new Label();
            Label label21 = new Label();
            Label label22 = new Label();
            Label label24 = new Label();
            Label label19 = new Label();
            Label label23 = new Label();
            this.pDanni.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(42, 6);
            label1.Name = "label1";
            label1.Size = new Size(25, 13);
            label1.TabIndex = 0;
            label1.Text = "До:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(148, 6);
            label2.Name = "label2";
            label2.Size = new Size(74, 13);
            label2.TabIndex = 2;
            label2.Text = "необлагаеми";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(42, 32);
            label3.Name = "label3";
            label3.Size = new Size(22, 13);
            label3.TabIndex = 0;
            label3.Text = "до:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(194, 32);
            label4.Name = "label4";
            label4.Size = new Size(15, 13);
            label4.TabIndex = 4;
            label4.Text = "%";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(42, 58);
            label5.Name = "label5";
            label5.Size = new Size(22, 13);
            label5.TabIndex = 0;
            label5.Text = "до:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(194, 58);
            label6.Name = "label6";
            label6.Size = new Size(15, 13);
            label6.TabIndex = 4;
            label6.Text = "%";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(42, 84);
            label7.Name = "label7";
            label7.Size = new Size(22, 13);
            label7.TabIndex = 0;
            label7.Text = "до:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(194, 84);
            label8.Name = "label8";
            label8.Size = new Size(15, 13);
            label8.TabIndex = 4;
            label8.Text = "%";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(42, 110);
            label9.Name = "label9";
            label9.Size = new Size(22, 13);
            label9.TabIndex = 0;
            label9.Text = "до:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(194, 110);
            label10.Name = "label10";
            label10.Size = new Size(15, 13);
            label10.TabIndex = 4;
            label10.Text = "%";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(42, 136);
            label11.Name = "label11";
            label11.Size = new Size(22, 13);
            label11.TabIndex = 0;
            label11.Text = "до:";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(194, 136);
            label12.Name = "label12";
            label12.Size = new Size(15, 13);
            label12.TabIndex = 4;
            label12.Text = "%";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(316, 6);
            label13.Name = "label13";
            label13.Size = new Size(22, 13);
            label13.TabIndex = 0;
            label13.Text = "до:";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(468, 6);
            label14.Name = "label14";
            label14.Size = new Size(15, 13);
            label14.TabIndex = 4;
            label14.Text = "%";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(316, 32);
            label15.Name = "label15";
            label15.Size = new Size(22, 13);
            label15.TabIndex = 0;
            label15.Text = "до:";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(468, 32);
            label16.Name = "label16";
            label16.Size = new Size(15, 13);
            label16.TabIndex = 4;
            label16.Text = "%";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new Point(316, 58);
            label17.Name = "label17";
            label17.Size = new Size(22, 13);
            label17.TabIndex = 0;
            label17.Text = "до:";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(468, 58);
            label18.Name = "label18";
            label18.Size = new Size(15, 13);
            label18.TabIndex = 4;
            label18.Text = "%";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(468, 84);
            label20.Name = "label20";
            label20.Size = new Size(15, 13);
            label20.TabIndex = 4;
            label20.Text = "%";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new Point(316, 110);
            label21.Name = "label21";
            label21.Size = new Size(22, 13);
            label21.TabIndex = 0;
            label21.Text = "до:";
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new Point(468, 110);
            label22.Name = "label22";
            label22.Size = new Size(15, 13);
            label22.TabIndex = 4;
            label22.Text = "%";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new Point(468, 136);
            label24.Name = "label24";
            label24.Size = new Size(15, 13);
            label24.TabIndex = 4;
            label24.Text = "%";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(316, 84);
            label19.Name = "label19";
            label19.Size = new Size(22, 13);
            label19.TabIndex = 0;
            label19.Text = "до:";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new Point(316, 136);
            label23.Name = "label23";
            label23.Size = new Size(25, 13);
            label23.TabIndex = 0;
            label23.Text = "над";
            // 
            // eTablicaDOD
            // 
            this.eTablicaDOD.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.eTablicaDOD.BorderStyle = BorderStyle.None;
            this.eTablicaDOD.Enabled = false;
            this.eTablicaDOD.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.eTablicaDOD.Location = new Point(12, 12);
            this.eTablicaDOD.Multiline = true;
            this.eTablicaDOD.Name = "eTablicaDOD";
            this.eTablicaDOD.ReadOnly = true;
            this.eTablicaDOD.Size = new Size(530, 152);
            this.eTablicaDOD.TabIndex = 0;
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new Point(467, 365);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new Size(75, 23);
            this.bZatvori.TabIndex = 1;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new EventHandler(this.bZatvori_Click);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.bZapazi.Location = new Point(386, 365);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new Size(75, 23);
            this.bZapazi.TabIndex = 2;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Visible = false;
            this.bZapazi.Click += new EventHandler(this.bZapazi_Click);
            // 
            // bDanni
            // 
            this.bDanni.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.bDanni.Location = new Point(467, 170);
            this.bDanni.Name = "bDanni";
            this.bDanni.Size = new Size(75, 23);
            this.bDanni.TabIndex = 3;
            this.bDanni.Text = "Данни";
            this.bDanni.UseVisualStyleBackColor = true;
            this.bDanni.Click += new EventHandler(this.bDanni_Click);
            // 
            // pDanni
            // 
            this.pDanni.BorderStyle = BorderStyle.Fixed3D;
            this.pDanni.Controls.Add(this.panel1);
            this.pDanni.Controls.Add(label24);
            this.pDanni.Controls.Add(label22);
            this.pDanni.Controls.Add(label20);
            this.pDanni.Controls.Add(label18);
            this.pDanni.Controls.Add(label16);
            this.pDanni.Controls.Add(label14);
            this.pDanni.Controls.Add(label12);
            this.pDanni.Controls.Add(label10);
            this.pDanni.Controls.Add(label8);
            this.pDanni.Controls.Add(label6);
            this.pDanni.Controls.Add(label4);
            this.pDanni.Controls.Add(this.p11);
            this.pDanni.Controls.Add(this.p10);
            this.pDanni.Controls.Add(this.p9);
            this.pDanni.Controls.Add(this.p8);
            this.pDanni.Controls.Add(this.p7);
            this.pDanni.Controls.Add(this.p6);
            this.pDanni.Controls.Add(this.p5);
            this.pDanni.Controls.Add(this.p4);
            this.pDanni.Controls.Add(this.p3);
            this.pDanni.Controls.Add(this.p2);
            this.pDanni.Controls.Add(this.p1);
            this.pDanni.Controls.Add(label2);
            this.pDanni.Controls.Add(this.s12);
            this.pDanni.Controls.Add(label23);
            this.pDanni.Controls.Add(this.s11);
            this.pDanni.Controls.Add(label21);
            this.pDanni.Controls.Add(this.s10);
            this.pDanni.Controls.Add(label19);
            this.pDanni.Controls.Add(this.s9);
            this.pDanni.Controls.Add(label17);
            this.pDanni.Controls.Add(this.s8);
            this.pDanni.Controls.Add(label15);
            this.pDanni.Controls.Add(this.s7);
            this.pDanni.Controls.Add(label13);
            this.pDanni.Controls.Add(this.s6);
            this.pDanni.Controls.Add(label11);
            this.pDanni.Controls.Add(this.s5);
            this.pDanni.Controls.Add(label9);
            this.pDanni.Controls.Add(this.s4);
            this.pDanni.Controls.Add(label7);
            this.pDanni.Controls.Add(this.s3);
            this.pDanni.Controls.Add(label5);
            this.pDanni.Controls.Add(this.s2);
            this.pDanni.Controls.Add(label3);
            this.pDanni.Controls.Add(this.s1);
            this.pDanni.Controls.Add(label1);
            this.pDanni.Location = new Point(12, 199);
            this.pDanni.Name = "pDanni";
            this.pDanni.Size = new Size(530, 160);
            this.pDanni.TabIndex = 4;
            this.pDanni.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Location = new Point(265, -2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1, 160);
            this.panel1.TabIndex = 5;
            // 
            // p11
            // 
            this.p11.Location = new Point(422, 133);
            this.p11.Name = "p11";
            this.p11.Size = new Size(40, 20);
            this.p11.TabIndex = 23;
            // 
            // p10
            // 
            this.p10.Location = new Point(422, 107);
            this.p10.Name = "p10";
            this.p10.Size = new Size(40, 20);
            this.p10.TabIndex = 21;
            // 
            // p9
            // 
            this.p9.Location = new Point(422, 81);
            this.p9.Name = "p9";
            this.p9.Size = new Size(40, 20);
            this.p9.TabIndex = 19;
            // 
            // p8
            // 
            this.p8.Location = new Point(422, 55);
            this.p8.Name = "p8";
            this.p8.Size = new Size(40, 20);
            this.p8.TabIndex = 17;
            // 
            // p7
            // 
            this.p7.Location = new Point(422, 29);
            this.p7.Name = "p7";
            this.p7.Size = new Size(40, 20);
            this.p7.TabIndex = 15;
            // 
            // p6
            // 
            this.p6.Location = new Point(422, 3);
            this.p6.Name = "p6";
            this.p6.Size = new Size(40, 20);
            this.p6.TabIndex = 13;
            // 
            // p5
            // 
            this.p5.Location = new Point(148, 133);
            this.p5.Name = "p5";
            this.p5.Size = new Size(40, 20);
            this.p5.TabIndex = 11;
            // 
            // p4
            // 
            this.p4.Location = new Point(148, 107);
            this.p4.Name = "p4";
            this.p4.Size = new Size(40, 20);
            this.p4.TabIndex = 9;
            // 
            // p3
            // 
            this.p3.Location = new Point(148, 81);
            this.p3.Name = "p3";
            this.p3.Size = new Size(40, 20);
            this.p3.TabIndex = 7;
            // 
            // p2
            // 
            this.p2.Location = new Point(148, 55);
            this.p2.Name = "p2";
            this.p2.Size = new Size(40, 20);
            this.p2.TabIndex = 5;
            // 
            // p1
            // 
            this.p1.Location = new Point(148, 29);
            this.p1.Name = "p1";
            this.p1.Size = new Size(40, 20);
            this.p1.TabIndex = 3;
            // 
            // s12
            // 
            this.s12.Location = new Point(347, 133);
            this.s12.Name = "s12";
            this.s12.ReadOnly = true;
            this.s12.Size = new Size(69, 20);
            this.s12.TabIndex = 22;
            // 
            // s11
            // 
            this.s11.Location = new Point(347, 107);
            this.s11.Name = "s11";
            this.s11.Size = new Size(69, 20);
            this.s11.TabIndex = 20;
            // 
            // s10
            // 
            this.s10.Location = new Point(347, 81);
            this.s10.Name = "s10";
            this.s10.Size = new Size(69, 20);
            this.s10.TabIndex = 18;
            // 
            // s9
            // 
            this.s9.Location = new Point(347, 55);
            this.s9.Name = "s9";
            this.s9.Size = new Size(69, 20);
            this.s9.TabIndex = 16;
            // 
            // s8
            // 
            this.s8.Location = new Point(347, 29);
            this.s8.Name = "s8";
            this.s8.Size = new Size(69, 20);
            this.s8.TabIndex = 14;
            // 
            // s7
            // 
            this.s7.Location = new Point(347, 3);
            this.s7.Name = "s7";
            this.s7.Size = new Size(69, 20);
            this.s7.TabIndex = 12;
            // 
            // s6
            // 
            this.s6.Location = new Point(73, 133);
            this.s6.Name = "s6";
            this.s6.Size = new Size(69, 20);
            this.s6.TabIndex = 10;
            // 
            // s5
            // 
            this.s5.Location = new Point(73, 107);
            this.s5.Name = "s5";
            this.s5.Size = new Size(69, 20);
            this.s5.TabIndex = 8;
            // 
            // s4
            // 
            this.s4.Location = new Point(73, 81);
            this.s4.Name = "s4";
            this.s4.Size = new Size(69, 20);
            this.s4.TabIndex = 6;
            // 
            // s3
            // 
            this.s3.Location = new Point(73, 55);
            this.s3.Name = "s3";
            this.s3.Size = new Size(69, 20);
            this.s3.TabIndex = 4;
            // 
            // s2
            // 
            this.s2.Location = new Point(73, 29);
            this.s2.Name = "s2";
            this.s2.Size = new Size(69, 20);
            this.s2.TabIndex = 2;
            // 
            // s1
            // 
            this.s1.Location = new Point(73, 3);
            this.s1.Name = "s1";
            this.s1.Size = new Size(69, 20);
            this.s1.TabIndex = 1;
            // 
            // hlpTDOD
            // 
            this.hlpTDOD.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.bHelp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.hlpTDOD.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new Point(12, 365);
            this.bHelp.Name = "bHelp";
            this.hlpTDOD.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new Size(23, 23);
            this.bHelp.TabIndex = 56;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new EventHandler(this.bHelp_Click);
            // 
            // FrmTablicaDod
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new Size(554, 400);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.pDanni);
            this.Controls.Add(this.bDanni);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.eTablicaDOD);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.hlpTDOD.SetHelpKeyword(this, "902");
            this.hlpTDOD.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmTablicaDod";
            this.hlpTDOD.SetShowHelp(this, true);
            this.Text = "Таблица ДОД";
            this.Load += new EventHandler(this.FrmTablicaDod_Load);
            this.pDanni.ResumeLayout(false);
            this.pDanni.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
