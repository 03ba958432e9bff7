using System;
using System.Data.SqlClient;
using Zaplati;
using Zaplati.ZPClasses;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// Vaucher, suma na den
	/// </summary>
	[Serializable]
	[ImeGrupa("Начисления",
		new string[] { @"Сума на ден::5:15", @"Сума за месеца::5:15" },
		"select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 73",
		podGrID = true)]
	public class Tip73 : Tip70
	{
		/// <summary>
		/// Konstruktor 1
		/// </summary>
		public Tip73( int pero_id, int schet_id ) : base( pero_id, schet_id )
		{
		}

		/// <summary>
		/// Konstruktor2
		/// </summary>
		public Tip73( int pero_id, Schetovodna schet )
			: base( pero_id, schet )
		{
		}

		/// <summary>
		/// Konstruktor3 - za sozdavane
		/// </summary>
		public Tip73()
		{
			// Only this constructor, used to create a new record, assigns the voucher-per-day
			// type; the two constructors that take an account leave enTipPero to the base.
			enTipPero = TIP_PERO.t73_VAUCHER_DEN;
		}

	}
}
