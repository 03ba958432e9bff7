/*
 * Keeps a Rekapt in memory as 42 slots, one per RekElementi index. Each slot maps a Kat_personal
 * nom to rows keyed by RekaptDanniKliuch and holding RekaptDanni values. The full constructor
 * finds the header row in rekapitulacii by five filter values and can fill the slots from
 * rekapt_pera. DobaviDB and ObnoviDB write that header and then have ZapisPera re-insert every row
 * under the same rec_id. RekaptString walks the slots in a fixed order and renders a fixed-width
 * text table, with optional per-category columns and a total column that ObstoZaRed sums across
 * categories. The + and - operators combine two instances slot by slot, category by category and
 * key by key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;

using Zaplati.ZPClasses;


namespace Zaplati.VedRecap
{
    /// <summary>
    /// The database methods take an optional SqlTransaction. When it is null they open and close
    /// their own connection built from ZPGlobal.Global.strPredprConn. When it is given they run on
    /// its connection and leave that connection open for the caller.
    /// </summary>
    public class Rekapt : OperaciiDB
    {
        /// <summary>
        /// A value below 1 means no stored header row: 0 from the parameterless constructor, or -1
        /// after a lookup that found nothing or failed. DobaviDB inserts in that case, ObnoviDB
        /// hands over to DobaviDB, and IztriiDB returns false.
        /// </summary>
        int iRec_id;
        /// <summary>
        /// Bound as a query parameter everywhere it is written or matched; a null value is sent as
        /// an empty string.
        /// </summary>
        string sZveno;
        /// <summary>
        /// Besides the database filter, it supplies the year for the PO reserve labels and the
        /// last-day date of the PO remainder line in RekaptString.
        /// </summary>
        DateTime dRabMesec;
        /// <summary>
        /// Stored in rec_korekcii and matched there as 1 for true and 0 for false.
        /// </summary>
        bool bKorekcii;
        /// <summary>
        /// Stored in rec_rodeni and matched there as the enum's integer value.
        /// </summary>
        FilterRodeni eRodeni;
        /// <summary>
        /// Stored in rec_flag and matched there as is; it is part of the five values Zaredi uses to
        /// find the header row.
        /// </summary>
        int iFlag;
        /// <summary>
        /// Outer list index is (int)RekElementi and is stored as rec_element. The middle key is a
        /// Kat_personal nom, stored as kgp_nom. The inner key is a pero id with a percent, and the
        /// value holds suma and stoinost.
        /// </summary>
        List<Dictionary<int, Dictionary<RekaptDanniKliuch, RekaptDanni>>> lstElementiRecap;

        /// <summary>
        /// Carries recID over as well, so saving the copy through DobaviDB routes to ObnoviDB and
        /// rewrites the same header row. Operators + and - build their result with this constructor
        /// and then modify what it holds.
        /// </summary>
        public Rekapt(Rekapt rek)
        {
            // Това е Copy construktor-а
            iRec_id = rek.recID;
            sZveno = rek.zveno;
            dRabMesec = rek.rabMesec;
            bKorekcii = rek.korekcii;
            eRodeni = rek.rodeni;
            iFlag = rek.flag;
            // The slot structure comes from ZPGlobal.Kopirane<...>.Kopirai applied to rek's
            // elementi, not from assigning the field directly.
            lstElementiRecap = ZPGlobal.Kopirane<List<Dictionary<int, Dictionary<RekaptDanniKliuch, RekaptDanni>>>>.Kopirai(rek.elementi);
        }

        /// <summary>
        /// Builds the empty shape without any database access. recID stays 0, zveno stays null, and
        /// the filters keep their default values.
        /// </summary>
        public Rekapt()
        {
            lstElementiRecap = new List<Dictionary<int, Dictionary<RekaptDanniKliuch, RekaptDanni>>>();

            // Creates indexes 0 to 41. A RekElementi or a stored rec_element outside that range
            // makes the list indexer throw ArgumentOutOfRangeException.
            for (int i = 0; i < 42; i++)
            {
                lstElementiRecap.Add(new Dictionary<int, Dictionary<RekaptDanniKliuch, RekaptDanni>>());
            }

            // Kat_personal.PopalniListControl is handed this empty list, and the loops below read
            // nom from each entry it then holds.
            List<Kat_personal> lstKatPers = new List<Kat_personal>();
            // Every category nom becomes a key in every slot. A repeated nom would make
            // Dictionary.Add throw ArgumentException during construction.
            Kat_personal.PopalniListControl(lstKatPers);

            for (int i = 0; i < lstElementiRecap.Count; i++)
            {
                for (int j = 0; j < lstKatPers.Count; j++)
                {
                    // За всички категории добавяме речниците
                    lstElementiRecap[i].Add(lstKatPers[j].nom, new Dictionary<RekaptDanniKliuch, RekaptDanni>());
                }
            }
        }

        /// <summary>
        /// With zaredi false only the header id is fetched, and recID is -1 when no row matches.
        /// With zaredi true every stored row is also loaded into the slots prepared below.
        /// </summary>
        public Rekapt(string zv, DateTime mes, bool kor, FilterRodeni Rodeni, int fl, bool zaredi)
        {
            sZveno = zv;
            dRabMesec = mes;
            bKorekcii = kor;
            eRodeni = Rodeni;
            iFlag = fl;

            // Same 42-slot, all-categories shape as the parameterless constructor; Zaredi depends
            // on it being complete.
            lstElementiRecap = new List<Dictionary<int, Dictionary<RekaptDanniKliuch, RekaptDanni>>>();

            for (int i = 0; i < 42; i++)
            {
                lstElementiRecap.Add(new Dictionary<int, Dictionary<RekaptDanniKliuch, RekaptDanni>>());
            }

            // Добавяме категоряитле в речникa
            List<Kat_personal> lstKatPers = new List<Kat_personal>();
            // Categories come from the same source as in the parameterless constructor, so both
            // constructors produce identical keys.
            Kat_personal.PopalniListControl(lstKatPers);

            for (int i = 0; i < lstElementiRecap.Count; i++)
            {
                for (int j = 0; j < lstKatPers.Count; j++)
                {
                    // За всички категории добавяме речниците
                    lstElementiRecap[i].Add(lstKatPers[j].nom, new Dictionary<RekaptDanniKliuch, RekaptDanni>());
                }
            }
            // Must run after the category dictionaries exist. Zaredi writes through
            // lstElementiRecap[rec_element][kgp_nom], which throws KeyNotFoundException for a
            // category missing here; Zaredi's own catch then handles it.
            Zaredi(zaredi);
        }

        /// <summary>
        /// Read-only from outside; only Zaredi and DobaviDB assign it.
        /// </summary>
        public int recID
        {
            get { return iRec_id; }
        }

        public DateTime rabMesec
        {
            get
            {
                return dRabMesec;
            }

            set
            {
                dRabMesec = value;
            }
        }

        public FilterRodeni rodeni
        {
            get
            {
                return eRodeni;
            }
            set
            {
                eRodeni = value;
            }
        }

        public int flag
        {
            get
            {
                return iFlag;
            }
            set
            {
                iFlag = value;
            }
        }

        public string zveno
        {
            get
            {
                return sZveno;
            }
            set
            {
                sZveno = value;
            }
        }

        public bool korekcii
        {
            get
            {
                return bKorekcii;
            }
            set
            {
                bKorekcii = value;
            }
        }

        /// <summary>
        /// The getter hands out the live list, so changes through it change this object.
        /// </summary>
        public List<Dictionary<int, Dictionary<RekaptDanniKliuch, RekaptDanni>>> elementi
        {
            get
            {
                return lstElementiRecap;
            }

            // Replacing the list skips the 42-slot, all-categories shape the constructors build.
            // The indexers, Redove and RekaptString index it as if that shape were present.
            set
            {
                lstElementiRecap = value;
            }
        }

        /// <summary>
        /// Returns one category's row dictionary in one slot, or null when that category is absent.
        /// The slot index itself is not range-checked here.
        /// </summary>
        public Dictionary<RekaptDanniKliuch, RekaptDanni> this[RekElementi el, int kgp]
        {
            get
            {
                // ContainsKey guards only the category key; the list index (int)el can still throw
                // for a value outside 0..41.
                if (lstElementiRecap[(int)el].ContainsKey(kgp))
                {
                    return lstElementiRecap[(int)el][kgp];
                }

                return null;
            }
        }

        /// <summary>
        /// The getter returns null for a missing category or a missing key, and RekaptString
        /// replaces that null with a zero RekaptDanni.
        /// </summary>
        public RekaptDanni this[RekElementi el, int kgp, RekaptDanniKliuch kl]
        {
            get
            {
                // Both lookups are checked, so a read never throws for a missing category or key,
                // only for a bad slot index.
                if (lstElementiRecap[(int)el].ContainsKey(kgp))
                {
                    if (lstElementiRecap[(int)el][kgp].ContainsKey(kl))
                    {
                        return lstElementiRecap[(int)el][kgp][kl];
                    }

                    return null;
                }

                return null;
            }
            // The setter creates no category. A missing category throws KeyNotFoundException,
            // while a missing key is simply added by the dictionary indexer.
            set
            {
                // Used by operator + and - to write back a combined row under a key already
                // present.
                lstElementiRecap[(int)el][kgp][kl] = value;
            }
        }

        /// <summary>
        /// Списък от категориите
        /// </summary>
        public List<int> kategorii
        {
            // Returns a fresh list, so callers may sort it without reordering any dictionary.
            get
            {
                List<int> list = new List<int>();

                // Reads slot 0 only. A category present in other slots but not in slot 0 is not
                // listed, and Redove and RekaptString will not show it.
                list.AddRange(lstElementiRecap[0].Keys);

                return list;
            }
        }

        /// <summary>
        /// Finds the header id from the five filter values. When zaredi is true it then reads every
        /// rekapt_pera row of that id into the slot named by rec_element and the category named by
        /// kgp_nom.
        /// </summary>
        private void Zaredi(bool zaredi)
        {
            // A private connection, independent of any transaction; it is always closed in the
            // finally block.
            SqlConnection con = new SqlConnection(ZPGlobal.Global.strPredprConn);
            SqlCommand com = new SqlCommand();
            com.Connection = con;
            // Korekcii, rodeni and flag are written into the SQL text as integers, with true
            // becoming 1. Zveno and the month go in as parameters, the same split ObnoviDB uses
            // when it writes them.
            com.CommandText = String.Format("select rec_id from rekapitulacii where rec_zveno = @zveno and rec_rab_mesec = @mesec and rec_korekcii = {0} and rec_rodeni = {1} and rec_flag = {2}",
                bKorekcii ? 1 : 0, (int)eRodeni, iFlag);
            // Null zveno is matched as an empty string, which is also how DobaviDB and ObnoviDB
            // store it.
            com.Parameters.AddWithValue("@zveno", sZveno ?? "");
            com.Parameters.AddWithValue("@mesec", dRabMesec.Date);
            // Any failure from here on, including parse errors and dictionary errors, ends in the
            // catch with recID set to -1.
            try
            {
                con.Open();
                object res = com.ExecuteScalar();

                // ExecuteScalar returns null when no header row matches, and recID -1 then marks
                // the object as not stored.
                if (res == null)
                {
                    iRec_id = -1;
                    return;
                }
                // When several header rows match, ExecuteScalar yields the first one's rec_id.
                iRec_id = int.Parse(res.ToString());

                // Only the id lookup is needed for callers that later save the object: with zaredi
                // false the slots stay empty.
                if (!zaredi)
                    return;

                // Зареди пера и суми
                com.CommandText = "select * from rekapt_pera where rec_id = " + iRec_id;

                // Reuses the same command and connection, so the @zveno and @mesec parameters stay
                // attached but are not referenced by this query.
                SqlDataReader rdr = com.ExecuteReader();

                while (rdr.Read())
                {
                    int kgp_nom;
                    int rec_element;
                    RekaptDanniKliuch rek_kliuch;
                    RekaptDanni rek_danni;

                    // Each column is parsed from its string form instead of being read as a typed
                    // value.
                    kgp_nom = int.Parse(rdr["kgp_nom"].ToString());
                    rec_element = int.Parse(rdr["rec_element"].ToString());
                    // The key is rebuilt from pero_id and rec_pero_procent, which is exactly what
                    // ZapisPera stores as pero_id and procent.
                    rek_kliuch = new RekaptDanniKliuch(int.Parse(rdr["pero_id"].ToString()),
                                                       decimal.Parse(rdr["rec_pero_procent"].ToString()));
                    // rec_pero_danni passes through float and is truncated toward zero by the int
                    // cast, so a stored 3.7 becomes stoinost 3.
                    rek_danni = new RekaptDanni(decimal.Parse(rdr["rec_pero_suma"].ToString()),
                                                (int)float.Parse(rdr["rec_pero_danni"].ToString()));

                    // Add throws for a key already present in that category. Together with the
                    // slot and category lookups, any of these failures reaches the catch, which
                    // sets recID to -1 while rows read so far stay in the slots.
                    lstElementiRecap[rec_element][kgp_nom].Add(rek_kliuch, rek_danni);
                }

            }
            catch (Exception e)
            {
                // The error is shown in a message box and not rethrown, so a caller sees only
                // recID -1.
                MessageBox.Show(e.Message, "Rekapt::Zaredi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iRec_id = -1;
            }
            finally
            {
                // Runs on success, on the early returns and after the catch, so the private
                // connection never stays open.
                con.Close();
            }


        }
        
        /// <summary>
        /// Sums one key across every category of a slot with RekaptDanni's + operator, starting
        /// from a zero row. A key missing everywhere therefore yields a zero row, never null.
        /// Example: sums of 100.00 in category 1 and 50.00 in category 3 give 150.00.
        /// </summary>
        RekaptDanni ObstoZaRed(RekElementi el, RekaptDanniKliuch rdk)
        {
            // The zero starting row makes the result safe to call Nulevi() and read suma on, which
            // every section of RekaptString does without a null check.
            RekaptDanni res = new RekaptDanni(0, 0);

            // Iterates the dictionaries of all categories in the slot, whether or not RekaptString
            // shows that category's column.
            foreach (Dictionary<RekaptDanniKliuch, RekaptDanni> dict in lstElementiRecap[(int)el].Values)
            {
                if (dict.ContainsKey(rdk))
                {
                    res += dict[rdk];
                }
            }

            // The total column of a report line is this cross-category value, not the sum of the
            // printed cells.
            return res;
        }

        /// <summary>
        /// Collects the distinct keys used in slot el by the categories listed in slot 0, sorted by
        /// the key type's default comparison. Each key becomes one report line of that section.
        /// </summary>
        List<RekaptDanniKliuch> Redove(RekElementi el)
        {
            List<RekaptDanniKliuch> list = new List<RekaptDanniKliuch>();

            // Category numbers come from slot 0 only, the same list RekaptString builds its
            // columns from.
            List<int> lstKateg = this.kategorii;
            for (int i = 0; i < lstKateg.Count; i++)
            {
                // Adds an empty dictionary for a category missing from this slot, so the
                // two-argument indexer below never returns null. This changes the object while a
                // report is being built.
                if (!lstElementiRecap[(int)el].ContainsKey(lstKateg[i]))
                {
                    lstElementiRecap[(int)el].Add(lstKateg[i], new Dictionary<RekaptDanniKliuch, RekaptDanni>());
                }

                // Keys are merged across categories so that a pero used by any category gets a
                // line.
                foreach (RekaptDanniKliuch rek in this[el, lstKateg[i]].Keys)
                {
                    if (!list.Contains(rek))
                    {
                        list.Add(rek);
                    }
                }
            }
            // Order is that of RekaptDanniKliuch's own comparison. The PO reserve section later
            // reorders its list by procent.
            list.Sort();

            return list;
        }

        /// <summary>
        /// Builds the whole table as one string and returns the header width through ant_shirina.
        /// bKatPers adds a 21-character column per shown category before the total column. bOsd
        /// adds an OsD line before each OsVn line, and bNulevi keeps rows whose values are all
        /// zero. bNCC19 and bRezervaPO switch on their sections, and razredka puts that many extra
        /// line breaks before each printed row.
        /// </summary>
        public string RekaptString(bool bKatPers, bool bOsd, bool bNulevi, bool bNCC19, bool bRezervaPO, int razredka, out int ant_shirina)
        {
            // Everything is appended to this one string in report order; the method has no other
            // output.
            string line = "";
            string s_borders = "";

            int j;

            // Width of one category or total column. Each value cell "{0,4} {1,12:F2} лв." is 4 +
            // 1 + 12 + 4 = 21 characters, and the count cells end in four spaces instead of " лв."
            // to keep that width.
            int iShirina = 21;

            // Header starts with the code and name columns. Row labels are cut to at most 35
            // characters so they fit their 36-wide name field.
            s_borders = String.Format("Код.{0,-36}", " Наименование");

            // One mutable key object serves every fixed total lookup below. Each use sets peroID
            // first and relies on procent being 0, which holds until the PO remainder replaces the
            // object with another procent-0 key.
            RekaptDanniKliuch rdk = new RekaptDanniKliuch(1, 0);
            RekaptDanni rd = null;

            // Sorted ascending, so the category columns appear in nom order and lstKatPers[0] is
            // the lowest nom.
            List<int> lstKatPers = kategorii;
            // Sorting the copy from kategorii leaves the slot dictionaries untouched.
            lstKatPers.Sort();

            Dictionary<int, bool> dictKatPersShown = new Dictionary<int, bool>();
            // За да скрием колоните с нулеви стойности

            for (j = 0; j < lstKatPers.Count; j++)
            {
                // A category gets a column when any of three totals is non-zero: key 23 in
                // NACH_Vsichko, key 25 in UDR_Vsichko or key 28 in BroiKad. After the third check
                // every listed category has an entry, so later dictKatPersShown lookups never
                // throw.
                rdk.peroID = 23;
                rd = this[RekElementi.NACH_Vsichko, lstKatPers[j], rdk];
                if (!(rd == null) && !rd.Nulevi())
                    dictKatPersShown[lstKatPers[j]] = true;

                // Only sets true; a false entry is written solely by the third check and never
                // overwrites an earlier true.
                rdk.peroID = 25;
                rd = this[RekElementi.UDR_Vsichko, lstKatPers[j], rdk];
                if (!(rd == null) && !rd.Nulevi())
                    dictKatPersShown[lstKatPers[j]] = true;

                // The else-if adds false only when neither earlier check added true, so a category
                // stays shown once any total qualifies.
                rdk.peroID = 28;
                rd = this[RekElementi.BroiKad, lstKatPers[j], rdk];
                if (!(rd == null) && !rd.Nulevi())
                    dictKatPersShown[lstKatPers[j]] = true;
                else if (!dictKatPersShown.ContainsKey(lstKatPers[j]))
                    dictKatPersShown[lstKatPers[j]] = false;
            }

            // Without bKatPers the header carries only the code, name and total columns, and every
            // section prints totals only.
            if (bKatPers)
            {
                for (j = 0; j < lstKatPers.Count; j++)
                {
                    if (!dictKatPersShown[lstKatPers[j]])
                        continue;

                    // A Kat_personal is constructed per shown category just to read its ime for
                    // the header.
                    Kat_personal kat_pers = new Kat_personal(lstKatPers[j]);
                    // Names are centred in 21 characters, the same width as every value cell
                    // beneath them.
                    s_borders += ZPGlobal.ObstiFunkcii.CenterText(kat_pers.ime, iShirina);
                }
            }
            // The total column header is always present, whatever bKatPers is.
            s_borders += ZPGlobal.ObstiFunkcii.CenterText("Общо", iShirina);

            // ant_shirina is the header length. The opening and closing dash rules use the same
            // count.
            ant_shirina = s_borders.Length;


            // Only the header and the first rule are on fixed lines; every data row below begins
            // with its own "\r\n".
            line += "\r\n" + s_borders + "\r\n";

            // Draws one dash per header character, so a wider header from more shown categories
            // lengthens the rule.
            for (j = 0; j < s_borders.Length; j++)
            {
                line += "-";
            }

            List<RekaptDanniKliuch> list;

            // Lines of the first section come from the union of FRZ keys over all listed
            // categories.
            list = Redove(RekElementi.FRZ);

            for (int i = 0; i < list.Count; i++)
            {
                // The total column value is computed first because it decides whether the whole
                // line is printed.
                rd = ObstoZaRed(RekElementi.FRZ, list[i]);

                // A line is dropped when its cross-category total is all zero, even if bKatPers
                // would show non-zero cells; bNulevi keeps such lines anyway.
                if (rd.Nulevi() && !bNulevi)
                    continue;

                // razredka adds blank lines before each printed row; 0 gives a dense table.
                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                // A Pero is constructed from the key's peroID to get its code, name and sumira
                // flag.
                Pero per;
                per = new Pero(list[i].peroID);

                // A false sumira puts '~' in place of the space after the code, so the label keeps
                // the same width.
                if (per.sumira)
                {
                    // Names longer than 35 characters are cut to 35 so that at least one space
                    // separates them from the first value cell.
                    line += String.Format("\r\n{0,3}. {1,-36}", per.kodPero, per.imePero.Length > 35 ? per.imePero.Remove(35) : per.imePero);
                }
                else
                {
                    // Same label width as the sumira branch; only the separator character differs.
                    line += String.Format("\r\n{0,3}.~{1,-36}", per.kodPero, per.imePero.Length > 35 ? per.imePero.Remove(35) : per.imePero);
                }

                // The category cells are filled in the sorted column order, skipping hidden
                // categories.
                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        // Looks up this category's own row for the current key, not the summed
                        // one.
                        RekaptDanni redKat = this[RekElementi.FRZ, lstKatPers[j], list[i]];

                        // A category without this key prints a zero cell instead of leaving a gap
                        // in the column.
                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        // Detail lines show stoinost before the amount, while total lines below
                        // put an empty string in that place.
                        line += String.Format("{0, 4} {1, 12:F2} лв.", redKat.stoinost, redKat.suma);
                    }
                }

                // The last cell is the ObstoZaRed total, summed over all categories including
                // hidden ones.
                line += String.Format("{0, 4} {1, 12:F2} лв.", rd.stoinost, rd.suma);
            }

            // Blank line before the FRZ total block.
            line += "\r\n";

            // Fixed key 1 with procent 0 selects the FRZ_Vsichko total. Only its total column is
            // explicitly rounded to two places away from zero, while per-category cells are
            // formatted as they are.
            rdk.peroID = 1;
            rd = ObstoZaRed(RekElementi.FRZ_Vsichko, rdk);

            // Totals are printed when non-zero or when bNulevi asks for zero lines too.
            if (!rd.Nulevi() || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                // Total labels have no code, so a five-space indent takes the place of the "NNN. "
                // prefix and keeps the name column aligned.
                line += String.Format("\r\n{0,5}{1,-36}", "", "Всичко ФРЗ");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.FRZ_Vsichko, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                // Rounds away from zero before F2 formatting, so a midpoint such as 10.005 prints
                // as 10.01.
                line += String.Format("{0, 4} {1, 12:F2} лв.", "", System.Math.Round(rd.suma, 2, MidpointRounding.AwayFromZero));
            }

            // These blank lines are emitted even when the women's total below is skipped.
            for (int i = 0; i < razredka; i++)
                line += "\r\n";

            // Key 2 with procent 0 selects the FRZ_Vsichko_jeni total.
            rdk.peroID = 2;
            rd = ObstoZaRed(RekElementi.FRZ_Vsichko_jeni, rdk);

            // No razredka loop inside this block, because the one just above already added the
            // spacing.
            if (!rd.Nulevi() || bNulevi)
            {
                line += String.Format("\r\n{0,5}{1,-36}", "", "Всичко ФРЗ жени");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.FRZ_Vsichko_jeni, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            // In this slot peroID holds a Vid_osiguren code, not a pero id.
            list = Redove(RekElementi.FRZ_VOkod);

            for (int i = 0; i < list.Count; i++)
            {
                // Same skip rule as the FRZ lines: an all-zero total drops the line unless
                // bNulevi.
                rd = ObstoZaRed(RekElementi.FRZ_VOkod, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                Vid_osiguren vo;

                // A Vid_osiguren is constructed from the key's peroID to get its name.
                vo = new Vid_osiguren(list[i].peroID);

                string s_vidOs;

                // An empty name falls back to "Вид осигурен код " followed by the number, so the
                // line never has a blank label.
                s_vidOs = vo.ime == "" ? "Вид осигурен код " + list[i].peroID : vo.ime;
                line += String.Format("\r\n{0,5}{1,-36}", "", s_vidOs);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.FRZ_VOkod, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            // The extra line break is added only without bOsd, because with bOsd every OsD line
            // already starts with "\r\n\r\n".
            if (!bOsd)
                line += "\r\n";

            // Each FRZ_OsVn key yields a "procent% от name" line. With bOsd it first yields a line
            // from FRZ_OsD under the same key, and that line prints even if its own values are
            // zero, since only the OsVn total decides.
            list = Redove(RekElementi.FRZ_OsVn);

            for (int i = 0; i < list.Count; i++)
            {
                // The skip test uses only the FRZ_OsVn total; the matching FRZ_OsD values never
                // hide or show a line.
                rd = ObstoZaRed(RekElementi.FRZ_OsVn, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                string s_peroNaz = "";

                Pero per;
                per = new Pero(list[i].peroID);

                // The OsD line and its cells are emitted only with bOsd; without it the section
                // shows the OsVn lines alone.
                if (bOsd)
                {
                    // Names up to 28 characters get " procent%" appended, so a 20-character name
                    // with procent 8 reads "name 8%". Longer names are cut to 28 characters and
                    // shown without the percent.
                    s_peroNaz = per.imePero.Length <= 28 ? per.imePero + " " + list[i].procent + "%" : per.imePero.Remove(28);

                    line += String.Format("\r\n\r\n{0,5}{1,-36}", "", s_peroNaz);

                    RekaptDanni red;
                    // The OsD total is summed with the OsVn key, so OsD rows are expected under
                    // the same pero and percent.
                    red = ObstoZaRed(RekElementi.FRZ_OsD, list[i]);

                    if (bKatPers)
                    {
                        for (int k = 0; k < lstKatPers.Count; k++)
                        {
                            if (!dictKatPersShown[lstKatPers[k]])
                                continue;

                            RekaptDanni redKat = this[RekElementi.FRZ_OsD, lstKatPers[k], list[i]];

                            if (redKat == null)
                            {
                                redKat = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                }

                // The percent is put in front before cutting to 35 characters, so a long name
                // loses its end, never the percent.
                s_peroNaz = list[i].procent + "% от " + per.imePero;
                line += String.Format("\r\n{0,5}{1,-36}", "", s_peroNaz.Length > 35 ? s_peroNaz.Remove(35) : s_peroNaz);
                
                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.FRZ_OsVn, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            // Blank line before the optional PO and NCC19 sections.
            line += "\r\n";


            // The PO reserve block is printed only when bRezervaPO is true. It lists reserve lines
            // and then the remainder line.
            if (bRezervaPO)
            {
                // Lines come from every PO_Rezerva key, then get reordered below.
                list = Redove(RekElementi.PO_Rezerva);

                // Сортираме списъка
                for (int i = 0; i < list.Count - 1; ++i)
                    for (int k = 0; k < list.Count - 1; ++k)
                        if (list[k + 1].procent < list[k].procent)
                        {
                            // Bubble-sort swap through a fresh key. Only a strictly smaller
                            // procent swaps, so keys with equal procent keep the order Redove gave
                            // them.
                            RekaptDanniKliuch rdkKopie = new RekaptDanniKliuch(list[k].peroID, list[k].procent);
                            list[k] = list[k + 1];
                            list[k + 1] = rdkKopie;
                        }



                // Lines are printed in the procent order just produced.
                for (int i = 0; i < list.Count; i++)
                {
                    rd = ObstoZaRed(RekElementi.PO_Rezerva, list[i]);

                    if (rd.Nulevi() && !bNulevi)
                        continue;

                    for (int t = 0; t < razredka; t++)
                        line += "\r\n";

                    string s_gg;

                    // procent serves as a year offset here. A value of 9 gets a fixed label, and
                    // any other value is subtracted from rabMesec's year, so procent 2 names the
                    // year two before it.
                    if (list[i].procent == 9)
                    {
                        s_gg = "Резерва ПО 2009г.";
                    }
                    else
                    {
                        // The cast to int drops any fraction of procent before the subtraction.
                        s_gg = "Резерва ПО " + (rabMesec.Year - (int)list[i].procent).ToString() + "г.";
                    }

                    line += String.Format("\r\n{0,5}{1,-36}", "", s_gg);
                    if (bKatPers)
                    {
                        for (j = 0; j < lstKatPers.Count; j++)
                        {
                            if (!dictKatPersShown[lstKatPers[j]])
                                continue;

                            RekaptDanni red = this[RekElementi.PO_Rezerva, lstKatPers[j], list[i]];

                            if (red == null)
                            {
                                red = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", red.stoinost, red.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", rd.stoinost, rd.suma);
                }
                // Остатък НПО към dd.mm.yyyy
                rdk = new RekaptDanniKliuch(37, 0);
                // The remainder is printed after the reserve lines, inside the same bRezervaPO
                // block.
                rd = ObstoZaRed(RekElementi.PO_Ostatak, rdk);

                // Shown when non-zero or when bNulevi asks for zero lines.
                if (!rd.Nulevi() || bNulevi)
                {
                    for (j = 0; j < razredka; j++)
                        line += "\r\n";

                    // Dated on the last day of the working month. DateTime.DaysInMonth gives 29
                    // for February of a leap year, so that month prints "29.02." followed by its
                    // year.
                    String s_gg = "Остатък НПО към " +
                        new DateTime(rabMesec.Year, rabMesec.Month, DateTime.DaysInMonth(rabMesec.Year, rabMesec.Month)).ToString("dd.MM.yyyy") + "г.";

                    // Uses the same five-space indent as the other total labels.
                    line += String.Format("\r\n{0,5}{1,-36}", "", s_gg);
                    if (bKatPers)
                    {
                        for (j = 0; j < lstKatPers.Count; j++)
                        {
                            if (!dictKatPersShown[lstKatPers[j]])
                                continue;

                            RekaptDanni red = this[RekElementi.PO_Ostatak, lstKatPers[j], rdk];

                            if (red == null)
                            {
                                red = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", red.stoinost, red.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", rd.stoinost, rd.suma);
                }

            }

            // The NCC19 block repeats the FRZ_OsVn layout with the NCC19_OsVn and NCC19_OsD slots,
            // and is printed only when bNCC19 is true.
            if (bNCC19)
            {
                // Same spacing rule as before the FRZ insurance lines: with bOsd the OsD lines
                // bring their own blank line.
                if (!bOsd)
                    line += "\r\n";

                // Keys come from NCC19_OsVn; the OsD values are looked up with those same keys.
                list = Redove(RekElementi.NCC19_OsVn);

                for (int i = 0; i < list.Count; i++)
                {
                    rd = ObstoZaRed(RekElementi.NCC19_OsVn, list[i]);

                    if (rd.Nulevi() && !bNulevi)
                        continue;

                    for (int t = 0; t < razredka; t++)
                        line += "\r\n";

                    string s_peroNaz = "";

                    Pero per;
                    per = new Pero(list[i].peroID);

                    // Without bOsd the NCC19_OsD slot is not read at all.
                    if (bOsd)
                    {
                        // Same 28-character rule as in the FRZ insurance lines.
                        s_peroNaz = per.imePero.Length <= 28 ? per.imePero + " " + list[i].procent + "%" : per.imePero.Remove(28);

                        line += String.Format("\r\n\r\n{0,5}{1,-36}", "", s_peroNaz);

                        RekaptDanni red;
                        // The OsD total is read with the OsVn key, in the same way as the FRZ
                        // section does.
                        red = ObstoZaRed(RekElementi.NCC19_OsD, list[i]);

                        if (bKatPers)
                        {
                            for (int k = 0; k < lstKatPers.Count; k++)
                            {
                                if (!dictKatPersShown[lstKatPers[k]])
                                    continue;

                                RekaptDanni redKat = this[RekElementi.NCC19_OsD, lstKatPers[k], list[i]];

                                if (redKat == null)
                                {
                                    redKat = new RekaptDanni(0, 0);
                                }

                                line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                            }
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }

                    // Percent in front, then cut to 35 characters, as in the FRZ insurance lines.
                    s_peroNaz = list[i].procent + "% от " + per.imePero;
                    line += String.Format("\r\n{0,5}{1,-36}", "", s_peroNaz.Length > 35 ? s_peroNaz.Remove(35) : s_peroNaz);

                    if (bKatPers)
                    {
                        for (j = 0; j < lstKatPers.Count; j++)
                        {
                            if (!dictKatPersShown[lstKatPers[j]])
                                continue;

                            RekaptDanni redKat = this[RekElementi.NCC19_OsVn, lstKatPers[j], list[i]];

                            if (redKat == null)
                            {
                                redKat = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
                }
            }

            // Blank line before the KT222 section, printed whatever the optional sections did.
            line += "\r\n";

            // A plain section: code, name, and stoinost with amount per cell, with no '~' marker
            // whatever sumira is.
            list = Redove(RekElementi.KT222);
            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.KT222, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                Pero per;
                per = new Pero(list[i].peroID);

                // The name is cut to 35 characters as in the FRZ lines.
                line += String.Format("\r\n{0,3}. {1,-36}", per.kodPero, per.imePero.Length > 35 ? per.imePero.Remove(35) : per.imePero);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.KT222, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", redKat.stoinost, redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", rd.stoinost, rd.suma);
            }

            line += "\r\n";


            // Key 7 with procent 0 selects the KT222_Vsichko total.
            rdk.peroID = 7;
            rd = ObstoZaRed(RekElementi.KT222_Vsichko, rdk);
            // Same condition as the other totals, written with == false.
            if (rd.Nulevi() == false || bNulevi)
            {
                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                line += String.Format("\r\n{0,5}{1,-36}", "", "Всичко по чл. 222 ал. 1");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.KT222_Vsichko, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            // With bOsd the OsD lines bring their own extra break, so this break is added only
            // without it.
            if (!bOsd)
                line += "\r\n";


            // KT222 insurance lines follow the same OsVn/OsD pattern, with KT222_OsD supplying the
            // optional first line.
            list = Redove(RekElementi.KT222_OsVn);


            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.KT222_OsVn, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                string s_peroNaz = "";

                Pero per;
                per = new Pero(list[i].peroID);


                // The KT222_OsD slot is read only when bOsd is true.
                if (bOsd)
                {
                    s_peroNaz = per.imePero.Length <= 28 ? per.imePero + " " + list[i].procent + "%" : per.imePero.Remove(28);

                    line += String.Format("\r\n\r\n{0,5}{1,-36}", "", s_peroNaz);

                    RekaptDanni red;
                    // The OsD total is read with the OsVn key, so an OsD row stored under another
                    // key is never shown.
                    red = ObstoZaRed(RekElementi.KT222_OsD, list[i]);

                    if (bKatPers)
                    {
                        for (int k = 0; k < lstKatPers.Count; k++)
                        {
                            if (!dictKatPersShown[lstKatPers[k]])
                                continue;


                            RekaptDanni redKat = this[RekElementi.KT222_OsD, lstKatPers[k], list[i]];

                            if (redKat == null)
                            {
                                redKat = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                }

                s_peroNaz = list[i].procent + "% от " + per.imePero;
                line += String.Format("\r\n{0,5}{1,-36}", "", s_peroNaz.Length > 35 ? s_peroNaz.Remove(35) : s_peroNaz);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.KT222_OsVn, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            // Blank line before the DOO section.
            line += "\r\n";
                

            // DOO lines use the plain code-and-name layout with stoinost per cell.
            list = Redove(RekElementi.DOO);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.DOO, list[i]);  

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                Pero per;
                per = new Pero(list[i].peroID);

                // No sumira marker here, unlike the FRZ and NACH_Drugi sections.
                line += String.Format("\r\n{0,3}. {1,-36}", per.kodPero, per.imePero.Length > 35 ? per.imePero.Remove(35) : per.imePero);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.DOO, lstKatPers[j], list[i]]; 

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", redKat.stoinost, redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", rd.stoinost, rd.suma);
            }

            line += "\r\n";

            // Key 11 with procent 0 selects the DOO_Vsichko total.
            rdk.peroID = 11;
            rd = ObstoZaRed(RekElementi.DOO_Vsichko, rdk);

            if (!rd.Nulevi() || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                // The label is fixed text; only the amounts come from the slot.
                line += String.Format("\r\n{0,5}{1,-36}", "", "Всичко ДОО");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.DOO_Vsichko, lstKatPers[j], rdk];  

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }


            line += "\r\n";

            // Key 12 with procent 0 selects the BOL_Vsichko total. BOL has no detail lines of its
            // own, so this total comes before the BOL insurance lines.
            rdk.peroID = 12;
            rd = ObstoZaRed(RekElementi.BOL_Vsichko, rdk);
            if (!rd.Nulevi() || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n{0,5}{1,-36}", "", "Всичко 'Болнични'");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.BOL_Vsichko, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            // Same spacing rule as the other insurance sections.
            if (!bOsd)
                line += "\r\n";

            // BOL insurance lines use the BOL_OsVn keys, with BOL_OsD as the optional first line.
            list = Redove(RekElementi.BOL_OsVn);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.BOL_OsVn, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                string s_peroNaz = "";

                Pero per;
                per = new Pero(list[i].peroID);

                if (bOsd)
                {
                    s_peroNaz = per.imePero.Length <= 28 ? per.imePero + " " + list[i].procent + "%" : per.imePero.Remove(28);

                    line += String.Format("\r\n\r\n{0,5}{1,-36}", "", s_peroNaz);

                    RekaptDanni red;
                    // The OsD total is read with the OsVn key, as in the other insurance sections.
                    red = ObstoZaRed(RekElementi.BOL_OsD, list[i]);

                    if (bKatPers)
                    {
                        for (int k = 0; k < lstKatPers.Count; k++)
                        {
                            if (!dictKatPersShown[lstKatPers[k]])
                                continue;

                            RekaptDanni redKat = this[RekElementi.BOL_OsD, lstKatPers[k], list[i]];

                            if (redKat == null)
                            {
                                redKat = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                }

                s_peroNaz = list[i].procent + "% от " + per.imePero;
                line += String.Format("\r\n{0,5}{1,-36}", "", s_peroNaz.Length > 35 ? s_peroNaz.Remove(35) : s_peroNaz);
                
                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.BOL_OsVn, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }
            
            // With bOsd the OsD lines bring their own extra break, so this break is added only
            // without it.
            if (!bOsd)
                line += "\r\n";

            // ZO insurance lines, shown after the BOL ones, with ZO_OsD supplying the optional
            // first line.
            list = Redove(RekElementi.ZO_OsVn);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.ZO_OsVn, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                string s_peroNaz = "";

                Pero per;
                per = new Pero(list[i].peroID);

                if (bOsd)
                {
                    s_peroNaz = per.imePero.Length <= 28 ? per.imePero + " " + list[i].procent + "%" : per.imePero.Remove(28);

                    line += String.Format("\r\n\r\n{0,5}{1,-36}", "", s_peroNaz);

                    RekaptDanni red;
                    // The OsD total is read with the OsVn key, as in the other insurance sections.
                    red = ObstoZaRed(RekElementi.ZO_OsD, list[i]);

                    if (bKatPers)
                    {
                        for (int k = 0; k < lstKatPers.Count; k++)
                        {
                            if (!dictKatPersShown[lstKatPers[k]])
                                continue;

                            RekaptDanni redKat = this[RekElementi.ZO_OsD, lstKatPers[k], list[i]];

                            if (redKat == null)
                            {
                                redKat = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                }

                s_peroNaz = list[i].procent + "% от " + per.imePero;
                line += String.Format("\r\n{0,5}{1,-36}", "", s_peroNaz.Length > 35 ? s_peroNaz.Remove(35) : s_peroNaz);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.ZO_OsVn, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            // Blank line before the SOC section.
            line += "\r\n";

            // SOC lines use the plain code-and-name layout.
            list = Redove(RekElementi.SOC);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.SOC, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                Pero per;
                per = new Pero(list[i].peroID);

                // Cut to 35 characters, as in the other code-and-name sections.
                line += String.Format("\r\n{0,3}. {1,-36}", per.kodPero, per.imePero.Length > 35 ? per.imePero.Remove(35) : per.imePero);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.SOC, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", redKat.stoinost, redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", rd.stoinost, rd.suma);
            }

            line += "\r\n";

            // Key 18 with procent 0 selects the SOC_Vsichko total.
            rdk.peroID = 18;
            rd = ObstoZaRed(RekElementi.SOC_Vsichko, rdk);

            if (!rd.Nulevi() || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n{0,5}{1,-36}", "", "Всичко 'Социални'");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.SOC_Vsichko, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }


            // Key 21 with procent 0 selects SOC_ZKPO. The block prints the amounts and then a
            // derived percentage line.
            rdk.peroID = 21;
            rd = ObstoZaRed(RekElementi.SOC_ZKPO, rdk);

            // Tested on suma alone instead of Nulevi, so a row with zero suma but a non-zero
            // stoinost stays hidden.
            if (rd.suma != 0 || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n{0,5}{1,-36}", "", "'Социални' по ЗКПО");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.SOC_ZKPO, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);

                // Spacing between the SOC_ZKPO amounts and the derived percentage line.
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                float d;
                // The rate is read from the first sorted category's row only. Its stoinost,
                // divided by 100 and rounded to two places, serves as the percentage for every
                // category. Example: stoinost 1050 gives d = 10.5.
                RekaptDanni redZkpo = this[RekElementi.SOC_ZKPO, lstKatPers[0], rdk];

                if (redZkpo != null)
                    d = (float)System.Math.Round((double)(redZkpo.stoinost / 100f), 2, MidpointRounding.AwayFromZero);
                else
                    d = 0;

                // A zero rate prints the label without a number, and the amounts below then come
                // out as 0.00.
                if (d == 0)
                    line += String.Format("\r\n{0,5}{1,-36}", "", "% за ЗКПО");
                else
                    line += String.Format("\r\n{0,5}{1,-36}", "", d.ToString() + "% за ЗКПО");

                // Accumulates the rounded per-category amounts; the total is their sum, not a
                // separately rounded product.
                decimal sum = 0;

                // Runs even without bKatPers so the total is still accumulated, and covers shown
                // categories only. Example with d = 10.5: a suma of 2000.00 gives 210.00, while
                // two categories of 1.00 each give 0.11 + 0.11 = 0.22 rather than 0.21.
                for (int i = 0; i < lstKatPers.Count; i++)
                {
                    if (!dictKatPersShown[lstKatPers[i]])
                        continue;

                    RekaptDanni red = this[RekElementi.SOC_ZKPO, lstKatPers[i], rdk];

                    if (red == null)
                    {
                        red = new RekaptDanni(0, 0);
                    }

                    // (decimal)d converts the float rate; rounding away from zero turns 0.105 into
                    // 0.11.
                    decimal l = System.Math.Round(red.suma * (decimal)d / 100, 2, MidpointRounding.AwayFromZero);

                    // Cells are written only with bKatPers, while the summing goes on in both
                    // modes.
                    if (bKatPers)
                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", l);

                    // Only shown categories reach this line, so hidden categories add nothing to
                    // the total.
                    sum += l;
                }

                // Total of the rounded per-category amounts.
                line += String.Format("{0, 4} {1, 12:F2} лв.", "", sum);
            }

            // With bOsd the OsD lines bring their own extra break, so this break is added only
            // without it.
            if (!bOsd)
                line += "\r\n";

            // SOC insurance lines follow the OsVn/OsD pattern, with SOC_OsD supplying the optional
            // first line.
            list = Redove(RekElementi.SOC_OsVn);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.SOC_OsVn, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                string s_peroNaz = "";

                Pero per;
                per = new Pero(list[i].peroID);

                if (bOsd)
                {
                    s_peroNaz = per.imePero.Length <= 28 ? per.imePero + " " + list[i].procent + "%" : per.imePero.Remove(28);

                    line += String.Format("\r\n\r\n{0,5}{1,-36}", "", s_peroNaz);

                    RekaptDanni red;
                    // The OsD total is read with the OsVn key, as in the other insurance sections.
                    red = ObstoZaRed(RekElementi.SOC_OsD, list[i]);

                    if (bKatPers)
                    {
                        for (int k = 0; k < lstKatPers.Count; k++)
                        {
                            if (!dictKatPersShown[lstKatPers[k]])
                                continue;

                            RekaptDanni redKat = this[RekElementi.SOC_OsD, lstKatPers[k], list[i]];

                            if (redKat == null)
                            {
                                redKat = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                }

                s_peroNaz = list[i].procent + "% от " + per.imePero;
                line += String.Format("\r\n{0,5}{1,-36}", "", s_peroNaz.Length > 35 ? s_peroNaz.Remove(35) : s_peroNaz);
                
                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.SOC_OsVn, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }
            
            // With bOsd the OsD lines bring their own extra break, so this break is added only
            // without it.
            if (!bOsd)
                line += "\r\n";

            // FRZ_Soc insurance lines, with FRZ_Soc_OsD supplying the optional first line.
            list = Redove(RekElementi.FRZ_Soc_OsVn);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.FRZ_Soc_OsVn, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                string s_peroNaz = "";

                Pero per;
                per = new Pero(list[i].peroID);

                if (bOsd)
                {
                    s_peroNaz = per.imePero.Length <= 28 ? per.imePero + " " + list[i].procent + "%" : per.imePero.Remove(28);

                    line += String.Format("\r\n\r\n{0,5}{1,-36}", "", s_peroNaz);

                    RekaptDanni red;
                    // The OsD total is read with the OsVn key, as in the other insurance sections.
                    red = ObstoZaRed(RekElementi.FRZ_Soc_OsD, list[i]);

                    if (bKatPers)
                    {
                        for (int k = 0; k < lstKatPers.Count; k++)
                        {
                            if (!dictKatPersShown[lstKatPers[k]])
                                continue;

                            RekaptDanni redKat = this[RekElementi.FRZ_Soc_OsD, lstKatPers[k], list[i]];

                            if (redKat == null)
                            {
                                redKat = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                }

                s_peroNaz = list[i].procent + "% от " + per.imePero;
                line += String.Format("\r\n{0,5}{1,-36}", "", s_peroNaz.Length > 35 ? s_peroNaz.Remove(35) : s_peroNaz);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.FRZ_Soc_OsVn, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            // With bOsd the OsD lines bring their own extra break, so this break is added only
            // without it.
            if (!bOsd)
                line += "\r\n";

            // ZO_Soc insurance lines, the last of the insurance sections, with ZO_Soc_OsD
            // supplying the optional first line.
            list = Redove(RekElementi.ZO_Soc_OsVn);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.ZO_Soc_OsVn, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                string s_peroNaz = "";

                Pero per;
                per = new Pero(list[i].peroID);

                if (bOsd)
                {
                    s_peroNaz = per.imePero.Length <= 28 ? per.imePero + " " + list[i].procent + "%" : per.imePero.Remove(28);

                    line += String.Format("\r\n\r\n{0,5}{1,-36}", "", s_peroNaz);

                    RekaptDanni red;
                    // The OsD total is read with the OsVn key, as in the other insurance sections.
                    red = ObstoZaRed(RekElementi.ZO_Soc_OsD, list[i]);

                    if (bKatPers)
                    {
                        for (int k = 0; k < lstKatPers.Count; k++)
                        {
                            if (!dictKatPersShown[lstKatPers[k]])
                                continue;

                            RekaptDanni redKat = this[RekElementi.ZO_Soc_OsD, lstKatPers[k], list[i]];

                            if (redKat == null)
                            {
                                redKat = new RekaptDanni(0, 0);
                            }

                            line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                        }
                    }

                    line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                }

                s_peroNaz = list[i].procent + "% от " + per.imePero;
                line += String.Format("\r\n{0,5}{1,-36}", "", s_peroNaz.Length > 35 ? s_peroNaz.Remove(35) : s_peroNaz);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.ZO_Soc_OsVn, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }
            // Blank line before the other accruals section.
            line += "\r\n";

            // NACH_Drugi lines use the same sumira '~' marker as the FRZ lines.
            list = Redove(RekElementi.NACH_Drugi);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.NACH_Drugi, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                Pero per;
                per = new Pero(list[i].peroID);

                // A false sumira marks the code with '~' here too, keeping the label width
                // unchanged.
                if (per.sumira)
                {
                    line += String.Format("\r\n{0,3}. {1,-36}", per.kodPero, per.imePero.Length > 35 ? per.imePero.Remove(35) : per.imePero);
                }
                else
                {
                    line += String.Format("\r\n{0,3}.~{1,-36}", per.kodPero, per.imePero.Length > 35 ? per.imePero.Remove(35) : per.imePero);
                }

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.NACH_Drugi, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", redKat.stoinost, redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", rd.stoinost, rd.suma);
            }

            line += "\r\n";

            // Key 23 in NACH_Vsichko, the same total that helped decide which category columns are
            // shown.
            rdk.peroID = 23;
            rd = ObstoZaRed(RekElementi.NACH_Vsichko, rdk);

            if (!rd.Nulevi() || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n{0,5}{1,-36}", "", "Всичко НАЧИСЛЕНИЯ");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.NACH_Vsichko, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }


            // Blank line before the T55_RAB section.
            line += "\r\n";

            // T55_RAB lines use the plain code-and-name layout.
            list = Redove(RekElementi.T55_RAB);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.T55_RAB, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                Pero per;
                per = new Pero(list[i].peroID);

                line += String.Format("\r\n{0,3}. {1,-36}", per.kodPero, per.imePero.Length > 35 ? per.imePero.Remove(35) : per.imePero);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.T55_RAB, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", redKat.stoinost, redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", rd.stoinost, rd.suma);
            }

            line += "\r\n";

            // Key 35 in UDRRAB_Vsichko. Its label text is the same as the UDR_Vsichko total
            // further down, but the values come from a different slot and key.
            rdk.peroID = 35;
            rd = ObstoZaRed(RekElementi.UDRRAB_Vsichko, rdk);

            if (!rd.Nulevi() || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n{0,5}{1,-36}", "", "Всичко УДРЪЖКИ");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.UDRRAB_Vsichko, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            line += "\r\n";

            // UDR lines use the plain code-and-name layout.
            list = Redove(RekElementi.UDR);

            for (int i = 0; i < list.Count; i++)
            {
                rd = ObstoZaRed(RekElementi.UDR, list[i]);

                if (rd.Nulevi() && !bNulevi)
                    continue;

                for (int t = 0; t < razredka; t++)
                    line += "\r\n";

                Pero per;
                per = new Pero(list[i].peroID);

                line += String.Format("\r\n{0,3}. {1,-36}", per.kodPero, per.imePero.Length > 35 ? per.imePero.Remove(35) : per.imePero);

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni redKat = this[RekElementi.UDR, lstKatPers[j], list[i]];

                        if (redKat == null)
                        {
                            redKat = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", redKat.stoinost, redKat.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", rd.stoinost, rd.suma);
            }

            line += "\r\n";

            // Key 25 with procent 0 selects the UDR_Vsichko total.
            rdk.peroID = 25;
            rd = ObstoZaRed(RekElementi.UDR_Vsichko, rdk);

            if (!rd.Nulevi() || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n{0,5}{1,-36}", "", "Всичко УДРЪЖКИ");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.UDR_Vsichko, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2} лв.", "", rd.suma);
            }

            // The net line recomputes both grand totals, summed over all categories, shown or not.
            rdk.peroID = 23;
            rd = ObstoZaRed(RekElementi.NACH_Vsichko, rdk);

            // Starts from the NACH_Vsichko grand total with key 23.
            decimal dec = rd.suma;

            rdk.peroID = 25;
            rd = ObstoZaRed(RekElementi.UDR_Vsichko, rdk);

            // Subtracts the UDR_Vsichko grand total with key 25. Example: 1500.00 − 320.50 =
            // 1179.50.
            dec -= rd.suma;

            // Tested on the difference, so the line can appear even when both totals were skipped
            // above, and it disappears when they cancel out.
            if (dec != 0 || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n\r\n{0,5}{1,-36}", "", "ЧИСТА СУМА за получаване");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        // rdk.peroID alternates between 23 and 25 inside the loop. The next
                        // section sets it again before its lookup.
                        rdk.peroID = 23;
                        RekaptDanni red1 = this[RekElementi.NACH_Vsichko, lstKatPers[j], rdk];

                        rdk.peroID = 25;
                        RekaptDanni red2 = this[RekElementi.UDR_Vsichko, lstKatPers[j], rdk];

                        if (red1 == null)
                        {
                            red1 = new RekaptDanni(0, 0);
                        }

                        if (red2 == null)
                        {
                            red2 = new RekaptDanni(0, 0);
                        }

                        // Each category cell is computed the same way as the total, from that
                        // category's own two rows.
                        line += String.Format("{0, 4} {1, 12:F2} лв.", "", red1.suma - red2.suma);
                    }
                }

                // The total cell is the difference computed before the loop.
                line += String.Format("{0, 4} {1, 12:F2} лв.", "", dec);
            }

            // Key 27 in OtrDni, a count printed with two decimals.
            rdk.peroID = 27;
            rd = ObstoZaRed(RekElementi.OtrDni, rdk);

            // Shown only for a positive suma, not on Nulevi.
            if (rd.suma > 0 || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n\r\n{0,5}{1,-36}", "", "Отработени човекодни");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.OtrDni, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        // Four trailing spaces stand in for " лв." and keep the 21-character cell
                        // width.
                        line += String.Format("{0, 4} {1, 12:F2}    ", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2}    ", "", rd.suma);
            }

            // Key 28 in BroiKad, the third total that decided the category columns. It is printed
            // from stoinost as a whole number.
            rdk.peroID = 28;
            rd = ObstoZaRed(RekElementi.BroiKad, rdk);

            // Tested on stoinost > 0, since this line shows stoinost rather than suma.
            if (rd.stoinost > 0 || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n\r\n{0,5}{1,-36}", "", "Брой служители");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.BroiKad, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        // D0 formats stoinost as an integer with no decimals, padded to the same
                        // 21-character cell.
                        line += String.Format("{0, 4} {1, 12:D0}    ", "", red.stoinost);
                    }
                }

                line += String.Format("{0, 4} {1, 12:D0}    ", "", rd.stoinost);
            }

            // Key 29 in BroiKad_jeni, printed from stoinost in the same way as BroiKad.
            rdk.peroID = 29;
            rd = ObstoZaRed(RekElementi.BroiKad_jeni, rdk);

            // Tested on stoinost > 0 in the same way as BroiKad.
            if (rd.stoinost > 0 || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n\r\n{0,5}{1,-36}", "", "В това число жени");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.BroiKad_jeni, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:D0}    ", "", red.stoinost);
                    }
                }

                line += String.Format("{0, 4} {1, 12:D0}    ", "", rd.stoinost);
            }

            // Key 30 in SSS, printed from suma with two decimals and no currency.
            rdk.peroID = 30;
            rd = ObstoZaRed(RekElementi.SSS, rdk);

            // Tested on suma > 0, so a zero or negative value hides the line unless bNulevi.
            if (rd.suma > 0 || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n\r\n{0,5}{1,-36}", "", "Средносписъчен състав");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.SSS, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2}    ", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2}    ", "", rd.suma);
            }

            // Key 31 in SSS_maiki, printed in the same form as SSS.
            rdk.peroID = 31;
            rd = ObstoZaRed(RekElementi.SSS_maiki, rdk);

            if (rd.suma > 0 || bNulevi)
            {
                for (int i = 0; i < razredka; i++)
                    line += "\r\n";

                line += String.Format("\r\n\r\n{0,5}{1,-36}", "", "Средносписъчен състав - майки");

                if (bKatPers)
                {
                    for (j = 0; j < lstKatPers.Count; j++)
                    {
                        if (!dictKatPersShown[lstKatPers[j]])
                            continue;

                        RekaptDanni red = this[RekElementi.SSS_maiki, lstKatPers[j], rdk];

                        if (red == null)
                        {
                            red = new RekaptDanni(0, 0);
                        }

                        line += String.Format("{0, 4} {1, 12:F2}    ", "", red.suma);
                    }
                }

                line += String.Format("{0, 4} {1, 12:F2}    ", "", rd.suma);
            }

            // The closing rule matches the header length, the value already returned through
            // ant_shirina.
            line += "\r\n";
            for (int i = 0; i < s_borders.Length; i++)
            {
                line += "-";
            }
            line += "\r\n";

            return line;
        }

        /// <summary>
        /// Inserts one rekapt_pera row per slot, category and key, storing the slot index as
        /// rec_element. It uses the caller's open connection and transaction, opens and closes
        /// nothing, and needs recID already set to the header id. Empty dictionaries add no rows,
        /// so Zaredi later rebuilds exactly what was written.
        /// </summary>
        public void ZapisPera(SqlConnection conn, SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.Transaction = trans;

            // Slots are written by position, and that position is what Zaredi later uses as the
            // list index.
            for (int i = 0; i < lstElementiRecap.Count; i++)
            {
                foreach (KeyValuePair<int, Dictionary<RekaptDanniKliuch, RekaptDanni>> dictKGP in lstElementiRecap[i])
                {
                    foreach (KeyValuePair<RekaptDanniKliuch, RekaptDanni> dictDani in dictKGP.Value)
                    {
                        // The insert names no columns, so the seven values are taken in the
                        // table's column order.
                        cmd.CommandText = "insert into rekapt_pera values(@rec_id, @kgp_nom, @pero_id, @rec_element, @procent, @suma, @danni)";
                        // The command is reused for every row. Without clearing, each pass would
                        // add another set of the same parameter names.
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@rec_id", iRec_id);
                        cmd.Parameters.AddWithValue("@kgp_nom", dictKGP.Key);
                        cmd.Parameters.AddWithValue("@pero_id", dictDani.Key.peroID);
                        cmd.Parameters.AddWithValue("@rec_element", i);
                        cmd.Parameters.AddWithValue("@procent", dictDani.Key.procent);
                        cmd.Parameters.AddWithValue("@suma", dictDani.Value.suma);
                        cmd.Parameters.AddWithValue("@danni", dictDani.Value.stoinost);

                        // Each row is its own statement. If one fails, the exception reaches the
                        // caller's catch, and only the caller's transaction decides whether
                        // earlier rows stay.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a new header through the stored procedure and then all rows, or hands over to
        /// ObnoviDB when recID already names a row. It returns false after showing any database
        /// error.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            // Hands over only for recID above 0, while ObnoviDB hands back only below 1, so the
            // two never call each other in a loop.
            if (iRec_id > 0)
            {
                return this.ObnoviDB(trans);
            }

            // The header insert goes through sp_InsertRekapitulaciq, which returns the new id in
            // the @id output parameter.
            SqlCommand cmd = new SqlCommand("sp_InsertRekapitulaciq");

            // Without a transaction a private connection is created here and closed in finally.
            if (trans == null)
            {
                cmd.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            }
            else
            {
                // With a transaction its connection is used and left open for the caller.
                cmd.Connection = trans.Connection;
            }
            cmd.Transaction = trans;

            cmd.CommandType = CommandType.StoredProcedure;
            // Output-only parameter; its value is read back once ExecuteNonQuery returns.
            cmd.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@zveno", sZveno ?? "");
            // Unlike Zaredi and ObnoviDB, the full DateTime is passed, time included. A null
            // department is passed as an empty string, as they do.
            cmd.Parameters.AddWithValue("@mesec", dRabMesec);
            cmd.Parameters.AddWithValue("@kor", bKorekcii ? 1 : 0);
            cmd.Parameters.AddWithValue("@rodeni", (int)eRodeni);
            cmd.Parameters.AddWithValue("@flag", iFlag);
            try
            {
                // A transaction's connection is normally already open. The check opens only a
                // private connection, or a closed one handed in.
                if (cmd.Connection.State == ConnectionState.Closed)
                {
                    cmd.Connection.Open();
                }
                // Fills the @id output that recID is read from next.
                cmd.ExecuteNonQuery();

                // Вземаме id-то
                iRec_id = (int)cmd.Parameters["@id"].Value;

                // Rows are written after recID holds the new id, on the same connection and
                // transaction as the header.
                ZapisPera(cmd.Connection, trans);
            }
            catch (Exception e)
            {
                // If the failure came from ZapisPera, recID already holds the new id at this
                // point.
                MessageBox.Show(e.Message, "Rekapt::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a private connection is closed; one belonging to a transaction is left to
                // the caller.
                if (trans == null)
                {
                    cmd.Connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Deletes only the rekapitulacii row with this recID. It returns false without any
        /// database access when recID is below 1, and returns false after showing any error.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            // Treats both 0 and -1 as not stored.
            if (iRec_id < 1)
            {
                return false;
            }

            // recID is formatted into the SQL as an integer.
            SqlCommand cmd = new SqlCommand("delete from rekapitulacii where rec_id = " + iRec_id);

            // Same connection rule as DobaviDB: private when trans is null, the transaction's
            // connection otherwise.
            if (trans == null)
            {
                cmd.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            }
            else
            {
                cmd.Connection = trans.Connection;
            }
            cmd.Transaction = trans;

            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                {
                    cmd.Connection.Open();
                }
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Rekapt::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            finally
            {
                // A private connection is closed here; one belonging to a transaction is left
                // open.
                if (trans == null)
                {
                    cmd.Connection.Close();
                }
            }



            return true;
        }

        /// <summary>
        /// Rewrites the header fields for recID, deletes all of its rekapt_pera rows and inserts
        /// the current ones, or hands over to DobaviDB when recID is below 1. It returns false
        /// after showing any error.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            // Treats both 0 and -1 as not stored, the mirror of DobaviDB's test.
            if (iRec_id < 1)
            {
                return DobaviDB(trans);
            }

            SqlCommand cmd = new SqlCommand();
            if (trans == null)
            {
                cmd.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            }
            else
            {
                cmd.Connection = trans.Connection;
            }
            cmd.Transaction = trans;

            // Writes the same five fields in the same form that Zaredi matches: integers in the
            // text, zveno and the date part as parameters.
            cmd.CommandText = String.Format("update rekapitulacii set rec_zveno = @zveno, rec_rab_mesec = @mesec, rec_korekcii = {0}, " +
                "rec_rodeni = {1}, rec_flag = {2} where rec_id = {3}",
                bKorekcii ? 1 : 0, (int)eRodeni, iFlag, iRec_id);
            // Null zveno is stored as an empty string, the same value Zaredi matches.
            cmd.Parameters.AddWithValue("@zveno", sZveno ?? "");
            cmd.Parameters.AddWithValue("@mesec", dRabMesec.Date);

            // Bada shte se izpolzva UPDATE kolkoto i da e luda ideq INSERT+DELETE

            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                {
                    cmd.Connection.Open();
                }
                // The header update, the delete and the re-insert run as separate statements on
                // one connection. Only a transaction supplied by the caller binds them into one
                // unit.
                cmd.ExecuteNonQuery();

                // Rows are replaced wholesale rather than matched one by one, so keys removed in
                // memory disappear from the table.
                cmd.CommandText = "delete from rekapt_pera where rec_id = " + iRec_id;
                cmd.ExecuteNonQuery();

                // ZapisPera gets the same connection and transaction as the update and delete.
                ZapisPera(cmd.Connection, trans);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Rekapt::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // A private connection is closed here; one belonging to a transaction is left
                // open.
                if (trans == null)
                {
                    cmd.Connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Maps an external rec_element number onto RekElementi by subtracting one for each
        /// threshold it passes: above 2, above 12 and above 24. Traced: 3 gives 2, 13 gives 11, 25
        /// gives 22, 30 gives 27. Inputs 36 to 39 are mapped to fixed members instead.
        /// </summary>
        public static RekElementi ZWRekElementToZaplati(int rec_elem)
        {
            // The cast accepts any integer; the checks below shift it down.
            RekElementi el = (RekElementi)rec_elem;

            // The thresholds are compared with the original rec_elem, so each decrement applies
            // independently of the others.
            if (rec_elem > 2)
                el--;

            if (rec_elem > 12)
                el--;

            if (rec_elem > 24)
                el--;

            // The explicit cases replace the shifted result for 36 to 39.
            switch (rec_elem)
            {
                case 36:
                    return RekElementi.T55_RAB;

                case 37:
                    return RekElementi.UDRRAB_Vsichko;

                case 38:
                    return RekElementi.PO_Rezerva;

                case 39:
                    return RekElementi.PO_Ostatak;
            }

            // Any other value, including 0 to 2, is the shifted cast.
            return el;
        }

        /// <summary>
        /// Adds rek2 into a copy of rek1. Matching keys are summed with RekaptDanni's + operator,
        /// missing keys are added, and missing categories are added whole.
        /// </summary>
        public static Rekapt operator +(Rekapt rek1, Rekapt rek2)
        {
            // Starts from rek1 through the copy constructor, so the result takes rek1's recID and
            // filter fields and ignores rek2's.
            Rekapt res = new Rekapt(rek1);

            // Iterates rek2's slot count and indexes res with it, so both sides need the same
            // number of slots, which the constructors give.
            for (int i = 0; i < rek2.elementi.Count; i++)
            {
                foreach (KeyValuePair<int, Dictionary<RekaptDanniKliuch, RekaptDanni>> kvp in rek2.elementi[i])
                {
                    // A category known to res is merged key by key, and an unknown one is taken
                    // whole in the else branch.
                    if (res.elementi[i].ContainsKey(kvp.Key))
                    {
                        foreach (KeyValuePair<RekaptDanniKliuch, RekaptDanni> kvp1 in kvp.Value)
                        {
                            // Matching keys go through the setter, which replaces the stored row
                            // with the summed one.
                            if (res[(RekElementi)i, kvp.Key].ContainsKey(kvp1.Key))
                            {
                                // Деламе операцията събиране
                                res[(RekElementi)i, kvp.Key, kvp1.Key] = res[(RekElementi)i, kvp.Key, kvp1.Key] + kvp1.Value;
                            }
                            else
                            {
                                // The rek2 row object itself is stored, without Kopirai.
                                res[(RekElementi)i, kvp.Key].Add(kvp1.Key, kvp1.Value);
                            }
                        }
                    }
                    else
                    {
                        // Категориите са различни значи тази не е наследена и реда не е добавен
                        // Значи директно наследяваме целият red
                        res.elementi[i].Add(kvp.Key, kvp.Value);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Subtracts rek2 from a copy of rek1 with the same shape rules as operator +. A key or
        /// category absent from rek1 enters the result negated.
        /// </summary>
        public static Rekapt operator -(Rekapt rek1, Rekapt rek2)
        {
            // Takes rek1's recID and filter fields through the copy constructor, as operator +
            // does.
            Rekapt res = new Rekapt(rek1);

            for (int i = 0; i < rek2.elementi.Count; i++)
            {
                foreach (KeyValuePair<int, Dictionary<RekaptDanniKliuch, RekaptDanni>> kvp in rek2.elementi[i])
                {
                    if (res.elementi[i].ContainsKey(kvp.Key))
                    {
                        foreach (KeyValuePair<RekaptDanniKliuch, RekaptDanni> kvp1 in kvp.Value)
                        {
                            // Matching keys are subtracted with RekaptDanni's - operator and
                            // written back through the setter.
                            if (res[(RekElementi)i, kvp.Key].ContainsKey(kvp1.Key))
                            {
                                // Деламе операцията изваждане
                                res[(RekElementi)i, kvp.Key, kvp1.Key] = res[(RekElementi)i, kvp.Key, kvp1.Key] - kvp1.Value;
                            }
                            else
                            {
                                // A key only rek2 has is taken through Kopirai and then negated.
                                // Example: suma 100 and stoinost 2 in rek2 become -100 and -2 in
                                // the result.
                                RekaptDanni red = ZPGlobal.Kopirane<RekaptDanni>.Kopirai(kvp1.Value);

                                red.stoinost = -red.stoinost;
                                red.suma = -red.suma;

                                // Added under the same key as in rek2, so the result holds it
                                // under that key with both values negated.
                                res[(RekElementi)i, kvp.Key].Add(kvp1.Key, red);
                            }
                        }
                    }
                    else
                    {
                        // Категориите са различни значи тази не е наследена и реда не е добавен
                        // Значи директно наследяваме целият red
                        res.elementi[i].Add(kvp.Key, ZPGlobal.Kopirane<Dictionary<RekaptDanniKliuch, RekaptDanni>>.Kopirai(kvp.Value));

                        // Negates every row of the category dictionary just added through Kopirai,
                        // both stoinost and suma.
                        foreach (KeyValuePair<RekaptDanniKliuch, RekaptDanni> kvp1 in res[(RekElementi)i, kvp.Key])
                        {
                            kvp1.Value.stoinost *= -1;
                            kvp1.Value.suma *= -1;
                        }
                    }
                }
            }

            return res;
        }
    }
}
