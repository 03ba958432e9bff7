using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// Класс наследник на Pero. Удръжка тип 1 (или 2).( Сума с краен срок или по време)
	/// </summary>
	[Serializable]
	[ImeGrupa("Удръжки", new string[] { "Първа вноска::5:15", "Следваща вноска::5:15", "Брой вноски::3:6" }, 
		"select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 44", podGrID = true)]
	public class Tip44 : Pero
	{
		private decimal fParvaVnoska;
		private decimal fSledvastaVnoska;
		private int iBroiVnoski;
		// This is the constructor of the subclass
		public Tip44(int pero_id, int schet_id) : base(pero_id)
		{			
			this.ZarediSchetovodna(schet_id);
		}
		public Tip44(int pero_id, Schetovodna schet) : base(pero_id){
			this.ZarediSchetovodna(schet);
		}		
		// A new deduction starts with both amounts and the count at zero.
		public Tip44() : base()
		{
			enTipPero = TIP_PERO.t44_NUDR_TYPE;
			fParvaVnoska = fSledvastaVnoska = 0;
			iBroiVnoski = 0;
		}

		// Properties
		public decimal parvaVnoska
		{
			get{ return fParvaVnoska; }
			set{ fParvaVnoska = value; }
		}
		public decimal sledvastaVnoska
		{
			get{ return fSledvastaVnoska; }
			set{ fSledvastaVnoska = value; }
		}
		public int broiVnoski
		{
			get{ return iBroiVnoski; }
			set{ iBroiVnoski = value; }
		}			
		public override string danni
		{
			// Shows the remaining count, for example "Ост.3 вн." for three instalments.
			get{ return "Ост." + iBroiVnoski + " вн.";}
		}
		// Методи за работа с базата данни
		// За записване и изваждане от схемата
		public override bool DobaviDB(SqlTransaction trans)
		{
			SqlCommand cmd =  new SqlCommand();
			if(trans == null)
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			else cmd.Connection = trans.Connection;
			cmd.Transaction = trans;
			cmd.CommandText = 
				"insert into schet_pera (pero_id, schet_id, double1, double2, int1) values (@pero_id, @schet_id, @double1, @double2, @int1)";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			cmd.Parameters.AddWithValue("@double1", fParvaVnoska);
			cmd.Parameters.AddWithValue("@double2", fSledvastaVnoska);
			cmd.Parameters.AddWithValue("@int1", iBroiVnoski);
			try
			{
				if(cmd.Connection.State == System.Data.ConnectionState.Closed) cmd.Connection.Open();
				cmd.ExecuteNonQuery();
				// Обновяване на реда в bezk_sumi
				FrmBezkSumi.OpresniSumaPlatejni(trans, iPero_id, (fParvaVnoska > 0) ? fParvaVnoska : fSledvastaVnoska);		
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Tip44::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null) cmd.Connection.Close();
			}
			return true;
		}
		public override bool IztriiDB(SqlTransaction trans)
		{
			SqlCommand cmd =  new SqlCommand();
			if(trans == null)
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			else cmd.Connection = trans.Connection;
			cmd.Transaction = trans;
			// Deleting zeroes the bezk_sumi amount for this employee, deduction and working month
			// instead of removing that row, and only after that removes the schet_pera row through
			// the base method.
			cmd.CommandText = "UPDATE bezk_sumi SET bs_suma=0 WHERE kad_id=@kad_id AND pero_id=@pero_id AND bs_rab_mesec=@rab_mesec";
			cmd.Parameters.AddWithValue("@kad_id", csSchet.ownerKad.kadID);
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@rab_mesec", csSchet.rabMesec.Date);
			try
			{
				if(cmd.Connection.State == System.Data.ConnectionState.Closed) cmd.Connection.Open();
				cmd.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Tip44::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null) cmd.Connection.Close();
			}
			// The base delete runs only if the bezk_sumi update succeeded. If that update fails,
			// false is returned and the schet_pera row is left in place.
			return base.IztriiSchetDB(trans);
		}
		public override bool ObnoviDB(SqlTransaction trans)
		{
			SqlCommand cmd =  new SqlCommand();
			if(trans == null)
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			else cmd.Connection = trans.Connection;
			cmd.Transaction = trans;
			cmd.CommandText = 
				"update schet_pera set double1 = @double1, double2 = @double2, int1 = @int1 where pero_id = @pero_id and schet_id = @schet_id";
			cmd.Parameters.AddWithValue("@double1", fParvaVnoska);
			cmd.Parameters.AddWithValue("@double2", fSledvastaVnoska);
			cmd.Parameters.AddWithValue("@int1", iBroiVnoski);
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			try
			{
				if(cmd.Connection.State == System.Data.ConnectionState.Closed) cmd.Connection.Open();
				cmd.ExecuteNonQuery();
				// Обновяване на реда в bezk_sumi
				FrmBezkSumi.OpresniSumaPlatejni(trans, iPero_id, (fParvaVnoska > 0) ? fParvaVnoska : fSledvastaVnoska);		
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Tip44::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null) cmd.Connection.Close();
			}
			return true;
		}
		public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
		{
			// Вначале се вика наследеникия ред за добавяне в shablon_pera
			if(!base.DobaviShablonDB(sh_id, trans)) return false;
			// Добавяне на реда в shablon_pera
			SqlCommand cmd =  new SqlCommand();
			if(trans == null)
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			else cmd.Connection = trans.Connection;
			cmd.Transaction = trans;
			cmd.CommandText = 
				"insert into shablon_pera (pero_id, sh_id, double1, double2, int1) values (@pero_id, @sh_id, @double1, @double2, @int1)";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@sh_id", sh_id);
			cmd.Parameters.AddWithValue("@double1", fParvaVnoska);
			cmd.Parameters.AddWithValue("@double2", fSledvastaVnoska);
			cmd.Parameters.AddWithValue("@int1", iBroiVnoski);
			try
			{
				// Unlike the other write methods, this one opens the connection only when there is
				// no transaction, so a connection passed in through the transaction is expected to
				// be open already.
				if(trans == null) cmd.Connection.Open();
				cmd.ExecuteNonQuery();				
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Tip44::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null) cmd.Connection.Close();
			}
			return true;
		}
		public override bool KopiraiSlMesec(SqlTransaction trans)
		{
			//Първо нулой parvaVnoska
			fParvaVnoska = 0;
			// Each month carry drops the first instalment and uses one fewer instalment. Example:
			// a count of 2 becomes 1 and a row is written, a count of 0 becomes -1 and nothing is
			// written, so the deduction stops in the month after the last one.
			iBroiVnoski--;
			// A count that has dropped below zero still returns true, so the month carry counts it
			// as success without writing a row.
			if(iBroiVnoski < 0) return true;
			else return DobaviDB(trans);
		}
		public override string pokajiDanni()
		{
			return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
		}

		// Виртуален метод за смятане на сума, наследников за всеки конкр. тип
		// връща смятаната сума (в случай че трябва да се слага в сума)
		protected override decimal SmetniSuma()
		{
			// The base call runs first for its own side effects, and its return value is ignored
			// because this type sets the amount from its own fields.
			base.SmetniSuma();
			// Ако вкара сума за първа вноска, тя победжа, иначе смята сумата за следваща вноска
			if(fParvaVnoska > 0) return fParvaVnoska;
			else return fSledvastaVnoska;
		}

		protected override void InitDialog()
		{
			base.InitDialog();
			// Сума за първа вноска
			label1.Text = "Сума за първата вноска:";
			label1.Show();
			textBox1.Text = fParvaVnoska.ToString("0.00");
			textBox1.Show();

			// Сума за следваща вноска
			label2.Text = "Сума за следващите вноски:";
			label2.Show();
			textBox2.Text = fSledvastaVnoska.ToString("0.00");
			textBox2.Show();
			
			// Брой на вноските
			label3.Text = "Брой на оставащите вноски:";
			label3.Show();
			textBox3.Text = iBroiVnoski.ToString();
			textBox3.Show();
			// Дали диалога е стартиран от редктиране на Schema или Schetovodna? 
			if(csSchet == null) return;
			// При стартиране от редактиране на схема, връзва за кликванетос бутона Да се опресни
			// Преработка на задържаната сума в първия й месец на изплащане
			button2.Show();
			// The handler is added on every InitDialog call, so repeated calls on the same button
			// would run button2_Click more than once per click.
			button2.Click += new EventHandler(button2_Click);
		}
		protected void button2_Click(object sender, EventArgs e)
		{
			// Отваря се нов диалог за преработка на задържаната сума ако има преходен остатък за тази удръжка
			// С преходния остатък от предходните месеци, ако има такъв.
			FrmBezkSumi frm = new FrmBezkSumi(iPero_id, sumaPero);
			frm.ShowDialog();
			// This runs only after the modal dialog has closed.
			frm.WindowState = FormWindowState.Normal; // Това е защото иначе, прегарда му дава size 0... без идее защо
			return;
		}

		protected override void ObrabotiDanni()
		{
			// Проверка за входните данни
			decimal parvaS = 0; decimal sledvS = 0; int brV = 0;
			// Amounts and the count must parse and be zero or more. The fields are assigned only
			// after all three checks pass, so invalid input changes none of them.
			if(!decimal.TryParse(textBox1.Text, out parvaS) || (parvaS < 0))
			{
				MessageBox.Show(form, "Въвели сте некоректна сума за първата вноска!", form.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Setting DialogResult to None keeps the dialog open so the user can correct the
				// field that gets focus.
				form.DialogResult = DialogResult.None;
				textBox1.Focus();
				return;
			}
			// Проверка
			if(!decimal.TryParse(textBox2.Text, out sledvS) || (sledvS < 0))
			{
				MessageBox.Show(form, "Въвели сте некоректна сума за следващите вноски!", form.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				form.DialogResult = DialogResult.None;
				textBox2.Focus();
				return;
			}
			// Проверка
			if(!int.TryParse(textBox3.Text, out brV) || (brV < 0))
			{
				MessageBox.Show(form, "Въвели сте некоректен брой на оставащите вноски!", form.Text, 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				form.DialogResult = DialogResult.None;
				textBox3.Focus();
				return;
			}
			// Въведени са валидни данни
			fParvaVnoska = parvaS;
			fSledvastaVnoska = sledvS;
			iBroiVnoski = brV;
			// При смятане на пероа в табличен вид, след въвеждане нова удръжка, или 
			// промяна на стойностите й, в конмкретния
			// трябва да се обновят директно като се променат съответните редове, защото 
			// само те се записват
			if(csSchet == null) return;
			// An existing deduction is updated and a new one is inserted. Either write runs on its
			// own connection with no transaction, and a failure turns the dialog result into
			// Cancel.
			if(schetovodna.pera.SadarjaPero(this))
			{//Обновява данните
				if(!ObnoviDB(null)) form.DialogResult = DialogResult.Cancel;
			}
			else 
			{// зарежда нови
				if(!DobaviDB(null)) form.DialogResult = DialogResult.Cancel;
			}			
			return;
		}
		protected override void ZarediDanniSchet()
		{
			// Whether the amount counts as already computed follows the record's closed-sums flag.
			bSmetnataSuma = csSchet.prikliucheniSumi;
			// Метод за зареждане на данните от базата данни в конкретния обект
			SqlConnection conn = new  SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			cmd.CommandText = 
				"select double1, double2, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			try
			{
				conn.Open();
				SqlDataReader myReader = cmd.ExecuteReader();
				if(myReader.Read())
				{
					// The amounts are parsed from their text form, so a NULL column fails the
					// parse and the catch below resets all three fields to zero.
					fParvaVnoska = decimal.Parse(myReader[0].ToString());
					fSledvastaVnoska = decimal.Parse(myReader[1].ToString());
					iBroiVnoski = (int)myReader[2];
					// Ако трябва да приклучва сумите
					if(csSchet.prikliucheniSumi && !myReader.IsDBNull(3))
					{
						fSumaPero = (decimal)myReader[3];
						iDniPero = (int)myReader[4];
 					}				
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip44::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fParvaVnoska = fSledvastaVnoska = 0;
				iBroiVnoski = 0;
			}
			finally
			{
				conn.Close();
			}	
		}
		// This overload uses a connection the caller has already opened and leaves it open,
		// closing only the reader.
		protected override void ZarediDanniSchet(SqlConnection conn)
		{
			bSmetnataSuma = csSchet.prikliucheniSumi;
			// Метод за зареждане на данните от базата данни в конкретния обект
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			cmd.CommandText = 
				"select double1, double2, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			SqlDataReader myReader = null;
			try
			{
				// If the read throws, the reader is closed in the finally block, so it does not
				// stay open on the caller's connection.
				myReader = cmd.ExecuteReader();
				if(myReader.Read())
				{
					fParvaVnoska = decimal.Parse(myReader[0].ToString());
					fSledvastaVnoska = decimal.Parse(myReader[1].ToString());
					iBroiVnoski = (int)myReader[2];
					// Ако трябва да приклучва сумите
					if(csSchet.prikliucheniSumi && !myReader.IsDBNull(3))
					{
						fSumaPero = (decimal)myReader[3];
						iDniPero = (int)myReader[4];
 					}				
				}
				myReader.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip44::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fParvaVnoska = fSledvastaVnoska = 0;
				iBroiVnoski = 0;
			}
			finally
			{
				if(myReader != null) myReader.Close();
			}
		}

		public override void ZarediDanniShablon(int pero_id, int sh_id)
		{
			base.ZarediDanniShablon(pero_id, sh_id);
			// Template id 0 means there is no stored template row, so only the base data is
			// loaded.
			if(sh_id == 0) return;
			// Метод за зареждане на данните от базата данни в конкретния обект
			SqlConnection conn = new  SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			cmd.CommandText = 
				"select double1, double2, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@sh_id", sh_id);
			try
			{
				conn.Open();
				SqlDataReader myReader = cmd.ExecuteReader();
				if(myReader.Read())
				{
					fParvaVnoska = decimal.Parse(myReader[0].ToString());
					fSledvastaVnoska = decimal.Parse(myReader[1].ToString());
					iBroiVnoski = (int)myReader[2];					
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip44::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fParvaVnoska = fSledvastaVnoska = 0;
				iBroiVnoski = 0;
			}
			finally
			{
				conn.Close();
			}			
		}
		// The caller owns the connection and it has to be open already.
		public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
		{
			base.ZarediDanniShablon(pero_id, sh_id, conn);
			if(sh_id == 0) return;
			// Метод за зареждане на данните от базата данни в конкретния обект
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			cmd.CommandText = 
				"select double1, double2, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
			cmd.Parameters.AddWithValue("@pero_id", iPero_id);
			cmd.Parameters.AddWithValue("@sh_id", sh_id);
			SqlDataReader myReader = null;
			try
			{
				myReader = cmd.ExecuteReader();
				if(myReader.Read())
				{
					fParvaVnoska = decimal.Parse(myReader[0].ToString());
					fSledvastaVnoska = decimal.Parse(myReader[1].ToString());
					iBroiVnoski = (int)myReader[2];					
				}
				myReader.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip44::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fParvaVnoska = fSledvastaVnoska = 0;
				iBroiVnoski = 0;
			}
			finally
			{
				if (myReader != null) myReader.Close();
			}
		}
		// Интерфейс данни
		public override string[] poleta
		{
			get
			{
				// The order here matches the indexer below: 0 is the first instalment, 1 the later
				// instalment and 2 the count.
				return new string[] {"Първа вноска::5", "Следваща вноска::5", "Брой вноски::3"};
			}
		}
		public override object this[int index, TipDanni tip]
		{
			get
			{
				switch(index)
				{
					case 0:
						// Amounts are rounded to two decimals with halves going away from zero.
						// Example: 12.345 becomes 12.35.
						return Math.Round(fParvaVnoska, 2, MidpointRounding.AwayFromZero);
					case 1:
						return Math.Round(fSledvastaVnoska, 2, MidpointRounding.AwayFromZero);
					case 2:
						return iBroiVnoski;
				}
				// Any other index returns the integer 0 and not null.
				return 0;
			}
		}
	}
}
