/*
 * Builds and keeps an ordered list of Schetovodna records for one kad_id and one working month.
 * The records come from the schetovodna table, either by direct queries or through the
 * sp_SchetIDsPoSlNo procedure. Each loading constructor picks a PromBazi for the month, selects
 * rows by bit 0x02 of flag, numbers the items through ixClSchetovodna and derives each otDen from
 * the previous item's doData. It then loads a Sumator dictionary on the same connection and points
 * the items back at this collection through schetovodni. The editing methods adjust a neighbour's
 * doData and renumber ixClSchetovodna after inserts and removals.
 */
#define TRACE
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// CollectionBase колекция от обекти от класа Schetovodna
    /// </summary>
    public class SchetovodnaCollection : CollectionBase
    {
        /// <summary>
        /// Working month of the collection. The first constructor takes it unchanged from the
        /// KadarCollection, while the others move it to day 1 of the month. It is compared for
        /// exact equality with Global.rabMesec to choose the PromBazi.
        /// </summary>
        private DateTime dRabMesec;
        /// <summary>
        /// Set to -1 when a loading constructor fails, but left at 0 when sp_SchetIDsPoSlNo returns
        /// no kad_id.
        /// </summary>
        private int iKad_id;
        /// <summary>
        /// Either the shared Global.promBaziRMesec, when dRabMesec equals Global.rabMesec, or a new
        /// PromBazi built for dRabMesec. Its izvajdaneKorekcii decides which flag rows are loaded.
        /// </summary>
        private PromBazi csPromBazi;
        /// <summary>
        /// Filled by Sumator.SumatoriVMesec after the rows are read. It remains null if a loading
        /// constructor fails or returns early, and the parameterless constructor sets it to an
        /// empty dictionary.
        /// </summary>
        private Dictionary<int, Sumator> dicSmrOsd; // sumatori za chasovete

        /// <summary>
        /// Конструктор, създава Schetovodna колекция по KadarCollection обект
        /// </summary>
        /// <param name="kad">KadarCollection, по който конструктора да създаде схетоводната колекция</param>
        public SchetovodnaCollection(KadarCollection kad)
        {
            iKad_id = (int)kad.kadID;
            dRabMesec = kad.rabMesec;

            if (dRabMesec == Global.rabMesec)
            {
                csPromBazi = Global.promBaziRMesec;
            }
            else
            {
                csPromBazi = new PromBazi(dRabMesec);
            }

            SqlConnection sqlCon = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.Connection = sqlCon;

            // For a month before Global.tekMesec with izvajdaneKorekcii set, only rows whose flag
            // has bit 0x02 set are read; otherwise only rows with that bit clear. For example,
            // flag 3 gives 3 & 2 = 2 and is read only by the first query, while flag 1 is read
            // only by the second. The do_data ordering is what the otDen chain below and the
            // DateTime indexer rely on.
            if (dRabMesec < Global.tekMesec && csPromBazi.izvajdaneKorekcii)
            {
                sqlCmd.CommandText = "select schet_id from schetovodna where kad_id = @kad_id and rab_mesec = @rab_mesec and flag & 0x02 <> 0 order by do_data";
            }
            else
            {
                sqlCmd.CommandText = "select schet_id from schetovodna where kad_id = @kad_id and rab_mesec = @rab_mesec and flag & 0x02 = 0 order by do_data";
            }
            // The month is sent as its Date part, with any time of day dropped.
            sqlCmd.Parameters.AddWithValue("@kad_id", kad.kadID);
            sqlCmd.Parameters.AddWithValue("@rab_mesec", dRabMesec.Date);

            try
            {
                sqlCon.Open();
                SqlDataReader drSchetov = sqlCmd.ExecuteReader();
                int i = 0;

                while (drSchetov.Read())
                {
                    // Each row becomes a Schetovodna sharing kad. Since i always equals the
                    // position just added, ixClSchetovodna matches the list position.
                    InnerList.Add(new Schetovodna(drSchetov.GetInt32(0), kad));
                    ((Schetovodna)InnerList[i]).ixClSchetovodna = i;
                    // The first item's otDen is the day of dataPromqna on the last element of kad.
                    // Each later item starts the day after the previous doData: a previous doData
                    // on the 15th gives otDen 16, and one on the month's last day gives 1.
                    if (((Schetovodna)InnerList[i]).ixClSchetovodna > 0)
                    {
                        ((Schetovodna)InnerList[i]).otDen = ((Schetovodna)InnerList[i - 1]).doData.AddDays(1).Day;
                    }
                    else
                    {
                        ((Schetovodna)InnerList[i]).otDen = kad[kad.Count - 1].dataPromqna.Day;
                    }
                    i++;
                }
                // Closing the reader frees the still-open connection, which SumatoriVMesec then
                // receives and uses.
                drSchetov.Close();

                dicSmrOsd = Sumator.SumatoriVMesec(dRabMesec, sqlCon, 1, 3, 2,
                                                                  4, 5, -1003, 
                                                                  -1000, -1004, -1005, -513);   
            }
            catch (Exception e)
            {
                // On any failure the error is shown, kadID becomes -1 and the constructor returns.
                // The linking below is then skipped, so items already added keep schetovodni
                // unset, while the finally block still closes the connection.
                MessageBox.Show(e.Message, "SchetovodnaCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iKad_id = -1;
                return;
            }
            finally
            {
                sqlCon.Close();
            }

            // Items are given this collection through schetovodni only after all rows are read and
            // the connection is closed.
            if (Count > 0)
            {
                ((Schetovodna)InnerList[0]).schetovodni = this;
                ((Schetovodna)InnerList[0]).otsastviq = ((Schetovodna)InnerList[0]).otsastviq;
            }
            for (int i = 1; i < Count; i++)
            {
                ((Schetovodna)InnerList[i]).schetovodni = this;
            }
        }

        /// <summary>
        /// Конструктор, създава Schetovodna колекция по id на служител
        /// </summary>
        /// <param name="kad_id">id на Kadar обекта по който конструктора да създаде KadarCollection</param>
        /// <param name="mes">месеца по който да се строи колекцията</param>
        public SchetovodnaCollection(int kad_id, DateTime mes, bool bSazdaiKadar)
        {
            iKad_id = kad_id;
            dRabMesec = new DateTime(mes.Year, mes.Month, 1);

            if (dRabMesec == Global.rabMesec)
            {
                csPromBazi = Global.promBaziRMesec;
            }
            else
            {
                csPromBazi = new PromBazi(dRabMesec);
            }

            SqlConnection sqlCon = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.Connection = sqlCon;

            // Uses the same flag rule, joined with kadri: rows count only if the kad_id has a
            // k_data_promqna between day 1 and @maxd, the month's last day. A kad_id with no such
            // kadri row yields no items.
            if (dRabMesec < Global.tekMesec && csPromBazi.izvajdaneKorekcii)
            {
                sqlCmd.CommandText = "select s.schet_id, s.do_data, min(k.k_data_promqna) from kadri k, schetovodna s " +
                                     "where k.kad_id = @kad_id and k.k_data_promqna between @rab_mesec and @maxd " +
                                     "and k.kad_id = s.kad_id and s.rab_mesec = @rab_mesec and s.flag & 0x02 <> 0 " +
                                     "group by s.schet_id, s.do_data order by s.do_data";
            }
            else
            {
                sqlCmd.CommandText = "select s.schet_id, s.do_data, min(k.k_data_promqna) from kadri k, schetovodna s " +
                                     "where k.kad_id = @kad_id and k.k_data_promqna between @rab_mesec and @maxd " +
                                     "and k.kad_id = s.kad_id and s.rab_mesec = @rab_mesec and s.flag & 0x02 = 0 " +
                                     "group by s.schet_id, s.do_data order by s.do_data";
            }
            sqlCmd.Parameters.AddWithValue("@kad_id", kad_id);
            sqlCmd.Parameters.AddWithValue("@rab_mesec", dRabMesec);
            sqlCmd.Parameters.AddWithValue("@maxd", new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month)));
            KadarCollection kc;
            // With bSazdaiKadar, one KadarCollection is loaded and shared by every item. Without
            // it, kc stays null and each item is built with this collection instead.
            if (bSazdaiKadar)
            {
                kc = new KadarCollection(kad_id, dRabMesec);
            }
            else
            {
                kc = null;
            }
            try
            {
                sqlCon.Open();
                SqlDataReader drSchetov = sqlCmd.ExecuteReader();

                DateTime dt;

                int i = 0;
                while (drSchetov.Read())
                {
                    // Column 2 is the earliest k_data_promqna of the month; only the first row's
                    // value ends up used.
                    dt = (DateTime)drSchetov[2];
                    if (bSazdaiKadar)
                    {
                        InnerList.Add(new Schetovodna(drSchetov.GetInt32(0), kc));
                    }
                    else
                    {
                        // Dobavi already sets ixClSchetovodna to the position, so the assignment
                        // after it writes the same value.
                        this.Dobavi(new Schetovodna(drSchetov.GetInt32(0), this));    
                    }
                    ((Schetovodna)InnerList[i]).ixClSchetovodna = i;
                    // Item 0 starts on the day of that earliest k_data_promqna, and later items
                    // follow the previous doData.
                    if (((Schetovodna)InnerList[i]).ixClSchetovodna > 0)
                    {
                        ((Schetovodna)InnerList[i]).otDen = ((Schetovodna)InnerList[i-1]).doData.AddDays(1).Day;
                    }
                    else
                    {
                        ((Schetovodna)InnerList[i]).otDen = dt.Day;
                    }
                    i++;
                }
                drSchetov.Close();

                dicSmrOsd = Sumator.SumatoriVMesec(dRabMesec, sqlCon, 1, 3, 2,
                                                                  4, 5, -1003,
                                                                  -1000, -1004, -1005, -513); 


            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "SchetovodnaCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);

                iKad_id = -1;
                return;
            }
            finally
            {
                sqlCon.Close();
            }

            if (Count > 0)
            {
                ((Schetovodna)InnerList[0]).schetovodni = this;
            }
            // Every later item copies otsastviq from item 0 so all items share its value. Item 0's
            // schetovodni is set in the block above, before its otsastviq is read here.
            for (int i = 1; i < Count; i++)
            {
                ((Schetovodna)InnerList[i]).schetovodni = this;
                ((Schetovodna)InnerList[i]).otsastviq = ((Schetovodna)InnerList[0]).otsastviq;
            }
        }

        /// <summary>
        /// Reloads the whole set for the owner and month of aSchet. aSchet is used only for its
        /// ownerKad and rabMesec and is not itself added; each loaded item is built with
        /// aSchet.ownerKad.
        /// </summary>
        public SchetovodnaCollection(Schetovodna aSchet)
        {
            iKad_id = (int)aSchet.ownerKad.kadID;
            // This day-1 value only picks the PromBazi; @rab_mesec below still uses
            // aSchet.rabMesec.Date.
            dRabMesec = new DateTime(aSchet.rabMesec.Year, aSchet.rabMesec.Month, 1);

            if (dRabMesec == Global.rabMesec)
            {
                csPromBazi = Global.promBaziRMesec;
            }
            else
            {
                csPromBazi = new PromBazi(dRabMesec);
            }

            SqlConnection sqlCon = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.Connection = sqlCon;

            if (dRabMesec < Global.tekMesec && csPromBazi.izvajdaneKorekcii)
            {
                sqlCmd.CommandText = "select schet_id from schetovodna where kad_id = @kad_id and " +
                                     "rab_mesec = @rab_mesec and flag & 0x02 <> 0 order by do_data";
            }
            else
            {
                sqlCmd.CommandText = "select schet_id from schetovodna where kad_id = @kad_id and rab_mesec = @rab_mesec and flag & 0x02 = 0 order by do_data";
            }
            sqlCmd.Parameters.AddWithValue("@kad_id", aSchet.ownerKad.kadID);
            sqlCmd.Parameters.AddWithValue("@rab_mesec", aSchet.rabMesec.Date);

            try
            {
                sqlCon.Open();
                SqlDataReader drSchetov = sqlCmd.ExecuteReader();

                int i = 0;
                while (drSchetov.Read())
                {
                    InnerList.Add(new Schetovodna(drSchetov.GetInt32(0), aSchet.ownerKad));
                    ((Schetovodna)InnerList[i]).ixClSchetovodna = i;
                    // Item 0 starts on the dataPromqna day of the last element of aSchet.ownerKad.
                    if (((Schetovodna)InnerList[i]).ixClSchetovodna > 0)
                    {
                        ((Schetovodna)InnerList[i]).otDen = ((Schetovodna)InnerList[i-1]).doData.AddDays(1).Day;
                    }
                    else
                    {
                        ((Schetovodna)InnerList[i]).otDen = aSchet.ownerKad[aSchet.ownerKad.Count - 1].dataPromqna.Day;
                    }
                    i++;
                }
                drSchetov.Close();

                dicSmrOsd = Sumator.SumatoriVMesec(dRabMesec, sqlCon, 1, 3, 2,
                                                                  4, 5, -1003,
                                                                  -1000, -1004, -1005, -513); 

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "SchetovodnaCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iKad_id = -1;
                return;
            }
            finally
            {
                sqlCon.Close();
            }

            if (Count > 0)
            {
                ((Schetovodna)InnerList[0]).schetovodni = this;
            }
            for (int i = 1; i < Count; i++)
            {
                ((Schetovodna)InnerList[i]).schetovodni = this;
                ((Schetovodna)InnerList[i]).otsastviq = ((Schetovodna)InnerList[0]).otsastviq;
            }
        }

        public SchetovodnaCollection(string slNo, DateTime mes, string zveno)
        {
            // Every '?' in zveno becomes '_' before it is sent. A null zveno makes Replace throw
            // here, outside the try.
            zveno = zveno.Replace('?', '_');

            dRabMesec = new DateTime(mes.Year, mes.Month, 1);

            if (dRabMesec == Global.rabMesec)
            {
                csPromBazi = Global.promBaziRMesec;
            }
            else
            {
                csPromBazi = new PromBazi(dRabMesec);
            }

            SqlConnection sqlCon = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand();

            // The procedure returns through output parameters a kad_id, a comma-separated id list
            // in @ids of at most 250 characters, and @otden. @prikl carries izvajdaneKorekcii.
            sqlCmd.CommandText = "sp_SchetIDsPoSlNo";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            sqlCmd.Parameters.Add("@kad_id", SqlDbType.Int).Direction = ParameterDirection.Output;           
            sqlCmd.Parameters.Add("@ids", SqlDbType.NVarChar, 250).Direction = ParameterDirection.Output;
            sqlCmd.Parameters.Add("@otden", SqlDbType.Int).Direction = ParameterDirection.Output;

            sqlCmd.Parameters.AddWithValue("@slno", slNo);
            sqlCmd.Parameters.AddWithValue("@zveno", zveno);
            sqlCmd.Parameters.AddWithValue("@rab_mes", dRabMesec);
            sqlCmd.Parameters.AddWithValue("@maxd", new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month)));
            sqlCmd.Parameters.AddWithValue("@prikl", csPromBazi.izvajdaneKorekcii);

            sqlCmd.Connection = sqlCon;

            try
            {
                sqlCon.Open();
                sqlCmd.ExecuteNonQuery();

                // A missing kad_id, including DBNull whose ToString gives an empty string, ends
                // the constructor with no items. kadID then stays 0 rather than -1, dicSmrOsd
                // stays null, and finally still closes the connection.
                if (sqlCmd.Parameters["@kad_id"].Value == null || sqlCmd.Parameters["@kad_id"].Value.ToString() == "")
                {
                    return;
                }

                iKad_id = (int)sqlCmd.Parameters["@kad_id"].Value;

                String strIds = sqlCmd.Parameters["@ids"].Value.ToString();
                String[] ids = strIds.Split(new char[] { ',' });

                // The loop stops one short of the split length, so the piece after the last comma
                // is not parsed. For example, "12,15," splits into "12", "15" and "" and loads ids
                // 12 and 15. A piece that is not an integer makes int.Parse throw into the catch.
                for (int i = 0; i < ids.Length - 1; i++)
                {
                    // Items here are built with this collection rather than a KadarCollection.
                    InnerList.Add(new Schetovodna(int.Parse(ids[i]), this));
                    ((Schetovodna)InnerList[i]).ixClSchetovodna = i;
                    // Item 0 takes otDen from @otden; a DBNull there makes the unboxing cast throw
                    // into the catch.
                    if (((Schetovodna)InnerList[i]).ixClSchetovodna > 0)
                    {
                        ((Schetovodna)InnerList[i]).otDen = ((Schetovodna)InnerList[i - 1]).doData.AddDays(1).Day;
                    }
                    else
                    {
                        ((Schetovodna)InnerList[i]).otDen = (int)(sqlCmd.Parameters["@otden"].Value);
                    }
                }

                dicSmrOsd = Sumator.SumatoriVMesec(dRabMesec, sqlCon, 1, 3, 2,
                                                                  4, 5, -1003,
                                                                  -1000, -1004, -1005, -513); 
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "SchetovodnaCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);

                iKad_id = -1;
                return;
            }
            finally
            {
                sqlCon.Close();
            }

            if (Count > 0)
            {
                ((Schetovodna)InnerList[0]).schetovodni = this;
            }
            for (int i = 1; i < Count; i++)
            {
                ((Schetovodna)InnerList[i]).schetovodni = this;
                ((Schetovodna)InnerList[i]).otsastviq = ((Schetovodna)InnerList[0]).otsastviq;
            }
        }

        /// <summary>
        /// Creates an empty collection for Global.rabMesec with kadID -1 and an empty sumator
        /// dictionary. Items can then be added through Dobavi or Dobavi_Sortirane.
        /// </summary>
        public SchetovodnaCollection()
        {
            iKad_id = -1;
            dRabMesec = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, 1);
            dicSmrOsd = new Dictionary<int, Sumator>();

            // The comparison is exact, so the shared Global.promBaziRMesec is used only when
            // Global.rabMesec itself is day 1 at midnight.
            if (dRabMesec == Global.rabMesec)
            {
                csPromBazi = Global.promBaziRMesec;
            }
            else
            {
                csPromBazi = new PromBazi(dRabMesec);
            }
        }

        /// <summary>
        /// Имот за достъп до искаеното kad_id на обобщения Kadar обект
        /// </summary>
        public int kadID
        {
            get { return iKad_id; }
            set { iKad_id = value; }
        }

        /// <summary>
        /// Имот за достъп до искаеното rab_mesec на обобщения Kadar обект
        /// </summary>
        public DateTime rabMesec
        {
            get { return dRabMesec; }
            set { dRabMesec = value; }
        }


        /// <summary>
        /// The setter replaces only this collection's reference; Global.promBaziRMesec is left as
        /// it is.
        /// </summary>
        public PromBazi promBazi
        {
            get { return csPromBazi; }
            set { csPromBazi = value; }
        }

        /// <summary>
        /// Read-only, and may be null after a failed or early-ended load.
        /// </summary>
        public Dictionary<int, Sumator> sumatoriOsd
        {
            get { return dicSmrOsd; }
        }

        /// <summary>
        /// Връща първата Schetovodna, чиято крайна дата не е преди дадената дата
        /// </summary>
        public Schetovodna this[DateTime data]
        {
            // Scans in list order and returns the first item whose doData is on or after data, so
            // it depends on the doData ordering the loading queries give. For example, with items
            // ending on the 10th and 31st, the 5th and the 10th give item 0, the 11th gives item
            // 1, and nothing later matches, so null is returned.
            get 
            {
                for(int i = 0; i < Count; i++)
                {
                    if(data <= this[i].doData)
                    {
                        return this[i];
                    }
                }
                return null;
            }
            // Replaces the first matching item in place without changing ixClSchetovodna,
            // schetovodni or any neighbour's doData. If no item matches, nothing happens.
            set
            {
                for (int i = 0; i < Count; i++)
                {
                    if (data <= this[i].doData)
                    {
                        this[i] = value;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Метод за достъп до индексатора на обекта
        /// </summary>
        public Schetovodna this[int index]
        {
            get { return (Schetovodna)InnerList[index]; }
            // Setting by index also leaves ixClSchetovodna, schetovodni and neighbouring dates
            // unchanged.
            set { InnerList[index] = value; }
        }

        /// <summary>
        /// При добавяне на схетоводна "в средат" се включва в колекцията,
        /// и автоматично се подрязват границите на отделните схетоводни
        /// </summary>
        /// <param name="aSchet">Сето, които трябва да се добави в колекацията, задаване на секцията otDen е обчазтелно</param>
        public int Dobavi_Sortirane(Schetovodna aSchet)
        {
            // Inserts aSchet before the first item whose otDen is greater, so aSchet takes over
            // the tail of the preceding item's period. If that first item is item 0, nothing is
            // added and 0 is returned. Example: items with otDen 1 and 16 end on the 15th and
            // 31st, and aSchet has otDen 10 with otData on the 10th. At i = 1, item 0's doData
            // becomes the 9th, aSchet.doData becomes day 15, aSchet goes in at 1, and the old item
            // 1 becomes 2.
            for (int i = 0; i < Count; i++)
            {
                    if (aSchet.otDen < ((Schetovodna)InnerList[i]).otDen)
                    {
                        if (i == 0)
                        {
                            return 0;
                        }
                        ((Schetovodna)InnerList[i - 1]).doData = aSchet.otData.AddDays(-1);
                        // aSchet ends the day before the following item's otDen, in aSchet's own
                        // year and month. A following otDen of 1 would ask for day 0, and the
                        // DateTime constructor throws.
                        aSchet.doData = new DateTime(aSchet.doData.Year, aSchet.doData.Month, ((Schetovodna)InnerList[i]).otDen - 1);
                        InnerList.Insert(i, aSchet);
                        this[i].ixClSchetovodna = i;
                        // Every item after the new one moves up one position, so its index is
                        // incremented.
                        for(int j = i+1; j < Count; j++)
                        {
                            this[j].ixClSchetovodna++;
                        }
                        return i;
                    }
                }
            // An empty collection takes aSchet through Dobavi at index 0, with its doData
            // unchanged.
            if (Count == 0)
            {
                return Dobavi(aSchet);
            }
            // If aSchet starts after the last item's doData day, nothing is added and 0 is
            // returned. A result of 0 can therefore mean rejection as well as placement at index
            // 0.
            if(aSchet.otDen > ((Schetovodna)InnerList[Count-1]).doData.Day)
            {
                return 0;
            }
            // When appending, aSchet runs to the last day of its month, and the last item is cut
            // to end the day before aSchet.otData. For example, with a last item running from the
            // 16th to the 31st and aSchet.otDen 20 with otData on the 20th, aSchet ends on the
            // 31st and the old item ends on the 19th.
            aSchet.doData = new DateTime(aSchet.doData.Year, aSchet.doData.Month, DateTime.DaysInMonth(aSchet.doData.Year, aSchet.doData.Month));
            aSchet.ixClSchetovodna = Count;
            ((Schetovodna)InnerList[Count - 1]).doData = aSchet.otData.AddDays(-1);
            return InnerList.Add(aSchet);
        }

        /// <summary>
        /// Добавя обект Schetovodna в колекцията
        /// </summary>
        /// <param name="aSchet">обекта за добавяне</param>
        /// <returns>Индекса на новода обект</returns>
        public int Dobavi(Schetovodna aSchet)
        {
            // Appends without touching otDen or any doData. The current Count is the position the
            // item is about to take.
            aSchet.ixClSchetovodna = Count;
            return InnerList.Add(aSchet);
        }

        /// <summary>
        /// Премахва Schetovodna на дадена позиция
        /// </summary>
        /// <param name="ix">Индекса на schetovodna, която ще се премахва</param>
        public void RemoveAt(int ix)
        {
            // Index 0 and out-of-range indexes are ignored, so the first item cannot be removed
            // this way. The previous item is stretched to the removed item's doData, so removing
            // one that ends on the 31st makes its predecessor end on the 31st. Later items shift
            // down and are renumbered. This hides CollectionBase.RemoveAt, so calls made through a
            // CollectionBase or IList reference reach the base version without these steps.
            if (ix <= 0 || ix >= Count)
            {
                return;
            }
            ((Schetovodna)InnerList[ix-1]).doData = ((Schetovodna)InnerList[ix]).doData;
            InnerList.RemoveAt(ix);
            for (int i = ix; i < Count; i++)
            {
                this[i].ixClSchetovodna--;
            }
        }

        /// <summary>
        /// Искаеното Schetovodna се премахва от колекцията
        /// </summary>
        /// <param name="aSchet">Schetovodna, която трябва да се премахне</param>
        public void IztriiPoStoinost(Schetovodna aSchet)
        {
            // Follows the same rules as RemoveAt, with the position found by IndexOf. An item that
            // is not found (-1) or that sits at position 0 is left in place.
            int ix = this.IndexOf(aSchet);
            if (ix > 0)
            {
                ((Schetovodna)InnerList[ix - 1]).doData = ((Schetovodna)InnerList[ix]).doData;
                // Remove drops the first element equal to aSchet, which is the same one IndexOf
                // found at ix.
                InnerList.Remove(aSchet);

                for (int i = ix; i < Count; i++)
                {
                    this[i].ixClSchetovodna--;
                }
            }
        }

        /// <summary>
        /// Метод за достъп до Indexof метода за колекциите
        /// Намира индекса на зададения обект
        /// </summary>
        /// <param name="aSchet">Обекта, който се търси</param>
        /// <returns>Индекса на обекта ако той е намерен. Иначе -1</returns>
        public int IndexOf(Schetovodna aSchet)
        {
            // Matching uses Equals on the items, so an Equals override in Schetovodna would decide
            // what counts as found.
            return InnerList.IndexOf(aSchet);
        }

        /// <summary>
        /// Проверява дали в дадена схетоводна има промяна в перо В ДАДЕН МЕСЕЦ
        /// </summary>
        /// <param name="p">Перо от scheto kod_pero и nachislenie да определят конкретно перо, за което се проверява в масива</param>
        /// <returns>true - има промяна; false - няма</returns>
        public bool PromqnaPeroPrezMesec(Pero p)
        {
            // Returns true as soon as any item has no pero under p.kodPero and p.nachislenie, or
            // has one that EqualsPoTip rejects; an empty collection gives false. For example, with
            // three items where only the second lacks the pero, the loop stops at i = 1 and
            // returns true.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].pera[p.kodPero, p.nachislenie] == null ||
                    !p.EqualsPoTip(this[i].pera[p.kodPero, p.nachislenie]))
                {
                    return true;
                }
            }

            return false;
        }
    }

}
