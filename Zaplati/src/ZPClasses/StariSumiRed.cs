/*
 * Keeps one employee's old sums for one month as a decimal array indexed by StariSumiPole. The
 * array is filled from a database row (ZarediOtDB), from a computed Schetovodna record
 * (Obnovqvane), or through the indexer and the named properties. The column list koloni lines up
 * position by position with that array, so loading, saving and deleting all walk the same indices.
 * Before a batch of Obnovqvane calls for one month, InitSumatoriObnovqvane can load that month's
 * bases once into static state shared by all rows. The IZaPoleta members expose the same values by
 * index or by the display names in the ImeGrupa attribute.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Старите суми на служител за един месец (ред от stari_sumi): 32 полета по StariSumiPole.
    /// Месеци 1..12 са месеците на годината, 13 - едногодишният запис, 14 - сборът (не се пази).
    /// </summary>
    [ImeGrupa("Стари суми", new string[] {
        "Работни дни::3:3", "Отработени дни::3:3", "Дни платен отпуск::3:3", "Сума платен отпуск::5:15",
        "ПОМГ 1 дни::3:3", "ПОМГ 2 дни::3:3", "ПОМГ 3 дни::3:3", "База ПО::5:15", "База ПО пълен месец::5:15",
        "Дни база болнични::3:3", "Сума база болнични::5:15", "Болнични раб. дни::3:3", "Брутна заплата::5:15",
        "Осигурителен доход::5:15", "Отработена заплата::5:15", "Основна заплата::5:15", "Минимална заплата::5:15",
        "Максимален ОсД::5:15", "Лично осигуряване::5:15", "Здравно осигуряване::5:15", "Соц. разходи::5:15",
        "ДДПБО::5:15", "ДДЗОЗЖ::5:15", "ДЗПО::5:15", "Облагаема сума::5:15", "Данъчна основа::5:15", "ДОД::5:15",
        "Класове::5:15", "Извънреден труд часове::4:6", "Осиг. стаж дни::3:3", "Нетна сума::5:15", "Неплатен дни::3:3" }, "")]
    public class StariSumiRed : OperaciiDB, IZaPoleta
    {
        // Index i here, in fStoinosti and in the attribute's display names must all mean the same
        // field. Inserting or reordering an entry in only one of them shifts every later field.
        private static readonly string[] koloni = new string[] {
            "ss_rab_dni", "ss_otr_dni", "ss_pl_otp_dni", "ss_pl_otp_suma", "ss_pomg1_dni", "ss_pomg2_dni",
            "ss_pomg3_dni", "ss_baza_po_suma", "ss_baza_po_pm_suma", "ss_baza_boln_dni", "ss_baza_boln_suma",
            "ss_boln_rabl_dni", "ss_brutna_zaplata", "ss_osig_dohod", "ss_otrab_zaplata", "ss_osn_zaplata", "ss_min_zaplata",
            "ss_max_osd", "ss_lichno_osig", "ss_zdravno_osig", "ss_soc_razh_osig", "ss_ddpbo", "ss_ddzozj", "ss_dzpo",
            "ss_oblagaema_suma", "ss_danachna_osnova", "ss_dod", "ss_klasove", "ss_izv_trud_chasove", "ss_osig_staj_dni",
            "ss_netna_suma", "ss_neplaten_dni" };

        // Базите на месеца, за който InitSumatoriObnovqvane е подготвил обновяването.
        private static PromBazi pbObnovqvane;

        // Day counts are kept as decimals too; the int properties and the integer IZaPoleta
        // indexer truncate them.
        private decimal[] fStoinosti = new decimal[(int)StariSumiPole.MAX];
        // Stays -1 until set directly, through kad, or by ZarediOtDB.
        private int iKadId = -1;
        private KadarCollection clKad;
        private int iMesec;
        private int iGodina;

        public StariSumiRed()
        {
        }

        #region Свойства
        public int kadId
        {
            get { return iKadId; }
            set { iKadId = value; }
        }
        public KadarCollection kad
        {
            get { return clKad; }
            set
            {
                // Setting a collection also copies its kadID into kadId; setting null leaves the
                // previous kadId in place.
                clKad = value;
                if (clKad != null)
                    iKadId = (int)clKad.kadID;
            }
        }
        public int mesec
        {
            get { return iMesec; }
            set { iMesec = value; }
        }
        public int godina
        {
            get { return iGodina; }
            set { iGodina = value; }
        }

        public decimal this[StariSumiPole pole]
        {
            // Uses the enum's numeric value as the array index, so a value at or past the array
            // length throws IndexOutOfRangeException.
            get { return fStoinosti[(int)pole]; }
            set { fStoinosti[(int)pole] = value; }
        }

        // The int properties truncate, so a stored 2.7 reads back as 2.
        public int rabDni { get { return (int)this[StariSumiPole.rabotniDni]; } set { this[StariSumiPole.rabotniDni] = value; } }
        public int otrDni { get { return (int)this[StariSumiPole.otraboteniDni]; } set { this[StariSumiPole.otraboteniDni] = value; } }
        public int plOtpDni { get { return (int)this[StariSumiPole.platenOtpDni]; } set { this[StariSumiPole.platenOtpDni] = value; } }
        public decimal plOtpSuma { get { return this[StariSumiPole.platenOtpSuma]; } set { this[StariSumiPole.platenOtpSuma] = value; } }
        public int pomg1 { get { return (int)this[StariSumiPole.pomg1Dni]; } set { this[StariSumiPole.pomg1Dni] = value; } }
        public int pomg2 { get { return (int)this[StariSumiPole.pomg2Dni]; } set { this[StariSumiPole.pomg2Dni] = value; } }
        public int pomg3 { get { return (int)this[StariSumiPole.pomg3Dni]; } set { this[StariSumiPole.pomg3Dni] = value; } }
        public decimal bpoSuma { get { return this[StariSumiPole.bazaPOSuma]; } set { this[StariSumiPole.bazaPOSuma] = value; } }
        public decimal bpoPMSuma { get { return this[StariSumiPole.bazaPO_PMSuma]; } set { this[StariSumiPole.bazaPO_PMSuma] = value; } }
        public int bazaBolnDni { get { return (int)this[StariSumiPole.bazaBolnichniDni]; } set { this[StariSumiPole.bazaBolnichniDni] = value; } }
        public decimal bazaBolnSuma { get { return this[StariSumiPole.bazaBolnichniSuma]; } set { this[StariSumiPole.bazaBolnichniSuma] = value; } }
        public int bolnRLDni { get { return (int)this[StariSumiPole.bolnichniRablDni]; } set { this[StariSumiPole.bolnichniRablDni] = value; } }
        public decimal brutnaZaplata { get { return this[StariSumiPole.brutnaZaplata]; } set { this[StariSumiPole.brutnaZaplata] = value; } }
        public decimal danachnaOsnova { get { return this[StariSumiPole.danachnaOsnova]; } set { this[StariSumiPole.danachnaOsnova] = value; } }
        public decimal neto { get { return this[StariSumiPole.netnaSuma]; } set { this[StariSumiPole.netnaSuma] = value; } }
        public decimal osd { get { return this[StariSumiPole.osiguritelenDohod]; } set { this[StariSumiPole.osiguritelenDohod] = value; } }
        public decimal minZaplata { get { return this[StariSumiPole.minimalnaZaplata]; } set { this[StariSumiPole.minimalnaZaplata] = value; } }
        public decimal lichno { get { return this[StariSumiPole.lichnoOsigurqvane]; } set { this[StariSumiPole.lichnoOsigurqvane] = value; } }
        public decimal zdravno { get { return this[StariSumiPole.zdravnoOsigurqvane]; } set { this[StariSumiPole.zdravnoOsigurqvane] = value; } }
        public decimal socRazhodi { get { return this[StariSumiPole.socialniRazhOsig]; } set { this[StariSumiPole.socialniRazhOsig] = value; } }
        public decimal ddpbo { get { return this[StariSumiPole.DDPBO]; } set { this[StariSumiPole.DDPBO] = value; } }
        public decimal ddzozj { get { return this[StariSumiPole.DDZOZJ]; } set { this[StariSumiPole.DDZOZJ] = value; } }
        public decimal dzpo { get { return this[StariSumiPole.DZPO]; } set { this[StariSumiPole.DZPO] = value; } }
        public decimal oblagaemaSuma { get { return this[StariSumiPole.oblagaemaSuma]; } set { this[StariSumiPole.oblagaemaSuma] = value; } }
        public decimal dod { get { return this[StariSumiPole.dod]; } set { this[StariSumiPole.dod] = value; } }
        #endregion

        /// <summary>
        /// Полетата, чиито суми от едногодишния запис (месец 13) на миналата година се добавят към
        /// сбора за годината: данъчните полета, които се изравняват годишно.
        /// </summary>
        public static bool Sumira13Red(StariSumiPole pole)
        {
            // Nine fields return true; every other field, including all day counts and the gross
            // salary, returns false.
            switch (pole)
            {
                case StariSumiPole.oblagaemaSuma:
                case StariSumiPole.danachnaOsnova:
                case StariSumiPole.dod:
                case StariSumiPole.lichnoOsigurqvane:
                case StariSumiPole.zdravnoOsigurqvane:
                case StariSumiPole.socialniRazhOsig:
                case StariSumiPole.DDPBO:
                case StariSumiPole.DDZOZJ:
                case StariSumiPole.DZPO:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Подготвя обновяването на старите суми от счетоводната информация за месец mes (чете
        /// променливите му бази).
        /// </summary>
        public static void InitSumatoriObnovqvane(DateTime mes)
        {
            // The bases are loaded for the first day of the month. Obnovqvane compares that date
            // with the record's month to decide whether it may reuse them.
            pbObnovqvane = new PromBazi(new DateTime(mes.Year, mes.Month, 1));
        }

        /// <summary>
        /// Попълва реда (в паметта) от изчислената счетоводна информация schet на месеца му.
        /// oss - осигурителният стаж в дни за месеца (0 - не се сменя).
        /// </summary>
        public bool Obnovqvane(Schetovodna schet, int oss)
        {
            // A null record leaves the row unchanged and returns false; otherwise the method
            // returns true.
            if (schet == null)
                return false;
            // Days are counted over the record's whole calendar month, for example 1 to 30 for a
            // 30-day month.
            int dniMes = DateTime.DaysInMonth(schet.rabMesec.Year, schet.rabMesec.Month);
            // Without an owning employee, the working and worked days keep their previous values
            // rather than being zeroed.
            if (schet.ownerKad != null)
            {
                this[StariSumiPole.rabotniDni] = schet.ownerKad.GetRabDni(1, dniMes);
                this[StariSumiPole.otraboteniDni] = schet.ownerKad.GetOtrDni(1, dniMes);
            }
            this[StariSumiPole.brutnaZaplata] = schet.sumaNachisleniq;
            this[StariSumiPole.osiguritelenDohod] = schet.fFrzSuma;
            this[StariSumiPole.oblagaemaSuma] = schet.oblagaemaSuma;
            this[StariSumiPole.danachnaOsnova] = schet.danOsnova;
            this[StariSumiPole.bazaPOSuma] = schet.bazaPO;
            this[StariSumiPole.bazaPO_PMSuma] = schet.bpoPM;
            this[StariSumiPole.maximalenOsd] = schet.maxOsd;
            // Нетната сума - без безкасовото плащане (тип 49), с което тя се изплаща, както я смята Doplastane.
            this[StariSumiPole.netnaSuma] = schet.sumaNachisleniq - schet.sumaUdrajki + schet.SumaPoTip(TIP_PERO.t49_BEZKP_TYPE);
            // Paid-leave days and paid-leave sum both come from type-11 items, so the two fields
            // describe the same absences.
            this[StariSumiPole.platenOtpDni] = schet.DniOtsastvaPoTip(TIP_PERO.t11_REDOTP_TYPE, false);
            this[StariSumiPole.platenOtpSuma] = schet.SumaPoTip(TIP_PERO.t11_REDOTP_TYPE);
            // Вноските на лицето и данъкът - по суматорите и типовете, както ги разпределя Doplastane.
            this[StariSumiPole.lichnoOsigurqvane] = schet.SumaSumator(null, -103) + schet.SumaSumator(null, -104);
            this[StariSumiPole.DZPO] = schet.SumaSumator(null, -106) + schet.SumaSumator(null, -107);
            this[StariSumiPole.socialniRazhOsig] = schet.SumaSumator(null, -108);
            // Health insurance combines the type-47 items with the -105 accumulator; for example,
            // 20 and 15 store 35.
            this[StariSumiPole.zdravnoOsigurqvane] = schet.SumaPoTip(TIP_PERO.t47_ZO_TYPE) + schet.SumaSumator(null, -105);
            this[StariSumiPole.dod] = schet.SumaPoTip(TIP_PERO.t40_DOD_TYPE) + schet.SumaPoTip(TIP_PERO.t41_DODI_TYPE);
            decimal pens, jivot;
            // T55ROS returns two amounts through out parameters, which go into DDPBO and DDZOZJ.
            schet.T55ROS(out pens, out jivot);
            this[StariSumiPole.DDPBO] = pens;
            this[StariSumiPole.DDZOZJ] = jivot;
            // Zero or a negative oss leaves the stored insurance days as they were.
            if (oss > 0)
                this[StariSumiPole.osigStajDni] = oss;
            // The shared bases are used only if they were prepared for exactly this record's
            // month; otherwise the record's own schetovodni.promBazi is used. If both are null,
            // the minimum salary keeps its previous value.
            PromBazi pb = (pbObnovqvane != null && pbObnovqvane.rabMesec == new DateTime(schet.rabMesec.Year, schet.rabMesec.Month, 1))
                ? pbObnovqvane : schet.schetovodni.promBazi;
            if (pb != null)
                this[StariSumiPole.minimalnaZaplata] = pb.minZap;
            return true;
        }

        public void ZarediOtDB(SqlDataReader dr)
        {
            // kad_id, godina and mesec must not be NULL, because Convert.ToInt32 throws on DBNull.
            // The sum columns instead read a NULL as 0.
            iKadId = Convert.ToInt32(dr["kad_id"]);
            iGodina = Convert.ToInt32(dr["godina"]);
            iMesec = Convert.ToInt32(dr["mesec"]);
            for (int i = 0; i < koloni.Length; i++)
            {
                object o = dr[koloni[i]];
                fStoinosti[i] = (o == null || o == DBNull.Value) ? 0 : Convert.ToDecimal(o);
            }
        }

        public StariSumiRed Kopirai()
        {
            // MemberwiseClone would leave both copies sharing one array, so the array is cloned
            // separately. clKad stays shared between the two copies.
            StariSumiRed red = (StariSumiRed)this.MemberwiseClone();
            red.fStoinosti = (decimal[])fStoinosti.Clone();
            return red;
        }

        public void Zanuli()
        {
            // Clears only the sums; employee, year and month stay, so the row can be refilled and
            // saved under the same key.
            for (int i = 0; i < fStoinosti.Length; i++)
                fStoinosti[i] = 0;
        }

        // Binds the key and every column as parameters whatever the SQL text uses, so the save and
        // the delete statements can share this builder.
        private SqlCommand Komanda(SqlTransaction trans, string sql)
        {
            SqlCommand cmd = new SqlCommand(sql);
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            // Transaction is set even when it is null, because Izpalni checks it to decide whether
            // the command owns its connection.
            cmd.Transaction = trans;
            cmd.Parameters.AddWithValue("@kad_id", iKadId);
            cmd.Parameters.AddWithValue("@godina", iGodina);
            cmd.Parameters.AddWithValue("@mesec", iMesec);
            for (int i = 0; i < koloni.Length; i++)
                cmd.Parameters.AddWithValue("@" + koloni[i], fStoinosti[i]);
            return cmd;
        }

        // kade becomes the caption of the error message box.
        private bool Izpalni(SqlCommand cmd, string kade)
        {
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, kade, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Closing depends on cmd.Transaction: a connection made for a command without a
                // transaction is closed, while a transaction's connection stays open for the
                // caller.
                if (cmd.Transaction == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Записва реда; редът за сбора (месец 14) не се пази.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            // Month 14 is the computed total; it is reported as saved without touching the
            // database.
            if (iMesec > 13)
                return true;
            // Deleting before inserting replaces any row with the same kad_id, godina and mesec,
            // so saving twice still leaves one row. With koloni reduced to "a" and "b", the insert
            // would read (kad_id, godina, mesec, a, b) values (@kad_id, @godina, @mesec, @a, @b).
            string sql = "delete from stari_sumi where kad_id = @kad_id and godina = @godina and mesec = @mesec; " +
                "insert into stari_sumi (kad_id, godina, mesec, " + String.Join(", ", koloni) + ") values (@kad_id, @godina, @mesec, @" +
                String.Join(", @", koloni) + ")";
            return Izpalni(Komanda(trans, sql), "StariSumiRed::DobaviDB");
        }

        public bool ObnoviDB(SqlTransaction trans)
        {
            // Update is the same as add, because DobaviDB already replaces an existing row with
            // the same key.
            return DobaviDB(trans);
        }

        public bool IztriiDB(SqlTransaction trans)
        {
            // Unlike DobaviDB, this does not skip month 14; it deletes whatever matches the key.
            return Izpalni(Komanda(trans, "delete from stari_sumi where kad_id = @kad_id and godina = @godina and mesec = @mesec"),
                "StariSumiRed::IztriiDB");
        }

        #region IZaPoleta Members
        public string grupaIme
        {
            get { return "Стари суми"; }
        }

        public string[] poleta
        {
            get
            {
                // Names are read from the ImeGrupa attribute on each call, in the same order as
                // fStoinosti.
                object[] atr = typeof(StariSumiRed).GetCustomAttributes(typeof(ImeGrupaAttribute), false);
                return ((ImeGrupaAttribute)atr[0]).poleta;
            }
        }

        public object this[int index, TipDanni tip]
        {
            get
            {
                // An out-of-range index gives 0 instead of throwing. With TipDanni.целочислен the
                // value is truncated to int; otherwise the decimal is returned.
                if (index < 0 || index >= fStoinosti.Length)
                    return 0;
                if (tip == TipDanni.целочислен)
                    return (int)fStoinosti[index];
                return fStoinosti[index];
            }
        }

        public object this[string pole, TipDanni tip]
        {
            get
            {
                // Finds the display name by exact, case-sensitive comparison and reads by its
                // position, so "Работни дни" reads index 0. An unknown name returns an empty
                // string, not 0.
                string[] p = poleta;
                for (int i = 0; i < p.Length; i++)
                    if (p[i] == pole)
                        return this[i, tip];
                return "";
            }
        }
        #endregion
    }
}
