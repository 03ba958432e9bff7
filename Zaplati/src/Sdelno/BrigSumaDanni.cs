using System;

using Pechat;

namespace Sdelno
{
    /// <summary>
    /// One worker's share of one order in one team; bit 1 of flagove means the shared-amount mode
    /// was in force.
    /// </summary>
    public class BrigSumaDanni
    {
        public int brigID;
        public string brigada;
        public int porachkaID;
        public string porachka;
        public Decimal brigSuma;
        public float koef;
        public Decimal suma;
        public short flagove;

        public enum Flagove
        {
            // bit 1: the team's amount is shared by all its orders, so it is counted once per team
            NjamaAgeDate = 1
        }

        public BrigSumaDanni()
        {
        }

    }
}
