/*
 * Keeps the NazUvoPeriod ranges of one kad_id in a list ordered by From. The id constructor loads
 * them from kad_naz_uvo, and ZapaziDB writes them back by deleting the id's rows and reinserting
 * the list in one transaction. Dobavi inserts a period in order and trims, splits or drops
 * existing periods that compare == to it. DobaviUvolnenie only cuts a range out. The query methods
 * read the ordered list, with Konstanti.NullDate and Konstanti.EndDate as open bounds.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Summary description for NazUvoPeriodCollection.
    /// </summary>
    public class NazUvoPeriodCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Orders by From alone, so Sort leaves periods with equal From in no defined order.
        /// </summary>
        public class NazUvoPeriodComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                return ((NazUvoPeriod)x).From.CompareTo(((NazUvoPeriod)y).From);
            }
        }

        /// <summary>
        /// Row key in kad_naz_uvo; the parameterless constructor sets -1, which makes ZapaziDB
        /// return false without touching the database.
        /// </summary>
        private long iKadID;
        public long kadID
        {
            get { return iKadID; }
            set { iKadID = value; }
        }

        public NazUvoPeriodCollection()
        {
            iKadID = -1;
        }

        public NazUvoPeriodCollection(long aKadID)
        {
            iKadID = aKadID;
            if (iKadID < 0)
                return;

            SqlConnection Conn;
            SqlCommand CommandSQL;

            Conn = new SqlConnection(Global.strPredprConn);
            CommandSQL = new SqlCommand("", Conn);
            try
            {
                // Rows arrive ordered by start date, and each passes through Dobavi, so loaded
                // data follows the same ordering and trimming rules as added periods.
                CommandSQL.CommandText = "SELECT * FROM kad_naz_uvo WHERE kad_id=" + iKadID.ToString() + " ORDER BY knu_data_ot ASC";
                if (Conn.State != ConnectionState.Open)
                    Conn.Open();

                SqlDataReader myReader = CommandSQL.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // A DBNull column gives an empty string that DateTime.Parse rejects; the
                        // empty catch then keeps the rows read so far, and finally still closes
                        // the connection.
                        Dobavi(new NazUvoPeriod(DateTime.Parse(myReader["knu_data_ot"].ToString()), DateTime.Parse(myReader["knu_data_do"].ToString())));
                    }
                }
                myReader.Close();
            }
            catch (Exception) { }
            finally
            {
                Conn.Close();
            }
        }

        public NazUvoPeriod this[int index]
        {
            get { return (NazUvoPeriod)InnerList[index]; }
            set { InnerList[index] = value; }
        }

        public void Sort()
        {
            if (Count > 1)
                this.InnerList.Sort(new NazUvoPeriodComparer());
        }

        /// <summary>
        /// Inserts value before the first period it is not &gt; than, or at the end, and moves
        /// every existing period that compares == to it off value's days. Example: 1–31 Jan plus
        /// value 10–15 Jan gives 1–9 Jan, value, 16–31 Jan.
        /// </summary>
        public void Dobavi(NazUvoPeriod value)
        {
            int pos = Count;
            bool adP = false;
            for (int i = 0; i < Count; i++)
            {
                // adP keeps the first insertion point; only the trimming branches move it later.
                if (!(value > this[i]) && !adP)
                {
                    pos = i;
                    adP = true;
                }

                if (this[i] == value)
                {
                    // Existing period inside value: drop it and step i back so the element shifted
                    // into slot i is checked too.
                    if ((this[i].From >= value.From) && (this[i].To <= value.To))
                    {
                        RemoveAt(i);
                        i--;
                    }
                    else if ((this[i].From < value.From) && (this[i].To > value.To))
                    {
                        // Existing period strictly contains value: its tail becomes a new period
                        // at i+1, its head ends the day before value.From, and value goes between.
                        InnerList.Insert(i + 1, new NazUvoPeriod(value.To.AddDays(1), this[i].To));
                        this[i].To = value.From.AddDays(-1);
                        pos = i + 1;
                    }
                    else if (this[i].From < value.From)
                    {
                        // Existing period starts earlier: it now ends the day before value.From
                        // and value follows it, e.g. 1–10 Mar with value 5–20 Mar becomes 1–4 Mar.
                        this[i].To = value.From.AddDays(-1);
                        pos = i + 1;
                    }
                    else if (this[i].To > value.To)
                    {
                        // Existing period ends later: it starts the day after value.To, and value
                        // keeps the earlier insertion point before it.
                        this[i].From = value.To.AddDays(1);
                    }
                }
            }
            InnerList.Insert(pos, value);
        }

        /// <summary>
        /// Cuts value's days out with the same cases as Dobavi but never inserts value; 1–31 Jan
        /// minus 10–15 Jan leaves 1–9 Jan and 16–31 Jan.
        /// </summary>
        public void DobaviUvolnenie(NazUvoPeriod value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i] == value)
                {
                    if ((this[i].From >= value.From) && (this[i].To <= value.To))
                    {
                        RemoveAt(i);
                        i--;
                    }
                    else if ((this[i].From < value.From) && (this[i].To > value.To))
                    {
                        InnerList.Insert(i + 1, new NazUvoPeriod(value.To.AddDays(1), this[i].To));
                        this[i].To = value.From.AddDays(-1);
                        // Skips the new tail so it is not tested against value again.
                        i++;
                    }
                    else if (this[i].From < value.From)
                    {
                        this[i].To = value.From.AddDays(-1);
                    }
                    else if (this[i].To > value.To)
                    {
                        this[i].From = value.To.AddDays(1);
                    }
                }
            }
        }

        /// <summary>
        /// With a null trans it opens its own connection and transaction, commits or rolls back,
        /// and closes. With a caller's trans it runs on trans.Connection and leaves commit and
        /// rollback to the caller, who only sees false on failure.
        /// </summary>
        public bool ZapaziDB(SqlTransaction trans)
        {
            bool doItIByMyself = false;
            if (trans == null)
                doItIByMyself = true;

            if (kadID < 0)
                return false;

            SqlConnection Conn = new SqlConnection(Global.strPredprConn);
            SqlCommand CommandSQL = new SqlCommand();
            
            try
            {
                if (doItIByMyself)
                {
                    if (Conn.State != ConnectionState.Open)
                        Conn.Open();
                    trans = Conn.BeginTransaction();
                }
                CommandSQL.Connection = doItIByMyself ? Conn : trans.Connection;
                CommandSQL.Transaction = trans;

                // Delete-then-insert replaces every stored row of the id with the current list.
                CommandSQL.CommandText = "DELETE FROM kad_naz_uvo WHERE kad_id=" + kadID.ToString();
                if (CommandSQL.Connection.State != ConnectionState.Open)
                    CommandSQL.Connection.Open();
                CommandSQL.ExecuteNonQuery();

                for (int i = 0; i < Count; i++)
                {
                    // Dates are written as quoted MM-dd-yyyy text, e.g. 5 Mar 2024 as
                    // '03-05-2024'.
                    CommandSQL.CommandText = String.Format("INSERT INTO kad_naz_uvo (kad_id, knu_data_ot, knu_data_do) VALUES ({0}, '{1}', '{2}')", kadID, this[i].From.ToString("MM-dd-yyyy"), this[i].To.ToString("MM-dd-yyyy"));
                    CommandSQL.ExecuteNonQuery();
                }
                if (doItIByMyself)
                    trans.Commit();
            }
            catch (Exception)
            {
                if (doItIByMyself && trans != null)
                    trans.Rollback();
                return false;
            }
            finally
            {
                if (doItIByMyself)
                    Conn.Close();
            }
            return true;
        }

        /// <summary>
        /// Equal counts and pairwise NazUvoPeriod.Equals in list order; both operands must be
        /// non-null because Count is read directly.
        /// </summary>
        public static bool operator ==(NazUvoPeriodCollection a, NazUvoPeriodCollection b)
        {
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
            {
                if (!a[i].Equals(b[i]))
                    return false;
            }

            return true;
        }

        public static bool operator !=(NazUvoPeriodCollection a, NazUvoPeriodCollection b)
        {
            if (a.Count != b.Count)
                return true;

            for (int i = 0; i < a.Count; i++)
            {
                if (!a[i].Equals(b[i]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Equals and GetHashCode keep object's identity behaviour, unlike the content-based == and
        /// !=.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// Reads the last period, so the list must be ordered: its To if below EndDate, else its
        /// From if above NullDate, else EndDate. A last period from 1 Jan 2020 to EndDate yields 1
        /// Jan 2020.
        /// </summary>
        public DateTime  MaxDate()
        {
            if (Count == 0)
                return Konstanti.EndDate;
            if (this[Count - 1].To < Konstanti.EndDate)
                return this[Count - 1].To;
            else if (this[Count - 1].From > Konstanti.NullDate)
                return this[Count - 1].From;
            else
                return Konstanti.EndDate;
        }

        /// <summary>
        /// Mirror of MaxDate on the first period: its From, else its To, else NullDate.
        /// </summary>
        public DateTime MinDate()
        {
            if (Count == 0)
                return Konstanti.NullDate;
            if (this[0].From > Konstanti.NullDate)
                return this[0].From;
            else if (this[0].To < Konstanti.EndDate)
                return this[0].To;
            else
                return Konstanti.NullDate;
        }

        /// <summary>
        /// Scans from the end for the last period starting on or before date and returns its From,
        /// even if it has ended. With 1–10 Feb and 1–31 Mar, 20 Feb gives 1 Feb. Empty lists and
        /// earlier dates give default(DateTime).
        /// </summary>
        public DateTime GetDateNaz(DateTime  date)
        {
            if (Count == 0)
                return new DateTime();

            if (date < this[0].From)
                return new DateTime();

            for (int i = Count - 1; i >= 0; i--)
            {
                if (date >= this[i].From)
                    return this[i].From;
            }
            return new DateTime();
        }

        public DateTime GetDateUvo(DateTime date)
        {
            NazUvoPeriod period = new NazUvoPeriod(date, date);
            if (Count == 0)
                return new DateTime();

            if (period < this[0])
                return new DateTime();

            // The day compares == to a period: default(DateTime); otherwise the first period from
            // the end that the day is > than yields the day after its To.
            for (int i = Count - 1; i >= 0; i--)
            {
                if (this[i] == period)
                    return new DateTime();
                if (period > this[i])
                    return this[i].To.AddDays(1);
            }
            return new DateTime();
        }

        /// <summary>
        /// True when the range compares == to no period, so an empty list gives true.
        /// </summary>
        public bool IsUvo(DateTime aFrom, DateTime aTo)
        {
            NazUvoPeriod period = new NazUvoPeriod(aFrom, aTo);
            for (int i = 0; i < Count; i++)
            {
                if (period == this[i])
                    return false;
            }
            return true;
        }

        public bool IsUvo(DateTime aDay)
        {
            NazUvoPeriod period = new NazUvoPeriod(aDay, aDay);
            for (int i = 0; i < Count; i++)
            {
                if (period == this[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Subtracts month lengths from a 1-based day of year: day 60 of 2024 leaves 29 after
        /// January and stops in February, giving 29 Feb. Days below 1 or past the year's end make
        /// the DateTime constructor throw.
        /// </summary>
        public static DateTime DayToDate(int day, int year)
        {
            int aDay = day;
            int aMonth;
            for (aMonth = 0; aMonth < 12; aMonth++)
            {
                if (aDay - DateTime.DaysInMonth(year, aMonth + 1) <= 0)
                    break;
                aDay -= DateTime.DaysInMonth(year, aMonth + 1);
            }
            return new DateTime(year, aMonth + 1, aDay);
        }

        /// <summary>
        /// Inverse of DayToDate: 1 Mar 2024 gives 31 + 29 + 1 = 61.
        /// </summary>
        public static int DateToDay(DateTime date)
        {
            int aDay = 0;
            for (int month = 1; month < date.Month; month++)
            {
                aDay += DateTime.DaysInMonth(date.Year, month);
            }
            aDay += date.Day;
            return aDay;
        }

        /// <summary>
        /// One int per day, 0 by default; each period comparing == to the year range fills its
        /// clipped days with 1, or 2 if the day just before or after already holds 1.
        /// </summary>
        public int[] GetYear(int year)
        {
            int maxKol = (DateTime.IsLeapYear(year)) ? 366 : 365;
            int[] ret = new int[maxKol];

            for (int i = 0; i < Count; i++)
            {
                if (this[i] == new NazUvoPeriod(new DateTime(year, 1, 1), new DateTime(year, 12, 31)))
                {
                    int begin, end;
                    begin = (this[i].From < new DateTime(year, 1, 1)) ? 0 : DateToDay(this[i].From) - 1;
                    end = (this[i].To > new DateTime(year, 12, 31)) ? maxKol - 1 : DateToDay(this[i].To) - 1;

                    // In list order, 1–10 Jan fills indexes 0–9 with 1; 11–20 Jan sees ret[9] == 1
                    // and fills 2; 21–31 Jan sees ret[19] == 2, not 1, and fills 1.
                    int bbPer = 1;
                    if ((begin > 0) && (ret[begin - 1] == 1))
                        bbPer = 2;
                    if ((end < maxKol - 1) && (ret[end + 1] == 1))
                        bbPer = 2;
                    for (int j = begin; j <= end; j++)
                        ret[j] = bbPer;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds text lines in list order: a leading уволнен range before a bounded first From,
        /// gaps between periods, one назначен line per period and a trailing уволнен range after a
        /// bounded last To. Dates follow the current culture, and open bounds print a fixed marker.
        /// </summary>
        public ArrayList GetPeriods(int year)
        {
            ArrayList ret = new ArrayList();
            if (Count == 0)
                return ret;

            string buf;
            if (this[0].From > Konstanti.NullDate)
            {
                buf = "?????????? - " + (this[0].From < Konstanti.EndDate ? this[0].From.AddDays(-1).ToShortDateString() : "??????????") + "  (уволнен)";
                ret.Add(buf);
            }

            for (int i = 0; i < Count; i++)
            {
                // A gap needs To + 1 <= From - 1: 1–10 and 12–20 Jan give gap 11–11 Jan; 1–10 and
                // 11–20 Jan give none.
                if ((i > 0) && ((this[i - 1].To.AddDays(1) <= this[i].From.AddDays(-1))))
                {
                    buf = this[i-1].To.AddDays(1).ToShortDateString() + " - " + this[i].From.AddDays(-1).ToShortDateString() + "  (уволнен)";
                    ret.Add(buf);
                }
                buf = (this[i].From > Konstanti.NullDate ? this[i].From.ToShortDateString() : "??????????") + " - " + (this[i].To < Konstanti.EndDate ? this[i].To.ToShortDateString() : "??????????") + "  (назначен)";
                ret.Add(buf);
            }
            if (this[Count - 1].To < Konstanti.EndDate)
            {
                buf = this[Count - 1].To.AddDays(1).ToShortDateString() + " - ??????????  (уволнен)";
                ret.Add(buf);
            }
            return ret;
        }

        /// <summary>
        /// For each period overlapping From..To, adds its start, even before From, and the day
        /// after its end when that is within To. Period 1–10 Jan with range 5–31 Jan adds 1 and 11
        /// Jan.
        /// </summary>
        public ArrayList GetPeriodsFirstDay(DateTime From, DateTime To)
        {
            ArrayList ret = new ArrayList();
            if (Count == 0)
                return ret;

            for (int i = 0; i < Count; i++)
            {
                if ((this[i].To >= From) && (this[i].From <= To))
                {
                    ret.Add(this[i].From);
                    if (this[i].To.AddDays(1) <= To)
                        ret.Add(this[i].To.AddDays(1));
                }
            }

            return ret;
        }

        /// <summary>
        /// One MonthOtrDni per calendar month from aFrom's through aTo's month. Each day gets ';'
        /// if its one-day period compares == to a collected period, else 'x;', so a 29-day February
        /// yields 29 entries; aTo before aFrom gives an empty result.
        /// </summary>
        public MonthOtrDniCollection GetOtrDniStrings(DateTime aFrom, DateTime aTo)
        {
            MonthOtrDniCollection ret = new MonthOtrDniCollection();

            if (aTo < aFrom)
                return ret;

            DateTime aMonthNull = new DateTime(aFrom.Year, aFrom.Month, 1);
            DateTime aMonthEnd = new DateTime(aTo.Year, aTo.Month, DateTime.DaysInMonth(aTo.Year, aTo.Month));

            for (DateTime aMonthCur = aMonthNull; aMonthCur < aMonthEnd; aMonthCur = aMonthCur.AddMonths(1))
            {
                DateTime aMonthPer = new DateTime(aMonthCur.Ticks);
                DateTime aStrok = new DateTime(aMonthCur.Year, aMonthCur.Month, DateTime.DaysInMonth(aMonthCur.Year, aMonthCur.Month));

                MonthOtrDni monthOtr = new MonthOtrDni(aMonthCur);
                NazUvoPeriodCollection coll = new NazUvoPeriodCollection();
                bool doOtr = true;
                // The loop stops once a run of matches ends, which relies on the list being
                // ordered.
                for (int i = 0; i < Count; i++)
                {
                    if (new NazUvoPeriod(aMonthPer, aStrok) == this[i])
                    {
                        coll.Dobavi(this[i]);
                        doOtr = false;
                    }
                    else if (!doOtr)
                        break;
                }

                if (doOtr)
                {
                    for (int i = 0; i < DateTime.DaysInMonth(aMonthCur.Year, aMonthCur.Month); i++)
                    {
                        monthOtr.otrDni += "x;";
                    }
                }
                else
                {
                    for (int i = 0; i < DateTime.DaysInMonth(aMonthCur.Year, aMonthCur.Month); i++)
                    {
                        bool dod = false;
                        for (int j = 0; j < coll.Count; j++)
                        {
                            if (new NazUvoPeriod(new DateTime(aMonthCur.Year, aMonthCur.Month, i + 1), new DateTime(aMonthCur.Year, aMonthCur.Month, i + 1)) == coll[j])
                            {
                                dod = true;
                                break;
                            }
                        }
                        if (dod)
                            monthOtr.otrDni += ";";
                        else
                            monthOtr.otrDni += "x;";
                    }
                }
                ret.Dobavi(monthOtr);
            }
            return ret;
        }

        /// <summary>
        /// Copies kadID and rebuilds each period as a new NazUvoPeriod through Dobavi, so edits to
        /// the copy's periods leave this collection unchanged.
        /// </summary>
        public NazUvoPeriodCollection Clone()
        {
            NazUvoPeriodCollection ret = new NazUvoPeriodCollection();
            ret.iKadID = this.iKadID;
            for (int i = 0; i < Count; i++)
            {
                ret.Dobavi(new NazUvoPeriod(this[i].From, this[i].To));
            }
            return ret;
        }
    }
}
