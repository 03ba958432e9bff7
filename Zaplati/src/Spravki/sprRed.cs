/*
 * Holds one report row per employee, plus an IComparer that orders rows by kSlNo and then by
 * kDataPromqna.
 */
namespace Zaplati.Spravki {
	using System;
	using System.Collections;
	using System.Data.SqlClient;
	using System.Windows.Forms;
	using Microsoft.Office.Interop.Excel;
    using Zaplati.ZPClasses;

	public class sprRedComparer : IComparer {
		public int Compare(Object x, Object y) {
			// When kSlNo matches, rows are ordered by date; otherwise String.Compare gives a
			// culture-sensitive text order.
			if (((sprRed)x).kSlNo == ((sprRed)y).kSlNo) {
				return DateTime.Compare(((sprRed)x).kDataPromqna, ((sprRed)y).kDataPromqna);
			}
			return String.Compare(((sprRed)x).kSlNo, ((sprRed)y).kSlNo);
		}
	}

	public class sprRed {
		public int kID;
		public string kSlNo;
		public string kIme;
		public string kEGN;
		public int VO;
		public string kDlajnost;
		public DateTime kDataPromqna;
		public DateTime kNaz;
		public DateTime kUvo;
		public sprRed(int aKID, string aKSlNo, string aKIme, string aKEGN, int aDlID, DateTime aKDataPromqna, 
			DateTime aKNaz, DateTime aKUvo, int aVO) {
			kID = aKID;
			kSlNo = aKSlNo;
			kIme = aKIme;
			kEGN = aKEGN;
			// Keeps the ime of a Dlajnost built from aDlID rather than the id.
			kDlajnost = new Dlajnost(aDlID).ime;
			// Rebuilding from Ticks keeps the same instant, but Kind becomes Unspecified.
			kDataPromqna = new DateTime(aKDataPromqna.Ticks);
			kNaz = new DateTime(aKNaz.Ticks);
			kUvo = new DateTime(aKUvo.Ticks);
			VO = aVO;
		}
	}
}
