/*
 * Represents one row of the nadvzeti_sumi table: an amount tied to an employee id, a month and a
 * type. Three instance methods insert, delete and update that row, and a static method deletes in
 * bulk. Each method opens its own connection from Global.strPredprConn, runs one command and
 * closes the connection in finally. On any exception a method shows the message in a box and
 * returns false instead of throwing. The month is always sent as an "MM-dd-yyyy" string, and
 * delete and update compare it by equality.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.VedRecap
{
	public class Minus : OperaciiDB2
	{
		int iKadID;
		decimal fSuma;
		DateTime dOtMesec;
		TipMinus enTipMinus;
		string sBelejki;
		
		/// <summary>
		/// Each member is stored as its integer value in ns_tip. The values are given explicitly,
		/// so reordering members leaves stored rows readable, but renumbering them changes their
		/// meaning.
		/// </summary>
		public enum TipMinus
		{
			NadvzetaSuma=0,
			VazstanovenaSumaVed=1,
			VazstanovenaSumaKasa=2,
			VazstanovenaSumaBanka=3
		}

		public Minus(int selectedKadID, DateTime mesec, decimal suma, TipMinus tip, string bel)
		{
			iKadID = selectedKadID;
			dOtMesec = mesec;
			fSuma = suma;
			enTipMinus = tip;
			sBelejki = bel;
		}

		/// <summary>
		/// Builds a NadvzetaSuma record from a NadvzetiSumi entry. The note stays null, which
		/// DobaviDB and ObnoviDB send as an empty string.
		/// </summary>
		public Minus(NadvzetiSumi ns, DateTime mesec)
		{
			iKadID = ns.kadID;
			dOtMesec = mesec;
			fSuma = ns.suma;
			enTipMinus = TipMinus.NadvzetaSuma;
		}

		public int kadID
		{
			get {return iKadID;}
			set {iKadID = value;}
		}
		
		public DateTime otMesec
		{
			get {return dOtMesec;}
			set {dOtMesec = value;}
		}

		public decimal suma
		{
			get {return fSuma;}
			set {fSuma = value;}
		}

		public TipMinus tipMinus
		{
			get {return enTipMinus;}
			set {enTipMinus = value;}
		}

		public string belejki
		{
			get {return sBelejki;}
			set {sBelejki = value;}
		}
		
		public bool DobaviDB()
		{
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.Connection = conn;
			// The insert lists no columns, so the values go into the table's columns in this
			// order: employee id, amount, month, type, note.
			sqlCmd.CommandText = "insert into nadvzeti_sumi values (@kadID, @suma, @mesec, @tip, @belejki)";
			sqlCmd.Parameters.AddWithValue("@kadID", iKadID);
			sqlCmd.Parameters.AddWithValue("@suma", fSuma);
			sqlCmd.Parameters.AddWithValue("@mesec", dOtMesec.ToString("MM-dd-yyyy"));
			sqlCmd.Parameters.AddWithValue("@tip", (int)enTipMinus);
			sqlCmd.Parameters.AddWithValue("@belejki", sBelejki ?? "");
			try
			{
				conn.Open();
				sqlCmd.ExecuteNonQuery();
				return true;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Minus::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error); 
				return false;
			}
			finally
			{
				conn.Close();
			}
		}

		public bool IztriiDB()
		{
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.Connection = conn;
			// Matches on employee, month and type only, so every row with that key is removed
			// whatever its note or amount.
			sqlCmd.CommandText = "delete from nadvzeti_sumi where kad_id = @kadID and ns_mesec = @mesec and ns_tip = @tip";
			sqlCmd.Parameters.AddWithValue("@kadID", iKadID);
			sqlCmd.Parameters.AddWithValue("@mesec", dOtMesec.ToString("MM-dd-yyyy"));
			sqlCmd.Parameters.AddWithValue("@tip", (int)enTipMinus);
			try
			{
				conn.Open();
				sqlCmd.ExecuteNonQuery();
				return true;
			}
			catch(Exception e) 
			{
				MessageBox.Show(e.Message, "Minus::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				conn.Close();
			}
		}

		public bool ObnoviDB() 
		{
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.Connection = conn;
			// Only ns_suma changes, and the note is part of the match. A record whose note differs
			// from the stored one updates no row, and the method still returns true.
			sqlCmd.CommandText = "update nadvzeti_sumi set ns_suma = @suma where kad_id = @kadID and ns_mesec = @mesec and ns_tip = @tip and ns_belejki = @belejki";
			sqlCmd.Parameters.AddWithValue("@suma", fSuma);
			sqlCmd.Parameters.AddWithValue("@kadID", iKadID);
			sqlCmd.Parameters.AddWithValue("@mesec", dOtMesec.ToString("MM-dd-yyyy"));
			sqlCmd.Parameters.AddWithValue("@tip", (int)enTipMinus);
			sqlCmd.Parameters.AddWithValue("@belejki", sBelejki ?? "");
			try
			{
				conn.Open();
				sqlCmd.ExecuteNonQuery();
				return true;
			}
			catch(Exception e) 
			{ 
				MessageBox.Show(e.Message, "Minus::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error); 
				return false;
			}
			finally
			{
				conn.Close();
			}
		}

		public static bool IztriiMinusi(string zveno, DateTime mesec)
		{
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.Connection = conn;
			// Removes only type 0 (NadvzetaSuma) rows of the month, and only for employees whose
			// k_slno begins with zveno. A null zveno is sent as "", so the pattern becomes "%" and
			// covers every employee with a non-null k_slno.
			sqlCmd.CommandText = "delete from nadvzeti_sumi where ns_mesec = @mesec and ns_tip = 0 and kad_id in (select kad_id from kadri where k_slno like @zveno + '%')";
			sqlCmd.Parameters.AddWithValue("@mesec", mesec.ToString("MM-dd-yyyy"));
			sqlCmd.Parameters.AddWithValue("@zveno", zveno ?? "");
			try
			{
				conn.Open();
				sqlCmd.ExecuteNonQuery();
				return true;
			}
			catch(Exception e) 
			{
				MessageBox.Show(e.Message, "Minus::IztriiMinusi", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				conn.Close();
			}
		}
	}
}
