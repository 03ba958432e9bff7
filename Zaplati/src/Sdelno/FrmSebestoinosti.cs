/*
 * Lets the user pick clients or orders and, on OK, builds a cost report for the working month in
 * Global.rabMesec. The radio buttons choose which kind of item fills the combo box, and each
 * chosen item is added to the list box. bOK_Click copies that list and runs Spravka through
 * FrmInfoEkran. Spravka sums each employee's piecework and brigade earnings for the selected
 * items, computes employee and employer contributions and tax on those sums, and writes a table to
 * the file named in sprFN. bOK_Click then opens that file in an MDI document window, so the report
 * must be written before the window is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;

using Zaplati;
using Zaplati.ZPClasses;
using Zaplati.Pechat;
using Zaplati.ZPGlobal;

namespace Sdelno
{
    public partial class FrmSebestoinosti : Form
    {
        /// <summary>
        /// Relative file name, so it is written and read in the current working directory; Spravka
        /// writes it and bOK_Click opens it, both with code page 1251.
        /// </summary>
        string sprFN = "sebestoinost.ref";

        public FrmSebestoinosti()
        {
            InitializeComponent();
        }

        private void FrmSebestoinosti_Load(object sender, EventArgs e)
        {
            // The designer leaves both radio buttons unchecked, so setting this raises
            // CheckedChanged and fills the combo box with clients on first show.
            rbKlienti.Checked = true;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so returning here still lets the dialog close with
            // OK.
            if (lbZa.Items.Count == 0)
                return;
            // Spravka gets this separate copy of the items through param instead of reading the
            // list box.
            List<object> list = new List<object>();
            foreach (object o in lbZa.Items)
                list.Add(o);
            string nameOper = this.Text;
            SpravkaMetod spravkaMetod = new SpravkaMetod(Spravka);
            object[] param = { list };
            // Captions for the progress dialog; Spravka reports a list whose first element names
            // the phase and whose second is the current employee's name.
            string[] labels = { "Обработват се:", "Служител:" };
            FrmInfoEkran frmInfoEkran = new FrmInfoEkran(nameOper, spravkaMetod, param, labels);
            // Hidden because Spravka's percentage values carry no useful progress; only the text
            // labels matter.
            frmInfoEkran.progressBar.Visible = false;
            frmInfoEkran.ShowDialog(this);
            // On interruption, setting None cancels the close that the OK DialogResult would
            // cause, so the user stays in the form with the selection intact.
            if (frmInfoEkran.prekasvane == true)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            // Печат на справката
            FrmDocument frm = new FrmDocument(sprFN, System.Text.Encoding.GetEncoding(1251));
            frm.MdiParent = this.Owner;
            frm.Text = sprFN;
            frm.Show();
        }

        /// <summary>
        /// rbPorachki has no handler of its own: checking it unchecks rbKlienti in the same
        /// container, which raises this event, so one handler serves both buttons.
        /// </summary>
        private void rbKlienti_CheckedChanged(object sender, EventArgs e)
        {
            cbDanni.Items.Clear();
            // Both lists are cleared so the list box never mixes clients and orders; Spravka
            // decides its mode from the first item's type and casts every item to that type.
            lbZa.Items.Clear();
            if (rbKlienti.Checked)
                Klient.PopalniSpisak(cbDanni.Items);
            else
                Porachka.PopalniSpisak(cbDanni.Items, true);
        }

        private void lbZa_DoubleClick(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so a double-click on empty space
            // removes nothing.
            if (lbZa.SelectedIndex != -1)
                lbZa.Items.RemoveAt(lbZa.SelectedIndex);
        }

        private void cbDanni_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Contains compares with Equals, so an item already listed isn't added twice.
            // Selecting the same combo entry again raises no event, so to re-add a removed item
            // the user must first pick a different one.
            if (cbDanni.SelectedItem != null && !lbZa.Items.Contains(cbDanni.SelectedItem))
                lbZa.Items.Add(cbDanni.SelectedItem);
        }

        /// <summary>
        /// Runs in four phases: sums piecework earnings per employee and date, adds each employee's
        /// brigade shares for the chosen orders, computes contributions and tax per employee, and
        /// writes the report file. Cancellation is checked per database row and per brigade
        /// employee; when set, it marks e.Cancel and returns without writing the file.
        /// </summary>
        private void Spravka(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // bOK_Click only calls this with a non-empty list, and rbKlienti_CheckedChanged keeps
            // all items of one type, so klPor[0] decides the mode for the whole list.
            List<object> klPor = (List<object>)param[0];
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // Взимане на заработките за посочените клиенти или поръчки за посочения период
            if (klPor[0] is Klient)
            {
                // Builds a comma list for the SQL IN clause: IDs 4 and 9 give "4,9," and the
                // trailing comma is then removed, giving "4,9".
                string ids = "";
                foreach (Klient kl in klPor)
                    ids += kl.ID + ",";
                ids = ids.Remove(ids.Length - 1);
                // Columns are read by position below: 0 employee ID, 1 start date, 2 quantity, 3
                // stored sum, 4 flags, 5 operation rate. Client mode reaches the earnings through
                // the orders that belong to the chosen clients.
                cmd.CommandText =
                    "select kad_id, zar_data_ot, zar_broi, zar_suma, zar_flagove, op_razcenka from sdelno_zarabotki sz" +
                    " inner join sdelno_operacii so on sz.op_id = so.op_id where zar_rab_mesec = '" +
                    Global.rabMesec.ToString("MM-dd-yyyy") + "' and porachka_id in ( select porachka_id from" +
                    " sdelno_porachki where kl_id in (" + ids + "))";
            }
            else
            {
                string ids = "";
                foreach (Porachka pr in klPor)
                    ids += pr.ID + ",";
                ids = ids.Remove(ids.Length - 1);
                // Order mode filters the earnings directly by the chosen order IDs, for the same
                // working month.
                cmd.CommandText = "select kad_id, zar_data_ot, zar_broi, zar_suma, zar_flagove, op_razcenka" +
                    " from sdelno_zarabotki sz inner join sdelno_operacii so on sz.op_id = so.op_id where" +
                    " zar_rab_mesec = '" + Global.rabMesec.ToString("MM-dd-yyyy") + "' and" +
                    " porachka_id in (" + ids + ")";
            }
            try
            {
                // If the connection can't be opened, the error is shown and the method returns
                // before any report file is written.
                conn.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FrmSebestoinosti::Spravka", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Employee ID → start date → summed earnings; the date key later picks the accounting
            // record that covers each amount.
            Dictionary<int, Dictionary<DateTime, decimal>> kadr_zarabotki = new Dictionary<int,Dictionary<DateTime,decimal>>();
            SqlDataReader rdr = cmd.ExecuteReader();
            List<string> labels = new List<string>();
            labels.Add("Заработки");
            labels.Add("");
            labels.Add("");
            while (rdr.Read())
            {
                int kadID = (int)rdr[0];
                // The employee entry is looked up by ID only for the name shown in the progress
                // text.
                KadarPoRed kadr = Global.kadList[Global.kadList.IndexOf(kadID)];
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                labels[1] = kadr.ime;
                // The same labels list is reported each time with changed contents, and the
                // percentage is always 0 in this phase.
                worker.ReportProgress(0, labels);
                Application.DoEvents();
                decimal zarabotka = 0;
                // Bit 1 of the flags means the stored sum is used as is; otherwise quantity times
                // rate is used. Example: 3 × 0.125 = 0.375, rounded away from zero to 0.38.
                if ((((short)rdr[4]) & 1) > 0)
                    zarabotka = Math.Round((decimal)rdr[3], 2, MidpointRounding.AwayFromZero);
                else
                    zarabotka = Math.Round((decimal)rdr[2] * (decimal)rdr[5], 2, MidpointRounding.AwayFromZero);
                DateTime data = (DateTime)rdr[1];
                // Rows for the same employee and start date are added together, so each date holds
                // one total.
                if (!kadr_zarabotki.ContainsKey(kadID))
                {
                    kadr_zarabotki.Add(kadID, new Dictionary<DateTime, decimal>());
                    kadr_zarabotki[kadID].Add(data, zarabotka);
                }
                else if (!kadr_zarabotki[kadID].ContainsKey(data))
                    kadr_zarabotki[kadID].Add(data, zarabotka);
                else
                    kadr_zarabotki[kadID][data] += zarabotka;
            }
            // The reader must be closed before cmd is executed again on the same connection, which
            // allows only one open reader by default.
            rdr.Close();
            // Взимане на бригадните заработки
            List<Brigada> brigList = new List<Brigada>();
            // Loads the brigades of the working month and their coefficients; RazpredeliSumi later
            // splits each brigade's sums among its members.
            Brigada.PopalniSpisak(brigList, Global.rabMesec);
            List<BrigadaKoef> brigKoefs = BrigadaKoef.KoeficientiBrigadi(brigList);
            // Order IDs whose brigade shares count: in client mode the distinct orders of the
            // chosen clients that have brigade coefficients this month, in order mode the chosen
            // orders themselves.
            List<int> porIds = new List<int>();
            if (klPor[0] is Klient)
            {
                string ids = "";
                foreach (Klient kl in klPor)
                    ids += kl.ID + ",";
                ids = ids.Remove(ids.Length - 1);
                cmd.CommandText = "select distinct sbp.porachka_id from sdelno_brigada_koef sbk" +
                    " inner join sdelno_brigadi_porachki sbp on sbk.brp_id = sbp.brp_id inner join sdelno_brigadi" +
                    " sb on sb.brig_id = sbp.brig_id where sb.brig_rab_mesec = " +
                    "'" + Global.rabMesec.ToString("MM-dd-yyyy") + "' and sbp.porachka_id" +
                    " in (select porachka_id from sdelno_porachki where kl_id in (" + ids + "))";
                rdr = cmd.ExecuteReader();
                while (rdr.Read())
                    porIds.Add((int)rdr[0]);
                rdr.Close();
            }
            else
            {
                foreach (Porachka pr in klPor)
                    porIds.Add(pr.ID);
            }
            // Employee ID → total brigade share across all chosen orders and all brigades.
            Dictionary<int, decimal> brigKadr = new Dictionary<int, decimal>();
            labels[0] = "Бригади";
            for (int i = 0; i < brigKoefs.Count; i++)
            {
                // Fills sumiKadri, keyed by employee ID and then by order ID, with each member's
                // share.
                brigKoefs[i].RazpredeliSumi();
                foreach (KeyValuePair<int, Dictionary<int, BrigSumaDanni>> kvp in brigKoefs[i].sumiKadri)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    KadarPoRed kadr = Global.kadList[Global.kadList.IndexOf(kvp.Key)];
                    labels[1] = kadr.ime;
                    worker.ReportProgress((int)((float)(i + 1) / (float)brigKoefs.Count), labels);
                    Application.DoEvents();
                    // Only the shares of the chosen orders are added; an employee in several
                    // brigades collects shares from each.
                    for (int j = 0; j < porIds.Count; j++)
                    {
                        if (kvp.Value.ContainsKey(porIds[j]))
                        {
                            if (brigKadr.ContainsKey(kvp.Key))
                                brigKadr[kvp.Key] += kvp.Value[porIds[j]].suma;
                            else
                                brigKadr.Add(kvp.Key, kvp.Value[porIds[j]].suma);
                        }
                    }
                }
            }
            // Изчисляване на осигуровките и данъка
            TablicaDodCollection tablDod = new TablicaDodCollection(Global.rabMesec);
            // Each Sumator's pera give the item codes checked for one total: -103 DOO, -106 DZPO,
            // -500 PB, -512 TPB, -504 PFSO, -503 PFDO, OsZOSumator UD, -513 GVRS.
            Dictionary<int, Sumator> sumList = new Dictionary<int, Sumator>();
            sumList.Add(-103, new Sumator(-103, true, Global.rabMesec));
            sumList.Add(-106, new Sumator(-106, true, Global.rabMesec));
            sumList.Add(-500, new Sumator(-500, true, Global.rabMesec));
            sumList.Add(-504, new Sumator(-504, true, Global.rabMesec));
            sumList.Add(-513, new Sumator(-513, true, Global.rabMesec));
            sumList.Add(-512, new Sumator(-512, true, Global.rabMesec));
            sumList.Add(Konstanti.OsZOSumator, new Sumator(Konstanti.OsZOSumator, true, Global.rabMesec));
            sumList.Add(-503, new Sumator(-503, true, Global.rabMesec));
            // DOO, DZPO, ZO and sumDOD form the employee column of the report; PB, PFSO, UD, TPB,
            // PFDO and GVRS form the employer column.
            decimal DOO = 0, DZPO = 0, ZO = 0, PB = 0, TPB = 0, PFSO = 0, UD = 0, PFDO = 0, GVRS = 0, sumDOD = 0;
            // sumQ sums the capped contribution bases; sumBaza sums the uncapped earnings.
            decimal sumQ = 0, sumBaza = 0;
            foreach (KeyValuePair<int, Dictionary<DateTime, decimal>> kvpKadri in kadr_zarabotki)
            {
                // One accounting record means the employee had a single period in the month;
                // otherwise each earnings date is matched to its own record.
                SchetovodnaCollection schCol = new SchetovodnaCollection(kvpKadri.Key, Global.rabMesec, false);
                if (schCol.Count == 1)
                {
                    decimal vhOsnovni = 0, vhObshto = 0, vhOsnDob = 0;
                    Schetovodna shet = schCol[0];
                    foreach (KeyValuePair<DateTime, decimal> vhKvp in kvpKadri.Value)
                        vhOsnovni += vhKvp.Value;
                    // The brigade share is merged here and removed, so the later loop over
                    // brigKadr sees only employees without piecework earnings in the selection.
                    if (brigKadr.ContainsKey(kvpKadri.Key))
                    {
                        vhOsnovni += brigKadr[kvpKadri.Key];
                        brigKadr.Remove(kvpKadri.Key);
                    }
                    vhObshto = vhOsnovni;
                    // Contributions use the capped base while vhObshto keeps the full sum for tax:
                    // earnings of 2,500 with a cap of 2,000 give contributions on 2,000 and a tax
                    // base built from 2,500.
                    vhOsnovni = Math.Min(vhOsnovni, schCol[0].schetovodni.promBazi.maxOsd);
                    // Each code that resolves to a Tip64 item of variant FRZ adds its percentage
                    // share: 1,234.56 × 10 / 100 = 123.456, rounded to 123.46.
                    foreach (Pero p in sumList[-103].pera)
                    {
                        Tip64 dooPero = shet.pera[p.kodPero, false] as Tip64;
                        if (dooPero != null && dooPero.variant == VidOsD.FRZ)
                        {
                            decimal suma = Math.Round(vhOsnovni * dooPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                            DOO += suma;
                            // vhOsnDob collects only the DOO, DZPO and ZO amounts; they are
                            // subtracted from the earnings before tax is computed.
                            vhOsnDob += suma;
                        }
                    }
                    foreach (Pero p in sumList[-106].pera)
                    {
                        Tip64 dzpoPero = shet.pera[p.kodPero, false] as Tip64;
                        if (dzpoPero != null && dzpoPero.variant == VidOsD.FRZ)
                        {
                            decimal suma = Math.Round(vhOsnovni * dzpoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                            DZPO += suma;
                            vhOsnDob += suma;
                        }
                    }
                    // ZO is found by item type rather than through a Sumator list, and no variant
                    // is checked.
                    Tip47 zoPero = shet.pera[TIP_PERO.t47_ZO_TYPE] as Tip47;
                    if (zoPero != null)
                    {
                        decimal suma = Math.Round(vhOsnovni * zoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                        ZO += suma;
                        vhOsnDob += suma;
                    }
                    // Employer amounts from here on add to their totals but not to vhOsnDob, so
                    // they don't lower the tax base.
                    foreach (Pero p in sumList[-500].pera)
                    {
                        Tip97 pbPero = shet.pera[p.kodPero, false] as Tip97;
                        if (pbPero != null && pbPero.variant == VidOsD.FRZ)
                            PB += Math.Round(vhOsnovni * pbPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                    }
                    foreach (Pero p in sumList[-512].pera)
                    {
                        Tip97 tpbPero = shet.pera[p.kodPero, false] as Tip97;
                        if (tpbPero != null && tpbPero.variant == VidOsD.FRZ)
                            TPB += Math.Round(vhOsnovni * tpbPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                    }
                    foreach (Pero p in sumList[-504].pera)
                    {
                        Tip97 pfsoPero = shet.pera[p.kodPero, false] as Tip97;
                        if (pfsoPero != null && pfsoPero.variant == VidOsD.FRZ)
                            PFSO += Math.Round(vhOsnovni * pfsoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                    }
                    foreach (Pero p in sumList[-503].pera)
                    {
                        Tip97 pfdoPero = shet.pera[p.kodPero, false] as Tip97;
                        if (pfdoPero != null && pfdoPero.variant == VidOsD.FRZ)
                            PFDO += Math.Round(vhOsnovni * pfdoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                    }
                    foreach (Pero p in sumList[Konstanti.OsZOSumator].pera)
                    {
                        Tip97 udPero = shet.pera[p.kodPero, false] as Tip97;
                        // UD entries are matched on VidOsD.OblagS, not on VidOsD.FRZ like the
                        // others.
                        if (udPero != null && udPero.variant == VidOsD.OblagS)
                            UD += Math.Round(vhOsnovni * udPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                    }
                    foreach (Pero p in sumList[-513].pera)
                    {
                        Tip97 gvrsPero = shet.pera[p.kodPero, false] as Tip97;
                        if (gvrsPero != null && gvrsPero.variant == VidOsD.FRZ)
                            GVRS += Math.Round(vhOsnovni * gvrsPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                    }
                    // Изчисляване на отчислените от ДОД суми
                    Tip40 t40 = shet.pera[TIP_PERO.t40_DOD_TYPE] as Tip40;
                    // With a Tip40 item, tax is computed on total earnings minus the deductions
                    // collected above.
                    if (t40 != null)
                        sumDOD += Schetovodna.SmetniDOD(vhObshto - vhOsnDob, tablDod);
                    Tip41 t41 = shet.pera[TIP_PERO.t41_DODI_TYPE] as Tip41;
                    // With a Tip41 item, 660 is subtracted as well and a negative result counts as
                    // 0; if both items exist, both amounts are added.
                    if (t41 != null)
                    {
                        decimal DOD = Schetovodna.SmetniDOD(vhObshto - vhOsnDob - 660, tablDod);
                        if (DOD < 0) DOD = 0;
                        sumDOD += DOD;
                    }
                    // The employee's totals are added only after all items are processed.
                    sumQ += vhOsnovni;
                    sumBaza += vhObshto;
                }
                else
                {
                    // t40 and t41 are overwritten for each date, so only the record of the last
                    // date enumerated decides which tax rules apply.
                    Tip40 t40 = null;
                    Tip41 t41 = null;
                    decimal osn = 0, tSumBaza = 0, hOsnDob = 0;
                    foreach (KeyValuePair<DateTime, decimal> hzKvp in kvpKadri.Value)
                    {
                        // The collection is indexed by date here to find the record covering that
                        // start date.
                        Schetovodna shet = schCol[hzKvp.Key];
                        t40 = shet.pera[TIP_PERO.t40_DOD_TYPE] as Tip40;
                        t41 = shet.pera[TIP_PERO.t41_DODI_TYPE] as Tip41;
                        decimal hOsn = hzKvp.Value;
                        // The brigade share is added to the first date entry enumerated and then
                        // removed, so it is counted only once.
                        if (brigKadr.ContainsKey(kvpKadri.Key))
                        {
                            hOsn += brigKadr[kvpKadri.Key];
                            brigKadr.Remove(kvpKadri.Key);
                        }
                        tSumBaza += hOsn;
                        // The cap applies to the whole month: with a cap of 3,000 and a first
                        // period of 2,000, osn becomes 2,000 and a second period of 1,500 is
                        // capped to 1,000.
                        hOsn = Math.Min(hOsn, shet.schetovodni.promBazi.maxOsd - osn);
                        foreach (Pero p in sumList[-103].pera)
                        {
                            Tip64 dooPero = shet.pera[p.kodPero, false] as Tip64;
                            if (dooPero != null && dooPero.variant == VidOsD.FRZ)
                            {
                                decimal suma = Math.Round(hOsn * dooPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                                DOO += suma;
                                hOsnDob += suma;
                            }
                        }
                        foreach (Pero p in sumList[-106].pera)
                        {
                            Tip64 dzpoPero = shet.pera[p.kodPero, false] as Tip64;
                            if (dzpoPero != null && dzpoPero.variant == VidOsD.FRZ)
                            {
                                decimal suma = Math.Round(hOsn * dzpoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                                DZPO += suma;
                                hOsnDob += suma;
                            }
                        }
                        Tip47 zoPero = shet.pera[TIP_PERO.t47_ZO_TYPE] as Tip47;
                        if (zoPero != null)
                        {
                            decimal suma = Math.Round(hOsn * zoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                            ZO += suma;
                            hOsnDob += suma;
                        }
                        foreach (Pero p in sumList[-500].pera)
                        {
                            Tip97 pbPero = shet.pera[p.kodPero, false] as Tip97;
                            if (pbPero != null && pbPero.variant == VidOsD.FRZ)
                                PB += Math.Round(hOsn * pbPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        foreach (Pero p in sumList[-512].pera)
                        {
                            Tip97 tpbPero = shet.pera[p.kodPero, false] as Tip97;
                            if (tpbPero != null && tpbPero.variant == VidOsD.FRZ)
                                TPB += Math.Round(hOsn * tpbPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        foreach (Pero p in sumList[-504].pera)
                        {
                            Tip97 pfsoPero = shet.pera[p.kodPero, false] as Tip97;
                            if (pfsoPero != null && pfsoPero.variant == VidOsD.FRZ)
                                PFSO += Math.Round(hOsn * pfsoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        foreach (Pero p in sumList[-503].pera)
                        {
                            Tip97 pfdoPero = shet.pera[p.kodPero, false] as Tip97;
                            if (pfdoPero != null && pfdoPero.variant == VidOsD.FRZ)
                                PFDO += Math.Round(hOsn * pfdoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        foreach (Pero p in sumList[Konstanti.OsZOSumator].pera)
                        {
                            Tip97 udPero = shet.pera[p.kodPero, false] as Tip97;
                            if (udPero != null && udPero.variant == VidOsD.OblagS)
                                UD += Math.Round(hOsn * udPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        foreach (Pero p in sumList[-513].pera)
                        {
                            Tip97 gvrsPero = shet.pera[p.kodPero, false] as Tip97;
                            if (gvrsPero != null && gvrsPero.variant == VidOsD.FRZ)
                                GVRS += Math.Round(hOsn * gvrsPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        // osn tracks the capped base used so far, which lowers the cap left for
                        // later periods.
                        osn += hOsn;
                    }
                    // Tax is computed once per employee, on the uncapped total of all periods
                    // minus all deductions.
                    if (t40 != null)
                        sumDOD += Schetovodna.SmetniDOD(tSumBaza - hOsnDob, tablDod);
                    if (t41 != null)
                    {
                        decimal DOD = Schetovodna.SmetniDOD(tSumBaza - hOsnDob - 660, tablDod);
                        if (DOD < 0) DOD = 0;
                        sumDOD += DOD;
                    }
                    sumQ += osn;
                    sumBaza += tSumBaza;
                }
            }
            // Осигуровки на служителите само с бригадни заработки
            foreach (KeyValuePair<int, decimal> bKvp in brigKadr)
            {
                decimal vhOsnovni = 0, vhOsnDob = 0, cBaza = 0;
                SchetovodnaCollection schCol = new SchetovodnaCollection(bKvp.Key, Global.rabMesec, false);
                Schetovodna shet = null;
                if (schCol.Count == 1)
                    shet = schCol[0];
                else
                {
                    // With several records, or none, the first record whose otData IsUvo rejects
                    // is used; with no records, shet stays null.
                    NazUvoPeriodCollection nupCol = new NazUvoPeriodCollection(bKvp.Key);
                    for (int i = 0; i < schCol.Count; i++)
                        if (!nupCol.IsUvo(schCol[i].otData))
                        {
                            shet = schCol[i];
                            break;
                        }
                }
                // An employee without a usable accounting record is skipped.
                if (shet == null)
                    continue;
                vhOsnovni += bKvp.Value;
                // cBaza keeps the uncapped share for the tax base and sumBaza.
                cBaza = vhOsnovni;
                // Capped as for single-record employees.
                vhOsnovni = Math.Min(vhOsnovni, schCol[0].schetovodni.promBazi.maxOsd);
                foreach (Pero p in sumList[-103].pera)
                {
                    Tip64 dooPero = shet.pera[p.kodPero, false] as Tip64;
                    if (dooPero != null && dooPero.variant == VidOsD.FRZ)
                    {
                        decimal suma = Math.Round(vhOsnovni * dooPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                        DOO += suma;
                        vhOsnDob += suma;
                    }
                }
                foreach (Pero p in sumList[-106].pera)
                {
                    Tip64 dzpoPero = shet.pera[p.kodPero, false] as Tip64;
                    if (dzpoPero != null && dzpoPero.variant == VidOsD.FRZ)
                    {
                        decimal suma = Math.Round(vhOsnovni * dzpoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                        DZPO += suma;
                        vhOsnDob += suma;
                    }
                }
                Tip47 zoPero = shet.pera[TIP_PERO.t47_ZO_TYPE] as Tip47;
                if (zoPero != null)
                {
                    decimal suma = Math.Round(vhOsnovni * zoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                    ZO += suma;
                    vhOsnDob += suma;
                }
                foreach (Pero p in sumList[-500].pera)
                {
                    Tip97 pbPero = shet.pera[p.kodPero, false] as Tip97;
                    if (pbPero != null && pbPero.variant == VidOsD.FRZ)
                        PB += Math.Round(vhOsnovni * pbPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                }
                foreach (Pero p in sumList[-512].pera)
                {
                    Tip97 tpbPero = shet.pera[p.kodPero, false] as Tip97;
                    if (tpbPero != null && tpbPero.variant == VidOsD.FRZ)
                        TPB += Math.Round(vhOsnovni * tpbPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                }
                foreach (Pero p in sumList[-504].pera)
                {
                    Tip97 pfsoPero = shet.pera[p.kodPero, false] as Tip97;
                    if (pfsoPero != null && pfsoPero.variant == VidOsD.FRZ)
                        PFSO += Math.Round(vhOsnovni * pfsoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                }
                foreach (Pero p in sumList[-503].pera)
                {
                    Tip97 pfdoPero = shet.pera[p.kodPero, false] as Tip97;
                    if (pfdoPero != null && pfdoPero.variant == VidOsD.FRZ)
                        PFDO += Math.Round(vhOsnovni * pfdoPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                }
                foreach (Pero p in sumList[Konstanti.OsZOSumator].pera)
                {
                    Tip97 udPero = shet.pera[p.kodPero, false] as Tip97;
                    if (udPero != null && udPero.variant == VidOsD.OblagS)
                        UD += Math.Round(vhOsnovni * udPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                }
                foreach (Pero p in sumList[-513].pera)
                {
                    Tip97 gvrsPero = shet.pera[p.kodPero, false] as Tip97;
                    if (gvrsPero != null && gvrsPero.variant == VidOsD.FRZ)
                        GVRS += Math.Round(vhOsnovni * gvrsPero.procent / 100, 2, MidpointRounding.AwayFromZero);
                }
                // Изчисляване на отчислените от ДОД суми
                Tip40 t40 = shet.pera[TIP_PERO.t40_DOD_TYPE] as Tip40;
                if (t40 != null)
                    sumDOD += Schetovodna.SmetniDOD(cBaza - vhOsnDob, tablDod);
                Tip41 t41 = shet.pera[TIP_PERO.t41_DODI_TYPE] as Tip41;
                if (t41 != null)
                {
                    decimal DOD = Schetovodna.SmetniDOD(cBaza - vhOsnDob - 660, tablDod);
                    if (DOD < 0) DOD = 0;
                    sumDOD += DOD;
                }
                sumBaza += cBaza;
                sumQ += vhOsnovni;
            }
            // Запис на справките
            StreamWriter sw = new StreamWriter(sprFN, false, System.Text.Encoding.GetEncoding(1251));
            try
            {
                sw.Write("Справка за себестойност за м. {0}", Global.rabMesec.ToString("MM.yyyy г."));
                if (klPor[0] is Klient)
                    sw.WriteLine(" за клиенти:");
                else
                    sw.WriteLine(" за поръчки:");
                // Each chosen client or order is listed through its ToString.
                for (int i = 0; i < klPor.Count; i++)
                    sw.WriteLine(klPor[i].ToString());
                // Amounts are right-aligned in 20 characters with two decimals.
                sw.WriteLine("\r\nОсигурителен доход - {0, 20:F2};", sumQ);
                sw.WriteLine("Облагаема сума     - {0, 20:F2}.", sumBaza);
                sw.WriteLine("-----------------------------------------------------");
                // Each row is 1 + 25 + 1 + 25 + 1 = 53 characters: employee amounts on the left,
                // employer amounts on the right.
                sw.WriteLine("|{0}|{1}|", ObstiFunkcii.CenterText("Работник", 25),
                    ObstiFunkcii.CenterText("Работодател", 25));
                sw.WriteLine("-----------------------------------------------------");
                // Right-hand labels match the employer totals: ДОО shows PB, ДЗПО shows PFSO, ЗО
                // shows UD.
                sw.WriteLine("|{0, -10}{1, 15:F2}|{2, -10}{3, 15:F2}|", "ДОО", DOO, "ДОО", PB);
                sw.WriteLine("|{0, -10}{1, 15:F2}|{2, -10}{3, 15:F2}|", "ДЗПО", DZPO, "ДЗПО", PFSO);
                sw.WriteLine("|{0, -10}{1, 15:F2}|{2, -10}{3, 15:F2}|", "ЗО", ZO, "ЗО", UD);
                sw.WriteLine("|{0, -10}{1, 15:F2}|{2, -10}{3, 15:F2}|", "ДОД", sumDOD, "ТЗПБ", TPB);
                // Empty strings pad the employee column where it has no figure, so the right
                // column stays aligned.
                sw.WriteLine("|{0, -10}{1, 15}|{2, -10}{3, 15:F2}|", "", "", "ППФ", PFDO);
                sw.WriteLine("|{0, -10}{1, 15}|{2, -10}{3, 15:F2}|", "", "", "ГВРС", GVRS);
                sw.WriteLine("-----------------------------------------------------");
            }
            finally
            {
                // Disposing in finally closes the file even if writing throws, so it isn't left
                // open when FrmDocument reads it.
                sw.Dispose();
            }
        }
    }
}
