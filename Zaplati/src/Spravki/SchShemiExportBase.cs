/*
 * Export runs on a BackgroundWorker and walks the employees passed in param[0], loading each one's
 * accounting records for the working month. For every record, each template of every scheme in
 * lstShemi is checked against the employee number, the optional VO code list and the birth-year
 * filter. Each match reports progress and adds its computed sum to a per-call total keyed by
 * template id. At the end those totals are merged into the static dictionary shared by all
 * instances. Subclasses supply Zapis.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using System;
using Zaplati.Spravki;

namespace Zaplati.Spravki
{
    public abstract class SchShemiExportBase : Form
    {
        #region Protected Performances
        #endregion
        #region Protected Properties
        #endregion
        #region Protected Fields

        protected List<SchetovodnaShema> lstShemi;
        /// <summary>
        /// Static, so every instance and every worker running Export shares it; each constructor
        /// replaces it with a new empty dictionary, which discards totals gathered by earlier
        /// instances.
        /// </summary>
        protected static Dictionary<int, decimal> dicShablonSuma;
        protected string sFmtFN;

        #endregion

        #region Public Performances
        #endregion

        #region Public Properties
        #endregion

        #region Protected Methods
        #endregion

        #region Private Fields
        #endregion
        #region ABSTRACT
        protected abstract bool Zapis();
        #endregion

        public SchShemiExportBase(List<SchetovodnaShema> shemi)
        {
            lstShemi = shemi;
            dicShablonSuma = new Dictionary<int, decimal>();
        }
        #region Protected Methods

        [RazdelqneSpravka(paramIx = 0)]
        protected virtual void Export(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // param holds the employee collection, a scheme list and a string used only when
            // loading records outside slujitel mode; templates are taken from lstShemi.
            KadriPoRedCollection kpk = (KadriPoRedCollection)param[0];
            List<SchetovodnaShema> lstSch = (List<SchetovodnaShema>)param[1];
            string sFN = (string)param[2];

            // Sums collect in a local dictionary first, so the shared static one is locked only
            // once per call.
            Dictionary<int, decimal> dicLocalSum = new Dictionary<int, decimal>();
            for (int i = 0; i < kpk.Count; i++)
            {
                SchetovodnaCollection sk;
                // In slujitel mode records are loaded by kadID; otherwise by kadSlNo together with
                // sFN.
                if (Global.usrSettings.rejimSpravki == RejimSpravki.slujitel)
                {
                    sk = new SchetovodnaCollection(kpk[i].kadID, Global.rabMesec, true);
                }
                else
                {
                    sk = new SchetovodnaCollection(kpk[i].kadSlNo, Global.rabMesec, sFN);
                }
                for (int j = 0; j < sk.Count; j++)
                {
                    Schetovodna s = sk[j];
                    s.SmetniSumi();
                    foreach (var shema in lstShemi)
                    {
                        // A new three-slot list per scheme: scheme name, then template and
                        // "number,name", filled in just before progress is reported.
                        List<string> lstResult = new List<string>();
                        lstResult.Add(shema.ime);
                        lstResult.Add("");
                        lstResult.Add("");
                        foreach (var sh in shema.shabloni)
                        {
                            //Check if user canceled the operation.
                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                // Cancelling returns before the merge below, so none of this
                                // call's local sums reach dicShablonSuma.
                                return;
                            }
                            else
                            {
                                //Report progress as a percentage of the total task.
                                if (ZPGlobal.ObstiFunkcii.SravniString(kpk[i].kadSlNo, sh.shablon, '?', sh.shablon.Length))
                                {
                                    if (sh.voKododove != "")
                                    {
                                        // An empty voKododove means no VO filter; otherwise the
                                        // template applies only when the owner's VO id at doData,
                                        // as a string, equals one of the semicolon-separated
                                        // entries.
                                        string[] sPromenlVO = sh.voKododove.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                        bool fl = false;
                                        foreach (var sVO in sPromenlVO)
                                        {
                                            if (sVO == s.ownerKad[s.doData].VO.id.ToString())
                                            {
                                                fl = true;
                                            }
                                        }
                                        if (!fl)
                                        {
                                            continue;
                                        }
                                    }
                                    // predi60 keeps only employees born in 1959 or earlier, sled59
                                    // only those born in 1960 or later; someone born in 1960 is
                                    // skipped by predi60.
                                    if (sh.rodeni == FilterRodeni.predi60)
                                    {
                                        if (kpk[i].dataRajdane.Year > 1959)
                                        {
                                            continue;
                                        }
                                    }
                                    else if (sh.rodeni == FilterRodeni.sled59)
                                    {
                                        if (kpk[i].dataRajdane.Year < 1960)
                                        {
                                            continue;
                                        }
                                    }

                                    lstResult[1] = sh.shablon;
                                    lstResult[2] = kpk[i].kadSlNo + "," + kpk[i].ime;
                                    // The percentage comes from the employee index: with i = 4 of
                                    // 10 employees it is 5 / 10 * 100 = 50. Progress is reported
                                    // for every matching template, even when its sum is later
                                    // dropped.
                                    worker.ReportProgress((int)((float)(i + 1) / (float)kpk.Count * 100), lstResult);
                                    decimal suma = FrmSchetShemi.CalcSumaSlujitel(kpk[i], s, sh);
                                    // Sums under 0.01 in absolute value are not recorded: 0.004 is
                                    // skipped, while -0.02 is added.
                                    if (System.Math.Abs(suma) >= 0.01M)
                                    {
                                        if (dicLocalSum.ContainsKey(sh.shabID))
                                        {
                                            dicLocalSum[sh.shabID] += suma;
                                        }
                                        else
                                        {
                                            dicLocalSum.Add(sh.shabID, suma);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The lock is needed because the static dictionary may be updated by several workers;
            // existing template keys are added to, new ones inserted.
            lock (dicShablonSuma)
            {
                foreach (var item in dicLocalSum)
                {
                    if (dicShablonSuma.ContainsKey(item.Key))
                    {
                        dicShablonSuma[item.Key] += dicLocalSum[item.Key];
                    }
                    else
                    {
                        dicShablonSuma.Add(item.Key, item.Value);
                    }
                }
            }
        }
        #endregion
    }
}
