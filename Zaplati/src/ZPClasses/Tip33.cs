/*
 * Extends the Tip32 payroll item with a starting day and a per-day amount, stored in and loaded
 * from the shablon_pera row keyed by item id and template id. Each template method runs the base
 * version first and only then handles these two fields, and a failed base insert stops the extra
 * insert. Errors are shown in a message box; a failed save returns false, and a failed load resets
 * both fields to zero.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// Registers the type under its group with three field descriptors and a query that lists pera
	/// rows of type 33, each shown as its code cast to three characters, a dot and its name,
	/// alongside its id.
	/// </summary>
	[Serializable()]
    [ImeGrupa("Начисления", new string[] {
        "Начална дата (ден)::3:10",
        "Сума на ден::5:15",
        "Сума за месеца::5:15"}, "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 33", podGrID = true)]
    public class Tip33 : Tip32
	{
        public Tip33(int pero_id, int schet_id) : base(pero_id, schet_id) { }
        public Tip33(int pero_id, Schetovodna schet) : base(pero_id, schet) { }
        
		// Only this constructor sets the type tag and zeroes the two fields; the other two pass
		// straight to Tip32.
		public Tip33() 
		{
			enTipPero = TIP_PERO.t33_TIP33_TYPE;
			iNachalnaData = 0;
			fSumaNaDen=0;
		}
		
		public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
		{
			// If the base row could not be written, no shablon_pera row is added and false is
			// returned.
			if (!base.DobaviShablonDB(sh_id, trans)) return false;
			
			SqlCommand cmd = new SqlCommand();
			// With no transaction the command opens and closes its own connection; otherwise it
			// joins the caller's connection and transaction, so the insert commits or rolls back
			// with the rest.
			if (trans == null)
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			else
				cmd.Connection = trans.Connection;			
			
			cmd.Transaction = trans;
			cmd.CommandText = "insert into shablon_pera (pero_id, sh_id, double1, int1) values (@pero_id, @sh_id, @double1, @int1)";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@sh_id", sh_id);
			cmd.Parameters.AddWithValue("@double1", fSumaNaDen);
			cmd.Parameters.AddWithValue("@int1", iNachalnaData);
			
			try
			{
				if (trans == null) cmd.Connection.Open();
				cmd.ExecuteNonQuery();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "Tip33::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			finally { if (trans == null) cmd.Connection.Close(); }
			return true;
		}

		public override bool KopiraiSlMesec(SqlTransaction trans)
		{
			// Carrying the item into the next month simply saves its current values through
			// DobaviDB.
			return DobaviDB(trans);
		}

		public override void ZarediDanniShablon(int pero_id, int sh_id)
		{
			base.ZarediDanniShablon(pero_id, sh_id);

			// A template id of zero means no template row, so only the base load runs and both
			// fields keep their values.
			if (sh_id == 0) return;
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
		
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			cmd.CommandText = "select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@sh_id", sh_id);
			try
			{
				conn.Open();
				SqlDataReader rdr = cmd.ExecuteReader();
				// When no row matches, both fields keep their current values.
				if (rdr.Read())
				{
					// double1 is parsed from its string form; a value that fails to parse lands in
					// the catch, which zeroes both fields.
					fSumaNaDen = decimal.Parse(rdr[0].ToString());
					iNachalnaData = (int)rdr[1];
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "Tip33::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.fSumaNaDen = 0;
				this.iNachalnaData = 0;
			}
			finally
			{ conn.Close(); }
		}

        // Uses the caller's already open connection and leaves it open, closing only its own
        // reader.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);

            if (sh_id == 0) return;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            SqlDataReader rdr = null;
            try
            {
                rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fSumaNaDen = decimal.Parse(rdr[0].ToString());
                    iNachalnaData = (int)rdr[1];
                }

                rdr.Close();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Tip33::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fSumaNaDen = 0;
                this.iNachalnaData = 0;
            }
            finally
            { if (rdr != null) rdr.Close(); }
        }
	}
}
