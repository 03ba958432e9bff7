/*
 * Tip07 is a Pero that holds one percentage and turns it into an amount: SmetniSuma applies the
 * percentage to one of two sums of the loaded Schetovodna, choosing between them by the class
 * count from KadarCollection. The percentage is stored in column double1, both per Schetovodna in
 * schet_pera and per template in shablon_pera. The ZarediDanni methods read it back, and the DB
 * methods insert, update or delete it. Each of these works either on its own connection or on one
 * the caller supplies. The edit dialog shows the percentage in textBox1, and ObrabotiDanni
 * validates it and writes it straight to schet_pera when a Schetovodna is loaded.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// key stalba pro-ct
	/// </summary>
    [Serializable]
    [ImeGrupa("Начисления", new string[] {"Процент::8:7", "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 7", podGrID = true)]
	public class Tip07: Pero
	{
		// Percentage read from and written to the double1 column; 0 until loaded or edited.
		protected decimal fProcent;

		public Tip07(int pero_id, int schet_id): base(pero_id)
		{
			ZarediSchetovodna(schet_id);
		}

		public Tip07(int pero_id, Schetovodna schet): base(pero_id)
		{
			ZarediSchetovodna(schet);
		}

		// A new, unsaved Tip07 gets its type tag here and starts at 0 percent.
		public Tip07(): base()
		{
			this.enTipPero = TIP_PERO.t07_TIP7_TYPE;
			fProcent = 0;
		}

		public decimal procent { get { return fProcent; } set { fProcent = value; } }

		// Appends a percent sign to the stored value, so 12 becomes "12%".
		public override string danni { get { return fProcent.ToString() + "%"; } }

		public override string pokajiDanni()
		{
			// The code is right-aligned in 3 characters and the name is left-aligned to 32, so
			// code 7 gives "  7. ", then the padded name, then for example "12%".
			return String.Format("{0,3}. {1,-32}{2}",iKodPero,sImePero,danni);
		}

		// The base result is discarded; only its side effects matter here. With no class count
		// (klasKad 0) the base is fSumaT1, otherwise fSumaT10. For example, fSumaT1 = 1500 and 10
		// percent give 150. No rounding happens at this step.
		protected override decimal SmetniSuma()
		{
			base.SmetniSuma();

			int klasKad = KadarCollection.GetKlasove(csSchet.schetovodni.kadID, csSchet.otData);
			if(klasKad == 0)
			{
				return csSchet.fSumaT1 * fProcent / 100;
			}
			
			return csSchet.fSumaT10 * fProcent / 100;
		}

        // Carrying the item forward is just an insert of the current percentage under the caller's
        // transaction.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

		// After the base dialog setup, the first label and text box are shown, and the box is
		// prefilled with the current percentage.
		protected override void InitDialog()
		{
			base.InitDialog ();
			
			label1.Text = "Процент:";
			label1.Visible = true;
			
			textBox1.Text = fProcent.ToString();
			textBox1.Visible = true;
		}
		
		// A value that does not parse, or a negative one, shows a warning and sets
		// DialogResult.None so the dialog stays open with focus back in the box; fProcent keeps
		// its old value. Zero is accepted.
		protected override void ObrabotiDanni()
		{
			decimal fTekstProc = 0;
			try
			{
				fTekstProc = decimal.Parse(textBox1.Text);
				if (fTekstProc < 0)
				{
					throw new ApplicationException();
				}
			
			}
			catch
			{
				MessageBox.Show(this.form, "Въвели сте некоректен процент!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				form.DialogResult = DialogResult.None;
				textBox1.Focus();
				return;
			}
			
			fProcent = fTekstProc;
	
			// With no Schetovodna loaded, the new value lives only in memory and nothing is saved.
			if(csSchet == null)
			{
				return;
			}
			
			// Rows already present in the Schetovodna's collection are updated, others inserted; a
			// database failure sets DialogResult.Cancel.
			if(schetovodna.pera.SadarjaPero(this))
			{
				if(!ObnoviDB(null))
				{
                    form.DialogResult = DialogResult.Cancel;
					return;
				}
			}
			else
			{
				if(!DobaviDB(null))
				{
                    form.DialogResult = DialogResult.Cancel;
				}
			}
		}
		
		// Opens its own connection. When no row matches, every field keeps its value.
		protected override void ZarediDanniSchet()
		{
			bSmetnataSuma = csSchet.prikliucheniSumi;
			
			string commandString = "select double1, double4, int4 from schet_pera "
				+ "where pero_id = @pero_id and schet_id = @schet_id";
			
			SqlConnection conn = new SqlConnection (Global.strPredprConn);
			SqlCommand command = new SqlCommand(commandString, conn);
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            			
			try
			{
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.Read())
				{
					fProcent = decimal.Parse(reader[0].ToString());
					// Only when prikliucheniSumi is set and double4 is not null are the stored
					// amount (double4) and days (int4) taken instead of being recomputed.
					if(csSchet.prikliucheniSumi && !reader.IsDBNull(1))
					{
						fSumaPero = (decimal)reader[1];
						iDniPero = (int)reader[2];
					}
				}
			}
			catch (Exception ex)
			{
				// On any error the percentage falls back to 0 after the message.
				MessageBox.Show(ex.Message, "Tip07::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fProcent = 0;
			}
			finally {conn.Close();}
		}
		
		// The caller's connection must already be open and is left open. The reader is closed so
		// the same connection can run the next command.
		protected override void ZarediDanniSchet(SqlConnection conn)
		{
			bSmetnataSuma = csSchet.prikliucheniSumi;
			string commandString = "select double1, double4, int4 from schet_pera "
				+ "where pero_id = @pero_id and schet_id = @schet_id";
			
			SqlCommand command = new SqlCommand(commandString, conn);
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            			
			SqlDataReader reader = null;
			try
			{
				reader = command.ExecuteReader();
				if (reader.Read())
				{
					fProcent = decimal.Parse(reader[0].ToString());
					if(csSchet.prikliucheniSumi && !reader.IsDBNull(1))
					{
						fSumaPero = (decimal)reader[1];
						iDniPero = (int)reader[2];
					}
				}
				reader.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip07::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fProcent = 0;
			}
			finally
			{
				if(reader != null)
					reader.Close();
			}
		}

		// When sh_id is 0, only the base data is loaded.
		public override void ZarediDanniShablon(int pero_id, int sh_id)
		{
			base.ZarediDanniShablon(pero_id, sh_id);

			if(sh_id == 0)
				return;

			string commandString = "select double1 from shablon_pera "
				+ " where pero_id = @pero_id"
				+ " and sh_id = @sh_id";
			
			SqlConnection conn = new SqlConnection (Global.strPredprConn);
			SqlCommand command = new SqlCommand (commandString, conn);
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@sh_id", sh_id);
			
			try
			{
				conn.Open();
				// ExecuteScalar returns null when there is no row, which leaves fProcent
				// unchanged. A DBNull value fails the parse and ends in the catch, which sets 0.
				object procent = command.ExecuteScalar();
				if(procent != null)
				{
					fProcent = decimal.Parse(procent.ToString());
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip07::ZarediShablonSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fProcent = 0;
			}
			finally {conn.Close();}
		}

		// Same lookup as above, but on the caller's open connection, which stays open.
		public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
		{
			base.ZarediDanniShablon(pero_id, sh_id, conn);

			if(sh_id == 0)
				return;

			string commandString = "select double1 from shablon_pera "
				+ " where pero_id = @pero_id"
				+ " and sh_id = @sh_id";
			
			SqlCommand command = new SqlCommand (commandString, conn);
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@sh_id", sh_id);
			
			try
			{
				object procent = command.ExecuteScalar();
				if(procent != null)
				{
					fProcent = decimal.Parse(procent.ToString());
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip07::ZarediShablonSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fProcent = 0;
			}
		}

		// Without a transaction, a private connection is opened and closed here. With one, the
		// transaction's connection is used and left open. Only pero_id, schet_id and double1 are
		// written. Returns false after showing the error.
		public override bool DobaviDB(SqlTransaction trans)
		{
			SqlCommand command = new SqlCommand();

			if(trans == null)
				command.Connection = new SqlConnection (Global.strPredprConn);
			else
				command.Connection = trans.Connection;
			command.Transaction = trans;
			
			command.CommandText = "insert into schet_pera (" +
				"pero_id, " +
				"schet_id, " +
				"double1" +
				") values (\n" +
				"@pero_id, " +
				"@schet_id, " +
				"@double1" +
				")";
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			command.Parameters.AddWithValue("@double1", fProcent);
			
			try
			{
				// A transaction's connection is already open, so it is opened only when closed.
				if (command.Connection.State == System.Data.ConnectionState.Closed) 
					command.Connection.Open();
				
				command.ExecuteNonQuery();
			}
			
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip07::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
					command.Connection.Close();
			}
			
			return true;
		}

		public override bool IztriiDB(SqlTransaction trans)
		{
            return IztriiSchetDB(trans);
		}

		// Rewrites only double1. The affected-row count is not checked, so an update that matches
		// no row still returns true.
		public override bool ObnoviDB(SqlTransaction trans)
		{
			SqlCommand command = new SqlCommand();

			if(trans == null)
				command.Connection = new SqlConnection (Global.strPredprConn);
			else
				command.Connection = trans.Connection;
			
			command.Transaction = trans;
			command.CommandText = "update schet_pera set " +
				"double1 = @double1 " +
				"where pero_id = @pero_id " +
				"and schet_id = @schet_id";
			command.Parameters.AddWithValue("@double1", fProcent);
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			
			try
			{
				if (command.Connection.State == System.Data.ConnectionState.Closed) 
					command.Connection.Open();
			
				command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip07::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
					command.Connection.Close();
			}
			
			return true;
		}

		// The base template row is written first; if that fails, nothing is inserted here. The
		// connection is opened only when no transaction is given.
		public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
		{
			if(!base.DobaviShablonDB(sh_id, trans)) return false;

			SqlCommand command = new SqlCommand();

			if(trans == null)
				command.Connection = new SqlConnection (Global.strPredprConn);
			else
				command.Connection = trans.Connection;
			
			command.Transaction = trans;
			command.CommandText = "insert into shablon_pera (" +
				"pero_id, " +
				"sh_id, " +
				"double1" +
				") values (\n" +
				"@pero_id, " +
				"@sh_id, " +
				"@double1" +
				")";
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@sh_id", sh_id);
			command.Parameters.AddWithValue("@double1", fProcent);
			
			try
			{
				if(trans == null)
					command.Connection.Open();
				
				command.ExecuteNonQuery();
			}
			
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip07::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
					command.Connection.Close();
			}
			
			return true;
		}		

		// The cast requires p to be a Tip07. The objects are equal only when the base fields match
		// and the percentages are equal.
		public override bool EqualsPoTip(Pero p)
		{
			if(!base.EqualsPoTip(p))
			{
				return false;
			}

			if(this.fProcent == ((Tip07)p).procent)
			{
				return true;
			}
			
			return false;
		}

		public override string[] poleta
		{
			get
			{
				// These are the first two column specs of the class's ImeGrupa attribute, without
				// their last segment.
				string[] polinja = {"Процент::8", "Сума за месеца::5"};
				return polinja;
			}
		}

		// Index 0 is the raw percentage and index 1 is sumaPero rounded to 2 places away from
		// zero, so 12.345 gives 12.35. Any other index yields the boxed int 0, and tip is ignored.
		public override object this[int index, TipDanni tip]
		{
			get
			{
				switch(index)
				{
					case 0:
						return fProcent;
					case 1:
						return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
				}

				return 0;
			}
		}
	}
}
