/*
 * Abstract base that keeps ime, egn, the lnch flag, lkn, a date and lkIzdOt, each behind a plain
 * get/set property. It also holds an integer id with no public setter, so only derived classes can
 * assign it. GetNewID, SaveInDB, DelFromDB and getObj are abstract, so each subclass decides how
 * these fields reach storage and when iId moves off -1.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Base for persons. An id of -1 means not loaded or not saved, which IsNull reports.
    /// </summary>
    public abstract class Lice
    {
        /// <summary>
        /// Protected with no public setter, so a subclass must assign it itself after it has filled
        /// the object. Until then, IsNull stays true.
        /// </summary>
        protected int iId = -1;
        protected string sIme;
        protected string sEgn;
        protected bool bLnch;
        protected string sLKN;
        protected DateTime dtLKIzdNa;
        protected string sLKIzdOt;
        
        public int id
        {
            get 
            {
                return iId;
            }
        }
        
        public string ime
        {
            get
            {
                return sIme;
            }
            set
            {
                sIme = value;
            }
        }

        public string egn
        {
            get
            {
                return sEgn;
            }
            set
            {
                sEgn = value;
            }
        }

        public bool lnch
        {
            get
            {
                return bLnch;
            }
            set
            {
                bLnch = value;
            }
        }

        public string lkn
        {
            get
            {
                return sLKN;
            }
            set
            {
                sLKN = value;
            }
        }

        /// <summary>
        /// Dates on or before 1 Jan 1753, the lowest SQL Server datetime, including an unset
        /// DateTime, are shown as empty text.
        /// </summary>
        public string sLkIzdNa
        {
            get
            {
                string rez = "";
                if (dtLKIzdNa > ZPGlobal.Konstanti.NullDate)
                    rez = dtLKIzdNa.ToShortDateString();
                return rez;
            }
        }

        public DateTime lkIzdNa
        {
            get
            {
                return dtLKIzdNa;
            }
            set
            {
                dtLKIzdNa = value;
            }
        }

        public string lkIzdOt
        {
            get
            {
                return sLKIzdOt;
            }
            set
            {
                sLKIzdOt = value;
            }
        }

        /// <summary>
        /// True only for a negative id. A new object starts with -1.
        /// </summary>
        public bool IsNull()
        {
            try
            {
                if (iId < 0) return true;
            }
            catch (NullReferenceException)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The base class calls none of these four abstract members, so any order among them is set
        /// by the subclasses and their callers.
        /// </summary>
        public abstract int GetNewID();

        public abstract int SaveInDB();

        public abstract bool DelFromDB();
        
        public abstract void getObj(string strItem);
    }
}
