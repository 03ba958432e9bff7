/*
 * Models a pay item whose monthly amount is a percentage of a base sum, where the percentage
 * depends on the employee's length of service and a category from 1 to 5. Category and service
 * kind are loaded from `schet_pera` for an accounting record or from `shablon_pera` for a
 * template, and saved back to the same tables. While loading, the matching years, months and days
 * of service are read from `kadri` and passed to `SmqtaneProcent`, which sets `fProcent`.
 * `SmetniSuma` later multiplies `fProcent` by one of two base sums. The dialog methods show and
 * validate both inputs, recompute the percentage, then update or insert the row.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// The four captions follow the same order as `poleta` and the indexer. The query lists every
	/// item with `pero_tip = 3` as "code. name", with the code cast to three characters.
	/// </summary>
	[Serializable]
	[ImeGrupa("Начисления", new string[] { "Процент::8:7",
        "Категория::3:1",
        "Вид стаж::1:25",
        "Сума за месеца::5:15" }, "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 3",
        podGrID = true)]
	public class Tip03 : Pero 
	{
		// Category, accepted by the dialog only in the range 1 to 5, and stored in column `int1`.
		// It falls back to 1 whenever no row is found or loading fails before it is read.
		private int iKategoriq;
		// Selects which service figures drive the percentage: 0, 1 or 2, matching the three
		// captions in the indexer. It is stored in column `int2` and falls back to 0 like the
		// category.
		private int iVid_staj;
		// Held as a percentage, so 12 means 12%. `SmqtaneProcent` alone recomputes it after
		// construction, and the insert and update statements never write it.
		private decimal fProcent; //Процент от заплатата или стойността

		// Both constructors pass the item id to the base class and then hand the accounting
		// record, by id or as an object, to `ZarediSchetovodna`.
		public Tip03(int pero_id, int schet_id)
			: base(pero_id)
		{
			this.ZarediSchetovodna(schet_id);
		}

		public Tip03(int pero_id, Schetovodna schet)
			: base(pero_id)
		{
			this.ZarediSchetovodna(schet);
		}

		// The defaults set here match the values used when no stored row exists.
		public Tip03()
		{
			enTipPero = TIP_PERO.t03_CLAS_TYPE;
			fProcent = 0;
			iKategoriq = 1;
			iVid_staj = 0;
		}

		public int kategoriq
		{
			get
			{
				return iKategoriq;
			}

			set
			{
				iKategoriq = value;
			}
		}

		public int vid_staj
		{
			get
			{
				return iVid_staj;
			}

			set
			{
				iVid_staj = value;
			}
		}

		// Read-only, because the value is always derived from service and category rather than
		// entered.
		public decimal procent
		{
			get
			{
				return fProcent;
			}
		}

		public override String danni
		{
			get
			{
				// For example, `fProcent` 12.5 gives "12.5%", with the decimal separator taken
				// from the current culture.
				return fProcent.ToString() + "%";
			}
		}

		public override String pokajiDanni()
		{
			// The code is right-aligned in 3 characters and the name left-padded to 32, so code 7
			// gives "  7. " followed by the padded name and then `danni`.
			return String.Format( "{0,3}. {1,-32}{2}", iKodPero, sImePero, danni );
		}

		protected override decimal SmetniSuma()
		{
			// The base calculation runs first for its side effects, and its return value is
			// discarded.
			base.SmetniSuma();
            int klas = KadarCollection.GetKlasove(csSchet.schetovodni.kadID, csSchet.otData);

            // A class count of 0 selects `fSumaT1`, and any other count selects `fSumaT10`. For
            // example, a base of 1000 with `fProcent` 12 gives 120.
            return (klas == 0 ? csSchet.fSumaT1 : csSchet.fSumaT10) * fProcent / 100;
		}

		private void SmqtaneProcent(decimal god, decimal mes, decimal dni)
		{
			// Service is turned into fractional years, counting 12 months and 365 days to a year.
			// For example, 10 years, 6 months and 73 days gives 10 + 0.5 + 0.2 = 10.7.
			decimal staj = god + mes / 12 + dni / 365;

			// The percentage is looked up from the fractional years, the category and the working
			// month.
			fProcent = KlasStaj.ProcentZaKlas( staj, iKategoriq, csSchet.rabMesec) ;
		}

		public override bool KopiraiSlMesec(SqlTransaction trans)
		{
			// Copying to the next month inserts only the category and kind. The percentage is
			// rebuilt the next time the item is loaded.
			return this.DobaviDB( trans );
		}

		protected override void InitDialog()
		{
			// The base dialog is prepared first, and its generic controls are then reused:
			// `label3`/`textBox3` for category and `label4`/`textBox4` for service kind.
			base.InitDialog();

			label3.Text = "Категория [1-5]:";
			label3.Visible = true;

			label4.Text = "Вид трудов стаж [0-2]:";
			label4.Visible = true;

			textBox3.Text = iKategoriq.ToString();
			textBox3.Visible = true;

			textBox4.Text = iVid_staj.ToString();
			textBox4.Visible = true;

			// Without an accounting record, as when editing a template, there is no employee to
			// read service from, so only the two inputs are shown.
			if (csSchet == null)
			{
				return;
			}
			label5.Text = "Прослужено време:";
			label5.Visible = true;

			// The percentage is recomputed from the owner's current service figures of the chosen
			// kind, so the dialog shows a fresh value, not the one loaded from the database.
			if (iVid_staj == 0)
			{
				label9.Text = csSchet.ownerKad.trStajGod.ToString() + "г. " +
                              csSchet.ownerKad.trStajMes.ToString() + "м. " +
                              csSchet.ownerKad.trStajDni.ToString() + "д.";

				SmqtaneProcent(csSchet.ownerKad.trStajGod, csSchet.ownerKad.trStajMes, csSchet.ownerKad.trStajDni);
			}
			else if (iVid_staj == 1)
			{
				label9.Text = csSchet.ownerKad.trStajSisGod.ToString() + "г. " +
							  csSchet.ownerKad.trStajSisMes.ToString() + "м. " +
							  csSchet.ownerKad.trStajSisDni.ToString() + "д.";

				SmqtaneProcent(csSchet.ownerKad.trStajSisGod, csSchet.ownerKad.trStajSisMes, csSchet.ownerKad.trStajSisDni);
			}
			else if (iVid_staj == 2)
			{
				label9.Text = csSchet.ownerKad.trStajPredprGod.ToString() + "г. " +
							  csSchet.ownerKad.trStajPredprMes.ToString() + "м. " +
							  csSchet.ownerKad.trStajPredprDni.ToString() + "д.";

				SmqtaneProcent(csSchet.ownerKad.trStajPredprGod, csSchet.ownerKad.trStajPredprMes, csSchet.ownerKad.trStajPredprDni);
			}
			label9.Visible = true;

			label6.Text = "Процент за просл. време:";
			label6.Visible = true;

			// `fProcent` is divided by 100 because the "P" format multiplies by 100 again. For
			// example, 12 becomes 0.12 and is shown as "12.00 %", depending on culture.
			label10.Text = (fProcent/100).ToString("P");
			label10.Visible = true;
		}

		// Setting `DialogResult.None` on a failed check keeps the form open and returns focus to
		// the bad field. The fields change only after both inputs pass.
		protected override void ObrabotiDanni()
		{
			int kat = 0;
			int vid = 0;

			if (!Int32.TryParse(textBox3.Text, out kat) || kat < 1 || kat > 5)
			{
				MessageBox.Show( form,
								 "Невалидна категиоя!",
								 form.Text,
								 MessageBoxButtons.OK,
								 MessageBoxIcon.Warning );

				form.DialogResult = DialogResult.None;
				textBox3.Focus();
				return;
			}

			if (!Int32.TryParse(textBox4.Text, out vid) || vid < 0 || vid > 2)
			{
				MessageBox.Show( form,
								 "Невалиден вид трудов стаж!",
								 form.Text,
								 MessageBoxButtons.OK,
								 MessageBoxIcon.Warning );

				form.DialogResult = DialogResult.None;
				textBox4.Focus();
				return;
			}

			iKategoriq = kat;
			iVid_staj = vid;

			// With no accounting record, the values are kept in memory only and nothing is written
			// here.
			if (csSchet == null)
			{
				return;
			}

			if (iVid_staj == 0)
			{
				SmqtaneProcent(csSchet.ownerKad.trStajGod, csSchet.ownerKad.trStajMes, csSchet.ownerKad.trStajDni);
			}
			else if (iVid_staj == 1)
			{
				SmqtaneProcent(csSchet.ownerKad.trStajSisGod, csSchet.ownerKad.trStajSisMes, csSchet.ownerKad.trStajSisDni);
			}
			else if (iVid_staj == 2)
			{
				SmqtaneProcent(csSchet.ownerKad.trStajPredprGod, csSchet.ownerKad.trStajPredprMes, csSchet.ownerKad.trStajPredprDni);
			}

            // If the record's item collection already holds this item, its existing row is
            // updated; otherwise a new row is inserted. A failed write sets `Cancel` on the form.
            if (schetovodna.pera.SadarjaPero( this ))
            {
                if (!ObnoviDB( null ))
                {
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else
            {
                if (!DobaviDB( null ))
                {
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
        }

		protected override void ZarediDanniSchet()
		{
			// Records whether the accounting record's stored sums apply to this item.
			bSmetnataSuma = csSchet.prikliucheniSumi;

			SqlConnection conn = new SqlConnection( Global.strPredprConn );
			SqlCommand cmd = new SqlCommand() ;

			cmd.Connection = conn ;
			// `int1` holds the category, `int2` the service kind, `double4` a stored sum and
			// `int4` a day count.
			cmd.CommandText = "select int1, int2, double4, int4 from schet_pera where schet_id = @schet_id and pero_id = @pero_id";
			cmd.Parameters.AddWithValue( "@schet_id", csSchet.schetID );
			cmd.Parameters.AddWithValue( "@pero_id", this.iPero_id );

			SqlDataReader dr ;
			bool zaredeni = false;

			try
			{
				conn.Open() ;
				
				dr = cmd.ExecuteReader() ;

				// When no row exists, the defaults are applied and `fProcent` is left unchanged;
				// the `finally` block still closes the connection.
				if (!dr.HasRows)
				{
					iKategoriq = 1;
					iVid_staj = 0;
					return ;
				}

				dr.Read() ;

				// These casts require non-null integer columns. Any exception they raise reaches
				// the catch block with `zaredeni` still false.
				this.iKategoriq = (int)dr[0] ;
				this.iVid_staj  = (int)dr[1] ;
				zaredeni = true;

				// The stored sum and days are taken only when the record keeps stored sums and
				// `double4` is not null.
				if (csSchet.prikliucheniSumi && !dr.IsDBNull( 2 ))
				{
					this.fSumaPero = (decimal)dr[2] ;
					this.iDniPero  = (int)dr[3] ;
				}

				// The reader must be closed before the same command and connection run the next
				// query.
				dr.Close() ;

				//Smqtame procenta ot stoiknostta ili zaplatata

				if (iVid_staj == 0)
				{
                    // Reads the employee's service of the chosen kind from `kadri` rows whose
                    // `k_data_promqna` falls between the working month and `doData`. Only the
                    // first row returned is used.
                    cmd.CommandText = "select k_tr_staj_god, k_tr_staj_mes, k_tr_staj_dni from kadri where kad_id = @kad_id" +
                                      " and k_data_promqna between @ot_data and @do_data";
				}
				else if (iVid_staj == 1)
				{
                    cmd.CommandText = "select k_tr_staj_sis_god, k_tr_staj_sis_mes, k_tr_staj_sis_dni from kadri where kad_id = @kad_id" +
                                      " and k_data_promqna between @ot_data and @do_data";
				}
				else if (iVid_staj == 2)
				{
                    cmd.CommandText = "select k_tr_staj_predpr_god, k_tr_staj_predpr_mes, k_tr_staj_predpr_dni from kadri where kad_id = @kad_id" +
                                      " and k_data_promqna between @ot_data and @do_data";
                }

				// These parameters are added beside `@schet_id` and `@pero_id`, which stay in the
				// collection but are not referenced by the new text.
				cmd.Parameters.AddWithValue( "@kad_id", csSchet.schetovodni.kadID );
				cmd.Parameters.AddWithValue( "@ot_data", csSchet.rabMesec.Date );
				cmd.Parameters.AddWithValue( "@do_data", csSchet.doData.Date );

				dr = cmd.ExecuteReader() ;

				// When no `kadri` row falls in the period, `fProcent` keeps its previous value.
				if (dr.Read())
				{
					SmqtaneProcent( (int)dr[0], (int)dr[1], (int)dr[2] ) ;
				}
			}
			catch (Exception ex)
			{
				// Category and kind that were already read are kept; only a failure before they
				// were read resets them to the defaults.
				MessageBox.Show(ex.Message, "Tip03::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (!zaredeni)
				{
					iKategoriq = 1;
					iVid_staj = 0;
				}
			}
			finally
			{
				conn.Close() ;
			}
		}

		// Works on the caller's connection, neither opening nor closing it, so each reader is
		// closed explicitly to leave the connection usable afterwards.
		protected override void ZarediDanniSchet( SqlConnection conn )
		{
			bSmetnataSuma = csSchet.prikliucheniSumi;

			SqlCommand cmd = new SqlCommand();

			cmd.Connection = conn;
			cmd.CommandText = "select int1, int2, double4, int4 from schet_pera where schet_id = @schet_id and pero_id = @pero_id";
			cmd.Parameters.AddWithValue( "@schet_id", csSchet.schetID );
			cmd.Parameters.AddWithValue( "@pero_id", this.iPero_id );

			SqlDataReader dr = null;
			bool zaredeni = false;

			try
			{
				dr = cmd.ExecuteReader();

				if (!dr.HasRows)
				{
					dr.Close();
					iKategoriq = 1;
					iVid_staj = 0;
					return;
				}

				dr.Read();

				this.iKategoriq = (int)dr[0];
				this.iVid_staj = (int)dr[1];
				zaredeni = true;

				if (csSchet.prikliucheniSumi && !dr.IsDBNull(2))
				{
					this.fSumaPero = (decimal)dr[2];
					this.iDniPero = (int)dr[3];
				}

				dr.Close();

				//Smqtame procenta ot stoiknostta ili zaplatata

				if (iVid_staj == 0)
				{
                    cmd.CommandText = "select k_tr_staj_god, k_tr_staj_mes, k_tr_staj_dni from kadri where kad_id = @kad_id" +
                                      " and k_data_promqna between @ot_data and @do_data";
				}
				else if (iVid_staj == 1)
				{
                    cmd.CommandText = "select k_tr_staj_sis_god, k_tr_staj_sis_mes, k_tr_staj_sis_dni from kadri where kad_id = @kad_id" +
                                      " and k_data_promqna between @ot_data and @do_data";
				}
				else if (iVid_staj == 2)
				{
                    cmd.CommandText = "select k_tr_staj_predpr_god, k_tr_staj_predpr_mes, k_tr_staj_predpr_dni from kadri where kad_id = @kad_id" +
                                      " and k_data_promqna between @ot_data and @do_data";
				}

				cmd.Parameters.AddWithValue( "@kad_id", csSchet.schetovodni.kadID );
				cmd.Parameters.AddWithValue( "@ot_data", csSchet.rabMesec.Date );
				cmd.Parameters.AddWithValue( "@do_data", csSchet.doData.Date );

				dr = cmd.ExecuteReader();

				if (dr.Read())
				{
					SmqtaneProcent((int)dr[0], (int)dr[1], (int)dr[2]);
				}

				dr.Close() ;
			}
			catch (Exception ex)
			{
				// The reader is closed on failure too, because a reader left open would block the
				// caller's next command on this connection.
				if (dr != null && !dr.IsClosed)
				{
					dr.Close();
				}
				MessageBox.Show(ex.Message, "Tip03::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (!zaredeni)
				{
					iKategoriq = 1;
					iVid_staj = 0;
				}
			}
		}

		// The base template data loads first. An `sh_id` of 0 returns right after it, before any
		// query. Only category and kind are read; no percentage is computed.
		public override void ZarediDanniShablon(int pero_id, int sh_id)
		{
			base.ZarediDanniShablon(pero_id, sh_id);

			if (sh_id == 0)
			{
				return;
			}

			SqlConnection conn = new SqlConnection( Global.strPredprConn );
			SqlCommand cmd = new SqlCommand();

			cmd.Connection = conn;
			cmd.CommandText = "select int1, int2 from shablon_pera where sh_id = @sh_id and pero_id = @pero_id";
			cmd.Parameters.AddWithValue( "@sh_id", sh_id );
			cmd.Parameters.AddWithValue( "@pero_id", this.iPero_id );

			try
			{
				conn.Open();

				SqlDataReader dr = cmd.ExecuteReader();

				if (!dr.HasRows)
				{
					this.iKategoriq = 1;
					this.iVid_staj = 0;
					return;
				}

				dr.Read();

				this.iKategoriq = (int)dr[0];
				this.iVid_staj = (int)dr[1];
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip03::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
				iKategoriq = 1;
				iVid_staj = 0;
			}
			finally
			{
				conn.Close();
			}
		}

		// Same steps as the overload above, but on the caller's open connection, with the reader
		// closed explicitly on every path.
		public override void ZarediDanniShablon( int pero_id, int sh_id, SqlConnection conn )
		{
			base.ZarediDanniShablon(pero_id, sh_id, conn);

			if (sh_id == 0)
			{
				return;
			}

			SqlCommand cmd = new SqlCommand();

			cmd.Connection = conn;
			cmd.CommandText = "select int1, int2 from shablon_pera where sh_id = @sh_id and pero_id = @pero_id";
			cmd.Parameters.AddWithValue( "@sh_id", sh_id );
			cmd.Parameters.AddWithValue( "@pero_id", iPero_id );

			SqlDataReader dr = null;
			try
			{
				dr = cmd.ExecuteReader();

				if (!dr.HasRows)
				{
					dr.Close();
					iKategoriq = 1;
					iVid_staj = 0;
					return;
				}

				dr.Read();

				iKategoriq = (int)dr[0];
				iVid_staj = (int)dr[1];

				dr.Close() ;
			}
			catch (Exception ex)
			{
				if (dr != null && !dr.IsClosed)
				{
					dr.Close();
				}
				MessageBox.Show(ex.Message, "Tip03::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
				iKategoriq = 1;
				iVid_staj = 0;
			}
		}

		// Without a transaction, a private connection is opened and then closed in `finally`. With
		// one, the transaction's connection is used and left open. Only the category and kind
		// columns are inserted.
		public override bool DobaviDB(SqlTransaction trans)
		{
			SqlCommand cmd = new SqlCommand();

			if (trans == null)
			{
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			}
			else
			{
				cmd.Connection = trans.Connection;
			}

			cmd.Transaction = trans;

			cmd.CommandText = "insert into schet_pera (pero_id, schet_id, int1, int2) values (@pero_id, @schet_id, @int1, @int2)";
			cmd.Parameters.AddWithValue( "@pero_id", iPero_id );
			cmd.Parameters.AddWithValue( "@schet_id", csSchet.schetID );
			cmd.Parameters.AddWithValue( "@int1", iKategoriq );
			cmd.Parameters.AddWithValue( "@int2", iVid_staj );

			try
			{
				// The connection is opened only when closed, so an already open transaction
				// connection is reused as it is.
				if (cmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					cmd.Connection.Open() ;
				}

				cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip03::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null)
				{
					cmd.Connection.Close();
				}
			}

			return true;
		}

		// Deletion is handled entirely by `IztriiSchetDB`.
		public override bool IztriiDB( SqlTransaction trans )
		{
			return this.IztriiSchetDB( trans );
		}

		// The update matches the row by item and accounting record. The affected-row count is not
		// checked, so zero rows still returns true.
		public override bool ObnoviDB( SqlTransaction trans )
		{
			SqlCommand cmd = new SqlCommand();

			if (trans == null)
			{
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			}
			else
			{
				cmd.Connection = trans.Connection;
			}

			cmd.Transaction = trans;

			cmd.CommandText = "update schet_pera set int1 = @int1, int2 = @int2" +
							  " where pero_id = @pero_id and schet_id = @schet_id";
			cmd.Parameters.AddWithValue( "@int1", iKategoriq );
			cmd.Parameters.AddWithValue( "@int2", iVid_staj );
			cmd.Parameters.AddWithValue( "@pero_id", iPero_id );
			cmd.Parameters.AddWithValue( "@schet_id", csSchet.schetID );

			try
			{
				if (cmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					cmd.Connection.Open();
				}

				cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip03::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null)
				{
					cmd.Connection.Close();
				}
			}
			return true;
		}

		public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
		{
			// If the base template insert fails, nothing is inserted here and false is returned.
			if (!base.DobaviShablonDB(sh_id, trans))
			{
				return false;
			}

			SqlCommand cmd = new SqlCommand();

			cmd.CommandText = "insert into shablon_pera (pero_id, sh_id, int1, int2) values (@pero_id, @sh_id, @int1, @int2)";
			cmd.Parameters.AddWithValue( "@pero_id", iPero_id );
			cmd.Parameters.AddWithValue( "@sh_id", sh_id );
			cmd.Parameters.AddWithValue( "@int1", iKategoriq );
			cmd.Parameters.AddWithValue( "@int2", iVid_staj );

			if (trans == null)
			{
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			}
			else
			{
				cmd.Connection = trans.Connection;
			}

			cmd.Transaction = trans;

			try
			{
				// The connection is opened only when it is this method's own, because a
				// transaction's connection is already open.
				if (trans == null)
				{
					cmd.Connection.Open();
				}

				cmd.ExecuteNonQuery();

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Tip03::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null)
				{
					cmd.Connection.Close();
				}
			}

			return true;
		}

		// Beyond the base comparison, two items match only when both service kind and category are
		// equal. `fProcent` is not compared.
		public override bool EqualsPoTip(Pero p)
		{
			if (!base.EqualsPoTip(p))
			{
				return false;
			}
			if (this.vid_staj == ((Tip03)p).vid_staj && iKategoriq == ((Tip03)p).iKategoriq)
			{
				return true ;
			}

			return false;
		}

        // Field captions in the same order as the indexer's cases.
        public override String[] poleta { get { return new String[] { "Процент::8", "Категория::3", "Вид стаж::1", "Сума за месеца::5"}; } }

        // The `tip` argument is ignored. Index 0 gives the percentage, 1 the category, 2 a caption
        // for the service kind and 3 the sum. An unknown index, or a kind outside 0 to 2, yields
        // 0.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch ( index )
			    {
					case 0: return this.fProcent;
		            case 1: return this.iKategoriq;
					case 2: if (iVid_staj == 0)
							{
								return "Тр. стаж за клас" ;
							}
							else if (iVid_staj == 1)
							{
								return "Тр. стаж в системата" ;
							}
							else if (iVid_staj == 2)
							{
								return "Тр. стаж в предприятието" ;
							}
							break;
					// Rounds to two decimals with midpoint values away from zero, so 12.345
					// becomes 12.35.
					case 3: return Math.Round( this.sumaPero, 2, MidpointRounding.AwayFromZero );
		        }
                return 0;
			}
        }
	}
}
