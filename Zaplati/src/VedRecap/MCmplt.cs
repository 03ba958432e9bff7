/*
 * Closes payroll months as three entry points run on a BackgroundWorker, and each one reads and
 * advances the shared Global.rabMesec and Global.tekMesec. MonthComplete closes the current month
 * once the working month has caught up with it: it checks that the month's payroll and
 * recapitulation exist and loads every employee in Global.kadList. It builds next-month copies and
 * fills the static percent and absence reports, then writes everything in transactions and moves
 * both months forward. PMonthComplete closes an older working month for chosen employees by
 * booking type 99 corrections into the current month. SSMonthComplete only rebuilds and saves the
 * old sums. Each one runs a preparation pass, then a write pass inside a transaction, and on
 * cancellation or error it returns false without advancing any month.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using System.Windows.Forms;

namespace Zaplati.VedRecap
{
    /// <summary>
    /// Holds only static members, so the report collections below are shared by every caller, and
    /// each MonthComplete run overwrites them.
    /// </summary>
    public class MCmplt
    {
        public const string refChgProcent = "chgcls.ref";
        public const string refNovProcent = "newcls.ref";
        public const string refMaiki = "maiki.ref";
        public const string refOts = "ots.ref";
        /// <summary>
        /// Maps an index in Global.kadList to the class percent that was in force before the closed
        /// month. Only MonthComplete fills it, and only for employees whose percent rises;
        /// noviProcenti uses the same keys.
        /// </summary>
        public static volatile Dictionary<int, decimal> stariProcenti = new Dictionary<int, decimal>();
        /// <summary>
        /// Maps an index in Global.kadList to the new class percent. It can hold a key that has no
        /// matching entry in stariProcenti, namely when the earlier percent was zero.
        /// </summary>
        public static volatile Dictionary<int, decimal> noviProcenti = new Dictionary<int, decimal>();
        /// <summary>
        /// Row layout for maikiSpravka: a running number right-aligned in 3 characters, the
        /// employee number right-aligned in 12, the name left-aligned in 50, then two 12-wide
        /// columns that hold an end date or a dash.
        /// </summary>
        static string maikiSpravkaFmt = "{0, 3}. {1, 12} {2, -50} {3, 12} {4, 12}";
        /// <summary>
        /// One formatted line per leave period of type 23 that ends in the month after the closed
        /// one, rebuilt on each MonthComplete run.
        /// </summary>
        public static volatile List<string> maikiSpravka = new List<string>();
        /// <summary>
        /// Same layout as maikiSpravkaFmt but with a single end-date column, used for the type 20
        /// periods collected in otsSpravka.
        /// </summary>
        static string otsSpravkaFmt = "{0, 3}. {1, 12} {2, -50} {3, 12}";
        public static volatile List<string> otsSpravka = new List<string>();

        /// <summary>
        /// Returns true only after both transactions commit and both global months have moved on.
        /// Any failed check, a failed connection, cancellation or an exception returns false and
        /// leaves the months unchanged. The work runs in two passes: first every employee is read
        /// and the next month's data is prepared in memory, then everything is written inside
        /// transactions. The lists kads and lschets are built in step with Global.kadList, so index
        /// i means the same employee in all three.
        /// </summary>
        public static bool MonthComplete(BackgroundWorker worker, DoWorkEventArgs e, params object[] parametri)
        {
            // Runs only when the working month and the current month coincide; closing a month
            // that is behind the current one is left to PMonthComplete and SSMonthComplete.
            if (Global.tekMesec != Global.rabMesec)
                return false;
            DateTime novMesec = Global.rabMesec.AddMonths(1);
            string txt = "Приключване на текущ месец " + Global.tekMesec.ToString("MMM, yyyyг.");
            // The calendar dialog for the next month is shown modally and must be closed before
            // any data is read.
            new FrmKalendar(Global.rabMesec.AddMonths(1)).ShowDialog();

            // The four static reports are emptied first, so after a run they describe only this
            // run, including runs that stop early.
            stariProcenti.Clear();
            noviProcenti.Clear();
            maikiSpravka.Clear();
            otsSpravka.Clear();

            using (SqlConnection connB = new SqlConnection(Global.strPredprConn))
            using (SqlConnection connMain = new SqlConnection(Global.strMainConn))
            {
                // If either connection fails to open, the error is shown and nothing has been read
                // or written yet.
                try
                {
                    connB.Open();
                    connMain.Open();
                }
                catch (Exception conne)
                {
                    MessageBox.Show(conne.Message, "MonthComlete(mnth)",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }


                // The three strings go to ReportProgress as user state: s[0] is the phase, s[1]
                // the employee, and s[2] the current step. The same list object is changed in
                // place and reported again each time.
                List<string> s = new List<string>();
                s.Add("Подготовка на данните за приключване");
                s.Add("");
                s.Add("");

                PromBazi pb = new PromBazi(Global.rabMesec);
                // The month can be closed only if the payroll was either accrued or paid; having
                // neither stops the run with a warning.
                if (!pb.izplateniZaplati && !pb.nachisleniZaplati)
                {
                    MessageBox.Show("Не са начислени/изплатени заплатите!\nПреди да приключите месеца трябва да пуснете ведомост заплати с начисляване/изплащане!",
                        txt,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return false;
                }

                // Two recapitulation lookups are tried, differing only in the third argument. The
                // run goes on if either one finds a record with recID of 1 or more.
                if (new Rekapt("",Global.rabMesec,true,FilterRodeni.bezuslovno,0,false).recID < 1
                    && new Rekapt("",Global.rabMesec,false,FilterRodeni.bezuslovno,0,false).recID < 1)
                {
                    MessageBox.Show("Не е направена обща рекапитулация!\nПреди да приключите месеца трябва да направите обща рекапитулация!",
                        txt,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return false;
                }

                List<Sumator> sr = Sumator.SumatoriVMesec(Global.rabMesec, true, connB);
                KlasCollection klasove = new KlasCollection(Global.rabMesec, connB);
                // A class collection that comes back with the null date means it could not be
                // loaded, and the run stops without a message.
                if (klasove.rabMesec == Konstanti.NullDate)
                    return false;
                OsPrag.PragoveVMesec(Global.rabMesec, new Oid(Global.rabMesec).kod);
                List<Shablon_VO> shabloni = new List<Shablon_VO>();
                Shablon_VO.PopalniSpisak(shabloni, Global.rabMesec);
                List<Paragraf> parags = Paragraf.ParagrafiVMesec(Global.rabMesec, connB);
                TablicaDodCollection tdod = pb.tablicaDOD;
                List<KadarCollection> kads = new List<KadarCollection>(Global.kadList.Count);
                List<LS_poleCollection> lschets = new List<LS_poleCollection>(Global.kadList.Count);

                // The code for the personnel field is taken for the next month's year, while the
                // fund code arrays come from the working month's year. They differ only when
                // December is closed. Only fondNeZaplPO is used further down.
                int kodPolSL = LS_pole.KodPolagaemPO(novMesec.Year);
                int[] fondZaplPO, fondNeZaplPO;
                LS_pole.KodoveLSPO(Global.rabMesec.Year, out fondZaplPO, out fondNeZaplPO);

                // Must run before the ObnovqvaneSS calls in the loop below, which update old sums
                // for this working month.
                StariSumiRed.InitSumatoriObnovqvane(Global.rabMesec);

                int maikiBr = 0, otsBr = 0;
                // First pass: it reads data only and writes nothing to the database, so a
                // cancellation here needs no rollback.
                for (int i = otsBr; i < Global.kadList.Count; i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return false;
                    }

                    s[1] = Global.kadList[i].kadSlNo + ", " + Global.kadList[i].ime;

                    s[2] = "Кадрова информация";
                    // The percent counts employees done, including this one. With 4 employees, i =
                    // 0 reports 25 and i = 3 reports 100.
                    worker.ReportProgress((int)(((float)i + 1) / ((float)Global.kadList.Count) * 100), s);

                    // kad stays on the working month, while kads receives its copy for the next
                    // month. Both are used below: kad for the previous length of service and
                    // kads[i] for the new one.
                    KadarCollection kad = new KadarCollection(Global.kadList[i].kadID, Global.rabMesec);
                    lschets.Add(new LS_poleCollection(kad).KartonPlatenOtpusk());

                    kads.Add(kad.KopiraiSlMesec());

                    s[2] = "Счетоводна информация";
                    worker.ReportProgress((int)(((float)i + 1) / ((float)Global.kadList.Count) * 100), s);
                    Schetovodna schet;
                    // Several accounting records are merged through SazdaiObsta on the last one. A
                    // single record is used as it is. SmetniSumi is called only when the record
                    // has items.
                    if (kads[i].schet.Count > 1)
                        schet = kads[i].schet[kad.schet.Count - 1].SazdaiObsta();
                    else
                        schet = kads[i].schet[0];
                    if (schet.pera.Count > 0)
                        schet.SmetniSumi();

                    if (schet.pera[TIP_PERO.t03_CLAS_TYPE] != null) //има промяна на стадия
                    {
                        Tip03 pero = (Tip03)schet.pera[TIP_PERO.t03_CLAS_TYPE];
                        decimal stajMes = 0;
                        // vid_staj selects which length of service counts. 0 is the general one, 1
                        // the trStajSis fields, and any other value the trStajPredpr fields. Each
                        // is taken as years plus months over 12 plus days over 365.
                        if (pero.vid_staj == 0)
                            stajMes = (decimal)(kads[i].trStajGod + kads[i].trStajMes / 12 + kads[i].trStajDni / 365);
                        else
                            if (pero.vid_staj == 1)
                                stajMes = (decimal)(kads[i].trStajSisGod + kads[i].trStajSisMes / 12 + kads[i].trStajSisDni / 365);
                            else
                                stajMes = (decimal)(kads[i].trStajPredprGod + kads[i].trStajPredprMes / 12 + kads[i].trStajPredprDni / 365);
                        decimal procentNov = KlasStaj.ProcentZaKlas(stajMes, pero.kategoriq,Global.rabMesec);
                        // Only a rise is recorded. An unchanged or lower percent leaves both
                        // dictionaries without an entry for this employee.
                        if (procentNov > pero.procent)
                        {
                            stariProcenti.Add(i, pero.procent);
                            noviProcenti.Add(i, procentNov);
                        }
                    }
                    else
                    {
                        // Without a class item, category 1 is used. The percent for the working
                        // month's length of service (kad) is compared with the one for the copied
                        // next month (kads[i]).
                        decimal trStajPredMes = (decimal)(kad.trStajGod + kad.trStajMes / 12 + kad.trStajDni / 365);
                        decimal stajMes = (decimal)(kads[i].trStajGod + kads[i].trStajMes / 12 + kads[i].trStajDni / 365);
                        decimal procentPred = KlasStaj.ProcentZaKlas(trStajPredMes, 1, Global.rabMesec);
                        decimal procentNov = KlasStaj.ProcentZaKlas(stajMes, 1, Global.rabMesec);
                        // When the earlier percent was zero, only the new percent is stored, and
                        // only if it is above 0.01. Otherwise both are stored when the percent
                        // rises.
                        if (procentPred == 0 && procentNov > ((decimal)0.01d))
                            noviProcenti.Add(i, procentNov);
                        else
                            if (procentNov > procentPred)
                            {
                                noviProcenti.Add(i, procentNov);
                                stariProcenti.Add(i, procentPred);
                            }
                    }
                    if (schet.otsastviq[TIP_PERO.t23_BREMIR_TYPE] != null) //болнични
                    {
                        Tip23 t23 = (Tip23)schet.otsastviq[TIP_PERO.t23_BREMIR_TYPE];
                        for (int j = 0; j < t23.otsastviq.Count; j++)
                        {
                            // The fathers' kinds of leave are skipped. Only maternity and
                            // pregnancy leave are listed, and only when they end within the next
                            // month.
                            if (t23.otsastviq[j].vidBrem == VidBremennost.basta15dni || t23.otsastviq[j].vidBrem == VidBremennost.basta410dni)
                                continue;
                            // Month and year are compared apart, so only an end date in the very
                            // next calendar month counts. The fourth column shows the date only
                            // for do410dni periods and the fifth only for do135dni periods; the
                            // other column gets a dash.
                            if (t23.otsastviq[j].doData.Month == Global.tekMesec.AddMonths(1).Month
                                && t23.otsastviq[j].doData.Year == Global.tekMesec.AddMonths(1).Year)
                                maikiSpravka.Add(string.Format(maikiSpravkaFmt,
                                    ++maikiBr,
                                    Global.kadList[i].kadSlNo,
                                    Global.kadList[i].ime,
                                    (t23.otsastviq[j].vidBrem == VidBremennost.do410dni) ? t23.otsastviq[j].doData.ToString("dd-MM-yyyyг.") : "      -     ",
                                    (t23.otsastviq[j].vidBrem == VidBremennost.do135dni) ? t23.otsastviq[j].doData.ToString("dd-MM-yyyyг.") : "      -     "
                                    )); 
                        }
                    }
                    if (schet.otsastviq[TIP_PERO.t20_BOLN_TYPE] != null) //неплатени отпуски
                    {
                        Tip20 t20 = (Tip20)schet.otsastviq[TIP_PERO.t20_BOLN_TYPE];
                        for (int j = 0; j < t20.otsastviq.Count; j++)
                        {
                            // The month check uses >= with an equal year. If the next month is
                            // March, end dates from March through December of that year are
                            // listed, but an end date in January of the following year is not.
                            if (t20.otsastviq[j].doData.Month >= Global.tekMesec.AddMonths(1).Month
                                && t20.otsastviq[j].doData.Year == Global.tekMesec.AddMonths(1).Year)
                                otsSpravka.Add(string.Format(otsSpravkaFmt,
                                    ++otsBr,
                                    Global.kadList[i].kadSlNo,
                                    Global.kadList[i].ime,
                                    t20.otsastviq[j].doData.ToString("dd-MM-yyyyг.")
                                    )); 
                        }
                    }   


                    s[2] = "Стари суми";
                    worker.ReportProgress((int)(((float)i + 1) / ((float)Global.kadList.Count) * 100), s);
                    // Days for the old sums: the quotient of osStajChasPMes by palenRabDen,
                    // rounded up to a whole number. A quotient of 21.25 gives 22.
                    int dni = (int)Math.Ceiling(kads[i].osStajChasPMes / kads[i].palenRabDen);
                    kads[i].stariSumi.ObnovqvaneSS(schet, dni);

                    s[2] = "Личен състав";
                    worker.ReportProgress((int)(((float)i + 1) / ((float)Global.kadList.Count) * 100), s);
                    lschets[i].ownerKad = kads[i];
                    // Each personnel field is swapped for its next-month copy at the same index. A
                    // null copy removes the field, and j is stepped back so that the element
                    // moving into slot j is not skipped.
                    for (int j = 0; j < lschets[i].Count; j++)
                    {
                        lschets[i][j].lichenSastav = lschets[i];
                        LS_pole nov = lschets[i][j].KopiraiPOSlMesec(fondNeZaplPO, kodPolSL);
                        if (nov == null)
                            lschets[i].RemoveAt(j--);
                        else
                        {
                            lschets[i].RemoveAt(j);
                            lschets[i].DobaviIndex(nov, j);
                        }
                    }
                }

                // Crew coefficients are built before the transactions begin and are written near
                // the end of the second pass.
                List<Sdelno.Brigada> brigadi = new List<Sdelno.Brigada>();
                Sdelno.Brigada.PopalniSpisak(brigadi, Global.rabMesec);
                List<Sdelno.BrigadaKoef> brigKoefs = new List<Sdelno.BrigadaKoef>();
                foreach (Sdelno.Brigada brig in brigadi)
                    brigKoefs.Add(new Sdelno.BrigadaKoef(brig));

                // All writes go through transB on the company database. transMain is committed or
                // rolled back together with it, but as a separate transaction.
                SqlTransaction transB = connB.BeginTransaction("mcmpltTrans");
                SqlTransaction transMain = connMain.BeginTransaction("mcmpltMainTrans");

                try
                {
                    s[0] = "Запис на данните";
                    s[1] = s[2] = "";
                    worker.ReportProgress(0, s);


                    // Copies the work schedules to the new month and returns OldNewGrafik pairs,
                    // which map each old schedule ID to its new ID for the employee loop below.
                    ArrayList grafici = Grafik.KopiraiSlMesec(transB, Global.rabMesec);

                    s[2] = "Таблица ДОД";
                    worker.ReportProgress(0, s);
                    tdod.KopiraiSlMesec(transB);

                    s[2] = "Променливи бази";
                    worker.ReportProgress(0, s);
                    // Most copy steps have no result check and can fail only by throwing. The
                    // variable bases return a flag, and false is turned into an exception so that
                    // the catch rolls back.
                    if (!pb.KopiraiSlMesec(transB))
                        throw new PrikliuchvaneException("Грешка при прехвърлянето на променливите бази!");

                    s[2] = "Суматори";
                    worker.ReportProgress(0, s);
                    for (int i = 0; i < sr.Count; i++)
                        sr[i].KopiraiSlMesec(transB);

                    s[2] = "Класове";
                    worker.ReportProgress(0, s);
                    klasove.KopiraiSlMesec(transB);

                    s[2] = "Шаблони счетоводни";
                    worker.ReportProgress(0, s);
                    for (int i = 0; i < shabloni.Count; i++)
                        shabloni[i].KopiraiSlMesec(transB);

                    s[2] = "Параграфи";
                    worker.ReportProgress(0, s);
                    for (int i = 0; i < parags.Count; i++)
                        parags[i].KopiraiSlMesec(transB);

                    s[2] = "Личен състав";
                    worker.ReportProgress(0, s);
                    using (SqlCommand kopLS = new SqlCommand())
                    {
                        kopLS.CommandTimeout = 0;
                        kopLS.Connection = connB;
                        kopLS.Transaction = transB;

                        // For each employee and personnel field, this copies the row whose change
                        // date is the latest one on or after the working month and stamps it with
                        // the new month. Fields with no row dated on or after @star_mes give a
                        // null maximum and are not copied.
                        kopLS.CommandText = "insert into lichen_systav select kad_id, " +
                                            "ls_pole_id, ls_danni, @nov_mes " +
                                            "from lichen_systav ls where ls_data_promqna = " + 
                                            "(select max(ls_data_promqna) from lichen_systav " +
                                            "where kad_id = ls.kad_id and ls_pole_id = ls.ls_pole_id " +
                                            "and ls_data_promqna >= @star_mes)";
                        kopLS.Parameters.Add("@nov_mes", SqlDbType.DateTime);
                        kopLS.Parameters.Add("@star_mes", SqlDbType.DateTime);
                        kopLS.Parameters["@star_mes"].Value = Global.rabMesec;
                        kopLS.Parameters["@nov_mes"].Value = novMesec;

                        kopLS.ExecuteNonQuery();

                        // The same command and parameters are reused to copy the list of hidden
                        // fields from the working month to the new one.
                        kopLS.CommandText = "insert into ls_skritipoleta select ls_pole_id, @nov_mes " +
                                            "from ls_skritipoleta where lss_rab_mesec = @star_mes";
                        kopLS.ExecuteNonQuery();
                    }


                    Schetovodna novaSchet = null;
                    for (int i = 0; i < kads.Count; i++)
                    {
                        // Returning here leaves both transactions uncommitted. The using blocks
                        // dispose of the connections, and closing a SqlConnection rolls back a
                        // pending transaction.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return false;
                        }
                        s[1] = kads[i][0].slNo + ", " + kads[i][0].ime;

                        s[2] = "Кадрова информация";
                        worker.ReportProgress((int)(((float)i + 1) / ((float)kads.Count) * 100), s);
                        // A missing hiring date only brings up a warning. The employee is still
                        // written.
                        if (kads[i].nuCollection.Count == 0)
                            MessageBox.Show("Не е въведена дата на назначаване!", "Кадрова информация",
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // Looks up the new ID of the employee's schedule among the copied pairs.
                        // If no pair matches, a new Grafik is built for the employee's month
                        // instead, and its day data becomes otraboteniDni.
                        int grafID = -1;
                        for (int j = 0; j < grafici.Count; j++)
                            if (((OldNewGrafik)grafici[j]).oldID == kads[i].grafik.gr_id)
                            {
                                grafID = ((OldNewGrafik)grafici[j]).newID;
                                break;
                            }
                        if (grafID > -1)
                            kads[i].grafik = new Grafik(transB, grafID);
                        else
                            kads[i].grafik = new Grafik(kads[i].rabMesec);
                        kads[i].otraboteniDni = kads[i].grafik.grafik;
                        // When IsUvo(0) holds, SetUvoDays gets 1 and the day count of the month of
                        // the first record's change date, for example 30 for a date in April.
                        if (kads[i].IsUvo(0))
                            kads[i].SetUvoDays(1, DateTime.DaysInMonth(
                                kads[i][0].dataPromqna.Year, kads[i][0].dataPromqna.Month));

                        if (!kads[i][0].DobaviDB(transB))
                            throw new PrikliuchvaneException("Грешка при прехвърлянето на кадровата информация!");

                        s[2] = "Счетоводна информация";
                        worker.ReportProgress((int)(((float)i + 1) / ((float)kads.Count) * 100), s);
                        kads[i].schet[0].ZapisPrikliuchena(transB);
                        // The closed record is saved first. Then it is copied forward, and
                        // novaSchet receives the copy through out.
                        kads[i].schet[0].KopiraiSlMesec(transB, out novaSchet);

                        s[2] = "Стари суми";
                        worker.ReportProgress((int)(((float)i + 1) / ((float)kads.Count) * 100), s);
                        // Saves the old-sums row at index Month - 1 of the working year. In
                        // December the row at index 12 must also be saved, so closing December
                        // writes indices 11 and 12. Either failure aborts the whole close.
                        if (!kads[i].stariSumi[Global.rabMesec.Year][Global.rabMesec.Month - 1].ObnoviDB(transB)
                            || Global.rabMesec.Month == 12 && !kads[i].stariSumi[Global.rabMesec.Year][12].ObnoviDB(transB))
                            throw new PrikliuchvaneException("Грешка при записа на старите суми!");


                        s[2] = "Личен състав";
                        worker.ReportProgress((int)(((float)i + 1) / ((float)kads.Count) * 100), s);
                        int dob = 0;
                        // Only when December is closed, the first field whose source year is three
                        // years back hands its first value to dob and is set to 0. The loop below
                        // adds dob to the field two years back. For example, 5 and 10 become 0 and
                        // 15. A value that is not numeric makes int.Parse throw, which rolls
                        // everything back.
                        if (Global.rabMesec.Month == 12)
                            for (int j = 0; j < lschets[i].Count; j++)
                                if (lschets[i][j].iztochnik.poGodina == (Global.rabMesec.Year - 3))
                                {
                                    dob = int.Parse(lschets[i][j].stoinosti[0]);
                                    lschets[i][j].setStoinost(0, 0);
                                    break;
                                }

                        foreach (LS_pole pole in lschets[i])
                        {
                            if (Global.rabMesec.Month == 12
                                && pole.iztochnik.poGodina == (Global.rabMesec.Year - 2))
                                pole.setStoinost(dob + int.Parse(pole.stoinosti[0]), 0);

                            if (!pole.ZapaziDanni(transB))
                                throw new PrikliuchvaneException("Грешка при прехвърлянето на личния състав!");
                        }
                    }

                    // Employees whose kad_naz_uvo row starts or ends inside the next month get
                    // their worked days and periods recomputed. dtStart and dtEnd are the first
                    // and last days of that month, so for February of a non-leap year dtEnd is the
                    // 28th.
                    List<long> varSumiKadrIDs = new List<long>();
                    DateTime dtStart = new DateTime(Global.tekMesec.AddMonths(1).Year, Global.tekMesec.AddMonths(1).Month, 1);
                    DateTime dtEnd = new DateTime(Global.tekMesec.AddMonths(1).Year, Global.tekMesec.AddMonths(1).Month, DateTime.DaysInMonth(Global.tekMesec.AddMonths(1).Year, Global.tekMesec.AddMonths(1).Month));
                    SqlCommand selKad = new SqlCommand("SELECT kad_id FROM kad_naz_uvo WHERE " +
                        "(knu_data_ot BETWEEN @data_ot AND @data_do) OR " +
                        "(knu_data_do BETWEEN @data_ot AND @data_do)", connB);
                    selKad.Parameters.Add("@data_ot", SqlDbType.DateTime).Value = dtStart;
                    selKad.Parameters.Add("@data_do", SqlDbType.DateTime).Value = dtEnd;
                    selKad.Transaction = transB;
                    SqlDataReader rdr = selKad.ExecuteReader();
                    if (rdr.HasRows)
                        while (rdr.Read())
                            varSumiKadrIDs.Add(long.Parse(rdr["kad_id"].ToString()));
                    rdr.Close();
                    if (varSumiKadrIDs.Count > 0)
                        for (int i = 0; i < kads.Count; i++)
                            if (varSumiKadrIDs.Contains(kads[i].kadID))
                            {
                                DateTime dtIzpit = Konstanti.NullDate, dtKraj = Konstanti.NullDate;
                                kads[i].GetKadrovaPeriod(transB, out dtIzpit, out dtKraj);
                                // Whatever end date GetKadrovaPeriod returned is replaced with the
                                // last day of the next month before the two updates.
                                dtKraj = new DateTime(dtEnd.Ticks);
                                kads[i].UpdateOtrDni(transB, dtIzpit, dtKraj);
                                kads[i].UpdateKadPeriods(transB, dtIzpit, dtKraj);
                            }

                    // The per-employee collections are no longer needed after this point; only the
                    // crew coefficients and bank sums are left to write.
                    kads.Clear();
                    GC.Collect();

                    for (int i = 0; i < brigKoefs.Count; i++)
                        brigKoefs[i].KopiraiSlMesec(transB);

                    // ExecuteScalar returns null when the working month has no rows in bezk_sumi,
                    // and then nothing is copied.
                    SqlCommand selBS = new SqlCommand("SELECT bs_id FROM bezk_sumi WHERE " +
                        "bs_rab_mesec=@star_mes", connB, transB);
                    selBS.Parameters.Add("@star_mes", SqlDbType.DateTime).Value = Global.tekMesec.Date;
                    if (selBS.ExecuteScalar() != null)
                    {
                        // Copies every bank-sum row to the next month unchanged, except that
                        // bs_osnovanie21 and bs_osnovanie22 both become the next month as MMyy,
                        // such as 03 followed by the two-digit year for March.
                        selBS.CommandText = "INSERT INTO bezk_sumi (bs_rab_mesec, kad_id, pero_id, " +
                            "bs_suma, bs_poluchatel, bs_iban, bs_bic, bs_valuta, " +
                            "bs_osnovanie11, bs_osnovanie12, bs_osnovanie21, bs_osnovanie22, " +
                            "bs_osnovanie23, bs_osnovanie24, bs_osnovanie25)" +
                            "SELECT @nov_mes, kad_id, pero_id, bs_suma, bs_poluchatel, bs_iban, bs_bic, " +
                            "bs_valuta, bs_osnovanie11, bs_osnovanie12, @osnovanie, @osnovanie, bs_osnovanie23, " +
                            "bs_osnovanie24, bs_osnovanie25 FROM bezk_sumi WHERE bs_rab_mesec=@star_mes";
                        selBS.Parameters.Add("@nov_mes", SqlDbType.DateTime).Value = Global.tekMesec.AddMonths(1).Date;
                        selBS.Parameters.Add("@osnovanie", SqlDbType.NVarChar).Value = Global.tekMesec.AddMonths(1).ToString("MMyy");
                        selBS.ExecuteNonQuery();
                    }

                    // transB is committed before transMain. An exception from either commit
                    // reaches the catch below, which tries to roll both back and ignores any error
                    // from that.
                    transB.Commit();
                    transMain.Commit();
                }
                catch (Exception e2)
                {
                    MessageBox.Show(e2.Message, txt,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        transB.Rollback();
                        transMain.Rollback();
                    }
                    catch (Exception)
                    {
                    }
                    return false;
                }
                connB.Close();
                connMain.Close();
            }
            // Both months move forward only after the commits succeed, so after a successful close
            // the working month and the current month are equal again.
            Global.rabMesec = Global.tekMesec = Global.tekMesec.AddMonths(1);
            return true;
        }

        /// <summary>
        /// Closes the working month when it is behind the current month, for the kad IDs in
        /// parametri[0]. Bit 0 of the int in parametri[1] picks the paid payroll: 3 gives izplaten
        /// true and 2 gives false. Differences between a freshly computed payroll and the saved one
        /// become type 99 corrections in the current month's accounting. Only Global.rabMesec moves
        /// forward, so repeated calls close one month at a time until it reaches Global.tekMesec.
        /// </summary>
        public static bool PMonthComplete(BackgroundWorker worker, DoWorkEventArgs e, params object[] parametri)
        {
            if (Global.tekMesec <= Global.rabMesec)
                return false;
            List<int> sl = (List<int>)parametri[0];
            int indx = (int)parametri[1];
            bool izplaten = ((indx & 1) != 0);

            string txt = "Приключване на стар месец " + Global.rabMesec.ToString("MMM, yyyyг.");
            using (SqlConnection connB = new SqlConnection(Global.strPredprConn))
            {
                try
                {
                    connB.Open();
                }
                catch (Exception conne)
                {
                    MessageBox.Show(conne.Message, "MonthComlete(mnth)",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                List<string> s = new List<string>();
                s.Add("Подготовка на данните за приключване");
                s.Add("");
                s.Add("");


                List<KadarCollection> kads = new List<KadarCollection>(sl.Count);
                List<Schetovodna> schets = new List<Schetovodna>(sl.Count);
                StariSumiRed.InitSumatoriObnovqvane(Global.rabMesec);

                for (int i = 0; i < sl.Count; i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return false;
                    }

                    KadarCollection kad = new KadarCollection(sl[i], Global.rabMesec);
                    s[1] = kad[0].slNo + ", " + kad[0].ime;

                    s[2] = "Кадрова информация";
                    worker.ReportProgress((int)(((float)i + 1) / ((float)sl.Count) * 100), s);

                    // IncStaj changes the length of service only in memory. NovStajPComplete
                    // writes it in the second pass.
                    kad.IncStaj();
                    kads.Add(kad);

                    s[2] = "Счетоводна информация";
                    worker.ReportProgress((int)(((float)i + 1) / ((float)sl.Count) * 100), s);
                    Schetovodna schet;
                    if (kad.schet.Count > 1)
                        schet = kad.schet[kad.schet.Count - 1].SazdaiObsta();
                    else
                        schet = kads[i].schet[0];
                    schet.SmetniSumi();
                    // The corrections go into the first accounting record of the current month
                    // (tekMesec), not of the month being closed.
                    SchetovodnaCollection psch = new SchetovodnaCollection(sl[i], Global.tekMesec, false);


                    // The saved payroll for the closed month. When izplaten is true, the extra
                    // argument 2 is passed.
                    Vedomost tek;
                    if (izplaten)
                        tek = new Vedomost(sl[i], Global.rabMesec, 2);
                    else
                        tek = new Vedomost(sl[i], Global.rabMesec);

                    // pop is the payroll worked out again from the accounting record. Items of
                    // types 99, 98 and 0 are left out on both sides. korekcii ends up with pop
                    // minus tek per item, matched by VedPero equality. For example, 500 recomputed
                    // against 480 saved gives 20, and an item found only in tek gives its negated
                    // sum.
                    Vedomost pop = Vedomost.PopalvaneVedomost(sl[i], schet, Konstanti.NullDate, Global.rabMesec, false);
                    List<VedPero> korekcii = new List<VedPero>();
                    for (int j = 0; j < pop.nachisleniq.Count; j++ )
                        if (pop.nachisleniq[j].tip != TIP_PERO.t99_CORDOP_TYPE
                            && pop.nachisleniq[j].tip != TIP_PERO.t98_CORRECT_TYPE
                            && pop.nachisleniq[j].tip != 0)
                            if (!korekcii.Contains(pop.nachisleniq[j]))
                                korekcii.Add(pop.nachisleniq[j]);
                            else
                                korekcii[korekcii.IndexOf(pop.nachisleniq[j])].suma += pop.nachisleniq[j].suma;
                    for (int j = 0; j < tek.nachisleniq.Count; j++)
                        if (tek.nachisleniq[j].tip != TIP_PERO.t99_CORDOP_TYPE
                            && tek.nachisleniq[j].tip != TIP_PERO.t98_CORRECT_TYPE
                            && tek.nachisleniq[j].tip != 0)
                            if (!korekcii.Contains(tek.nachisleniq[j]))
                            {
                                korekcii.Add(tek.nachisleniq[j]);
                                korekcii[korekcii.Count - 1].suma = -tek.nachisleniq[j].suma;
                            }
                            else
                                korekcii[korekcii.IndexOf(tek.nachisleniq[j])].suma -= tek.nachisleniq[j].suma;


                    // Deductions are netted the same way as the accruals above: recomputed sums
                    // are added, and saved sums are subtracted.
                    List<VedPero> udrajki = new List<VedPero>();
                    for (int j = 0; j < pop.udrajki.Count; j++)
                        if (pop.udrajki[j].tip != TIP_PERO.t99_CORDOP_TYPE
                            && pop.udrajki[j].tip != TIP_PERO.t98_CORRECT_TYPE
                            && pop.udrajki[j].tip != 0)
                            if (!udrajki.Contains(pop.udrajki[j]))
                                udrajki.Add(pop.udrajki[j]);
                            else
                                udrajki[udrajki.IndexOf(pop.udrajki[j])].suma += pop.udrajki[j].suma;
                    for (int j = 0; j < tek.udrajki.Count; j++)
                        if (tek.udrajki[j].tip != TIP_PERO.t99_CORDOP_TYPE
                            && tek.udrajki[j].tip != TIP_PERO.t98_CORRECT_TYPE
                            && tek.udrajki[j].tip != 0)
                            if (!udrajki.Contains(tek.udrajki[j]))
                            {
                                udrajki.Add(tek.udrajki[j]);
                                udrajki[udrajki.Count - 1].suma = -tek.udrajki[j].suma;
                            }
                            else
                                udrajki[udrajki.IndexOf(tek.udrajki[j])].suma -= tek.udrajki[j].suma;

                    
                    // Any exception while building the corrections is shown and ends the run. No
                    // transaction has started yet, so nothing has been written.
                    try
                    {
                        int id99 = Pero.PeroIDPoTip(TIP_PERO.t99_CORDOP_TYPE);
                        for (int j = 0; j < korekcii.Count; j++)
                        {
                            Tip99 tKor = new Tip99(id99, psch[0]);
                            tKor.korPero = Pero.nachisleniq[korekcii[j].kod];
                            tKor.korNach = korekcii[j].nachislenie;
                            tKor.mesec = Global.rabMesec;
                            // Rounded to two decimals with ties away from zero, so 12.345 becomes
                            // 12.35 and -12.345 becomes -12.35. If the record already holds a
                            // correction that SadarjaPero matches, this difference is added to it
                            // instead.
                            tKor.suma = Math.Round(korekcii[j].suma, 2, MidpointRounding.AwayFromZero);
                            if (tKor.peroId < 1)
                                throw new PrikliuchvaneException("Липсва перо за корекции по тип 99!"); 
                            if (tKor.korPero.peroId < 1)
                                throw new PrikliuchvaneException("Липсва начисление с код " + korekcii[j].kod + "!");
                            if (!psch[0].korekcii.SadarjaPero(tKor))
                                psch[0].korekcii.Dobavi(tKor);
                            else
                                ((Tip99)psch[0].korekcii[psch[0].korekcii.IndexOf(tKor)]).suma += korekcii[j].suma;
                        }
                        for (int j = 0; j < udrajki.Count; j++)
                        {
                            // Deductions with a zero difference are skipped here. Accrual
                            // corrections of zero are still added and are deleted when saving,
                            // through the 0.01 test in the second pass.
                            if (udrajki[j].suma == 0)
                                continue;
                            Tip99 tKor = new Tip99(id99, psch[0]);
                            tKor.korPero = Pero.udrajki[udrajki[j].kod];
                            // A type 97 deduction also carries its kind from flag and its percent
                            // from danni with the last character removed. A value of 2.2 followed
                            // by one suffix character gives 2.2.
                            if (tKor.korPero.tipPero == TIP_PERO.t97_OsVn_TYPE)
                            {
                                tKor.pero97OsD = (VidOsD)udrajki[j].flag;
                                tKor.pero97Procent = float.Parse(udrajki[j].danni.Remove(udrajki[j].danni.Length - 1));
                            }
                            tKor.korNach = udrajki[j].nachislenie;
                            tKor.mesec = Global.rabMesec;
                            tKor.suma = Math.Round(udrajki[j].suma, 2, MidpointRounding.AwayFromZero);
                            if (tKor.peroId < 1)
                                throw new PrikliuchvaneException("Липсва перо за корекции по тип 99!");
                            if (tKor.korPero.peroId < 1)
                                throw new PrikliuchvaneException("Липсва удръжка с код " + udrajki[j].kod + "!");
                            if (!psch[0].korekcii.SadarjaPero(tKor))
                                psch[0].korekcii.Dobavi(tKor);
                            else
                                ((Tip99)psch[0].korekcii[psch[0].korekcii.IndexOf(tKor)]).suma += udrajki[j].suma;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, txt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // schets is built in step with kads, so index i links an employee to the
                    // accounting record that receives their corrections.
                    schets.Add(psch[0]); 
                    


                    s[2] = "Стари суми";
                    worker.ReportProgress((int)(((float)i + 1) / ((float)sl.Count) * 100), s);
                    int dni = (int)Math.Ceiling(kads[i].osStajChasPMes / kads[i].palenRabDen);
                    kads[i].stariSumi.ObnovqvaneSS(schet, dni);
                }

                // Second pass: the length of service, the corrections and the old sums are written
                // for each employee in one transaction, which is committed only after the last
                // employee.
                SqlTransaction transB = connB.BeginTransaction("mcmpltTrans");
                try
                {
                    s[0] = "Запис на данните";

                    for (int i = 0; i < kads.Count; i++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return false;
                        }
                        s[1] = kads[i][0].slNo + ", " + kads[i][0].ime;

                        s[2] = "Кадрова информация";
                        worker.ReportProgress((int)(((float)i + 1) / ((float)kads.Count) * 100), s);
                        if (!kads[i].NovStajPComplete(transB))
                            throw new PrikliuchvaneException("Грешка при записа на стажа!");

                        s[2] = "Счетоводна информация";
                        // Only type 99 items are saved. One whose absolute sum is at least 0.01 is
                        // updated, and a smaller one such as 0.004 is deleted. A failure of either
                        // kind rolls back the whole close.
                        PeroCollection korekcii = schets[i].korekcii.PeraPoTip(TIP_PERO.t99_CORDOP_TYPE);
                        foreach (Tip99 kor in korekcii)
                            if (Math.Abs(kor.suma) >= ((decimal)0.01d))
                            {
                                if (!kor.ObnoviDB(transB))
                                    throw new PrikliuchvaneException("Грешка при записването на корекциите!");
                            }
                            else
                                if (!kor.IztriiDB(transB))
                                    throw new PrikliuchvaneException("Грешка при записването на корекциите!");


                        s[2] = "Стари суми";
                        worker.ReportProgress((int)(((float)i + 1) / ((float)kads.Count) * 100), s);
                        // Same saving rule as in MonthComplete: index Month - 1, plus index 12
                        // when December is closed.
                        if (!kads[i].stariSumi[Global.rabMesec.Year][Global.rabMesec.Month - 1].ObnoviDB(transB)
                            || Global.rabMesec.Month == 12 && !kads[i].stariSumi[Global.rabMesec.Year][12].ObnoviDB(transB))
                            throw new PrikliuchvaneException("Грешка при записа на старите суми!");
                    }

                    transB.Commit();
                }
                catch (Exception e2)
                {
                    MessageBox.Show(e2.Message, txt,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        transB.Rollback();
                    }
                    catch (Exception)
                    {
                    }
                    return false;
                }
                connB.Close();
            }
            // Only the working month moves forward; the current month stays where it is.
            Global.rabMesec = Global.rabMesec.AddMonths(1);
            return true;
        }

        /// <summary>
        /// Rebuilds and saves only the old sums of the working month for the kad IDs in
        /// parametri[0]. parametri[1] holds the labels shown as progress, matched by index. Like
        /// PMonthComplete, it needs the working month to be behind the current month, and on
        /// success it moves only Global.rabMesec forward.
        /// </summary>
        public static bool SSMonthComplete(BackgroundWorker worker, DoWorkEventArgs e, params object[] parametri)
        {
            if (Global.tekMesec <= Global.rabMesec)
                return false;
            List<int> sl = (List<int>)parametri[0];
            List<string> sl1 = (List<string>)parametri[1];
            string txt = "Приключване на стар месец " + Global.rabMesec.ToString("MMM, yyyyг.");
            using (SqlConnection connB = new SqlConnection(Global.strPredprConn))
            {
                try
                {
                    connB.Open();
                }
                catch (Exception conne)
                {
                    MessageBox.Show(conne.Message, "MonthComlete(mnth)",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                List<string> s = new List<string>();
                s.Add("Подготовка на данните за приключване");
                s.Add("");
                s.Add("");

                // Must come before the ObnovqvaneSS calls below, as in the other two methods.
                StariSumiRed.InitSumatoriObnovqvane(Global.rabMesec);
                List<KadarCollection> kads = new List<KadarCollection>(sl.Count);
                for (int i = 0; i < sl.Count; i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return false;
                    }
                    s[1] = sl1[i];

                    // kads holds the next-month copy, but the accounting record is taken from the
                    // working-month kad. The old sums are updated on the copy that is saved later.
                    KadarCollection kad = new KadarCollection(sl[i], Global.rabMesec);
                    kads.Add(kad.KopiraiSlMesec());

                    s[2] = "Стари суми";
                    worker.ReportProgress((int)(((float)i + 1) / ((float)sl.Count) * 100), s);
                    Schetovodna schet;
                    if (kad.schet.Count > 1)
                        schet = kad.schet[kad.schet.Count - 1].SazdaiObsta();
                    else
                        schet = kad.schet[0];
                    schet.SmetniSumi();

                    int dni = (int)Math.Ceiling(kads[i].osStajChasPMes / kads[i].palenRabDen);
                    kads[i].stariSumi.ObnovqvaneSS(schet, dni);
                }

                SqlTransaction transB = connB.BeginTransaction("mcmpltTrans");
                try
                {
                    s[0] = "Запис на данните";
 
                    for (int i = 0; i < kads.Count; i++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return false;
                        }
                        s[1] = kads[i][0].slNo + ", " + kads[i][0].ime;

                        s[2] = "Кадрова информация";
                        worker.ReportProgress((int)(((float)i + 1) / ((float)kads.Count) * 100), s);


                        s[2] = "Стари суми";
                        worker.ReportProgress((int)(((float)i + 1) / ((float)kads.Count) * 100), s);
                        // Writes only the old-sums rows, at index Month - 1 and also index 12 in
                        // December. Nothing else is written, so a rollback here undoes only old
                        // sums.
                        if (!kads[i].stariSumi[Global.rabMesec.Year][Global.rabMesec.Month - 1].ObnoviDB(transB)
                            || Global.rabMesec.Month == 12 && !kads[i].stariSumi[Global.rabMesec.Year][12].ObnoviDB(transB))
                            throw new PrikliuchvaneException("Грешка при записа на старите суми!");
                    }

                    transB.Commit();
                }
                catch (Exception e2)
                {
                    MessageBox.Show(e2.Message, txt,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        transB.Rollback();
                    }
                    catch (Exception)
                    {
                    }
                    return false;
                }
                connB.Close();
            }
            Global.rabMesec = Global.rabMesec.AddMonths(1);
            return true;
        }
    }
}
