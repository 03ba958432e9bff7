using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The class is serializable and carries an ImeGrupa attribute with four column specifications
    /// and a query that lists every pera row with pero_tip = 1 as a "code. name" text together with
    /// its pero_id.
    /// </summary>
    [Serializable]
	[ImeGrupa("Начисления", new string[4] {
		"Основна сума::5:15",
		"Изменена сума::5:15",
		"От ден::3:6",
		"Сума за месеца::5:15"
	}, "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 1", podGrID = true)]
	public class Tip01 : Pero
	{
		// Base monthly amount, stored in column double1 of schet_pera and shablon_pera; it applies
		// to the days before iOtDen, or to the whole period when iOtDen is 0.
		protected decimal fOsnovnaSuma;

		// Changed amount, stored in double2; it applies from day iOtDen to the end of the period.
		protected decimal fIzmenenaSuma;

		// Day from which fIzmenenaSuma applies, stored in int1, where 0 means no change;
		// ObrabotiDanni accepts only 0 or a day after csSchet.otDen and no later than doData.Day,
		// and requires a non-zero day whenever the changed amount is above zero.
		protected int iOtDen;

		public Tip01(int pero_id, int schet_id)
			: base(pero_id)
		{
			// The fields are zeroed before ZarediSchetovodna runs, so anything it loads is not
			// overwritten afterwards.
			fOsnovnaSuma = (fIzmenenaSuma = 0m);
			iOtDen = 0;
			ZarediSchetovodna(schet_id);
		}

		public Tip01(int pero_id, Schetovodna schet)
			: base(pero_id)
		{
			fOsnovnaSuma = (fIzmenenaSuma = 0m);
			iOtDen = 0;
			ZarediSchetovodna(schet);
		}

		public Tip01()
		{
			enTipPero = TIP_PERO.t01_OZ1_TYPE;
			fOsnovnaSuma = (fIzmenenaSuma = 0m);
			iOtDen = 0;
		}

		public decimal osnovnaSuma
		{
			get
			{
				return fOsnovnaSuma;
			}
			set
			{
				fOsnovnaSuma = value;
			}
		}

		public decimal izmenenaSuma
		{
			get
			{
				return fIzmenenaSuma;
			}
			set
			{
				fIzmenenaSuma = value;
			}
		}

		public int otDen
		{
			get
			{
				return iOtDen;
			}
			set
			{
				iOtDen = value;
			}
		}

		// Formats the base amount as currency in the current culture and appends "+" when a change
		// day is set, so 1500 with iOtDen 12 shows the formatted 1,500.00 followed by "+".
		public override string danni
		{
			get
			{
				if (iOtDen > 0)
				{
					return fOsnovnaSuma.ToString("C") + "+";
				}
				return fOsnovnaSuma.ToString("C");
			}
		}

		// Opens its own connection and reads the single schet_pera row for this account and pero;
		// if no row exists, the fields keep their current values, and on any error they are reset
		// to zero after a message, while fSumaPero and iDniPero are left as they were.
		protected override void ZarediDanniSchet()
		{
			bSmetnataSuma = csSchet.prikliucheniSumi;
			SqlConnection connection = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlCommand = new SqlCommand();
			sqlCommand.Connection = connection;
			sqlCommand.CommandText = "select double1, double2, int1, double4, int4 from schet_pera where schet_id = @schet_id and pero_id = @pero_id";
			sqlCommand.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			sqlCommand.Parameters.AddWithValue("@pero_id", iPero_id);
			try
			{
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.Read())
				{
					// Columns 3 and 4 hold a stored amount and day count, taken only when the
					// account's prikliucheniSumi flag is set and column 3 is not null.
					if (csSchet.prikliucheniSumi && !sqlDataReader.IsDBNull(3))
					{
						// These are direct unboxing casts, so a column type other than decimal or
						// int, or a null in column 4, throws and lands in the catch.
						fSumaPero = (decimal)sqlDataReader[3];
						iDniPero = (int)sqlDataReader[4];
					}
					fOsnovnaSuma = (decimal)sqlDataReader[0];
					fIzmenenaSuma = (decimal)sqlDataReader[1];
					iOtDen = (int)sqlDataReader[2];
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip01::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				fOsnovnaSuma = (fIzmenenaSuma = 0m);
				iOtDen = 0;
			}
			finally
			{
				connection.Close();
			}
		}

		// Uses the caller's connection, which must already be open and is neither opened nor
		// closed here; the reader is closed in finally so the shared connection can run further
		// commands.
		protected override void ZarediDanniSchet(SqlConnection conn)
		{
			bSmetnataSuma = csSchet.prikliucheniSumi;
			SqlCommand sqlCommand = new SqlCommand();
			sqlCommand.Connection = conn;
			sqlCommand.CommandText = "select double1, double2, int1, double4, int4 from schet_pera where schet_id = @schet_id and pero_id = @pero_id";
			sqlCommand.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			sqlCommand.Parameters.AddWithValue("@pero_id", iPero_id);
			SqlDataReader sqlDataReader = null;
			try
			{
				sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.Read())
				{
					if (csSchet.prikliucheniSumi && !sqlDataReader.IsDBNull(3))
					{
						fSumaPero = (decimal)sqlDataReader[3];
						iDniPero = (int)sqlDataReader[4];
					}
					// Parsing the text form accepts any column type whose text parses as a decimal
					// in the current culture, unlike the direct casts in the other overload.
					fOsnovnaSuma = decimal.Parse(sqlDataReader[0].ToString());
					fIzmenenaSuma = decimal.Parse(sqlDataReader[1].ToString());
					iOtDen = (int)sqlDataReader[2];
				}
				sqlDataReader.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip01::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				fOsnovnaSuma = (fIzmenenaSuma = 0m);
				iOtDen = 0;
			}
			finally
			{
				if (sqlDataReader != null) sqlDataReader.Close();
			}
		}

		// The base class loads its part first; sh_id 0 means there is no template row, so the
		// three fields stay as they are; on error only fOsnovnaSuma is reset, and the other two
		// may already hold values read from the row.
		public override void ZarediDanniShablon(int pero_id, int sh_id)
		{
			base.ZarediDanniShablon(pero_id, sh_id);
			if (sh_id != 0)
			{
				SqlConnection connection = new SqlConnection(Global.strPredprConn);
				SqlCommand sqlCommand = new SqlCommand("select double1, double2, int1 from shablon_pera where sh_id = @sh_id and pero_id = @pero_id", connection);
				sqlCommand.Parameters.AddWithValue("@sh_id", sh_id);
				sqlCommand.Parameters.AddWithValue("@pero_id", pero_id);
				try
				{
					connection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.Read())
					{
						fOsnovnaSuma = decimal.Parse(sqlDataReader[0].ToString());
						fIzmenenaSuma = decimal.Parse(sqlDataReader[1].ToString());
						iOtDen = (int)sqlDataReader[2];
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Tip01::ZarediDanniSchablon", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					fOsnovnaSuma = 0m;
				}
				finally
				{
					connection.Close();
				}
			}
		}

		// Same template read as the overload above, but on the caller's already open connection,
		// with the reader closed in finally instead of the connection.
		public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
		{
			base.ZarediDanniShablon(pero_id, sh_id, conn);
			if (sh_id != 0)
			{
				SqlCommand sqlCommand = new SqlCommand("select double1, double2, int1 from shablon_pera where sh_id = @sh_id and pero_id = @pero_id", conn);
				sqlCommand.Parameters.AddWithValue("@sh_id", sh_id);
				sqlCommand.Parameters.AddWithValue("@pero_id", pero_id);
				SqlDataReader sqlDataReader = null;
				try
				{
					sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.Read())
					{
						fOsnovnaSuma = decimal.Parse(sqlDataReader[0].ToString());
						fIzmenenaSuma = decimal.Parse(sqlDataReader[1].ToString());
						iOtDen = (int)sqlDataReader[2];
					}
					sqlDataReader.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Tip01::ZarediDanniSchablon", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					fOsnovnaSuma = 0m;
				}
				finally
				{
					if (sqlDataReader != null) sqlDataReader.Close();
				}
			}
		}

		public override string pokajiDanni()
		{
			// Code right-aligned in 3 characters, name left-aligned and padded to 32, then the
			// danni text; code 7 yields "  7. " before the name.
			return $"{iKodPero,3:G}. {sImePero,-32:G}{danni:G}";
		}

		// base.SmetniSuma is called first and its result is discarded; day is the last day of the
		// period.
		protected override decimal SmetniSuma()
		{
			base.SmetniSuma();
			int day = csSchet.doData.Day;
			// Split calculation applies only when a change day exists and dogovorenaRZ is false; a
			// zero working-day count returns 0 before dividing and adds nothing to fSumaOZ.
			if (iOtDen > 0 && !csSchet.dogovorenaRZ)
			{
				int rabDniPeriod = csSchet.grafik.RabDniPeriod(csSchet.otDen, day);
				// With palenMesec set, worked days equal working days, so the returned amount
				// equals the entitlement added to fSumaOZ.
				int otrDniPeriod = (csSchet.palenMesec ? rabDniPeriod : KadarCollection.GetOtrDni(csSchet.schetovodni.kadID, csSchet.otDen, day, csSchet.rabMesec));
				if (rabDniPeriod == 0)
				{
					return 0m;
				}
				// Working days from the change day to the period end; the remainder of
				// rabDniPeriod falls before the change.
				int rabDniOtPromqna = csSchet.grafik.RabDniPeriod(iOtDen, day);
				int rabDniPrediPromqna = rabDniPeriod - rabDniOtPromqna;
				int otrDniOtPromqna = (csSchet.palenMesec ? rabDniOtPromqna : KadarCollection.GetOtrDni(csSchet.schetovodni.kadID, iOtDen, day, csSchet.rabMesec));
				int otrDniPrediPromqna = otrDniPeriod - otrDniOtPromqna;
				// This adds the full-month entitlement to fSumaOZ, split by working days before
				// and from the change day. Example: base 2200, changed 3300, rabDniPeriod 22,
				// rabDniOtPromqna 10, rabDniPrediPromqna 12 gives 2200/22*12 + 3300/22*10 = 1200 + 1500 = 2700.
				decimal d = Math.Round(fOsnovnaSuma / (decimal)rabDniPeriod * (decimal)rabDniPrediPromqna + fIzmenenaSuma / (decimal)rabDniPeriod * (decimal)rabDniOtPromqna, 2, MidpointRounding.AwayFromZero);
				csSchet.fSumaOZ += d;
				// The returned amount uses worked days (otrDniPrediPromqna before, otrDniOtPromqna
				// from the change day) over the same divisor rabDniPeriod. Example: 9 and 8 worked days with the numbers above
				// give 900 + 1200 = 2100.
				return Math.Round(fOsnovnaSuma / (decimal)rabDniPeriod * (decimal)otrDniPrediPromqna + fIzmenenaSuma / (decimal)rabDniPeriod * (decimal)otrDniOtPromqna, 2, MidpointRounding.AwayFromZero);
			}
			decimal sumaMesec = 0m;
			// With dogovorenaRZ and a change day, the changed amount replaces the base for the
			// whole month instead of being split.
			sumaMesec = ((csSchet.dogovorenaRZ && iOtDen > 0) ? fIzmenenaSuma : fOsnovnaSuma);
			csSchet.fSumaOZ += sumaMesec;
			// Unlike the split branch, this result is not rounded: 2200 with grafik.rabDni 22 and
			// 11 worked days returns 1100.
			if (!csSchet.palenMesec)
			{
				return sumaMesec / (decimal)csSchet.grafik.rabDni * (decimal)KadarCollection.GetOtrDni(csSchet.schetovodni.kadID, csSchet.otDen, day, csSchet.rabMesec);
			}
			return sumaMesec;
		}

		// Carrying over to the next month folds a change into the base, so base 2000 with 2500
		// from day 15 becomes base 2500, changed 0 and day 0, and then inserts that row within the
		// transaction; the in-memory fields are changed even if the insert fails.
		public override bool KopiraiSlMesec(SqlTransaction trans)
		{
			if (iOtDen > 0)
			{
				fOsnovnaSuma = fIzmenenaSuma;
				fIzmenenaSuma = 0m;
				iOtDen = 0;
			}
			return DobaviDB(trans);
		}

		// The base amount is always shown; the changed amount, the change day and the day counts
		// appear only when an account is attached, because they need csSchet.
		protected override void InitDialog()
		{
			base.InitDialog();
			label1.Text = "Основна сума:";
			label1.Show();
			textBox1.Text = fOsnovnaSuma.ToString("0.00");
			textBox1.Show();
			if (csSchet != null)
			{
				label2.Text = "Изменена сума:";
				label2.Show();
				textBox2.Text = fIzmenenaSuma.ToString("0.00");
				textBox2.Show();
				label3.Text = "От ден:";
				label3.Show();
				textBox3.Text = iOtDen.ToString();
				textBox3.Show();
				label5.Text = "Работни дни за месеца:";
				label5.Show();
				label9.Text = csSchet.grafik.rabDni.ToString();
				label9.Show();
				label6.Text = "Отр. дни върху основна сума:";
				label6.Show();
				// Worked days on the base amount run from otDen to the day before the change, or
				// to the period end without a change, so otDen 1 and iOtDen 15 count days 1 to 14.
				label10.Text = KadarCollection.GetOtrDni(csSchet.schetovodni.kadID, csSchet.otDen, (iOtDen > 0) ? (iOtDen - 1) : csSchet.doData.Day, csSchet.rabMesec).ToString();
				label10.Show();
				if (iOtDen > 0)
				{
					label7.Text = "Отр. дни върху изменена сума:";
					label7.Show();
					label11.Text = KadarCollection.GetOtrDni(csSchet.schetovodni.kadID, iOtDen, csSchet.doData.Day, csSchet.rabMesec).ToString();
					label11.Show();
				}
			}
		}

		// DialogResult.None keeps the form open after a validation error, and a database failure
		// sets Cancel; fOsnovnaSuma is assigned before the other fields are checked, so it stays
		// changed even if they fail, and without an account nothing is written here.
		protected override void ObrabotiDanni()
		{
			decimal novaOsnovnaSuma = 0m;
			if (!decimal.TryParse(textBox1.Text, out novaOsnovnaSuma) || novaOsnovnaSuma < 0m)
			{
				MessageBox.Show(form, "Въвели сте некоректна стойност за 'Основна сума'!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBox1.Focus();
				form.DialogResult = DialogResult.None;
			}
			else
			{
				fOsnovnaSuma = novaOsnovnaSuma;
				if (csSchet != null)
				{
					if (!decimal.TryParse(textBox2.Text, out var novaIzmenenaSuma) || novaIzmenenaSuma < 0m)
					{
						MessageBox.Show(form, "Въвели сте некоректна стойност за 'Изменена сума'!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						textBox2.Focus();
						form.DialogResult = DialogResult.None;
					}
					else if (!int.TryParse(textBox3.Text, out var novOtDen) || (novOtDen <= csSchet.otDen && novOtDen != 0) || novOtDen > csSchet.doData.Day || (novOtDen == 0 && novaIzmenenaSuma > 0m))
					{
						MessageBox.Show(form, "Въвели сте некоректна стойност за 'От ден'!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						textBox3.Focus();
						form.DialogResult = DialogResult.None;
					}
					else
					{
						fIzmenenaSuma = novaIzmenenaSuma;
						iOtDen = novOtDen;
						// An existing row is updated and a new one inserted, depending on whether
						// the account's pero list already contains this object.
						if (schetovodna.pera.SadarjaPero(this))
						{
							if (!ObnoviDB(null))
							{
								form.DialogResult = DialogResult.Cancel;
							}
						}
						else if (!DobaviDB(null))
						{
							form.DialogResult = DialogResult.Cancel;
						}
					}
				}
			}
		}

		// Inserts the three values for this account; without a transaction it opens and closes its
		// own connection, while with one it uses the transaction's connection and leaves it open;
		// errors are shown and returned as false.
		public override bool DobaviDB(SqlTransaction trans)
		{
			SqlCommand sqlCommand = new SqlCommand();
			if (trans == null)
			{
				sqlCommand.Connection = new SqlConnection(Global.strPredprConn);
			}
			else
			{
				sqlCommand.Connection = trans.Connection;
			}
			sqlCommand.Transaction = trans;
			sqlCommand.CommandText = "insert into schet_pera (schet_id, pero_id, double1, double2, int1) values (@schet_id, @pero_id, @double1, @double2, @int1)";
			sqlCommand.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			sqlCommand.Parameters.AddWithValue("@pero_id", iPero_id);
			sqlCommand.Parameters.AddWithValue("@double1", fOsnovnaSuma);
			sqlCommand.Parameters.AddWithValue("@double2", fIzmenenaSuma);
			sqlCommand.Parameters.AddWithValue("@int1", iOtDen);
			try
			{
				if (sqlCommand.Connection.State == ConnectionState.Closed)
				{
					sqlCommand.Connection.Open();
				}
				sqlCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip01::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			finally
			{
				if (trans == null)
				{
					sqlCommand.Connection.Close();
				}
			}
			return true;
		}

		public override bool IztriiDB(SqlTransaction trans)
		{
			// Deletion is handed entirely to IztriiSchetDB.
			return IztriiSchetDB(trans);
		}

		// Same connection handling as DobaviDB; the affected-row count is ignored, so an update
		// that matches no row still returns true.
		public override bool ObnoviDB(SqlTransaction trans)
		{
			SqlCommand sqlCommand = new SqlCommand();
			if (trans == null)
			{
				sqlCommand.Connection = new SqlConnection(Global.strPredprConn);
			}
			else
			{
				sqlCommand.Connection = trans.Connection;
			}
			sqlCommand.Transaction = trans;
			sqlCommand.CommandText = "update schet_pera set double1 = @double1, double2 = @double2,int1 = @int1 where schet_id = @schet_id and pero_id = @pero_id";
			sqlCommand.Parameters.AddWithValue("@double1", fOsnovnaSuma);
			sqlCommand.Parameters.AddWithValue("@double2", fIzmenenaSuma);
			sqlCommand.Parameters.AddWithValue("@int1", iOtDen);
			sqlCommand.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			sqlCommand.Parameters.AddWithValue("@pero_id", iPero_id);
			try
			{
				if (sqlCommand.Connection.State == ConnectionState.Closed)
				{
					sqlCommand.Connection.Open();
				}
				sqlCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip01::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			finally
			{
				if (trans == null)
				{
					sqlCommand.Connection.Close();
				}
			}
			return true;
		}

		// The base template row is written first and a failure there stops the insert; in a
		// transaction the connection is not opened here, since a transaction's connection is
		// already open.
		public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
		{
			if (!base.DobaviShablonDB(sh_id, trans))
			{
				return false;
			}
			SqlCommand sqlCommand = new SqlCommand("insert into shablon_pera (pero_id, sh_id, double1, double2, int1) values (@pero_id, @sh_id, @double1, @double2, @int1)");
			sqlCommand.Parameters.AddWithValue("@pero_id", iPero_id);
			sqlCommand.Parameters.AddWithValue("@sh_id", sh_id);
			sqlCommand.Parameters.AddWithValue("@double1", fOsnovnaSuma);
			sqlCommand.Parameters.AddWithValue("@double2", fIzmenenaSuma);
			sqlCommand.Parameters.AddWithValue("@int1", iOtDen);
			if (trans == null)
			{
				sqlCommand.Connection = new SqlConnection(Global.strPredprConn);
			}
			else
			{
				sqlCommand.Connection = trans.Connection;
			}
			sqlCommand.Transaction = trans;
			try
			{
				if (trans == null)
				{
					sqlCommand.Connection.Open();
				}
				sqlCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip01::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			finally
			{
				if (trans == null)
				{
					sqlCommand.Connection.Close();
				}
			}
			return true;
		}

		// After the base check, only the base amount is compared, and the changed amount and day
		// are ignored; the cast throws if p passes the base check without being a Tip01.
		public override bool EqualsPoTip(Pero p)
		{
			if (!base.EqualsPoTip(p))
			{
				return false;
			}
			if (fOsnovnaSuma == ((Tip01)p).osnovnaSuma)
			{
				return true;
			}
			return false;
		}

		// The same four captions as in the class attribute, each with only its first number.
		public override string[] poleta => new string[4]
		{
			"Основна сума::5",
			"Изменена сума::5",
			"От ден::3",
			"Сума за месеца::5"
		};

		// The tip argument is ignored; index 2 returns the int day unrounded, indexes 0, 1 and 3
		// return decimals rounded to two places away from zero, so 12.345 becomes 12.35, and any
		// other index returns 0.
		public override object this[int index, TipDanni tip]
		{
			get
			{
				decimal result = 0m;
				switch (index)
				{
				case 0:
					result = fOsnovnaSuma;
					break;
				case 1:
					result = fIzmenenaSuma;
					break;
				case 2:
					return iOtDen;
				case 3:
					result = sumaPero;
					break;
				}
				return Math.Round(result, 2, MidpointRounding.AwayFromZero);
			}
		}
	}
}
