/*
 * Defines a payroll accrual item that wraps a Tip01 amount (a base sum, an optional changed sum
 * from a given day and that day) and scales its computed result by a percentage. SmetniSuma lets
 * the inner Tip01 compute its amount against the same Schetovodna, then applies the percent, with
 * 0 counted as 100. The fields are edited in a WinForms dialog (InitDialog fills it, ObrabotiDanni
 * checks and saves it). They are loaded from schet_pera or shablon_pera and written back through
 * DobaviDB, ObnoviDB and DobaviShablonDB. When no Schetovodna is attached, only the base sum and
 * percent are shown, edited and used.
 */
using System;
using System.Data.SqlClient;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
	[Serializable]
	[ImeGrupaAttribute("Начисления", new string[] { "Основна сума::5:15", 
                                                    "Изменена сума::5:15",
                                                    "От ден::3:6",
                                                    "Базова сума::5:15",
                                                    "Процент::8:6",
                                                    "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 4",
        podGrID = true)]
	public class Tip04 : Pero
	{
		// Inner item that holds the base sum, changed sum and start day and computes the unscaled
		// amount; it is replaced with a fresh Tip01 on every load from schet_pera.
		Tip01 csT1;
		// Percentage applied to the inner amount; 100 after the parameterless constructor, 0 when
		// no schet_pera row exists, and SmetniSuma treats 0 as 100.
		decimal fProcent;

		public Tip04(int pero_id, int schet_id) : base(pero_id) { ZarediSchetovodna(schet_id); }
		public Tip04(int pero_id, Schetovodna schet) : base(pero_id) { ZarediSchetovodna(schet); }
		public Tip04() 
		{ 
			enTipPero = TIP_PERO.t04_OBLOTR_TYPE;
			csT1 = new Tip01();
			fProcent = 100;
		}

		public Tip01 t1 { get { return csT1; } set { csT1 = value; } }
		public decimal procent { get { return fProcent; } set { fProcent = value; } }

		public override string danni
		{
			get
			{
				// A trailing "+" marks that a changed sum applies from otDen onward, so the base
				// sum shown is not the whole month.
				if (csT1.otDen > 0)
				{
					return csT1.osnovnaSuma.ToString("C") + "+";
				}
				return csT1.osnovnaSuma.ToString("C");
			}
		}
		public override string pokajiDanni()
		{
			return string.Format("{0,3}. {1,-32}{2}",iKodPero,sImePero,danni);
		}

		// Example: inner sumaPero 800 with procent 50 gives 800 * 50 / 100 = 400; with procent 0
		// it gives 800 * 100 / 100 = 800.
		protected override decimal SmetniSuma()
		{
			base.SmetniSuma();
			csT1.schetovodna = csSchet;
			// Clearing the inner flag makes the Tip01 compute its amount instead of using an
			// earlier result.
			csT1.smetnataSuma = false;
			// fSumaOZ is saved before reading csT1.sumaPero and restored after it, so any change
			// the nested computation makes to that shared total is undone.
			decimal save_oz = csSchet.fSumaOZ;
			
			decimal pero_suma = csT1.sumaPero;

			csSchet.fSumaOZ = save_oz;

			return(pero_suma * (fProcent == 0 ? 100 : fProcent) / 100);
		}

		// Carries the item into the next month with only the base sum and percent; the changed sum
		// and start day are cleared on this object before the insert, so they are also gone in
		// memory.
		public override bool KopiraiSlMesec(System.Data.SqlClient.SqlTransaction trans)
		{
			csT1.izmenenaSuma = 0;
			csT1.otDen = 0;

			return DobaviDB(trans);
		}

		protected override void InitDialog()
		{
#region BASIC_DIALOGS
			base.InitDialog();

			label1.Text = "Основна сума:";
			label1.Show();
			textBox1.Text = csT1.osnovnaSuma.ToString("0.00");
			textBox1.Show();

			label4.Text = "Процент:";
			label4.Visible = true;
			textBox4.Text = fProcent.ToString();
			textBox4.Visible = true;

			// Without a Schetovodna (template editing) only the base sum and percent can be
			// edited; the period fields need csSchet.
			if (csSchet == null) return;
			label2.Text = "Изменена сума:";
			label2.Show();
			textBox2.Text = csT1.izmenenaSuma.ToString("0.00");
			textBox2.Show();

			label3.Text = "От ден:";
			label3.Show();
			textBox3.Text = csT1.otDen.ToString();
			textBox3.Show();

			label5.Text = "Работни дни за месеца:";
			label5.Show();
			label9.Text = csSchet.ownerKad.grafik.rabDni.ToString();
			label9.Show();

			label6.Text = "Отр. дни върху основна сума:";
			label6.Show();
			// Days worked at the base sum run from the period start to the day before otDen, or to
			// the period end when there is no change day. Example: period starting on 1, otDen 15
			// counts days 1 to 14, and days 15 to doData.Day go to the changed sum.
			label10.Text = csSchet.ownerKad.GetOtrDni(csSchet.otDen,
				csT1.otDen > 0 ? csT1.otDen - 1 : csSchet.doData.Day).ToString();
			label10.Show();

			if (csT1.otDen > 0)
			{
				label7.Text = "Отр. дни върху изменена сума:";
				label7.Show();
				label11.Text = csSchet.ownerKad.GetOtrDni(csT1.otDen, csSchet.doData.Day).ToString();
				label11.Show();
			}
#endregion
		}
		// Each failed check shows a message, focuses the field and sets DialogResult.None so the
		// dialog stays open; fields already accepted before the failure have already been stored.
		protected override void ObrabotiDanni()
		{
			decimal novaOsnovnaSuma, novaIzmenenaSuma;
			decimal proc = 0;

			System.Windows.Forms.MessageBoxButtons mbButtons = System.Windows.Forms.MessageBoxButtons.OK;
			System.Windows.Forms.MessageBoxIcon mbIcon = System.Windows.Forms.MessageBoxIcon.Exclamation;

			if (!decimal.TryParse(textBox1.Text, out novaOsnovnaSuma) || novaOsnovnaSuma < 0)
			{
				System.Windows.Forms.MessageBox.Show(form, "Въвели сте некоректна стойност за 'Основна сума'!", form.Text, mbButtons, mbIcon);
				textBox1.Focus();
				form.DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
			csT1.osnovnaSuma = novaOsnovnaSuma;

			if(!decimal.TryParse(textBox4.Text, out proc) || proc < 0)
			{
				System.Windows.Forms.MessageBox.Show(form, "Въвели сте некоректен процент!", form.Text, mbButtons, mbIcon);
				form.DialogResult = System.Windows.Forms.DialogResult.None;
				textBox4.Focus();
				return;
			}
			fProcent = proc;

			if (csSchet == null) return;
			if (!decimal.TryParse(textBox2.Text, out novaIzmenenaSuma) || novaIzmenenaSuma < 0)
			{
				System.Windows.Forms.MessageBox.Show(form, "Въвели сте некоректна стойност за 'Изменена сума'!", form.Text, mbButtons, mbIcon);
				textBox2.Focus();
				form.DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
			int novOtDen;
			// Start day 0 means no change and is allowed only with a changed sum of 0; any other
			// day must lie after the period start and before its last day. Example: period 1 to 31
			// accepts 15 with a changed sum of 1200 but rejects 1, 31 and 0 with a changed sum
			// above 0.
			if (!int.TryParse(textBox3.Text, out novOtDen) ||
				(novOtDen <= csSchet.otDen && novOtDen != 0) ||
				(novOtDen >= csSchet.doData.Day || (novOtDen == 0 && novaIzmenenaSuma > 0)))
			{
				System.Windows.Forms.MessageBox.Show(form, "Въвели сте некоректна стойност за 'От ден'!", form.Text, mbButtons, mbIcon);
				textBox3.Focus();
				form.DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
			csT1.osnovnaSuma = novaOsnovnaSuma;
			csT1.izmenenaSuma = novaIzmenenaSuma;
			csT1.otDen = novOtDen;

			if(csSchet != null)
			{
				// Updates the row when the Schetovodna already lists this item and inserts one
				// otherwise; a failed write turns the dialog result into Cancel.
				if(schetovodna.pera.SadarjaPero(this))
				{
					if(!this.ObnoviDB(null)) 
						form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				}
				else
				{
					if(!this.DobaviDB(null))
						form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				}
			}
		}
		public override void ZarediDanniShablon(int pero_id, int sh_id)
		{
			base.ZarediDanniShablon(pero_id, sh_id);
			// Template id 0 means there is no template row to read, so only the base data is
			// loaded.
			if (sh_id == 0) return;

			SqlConnection conn = new SqlConnection(Global.strPredprConn);

			// Template rows hold the base amount in double1 and the percent in double2, as
			// DobaviShablonDB writes them.
			SqlCommand cmd = new SqlCommand("select double1, double2 " +
				"from shablon_pera where pero_id = @pero_id and sh_id = @sh_id", conn);
			cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
			cmd.Parameters.AddWithValue("@sh_id", sh_id);

			try
			{
				conn.Open();
				SqlDataReader dr = cmd.ExecuteReader();
				if (dr.Read())
				{
					csT1.osnovnaSuma = decimal.Parse(dr[0].ToString());
					// The changed sum and start day are not part of a template, so loading one
					// clears them.
					csT1.izmenenaSuma = 0;
					fProcent = decimal.Parse(dr[1].ToString());
					csT1.otDen = 0;
				}
			}
			catch (Exception x)
			{
				System.Windows.Forms.MessageBox.Show(x.Message, "Tip04::ZarediDanniShablon", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
		}
		// Uses the caller's connection, which is neither opened nor closed here; only the reader
		// is closed.
		public override void ZarediDanniShablon(int pero_id, int sh_id, System.Data.SqlClient.SqlConnection conn)
		{
			base.ZarediDanniShablon(pero_id, sh_id, conn);
			if (sh_id == 0) return;

			SqlCommand cmd = new SqlCommand("select double1, double2 " +
				"from shablon_pera where pero_id = @pero_id and sh_id = @sh_id", conn);
			cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
			cmd.Parameters.AddWithValue("@sh_id", sh_id);

			SqlDataReader dr = null;
			try
			{
				dr = cmd.ExecuteReader();
				if (dr.Read())
				{
					csT1.osnovnaSuma = decimal.Parse(dr[0].ToString());
					fProcent = decimal.Parse(dr[1].ToString());
				}

				dr.Close();
			}
			catch (Exception x)
			{
				System.Windows.Forms.MessageBox.Show(x.Message, "Tip04::ZarediDanniShablon", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				if (dr != null) dr.Close();
			}
		}
		protected override void ZarediDanniSchet()
		{
			// With finalised sums the stored amount and days from double4/int4 are used; otherwise
			// the amount is computed from the fields.
			bSmetnataSuma = csSchet.prikliucheniSumi;

			csT1 = new Tip01();
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand("select double1, double2, double3, int1, double4, int4 " +
				"from schet_pera where pero_id = @pero_id and schet_id = @schet_id", conn);
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
		
			try
			{
				conn.Open();
				SqlDataReader dr = cmd.ExecuteReader();

				// A missing row yields zero sums, start day 0 and percent 0; the return still runs
				// the finally block, so the connection is closed.
				if (!dr.HasRows)
				{
					csT1.osnovnaSuma = csT1.izmenenaSuma = 0;
					csT1.otDen = 0;
					fProcent = 0;
					return;
				}
				dr.Read();
				csT1.osnovnaSuma = decimal.Parse(dr[0].ToString());
				csT1.izmenenaSuma = decimal.Parse(dr[1].ToString());
				// Columns are read out of select order: int1 (index 3) is the start day and
				// double3 (index 2) is the percent, matching what DobaviDB writes.
				csT1.otDen = (int)dr[3];
                fProcent = decimal.Parse(dr[2].ToString());
				// double4/int4 are read only for finalised sums and only when double4 is not NULL;
				// int4 is then cast to int.
				if (csSchet.prikliucheniSumi && !dr.IsDBNull(4))
				{
					fSumaPero = (decimal)dr[4];
					iDniPero = (int)dr[5];
				}
			}
			catch (Exception x)
			{
				System.Windows.Forms.MessageBox.Show(x.Message, "Tip04::ZarediDanniSchet", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				csT1.osnovnaSuma = 0;
				fProcent = 0;
			}
			finally
			{
				conn.Close();
			}
		}
		// Same load as the variant above, but on a connection that the caller supplies and keeps
		// open.
		protected override void ZarediDanniSchet(System.Data.SqlClient.SqlConnection conn)
		{
			bSmetnataSuma = csSchet.prikliucheniSumi;

			csT1 = new Tip01();
			SqlCommand cmd = new SqlCommand("select double1, double2, double3, int1, double4, int4 " +
				"from schet_pera where pero_id = @pero_id and schet_id = @schet_id", conn);
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

			SqlDataReader dr = null;
			try
			{
				dr = cmd.ExecuteReader();

				if (!dr.HasRows)
				{
					csT1.osnovnaSuma = csT1.izmenenaSuma = 0;
					csT1.otDen = 0;
					fProcent = 0;
					return;
				}
				dr.Read();
				csT1.osnovnaSuma = decimal.Parse(dr[0].ToString());
				csT1.izmenenaSuma = decimal.Parse(dr[1].ToString());
				csT1.otDen = (int)dr[3];
                fProcent = decimal.Parse(dr[2].ToString());
				if (csSchet.prikliucheniSumi && !dr.IsDBNull(4))
				{
					fSumaPero = (decimal)dr[4];
					iDniPero = (int)dr[5];
				}

				dr.Close();
			}
			catch (Exception x)
			{
				System.Windows.Forms.MessageBox.Show(x.Message, "Tip04::ZarediDanniSchet", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				csT1.osnovnaSuma = 0;
				fProcent = 0;
			}
			finally
			{
				if (dr != null) dr.Close();
			}
		}

		// With no transaction a new connection is opened and closed here; with one, the
		// transaction's connection is used and left open for the caller. Errors are shown in a
		// message box and reported as false.
		public override bool DobaviDB(System.Data.SqlClient.SqlTransaction trans)
		{
			SqlCommand cmd = new SqlCommand();

			if (trans == null) cmd.Connection = new SqlConnection(Global.strPredprConn);
			else cmd.Connection = trans.Connection;

			cmd.Transaction = trans;

			// double1 holds the base sum, double2 the changed sum, double3 the percent and int1
			// the start day; double4/int4 are not written here.
			cmd.CommandText = "insert into schet_pera " +
				"(pero_id, schet_id, double1, double2, double3, int1) values " +
				"(@pero_id, @schet_id, @double1, @double2, @double3, @int1)";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			cmd.Parameters.AddWithValue("@double1", csT1.osnovnaSuma);
			cmd.Parameters.AddWithValue("@double2", csT1.izmenenaSuma);
			cmd.Parameters.AddWithValue("@double3", fProcent);
			cmd.Parameters.AddWithValue("@int1", csT1.otDen);

			try
			{
				if (cmd.Connection.State == System.Data.ConnectionState.Closed) cmd.Connection.Open();
				cmd.ExecuteNonQuery();
			}
			catch (Exception x)
			{
				System.Windows.Forms.MessageBox.Show(x.Message, "Tip04::DobaviDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null) cmd.Connection.Close();
			}

			return true;
		}
		public override bool IztriiDB(System.Data.SqlClient.SqlTransaction trans)
		{
			return this.IztriiSchetDB(trans);
		}
		// Writes the same four columns as DobaviDB to the existing row for this item and
		// Schetovodna, with the same connection and error rules.
		public override bool ObnoviDB(System.Data.SqlClient.SqlTransaction trans)
		{
			SqlCommand cmd = new SqlCommand();

			if (trans == null) cmd.Connection = new SqlConnection(Global.strPredprConn);
			else cmd.Connection = trans.Connection;

			cmd.Transaction = trans;

			cmd.CommandText = "update schet_pera set double1 = @double1, " +
				"double2 = @double2, double3 = @double3, int1 = @int1 " +
				"where pero_id = @pero_id and schet_id = @schet_id";
			cmd.Parameters.AddWithValue("@double1", csT1.osnovnaSuma);
			cmd.Parameters.AddWithValue("@double2", csT1.izmenenaSuma);
			cmd.Parameters.AddWithValue("@double3", fProcent);
			cmd.Parameters.AddWithValue("@int1", csT1.otDen);
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

			try
			{
				if (cmd.Connection.State == System.Data.ConnectionState.Closed) cmd.Connection.Open();
				cmd.ExecuteNonQuery();
			}
			catch (Exception x)
			{
				System.Windows.Forms.MessageBox.Show(x.Message, "Tip04::ObnoviDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null) cmd.Connection.Close();
			}

			return true;
		}
		// The base template row must be written first; if it fails, nothing is written for this
		// item.
		public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
		{
			if (!base.DobaviShablonDB(sh_id, trans))
				return false;

			SqlCommand cmd = new SqlCommand();

			if (trans == null) cmd.Connection = new SqlConnection(Global.strPredprConn);
			else cmd.Connection = trans.Connection;

			cmd.Transaction = trans;

			cmd.CommandText = "insert into shablon_pera " +
				"(pero_id, sh_id, double1, double2) values " +
				"(@pero_id, @sh_id, @double1, @double2)";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@sh_id", sh_id);
			cmd.Parameters.AddWithValue("@double1", csT1.osnovnaSuma);
			cmd.Parameters.AddWithValue("@double2", this.fProcent);

			try
			{
				// The connection is opened only when no transaction is given, because a
				// transaction's connection is assumed to be open already.
				if (trans == null) cmd.Connection.Open();
				cmd.ExecuteNonQuery();
			}
			catch (Exception x)
			{
				System.Windows.Forms.MessageBox.Show(x.Message, "Tip04::DobaviShablonDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null) cmd.Connection.Close();
			}
			return true;
		}

		public override bool EqualsPoTip(Pero p)
		{
			if (!base.EqualsPoTip(p)) return false;
			// Besides the base comparison, two items match only when their percent and their inner
			// Tip01 data are equal; p is cast to Tip04 after the base check.
			if (this.fProcent == ((Tip04)p).procent &&
				this.csT1.EqualsPoTip(((Tip04)p).t1)) return true;
			return false;
		}

		// Column names follow the same order as the group attribute and as the indexer below.
		public override string[] poleta
		{
			get
			{
				string[] s = new string[6];
				s[0] = "Основна сума::5";
				s[1] = "Изменена сума::5";
				s[2] = "От ден::3";
				s[3] = "Базова сума::5";
				s[4] = "Процент::8";
				s[5] = "Сума за месеца::5";
				return s;
			}
		}
		public override object this[int index, TipDanni tip]
		{
			get
			{
				switch (index)
				{
					case 0: return Math.Round(csT1.osnovnaSuma, 2, MidpointRounding.AwayFromZero);
					case 1: return Math.Round(csT1.izmenenaSuma, 2, MidpointRounding.AwayFromZero);
					case 2: return csT1.otDen;
					// Index 3 is the inner item's rounded amount before the percent, and index 5
					// is this item's rounded amount after it; unknown indexes return 0.
					case 3: return csT1.zakraglenaSumaPero;
					case 4: return fProcent;
					case 5: return zakraglenaSumaPero;
					default: return 0;
				}
			}
		}
	}
}
