/*
 * Defines four absence pay items that all derive from Tip20. Tip21 overrides only Koeficient,
 * which returns 0.9 or 0 depending on the employee's insurance length and age. Tip27 and Tip26
 * only fix their item type. Tip25 keeps the base sum for months before 2007. From 2007 on, it
 * recomputes each absence entry as counted days times a daily insurable-income average, scaled by
 * the employer's percentage.
 */
namespace Zaplati.ZPClasses
{
    #region Using Directives

    using System;
    using System.Windows.Forms;
    using System.Data.SqlClient;
    using Zaplati.ZPGlobal;

    #endregion

    /// <summary>
    /// Registers the item under the absence group with two display columns, and a query that lists
    /// pera rows of type 21. Tip27, Tip26 and Tip25 below differ only in that type value.
    /// </summary>
    [ImeGrupa("Отсъствия",
              new string[] { "Дни болничен::3:10", "Сума за месеца::5:15" },
              "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 21",
              podGrID = true)]
    [Serializable]
    public class Tip21 : Tip20
    {
        #region Constructor

        public Tip21(int pero_id, int schet_id) : base(pero_id, schet_id)
        {
        }

        public Tip21(int pero_id, Schetovodna schet) : base(pero_id, schet)
        {
        }

        // Within this class, only the parameterless constructor assigns enTipPero.
        public Tip21()
        {
            enTipPero = TIP_PERO.t21_TZ_TYPE;
        }

        #endregion

        #region Methods

        // Returns the pay coefficient for this absence. It reads insurance length for the
        // employee's kadID as of csSchet.otData, then the birth date from KadarPoRed. The result
        // is 0.0 only when statisticheskiOsig is below 1, realenOsig is below 6 and the employee
        // has reached 18 by csSchet.doData. Every other case gives 0.9.
        public override decimal Koeficient()
        {
            DateTime dataRajdane;
            int statisticheskiOsig;
            int realenOsig;
            int osigGod;

            KadarCollection.GetStaj(csSchet.schetovodni.kadID, csSchet.otData, out statisticheskiOsig, out realenOsig, out osigGod, 1);

            KadarPoRed kp = new KadarPoRed(csSchet.schetovodni.kadID, csSchet.otData);
            // An unknown birth date triggers a warning and falls back to the insurance test alone.
            // For example, statisticheskiOsig 0 and realenOsig 6 still give 0.9.
            if (kp.dataRajdane == Konstanti.NullDate)
            {
                MessageBox.Show("Датата на раждане не може да бъде определена.", "Отсъствие",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                if (statisticheskiOsig >= 1 || realenOsig >= 6)
                {
                    return (decimal)0.9;
                }
                return (decimal)0.0;
            }


            dataRajdane = kp.dataRajdane;
            // Age is a calendar-year difference, corrected in the boundary year. Born 1992-12-20,
            // with rabMesec in 2010 and doData 2010-12-10, the difference is 18, but the 18th
            // birthday falls after doData. The age test then fails, so 0.9 is returned.
            if (statisticheskiOsig < 1 && realenOsig < 6 &&
                (csSchet.rabMesec.Year - dataRajdane.Year >= 18) &&
                !(csSchet.rabMesec.Year - dataRajdane.Year == 18 && kp.dataRajdane.AddYears(18) > csSchet.doData))
            {
                return (decimal)0.0;
            }
            else
            {
                return (decimal)0.9;
            }
        }

        #endregion
    }

    [ImeGrupa("Отсъствия",
        new string[] { "Дни болничен::3:10", "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 27",
        podGrID = true)]
    [Serializable]
    public class Tip27 : Tip20
    {
        #region Constructor

        public Tip27(int pero_id, int schet_id) : base(pero_id, schet_id)
        {
        }

        public Tip27(int pero_id, Schetovodna schet) : base(pero_id, schet)
        {
        }

        public Tip27()
        {
            enTipPero = TIP_PERO.t27_BOLN27_TYPE;
        }

        #endregion
    }

    [ImeGrupa("Отсъствия",
        new string[] { "Дни болничен::3:10", "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 26",
        podGrID = true)]
    [Serializable]
    public class Tip26 : Tip20
    {
        #region Constructor

        public Tip26(int pero_id, int schet_id) : base(pero_id, schet_id)
        {
        }

        public Tip26(int pero_id, Schetovodna schet) : base(pero_id, schet)
        {
        }

        public Tip26()
        {
            enTipPero = TIP_PERO.t26_BOLN26_TYPE;
        }

        #endregion
    }

    [ImeGrupa("Отсъствия",
        new string[] { "Дни болничен::3:10", "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 25",
        podGrID = true)]
    [Serializable]
    public class Tip25 : Tip20
    {
        #region Constructor

        public Tip25(int pero_id, int schet_id) : base(pero_id, schet_id)
        {
        }

        public Tip25(int pero_id, Schetovodna schet) : base(pero_id, schet)
        {
        }

        public Tip25()
        {
            enTipPero = TIP_PERO.t25_BOLNR_TYPE;
        }

        #endregion

        #region Protected Methods

        // Builds the month's total by writing each overlapping entry's suma and adding them up.
        protected override decimal SmetniSuma()
        {
            DateTime d;
            decimal ret, sumaBpo, srBpoDen;
            byte i;
            int iOsigDni;
            Tip01 osnovnoPero;

            // Before 2007 the base result stands. From 2007, base.SmetniSuma still runs, but its
            // return is discarded and every overlapping entry's suma is replaced below.
            if (csSchet.rabMesec.Year < 2007)
                return base.SmetniSuma();

            base.SmetniSuma();
            ret = 0.0M;

            SmetniDni();
            for (i = 0; i < arrOts.Count; ++i)
            {
                // Entries wholly outside csSchet.otData..doData are skipped and keep their
                // previous suma.
                if ((csSchet.otData > this[i].doData) ||
                    (this[i].otData > csSchet.doData))
                    continue;

                DateTime dt;
                if (this[i].nachaloParvBoln != Konstanti.NullDate)
                    dt = this[i].nachaloParvBoln.AddDays(0);
                else
                    dt = this[i].otData.AddDays(0);

                // The absence start is nachaloParvBoln when set, else otData. It chooses the month
                // whose stored sums feed the last fallback below.
                d = NachalenMesecOtsastvie(dt, 0);

                sumaBpo = csSchet.SumaSumator((Sumator)null, 4, false);
                iOsigDni = KadarCollection.GetOtrDni(csSchet.schetovodni.kadID, csSchet.otDen, csSchet.doData.Day,
                    csSchet.rabMesec);

                srBpoDen = 0.0M;
                // Insured days give sumaBpo divided by iOsigDni. Without them, from 2008, fBPOPM
                // per working day is used when there is no t02 item. Otherwise the stored
                // bpoPMSuma of month d is used. For example, 1200.00 over 20 insured days gives
                // 60.00.
                if (iOsigDni > 0)
                    srBpoDen = Math.Round(sumaBpo/iOsigDni, 2, MidpointRounding.AwayFromZero);
                else if (csSchet.fBPOPM > 0 && csSchet.rabMesec.Year >= 2008 &&
                         csSchet.pera.PeraPoTip(TIP_PERO.t02_OZ2_TYPE).Count == 0)
                    srBpoDen = Math.Round(csSchet.fBPOPM/csSchet.grafik.rabDni, 2, MidpointRounding.AwayFromZero);
                else
                    srBpoDen = Math.Round(csSchet.clStariSumi[d.Year][d.Month - 1].bpoPMSuma/csSchet.grafik.rabDni, 2,
                        MidpointRounding.AwayFromZero);

                osnovnoPero = (Tip01)csSchet.schetovodni[csSchet.schetovodni.Count - 1].pera[TIP_PERO.t01_OZ1_TYPE];
                // The daily rate is raised to at least the last schetovodni record's basic salary
                // per working day when that record has a t01 item.
                if (osnovnoPero != null)
                    srBpoDen = Math.Max(srBpoDen,
                        Math.Round(osnovnoPero.osnovnaSuma/csSchet.grafik.rabDni, 2, MidpointRounding.AwayFromZero));

                float procRab;

                procRab = 100;
                // procentRabotodatel is used only when it lies in (0, 100]; any other value means
                // 100.
                if ((this[i].procentRabotodatel > 0) && (this[i].procentRabotodatel <= 100))
                    procRab = this[i].procentRabotodatel;

                // For example, 3 days at 60.00 with procRab 70 gives 126.00, which is written to
                // the entry and added to ret.
                ret += this[i].suma = Math.Round(this[i].dniSchet*srBpoDen*(decimal) procRab/100, 2,
                    MidpointRounding.AwayFromZero);
            }

            return ret;
        }

        #endregion
    }
}
