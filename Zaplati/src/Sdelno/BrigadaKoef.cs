/*
 * Holds one team's orders and each cadre's coefficients on them for piece-rate pay, and splits
 * each order's amount among the cadres. Constructing with a Brigada loads the orders, their link
 * rows and coefficients, and adds computed earnings. RazpredeliSumi then builds the shares into
 * sumiKadri, and ZapaziSumiDB writes per-cadre totals, so they must run in that order.
 * DobaviPorachka and IztriiPorachka keep lstPorachki, dicKoeficienti (keyed by order ID) and the
 * link rows in step, while KopiraiSlMesec copies everything inside a caller's transaction. The
 * shared-amount flag bObstaSuma changes how amounts are totalled and how new orders get
 * coefficients, and most database errors are shown in a message box and reported as false or -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Sdelno
{
    //Тази част e разширение на бригада, за сдълен труд.
    //Включва коефициенти и разпределение на суми по кадри в бригадата.
    public class BrigadaKoef
    {
        /// <summary>
        /// The team this object extends; its ID selects every row loaded and written here, and its
        /// kadri keys seed the coefficients of orders added without a shared amount.
        /// </summary>
        private Brigada csBrigada;
        /// <summary>
        /// Orders linked to the team, in load order; may end with a placeholder Porachka standing
        /// for the link row that has no order.
        /// </summary>
        private List<Porachka> lstPorachki;
        //по ключ Porachka.ID
        private Dictionary<int, PorachkaKoef> dicKoeficienti;
        /// <summary>
        /// True when the team's amount is shared by all its orders; read from bit 0x1 of
        /// brp_flagove, where each row read overwrites it so the last row loaded decides, and
        /// written back as that bit on every link insert.
        /// </summary>
        private bool bObstaSuma;
        //по ключ ID на кадър, после ID на порачка
        private Dictionary<int, Dictionary<int, BrigSumaDanni>> dicSumiKadri;

        /// <summary>
        /// Loads nothing from the database, unlike the constructor that takes a Brigada.
        /// </summary>
        public BrigadaKoef()
        {
            csBrigada = new Brigada();
            lstPorachki = new List<Porachka>();
            dicKoeficienti = new Dictionary<int, PorachkaKoef>();
            dicSumiKadri = new Dictionary<int, Dictionary<int, BrigSumaDanni>>();
        }

        //За връщане бригада, с коефициенти
        public BrigadaKoef(Brigada br)
        {
            lstPorachki = new List<Porachka>();
            dicKoeficienti = new Dictionary<int, PorachkaKoef>();
            dicSumiKadri = new Dictionary<int, Dictionary<int, BrigSumaDanni>>();
            csBrigada = br;
            // Loading happens at construction; a database error is only shown in a message box, so
            // the object can come back holding some or none of its orders and coefficients.
            ZarediPorachki();
        }

        public Brigada brigada
        {
            get { return csBrigada; }
            set { csBrigada = value; }
        }
        /// <summary>
        /// Returns the internal list itself; adding or removing through it bypasses dicKoeficienti
        /// and the database, which DobaviPorachka and IztriiPorachka keep in step.
        /// </summary>
        public List<Porachka> porachki
        {
            get { return lstPorachki; }
        }
        public bool obstaSuma
        {
            get { return bObstaSuma; }
            set { bObstaSuma = value; }
        }
        /// <summary>
        /// Empty until RazpredeliSumi runs.
        /// </summary>
        public Dictionary<int, Dictionary<int, BrigSumaDanni>> sumiKadri
        {
            get { return dicSumiKadri; }
        }
        /// <summary>
        /// Fills lstPorachki and dicKoeficienti from three queries on one connection, then adds
        /// earnings; the only caller is the Brigada constructor.
        /// </summary>
        private void ZarediPorachki()
        {
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            try
            {
                conn.Open();
                cmd.CommandText = "select porachka_id, porachka_nomer, porachka_opisanie, kl_id, porachka_flagove from sdelno_porachki where porachka_id in (select porachka_id from sdelno_brigadi_porachki where brig_id = " + csBrigada.ID.ToString() + ")";
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    lstPorachki.Add(new Porachka(rdr));
                }
                rdr.Close();

                foreach (Porachka por in lstPorachki)
                {
                    // Each row is one coefficient of one cadre on this order's link; sorting by
                    // kad_id puts a cadre's rows together, which the grouping below needs.
                    // Example: rows for kad_id 5, 5, 7 yield a list of two coefficients for cadre
                    // 5 and a list of one for cadre 7.
                    cmd.CommandText = "select sbp.brp_id, brp_suma, brp_flagove, kad_id, skn.koef_id, koeficient "
                        + "from sdelno_brigadi_porachki sbp inner join sdelno_brigada_koef sbk on sbp.brp_id = sbk.brp_id "
                        + "inner join sdelno_koef_nom skn on sbk.koef_id = skn.koef_id where sbp.porachka_id = " + por.ID.ToString()
                        + " and brig_id = " + csBrigada.ID.ToString() + " order by kad_id";
                    rdr = cmd.ExecuteReader();
                    PorachkaKoef pk = new PorachkaKoef();
                    List<KoeficientBrig> lstKoef = new List<KoeficientBrig>();
                    int iKadrID = -1;
                    while (rdr.Read())
                    {
                        int iKadID = (int)rdr[3];
                        // A new kad_id starts a fresh list; a cadre whose rows were not adjacent
                        // would reach Add with an existing key and throw.
                        if (iKadID != iKadrID)
                        {
                            lstKoef = new List<KoeficientBrig>();
                            pk.kadKoeficienti.Add(iKadID, lstKoef);
                            lstKoef.Add(new KoeficientBrig((int)rdr[4], (float)(decimal)rdr[5]));
                        }
                        else
                        {
                            lstKoef.Add(new KoeficientBrig((int)rdr[4], (float)(decimal)rdr[5]));
                        }
                        iKadrID = iKadID;
                        // The link id, extra amount and flag come from the link row, repeated on
                        // every joined row, so the last row's values stand.
                        pk.ID = (int)rdr[0];
                        pk.dopSuma = (decimal)rdr[1];
                        bObstaSuma = ((short)rdr[2] & (short)0x1) != 0;
                    }
                    // An order whose link has no coefficient rows gets no entry; later code checks
                    // ContainsKey for that case.
                    if (iKadrID != -1)
                    {
                        dicKoeficienti.Add(por.ID, pk);
                    }
                    rdr.Close();
                }

                //разглеждам и случая, в който нямам порачки.
                cmd.CommandText = "select sbp.brp_id, brp_suma, brp_flagove, kad_id, skn.koef_id, koeficient "
                    + "from sdelno_brigadi_porachki sbp inner join sdelno_brigada_koef sbk on sbp.brp_id = sbk.brp_id "
                    + "inner join sdelno_koef_nom skn on sbk.koef_id = skn.koef_id where sbp.porachka_id is null and brig_id = "
                    + csBrigada.ID.ToString() + " order by kad_id";
                // Same grouping for the team's link row with a null porachka_id, an amount not
                // tied to any order.
                rdr = cmd.ExecuteReader();
                PorachkaKoef pkFiktivni = new PorachkaKoef();
                List<KoeficientBrig> lstKoefFiktivni = new List<KoeficientBrig>();
                int iKadrIDFiktivni = -1;
                while (rdr.Read())
                {
                    int iKadIDFiktivni = (int)rdr[3];
                    if ((iKadIDFiktivni == -1) || (iKadIDFiktivni != iKadrIDFiktivni))
                    {
                        lstKoefFiktivni = new List<KoeficientBrig>();
                        pkFiktivni.kadKoeficienti.Add(iKadIDFiktivni, lstKoefFiktivni);
                        lstKoefFiktivni.Add(new KoeficientBrig((int)rdr[4], (float)(decimal)rdr[5]));
                    }
                    else
                    {
                        lstKoefFiktivni.Add(new KoeficientBrig((int)rdr[4], (float)(decimal)rdr[5]));
                    }
                    iKadrIDFiktivni = iKadIDFiktivni;
                    pkFiktivni.ID = (int)rdr[0];
                    pkFiktivni.dopSuma = (decimal)rdr[1];
                    bObstaSuma = ((short)rdr[2] & (short)0x1) != 0;
                }
                rdr.Close();
                // If such rows exist, a placeholder Porachka is appended and its coefficients are
                // stored under key 0.
                if (iKadrIDFiktivni != -1)
                {
                    //искам да има някоя порачка в списъка
                    lstPorachki.Add(new Porachka());
                    dicKoeficienti.Add(0, pkFiktivni);
                }

                // Earnings are read on the still-open connection and added to sumaZar of the
                // matching order, so several rows for one order accumulate. Example: rows of
                // 120.50 and 79.50 for order 12 add 200 to its sumaZar.
                List<BrigZarabotka> lstBrigZar = BrigZarabotka.ZarabotkiZaBrigada(csBrigada.ID, conn);
                for (int i = 0; i < lstBrigZar.Count; i++)
                {
                    for (int j = 0; j < lstPorachki.Count; j++)
                    {
                        if (lstBrigZar[i].porachka.ID == lstPorachki[j].ID && dicKoeficienti.ContainsKey(lstPorachki[j].ID))
                        {
                            // A listed order with no coefficient entry is skipped here.
                            dicKoeficienti[lstPorachki[j].ID].sumaZar += lstBrigZar[i].smetnataSuma;
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Any failure in the queries or the earnings read lands here; whatever was added
                // before it stays in the list and dictionary.
                MessageBox.Show(ex.Message, "BrigadaKoef::ZarediPorachki", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Copies the team, then every order link with its coefficients, inside the caller's
        /// transaction, reusing one command for every statement. csBrigada.KopiraiSlMesec runs
        /// before the try, so its exceptions reach the caller unchanged.
        /// </summary>
        public bool KopiraiSlMesec(SqlTransaction trans)
        {

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            //копирай бригадата
            csBrigada.KopiraiSlMesec(trans);

            //копирай разпределените суми по порачки за бригадата
            try
            {
                // Iterates dicKoeficienti rather than lstPorachki, so an order without
                // coefficients is not copied while the key-0 entry is.
                foreach (KeyValuePair<int, PorachkaKoef> a in dicKoeficienti)
                {
                    cmd.CommandText = "sp_InsertBrigadaPorachka";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The copied link starts with extra amount 0; this zeroes dopSuma of the
                    // in-memory object too, which the @suma parameter then reads back.
                    a.Value.dopSuma = 0;

                    cmd.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
                    cmd.Parameters.AddWithValue("@brigID", csBrigada.ID);
                    cmd.Parameters.AddWithValue("@porachkaID", a.Key);
                    cmd.Parameters.AddWithValue("@suma", dicKoeficienti[a.Key].dopSuma);
                    short flagove = 0;
                    if (bObstaSuma)
                    {
                        flagove |= 0x1;
                    }
                    cmd.Parameters.AddWithValue("@flagove", flagove);
                    cmd.ExecuteNonQuery();

                    // The new link id replaces the loaded one in memory, so after the copy this
                    // object refers to the new rows and the coefficient inserts below hang off it.
                    a.Value.ID = (int)cmd.Parameters["@id"].Value;
                    // Back to text for the plain inserts; left as StoredProcedure, the insert text
                    // would be taken as a procedure name.
                    cmd.CommandType = CommandType.Text;
                    // Parameters accumulate on the reused command, so each statement clears them
                    // first; a second @brigID would otherwise be added.
                    cmd.Parameters.Clear();
                    
                    foreach (KeyValuePair<int, List<KoeficientBrig>> b in a.Value.kadKoeficienti)
                    {
                        foreach (KoeficientBrig k in b.Value)
                        {
                            // One sdelno_brigada_koef row per coefficient per cadre, columns in
                            // table order: link, cadre, coefficient id, value.
                            cmd.CommandText = "insert into sdelno_brigada_koef values(@brpID, @kadID, @koefID, @koef)";
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@brpID", a.Value.ID);
                            cmd.Parameters.AddWithValue("@kadID", b.Key);
                            cmd.Parameters.AddWithValue("@koefID", k.ID);
                            cmd.Parameters.AddWithValue("@koef", k.koeficient);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    cmd.Parameters.Clear();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BrigadaKoef::KopiraiSlMesec(trans)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any failure is shown, then rethrown as PrikliuchvaneException so the caller sees
                // it; this method returns true or throws, never false.
                throw new PrikliuchvaneException("Грешка при прехвърлянето на бригадите!");
            }

            return true;
        }
        //връща 1-1 id-то, което след това ще се използва
        private int DobaviPorachkaDB(int porachkaID)
        {
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("sp_InsertBrigadaPorachka", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@brigID", csBrigada.ID);
            cmd.Parameters.AddWithValue("@porachkaID", porachkaID);
            cmd.Parameters.AddWithValue("@suma", dicKoeficienti[porachkaID].dopSuma);
            short flagove = 0;
            if (bObstaSuma)
            {
                flagove |= 0x1;
            }
            cmd.Parameters.AddWithValue("@flagove", flagove);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();

                return (int)cmd.Parameters["@id"].Value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BrigadaKoef::DobaviPorachkaDB(int)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Adds the order in memory first, then in the database, undoing the memory changes if the
        /// link insert fails. The order's ID must not already be a key, since Add would throw after
        /// the order was appended to the list.
        /// </summary>
        public bool DobaviPorachka(Porachka porachka)
        {
            lstPorachki.Add(porachka);

            // With a shared amount, the new order gets its own copy of the first order's
            // coefficients and extra amount.
            if ((dicKoeficienti.Count > 0) && bObstaSuma)
            {
                //взимам коефициенти от първата порачка, за по-бързо
                Dictionary<int, PorachkaKoef>.ValueCollection.Enumerator dval = dicKoeficienti.Values.GetEnumerator();
                // Dictionary enumeration order decides which entry is copied.
                dval.MoveNext();
                PorachkaKoef pkNova = new PorachkaKoef();
                pkNova.dopSuma = dval.Current.dopSuma;
                foreach (KeyValuePair<int, List<KoeficientBrig>> kk in dval.Current.kadKoeficienti)
                {
                    List<KoeficientBrig> lstKopie = new List<KoeficientBrig>();
                    foreach (KoeficientBrig k in kk.Value)
                    {
                        // Copies each coefficient, so later edits to the new order's values leave
                        // the source order unchanged.
                        lstKopie.Add(new KoeficientBrig(k.ID, k.koeficient));
                    }
                    pkNova.kadKoeficienti.Add(kk.Key, lstKopie);
                }
                dicKoeficienti.Add(porachka.ID, pkNova);
            }
            else
            {
                // Without a shared amount, each cadre of the team gets one entry per known
                // coefficient kind, made with the ID-only constructor. Example: 3 cadres and 2
                // kinds give 3 lists of 2.
                dicKoeficienti.Add(porachka.ID, new PorachkaKoef());
                foreach (int kad_id in csBrigada.kadri.Keys)
                {
                    dicKoeficienti[porachka.ID].kadKoeficienti.Add(kad_id, new List<KoeficientBrig>());
                    foreach (KoeficientBrig kob in KoeficientBrig.koeficienti.Values)
                    {
                        dicKoeficienti[porachka.ID].kadKoeficienti[kad_id].Add( new KoeficientBrig(kob.ID));
                    }
                }
                
            }

            // The database id is needed before Zapazi, which saves the coefficients under it.
            int newID = DobaviPorachkaDB(porachka.ID);
            if (newID < 0)
            {
                lstPorachki.Remove(porachka);
                dicKoeficienti.Remove(porachka.ID);
                return false;
            }
            // This sets the link id of the new order's own object.
            dicKoeficienti[porachka.ID].ID = newID;
            short flagove = 0;
            if (bObstaSuma)
            {
                flagove |= 0x1;
            }
            // Saves with the same flag bit the link was inserted with.
            dicKoeficienti[porachka.ID].Zapazi(flagove);


            // The earnings are added only to the new order; the other orders already have theirs
            // from the load.
            List<BrigZarabotka> lstBrigZar = BrigZarabotka.ZarabotkiZaBrigada(csBrigada.ID);
            for (int i = 0; i < lstBrigZar.Count; i++)
            {
                for (int j = 0; j < lstPorachki.Count; j++)
                {
                    // ReferenceEquals picks the exact object just added, not another entry with
                    // the same ID.
                    if (ReferenceEquals(lstPorachki[j], porachka) && lstBrigZar[i].porachka.ID == lstPorachki[j].ID)
                    {
                        dicKoeficienti[lstPorachki[j].ID].sumaZar += lstBrigZar[i].smetnataSuma;
                    }
                }
            }


            return true;
        }
        /// <summary>
        /// Removes the link row on its own connection; returns false after showing the error.
        /// </summary>
        private bool IztriiPorachkaDB(int porachkaID)
        {
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // Deletes by the link's brp_id; an order with no coefficient entry has no known brp_id,
            // so its link is found by team and order.
            if (dicKoeficienti.ContainsKey(porachkaID))
                cmd.CommandText = "delete from sdelno_brigadi_porachki where brp_id = " + dicKoeficienti[porachkaID].ID.ToString();
            else
            {
                cmd.CommandText = "delete from sdelno_brigadi_porachki where brig_id = @brig_id and porachka_id = @porachka_id";
                cmd.Parameters.AddWithValue("@brig_id", csBrigada.ID);
                cmd.Parameters.AddWithValue("@porachka_id", porachkaID);
            }
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BrigadaKoef::IztriiPorachkaDB(int)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }
        public bool IztriiPorachka(Porachka porachka)
        {
            // Database first: if the delete fails, the list and dictionary stay unchanged.
            if (!IztriiPorachkaDB(porachka.ID))
            {
                return false;
            }

            lstPorachki.Remove(porachka);
            dicKoeficienti.Remove(porachka.ID);

            return true;

        }

        /// <summary>
        /// Returns null for an unknown order instead of throwing.
        /// </summary>
        public PorachkaKoef KoeficientiZaPorachka(int porachkaID)
        {
            if (dicKoeficienti.ContainsKey(porachkaID))
            {
                return dicKoeficienti[porachkaID];
            }
            return null;
        }

        /// <summary>
        /// False for an order in porachki that has no coefficient entry.
        /// </summary>
        public bool SadarjaPorachka(int porachkaID)
        {
            return dicKoeficienti.ContainsKey(porachkaID);
        }

        /// <summary>
        /// With a shared amount, the first entry's obstaSuma is the team's amount and is returned
        /// once; otherwise all entries are added. Example: three orders at 100 give 100 shared and
        /// 300 not shared; no entries give 0.
        /// </summary>
        public Decimal SumaBrigada()
        {
            Decimal sum = 0;
            foreach (KeyValuePair<int, PorachkaKoef> kvp in dicKoeficienti)
            {
                if (bObstaSuma)
                {
                    return kvp.Value.obstaSuma;
                }
                else
                {
                    sum += kvp.Value.obstaSuma;
                }
            }
            return sum;
        }

        /// <summary>
        /// Splits each order's obstaSuma among its cadres in proportion to a per-cadre factor, the
        /// product of that cadre's coefficients, and rebuilds dicSumiKadri from scratch.
        /// </summary>
        public void RazpredeliSumi()
        {
            // Clearing is needed because adding the same order ID again for a cadre would throw on
            // a second run.
            dicSumiKadri.Clear();
            foreach (Porachka por in lstPorachki)
            {
                //коефициент по ID на кадър
                Dictionary<int, float> dicKadr = new Dictionary<int, float>();
                // An order missing from the dictionary gets no shares.
                if (dicKoeficienti.ContainsKey(por.ID))
                {
                    foreach (KeyValuePair<int, List<KoeficientBrig>> a in dicKoeficienti[por.ID].kadKoeficienti)
                    {
                        // A cadre with no coefficients keeps factor 1.
                        float koefs = 1;
                        for (int i = 0; i < a.Value.Count; i++)
                        {
                            if (a.Value[i].kBrojSlujiteli)
                            {
                                // Divides by the number of cadres on this order: with 4 cadres the
                                // factor is multiplied by 0.25.
                                koefs *= 1f / dicKoeficienti[por.ID].kadKoeficienti.Count;
                            }
                            else if (a.Value[i].kOtraboteniDni)
                            {
                                // Worked days over the cadre's working days in the month of
                                // Global.rabMesec, counted from day 1 to the month's last day.
                                // Example: 18 of 22 days multiplies by about 0.818.
                                int rdni = new Grafik(a.Key, Zaplati.ZPGlobal.Global.rabMesec).rabDni;
                                int otrd = KadarCollection.GetOtrDni(a.Key, 1, DateTime.DaysInMonth(Zaplati.ZPGlobal.Global.rabMesec.Year, Zaplati.ZPGlobal.Global.rabMesec.Month), Zaplati.ZPGlobal.Global.rabMesec);
                                koefs *= (float)otrd / rdni;
                            }
                            else
                            {
                                koefs *= a.Value[i].koeficient;
                            }
                        }

                        // Rounded to 3 decimals before summing, so the split uses the rounded
                        // factors.
                        koefs = (float)Math.Round(koefs, 3, MidpointRounding.AwayFromZero);
                        dicKadr.Add(a.Key, koefs);
                    }
                }
                Dictionary<int, float>.ValueCollection.Enumerator vals = dicKadr.Values.GetEnumerator();
                float sum = 0;
                while (vals.MoveNext())
                {
                    sum += vals.Current;
                }
                Decimal brojka;
                // With no factors, or all zero, every share is 0 instead of a division by zero.
                if (sum == 0)
                {
                    brojka = 0;
                }
                else
                {
                    // Amount per unit of factor. Example: obstaSuma 1000 with factors 1.0 and 1.5
                    // gives a sum of 2.5, 400 per unit, and shares of 400 and 600.
                    brojka = dicKoeficienti[por.ID].obstaSuma / (Decimal)sum;
                }
                foreach (KeyValuePair<int, float> a in dicKadr)
                {
                    BrigSumaDanni bs = new BrigSumaDanni();
                    bs.brigada = csBrigada.brigada;
                    bs.brigID = csBrigada.ID;
                    // Each share carries the order's whole amount; flag 1 marks a shared amount.
                    bs.brigSuma = dicKoeficienti[por.ID].obstaSuma;
                    bs.flagove = (short)(bObstaSuma ? 1 : 0);
                    bs.koef = a.Value;
                    bs.porachka = por.nomer;
                    bs.porachkaID = por.ID;
                    // Each share rounds to 2 decimals on its own, so shares need not add up to the
                    // amount: 100 over three factors of 1 gives 33.33 each, 99.99 in all.
                    bs.suma = Math.Round(brojka * (decimal)a.Value, 2, MidpointRounding.AwayFromZero);
                    if (dicSumiKadri.ContainsKey(a.Key))
                    {
                        dicSumiKadri[a.Key].Add(por.ID, bs);
                    }
                    else
                    {
                        dicSumiKadri.Add(a.Key, new Dictionary<int, BrigSumaDanni>());
                        dicSumiKadri[a.Key].Add(por.ID, bs);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each cadre's total over all orders to sdelno_brigadi_kadri for this team; without
        /// a prior RazpredeliSumi nothing is written and true is returned. Updates run one by one
        /// without a transaction, so after a failure the earlier cadres stay updated, and cadres
        /// absent from dicSumiKadri keep their stored value.
        /// </summary>
        public bool ZapaziSumiDB()
        {
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            try
            {
                conn.Open();
                foreach (KeyValuePair<int, Dictionary<int, BrigSumaDanni>> kvp in dicSumiKadri)
                {
                    Dictionary<int, BrigSumaDanni>.ValueCollection.Enumerator vals = kvp.Value.Values.GetEnumerator();
                    Decimal sum = 0;
                    while (vals.MoveNext())
                    {
                        sum += vals.Current.suma;
                    }
                    cmd.CommandText = String.Format("update sdelno_brigadi_kadri set sbk_smetnata_suma = @suma "
                        + "where brig_id = {0} and kad_id = {1}", csBrigada.ID, kvp.Key);
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@suma", sum);
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BrigadaKoef::ZapaziSumiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Loads each team and distributes its sums, so every returned object has sumiKadri filled,
        /// in the order of lstBrig.
        /// </summary>
        public static List<BrigadaKoef> KoeficientiBrigadi(List<Brigada> lstBrig)
        {
            List<BrigadaKoef> lstBrigKoef = new List<BrigadaKoef>();
            BrigadaKoef bkf;
            foreach (Brigada b in lstBrig)
            {
                bkf = new BrigadaKoef(b);
                bkf.RazpredeliSumi();
                lstBrigKoef.Add(bkf);
            }
            return lstBrigKoef;
        }

        //сделните суми на кадър по бригади за работния месец
        /// <summary>
        /// Sdelni sumi za kadyr
        /// </summary>
        /// <param name="kad_id">kadyr ID</param>
        /// <param name="rabMes">rab.mesec</param>
        /// <param name="conn">otvorena vryzka kym BD</param>
        /// <returns>dictionary: brigada>suma</returns>
        public static Dictionary<int, decimal> SumiZaKadar(int kad_id, DateTime rabMes, SqlConnection conn)
        {
            // Needs conn already open; it is neither opened nor closed here, and errors are not
            // caught.
            Dictionary<int, decimal> returnDi = new Dictionary<int, decimal>();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // Reads stored totals for the cadre on teams of the given working month; rows for the
            // same team are added together.
            cmd.CommandText = "select brig_id, sbk_smetnata_suma from sdelno_brigadi_kadri "
                + "where kad_id = "+kad_id.ToString() + " and brig_id in (select brig_id from sdelno_brigadi "
                + "where brig_rab_mesec = @rabMes) order by brig_id";
            cmd.Parameters.AddWithValue("@rabMes", rabMes.ToString("MM-dd-yyyy"));
            SqlDataReader rdr = cmd.ExecuteReader();
            int brig_id;
            while (rdr.Read())
            {
                brig_id = (int)rdr[0];
                if (!returnDi.ContainsKey(brig_id))
                {
                    returnDi.Add(brig_id, (decimal)rdr[1]);
                }
                else
                {
                    returnDi[brig_id] += (decimal)rdr[1];
                }
            }
            rdr.Close();
            return returnDi;
        }

        //vry6ta obekti BrigSumaDanni za kadyra ot vsichki brigadi
        public static List<BrigSumaDanni> SumiZaKadar(int kad_id, List<BrigadaKoef> lstBrigKoef)
        {
            // Collects the in-memory shares from RazpredeliSumi, one per team and order the cadre
            // has; teams without the cadre add nothing.
            List<BrigSumaDanni> lstSumi = new List<BrigSumaDanni>();

            for (int i=0; i<lstBrigKoef.Count; i++)
            {
                if (lstBrigKoef[i].sumiKadri.ContainsKey(kad_id))
                {
                    lstSumi.AddRange(lstBrigKoef[i].sumiKadri[kad_id].Values);
                }
            }

            return lstSumi;
        }
    }
}
