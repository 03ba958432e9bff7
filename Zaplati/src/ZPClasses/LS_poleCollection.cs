/*
 * Holds a list of LS_pole objects whose ids are read from ls_poleta in ls_pole_kod order. It loads
 * either every field, or only those not hidden in ls_skritipoleta for the working month of an
 * owning KadarCollection. The Karton methods build new collections from this one that hold only
 * the fields of one LKartoni kind. These filtered collections share the same LS_pole objects, keep
 * the owner, and add each field in code order through Dobavi_Sortirane. A kadID of -1 means there
 * is no owner, and PopalniListView uses that to pick between two column layouts. Kopirai returns
 * either deep copies or the same objects, depending on its flag.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

using System.Xml.Serialization;


namespace Zaplati.ZPClasses
{
    #region LS_poleCollection
    /// <summary>
    /// The base list is untyped, so items are cast to LS_pole only when read; adding another type
    /// fails later in the indexers or loops.
    /// </summary>
    public class LS_poleCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Follows the owner's kadID and is -1 when there is no owner; PopalniListView branches on
        /// whether this is negative.
        /// </summary>
        private long iKadID;

        private KadarCollection clKad;
        /// <summary>
        /// Both constructors set this to Vsichki; the Karton filters set it to their own kind.
        /// </summary>
        private LKartoni eKarton;

        /// <summary>
        /// With false the result is an empty collection with no owner, which the filters and
        /// Kopirai rely on; with true every field id is loaded, ordered by code.
        /// </summary>
        public LS_poleCollection(bool vsichki)
        {
            iKadID = -1;
            eKarton = LKartoni.Vsichki;

            if (vsichki)
            {
                SqlConnection msConn = new SqlConnection(Global.strPredprConn);
                SqlCommand msCommand = new SqlCommand("select ls_pole_id from ls_poleta order by ls_pole_kod", msConn);

                // A second connection is needed because msConn stays busy with the open reader
                // while each LS_pole runs its own queries on msConn2.
                SqlConnection msConn2 = new SqlConnection(Global.strPredprConn);

                try
                {
                    msConn.Open();
                    msConn2.Open();
                    //запълва колекцията с полета за ЛС в съответствие с данните от БД
                    SqlDataReader msReader = msCommand.ExecuteReader();

                    while (msReader.Read())
                    {
                        LS_pole p = new LS_pole((int)msReader[0], msConn2);
                        // Only fields whose poleID came out above zero after construction are
                        // kept.
                        if (p.poleID > 0) this.InnerList.Add(p);
                    }
                }
                catch (Exception exc)
                {
                    // Errors are shown and not thrown, so the collection keeps whatever fields
                    // were read before the failure.
                    MessageBox.Show(exc.Message, "LS_poleCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    msConn.Close();
                    msConn2.Close();
                }
            }
        }

        /// <summary>
        /// Loads the fields not listed as hidden for the owner's rabMesec and passes this
        /// collection to each LS_pole as its parent; unlike the other constructor, it adds every
        /// row without checking poleID.
        /// </summary>
        public LS_poleCollection(KadarCollection k)
        {
            clKad = k;
            iKadID = k.kadID;

            SqlConnection msConn = new SqlConnection(Global.strPredprConn);
            SqlConnection msConn2 = new SqlConnection(Global.strPredprConn);

            SqlCommand msCommand = new SqlCommand("select ls_pole_id from ls_poleta where not ls_pole_id  in (select ls_pole_id from ls_skritipoleta where lss_rab_mesec = @rabMesec) order by ls_pole_kod", msConn);
            // Only the date part is sent, so a time of day in rabMesec does not affect which rows
            // match.
            msCommand.Parameters.Add("@rabMesec", SqlDbType.DateTime).Value = k.rabMesec.Date;
            try
            {
                msConn.Open();
                msConn2.Open();

                SqlDataReader msReader = msCommand.ExecuteReader();
                while (msReader.Read())
                {
                    this.InnerList.Add(new LS_pole(this, (int)msReader[0], msConn2));
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "LS_poleCollection(kad)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                msConn.Close();
                msConn2.Close();
            }

            // This is set after the try block, so it is also set when loading fails.
            eKarton = LKartoni.Vsichki;
        }

        public long kadID
        {
            get
            {
                return iKadID;
            }
        }

        public KadarCollection ownerKad
        {
            get
            {
                return clKad;
            }
            set
            {
                // The setter keeps iKadID in step with the owner; assigning null resets it to -1.
                clKad = value;
                if (value != null)
                    iKadID = value.kadID;
                else
                    iKadID = -1;
            }
        }

        public LKartoni karton
        {
            get
            {
                return eKarton;
            }
            set
            {
                eKarton = value;
            }
        }

        public LS_pole this[int index]
        {
            get
            {
                return (LS_pole)this.InnerList[index];
            }
        }

        /// <summary>
        /// Does a linear search for the first field matching both kod and karton, and returns null
        /// when none matches.
        /// </summary>
        public LS_pole this[int kod, LKartoni lk]
        {
            get
            {
                System.Collections.IEnumerator enm = GetEnumerator();

                while (enm.MoveNext())
                {
                    if ((((LS_pole)enm.Current).kod == kod) && (((LS_pole)enm.Current).karton == lk)) return (LS_pole)enm.Current;
                }

                return null;
            }
        }

        public Int32 Dobavi(LS_pole pole)
        {
            return InnerList.Add(pole);
        }

        // Добавя колекцията в текущата колекция
        public void Dobavi(LS_poleCollection poleta)
        {
            // Adds the same object references, not copies, in the source's order.
            InnerList.AddRange((System.Collections.ICollection)poleta);
        }

        // Добавя поле в колекцията, подредено по код
        public int Dobavi_Sortirane(LS_pole pole)
        {
            // Assumes the list is already in code order and inserts before the first larger code,
            // so equal codes go after existing ones: with 10, 20, 20, 30, a new 20 goes in at
            // index 3.
            for (int j = 0; j < Count; j++)
                if (pole.kod < this[j].kod)
                {
                    InnerList.Insert(j, pole);
                    return j;
                }

            return InnerList.Add(pole);
        }

        public Int32 Dobavi_SortiraneE(LS_pole pole)
        {
            // Uses <= instead, so equal codes go in front: with 10, 20, 20, 30, a new 20 goes in
            // at index 1.
            for (int j = 0; j < Count; j++)
                if (pole.kod <= this[j].kod)
                {
                    InnerList.Insert(j, pole);
                    return j;
                }

            return InnerList.Add(pole);
        }

        public void DobaviIndex(LS_pole pole, int index)
        {
            InnerList.Insert(index, pole);
        }

        public void IztriiPoStoinost(LS_pole ls_pole)
        {
            InnerList.Remove(ls_pole);
        }

        public void Iztrii(LS_poleCollection poleta)
        {
            // Each item of poleta is removed by equality, and only its first occurrence; items not
            // present are ignored.
            for (int i = 0; i < poleta.Count; i++) InnerList.Remove(poleta[i]);
        }

        public Int32 IndexOf(LS_pole pole)
        {
            return InnerList.IndexOf(pole);
        }

        // Взимане на произволен вид ЛС
        public LS_poleCollection Karton(LKartoni danni)
        {
            // The default case, including Vsichki, returns this same instance and not a copy, so
            // changes to the result affect this collection.
            switch (danni)
            {
                // Взимане на полетата за ЛС Кадъри
                case LKartoni.Kadri: return KartonKadri();
                // Взимане на полетата за ЛС Платен Отпуск
                case LKartoni.PlatenOtpusk: return KartonPlatenOtpusk();
                // Взимане на Счетоводна Ведомост
                case LKartoni.Schetovodna: return KartonSchetovodna();
                // Взимане на полетата за ЛС Архив от стари суми
                case LKartoni.StariSumi: return KartonStariSumi();

                default: return this;
            }

        }

        // Взимане на полетата за ЛС Архив от стари суми 
        public LS_poleCollection KartonStariSumi()
        {
            // The new collection gets clKad as its owner, so its kadID follows this one's; the
            // fields themselves are shared, not copied.
            LS_poleCollection nov = new LS_poleCollection(false);
            nov.ownerKad = clKad;
            nov.karton = LKartoni.StariSumi;

            for (int i = 0; i < Count; i++)
                if (this[i].karton == LKartoni.StariSumi)
                {
                    nov.Dobavi_Sortirane(this[i]);
                }

            return nov;
        }

        // Взимане на полетата за ЛС Кадъри
        public LS_poleCollection KartonKadri()
        {
            LS_poleCollection nov = new LS_poleCollection(false);
            nov.ownerKad = clKad;
            nov.karton = LKartoni.Kadri;

            for (int i = 0; i < Count; i++)
                if (this[i].karton == LKartoni.Kadri)
                {
                    nov.Dobavi_Sortirane(this[i]);
                }

            return nov;
        }

        // Връща само полетата за Счетоводна ведомост
        public LS_poleCollection KartonSchetovodna()
        {
            LS_poleCollection nov = new LS_poleCollection(false);
            nov.ownerKad = clKad;
            nov.karton = LKartoni.Schetovodna;

            // Calls SmetniSumi on every entry of the owner's schet before filtering; with no
            // owner, or an empty schet, this step is skipped.
            if ((ownerKad != null) && (ownerKad.schet.Count > 0))
                for (int i = 0; i < ownerKad.schet.Count; i++)
                    ownerKad.schet[i].SmetniSumi();

            for (int i = 0; i < Count; i++)
                if (this[i].karton == LKartoni.Schetovodna)
                {
                    nov.Dobavi_Sortirane(this[i]);
                }

            return nov;
        }

        // Връща само полетата за Платен Отпуск
        public LS_poleCollection KartonPlatenOtpusk()
        {
            LS_poleCollection nov = new LS_poleCollection(false);
            nov.ownerKad = clKad;
            nov.karton = LKartoni.PlatenOtpusk;

            for (int i = 0; i < Count; i++)
                if (this[i].karton == LKartoni.PlatenOtpusk)
                {
                    nov.Dobavi_Sortirane(this[i]);
                }

            return nov;
        }

        // Освежаване на съдържанието на измеримите полета, които имат източници
        public void OpresniIztochnici()
        {
            // One connection is shared by every refresh; an exception stops the loop, so the
            // remaining fields are left unrefreshed.
            SqlConnection msConnPri = new SqlConnection(Global.strPredprConn);

            try
            {
                msConnPri.Open();

                //За всяко поле
                foreach (LS_pole p in this.InnerList)
                {
                    // ако има източник
                    if ((p.iztochnik != null) && (p.iztochnik.piID > 0))
                    {
                        p.ZarediDanni(msConnPri);
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "LS_poleCollection::OpresniIztochnici", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                msConnPri.Close();
            }
        }

        public void PopalniListView(ListView lv)
        {
            int i;
            // With no owner, each row has an empty first column, then the code padded to five
            // digits (kod 42 gives "00042"), the name and the type. The checkbox is ticked when
            // the field is hidden for Global.rabMesec.
            if (iKadID < 0)
            {
                for (i = 0; i < Count; i++)
                {
                    ListViewItem lvi = lv.Items.Add("");
                    lvi.SubItems.AddRange(new string[3] {this[i].kod.ToString("00000"),this[i].ime,this[i].tip.ToString()});
                    lvi.Tag = this[i];
                    if (this[i].Skrito_RM(Global.rabMesec)) lvi.Checked = true; else lvi.Checked = false;
                }
            }
            else
            {
                for (i = 0; i < Count; i++)
                {
                    // With an owner, the item key is the plain code and its text is the padded
                    // code. The number of value columns follows each field's stoinosti length, so
                    // rows can differ in width.
                    ListViewItem lvi = lv.Items.Add(this[i].kod.ToString(), this[i].kod.ToString("00000"), -1);
                    lvi.SubItems.Add(this[i].ime);
                    int j;
                    for (j = 0; j < this[i].stoinosti.Length; j++)
                    {
                        lvi.SubItems.Add(this[i].stoinosti[j]);
                    }
                    lvi.SubItems.Add(this[i].tip.ToString());
                    lvi.Tag = this[i];
                }
            }
        }

        // Попълване на списък
        public void PopalniSpisak(System.Collections.IList spisak)
        {
            foreach (LS_pole p in this)
                spisak.Add(p);
        }

        /// <summary>
        /// With novi true, each field is copied through Kopirane, pointed at the new collection
        /// through lichenSastav, and inserted in code order. With novi false, the new collection
        /// shares the same objects in their existing order.
        /// </summary>
        public LS_poleCollection Kopirai(bool novi)
        {
            LS_poleCollection temp = new LS_poleCollection(false);
            // Установяване на свойствата на временната колекция (това е съществено!)
            temp.ownerKad = this.clKad;
            // Set directly after ownerKad, so the copy keeps the source's kadID whatever value the
            // setter derived.
            temp.iKadID = this.iKadID;
            temp.karton = this.eKarton;

            if (novi)
                for (int i = 0; i < Count; i++)
                {
                    LS_pole pole = Kopirane<LS_pole>.Kopirai(this[i]);
                    pole.lichenSastav = temp;
                    temp.Dobavi_Sortirane(pole);
                }
            else
                temp.Dobavi(this);
            return temp;
        }

        /// <summary>
        /// Сортира полетата в листа по код
        /// </summary>
        public void Sort()
        {
            // ArrayList.Sort is not stable, so fields with equal codes may swap places.
            this.InnerList.Sort(new KodKomparer());
        }

        #region KodKomparer
        /// <summary>
        /// Сравнява две полета по код
        /// </summary>
        public class KodKomparer : System.Collections.IComparer
        {
            /// <summary>
            /// int Compare(ПЪРВИОбект, ВТОРИОбект)
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns>1 ако КодПърви> КодВтори, -1 ако КодПърви < КодВтори, в другия случай 0</returns>
            public int Compare(Object x, Object y)
            {
                // A null on either side counts as equal; non-null items that are not LS_pole throw
                // on the cast.
                if (x == null || y == null)
                    return 0;
                if (((LS_pole)x).kod > ((LS_pole)y).kod)
                    return 1;
                else
                    if (((LS_pole)x).kod < ((LS_pole)y).kod)
                        return -1;
                    else
                        return 0;
            }
        }
        #endregion

    }
    #endregion

}
