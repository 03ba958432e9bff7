/*
 * Builds a staff and pay statistics report for the unit typed in eZveno and a chosen year, either
 * for one quarter or for the whole year. It writes the report through a text template to stat.ref
 * and then opens that file in a document window. bOK_Click checks the inputs and saves the six
 * chosen summators through NastroikiStatistika. It then runs SpravkaTrimesechie or SpravkaGodishna
 * inside an FrmInfoEkran dialog for each month of the period that has rows. Each run adds its
 * month into the shared danniTrim or danniGod accumulator with the + operator, and only after the
 * last month does ZapisTrimesechie or ZapisGodishna fill the template, so Reset must come before
 * the month loop and the write after it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using System.IO;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;
using System.Text;
using System.ComponentModel;

namespace Zaplati.Spravki
{
    public partial class FrmStatistika : Form
    {
        #region Nastroiki

        /// <summary>
        /// Holds the display texts of the six summators picked in the dialog; Load matches these
        /// strings back against the combo box items and bOK_Click overwrites and saves them.
        /// </summary>
        private class NastroikiStatistika : Zaplati.ZPGlobal.Nastroiki
        {
            /// <summary>
            /// Saved text of the cbSumDop choice; each of the next five fields pairs the same way
            /// with the combo box whose name ends the same.
            /// </summary>
            public string sSumDop;
            public string sSumPremii;
            public string sSumObezst;
            public string sSumOsig;
            public string sSumSoc;
            public string sSumObezstGod;

            internal NastroikiStatistika()
            {
            }

            /// <summary>
            /// Gives each of the six fields a value: the stored value for a key the file has,
            /// otherwise an empty string, so no field is left unassigned when Load reads it.
            /// </summary>
            protected override void ZarediNastroiki()
            {
                // ако няма файл с настройки
                if (config == null)
                {
                    sSumDop = "";
                    sSumObezst = "";
                    sSumObezstGod = "";
                    sSumOsig = "";
                    sSumPremii = "";
                    sSumSoc = "";

                    // The early return is needed because every lookup below goes through config.
                    return;
                }

                // Настройки за файла
                if (config.Stoinosti["sSumDop"] != null)
                {
                    // Each of the six keys follows the same pattern: a key present in the file
                    // replaces the default.
                    this.sSumDop = config.Stoinosti["sSumDop"].Value;
                }
                else
                {
                    this.sSumDop = "";
                }
                if (config.Stoinosti["sSumPremii"] != null)
                {
                    this.sSumPremii = config.Stoinosti["sSumPremii"].Value;
                }
                else
                {
                    this.sSumPremii = "";
                }
                if (config.Stoinosti["sSumObezst"] != null)
                {
                    this.sSumObezst = config.Stoinosti["sSumObezst"].Value;
                }
                else
                {
                    this.sSumObezst = "";
                }
                if (config.Stoinosti["sSumOsig"] != null)
                {
                    this.sSumOsig = config.Stoinosti["sSumOsig"].Value;
                }
                else
                {
                    this.sSumOsig = "";
                }
                if (config.Stoinosti["sSumSoc"] != null)
                {
                    this.sSumSoc = config.Stoinosti["sSumSoc"].Value;
                }
                else
                {
                    this.sSumSoc = "";
                }
                if (config.Stoinosti["sSumObezstGod"] != null)
                {
                    this.sSumObezstGod = config.Stoinosti["sSumObezstGod"].Value;
                }
                else
                {
                    this.sSumObezstGod = "";
                }


            }

            /// <summary>
            /// Writes the six fields back into config; a key that is absent is added, and one that
            /// exists has its value overwritten, so an existing key is not added a second time.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                if (config.Stoinosti["sSumDop"] == null)
                {
                    config.Stoinosti.Add("sSumDop", this.sSumDop);
                }
                else
                {
                    config.Stoinosti["sSumDop"].Value = this.sSumDop;
                }
                if (config.Stoinosti["sSumPremii"] == null)
                {
                    config.Stoinosti.Add("sSumPremii", this.sSumPremii);
                }
                else
                {
                    config.Stoinosti["sSumPremii"].Value = this.sSumPremii;
                }
                if (config.Stoinosti["sSumObezst"] == null)
                {
                    config.Stoinosti.Add("sSumObezst", this.sSumObezst);
                }
                else
                {
                    config.Stoinosti["sSumObezst"].Value = this.sSumObezst;
                }
                if (config.Stoinosti["sSumOsig"] == null)
                {
                    config.Stoinosti.Add("sSumOsig", this.sSumOsig);
                }
                else
                {
                    config.Stoinosti["sSumOsig"].Value = this.sSumOsig;
                }
                if (config.Stoinosti["sSumSoc"] == null)
                {
                    config.Stoinosti.Add("sSumSoc", this.sSumSoc);
                }
                else
                {
                    config.Stoinosti["sSumSoc"].Value = this.sSumSoc;
                }
                if (config.Stoinosti["sSumObezstGod"] == null)
                {
                    config.Stoinosti.Add("sSumObezstGod", this.sSumObezstGod);
                }
                else
                {
                    config.Stoinosti["sSumObezstGod"].Value = this.sSumObezstGod;
                }
            }

            /// <summary>
            /// Names the settings section, SprStatistika, under which the six keys are kept.
            /// </summary>
            protected override void SetSectionName()
            {
                sectionName = "SprStatistika";
            }
        }

        #endregion



        /// <summary>
        /// Created in the constructor; Load reads its fields, and bOK_Click fills and saves them
        /// before any month is processed.
        /// </summary>
        private NastroikiStatistika nastr; // настройки

        /// <summary>
        /// One quarter's figures. In every length-3 array and in the last index of every 2D array,
        /// the position is the month's place in the quarter (0 to 2), as passed to the worker in
        /// voTable; zaetiLica is indexed differently.
        /// </summary>
        private class DanniTrimesechie
        {
            /// <summary>
            /// Minimum wage read from the accounting base of each regular person; the + operator
            /// keeps the first non-zero value it meets.
            /// </summary>
            public decimal min_zap;
            /// <summary>
            /// People on staff at the start of each month, as counted in SpravkaTrimesechie: hired
            /// before the first day and not dismissed before it.
            /// </summary>
            public int[] nachaloMesec;
            public int[] prieti;              // prieti
            public int[] napusnali;           // uvoleneni
            /// <summary>
            /// Four rows of month-end counts, filled in SpravkaTrimesechie: row 0 everyone, with
            /// the other three rows as described at the point where they are counted.
            /// </summary>
            public int[,] kraiMesec;
            /// <summary>
            /// Average staff as fractional person-equivalents: row 0 everyone, row 1 leaving out
            /// pol 2 people with absence days, row 2 the pol 2 people who are in row 1.
            /// </summary>
            public decimal[,] sredenSpisachen;
            /// <summary>
            /// Row 0 holds all fully worked days; row 1 holds those of records whose prodRabDen is
            /// below palenRabDen. otraboteniChasove holds the same days multiplied by prodRabDen.
            /// </summary>
            public decimal[,] otraboteniDni;
            public decimal[,] otraboteniChasove;
            /// <summary>
            /// Row 0 counts days from the day codes; row 1 counts t11 absence days.
            /// </summary>
            public decimal[,] neotraboteniDni;
            public decimal[] osn_zap;         // osnovnoto vuzn.
            public decimal[] premii;          // premii
            public decimal[] premii_mes;      // premii za mes.
            public decimal[] platen_otp;      // platen otpusk
            public decimal[] dop_vazn;        // drugi vuzn.
            public decimal[] izv_trud;        // izvunr. sumi
            public decimal[] zap_jeni;        // zaplata jeni
            public decimal[] obezst;          // obezshtenia
            public decimal[] osig;            // osig vnosi
            public decimal[] soc;             // socialni rasxodi
            public decimal[] soc_dod;         // drugi socialni rasxodi
            /// <summary>
            /// Index 0 is a total and indexes 1 to 9 are kvGrupa.nom values; both are filled only
            /// from the third month of the quarter.
            /// </summary>
            public int[] zaetiLica;           // rabotiesht spored kategoriite
            public int[] honorari;
            public decimal[] honorarSumi;
            public int[] upraviteli;          // upravitteli
            public decimal[] upraviteliSumi;
            public int[] dopTrDog;          // dop. tr. dog.
            public decimal[] dopTrDogSumi;
            public decimal[] dopOsig;         // dopylnitelni osiguroviki vnosi

            /// <summary>
            /// Average staff and pay figures for records with VO id 5, split like the main figures
            /// into all and pol 2.
            /// </summary>
            public decimal[] darjavniSlujiteli;
            public decimal[] darjavniSlJeni;
            public decimal[] darjavniSlSumi;
            public decimal[] darjavniSlJeniSumi;

            /// <summary>
            /// Allocates each array at a fixed size. Reset and operator + loop over the same sizes,
            /// so a size change has to be made in all three places.
            /// </summary>
            public DanniTrimesechie()
            {
                this.nachaloMesec = new int[3];
                this.prieti = new int[3];
                this.napusnali = new int[3];
                this.kraiMesec = new int[4, 3];
                this.sredenSpisachen = new decimal[3, 3];
                this.otraboteniChasove = new decimal[2, 3];
                this.otraboteniDni = new decimal[2, 3];
                this.neotraboteniDni = new decimal[2, 3];
                this.osn_zap = new decimal[3];
                this.premii = new decimal[3];
                this.premii_mes = new decimal[3];
                this.platen_otp = new decimal[3];
                this.dop_vazn = new decimal[3];
                this.izv_trud = new decimal[3];
                this.zap_jeni = new decimal[3];
                this.obezst = new decimal[3];
                this.osig = new decimal[3];
                this.soc = new decimal[3];
                this.soc_dod = new decimal[3];
                this.zaetiLica = new int[10];
                this.honorari = new int[3];
                this.honorarSumi = new decimal[3];
                this.upraviteli = new int[3];
                this.upraviteliSumi = new decimal[3];
                this.dopTrDog = new int[3];
                this.dopTrDogSumi = new decimal[3];
                this.dopOsig = new decimal[3];

                this.darjavniSlujiteli = new decimal[3];
                darjavniSlJeni = new decimal[3];
                darjavniSlSumi = new decimal[3];
                darjavniSlJeniSumi = new decimal[3];
            }

            /// <summary>
            /// Zeroes every field so the one accumulator can be reused for a new quarter; bOK_Click
            /// calls it before the month loop.
            /// </summary>
            public void Reset()
            {
                this.min_zap = 0;

                for (int i = 0; i < 3; i++)
                {
                    this.nachaloMesec[i] = this.prieti[i] = this.napusnali[i] =
                        this.upraviteli[i] = this.honorari[i] = this.upraviteli[i] = this.dopTrDog[i] = 0;
                    this.osn_zap[i] = this.premii[i] = this.premii_mes[i] = this.platen_otp[i] = this.dop_vazn[i] =
                        this.izv_trud[i] = this.zap_jeni[i] = this.obezst[i] = this.osig[i] = this.soc[i] =
                        this.soc_dod[i] =
                        this.honorarSumi[i] = this.upraviteliSumi[i] = this.dopTrDogSumi[i] =
                        this.dopOsig[i] =
                        this.darjavniSlSumi[i] = this.darjavniSlJeniSumi[i] =
                        this.darjavniSlujiteli[i] = this.darjavniSlJeni[i] = 0;
                }
                // kraiMesec rows 0 to 2 share this loop with the three rows of sredenSpisachen;
                // row 3 of kraiMesec is cleared in the next loop.
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        this.kraiMesec[i, j] = 0;
                        this.sredenSpisachen[i, j] = 0;
                    }
                }
                for (int j = 0; j < 3; j++)
                {
                    this.kraiMesec[3, j] = 0;
                }

                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        this.otraboteniChasove[i, j] = this.otraboteniDni[i, j] = this.neotraboteniDni[i, j] = 0;
                    }
                }

                for (int i = 0; i < 10; i++)
                {
                    this.zaetiLica[i] = 0;
                }
            }

            /// <summary>
            /// Returns a new object holding the field-by-field sum and leaves both operands
            /// unchanged, so callers must assign the result. Example: prieti [1,0,2] + [0,3,0]
            /// gives [1,3,2].
            /// </summary>
            public static DanniTrimesechie operator +(DanniTrimesechie d1, DanniTrimesechie d2)
            {
                DanniTrimesechie d = new DanniTrimesechie();

                // min_zap is taken, not added: d1's value is kept unless it is zero. For example,
                // 0 + 500 gives 500, and 500 + 0 also gives 500.
                if (d1.min_zap == 0)
                {
                    d.min_zap = d2.min_zap;
                }
                else
                {
                    d.min_zap = d1.min_zap;
                }

                for (int i = 0; i < 3; i++)
                {
                    d.nachaloMesec[i] = d1.nachaloMesec[i] + d2.nachaloMesec[i];
                    d.prieti[i] = d1.prieti[i] + d2.prieti[i];
                    d.napusnali[i] = d1.napusnali[i] + d2.napusnali[i];
                    d.nachaloMesec[i] = d1.nachaloMesec[i] + d2.nachaloMesec[i];
                    d.osn_zap[i] = d1.osn_zap[i] + d2.osn_zap[i];
                    d.premii[i] = d1.premii[i] + d2.premii[i];
                    d.premii_mes[i] = d1.premii_mes[i] + d2.premii_mes[i];
                    d.platen_otp[i] = d1.platen_otp[i] + d2.platen_otp[i];
                    d.dop_vazn[i] = d1.dop_vazn[i] + d2.dop_vazn[i];
                    d.izv_trud[i] = d1.izv_trud[i] + d2.izv_trud[i];
                    d.zap_jeni[i] = d1.zap_jeni[i] + d2.zap_jeni[i];
                    d.obezst[i] = d1.obezst[i] + d2.obezst[i];
                    d.osig[i] = d1.osig[i] + d2.osig[i];
                    d.soc[i] = d1.soc[i] + d2.soc[i];
                    d.soc_dod[i] = d1.soc_dod[i] + d2.soc_dod[i];
                    d.honorari[i] = d1.honorari[i] + d2.honorari[i];
                    d.honorarSumi[i] = d1.honorarSumi[i] + d2.honorarSumi[i];
                    d.upraviteli[i] = d1.upraviteli[i] + d2.upraviteli[i];
                    d.upraviteliSumi[i] = d1.upraviteliSumi[i] + d2.upraviteliSumi[i];
                    d.dopTrDog[i] = d1.dopTrDog[i] + d2.dopTrDog[i];
                    d.dopTrDogSumi[i] = d1.dopTrDogSumi[i] + d2.dopTrDogSumi[i];
                    d.dopOsig[i] = d1.dopOsig[i] + d2.dopOsig[i];
                    d.darjavniSlujiteli[i] = d1.darjavniSlujiteli[i] + d2.darjavniSlujiteli[i];
                    d.darjavniSlJeni[i] = d1.darjavniSlJeni[i] + d2.darjavniSlJeni[i];
                    d.darjavniSlSumi[i] = d1.darjavniSlSumi[i] + d2.darjavniSlSumi[i];
                    d.darjavniSlJeniSumi[i] = d1.darjavniSlJeniSumi[i] + d2.darjavniSlJeniSumi[i];
                }

                // Only rows 0 to 2 of kraiMesec are in this loop, because sredenSpisachen has
                // three rows; row 3 is summed separately below.
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        d.kraiMesec[i, j] = d1.kraiMesec[i, j] + d2.kraiMesec[i, j];
                        d.sredenSpisachen[i, j] = d1.sredenSpisachen[i, j] + d2.sredenSpisachen[i, j];
                    }
                }
                for (int j = 0; j < 3; j++)
                {
                    d.kraiMesec[3, j] = d1.kraiMesec[3, j] + d2.kraiMesec[3, j];
                }

                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        d.otraboteniChasove[i, j] = d1.otraboteniChasove[i, j] + d2.otraboteniChasove[i, j];
                        d.otraboteniDni[i, j] = d1.otraboteniDni[i, j] + d2.otraboteniDni[i, j];
                        d.neotraboteniDni[i, j] = d1.neotraboteniDni[i, j] + d2.neotraboteniDni[i, j];
                    }
                }

                // All ten zaetiLica slots are summed, the total and the nine kvGrupa slots alike.
                for (int i = 0; i < 10; i++)
                {
                    d.zaetiLica[i] = d1.zaetiLica[i] + d2.zaetiLica[i];
                }


                return d;
            }

        }

        /// <summary>
        /// One year's figures, added up month by month from SpravkaGodishna. Values that
        /// ZapisGodishna averages are divided there by the number of months that had data.
        /// </summary>
        private class DanniGodishna
        {
            public decimal[,] naetiLica;         //[0-2][mj-jeni-se4ko]
            public decimal[,] poKategorii;       //[0-9][mj-jeni-se4ko]
            public decimal[] nepalno_realno;     //[mj-jeni]
            public decimal[] nepalno_preizch;    //[mj-jeni]
            public decimal[,] pensioneri;        //[ST-PENS-PENS SLUJ][mj-jeni-se4ko]
            /// <summary>
            /// Slot 0 holds people on staff at the start of January and slot 1 those hired in a
            /// month. Slot 2 holds those hired with no prior trStaj, slot 3 those dismissed, and
            /// slot 4 those still on staff in December.
            /// </summary>
            public decimal[] dvijenie;           //[0-4]
            /// <summary>
            /// Slot 0 holds worked days weighted by the hours ratio and slot 2 holds worked hours.
            /// Slots 1 and 3 hold the same two figures for records whose ratio is not 1.
            /// </summary>
            public decimal[] otraboteno;
            public decimal osn_zap;
            /// <summary>
            /// premii[0] takes the chosen premii summator. In obezst, slot 0 takes the chosen
            /// obezst summator and slot 2 takes t39 amounts.
            /// </summary>
            public decimal[] premii;
            public decimal platen_otp;
            public decimal dop_vazn;
            public decimal[] obezst;
            public decimal osig;
            public decimal soc;
            public decimal soc_dod;

            /// <summary>
            /// Allocates the arrays; the scalar totals start at zero as decimal fields.
            /// </summary>
            public DanniGodishna()
            {
                this.naetiLica = new decimal[3, 3];
                this.poKategorii = new decimal[10, 3];
                this.nepalno_realno = new decimal[3];
                this.nepalno_preizch = new decimal[3];
                this.pensioneri = new decimal[3, 3];
                this.dvijenie = new decimal[5];
                this.otraboteno = new decimal[4];
                this.premii = new decimal[2];
                this.obezst = new decimal[4];
            }

            /// <summary>
            /// Zeroes every array slot and scalar so that an annual run starts from nothing;
            /// bOK_Click calls it before looping over the twelve months.
            /// </summary>
            public void Reset()
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        this.naetiLica[j, i] = 0;
                    }
                    for (int j = 0; j < 10; j++)
                    {
                        this.poKategorii[j, i] = 0;
                    }
                    for (int j = 0; j < 3; j++)
                    {
                        this.pensioneri[j, i] = 0;
                    }

                    this.nepalno_realno[i] = 0;
                    this.nepalno_preizch[i] = 0;
                }
                for (int i = 0; i < this.dvijenie.Length; i++)
                {
                    this.dvijenie[i] = 0;
                }

                for (int i = 0; i < 4; i++)
                {
                    this.otraboteno[i] = 0;
                    this.obezst[i] = 0;
                }

                this.premii[0] = this.premii[1] = 0;
                this.osn_zap = this.platen_otp = this.dop_vazn = this.osig = this.soc = this.soc_dod = 0;
            }

            /// <summary>
            /// Same contract as DanniTrimesechie's operator: returns a new object with each field
            /// summed, with both operands unchanged.
            /// </summary>
            public static DanniGodishna operator +(DanniGodishna d1, DanniGodishna d2)
            {
                DanniGodishna d = new DanniGodishna();

                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        d.naetiLica[j, i] = d1.naetiLica[j, i] + d2.naetiLica[j, i];
                    }
                    for (int j = 0; j < 10; j++)
                    {
                        d.poKategorii[j, i] = d1.poKategorii[j, i] + d2.poKategorii[j, i];
                    }
                    for (int j = 0; j < 3; j++)
                    {
                        d.pensioneri[j, i] = d1.pensioneri[j, i] + d2.pensioneri[j, i];
                    }

                    d.nepalno_realno[i] = d1.nepalno_realno[i] + d2.nepalno_realno[i];
                    d.nepalno_preizch[i] = d1.nepalno_preizch[i] + d2.nepalno_preizch[i];
                }
                for (int i = 0; i < d.dvijenie.Length; i++)
                {
                    d.dvijenie[i] = d1.dvijenie[i] + d2.dvijenie[i];
                }

                for (int i = 0; i < 4; i++)
                {
                    d.otraboteno[i] = d1.otraboteno[i] + d2.otraboteno[i];
                    d.obezst[i] = d1.obezst[i] + d2.obezst[i];
                }

                d.premii[0] = d1.premii[0] + d2.premii[0];
                d.premii[1] = d1.premii[1] + d2.premii[1];
                d.osn_zap = d1.osn_zap + d2.osn_zap;
                d.platen_otp = d1.platen_otp + d2.platen_otp;
                d.dop_vazn = d1.dop_vazn + d2.dop_vazn;
                d.osig = d1.osig + d2.osig;
                d.soc = d1.soc + d2.soc;
                d.soc_dod = d1.soc_dod + d2.soc_dod;

                return d;
            }
        }


        /// <summary>
        /// Shared accumulators. Each worker run merges its month in under a lock, and the Zapis
        /// methods read them only after every month's dialog has closed.
        /// </summary>
        private volatile DanniTrimesechie danniTrim;
        private volatile DanniGodishna danniGod;
        /// <summary>
        /// Months of the annual run that had rows. ZapisGodishna divides its averages by it, and
        /// bOK_Click stops before writing when it is zero, which keeps those divisions away from
        /// zero.
        /// </summary>
        private int broiMes;

        /// <summary>
        /// Both Zapis methods write to this file, overwriting it each run, and bOK_Click then opens
        /// it.
        /// </summary>
        private const string sRefStat = "stat.ref"; // име на файла за зареждане
        private const string sTplTrim = "stat.tpl"; // име на шаблонния файл
        private const string sTplGod = "staty.tpl"; // име на шаблонния файл

        /// <summary>
        /// The settings object and both accumulators are created up front. Load reads nastr, and
        /// the Reset calls in bOK_Click need objects to clear.
        /// </summary>
        public FrmStatistika()
        {
            InitializeComponent();
            this.nastr = new NastroikiStatistika();
            this.danniGod = new DanniGodishna();
            this.danniTrim = new DanniTrimesechie();
        }

        /// <summary>
        /// Fills the six summator combo boxes from the summators of Global.rabMesec, restores the
        /// saved choices and puts a default into the year box.
        /// </summary>
        private void FrmStatistika_Load(object sender, EventArgs e)
        {
            List<Sumator> sum = Sumator.SumatoriVMesec(Global.rabMesec, false, null);
            // A blank summator at index 0 gives each list an empty choice and the fallback
            // selection used below.
            Sumator blanko = new Sumator(0, "", Global.rabMesec, 0, 0, new PeroCollection());
            sum.Insert(0, blanko);

            // The same array goes into all six combo boxes, so each offers the same list of
            // objects in the same order.
            Sumator[] arr = sum.ToArray();

            this.cbSumDop.Items.AddRange(arr);
            // The saved choice is the summator's display text, matched back with FindStringExact.
            // If the text is not found the blank summator (index 0) is selected.
            this.cbSumDop.SelectedIndex = Math.Max(0, this.cbSumDop.FindStringExact(this.nastr.sSumDop));
            cbSumObezst.Items.AddRange(arr);
            cbSumObezst.SelectedIndex = Math.Max(0, cbSumObezst.FindStringExact(this.nastr.sSumObezst));
            cbSumObezstGod.Items.AddRange(arr);
            cbSumObezstGod.SelectedIndex = Math.Max(0, cbSumObezstGod.FindStringExact(this.nastr.sSumObezstGod));
            this.cbSumOsig.Items.AddRange(arr);
            this.cbSumOsig.SelectedIndex = Math.Max(0, cbSumOsig.FindStringExact(this.nastr.sSumOsig));
            this.cbSumPremii.Items.AddRange(arr);
            this.cbSumPremii.SelectedIndex = Math.Max(0, cbSumPremii.FindStringExact(this.nastr.sSumPremii));
            this.cbSumSoc.Items.AddRange(arr);
            this.cbSumSoc.SelectedIndex = Math.Max(0, cbSumSoc.FindStringExact(this.nastr.sSumSoc));


            // The year comes from Global.rabMesec. No period is preselected, so bOK_Click's period
            // check stops the run until one is chosen.
            eGodina.Text = Global.rabMesec.Year.ToString();
        }

        /// <summary>
        /// bOK has DialogResult OK, so the dialog would close after this handler. Each early exit
        /// that sets DialogResult to None keeps the form open for the user to correct the input or
        /// try again.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            int godina;
            // eGodina takes at most four characters; only text that parses as an int gets past
            // this check.
            if (!(int.TryParse(this.eGodina.Text, out godina)))
            {
                MessageBox.Show(this, "Невалидна година!", this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.None;
                return;
            }
            if (this.cbPeriod.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали период за справката!", this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.None;
                return;
            }

            // Load always selects at least index 0, so SelectedItem is set here. ToString gives
            // the text that Load will match with FindStringExact next time.
            this.nastr.sSumDop = this.cbSumDop.SelectedItem.ToString();
            this.nastr.sSumObezst = this.cbSumObezst.SelectedItem.ToString();
            this.nastr.sSumObezstGod = cbSumObezstGod.SelectedItem.ToString();
            this.nastr.sSumOsig = this.cbSumOsig.SelectedItem.ToString();
            this.nastr.sSumPremii = this.cbSumPremii.SelectedItem.ToString();
            this.nastr.sSumSoc = this.cbSumSoc.SelectedItem.ToString();
            // Saved before any month is run, so the choices are kept even if the run is cancelled
            // or the template is missing.
            this.nastr.Zapazvane();

            // Index 4 is the last item in cbPeriod, the annual report; indexes 0 to 3 are the
            // quarters.
            if (cbPeriod.SelectedIndex == 4)
            {
                // годишна
                int i;

                // Both must be cleared first, because each month's run adds onto danniGod and
                // increments broiMes.
                danniGod.Reset();
                broiMes = 0;
                // Runs over all twelve months. A month with no rows for the unit is skipped and
                // does not count in broiMes, so averages are taken only over months that had data.
                for (i = 1; i < 13; i++)
                {
                    DateTime otMes = new DateTime(godina, i, 1);

                    // Rows for the text in eZveno as of the first day of the month; the quarterly
                    // branch builds the collection with the same arguments.
                    KadriPoRedCollection coll = new KadriPoRedCollection(eZveno.Text, otMes, true, 0);
                    if (coll.Count != 0)
                    {
                        broiMes++;

                        // Bit 0x1 carries the checkbox state; the worker reads this bit from its
                        // last param element into bezVoG.
                        int param = 0;
                        if (ckbBezVO10.Checked == true)
                        {
                            param |= 0x00000001;
                        }

                        string myInfoMessage = this.Text + " - месец " + otMes.ToString("MM.yyyy г.");
                        SpravkaMetod currMethodDelegate = new SpravkaMetod(SpravkaGodishna);
                        // The order of this array is the contract with SpravkaGodishna, which
                        // casts param[0] to param[7] by position. The annual run passes
                        // cbSumObezstGod where the quarterly run passes cbSumObezst.
                        object[] paramValues = new object[] { coll, otMes, cbSumDop.SelectedItem,
                        cbSumPremii.SelectedItem, cbSumOsig.SelectedItem, cbSumSoc.SelectedItem,
                        cbSumObezstGod.SelectedItem, param};

                        FrmInfoEkran ekranZaMes = new FrmInfoEkran(myInfoMessage, currMethodDelegate,
                            paramValues);

                        // Shown modally, so the next month starts only after this month's dialog
                        // closes and months are merged one at a time.
                        ekranZaMes.ShowDialog(this);

                        // A cancelled month ends the whole report: totals gathered so far stay in
                        // danniGod and nothing is written.
                        if (ekranZaMes.prekasvane == true)
                        {
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                    }
                }

                if (broiMes == 0)
                {
                    MessageBox.Show(this, "Няма данни за избраното звено за този период!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // When the template is missing, ZapisGodishna shows the error and returns false,
                // and no document is opened.
                if (!ZapisGodishna())
                {
                    return;
                }
            }
            else
            {
                // Month position within the quarter, 0 to 2, passed to the worker as voTable and
                // used there as the column index.
                int j = 0;
                int i;
                DateTime currMes;

                danniTrim.Reset();
                // For quarter index q the loop covers months 3q+1 to 3q+3; for example, q = 2
                // gives months 7, 8 and 9.
                for (i = cbPeriod.SelectedIndex * 3 + 1; i <= (cbPeriod.SelectedIndex + 1) * 3; i++)
                {
                    currMes = new DateTime(godina, i, 1);

                    KadriPoRedCollection coll = new KadriPoRedCollection(eZveno.Text, currMes, true, 0);
                    if (coll.Count != 0)
                    {
                        int param = 0;
                        if (ckbBezVO10.Checked == true)
                        {
                            param |= 0x00000001;
                        }

                        string myInfoMessage = this.Text + " - месец " + currMes.ToString("MM.yyyy г.");
                        SpravkaMetod currMethodDelegate = new SpravkaMetod(SpravkaTrimesechie);
                        // Same positional contract with SpravkaTrimesechie: param[6] is the
                        // quarterly obezst summator, param[7] is j and param[8] holds the flags.
                        object[] paramValues = new object[] { coll, currMes, cbSumDop.SelectedItem,
                        cbSumPremii.SelectedItem, cbSumOsig.SelectedItem, cbSumSoc.SelectedItem,
                        cbSumObezst.SelectedItem, j, param};

                        FrmInfoEkran ekranZaMes = new FrmInfoEkran(myInfoMessage, currMethodDelegate,
                            paramValues);

                        ekranZaMes.ShowDialog(this);

                        if (ekranZaMes.prekasvane == true)
                        {
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                    }

                    // Incremented for empty months too, so each column stays tied to the month's
                    // place in the quarter.
                    j++;
                }

                // Unlike the annual branch, the quarter is written even when none of its months
                // had rows, giving a report of zeros.
                if (!ZapisTrimesechie())
                {
                    return;
                }
            }

            // Opens the generated file as Windows-1251 text, the encoding it was written with, in
            // a document window whose MDI parent is this dialog's owner.
            Zaplati.Pechat.FrmDocument doc = new Zaplati.Pechat.FrmDocument(sRefStat, Encoding.GetEncoding(1251));
            doc.MdiParent = this.Owner;
            doc.Text = sRefStat;
            doc.Show();
        }


        /// <summary>
        /// Adds up one month for the quarterly report into column voTable. Row types with VO ids
        /// 14, 10 (with the flag set), 4 and 21 are counted only in their own counters. Everyone
        /// else gives headcounts, average staff, days, hours and pay sums. The month is built in a
        /// local object and merged into danniTrim at the end, so a cancelled month adds nothing.
        /// </summary>
        [Zaplati.ZPClasses.RazdelqneSpravkaAttribute(paramIx = 0)]
        private void SpravkaTrimesechie(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection coll = (KadriPoRedCollection)param[0];
            DateTime currMes = (DateTime)param[1];
            Sumator sumDoplDop = (Sumator)param[2];
            Sumator sumPremii = (Sumator)param[3];
            Sumator sumOsig = (Sumator)param[4];
            Sumator sumSoc = (Sumator)param[5];
            Sumator sumObezst = (Sumator)param[6];
            int voTable = (int)param[7];
            // bezVoG is true when ckbBezVO10 was checked; it decides whether VO id 10 rows are
            // counted separately below or treated as regular staff.
            bool bezVoG = ((int)param[8] & 0x00000001) > 0;

            DanniTrimesechie danniMes = new DanniTrimesechie();

            for (int i = 0; i < coll.Count; i++)
            {
                // Checked before each person; on cancel the method returns before the merge,
                // leaving danniTrim as it was.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // Percent of rows done, with the current row passed along: the 5th row of 20
                // reports (5/20)*100 = 25.
                worker.ReportProgress((int)(((float)(i + 1) / (float)coll.Count) * 100), coll[i]);

                // The person's records for the month. VO and pol are taken from record 0, and
                // hours and kvGrupa from the last record.
                KadarCollection kadarCol = new KadarCollection(coll[i].kadID, currMes);

                // Rows with VO id 12 are left out of every count in this report.
                if (kadarCol[0].VO.id == 12)
                {
                    continue;
                }

                // Hire and dismissal dates as of the month's last day; the checks below treat
                // DateTime.MinValue as no date.
                DateTime naznachena = kadarCol.nuCollection.GetDateNaz(new DateTime(currMes.Year, currMes.Month, DateTime.DaysInMonth(currMes.Year, currMes.Month)));
                DateTime uvolnena = kadarCol.nuCollection.GetDateUvo(new DateTime(currMes.Year, currMes.Month, DateTime.DaysInMonth(currMes.Year, currMes.Month)));

                Schetovodna schetovodna = null;

                // Without accounting data the person is left out of every count, the separate VO
                // counters included.
                if (kadarCol.schet.Count > 0)
                {
                    // Takes the last accounting entry; SmetniSumi runs on it before any sum is
                    // read from it.
                    schetovodna = kadarCol.schet[kadarCol.schet.Count - 1].SazdaiObsta();
                }
                else
                {
                    continue;
                }

                schetovodna.SmetniSumi();


                //honorari i upraviteli
                if (
                   (kadarCol[0].VO.id == 14) &&
                   !kadarCol.IsUvo()
                   )
                {
                    // A VO id 14 row that is not dismissed counts only here. Its fFrzSuma and the
                    // chosen osig summator go to their own totals, and continue keeps it out of
                    // all later figures.
                    danniMes.honorari[voTable]++;
                    danniMes.honorarSumi[voTable] += schetovodna.fFrzSuma;
                    danniMes.dopOsig[voTable] += schetovodna.SumaSumator(sumOsig, sumOsig.kod, false, false);

                    continue;
                }
                else if ((kadarCol[0].VO.id == 10) &&
                    (bezVoG == true) && (!kadarCol.IsUvo()))
                {
                    // VO id 10 rows are counted apart only when the checkbox set bezVoG; otherwise
                    // they go on as regular staff.
                    danniMes.upraviteli[voTable]++;
                    danniMes.upraviteliSumi[voTable] += schetovodna.fFrzSuma;
                    danniMes.dopOsig[voTable] += schetovodna.SumaSumator(sumOsig, sumOsig.kod, false, false);

                    continue;
                }
                else if (((kadarCol[0].VO.id == 4) ||
                    (kadarCol[0].VO.id == 21)) &&
                    (!kadarCol.IsUvo()))
                {
                    // VO ids 4 and 21 share one counter and sum, kept apart from regular staff in
                    // the same way.
                    danniMes.dopTrDog[voTable]++;
                    danniMes.dopTrDogSumi[voTable] += schetovodna.fFrzSuma;
                    danniMes.dopOsig[voTable] += schetovodna.SumaSumator(sumOsig, sumOsig.kod, false, false);

                    continue;
                }


                // Overwritten by each regular person in the month; across months the + operator
                // keeps the first non-zero value.
                danniMes.min_zap = schetovodna.schetovodni.promBazi.minZap;

                // Sick-leave, maternity and t21 absence days added together. A non-zero value puts
                // the person in kraiMesec row 2 and keeps them out of zaetiLica, and for pol 2 it
                // keeps them out of sredenSpisachen rows 1 and 2.
                int broiNeprisustvie = schetovodna.DniOtsastvaPoTip(TIP_PERO.t20_BOLN_TYPE, true) +
                    schetovodna.DniOtsastvaPoTip(TIP_PERO.t23_BREMIR_TYPE, true) +
                    schetovodna.DniOtsastvaPoTip(TIP_PERO.t21_TZ_TYPE, true);

                // On staff at month start: hired before the first day, with a real hire date, and
                // either not dismissed or dismissed on or after the first day.
                if (naznachena < currMes)
                {
                    if (naznachena != DateTime.MinValue)
                    {
                        if (((uvolnena == DateTime.MinValue) || (uvolnena >= currMes)))
                        { 
                            danniMes.nachaloMesec[voTable]++;
                        }
                    }
                }
                

                //Pristigasht choveci
                if ((naznachena.Month == currMes.Month) && (naznachena.Year == currMes.Year))
                {
                    // Hired in this month. A MinValue date is in year 1, so it does not match any
                    // month asked for here.
                    danniMes.prieti[voTable]++;
                }

                //Napuskasht choveci
                if ((uvolnena.Month == currMes.Month) && (uvolnena.Year == currMes.Year))
                {
                    // Dismissed in this month, by the same month-and-year test as the hire date
                    // above.
                    danniMes.napusnali[voTable]++;
                }

                // Not dismissed: counted at month end, but only when a hire date exists. Otherwise
                // the rest is skipped. Row 1 holds part-time staff, row 2 staff with sick,
                // maternity or work-injury days, and row 3 staff on full hours (or with no
                // full-day hours set) whose base pay equals min_zap; the hours are those of the
                // month's last record.
                if (uvolnena == DateTime.MinValue)
                {
                    if (naznachena != DateTime.MinValue)
                    {
                        danniMes.kraiMesec[0, voTable]++;
                        if ((kadarCol[kadarCol.Count - 1].prodRabDen < kadarCol.palenRabDen))
                        {
                            danniMes.kraiMesec[1, voTable]++;
                        }

                        if (broiNeprisustvie > 0)
                        {
                            danniMes.kraiMesec[2, voTable]++;
                        }

                        if (((kadarCol[kadarCol.Count - 1].prodRabDen == kadarCol.palenRabDen) || (kadarCol.palenRabDen == 0)) &&
                            (schetovodna.pera[TIP_PERO.t01_OZ1_TYPE] != null) &&
                            (((Tip01)schetovodna.pera[TIP_PERO.t01_OZ1_TYPE]).osnovnaSuma == danniMes.min_zap))
                        {
                            danniMes.kraiMesec[3, voTable]++;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    // A person dismissed before this month is skipped unless they have t39 absence
                    // days; with such days they still count in average staff and the sums.
                    if ((uvolnena < currMes) &&
                        (kadarCol.GetDniOtsastviePoTip(TIP_PERO.t39_C222A1_TYPE) == 0)
                        )
                    {
                        continue;
                    }

                    // Hired on or after the first day of next month, so not yet employed in this
                    // month.
                    if (naznachena >= currMes.AddMonths(1))
                    {
                        continue;
                    }

                    // A dismissed person with no hire date is skipped.
                    if (naznachena == DateTime.MinValue)
                    {
                        continue;
                    }
                }


                //sreden spisachen sastav
                decimal sred = 0;
                // Each record covers the days from its dataPromqna to KadrovaDoData, so average
                // staff and days are added per record, with each record's own hours.
                for (int red = 0; red < kadarCol.Count; red++)
                {
                    decimal currOsobij = 0;

                    int otr = 0;
                    int neotr = 0;
                    int otrDni = 0;
                    int otrDniNepalno = 0;
                    // otraboteniDni holds one code per day separated by ';'. RemoveEmptyEntries
                    // drops empty codes, so each remaining code has a first character to test.
                    string[] currDni = kadarCol.otraboteniDni.Split(new char[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries);
                    // Day indexes run from dataPromqna.Day-1 to KadrovaDoData.Day-1, also capped
                    // by the number of codes. A record from the 10th to the 20th reads codes 9 to
                    // 19.
                    for (int j = kadarCol[red].dataPromqna.Day - 1; j < kadarCol.KadrovaDoData(red).Day && j < currDni.Length; j++)
                    {
                        // otr feeds average staff. It counts a code that does not start with x or
                        // X and contains '*', and any code that contains '$', whatever its first
                        // letter.
                        if (((currDni[j][0] != 'x') && (currDni[j][0] != 'X') && (currDni[j].Contains("*") == true)) || (currDni[j].Contains("$") == true))
                        {
                            otr++;
                        }

                        // A code longer than two characters that has a marker and does not start
                        // with x or X counts as a day not worked, and the rest of the loop is
                        // skipped. Such a code has already added to otr above.
                        if ((currDni[j].Length > 2) && (currDni[j][0] != 'x') && (currDni[j][0] != 'X') &&
                            ((currDni[j].Contains("*") == true) || (currDni[j].Contains("$") == true)))
                        {
                            neotr++;
                            continue;
                        }

                        // Only a code that is exactly "*" or "$" is a fully worked day. If the
                        // record's prodRabDen is below palenRabDen, it is also counted for the
                        // shorter-day row.
                        if ((currDni[j] == "*") || (currDni[j] == "$"))
                        {
                            otrDni++;
                            if (kadarCol[red].prodRabDen < kadarCol.palenRabDen)
                            {
                                otrDniNepalno++;
                            }
                        }
                    }

                    // Sick-leave and maternity days are taken out of the days-not-worked count
                    // because they are reported separately through broiNeprisustvie. They count the
                    // whole month, so they are taken out once, with the first record.
                    if (red == 0)
                    {
                        neotr -= schetovodna.DniOtsastvaPoTip(TIP_PERO.t20_BOLN_TYPE, true) +
                            schetovodna.DniOtsastvaPoTip(TIP_PERO.t23_BREMIR_TYPE, true);
                    }

                    // Hours are days times this record's prodRabDen; for example, 10 days at 8
                    // gives 80.
                    danniMes.otraboteniDni[0, voTable] += otrDni;
                    danniMes.otraboteniDni[1, voTable] += otrDniNepalno;
                    danniMes.otraboteniChasove[0, voTable] += otrDni * (decimal)kadarCol[red].prodRabDen;
                    danniMes.otraboteniChasove[1, voTable] += otrDniNepalno * (decimal)kadarCol[red].prodRabDen;
                    danniMes.neotraboteniDni[0, voTable] += neotr;

                    // Guards the divisions. A record with palenRabDen or grafik.rabDni at zero
                    // adds 0. Otherwise, at a ratio of 1, 11 marked days of 22 working days add
                    // 0.5.
                    if (kadarCol.palenRabDen > 0 && kadarCol.grafik.rabDni > 0)
                    {
                        currOsobij = ((decimal)(kadarCol[red].prodRabDen / kadarCol.palenRabDen)) * (decimal)otr / (decimal)kadarCol.grafik.rabDni;
                    }
                    sred += currOsobij;
                }

                // Row 0 takes every counted person. Row 1 leaves out pol 2 people with absence
                // days. Row 2 takes the pol 2 people that row 1 keeps.
                danniMes.sredenSpisachen[0, voTable] += sred;
                if (broiNeprisustvie == 0 || kadarCol[0].pol != 2)
                {
                    danniMes.sredenSpisachen[1, voTable] += sred;
                    if (kadarCol[0].pol == 2)
                    {
                        danniMes.sredenSpisachen[2, voTable] += sred;
                    }
                }


                //neuraboteni dni
                danniMes.neotraboteniDni[1, voTable] += schetovodna.DniOtsastvaPoTip(TIP_PERO.t11_REDOTP_TYPE, true);


                //SUMI
                // Osnovna zaplata
                decimal osn = schetovodna.SumaPoTip(TIP_PERO.t01_OZ1_TYPE) +
                    schetovodna.SumaPoTip(TIP_PERO.t02_OZ2_TYPE) +
                    schetovodna.SumaPoTip(TIP_PERO.NESASTESTVUVAST_TIP) +
                    schetovodna.SumaPoTip(TIP_PERO.NESASTESTVUVAST_TIP);

                // Premii
                decimal pre = schetovodna.SumaSumator(sumPremii, sumPremii.kod, false, true);

                // Platen otpusk
                decimal plo = schetovodna.SumaPoTip(TIP_PERO.t11_REDOTP_TYPE);

                // Dopylnitelen vuznagrajdenia
                decimal dov = schetovodna.SumaSumator(sumDoplDop, sumDoplDop.kod, false, true);

                // Suma za vsichki zaplati
                decimal all = osn + pre + plo + dov;

                // Together these four parts make up all, the same sum that ZapisTrimesechie
                // rebuilds as jenDanni for each month.
                danniMes.osn_zap[voTable] += osn;
                danniMes.premii[voTable] += pre;
                danniMes.platen_otp[voTable] += plo;
                danniMes.dop_vazn[voTable] += dov;

                // Izvunredno trudovo vazn.
                danniMes.izv_trud[voTable] += schetovodna.SumaPoTip(TIP_PERO.t05_IZVTRUD_TYPE);


                // Zaplati na jeni
                if (kadarCol[0].pol == 2)
                {
                    // Records with pol 2 on record 0 add their whole four-part pay.
                    danniMes.zap_jeni[voTable] += all;
                }

                // Obezsteheniq
                danniMes.obezst[voTable] += schetovodna.SumaSumator(sumObezst, sumObezst.kod, false, true);

                //OSIG
                danniMes.osig[voTable] += schetovodna.SumaSumator(sumOsig, sumOsig.kod, false, false);
                //SOC
                danniMes.soc[voTable] += schetovodna.SumaSumator(sumSoc, sumSoc.kod, false, true);
                // This sum uses no combo box choice: no summator and the fixed code -1002.
                danniMes.soc_dod[voTable] += schetovodna.SumaSumator(null, -1002, false);

                // Za 3-ti mesec
                if (voTable == 2)
                {
                    // Only in the third month (voTable 2): counts people not dismissed, with no
                    // absence days and a kvGrupa.nom of 1 to 9. The nom indexes zaetiLica
                    // directly, which is why 0 and values of 10 or more are excluded.
                    if ((uvolnena == DateTime.MinValue) &&
                        (broiNeprisustvie == 0) &&
                        (kadarCol[kadarCol.Count - 1].kvGrupa.nom > 0) && (kadarCol[kadarCol.Count - 1].kvGrupa.nom < 10))
                    {
                        danniMes.zaetiLica[0]++;
                        danniMes.zaetiLica[kadarCol[kadarCol.Count - 1].kvGrupa.nom]++;
                    }
                }

                // Darjavni slujiteli
                if (
                    (kadarCol[0].VO.id == 5) &&
                    (!kadarCol.IsUvo())
                    )
                {
                    // VO id 5 rows that are not dismissed use the same filter as sredenSpisachen
                    // row 1, so later subtraction of these figures from row 1 is like for like.
                    if ((broiNeprisustvie == 0) ||
                        (kadarCol[0].pol != 2)
                        )
                    {
                        danniMes.darjavniSlujiteli[voTable] += sred;
                        danniMes.darjavniSlSumi[voTable] += all;

                        if (kadarCol[0].pol == 2)
                        {
                            danniMes.darjavniSlJeni[voTable] += sred;
                            danniMes.darjavniSlJeniSumi[voTable] += all;
                        }
                    }
                }

            }

            // The + operator returns a new object, which replaces the field; the month's local
            // totals are thrown away after this.
            lock (this.danniTrim)
            {
                this.danniTrim = this.danniTrim + danniMes;
            }
        }

        /// <summary>
        /// Writes the quarter into stat.ref line by line from stat.tpl. It returns false when the
        /// template cannot be read, so bOK_Click opens nothing. The WriteLine calls must stay in
        /// the order of the template's lines.
        /// </summary>
        private bool ZapisTrimesechie()
        {
            TplFile tpl = new TplFile(sTplTrim);
            // A template that is already at its end right after opening is reported as not found.
            if (tpl.KraiNaFile == true)
            {
                MessageBox.Show("Файлът 'stat.tpl' не беше намерен!", "Грешка при отваряне на файл",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                tpl.Close();
                return false;
            }
            // biujPredpr is read from the database; when it is true the template gets the
            // "biudjetno" flag, which also decides whether the three extra lines below are
            // written.
            DanniRab danniRab = new DanniRab();
            danniRab.LoadFromDB();
            if (danniRab.biujPredpr == true)
            {
                tpl.Define("biudjetno");
            }

            using (StreamWriter sw = new StreamWriter(sRefStat, false, Encoding.GetEncoding(1251)))
            {
                string next;

                // Each SledvastFormat call returns the next format string, whose {0}, {1}…
                // placeholders WriteLine fills. The first two lines take the period text and the
                // year.
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, cbPeriod.Text);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, eGodina.Text);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.nachaloMesec[0], danniTrim.nachaloMesec[1], danniTrim.nachaloMesec[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.prieti[0], danniTrim.prieti[1], danniTrim.prieti[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.napusnali[0], danniTrim.napusnali[1], danniTrim.napusnali[2]);

                for (int i = 0; i < 4; i++)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniTrim.kraiMesec[i, 0],
                        danniTrim.kraiMesec[i, 1],
                        danniTrim.kraiMesec[i, 2]
                        );
                }


                next = tpl.SledvastFormat(sw);
                // min_zap is passed already formatted with two decimals, for example 500 becomes
                // "500.00".
                sw.WriteLine(next, danniTrim.min_zap.ToString("0.00"));

                for (int i = 0; i < 3; i++)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniTrim.sredenSpisachen[i, 0],
                        danniTrim.sredenSpisachen[i, 1],
                        danniTrim.sredenSpisachen[i, 2]
                        );
                }
                for (int i = 0; i < 2; i++)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniTrim.otraboteniDni[i, 0],
                        danniTrim.otraboteniDni[i, 1],
                        danniTrim.otraboteniDni[i, 2]
                        );
                }
                for (int i = 0; i < 2; i++)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniTrim.otraboteniChasove[i, 0],
                        danniTrim.otraboteniChasove[i, 1],
                        danniTrim.otraboteniChasove[i, 2]
                        );
                }
                for (int i = 0; i < 2; i++)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniTrim.neotraboteniDni[i, 0],
                        danniTrim.neotraboteniDni[i, 1],
                        danniTrim.neotraboteniDni[i, 2]
                        );
                }

                // Total pay of each month of the quarter. It is printed on its own line, serves as
                // part of a percentage denominator below, and is reduced by darjavniSlSumi in the
                // budget lines.
                decimal jenDanni1 = danniTrim.osn_zap[0] + danniTrim.premii[0] + danniTrim.platen_otp[0] + danniTrim.dop_vazn[0];
                decimal jenDanni2 = danniTrim.osn_zap[1] + danniTrim.premii[1] + danniTrim.platen_otp[1] + danniTrim.dop_vazn[1];
                decimal jenDanni3 = danniTrim.osn_zap[2] + danniTrim.premii[2] + danniTrim.platen_otp[2] + danniTrim.dop_vazn[2];

                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, jenDanni1, jenDanni2, jenDanni3);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.osn_zap[0], danniTrim.osn_zap[1], danniTrim.osn_zap[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.premii[0], danniTrim.premii[1], danniTrim.premii[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.premii_mes[0], danniTrim.premii_mes[1], danniTrim.premii_mes[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.platen_otp[0], danniTrim.platen_otp[1], danniTrim.platen_otp[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.dop_vazn[0], danniTrim.dop_vazn[1], danniTrim.dop_vazn[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.izv_trud[0], danniTrim.izv_trud[1], danniTrim.izv_trud[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.zap_jeni[0], danniTrim.zap_jeni[1], danniTrim.zap_jeni[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.obezst[0], danniTrim.obezst[1], danniTrim.obezst[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.osig[0], danniTrim.osig[1], danniTrim.osig[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.soc[0], danniTrim.soc[1], danniTrim.soc[2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.soc_dod[0], danniTrim.soc_dod[1], danniTrim.soc_dod[2]);


                next = tpl.SledvastFormat(sw);
                // Insurance as a percent of social costs plus pay, 0 when that base is not
                // positive: osig 300, soc 100 and pay 900 give 300/1000*100 = 30.
                sw.WriteLine(next,
                    (danniTrim.soc[0] + jenDanni1 > 0 ? danniTrim.osig[0] / (danniTrim.soc[0] + jenDanni1) : 0) * 100,
                   (danniTrim.soc[1] + jenDanni2 > 0 ? danniTrim.osig[1] / (danniTrim.soc[1] + jenDanni2) : 0) * 100,
                   (danniTrim.soc[2] + jenDanni3 > 0 ? danniTrim.osig[2] / (danniTrim.soc[2] + jenDanni3) : 0) * 100
                   );
                next = tpl.SledvastFormat(sw);
                // soc_dod as a percent of soc, 0 when soc is not positive: 20 over 100 gives 20.
                sw.WriteLine(next,
                   (danniTrim.soc[0] > 0 ? danniTrim.soc_dod[0] / danniTrim.soc[0] : 0) * 100,
                   (danniTrim.soc[1] > 0 ? danniTrim.soc_dod[1] / danniTrim.soc[1] : 0) * 100,
                   (danniTrim.soc[2] > 0 ? danniTrim.soc_dod[2] / danniTrim.soc[2] : 0) * 100
                   );

                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.honorari[0], danniTrim.honorari[1], danniTrim.honorari[2],
                    danniTrim.honorarSumi[0], danniTrim.honorarSumi[1], danniTrim.honorarSumi[2]
                    );
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.upraviteli[0], danniTrim.upraviteli[1], danniTrim.upraviteli[2],
                    danniTrim.upraviteliSumi[0], danniTrim.upraviteliSumi[1], danniTrim.upraviteliSumi[2]
                    );
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.dopTrDog[0], danniTrim.dopTrDog[1], danniTrim.dopTrDog[2],
                    danniTrim.dopTrDogSumi[0], danniTrim.dopTrDogSumi[1], danniTrim.dopTrDogSumi[2]
                    );
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniTrim.dopOsig[0], danniTrim.dopOsig[1], danniTrim.dopOsig[2]
                    );
                // Written only when biujPredpr defined the flag above.
                if (tpl.IsDefined("biudjetno") == true)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniTrim.darjavniSlujiteli[0], danniTrim.darjavniSlujiteli[1], danniTrim.darjavniSlujiteli[2],
                        danniTrim.darjavniSlSumi[0], danniTrim.darjavniSlSumi[1], danniTrim.darjavniSlSumi[2]
                        );
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniTrim.darjavniSlJeni[0], danniTrim.darjavniSlJeni[1], danniTrim.darjavniSlJeni[2],
                        danniTrim.darjavniSlJeniSumi[0], danniTrim.darjavniSlJeniSumi[1], danniTrim.darjavniSlJeniSumi[2]
                        );
                    next = tpl.SledvastFormat(sw);
                    // Average staff and pay left after VO id 5 rows. Staff is rounded half away
                    // from zero, so 12.5 becomes 13, and the sums are not rounded.
                    sw.WriteLine(next, Math.Round(danniTrim.sredenSpisachen[1, 0] - danniTrim.darjavniSlujiteli[0], MidpointRounding.AwayFromZero),
                        Math.Round(danniTrim.sredenSpisachen[1, 1] - danniTrim.darjavniSlujiteli[1], MidpointRounding.AwayFromZero),
                        Math.Round(danniTrim.sredenSpisachen[1, 2] - danniTrim.darjavniSlujiteli[2], MidpointRounding.AwayFromZero),
                        jenDanni1 - (danniTrim.darjavniSlSumi[0]),
                        jenDanni2 - (danniTrim.darjavniSlSumi[1]),
                        jenDanni3 - (danniTrim.darjavniSlSumi[2])
                        );
                }

                next = tpl.SledvastFormat(sw);
                // All ten zaetiLica slots on one line: the total first, then kvGrupa 1 to 9.
                sw.WriteLine(next, danniTrim.zaetiLica[0], danniTrim.zaetiLica[1], danniTrim.zaetiLica[2],
                    danniTrim.zaetiLica[3], danniTrim.zaetiLica[4], danniTrim.zaetiLica[5],
                    danniTrim.zaetiLica[6], danniTrim.zaetiLica[7], danniTrim.zaetiLica[8], danniTrim.zaetiLica[9]
                    );
                // The template is advanced once more after the last value line; the returned
                // format is not used.
                tpl.SledvastFormat(sw);
            }

            // Runs after the using block has disposed the writer.
            tpl.Close();
            return true;
        }


        /// <summary>
        /// Adds up one month for the annual report into danniGod. Unlike the quarterly worker, it
        /// skips VO id 14 rows entirely, along with id 12 and, when the flag is set, id 10. It
        /// takes hire and dismissal dates from NazUvoPeriodCollection, and it has no month-position
        /// parameter.
        /// </summary>
        [Zaplati.ZPClasses.RazdelqneSpravkaAttribute]
        private void SpravkaGodishna(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection coll = (KadriPoRedCollection)param[0];
            DateTime currMes = (DateTime)param[1];
            Sumator sumDoplDop = (Sumator)param[2];
            Sumator sumPremii = (Sumator)param[3];
            Sumator sumOsig = (Sumator)param[4];
            Sumator sumSoc = (Sumator)param[5];
            Sumator sumObezst = (Sumator)param[6];
            // The flags are at param[7] here, because the annual run passes no month index.
            bool bezVoG = ((int)param[7] & 0x00000001) > 0;

            DanniGodishna danniMes = new DanniGodishna();

            for (int i = 0; i < coll.Count; i++)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                worker.ReportProgress((int)(((float)(i + 1) / (float)coll.Count) * 100), coll[i]);

                KadarCollection kad = new KadarCollection(coll[i].kadID, currMes);
                if ((kad[0].VO.id == 12) || (kad[0].VO.id == 14))
                {
                    continue;
                }

                if ((kad[0].VO.id == 10) && (bezVoG == true))
                {
                    continue;
                }

                Schetovodna sc = null;

                if (kad.schet.Count > 0)
                {
                    sc = kad.schet[kad.schet.Count - 1].SazdaiObsta();
                }
                else
                {
                    continue;
                }

                sc.SmetniSumi();

                // Dates come from the person's hire and dismissal periods, read as of the month's
                // last day.
                NazUvoPeriodCollection nuPeriodi = new NazUvoPeriodCollection(kad.kadID);
                DateTime mesecEnd = new DateTime(currMes.Year, currMes.Month, DateTime.DaysInMonth(currMes.Year, currMes.Month));
                DateTime naznachena = nuPeriodi.GetDateNaz(mesecEnd);
                DateTime uvolnena = nuPeriodi.GetDateUvo(mesecEnd);

                // Someone dismissed before this month is skipped, but only when the date is later
                // than Konstanti.NullDate, so a missing date does not drop the person.
                if ((uvolnena < currMes) && (uvolnena > Konstanti.NullDate))
                    continue;

                // Hired after the end of this month, so not yet employed in it.
                if (naznachena > mesecEnd)
                    continue;

                decimal sred = 0;

                for (int j = 0; j < kad.Count; j++)
                {
                    decimal currOsobij = 0;

                    int otr = 0;
                    string[] currDni = kad.otraboteniDni.Split(new char[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries);
                    // Same day range as in the quarterly worker: from the record's dataPromqna to
                    // KadrovaDoData, capped by the number of codes.
                    for (int k = kad[j].dataPromqna.Day - 1; k < kad.KadrovaDoData(j).Day && k < currDni.Length; k++)
                    {
                        // Here a day counts only if its code does not start with x or X and
                        // contains '*' or '$'. Unlike the quarterly worker, a '$' code starting
                        // with x is not counted.
                        if (currDni[k][0] != 'x' && currDni[k][0] != 'X')
                        {
                            if ((currDni[k].Contains("*") == true) || (currDni[k].Contains("$") == true))
                            {
                                otr++;
                            }
                        }
                    }

                    if (kad.palenRabDen > 0 && kad.grafik.rabDni > 0)
                    {
                        currOsobij = ((decimal)(kad[j].prodRabDen / kad.palenRabDen)) * (decimal)otr / (decimal)kad.grafik.rabDni;
                    }
                    sred += currOsobij;

                    // The record counts in naetiLica row 1 when its accounting entry at
                    // dataPromqna has none of the three absence types. It also counts when the
                    // code-1 sum minus t25 amounts is non-zero.
                    if (((kad.schet[kad[j].dataPromqna].otsastviq[TIP_PERO.t20_BOLN_TYPE] == null) &&
                        (kad.schet[kad[j].dataPromqna].otsastviq[TIP_PERO.t23_BREMIR_TYPE] == null) &&
                        (kad.schet[kad[j].dataPromqna].otsastviq[TIP_PERO.t21_TZ_TYPE] == null)) ||
                        ((kad.schet[kad[j].dataPromqna].SumaSumator(null, 1, false, true) -
                        kad.schet[kad[j].dataPromqna].SumaPoTip(TIP_PERO.t25_BOLNR_TYPE, false)) != 0)
                        )
                    {
                        danniMes.naetiLica[1, 0] += currOsobij;
                        if (kad[j].pol == 2)
                        {
                            danniMes.naetiLica[1, 1] += currOsobij;
                        }

                        // A shorter working day or VO id 11 marks the record as not full-time.
                        // nepalno_realno adds 1 per record, while nepalno_preizch adds the
                        // record's person-equivalent.
                        if ((kad.palenRabDen > kad[j].prodRabDen) || (kad[j].VO.id == 11))
                        {
                            danniMes.nepalno_realno[0]++;
                            if (kad[j].pol == 2)
                            {
                                danniMes.nepalno_realno[1]++;
                            }

                            danniMes.nepalno_preizch[0] += currOsobij;
                            if (kad[j].pol == 2)
                            {
                                danniMes.nepalno_preizch[1] += currOsobij;
                            }
                        }

                        // po kategorii
                        if (kad[j].kvGrupa.nom > 0 && kad[j].kvGrupa.nom < 10)
                        {
                            // nom 1 to 9 maps to rows 0 to 8. Column 2 takes the record's code-1
                            // sum minus t25, column 0 its person-equivalent, and column 1 that
                            // equivalent for pol 2.
                            danniMes.poKategorii[kad[j].kvGrupa.nom - 1, 2] +=
                                (kad.schet[kad[j].dataPromqna].SumaSumator(null, 1, false, true) -
                                kad.schet[kad[j].dataPromqna].SumaPoTip(TIP_PERO.t25_BOLNR_TYPE, false));
                            danniMes.poKategorii[kad[j].kvGrupa.nom - 1, 0] += currOsobij;

                            if (kad[j].pol == 2)
                            {
                                danniMes.poKategorii[kad[j].kvGrupa.nom - 1, 1] += currOsobij;
                            }
                        }
                    }
                }

                // The month's pay sum is taken once from the last accounting entry, not per
                // record, and goes to column 2.
                decimal sumaNaeti = sc.SumaSumator(null, 1, false, true) - sc.SumaPoTip(TIP_PERO.t25_BOLNR_TYPE, false);
                danniMes.naetiLica[0, 2] += sumaNaeti;
                danniMes.naetiLica[0, 0] += sred;
                if (kad[0].pol == 2)
                {
                    danniMes.naetiLica[0, 1] += sred;
                    danniMes.naetiLica[2, 2] += sumaNaeti;
                }

                // dvijenie
                if ((currMes.Month == 1) && (naznachena < currMes))
                {
                    // Only January counts people already employed at the start of the year, and
                    // only if they have a real hire date earlier than January 1.
                    if (naznachena != DateTime.MinValue)
                    {
                        danniMes.dvijenie[0]++;
                    }
                }

                if ((naznachena.Month == currMes.Month) && (naznachena.Year == currMes.Year))
                {
                    danniMes.dvijenie[1]++;
                    // A person hired this month with zero years, months and days of trStaj also
                    // counts in slot 2.
                    if ((kad.trStajDni == 0) && (kad.trStajMes == 0) && (kad.trStajGod == 0))
                    {
                        danniMes.dvijenie[2]++;
                    }
                }

                if ((uvolnena.Month == currMes.Month) && (uvolnena.Year == currMes.Year))
                {
                    danniMes.dvijenie[3]++;
                }

                if (currMes.Month == 12)
                {
                    // December counts those with no dismissal date, or with one earlier than the
                    // hire date, which means hired again after the last dismissal.
                    if ((uvolnena == DateTime.MinValue) || (uvolnena < naznachena))
                    {
                        danniMes.dvijenie[4]++;
                    }
                }

                // The ratio defaults to 1 when palenRabDen is zero. Days weighted by the ratio go
                // to slot 0, and days times prodRabDen, as hours, go to slot 2.
                for (int j = 0; j < kad.Count; j++)
                {
                    decimal currOsobij = 1;
                    if (kad.palenRabDen != 0)
                    {
                        currOsobij = (decimal)(kad[j].prodRabDen / kad.palenRabDen);
                    }

                    int otr = kad.GetOtrDni(j);
                    danniMes.otraboteno[0] += otr * currOsobij;
                    danniMes.otraboteno[2] += otr * (decimal)kad[j].prodRabDen;
                    // A ratio more than 0.01 away from 1 counts as reduced hours: 0.5 goes into
                    // slots 1 and 3, while 1 or 0.995 does not.
                    if (Math.Abs(1 - currOsobij) > 0.01M)
                    {
                        danniMes.otraboteno[1] += otr * currOsobij;
                        danniMes.otraboteno[3] += otr * (decimal)kad[j].prodRabDen;
                    }
                }


                // The same four-term base pay as the quarterly worker, read with false as the
                // second argument.
                danniMes.osn_zap += sc.SumaPoTip(TIP_PERO.t01_OZ1_TYPE, false) +
                    sc.SumaPoTip(TIP_PERO.t02_OZ2_TYPE, false) +
                    sc.SumaPoTip(TIP_PERO.NESASTESTVUVAST_TIP, false) +
                    sc.SumaPoTip(TIP_PERO.NESASTESTVUVAST_TIP, false);
                danniMes.premii[0] += sc.SumaSumator(sumPremii, sumPremii.kod, false, true);
                danniMes.osig += sc.SumaSumator(sumOsig, sumOsig.kod, false, false);
                danniMes.platen_otp += sc.SumaPoTip(TIP_PERO.t11_REDOTP_TYPE, false);
                danniMes.dop_vazn += sc.SumaSumator(sumDoplDop, sumDoplDop.kod, false, true);

                danniMes.obezst[0] += sc.SumaSumator(sumObezst, sumObezst.kod, false, true);
                // obezst[0] takes the chosen annual obezst summator and obezst[2] takes t39
                // amounts.
                danniMes.obezst[2] += sc.SumaPoTip(TIP_PERO.t39_C222A1_TYPE, false);

                danniMes.soc += sc.SumaSumator(sumSoc, sumSoc.kod, false, true);
                danniMes.soc_dod += sc.SumaSumator(null, -1002, false, true);
            }

            // Same merge as the quarterly worker: the new sum object replaces danniGod.
            lock (this.danniGod)
            {
                this.danniGod = this.danniGod + danniMes;
            }
        }

        /// <summary>
        /// Writes the year into stat.ref from staty.tpl, line by line in template order. Averages
        /// divide by broiMes, which bOK_Click has already checked is not zero.
        /// </summary>
        private bool ZapisGodishna()
        {
            TplFile tpl = new TplFile(sTplGod);
            if (tpl.KraiNaFile == true)
            {
                MessageBox.Show("Файлът 'staty.tpl' не беше намерен!", "Грешка при отваряне на файл",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                tpl.Close();
                return false;
            }

            using (StreamWriter sw = new StreamWriter(sRefStat, false, Encoding.GetEncoding(1251)))
            {
                string next;

                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, eGodina.Text);
                next = tpl.SledvastFormat(sw);
                // Staff figures are averaged over the months with data, while sums stay as totals.
                // For example, 120 person-months over 12 months print as 10.
                sw.WriteLine(next, danniGod.naetiLica[0, 0] / broiMes, danniGod.naetiLica[0, 1] / broiMes, danniGod.naetiLica[0, 2]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.naetiLica[1, 0] / broiMes, danniGod.naetiLica[1, 1] / broiMes);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.naetiLica[2, 2]);
                // A category whose total falls between 0 and 1 is raised so that it prints as 1.
                // For example, 0.4 becomes broiMes, and broiMes/broiMes = 1. These values in
                // danniGod are changed for good.
                for (int i = 0; i < 10; i++)
                {
                    if ((danniGod.poKategorii[i, 0] > 0) && (danniGod.poKategorii[i, 0] < 1))
                    {
                        danniGod.poKategorii[i, 0] = broiMes;
                    }
                    if ((danniGod.poKategorii[i, 1] > 0) && (danniGod.poKategorii[i, 1] < 1))
                    {
                        danniGod.poKategorii[i, 1] = broiMes;
                    }

                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniGod.poKategorii[i, 0] / broiMes, danniGod.poKategorii[i, 1] / broiMes, danniGod.poKategorii[i, 2]);
                }
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.nepalno_realno[0] / broiMes, danniGod.nepalno_realno[1] / broiMes);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.nepalno_preizch[0] / broiMes, danniGod.nepalno_preizch[1] / broiMes);
                for (int i = 0; i < 3; i++)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniGod.pensioneri[i, 0], danniGod.pensioneri[i, 1], danniGod.pensioneri[i, 2]);
                }
                // One line per dvijenie slot, five in all, in slot order.
                for (int i = 0; i < danniGod.dvijenie.Length; i++)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniGod.dvijenie[i]);
                }
                for (int i = 0; i < danniGod.otraboteno.Length; i++)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniGod.otraboteno[i]);
                }

                // Weighted worked days divided by the year's total of monthly person-equivalents,
                // not by the average, with 0 when there is none: 2640 days over 120 gives 22.
                decimal proizchod;
                if (danniGod.naetiLica[0, 0] > 0)
                {
                    proizchod = danniGod.otraboteno[0] / danniGod.naetiLica[0, 0];
                }
                else
                {
                    proizchod = 0;
                }

                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, proizchod);

                // Hours per weighted day, 0 when there are no days: 17600 hours over 2200 days
                // gives 8.
                decimal stEdnaj;

                if (danniGod.otraboteno[0] > 0)
                {
                    stEdnaj = danniGod.otraboteno[2] / danniGod.otraboteno[0];
                }
                else
                {
                    stEdnaj = 0;
                }
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, stEdnaj);

                next = tpl.SledvastFormat(sw);
                // Total pay, the sum of the four parts that are also printed one by one below.
                sw.WriteLine(next, danniGod.osn_zap + danniGod.premii[0] + danniGod.platen_otp + danniGod.dop_vazn);

                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.osn_zap);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.premii[0]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.premii[1]);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.platen_otp);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.dop_vazn);
                for (int i = 0; i < danniGod.obezst.Length; i++)
                {
                    next = tpl.SledvastFormat(sw);
                    sw.WriteLine(next, danniGod.obezst[i]);
                }
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.osig);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.soc);
                next = tpl.SledvastFormat(sw);
                sw.WriteLine(next, danniGod.soc_dod);

                tpl.SledvastFormat(sw);
            }

            tpl.Close();
            return true;
        }

        /// <summary>
        /// Opens the form's help file at the topic id that InitializeComponent also assigns to the
        /// form.
        /// </summary>
        private void bHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, this.hlpStat.HelpNamespace, HelpNavigator.TopicId, "112");
        }
    }
}
