/*
 * Defines a payroll accrual that pays a fixed amount per day for the working days from a chosen
 * start day to the end of the period. The dialog shows and validates the start day and daily
 * amount, then saves them to the schet_pera row for this pero_id and schet_id, with double1
 * holding the daily amount and int1 the start day. ZarediDanniSchet reads these columns back. When
 * csSchet.prikliucheniSumi is set and double4 is not null, it also loads the stored sum and day
 * count. SmetniSuma multiplies the daily amount by the working days that RabDniPeriod counts on
 * the schedule, and the indexer gives three grid values in the order of poleta.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Tip32 е начисление на определен брой работни дни от началния до края
    /// на периода за изчисляване заплатата. Заплащат се дни с положително ел-е
    /// на графика (дни за работа), както и дни с нулев елемент, ако тогава не се работи.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления",
              new string[] { "Начална дата (ден)::3:10",
                             "Сума на ден::5:15",
                             "Сума за месеца::5:15"},
              "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id " +
              "from pera where pero_tip = 32", podGrID = true)]
    public class Tip32 : Pero
    {
        #region Член-данни

        // Day of the month from which days are counted. It defaults to 1, is saved in column int1
        // and is reset to 0 when loading fails.
        protected Int32 iNachalnaData;                  // начална дата за изчисление
        // Amount paid for one counted day. It is saved in double1 and must not be negative when
        // entered through the dialog.
        protected Decimal fSumaNaDen;                   // сума за един ден

        #endregion

        #region Конструктори

        // Builds the item for an existing pero_id and attaches it to the record with id schet_id
        // through ZarediSchetovodna.
        public Tip32(Int32 pero_id, Int32 schet_id): base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip32(Int32 pero_id, Schetovodna schet): base (pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // Defaults set the type tag, a start on day 1 and a zero daily amount, so a new item
        // accrues nothing until a sum is entered.
        public Tip32()
        {
            enTipPero = TIP_PERO.t32_TIP32_TYPE;
            iNachalnaData = 1;
            fSumaNaDen = 0;
        }

        #endregion

        #region Пропъртита

        public Int32 nachalnaData
        {
            get { return iNachalnaData; }
            set { iNachalnaData = value; }
        }

        public Decimal sumaNaDen
        {
            get { return fSumaNaDen; }
            set { fSumaNaDen = value; }
        }
        
        // The amount is formatted with the "C" currency format, so the symbol and separators
        // follow the current culture.
        public override string danni
        {
            get
            {
                return fSumaNaDen.ToString("C") + "/ден";
            }
        }

        // The code is right-aligned in 3 characters and the name is left-aligned and padded to 32,
        // so that lists line up. The danni text follows.
        public override string pokajiDanni()
        {
            return String.Format("{0,3}. {1,-32}{2}",
                iKodPero,
                sImePero,
                danni);
        }

        #endregion

        #region Виртуални методи

        // Counts days from the later of the period's first day (otDen) and the start day, through
        // doData.Day. For example, with otDen=1, start=10 and end=30 it counts days 10..30, and
        // with otDen=15 it counts days 15..30. A start day of 31 in a 30-day period gives 0. The
        // count is also kept in iDniPero. The base result is ignored.
        protected override Decimal SmetniSuma()
        {
            base.SmetniSuma();

            // начисляват се само дни с нулев елемент, които попадат в периода и дните,
            // които са в графика

            if (csSchet.otDen >= iNachalnaData)
            {
                // ако началния ден на определения за едно лице период е 
                // по-голям или равен на началната дата за изчисляване на заплатата,
                // то тогава началната дата е началото на периода
                iDniPero = csSchet.grafik.RabDniPeriod(csSchet.otDen,
                                                       csSchet.doData.Day);
            }
            else if ((csSchet.otDen <= iNachalnaData) && (iNachalnaData <= csSchet.doData.Day))
            {
                // ако наченалния ден от периода е по-малък или равен на iNachalnaData
                // и iNachala е между началния и крайния ден на периода,
                // началото на  периода е iNachala
                iDniPero = csSchet.grafik.RabDniPeriod(iNachalnaData,
                                                       csSchet.doData.Day);
            }
            // иначе сумата е нула, защото, или условията не са спазени или
            // цялото начисление е извън посочения в спесификацията месец
            else
                iDniPero = 0;

            return fSumaNaDen * iDniPero;
        }

        // The start-day and amount boxes are always filled. The working-days label needs csSchet,
        // and it reads ownerKad's schedule rather than csSchet.grafik.
        protected override void InitDialog()
        {
            base.InitDialog();

            label3.Text = "Начало на начисляване (ден):";
            label3.Show();
            textBox3.Text = iNachalnaData.ToString();
            textBox3.Show();

            label4.Text = "Сума за 1 ден:";
            label4.Show();
            textBox4.Text = fSumaNaDen.ToString();
            textBox4.Show();

            if (csSchet == null)
                return;

            label5.Text = "Работни дни за месеца:";
            label5.Show();
            label9.Text = csSchet.ownerKad.grafik.rabDni.ToString();
            label9.Show();
        }

        // Checks both inputs before changing any field. A bad value sets DialogResult.None so the
        // form stays open, and focus moves to the wrong box.
        protected override void ObrabotiDanni()
        {
            Int32 iNach = 0;
            Decimal fSuma = 0;

            // The day is checked against the month length only when a csSchet is attached, using
            // the days in rabMesec.
            if (!Int32.TryParse(textBox3.Text, out iNach) ||
                (csSchet != null && iNach > DateTime.DaysInMonth(csSchet.rabMesec.Year, csSchet.rabMesec.Month)))
            {
                MessageBox.Show(form,
                                "Въвели сте некоректен ден за начало на начисляването!",
                                form.Text,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                form.DialogResult = DialogResult.None;
                textBox3.Focus();
                return;
            }

            // Zero is accepted, but a negative amount is rejected.
            if (!Decimal.TryParse(textBox4.Text, out fSuma) || fSuma < 0)
            {
                MessageBox.Show(form,
                                "Въвели сте некоректна сума!",
                                form.Text,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                form.DialogResult = DialogResult.None;
                textBox4.Focus();
                return;
            }

            iNachalnaData = iNach;
            fSumaNaDen = fSuma;

            // Without an attached record the values stay only in memory.
            if (csSchet == null)
                return;

            // обновява, само, ако добавяме/редактираме данни за лице
            // ако зареждаме спецификацията по схема, нищо не правим
            if (schetovodna.pera.SadarjaPero(this))
            {
                // обновява данни за лицето във wpredpr базата данни
                if (!ObnoviDB(null))
                    form.DialogResult = DialogResult.Cancel;
            }
            else
            {
                // вмъква данни за лице във wpredpr базата данни
                if (!DobaviDB(null))
                    form.DialogResult = DialogResult.Cancel;
            }
        }

        // Opens its own connection and closes it in finally. If no row matches, the fields keep
        // their previous values.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try
            {
                conn.Open();

                SqlDataReader dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    // double1 is converted through its string form into Decimal.
                    fSumaNaDen = Decimal.Parse(dr[0].ToString());
                    iNachalnaData = (Int32)dr[1];

                    // The stored sum and day count are taken only when the record's sums are
                    // marked as prikliucheniSumi and double4 has a value. Otherwise SmetniSuma has
                    // to recompute them.
                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(2))
                    {
                        fSumaPero = (Decimal)dr[2];
                        iDniPero = (Int32)dr[3];
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip32::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // After an error both values are zeroed, so the item accrues nothing rather than
                // using stale data.
                fSumaNaDen = 0;
                iNachalnaData = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Uses a connection the caller has already opened and leaves it open. Only the reader is
        // closed here.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            SqlDataReader dr = null;
            try
            {
                dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    fSumaNaDen = Decimal.Parse(dr[0].ToString());
                    iNachalnaData = (Int32)dr[1];

                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(2))
                    {
                        fSumaPero = (Decimal)dr[2];
                        iDniPero = (Int32)dr[3];
                    }
                }

                // The reader is closed on the normal path. The finally block closes it only if an
                // exception left it open.
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip32::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                fSumaNaDen = 0;
                iNachalnaData = 0;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
        }

        // With no transaction it creates, opens and closes its own connection. With a transaction
        // it uses that transaction's connection and leaves it open. Only double1 and int1 are
        // written besides the keys.
        public override Boolean DobaviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();

            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "insert into schet_pera (pero_id, schet_id, double1, int1) " +
                "values (@pero_id, @schet_id, @double1, @int1)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            comm.Parameters.AddWithValue("@double1", fSumaNaDen);
            comm.Parameters.AddWithValue("@int1", iNachalnaData);

            try
            {
                // The connection is opened only when it is closed, so an open transaction
                // connection is reused as it is.
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip32::DobaviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // An error is reported in a message box and returned as false, and nothing is
                // rethrown.
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // Removal is handled entirely by the base IztriiSchetDB.
        public override Boolean IztriiDB(SqlTransaction trans)
        {
            return base.IztriiSchetDB(trans);
        }

        // Uses the same connection handling as DobaviDB. The row count from ExecuteNonQuery is not
        // checked, so an update that matches no row still returns true.
        public override Boolean ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();

            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "update schet_pera set double1 = @double1, int1 = @int1 " +
                "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@double1", fSumaNaDen);
            comm.Parameters.AddWithValue("@int1", iNachalnaData);
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip32::ObnoviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // Equality needs base equality and a matching nachislenie flag. Since this only narrows
        // base equality, the base hash code stays consistent.
        public override Boolean Equals(Object obj)
        {
            if (base.Equals(obj) && bNach == ((Pero)obj).nachislenie)
                return true;

            return false;
        }

        public override Int32 GetHashCode()
        {
            return base.GetHashCode();
        }

        // After the base check succeeds, two items of this type also have to agree on the start
        // day and the daily amount.
        public override bool EqualsPoTip(Pero p)
        {
            if (!base.EqualsPoTip(p))
                return false;

            if (iNachalnaData == ((Tip32)p).nachalnaData &&
                fSumaNaDen == ((Tip32)p).sumaNaDen)
            {
                return true;
            }

            return false;
        }

        // The three labels match the names given in the ImeGrupa attribute and the indexer order:
        // start day, daily amount and monthly sum.
        public override string[] poleta
        {
            get
            {
                return new string[]
                    {
                        "Начална дата (ден)::3",
                        "Сума на ден::5",
                        "Сума за месеца::5"
                    };
            }
        }

        // The tip argument is not used. Index 0 gives a two-digit string, for example 5 becomes
        // "05". Indexes 1 and 2 round to 2 decimals away from zero, for example 12.345 becomes
        // 12.35. Any other index returns the integer 0.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return iNachalnaData.ToString("00");
                    case 1:
                        return Math.Round(sumaNaDen, 2, MidpointRounding.AwayFromZero);
                    case 2:
                        return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
                    default:
                        return 0;
                }
            }
        }

        #endregion
    }
}
