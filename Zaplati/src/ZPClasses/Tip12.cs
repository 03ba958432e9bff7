/*
 * Implements a payroll item that points, by code, to a paid-leave item of type 11 or 16. It
 * computes the difference between that item's rounded amount and an amount recomputed from day
 * counts and prior years' average daily pay, then adds the matching corrections. The referenced
 * code iKod is its only own state. InitDialog fills the list to choose it from, ObrabotiDanni
 * parses and saves it, it is stored in column int1 of schet_pera or shablon_pera, and the
 * ZarediDanni methods read it back. SmetniSuma needs csSchet loaded first, since it reads its
 * month, corrections, stored yearly sums and item collections. Each database method either joins a
 * caller's transaction or opens and closes its own connection, and it reports errors in a message
 * box instead of throwing.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Registers the item in group "Начисления" with two grid columns; the query lists type-12
    /// items as a three-character code, ". " and name, paired with their id.
    /// </summary>
    [ImeGrupa("Начисления", new string[] { "Перо ПО::1:25,2:5", "Сума за месеца::5:15" },
         "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 12",
         podGrID = true)]
    [Serializable()]
    public class Tip12 : Pero
    {
        #region Променливи

        // Code of the referenced type 11 or 16 item; 0 means none chosen yet or loading failed.
        private int iKod;

        #endregion

        #region Конструктори

        // The base constructor loads the item by id first, then the accounting record with the
        // given id is attached.
        public Tip12(int pero_id, int schet_id)
            : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }
        public Tip12(int pero_id, Schetovodna schet)
            : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        public Tip12()
        {
            // A parameterless instance starts as a type-12 item with no referenced code.
            enTipPero = TIP_PERO.t12_CC19_TYPE;
            iKod = 0;
        }
        #endregion

        #region Пропъртита

        public int kod
        {
            get
            {
                return iKod;
            }
            set
            {
                iKod = value;
            }
        }
        // Example: iKod 7 gives "Код 7"; this text ends the line built by pokajiDanni.
        public override string danni
        {
            get
            {
                return "Код " + iKod;
            }
        }
        #endregion

        #region Интерфейсни методи

        public override bool DobaviDB(SqlTransaction trans)
        {
            // Пълним командата
            SqlCommand comm = new SqlCommand();
            // Without a transaction the method owns a new connection and closes it in finally;
            // with one it borrows the transaction's connection and leaves it open for the caller.
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            // Values are joined into the SQL as ints, so item 3, account 40 and iKod 7 give values
            // (3, 40, 7).
            comm.CommandText = "insert into schet_pera (pero_id, schet_id, int1) values (" +
                iPero_id + ", " + csSchet.schetID + ", " + iKod + ")";
            try
            {
                // Отваряме Базата данни и я запълваме
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                // Ако гърми нещо го показваме на потребителя
                MessageBox.Show(x.Message, "Tip12::DobaviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // After the message the caller sees only false and decides itself what to undo.
                return false;
            }
            finally
            {
                // В зависимост от това дали транзакцията е зададена външно се
                // грижим или не за коннекцията
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        public override bool IztriiDB(SqlTransaction trans)
        {
            // Deletion is done entirely by the base IztriiSchetDB within the same transaction.
            return IztriiSchetDB(trans);
        }

        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            // Only int1 changes; the row is found by item and account id, and if none matches the
            // update affects nothing and true is still returned.
            comm.CommandText = "update schet_pera set int1 = " + iKod +
                " where pero_id = " + iPero_id + " and schet_id = " + csSchet.schetID;
            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Tip12::ObnoviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            // The base template row is written first; if that fails, the type-specific insert is
            // skipped and false is returned.
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;

            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            comm.CommandText = "insert into shablon_pera (pero_id, sh_id, int1) values (" + iPero_id +
                ", " + sh_id + ", " + iKod + ")";
            try
            {
                // The connection is opened only when this method owns it; a borrowed one comes
                // with the transaction.
                if (trans == null)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Tip12::DobaviShablonDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        public override string pokajiDanni()
        {
            // Example: code 12, name "Отпуск" and iKod 7 give " 12. ~Отпуск" padded to 32
            // characters, followed by "Код 7".
            return String.Format("{0,3}. ~{1,-32}{2}", iKodPero, sImePero, danni);
        }

        public override bool EqualsPoTip(Pero p)
        {
            // The && short-circuits, so the cast to Tip12 runs only after p.Equals(this) is true;
            // items equal in base data but with different codes are not equal.
            return (p.Equals(this) && (iKod == ((Tip12)p).iKod));
        }
        #endregion

        #region Други методи

        protected override decimal SmetniSuma()
        {
            // The base call's return value is not used; the result comes only from the steps
            // below.
            base.SmetniSuma();

            // t is the account's working month, and its year picks which stored yearly sums are
            // read.
            DateTime t = csSchet.rabMesec.AddDays(0);
            // dnimg and deni hold, for the three previous years (index 0 is last year), the days
            // and the average daily pay applied to them.
            int[] dnimg = new int[3] { 0, 0, 0 };
            int dniPero1 = 0;
            decimal[] deni = new decimal[3] { 0, 0, 0 };
            decimal sumaPero1 = 0;
            decimal korekcii = 0;

            // Гледаме дали има корекции за това перо
            for (int i = 0; i < csSchet.korekcii.Count; i++)
            {
                // Tip99 corrections match on this item's own code and Tip98 ones on the referenced
                // code kod; both must also match the accrual flag, and each is rounded to cents
                // before summing.
                Pero kor = csSchet.korekcii[i];

                if (kor.GetType() == typeof(Tip99))
                {
                    // Ако корекцията е 99ца, сумираме всички със същия код и тип перо
                    if (((Tip99)kor).korPero.kodPero == iKodPero &&
                        ((Tip99)kor).korPero.nachislenie == bNach)
                        korekcii += Math.Round(kor.sumaPero, 2, MidpointRounding.AwayFromZero);
                }
                else   // иначе гледаме дали кода в корекцията е равен на кода на перото
                    if (kor.GetType() == typeof(Tip98))
                    {
                        if (((Tip98)kor).korPero.kodPero == kod &&
                            ((Tip98)kor).korPero.nachislenie == bNach)
                            korekcii += Math.Round(kor.sumaPero, 2, MidpointRounding.AwayFromZero);
                    }
            }

            //пресмятаме ср.дневен за предходните 3 години
            if (csSchet.clStariSumi[t.Year - 1] != null &&
                csSchet.clStariSumi[t.Year - 1][12].pomg1 > 0)
            {
                // Example: plOtpDni 20, pomg1 5, pomg2 3, pomg3 2 and plOtpSuma 1200 give rdni 30
                // and srden 40.00.
                int rdni = csSchet.clStariSumi[t.Year - 1][12].plOtpDni + csSchet.clStariSumi[t.Year - 1][12].pomg1 +
                    csSchet.clStariSumi[t.Year - 1][12].pomg2 + csSchet.clStariSumi[t.Year - 1][12].pomg3;
                // rdni 0 yields 0 instead of a division by zero.
                decimal srden = Math.Round(rdni > 0 ? csSchet.clStariSumi[t.Year - 1][12].plOtpSuma / rdni : 0,
                    2, MidpointRounding.AwayFromZero);
                // All three years get the same rate here; in the other branch each year i (1..3)
                // gets its own plOtpSuma / plOtpDni from entry 12, and a missing year or zero days
                // leaves 0.
                for (int i = 1; i < 4; i++)
                    deni[i - 1] = srden;
            }
            else
                for (int i = 1; i < 4; i++)
                {
                    //проверка за вече създаден клас от предходната година
                    if (csSchet.clStariSumi[t.Year - i] != null)
                        deni[i - 1] = Math.Round(csSchet.clStariSumi[t.Year - i][12].plOtpDni > 0 ?
                            csSchet.clStariSumi[t.Year - i][12].plOtpSuma /
                            (decimal)csSchet.clStariSumi[t.Year - i][12].plOtpDni : 0,
                            2, MidpointRounding.AwayFromZero);
                }

            // The referenced item is looked up by iKod among the absences first, then among the
            // account's items; if neither has it, only the corrections are returned.
            Pero y = csSchet.otsastviq[iKod, true] == null ?
                csSchet.pera[iKod, true] : csSchet.otsastviq[iKod, true];

            // Ако перото което искаме не е факт не можем да сметнем стойността
            if (y == null)
                return korekcii;

            // Only types 11 and 16 are handled; any other referenced type returns 0, dropping the
            // corrections too.
            if (y is Tip11)
            {
                Tip11 tip11 = (Tip11)y;
                for (byte u = 0; u < tip11.broi; u++) //изчисляване на сумата
                {
                    // Each entry's days are first redistributed by RazpredeliDniMG; the returned
                    // count is priced at the entry's daily rate, while its dniMG days go into
                    // dnimg to be priced at prior years' rates.
                    int dniU = tip11[u].dniSchet; //дниля, дните през дадения мд в днл.
                    //разпределяме дните по месеци, взети от тип 11, 
                    //които са защитени с "реалната" ср.заплата
                    dniU = tip11.RazpredeliDniMG(dniU, tip11[u].dniMG, u);
                    dniPero1 += dniU;

                    for (int f = 0; f < 3; f++)
                        dnimg[f] = dnimg[f] + tip11[u].dniMG[f];

                    // проверка за тест от рода 0 часа чинове*0 дни = 0лв. или 
                    //Ако има непокрити дни пропорционално
                    if (dniU != 0)
                        sumaPero1 += (decimal)dniU * tip11.Tip11SumaDen(tip11[u].otData,
                            tip11[u].indexirane, 10, true);
                }
            }
            else
                if (y is Tip16)
                {
                    Tip16 tip16 = (Tip16)y;

                    // For type 16 the item's whole day count is the starting point; the per-year
                    // days are split off below.
                    dniPero1 = tip16.dniPero;

                    // проверка за единствен случай от един ден - 03.08.2009
                    if (tip16.minGodina == 2009 && t.Year - 3 > 2009 &&
                        csSchet.clStariSumi[2009] != null)
                    {
                        // When the earliest year is 2009 and t is 2013 or later, all days are
                        // priced at the rounded 2009 daily average and the result is returned at
                        // once, without corrections, the per-year split or setting iDniPero; e.g.
                        // 35.50 × 4 days gives 142.00 to subtract.
                        decimal razp = csSchet.clStariSumi[2009][12].plOtpDni > 0 ?
                            csSchet.clStariSumi[2009][12].plOtpSuma / (decimal)csSchet.clStariSumi[2009][12].plOtpDni : 0;
                        razp = Math.Round(razp, 2, MidpointRounding.AwayFromZero);
                        decimal izp = Math.Round(razp * dniPero1, 2, MidpointRounding.AwayFromZero);
                        //връщаме резултата от метода
                        return Math.Round(y.zakraglenaSumaPero - izp,
                            2, MidpointRounding.AwayFromZero);
                    }

                    // Days attributed to each previous year move from dniPero1 into dnimg, so they
                    // are priced at deni instead of the current rate; e.g. dniPero 10 with dniMG
                    // {3,2,0} leaves 5 current days.
                    for (int i = 0; i < 3; i++)
                    {
                        dnimg[i] = dnimg[i] + tip16.dniMG[i];
                        dniPero1 = dniPero1 - tip16.dniMG[i];
                    }

                    // проверка за тест от рода 0 часа чинове*0 дни = 0лв.
                    if (dniPero1 != 0)
                        sumaPero1 = dniPero1 * Otsastvie.Tip11SumaDen(csSchet, t, false, 10, false);
                }
                else return 0;

            //показваме изчислената сума за плащане по това перо
            decimal izchislenaSuma;
            // Recomputed amount = days priced at the current rate plus each previous year's days ×
            // that year's average.
            izchislenaSuma = sumaPero1;

            // iDniPero ends as the total days, current plus all three previous years.
            iDniPero = dniPero1;

            for (int i = 0; i < 3; i++)
            {
                izchislenaSuma += dnimg[i] * deni[i];
                iDniPero += dnimg[i];
            }

            // Example: sumaPero1 500.00, dnimg {5,0,0} and deni[0] 40.00 give 700.00; with y at
            // 900.00 and corrections 10.00 the result is 210.00.
            izchislenaSuma = Math.Round(izchislenaSuma, 2, MidpointRounding.AwayFromZero);

            //връщаме резултата от метода
            return Math.Round(y.zakraglenaSumaPero - izchislenaSuma + korekcii,
                2, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region Работа с интерфейсни елементи
        protected override void InitDialog()
        {
            base.InitDialog();

            // Добавяме перо по тип 11 (към Редовен платен отпуск)
            label5.Text = "Код на платен отпуск (тип 11, 16):";
            label5.Show();
            comboBox1.Items.Clear();
            Zaplati.ZPClasses.PeroCollection collP = new PeroCollection();
            // Only type 11 and 16 items are offered, the two types SmetniSuma can handle.
            collP.DobaviPoTipPero(new TIP_PERO[] { TIP_PERO.t11_REDOTP_TYPE, TIP_PERO.t16_COMPRO_TYPE });
            collP.PopalniSpisak(comboBox1.Items);
            comboBox1.Show();
            // The search text is iKod right-aligned to three characters plus a dot, e.g. "  7.";
            // FindString returns -1 when nothing matches, leaving no selection.
            comboBox1.SelectedIndex = comboBox1.FindString(String.Format("{0,3}.", iKod));
        }

        protected override void ObrabotiDanni()
        {
            if (comboBox1.SelectedIndex == -1)
            {
                MessageBox.Show(form, "Не сте изпрали перо по тип 11/16!", form.Text,
                           MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // DialogResult.None keeps the dialog open so the user must pick an item.
                form.DialogResult = DialogResult.None;
                comboBox1.Focus();
                return;
            }

            // Извличаме информацията от интерфейсните елементи
            iKod = Int32.Parse(comboBox1.Text.Remove(3).Trim());

            // iKod comes from the first three characters of the selected text, e.g. "  7. Отпуск"
            // gives 7; without an account nothing is saved.
            if (csSchet == null)
                return;

            // Ако перото съществува се обновява иначе се добавя
            if (schetovodna.pera.SadarjaPero(this))
            {
                // An existing item is updated and a new one inserted; either failure turns the
                // dialog result into Cancel.
                if (!ObnoviDB(null))
                    form.DialogResult = DialogResult.Cancel;
            }
            else
                if (!DobaviDB(null))
                    form.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region Двоични операции

        protected override void ZarediDanniSchet()
        {
            // The stored sum and days are read only when the account's sums are closed and double4
            // is not null; otherwise fSumaPero and iDniPero keep their values.
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select int1, double4, int4 from schet_pera where pero_id = " +
                   iPero_id + " and schet_id = " + csSchet.schetID;
            try
            {
                conn.Open();
                SqlDataReader r = comm.ExecuteReader();
                if (r.Read()) // Ако има четем резултата
                {
                    // A null int1 makes the cast throw, and the catch then reports it and resets
                    // iKod to 0.
                    iKod = (int)r[0];
            
                        if (csSchet.prikliucheniSumi && !r.IsDBNull(1))
                        {
                            fSumaPero = (decimal)r[1];
                            iDniPero = (int)r[2];
                        }
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Tip12::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                iKod = 0;
            }
            finally
            {
                // This overload owns its connection and closes it on every path.
                conn.Close();
            }
        }

        // Uses the caller's open connection and leaves it open; only the reader is closed, so the
        // connection can run its next command.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select int1, double4, int4 from schet_pera where pero_id = " +
                   iPero_id + " and schet_id = " + csSchet.schetID;
            SqlDataReader r = null;
            try
            {
                r = comm.ExecuteReader();
                if (r.Read()) // Ако има четем резултата
                {
                    iKod = (int)r[0];

                    if (csSchet.prikliucheniSumi && !r.IsDBNull(1))
                    {
                        fSumaPero = (decimal)r[1];
                        iDniPero = (int)r[2];
                    }
                }
                r.Close();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Tip12::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                iKod = 0;
            }
            finally
            {
                // Covers the exception path, where the Close in try was skipped.
                if (r != null) r.Close();
            }
        }

        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);

            // Template id 0 stops after the base load, so iKod keeps its current value.
            if (sh_id == 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select int1 from shablon_pera where pero_id = " +
                   iPero_id + " and sh_id = " + sh_id;
            try
            {
                conn.Open();
                object o = comm.ExecuteScalar();
                // ExecuteScalar gives null when no row matches, leaving iKod unchanged; a database
                // NULL becomes an empty string that Int32.Parse rejects, so the catch sets iKod to
                // 0.
                if (o != null) iKod = Int32.Parse(o.ToString());
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Tip12::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                iKod = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            // Same as the overload above but on the caller's connection, which is neither opened
            // nor closed here.
            base.ZarediDanniShablon(pero_id, sh_id,conn);

            if (sh_id == 0)
                return;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select int1 from shablon_pera where pero_id = " +
                   iPero_id + " and sh_id = " + sh_id;
            try
            {
                object o = comm.ExecuteScalar();
                if (o != null) iKod = Int32.Parse(o.ToString());
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Tip12::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                iKod = 0;
            }
        }

        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            // Copying to the next month is a plain insert of the current iKod under csSchet's
            // account id, inside the caller's transaction.
            return DobaviDB(trans);
        }
        #endregion

        #region Grid operations
        // Броя и имената на полетата, които се показват в грида
        public override string[] poleta
        {
            get
            {
                // A new array is built on each call.
                string[] pol = new string[2] { "Перо ПО::1:25,2:3", "Сума за месеца::5:15" };
                return pol;
            }
        }

        // Показва текст и числови стойности в съответните колони на грида
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    // For column 0, код gives the raw code and текст the referenced accrual's
                    // name, or an empty string when nachisleniq has no item for iKod; any other
                    // kind breaks out to the final return 0.
                    case 0: // колона номер едно (Перо по ПО)
                        if (tip == TipDanni.код) return iKod;
                        if (tip == TipDanni.текст)
                            if (nachisleniq[iKod] == null)
                                return "";
                            else
                            return nachisleniq[iKod].imePero;
                        break;
                    // Column 1 shows the rounded amount of this item.
                    case 1: return zakraglenaSumaPero; // колона номер две(Сума за месеца)
                    default: return 0;
                }
                return 0;
            }
        }
        #endregion
    }
}
