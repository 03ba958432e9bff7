using System;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Период от назначаване (From) до уволнение (To) включително. Операторите сравняват периоди
    /// като отрязъци от време: == - двата периода имат общ ден, &gt; - първият е изцяло след втория,
    /// &lt; - изцяло преди него. Equals - еднакви граници.
    /// </summary>
    public class NazUvoPeriod
    {
        private DateTime dFrom;
        private DateTime dTo;

        public NazUvoPeriod(DateTime aFrom, DateTime aTo)
        {
            dFrom = aFrom;
            dTo = aTo;
        }

        public DateTime From
        {
            get { return dFrom; }
            set { dFrom = value; }
        }

        public DateTime To
        {
            get { return dTo; }
            set { dTo = value; }
        }

        public static bool operator ==(NazUvoPeriod a, NazUvoPeriod b)
        {
            if ((object)a == null || (object)b == null)
                return (object)a == (object)b;
            return a.dFrom <= b.dTo && b.dFrom <= a.dTo;
        }

        public static bool operator !=(NazUvoPeriod a, NazUvoPeriod b)
        {
            return !(a == b);
        }

        public static bool operator >(NazUvoPeriod a, NazUvoPeriod b)
        {
            return a.dFrom > b.dTo;
        }

        public static bool operator <(NazUvoPeriod a, NazUvoPeriod b)
        {
            return a.dTo < b.dFrom;
        }

        public override bool Equals(object obj)
        {
            NazUvoPeriod p = obj as NazUvoPeriod;
            return (object)p != null && p.dFrom == dFrom && p.dTo == dTo;
        }

        public override int GetHashCode()
        {
            return dFrom.GetHashCode() ^ dTo.GetHashCode();
        }
    }
}
