/*
 * Tip10 is a payroll item for days worked and a monthly sum, kept in int1 and double1 of
 * schet_pera for a period and of shablon_pera for a template. ZarediDanniSchet or
 * ZarediDanniShablon load the two fields, and InitDialog puts them in the text boxes.
 * ObrabotiDanni checks the edits and writes them with ObnoviDB or DobaviDB, while SmetniSuma turns
 * the fields and the period's schedule into the item's amount. RazdeliPero moves part of the sum
 * to this item from a base item. Every method that reads csSchet needs a period loaded through
 * ZarediSchetovodna first.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The query picks items with pero_tip = 10 and returns each one's code and name as text,
    /// followed by its id.
    /// </summary>
    [Serializable]
	[ImeGrupa("Начисления", new string[] {"Отработени дни::3:10", "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 10", podGrID = true)]
	public class Tip10: Pero
	{
		// Days worked as entered (int1); fSumaZaMesec is the monthly amount (double1).
		private int iOtraboteniDni;
		private decimal fSumaZaMesec;

		// Both period-bound constructors leave the item type and the two fields to the base
		// constructor and to ZarediSchetovodna.
		public Tip10(int pero_id, int schet_id): base(pero_id)
		{
			ZarediSchetovodna(schet_id);
		}

		public Tip10(int pero_id, Schetovodna schet): base(pero_id)
		{
			ZarediSchetovodna(schet);
		}

		// Starts with zero days and a zero sum; unlike the other constructors, it sets the item
		// type here.
		public Tip10(): base()
		{
			this.enTipPero = TIP_PERO.t10_ZAR_TYPE;
			this.iOtraboteniDni = 0;
			this.fSumaZaMesec = 0;
		}

		public decimal sumaZaMesec {get{return fSumaZaMesec;} set{fSumaZaMesec = value;}}
		public int otraboteniDni {get{ return iOtraboteniDni;} set { iOtraboteniDni = value;}}

		// Shows iDniPero, the day count that SmetniSuma last set, not the entered iOtraboteniDni.
		public override string danni { get { return iDniPero.ToString() + " дни"; } }

		// The code is right-aligned in three characters and the name is left-aligned in 32. Code 5
		// gives "  5. " followed by the padded name and then danni.
		public override string pokajiDanni()
		{
			return String.Format("{0,3}. {1,-32}{2}",iKodPero,sImePero,danni);
		}

		// The base call is made only for its effects, and its return value is ignored. Besides
		// returning the amount, this sets iDniPero, so the displayed day count changes only after
		// a calculation.
		protected override decimal SmetniSuma()
		{
			base.SmetniSuma();
			
			// Working days in the period by the schedule, from otDen up to the day of doData.
			int rabDniVMesec = csSchet.grafik.RabDniPeriod(csSchet.otDen, csSchet.doData.Day);

			// For a full month with fewer days entered than scheduled, the daily rate is scaled up
			// to the scheduled days. Example: 3000.00 over 15 days worked, with 22 scheduled,
			// gives 200 × 22 = 4400.00.
			if(csSchet.palenMesec && iOtraboteniDni < rabDniVMesec)
			{
				iDniPero = rabDniVMesec;
				decimal danSuma;

				// Zero days would divide by zero, so the sum becomes 0 while iDniPero still takes
				// the scheduled days.
				if(iOtraboteniDni <= 0)
				{
					danSuma = 0;
				}
				else
				{
					danSuma = fSumaZaMesec / iOtraboteniDni;
				}
				
				// Example: 1000.00 over 3 days worked, with 22 scheduled, gives 333.33… × 22,
				// which rounds to 7333.33.
				return Math.Round((danSuma * (decimal)rabDniVMesec), 2, MidpointRounding.AwayFromZero);
			}
			
			// Otherwise the entered sum is used as is, without rounding.
			iDniPero = iOtraboteniDni;
			return fSumaZaMesec;
		}

		protected override void InitDialog()
		{
			base.InitDialog ();
			
			label3.Text = "Отработени дни:";
			label3.Visible = true;
			textBox3.Text = this.iOtraboteniDni.ToString();
			textBox3.Visible = true;

			label4.Text = "Сума за месеца:";
			label4.Visible = true;
			// The sum is shown with exactly two decimals, so 3000 appears as 3000.00 in the
			// current culture's format.
			textBox4.Text = this.fSumaZaMesec.ToString("0.00");
			textBox4.Visible = true;

			// The working-days hint needs the owner's schedule, which exists only when a period is
			// loaded.
			if(csSchet == null) return;

			label5.Text = "Работни дни за месеца:";
			label5.Visible = true;
			// This hint reads rabDni from the owner's schedule, not the period count that
			// SmetniSuma takes from csSchet.grafik.
			label9.Text = csSchet.ownerKad.grafik.rabDni.ToString();
			label9.Visible = true;
		}		

		// The days are checked before the sum, and a failure in either keeps the dialog open with
		// focus on the faulty box. Int32.Parse rejects fractions, so "2.5" counts as invalid.
		protected override void ObrabotiDanni()
		{
			int textOtraboteniDni = 0;
			try
			{
				textOtraboteniDni = Int32.Parse(textBox3.Text);
				if(textOtraboteniDni < 0)
				{
					throw new ApplicationException();
				}
			}
			catch
			{
				MessageBox.Show(form, "Въвели сте некоректен брой дни!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				form.DialogResult = DialogResult.None;
				textBox3.Focus();
				return;
			}
			
			decimal textSuma = 0;
			try
			{
				textSuma = decimal.Parse(textBox4.Text);
				if(textSuma < 0)
				{
					throw new ApplicationException();
				}
			}
			catch
			{
				MessageBox.Show(form, "Въвели сте некоректна сума!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				form.DialogResult = DialogResult.None;
				textBox4.Focus();
				return;
			}
			
			// Both fields are assigned only after both values pass, so a bad sum leaves the
			// earlier days unchanged too.
			this.iOtraboteniDni = textOtraboteniDni;
			this.fSumaZaMesec = textSuma;
	
			if(csSchet == null)
			{
				return;
			}
			
			// Update if the period already holds this item, otherwise insert. A failed write
			// closes the dialog with Cancel.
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

		// If no row matches, the days and the sum keep their current values. The stored amount and
		// days replace the calculated ones only for periods flagged prikliucheniSumi.
		protected override void ZarediDanniSchet()
		{
			bSmetnataSuma = csSchet.prikliucheniSumi;
			
			string commandString = "select double1, int1, double4, int4 from schet_pera "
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
					// int1 is cast directly, so a NULL there throws and the catch zeroes both the
					// days and the sum.
					iOtraboteniDni = (int)reader[1];
					fSumaZaMesec = decimal.Parse(reader[0].ToString());
					if(csSchet.prikliucheniSumi && !reader.IsDBNull(2))
					{
						// Only double4 is tested for NULL, so a NULL int4 next to a non-NULL
						// double4 throws, and the catch zeroes the days and the sum.
						fSumaPero = (decimal)reader[2];
						iDniPero = (int)reader[3];
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip10::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				iOtraboteniDni = 0;
				fSumaZaMesec = 0;
			}
			finally {conn.Close();}
		}

		// Uses the caller's open connection and closes only the reader, leaving the connection
		// open.
		protected override void ZarediDanniSchet(SqlConnection conn)
		{
			bSmetnataSuma = csSchet.prikliucheniSumi;
			
			string commandString = "select double1, int1, double4, int4 from schet_pera "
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
					iOtraboteniDni = (int)reader[1];
					fSumaZaMesec = decimal.Parse(reader[0].ToString());
					if(csSchet.prikliucheniSumi && !reader.IsDBNull(2))
					{
						fSumaPero = (decimal)reader[2];
						iDniPero = (int)reader[3];
					}
				}
				reader.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip10::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				iOtraboteniDni = 0;
				fSumaZaMesec = 0;
			}
			finally {if(reader != null) reader.Close();}
		}

		// The pero_id argument goes only to the base call, and the query uses iPero_id. Template
		// id 0 loads only the base data, and a missing row keeps the current fields.
		public override void ZarediDanniShablon(int pero_id, int sh_id)
		{
			base.ZarediDanniShablon(pero_id, sh_id);

			if(sh_id == 0)
				return;

			string commandString = "select double1, int1 from shablon_pera "
				+ " where pero_id = @pero_id"
				+ " and sh_id = @sh_id";
			
			SqlConnection conn = new SqlConnection (Global.strPredprConn);
			SqlCommand command = new SqlCommand (commandString, conn);
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@sh_id", sh_id);
			
			try
			{
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if(reader.Read())
				{
					iOtraboteniDni = (int)reader[1];
					fSumaZaMesec = decimal.Parse(reader[0].ToString());
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip10::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
				iOtraboteniDni = 0;
				fSumaZaMesec = 0;
			}
			finally {conn.Close();}
		}

		// Same reads as the overload above, but on the caller's open connection, which stays open.
		public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
		{
			base.ZarediDanniShablon(pero_id, sh_id, conn);

			if(sh_id == 0)
				return;

			string commandString = "select double1, int1 from shablon_pera "
				+ " where pero_id = @pero_id"
				+ " and sh_id = @sh_id";
			
			SqlCommand command = new SqlCommand (commandString, conn);
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@sh_id", sh_id);
			
			SqlDataReader reader = null;
			try
			{
				reader = command.ExecuteReader();
				if(reader.Read())
				{
					iOtraboteniDni = (int)reader[1];
					fSumaZaMesec = decimal.Parse(reader[0].ToString());
				}
				reader.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip10::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
				iOtraboteniDni = 0;
				fSumaZaMesec = 0;
			}
			finally {if(reader != null) reader.Close();}
		}

		// Inserts a new row, so calling it for a period that already holds this item depends on
		// the table's keys. ObrabotiDanni checks SadarjaPero before choosing it.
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
				"double1, " +
				"int1" +
				") values (\n" +
				"@pero_id, " +
				"@schet_id, " +
				"@double1, " +
				"@int1" +
				")";
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			command.Parameters.AddWithValue("@double1", fSumaZaMesec);
			command.Parameters.AddWithValue("@int1", iOtraboteniDni);
			
			try
			{
				// The connection is opened only if it is closed, so a transaction's connection
				// that is already open is reused as is.
				if (command.Connection.State == System.Data.ConnectionState.Closed) 
					command.Connection.Open();
				
				command.ExecuteNonQuery();
			}
			
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip10::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
					command.Connection.Close();
			}
			
			return true;
		}

		// Deletion goes through the base period delete, as it does for the other item types.
		public override bool IztriiDB(SqlTransaction trans)
		{
            return IztriiSchetDB(trans);
		}

		// ExecuteNonQuery does not throw when no row matches, so an update that changes nothing
		// still returns true.
		public override bool ObnoviDB(SqlTransaction trans)
		{
			SqlCommand command = new SqlCommand();

			if(trans == null)
				command.Connection = new SqlConnection (Global.strPredprConn);
			else
				command.Connection = trans.Connection;
			
			command.Transaction = trans;
			command.CommandText = "update schet_pera set " +
				"double1 = @double1, " +
				"int1 = @int1 " +
				"where pero_id = @pero_id " +
				"and schet_id = @schet_id";
			command.Parameters.AddWithValue("@double1", fSumaZaMesec);
			command.Parameters.AddWithValue("@int1", iOtraboteniDni);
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
				MessageBox.Show(ex.Message, "Tip10::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
					command.Connection.Close();
			}
			
			return true;
		}

		// The base template row is written first, and a failure there returns false before this
		// item's row is inserted.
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
				"double1, " +
				"int1" +
				") values (\n" +
				"@pero_id, " +
				"@sh_id, " +
				"@double1, " +
				"@int1" +
				")";
			command.Parameters.AddWithValue("@pero_id", iPero_id);
			command.Parameters.AddWithValue("@sh_id", sh_id);
			command.Parameters.AddWithValue("@double1", fSumaZaMesec);
			command.Parameters.AddWithValue("@int1", iOtraboteniDni);
			
			try
			{
				// With a transaction, the connection is taken as already open and is not opened
				// here.
				if(trans == null)
					command.Connection.Open();
				
				command.ExecuteNonQuery();
			}
			
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip10::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
					command.Connection.Close();
			}
			
			return true;
		}

		// After the base comparison, both the days and the sum must match. The cast relies on the
		// base having checked that p is a Tip10.
		public override bool EqualsPoTip(Pero p)
		{
			if(!base.EqualsPoTip(p))
			{
				return false;
			}

			if(this.iOtraboteniDni == ((Tip10)p).otraboteniDni && this.fSumaZaMesec == ((Tip10)p).sumaZaMesec)
			{
				return true;
			}
			
			return false;
		}

		// Splits the monthly sum by days worked; the part removed from this item is subtracted
		// from bazovoPero, so the two together keep the original total.
		internal override void RazdeliPero(int dniObsto, int dniNova, Pero bazovoPero, SqlTransaction trans)
		{
			// iSamoMes is the owner's count of days worked from otDen up to the day of doData.
			int iSamoMes = csSchet.ownerKad.GetOtrDni(this.csSchet.otDen, this.csSchet.doData.Day);
			
			// Example: 3000.00 / 20 × 8 days = 1200.00, leaving 1800.00 on the base item. With zero
			// days entered the daily sum is 0, as in SmetniSuma, so the base item keeps the whole sum.
			fSumaZaMesec = this.iOtraboteniDni <= 0 ? 0 : Math.Round((fSumaZaMesec / this.iOtraboteniDni) * iSamoMes, 2, MidpointRounding.AwayFromZero);

			// The base item must be a Tip10; any other type throws InvalidCastException here.
			Tip10 t10BazovoPero = (Tip10)bazovoPero;
			t10BazovoPero.fSumaZaMesec -= this.fSumaZaMesec;

			// Without a transaction the split stays in memory; a failure of either write throws.
			if(trans != null)
			{
				// The base item is updated before this item is inserted. Because ||
				// short-circuits, a failed update skips the insert and throws.
				if(!t10BazovoPero.ObnoviDB(trans) || !this.DobaviDB(trans))
					throw new InvalidOperationException("Tip10::RazdeliPero");
			}
		}

		// The names and the first number of each entry match the first two parts of each ImeGrupa
		// column. Their order matches cases 0 and 1 of the indexer.
		public override string[] poleta
		{
			get
			{
				string[] polinja = {"Отработени дни::3", "Сума за месеца::5"};
				return polinja;
			}
		}

		// Column 0 shows the days as entered, not iDniPero, and column 1 shows the calculated
		// amount rounded to cents.
		public override object this[int index, TipDanni tip]
		{
			get
			{
				switch(index)
				{
					case 0:
						return iOtraboteniDni;
					case 1:
						return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
				}

				// Any index other than 0 or 1 returns a boxed int 0, not a decimal.
				return 0;
			}
		}
	}
}
