/*
 * Keeps a per-month text of day entries (MonthOtrDni), collected in insertion order and looked up
 * by position or by a date within the month.
 */
using System;

namespace Zaplati.ZPClasses
{
    public class MonthOtrDni
    {
        DateTime dtMonth;
        public DateTime month { get { return dtMonth; } }
        string sOtrDni;
        public string otrDni { get { return sOtrDni; } set { sOtrDni = value; } }

        public MonthOtrDni(DateTime aMonth)
        {
            dtMonth = new DateTime(aMonth.Year, aMonth.Month, 1);
            sOtrDni = "";
        }
    }
    public class MonthOtrDniCollection: System.Collections.CollectionBase
    {
        public MonthOtrDniCollection()
        {
        }

        public MonthOtrDni this[int index]
        {
            get { return (MonthOtrDni)InnerList[index]; }
        }

        public MonthOtrDni this[DateTime index]
        {
            get 
            {
                for (int  i = 0;  i < Count;  i++)
	            {
                    // Both sides are the first of the month, but index keeps its time of day, so
                    // 15 March 10:30 becomes 1 March 10:30 and matches nothing; a miss returns
                    // null.
                    if (index.AddDays(-index.Day + 1) == this[i].month)
                        return this[i];
	            }
                return null;
            }
        }

        public void Dobavi(MonthOtrDni month)
        {
            InnerList.Add(month);
        }
    }
}
