/*
 * A line whose amount is fProcent percent of a linked Tip12 line's amount. Its display uses the
 * linked line's code followed by a tilde. Equality by type also compares the linked line and the
 * percent.
 */
using System;

namespace Zaplati.ZPClasses
{
    [Serializable]
    public class Tip93 : Pero
    {
        protected decimal fProcent;
        /// <summary>
        /// The linked line must be set before display, computation or comparison; ToString is the
        /// only member that handles a null link.
        /// </summary>
        protected Tip12 csPero12;

        public Tip93(Schetovodna schet)
        {
            this.enTipPero = TIP_PERO.t93_OsVn_NCC19;
            this.ZarediSchetovodna(schet);
        }

        public Tip93()
        {
            this.enTipPero = TIP_PERO.t93_OsVn_NCC19;
            this.fProcent = 0;
        }

        #region Properties

        public decimal procent
        {
            get { return this.fProcent; }
            set { this.fProcent = value; }
        }

        public Tip12 pero12
        {
            get { return this.csPero12; }
            set { this.csPero12 = value; }
        }

        public override string danni
        {
            get { return this.fProcent + "%"; }
        }

        #endregion Properties

        public override string pokajiDanni()
        {
            return String.Format("{0,3}.~{1,-32}{2}", this.csPero12.kodPero, this.sImePero, this.danni);
        }

        public override string pokajiSuma()
        {
            // The amount is recomputed and stored only when no precomputed amount is marked.
            if (!this.bSmetnataSuma)
            {
                this.fSumaPero = this.SmetniSuma();
            }
            return String.Format("{0,3}.~{1,-32}{2, 8}", this.csPero12.kodPero, this.sImePero, this.fSumaPero.ToString("0.00"));
        }

        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();

            // For example, a linked amount of 1000 at 5 percent gives 50.
            decimal fSuma = this.csPero12.sumaPero * this.fProcent / 100;

            return fSuma;
        }

        public override bool EqualsPoTip(Pero p)
        {
            if (!this.Equals(p)) return false;

            // The cast to Tip93 is reached only after Equals has returned true for p.
            if (((Tip93)p).pero12.EqualsPoTip(this.csPero12) && this.fProcent == ((Tip93)p).procent)
                return true;

            return false;
        }

        public override string ToString()
        {
            if (this.csPero12 == null)
                return base.ToString();
            else
                return String.Format("{0,3}. {1,3}. {2}",
                    this.csPero12.kodPero, this.enTipPero, this.sImePero);
        }


    }
}
