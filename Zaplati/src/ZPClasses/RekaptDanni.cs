/*
 * Defines a key and a value used for totals. RekaptDanniKliuch pairs a pero id with a percentage.
 * It is compared for equality and hashed on both fields, but sorted by the kodPero of a Pero built
 * for each id. RekaptDanni carries a decimal sum and an integer value and combines them field by
 * field, rounding the sum to two places. It also reports whether both fields are zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    [Serializable()]
    public class RekaptDanniKliuch : IComparer, IComparable
    {
        int iPero_id;
        decimal fProcent;

        public RekaptDanniKliuch(int id, decimal p)
        {
            iPero_id = id;
            fProcent = p;
        }

        public int peroID
        {
            get
            {
                return iPero_id;
            }
            set
            {
                iPero_id = value;
            }
        }

        public decimal procent
        {
            get
            {
                return fProcent;
            }
            set
            {
                fProcent = value;
            }
        }

        public override bool Equals(object obj)
        {

            RekaptDanniKliuch rdk = (RekaptDanniKliuch)obj;

            if (rdk.peroID == iPero_id && rdk.procent == fProcent)
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            // For example, id 3 with percent 12.5 gives 30000 + 1250 = 31250; the int cast
            // truncates the percent to whole hundredths.
            return (iPero_id * 10000 + (int)(fProcent * 100));
        }

        /// <summary>
        /// Builds a Pero for each id on every call; keys with the same kodPero compare as 0
        /// whatever their percentages.
        /// </summary>
        public static int Compare(RekaptDanniKliuch rdk1, RekaptDanniKliuch rdk2)
        {
            Pero pero1 = new Pero(rdk1.peroID);
            Pero pero2 = new Pero(rdk2.peroID);
            if (pero1.kodPero > pero2.kodPero)
                return 1;
            else
                if (pero1.kodPero < pero2.kodPero)
                return -1;

            return 0;
        }

        public int Compare(object x, object y)
        {
            RekaptDanniKliuch rdk1 = (RekaptDanniKliuch)x;
            RekaptDanniKliuch rdk2 = (RekaptDanniKliuch)y;

            Pero pero1 = new Pero(rdk1.peroID);
            Pero pero2 = new Pero(rdk2.peroID);
            if (pero1.kodPero > pero2.kodPero)
                return 1;
            else
                if (pero1.kodPero < pero2.kodPero)
                return -1;

            return 0;
        }

        /// <summary>
        /// Delegates to the static Compare, so sorting through IComparable and through IComparer
        /// gives the same order.
        /// </summary>
        public int CompareTo(Object obj)
        {
            RekaptDanniKliuch rdk1 = this;
            RekaptDanniKliuch rdk2 = (RekaptDanniKliuch)obj;
            return Compare(rdk1, rdk2);
        }
    }

    [Serializable()]
    public class RekaptDanni
    {
        public decimal suma;
        public int stoinost;

        public RekaptDanni(decimal s, int d)
        {
            suma = s;
            stoinost = d;
        }

        public RekaptDanni()
        {
            suma = 0;
            stoinost = 0;
        }

        public bool Nulevi()
        {
            // Treats any sum within 0.001 of zero as zero, so tiny remainders do not count as
            // data.
            return (suma >= -0.001m && suma <= 0.001m && stoinost == 0);
        }

        public static RekaptDanni operator +(RekaptDanni rd1, RekaptDanni rd2)
        {
            // For example, 0.125 + 0.000 gives 0.13 because midpoints round away from zero, while
            // stoinost adds exactly. The result is a new object, and both operands stay unchanged.
            return new RekaptDanni(Math.Round((rd1.suma + rd2.suma), 2, MidpointRounding.AwayFromZero), (rd1.stoinost + rd2.stoinost));
        }

        public static RekaptDanni operator -(RekaptDanni rd1, RekaptDanni rd2)
        {
            return new RekaptDanni(Math.Round((rd1.suma - rd2.suma), 2, MidpointRounding.AwayFromZero), (rd1.stoinost - rd2.stoinost));
        }
    }
}
