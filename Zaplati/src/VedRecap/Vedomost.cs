namespace Zaplati.VedRecap
{
	/// <summary>
	/// Ведомост на служителите
	/// </summary>
	public class Vedomost : ZPClasses.OperaciiDB
	{

		private decimal fDanOsn;
		private string sDlaj;
		private long iVed_id;
		private int iKad_id;
		private int iOtrDni;
		private decimal fOsnZap;
		private string sOsStaj;
		private string sTrStaj;
		private System.DateTime dRabMesec;
		private System.DateTime dPlastane;
		private string sRabDen;
		private System.Collections.Generic.List<VedPero> lstPeraNach;
		private System.Collections.Generic.List<VedPero> lstPeraUdr;
		private decimal fNach;
		private decimal fUdr;

		/// <summary>
		/// Създава необходимите колекции, конструира ведомост по подразбиране
		/// </summary>
		public Vedomost()
		{
			lstPeraNach	= new System.Collections.Generic.List<VedPero>();
			lstPeraUdr	= new System.Collections.Generic.List<VedPero>();
			// A new statement is dated for payment today and belongs to the working month
			// currently selected in the program.
			this.dPlastane = System.DateTime.Today;
			this.dRabMesec = Zaplati.ZPGlobal.Global.rabMesec;
		}

		/// <summary>
		/// Път: Справка->Работни заплати->По служители->Преглед ведомост->текущ->Преглед на ведомостта->Промени
		/// Първи параметричен конструктор.
		/// Конструира ведомост с подаденото ид от базата данни.
		/// </summary>
		/// <param name="id">Id на ведомостта, зарежда се</param>
		public Vedomost(long id)
		{
			// If the row is not found, Zaredi sets the id and the employee id to -1. If loading
			// fails, the error is shown and the statement is left partly filled.
			iVed_id			= id;
			lstPeraNach	= new System.Collections.Generic.List<VedPero>();
			lstPeraUdr	= new System.Collections.Generic.List<VedPero>();
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
			try
			{
				conn.Open();
				Zaredi(conn);
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Vedomost(id)", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Трети параметричен конструктор.
		/// Зарежда ведомостта с подаденото ид през подадената връзка.
		/// </summary>
		/// <param name="id">Id на ведомостта, зарежда се</param>
		/// <param name="conn">SqlConnection, която се ползва</param>
		public Vedomost(long id, System.Data.SqlClient.SqlConnection conn)
		{
			iVed_id			= id;
			lstPeraNach	= new System.Collections.Generic.List<VedPero>();
			lstPeraUdr	= new System.Collections.Generic.List<VedPero>();
			Zaredi(conn);
		}

		/// <summary>
		/// Първи параметричен конструктор.
		/// Зарежда ведомостта на служителя за подадения месец
		/// </summary>
		/// <param name="kad_id">Id на служителя, зарежда се</param>
		/// <param name="mes">Месец, за който се </param>
		public Vedomost(int kad_id, System.DateTime mes)
		{
			lstPeraNach = new System.Collections.Generic.List<VedPero>();
			lstPeraUdr  = new System.Collections.Generic.List<VedPero>();
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
			System.Data.SqlClient.SqlCommand dbCmd = new System.Data.SqlClient.SqlCommand(
				@"select ved_id from vedomosti where kad_id = " + kad_id + 
				" and " +
				"ved_rab_mesec = '" + mes.ToString("MM-dd-yyyy") + "'" +
				" order by ved_plastane desc", conn);
			try
			{
				conn.Open();
				// The rows are ordered by payment date, newest first, so ExecuteScalar takes the
				// id of the latest statement for that month. No row leaves the id at -1, which
				// later saves treat as a new statement, dated today as a new one is.
				object o = dbCmd.ExecuteScalar();
				if(o == null)
				{
					iVed_id = -1;
					dPlastane = System.DateTime.Today;
					return;
				}
				iVed_id = int.Parse(o.ToString());
				Zaredi(conn);
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Vedomost(kad_id, mes)", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Първи параметричен конструктор.
		/// Зарежда ведомостта на служителя за подадения месец, която е с подадения порядков номер.
		/// Когато има две ведомости за един месец на един служител.
		/// </summary>
		/// <param name="kad_id">Id на служителя, зарежда се</param>
		/// <param name="mes">Месец, за който се </param>
		/// <param name="noPoRed">Порядков номер</param>
		public Vedomost(int kad_id, System.DateTime mes, int noPoRed)
		{
			lstPeraNach = new System.Collections.Generic.List<VedPero>();
			lstPeraUdr  = new System.Collections.Generic.List<VedPero>();
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
			System.Data.SqlClient.SqlCommand dbCmd = new System.Data.SqlClient.SqlCommand(
				@"select ved_id from vedomosti where kad_id = " + kad_id + 
				" and " +
				"ved_rab_mesec = '" + mes.ToString("MM-dd-yyyy") + "'" +
				" order by ved_plastane desc", conn);
			try
			{
				conn.Open();
				System.Data.SqlClient.SqlDataReader dataRea = dbCmd.ExecuteReader();
				// noPoRed counts from 1 in the same newest-first order: 1 gives the latest
				// payment, 2 the one before it. If there are fewer rows than noPoRed, the id
				// becomes -1.
				for(int i = 0; i < noPoRed; i++)
				{
					if(!dataRea.Read())
					{
						iVed_id = -1;
						return;
					}
				}
				iVed_id = System.Convert.ToInt64(dataRea[0]);
				// The reader is closed before Zaredi because Zaredi runs its own readers on the
				// same connection.
				dataRea.Close();
				Zaredi(conn);
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Vedomost(kad_id, mes)", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Четвърти параметричен конструктор.
		/// Конструира копие на подадена ведомост.
		/// </summary>
		/// <param name="ved">Ведомостта, от която се копира</param>
		public Vedomost(Vedomost ved)
		{
			this.iVed_id		= ved.iVed_id;
			this.iKad_id		= ved.iKad_id;
			this.dRabMesec	= ved.dRabMesec;
			this.dPlastane	= ved.dPlastane;
			this.sOsStaj		= ved.sOsStaj;
			this.sTrStaj		= ved.sTrStaj;
			this.fDanOsn		= ved.fDanOsn;
			this.fOsnZap		= ved.fOsnZap;
			this.sDlaj			= ved.sDlaj;
			this.iOtrDni		= ved.iOtrDni;
			this.sRabDen		= ved.sRabDen;
			this.fNach			= ved.fNach;
			this.fUdr			= ved.fUdr;

			// Only the lists are new. They hold the same VedPero objects, so a change to an entry
			// shows in both statements, and each entry keeps the owner it was created with.
			lstPeraNach	= new System.Collections.Generic.List<VedPero>(ved.lstPeraNach);
			lstPeraUdr	= new System.Collections.Generic.List<VedPero>(ved.lstPeraUdr);
		}

		#region Свойства
		/// <summary>
		/// Id на ведомостта в БД - чете се и се инициализира
		/// </summary>
		public long vedID
		{
			get
			{
				return iVed_id;
			}
			set
			{
				iVed_id = value;
			}
		}
		/// <summary>
		/// Id на служителя - чете се и се инициализира
		/// </summary>
		public int kadID
		{
			get
			{
				return iKad_id;
			}
			set
			{
				iKad_id = value;
			}
		}
		/// <summary>
		/// Осигурителният стаж на служителя за месеца - чете се и се инициализира
		/// </summary>
		public string osigStaj
		{
			get
			{
				return sOsStaj;
			}
			set
			{
				sOsStaj = value;
			}
		}
		/// <summary>
		/// Трудовият стаж на служителя за месеца - чете се и се инициализира
		/// </summary>
		public string trudovStaj
		{
			get
			{
				return sTrStaj;
			}
			set
			{
				sTrStaj = value;
			}
		}
		/// <summary>
		/// Дневна основа - чете се и се инициализира
		/// </summary>
		public decimal danOsnova
		{
			get
			{
				return fDanOsn;
			}
			set
			{
				fDanOsn = value;
			}
		}
		/// <summary>
		/// Основно възнаграждение, което е записано в ведомостта - чете се и се инициализира
		/// </summary>
		public decimal osnovnaZaplata
		{
			get
			{
				return fOsnZap;
			}
			set
			{
				fOsnZap = value;
			}
		}
		/// <summary>
		/// Длъжноста на служителя за месеца - чете се и се инициализира
		/// </summary>
		public string dlajnost
		{
			get
			{
				return sDlaj;
			}
			set
			{
				sDlaj = value;
			}
		}
		/// <summary>
		/// Отработени дни за месеца - чете се и се инициализира
		/// </summary>
		public int otraboteniDni
		{
			get
			{
				return iOtrDni;
			}
			set
			{
				iOtrDni = value;
			}
		}
		/// <summary>
		/// Работни дни - отрботени/нормални - чете се и се инициализира
		/// </summary>
		public string rabDen
		{
			get
			{
				return sRabDen;
			}
			set
			{
				sRabDen = value;
			}
		}
		/// <summary>
		/// Работен месец - на който се начилсява заплатата - чете се и се инициализира
		/// </summary>
		public System.DateTime rabMesec
		{
			get
			{
				return dRabMesec;
			}
			set
			{
				dRabMesec = value;
			}
		}
		/// <summary>
		/// Плащане - на коя дата е определено плащането - чете се и се инициализира
		/// </summary>
		public System.DateTime plastane
		{
			get
			{
				return dPlastane;
			}
			set
			{
				dPlastane = value;
			}
		}
		/// <summary>
		/// Списък от контейнери за пера за начисление - чете се
		/// </summary>
		public System.Collections.Generic.List<VedPero> nachisleniq
		{
			get
			{
				return lstPeraNach;
			}
		}
		/// <summary>
		/// Списък от контейнери за пера за удръжки - чете се
		/// </summary>
		public System.Collections.Generic.List<VedPero> udrajki
		{
			get
			{
				return lstPeraUdr;
			}
		}
		/// <summary>
		/// Общо начисления за месеца - чете се
		/// </summary>
		public decimal obstoNachisleniq
		{
			get
			{
				return fNach;
			}
		}
		/// <summary>
		/// Общо удръжки за месеца - чете се
		/// </summary>
		public decimal obstoUdrajki
		{
			get
			{
				return fUdr;
			}
		}

		#endregion
		#region Методи
		/// <summary>
		/// Вътрешен метод за зареждане на всички данни от ред на ведомост в таблица vedomosti
		/// и свързаните с нея редове от таблица ved_pera
		/// </summary>
		/// <param name="conn">Отворена SqlConnection, ред да се зареди вече е намерен</param>
		private void Zaredi(System.Data.SqlClient.SqlConnection conn)
		{
			// The totals are reset because they are rebuilt from the loaded rows. Only entries
			// whose sumira flag is set add to them.
			this.fNach = this.fUdr = 0;
			System.Data.SqlClient.SqlCommand dbCmd = new System.Data.SqlClient.SqlCommand(
				"select * from vedomosti where ved_id = " + iVed_id, conn);
			System.Data.SqlClient.SqlDataReader dataRea = dbCmd.ExecuteReader();
			if(dataRea.Read())
			{
				dRabMesec	= System.DateTime.Parse(dataRea["ved_rab_mesec"].ToString());
				dPlastane	= System.DateTime.Parse(dataRea["ved_plastane"].ToString());
				iKad_id		= (int) dataRea["kad_id"];
				sOsStaj		= dataRea["ved_staj"].ToString();
				sTrStaj		= dataRea["ved_tr_staj"].ToString();
				fDanOsn		= decimal.Parse(dataRea["ved_dan_osn"].ToString());
				fOsnZap		= decimal.Parse(dataRea["ved_osn_zap"].ToString());
				sDlaj		= dataRea["ved_dlajnost"].ToString();
				iOtrDni		= (int) dataRea["ved_otr_dni"];
				sRabDen		= dataRea["ved_rab_den"].ToString();
			}
			else
			{
				// An id of -1 marks "not in the database". The entry lists are left untouched.
				this.iVed_id = -1;
				this.iKad_id = -1;
				return;
			}
			// The statement reader must be closed before the entries query reuses the same command
			// and connection.
			dataRea.Close();			
			dbCmd.CommandText = "select * from ved_pera where ved_id = " + iVed_id;
			dataRea = dbCmd.ExecuteReader();
			while(dataRea.Read())
			{
				// Odd ved_pero_nach values mark an accrual and even values a deduction. For
				// accruals, 1 is summed and 3 is not. For deductions, 0 is summed, 4 is paid by
				// the employer and is not summed, and 2 is not summed.
				if((byte) dataRea["ved_pero_nach"] % 2 > 0)
				{
					ZPClasses.Pero pero;
					if(ZPClasses.Pero.nachisleniq.ContainsKey((int) dataRea["ved_pero_kod"]))
					{
						pero = ZPClasses.Pero.nachisleniq[(int) dataRea["ved_pero_kod"]];
					}
					else
					{
						// An entry whose code is not in the known accruals is reported and
						// skipped, so the loaded statement can have fewer entries than the table.
						System.Windows.Forms.MessageBox.Show(
							"Неизвестно перо за начисление код " + ((int) dataRea["ved_pero_kod"]).ToString(), 
							"Vedomost::Zaredi", System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.Warning);
						continue;
					}
					ZPClasses.TIP_PERO korPero = (ZPClasses.TIP_PERO) 0;
					if(pero.IsKorekciq())
					{
						// A correction takes its corrected type from the accrual with code
						// ved_pero_korkod. If that code is missing, the indexer throws, and the
						// exception reaches the caller's catch.
						korPero = ZPClasses.Pero.nachisleniq[(int) dataRea["ved_pero_korkod"]].tipPero;
					}
					decimal suma = decimal.Parse(dataRea["ved_pero_suma"].ToString());
					// Accruals are always loaded with -1 in this last argument. Deductions get the
					// stored ved_pero_flag instead.
					int nnorma = -1;
					
					lstPeraNach.Add(new VedPero(this, 
						(int) dataRea["ved_pero_kod"], // Kod
						dataRea["ved_pero_ime"].ToString(), // Pero danni name
						true, // Nachislenie
						suma, // Pero suma
						dataRea["ved_pero_danni"].ToString(), // Danni
						(int) dataRea["ved_pero_korkod"], // Kod na kor. perz
						pero.tipPero, // tip pero
						korPero, // tip kor pero
						nnorma)); // n. norma

					// Ако перото се начислява / sumira
					if((byte) dataRea["ved_pero_nach"] <= 1)
					{
						lstPeraNach[lstPeraNach.Count - 1].sumira = true;
						fNach += suma;
					}
					else
					{
						lstPeraNach[lstPeraNach.Count - 1].sumira = false;
					}
				}
				else
				{
					ZPClasses.Pero pero;
					if(ZPClasses.Pero.udrajki.ContainsKey((int) dataRea["ved_pero_kod"]))
					{
						pero = ZPClasses.Pero.udrajki[(int) dataRea["ved_pero_kod"]];
					}
					else if(ZPClasses.Pero.nachisleniq.ContainsKey((int) dataRea["ved_pero_kod"]))
					{
						pero = ZPClasses.Pero.nachisleniq[(int) dataRea["ved_pero_kod"]];
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(
							"Неизвестно перо за удръжка код " + ((int) dataRea["ved_pero_kod"]).ToString(), 
							"Vedomost::Zaredi", System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.Warning);
						continue;
					}

					ZPClasses.TIP_PERO korPero = (ZPClasses.TIP_PERO) 0;
					if(pero.IsKorekciq())
					{
						// Corrections of deductions look up the corrected entry among the
						// deductions only.
						korPero = ZPClasses.Pero.udrajki[(int) dataRea["ved_pero_korkod"]].tipPero;
					}
					decimal suma = decimal.Parse(dataRea["ved_pero_suma"].ToString());
					lstPeraUdr.Add(new VedPero(this, 
						(int) dataRea["ved_pero_kod"], // Kod
						dataRea["ved_pero_ime"].ToString(), // Pero danni name
						false, // Nachislenie
						suma, // Pero suma
						dataRea["ved_pero_danni"].ToString(), // Danni
						(int) dataRea["ved_pero_korkod"], // Kod na kor. perz
						pero.tipPero, // tip pero
						korPero, // tip kor pero
						(int) dataRea["ved_pero_flag"]));

					// Ако перото се начислява / sumira
					byte nach = (byte) dataRea["ved_pero_nach"];
					// Employer-paid deductions are printed with a "~" on the payslip and stay out
					// of the employee's total.
					if(nach == 4)
					{
						lstPeraUdr[lstPeraUdr.Count - 1].sumira = false;
						lstPeraUdr[lstPeraUdr.Count - 1].otRabotodatel = true;
					}
					else if(nach <= 1)
					{
						lstPeraUdr[lstPeraUdr.Count - 1].sumira = true;
						fUdr += suma;
					}
					else
					{
						lstPeraUdr[lstPeraUdr.Count - 1].sumira = false;
					}
				}
			}
			dataRea.Close();
		}

		/// <summary>
		/// Сумира общото начисления и общо удръжки
		/// </summary>
		public void SmetniNachUdr()
		{
			// Call this after changing either list or any sumira flag. The totals are not updated
			// by the lists themselves.
			this.fNach = this.fUdr = 0;
			for(int i = 0; i < lstPeraNach.Count; i++)
			{
				if(lstPeraNach[i].sumira)
				{
					fNach += lstPeraNach[i].suma;
				}
			}
			for(int i = 0; i < lstPeraUdr.Count; i++)
			{
				if(lstPeraUdr[i].sumira)
				{
					fUdr += lstPeraUdr[i].suma;
				}
			}
		}

		/// <summary>
		/// Вмъква или обновява ведомостта и редовете към нея в базата с данни
		/// </summary>
		/// <returns>True - добре изпълнено, false - възникнала грешка</returns>
		public bool DobaviDB(System.Data.SqlClient.SqlTransaction trans)
		{
			// Any positive id means the row exists. ObnoviDB sends ids below 1 back here, so 0 and
			// -1 both lead to an insert.
			if(iVed_id > 0) // Обновяване на ведомостта 
			{
				return ObnoviDB(trans);
			}
			System.Data.SqlClient.SqlCommand dbCmd = new System.Data.SqlClient.SqlCommand("sp_InsertVedomost");
			// Without a transaction, the command opens its own connection and closes it in
			// finally. With a transaction, the caller owns the connection and it is left open.
			if(trans == null)
			{
				dbCmd.Connection = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
			}
			else
			{
				dbCmd.Connection = trans.Connection;
			}
			dbCmd.Transaction = trans;
			dbCmd.CommandType = System.Data.CommandType.StoredProcedure;

			dbCmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
			dbCmd.Parameters.AddWithValue("@kad_id", iKad_id);
			dbCmd.Parameters.AddWithValue("@mesec", dRabMesec);
			dbCmd.Parameters.AddWithValue("@plastane", dPlastane);
			dbCmd.Parameters.AddWithValue("@staj", sOsStaj);
			dbCmd.Parameters.AddWithValue("@tr_staj", sTrStaj);
			dbCmd.Parameters.AddWithValue("@dan_osn", fDanOsn);
			dbCmd.Parameters.AddWithValue("@osn_zap", fOsnZap);
			dbCmd.Parameters.AddWithValue("@dlaj", sDlaj);
			dbCmd.Parameters.AddWithValue("@otr_dni", iOtrDni);
			dbCmd.Parameters.AddWithValue("@rab_den", sRabDen);

			try
			{
				if(dbCmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					dbCmd.Connection.Open();
				}
				dbCmd.ExecuteNonQuery();
				// Добавя ведомостта и получава ИД-то и
				iVed_id = (int) dbCmd.Parameters["@id"].Value;
				// Обновява перата във всеки един ред
				for(int i = 0; i < lstPeraNach.Count; i++)
				{
					lstPeraNach[i].DobaviDB(dbCmd.Connection, trans);
				}
				for(int i = 0; i < lstPeraUdr.Count; i++)
				{
					lstPeraUdr[i].DobaviDB(dbCmd.Connection, trans);
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Vedomost::DobaviDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				// On failure, the entries added so far stay in the database unless a transaction
				// is rolled back by the caller.
				return false;
			}
			finally
			{
				if(trans == null)
				{
					dbCmd.Connection.Close();
				}
			}
			return true;
		}

		/// <summary>
		/// Изтрива ведомост от таблицата ведмомости
		/// </summary>
		/// <param name="trans">Транзакция или null</param>
		/// <returns>True - добре изпълнено, false - възникнала грешка</returns>
		public bool IztriiDB(System.Data.SqlClient.SqlTransaction trans)
		{
			System.Data.SqlClient.SqlCommand dbCmd = new System.Data.SqlClient.SqlCommand(
				"delete from vedomosti where ved_id = " + this.iVed_id);
			if(trans == null)
			{
				dbCmd.Connection = new System.Data.SqlClient.SqlConnection(
					Zaplati.ZPGlobal.Global.strPredprConn);
			}
			else
			{
				dbCmd.Connection = trans.Connection;
			}
			dbCmd.Transaction = trans;
			try
			{
				if(dbCmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					dbCmd.Connection.Open();
				}
				dbCmd.ExecuteNonQuery();
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Vedomost::IztriiDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
				{
					dbCmd.Connection.Close();
				}
			}
			return true;
		}

		/// <summary>
		/// Изтрива перата на ведомостта от таблица ved_pera
		/// </summary>
		private void IztriiPeraDB(System.Data.SqlClient.SqlConnection conn, System.Data.SqlClient.SqlTransaction trans)
		{
			// Ако ведомостта е само в паметта - не трябва да я търоим
			if(iVed_id < 1)
			{
				return;
			}

			System.Data.SqlClient.SqlCommand dbCmd = new System.Data.SqlClient.SqlCommand(
				"delete from ved_pera where ved_id = " + iVed_id, conn);
			dbCmd.Transaction = trans;
			dbCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Обновява данните в таблица vedomosti в БД
		/// </summary>
		/// <param name="trans">Транзакция или null</param>
		/// <returns>True - добре изпълнено, false - възникнала грешка</returns>
		public bool ObnoviDB(System.Data.SqlClient.SqlTransaction trans)
		{
			// A statement that was never saved is inserted instead of updated.
			if(this.iVed_id < 1)
			{
				return DobaviDB(trans);
			}

			System.Data.SqlClient.SqlCommand dbCmd = new System.Data.SqlClient.SqlCommand();
			if(trans == null)
			{
				dbCmd.Connection = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
			}
			else
			{
				dbCmd.Connection = trans.Connection;
			}
			dbCmd.Transaction = trans;
			dbCmd.CommandText =
@"update vedomosti set kad_id = @kad_id, ved_rab_mesec = @mesec, ved_plastane = @plastane, ved_staj = @staj,
ved_dan_osn = @dan_osn, ved_osn_zap = @osn_zap, ved_dlajnost = @dlaj, ved_otr_dni = @otr_dni, ved_tr_staj = @tr_staj, 
ved_rab_den = @rab_den where ved_id = @id";
			dbCmd.Parameters.AddWithValue("@kad_id", iKad_id);
			// Only the date part is stored, so time-of-day values never reach the table.
			dbCmd.Parameters.AddWithValue("@mesec", dRabMesec.Date);
			dbCmd.Parameters.AddWithValue("@plastane", dPlastane.Date);
			// Null strings are written as empty strings.
			dbCmd.Parameters.AddWithValue("@staj", sOsStaj ?? "");
			dbCmd.Parameters.AddWithValue("@dan_osn", fDanOsn);
			dbCmd.Parameters.AddWithValue("@osn_zap", fOsnZap);
			dbCmd.Parameters.AddWithValue("@dlaj", sDlaj ?? "");
			dbCmd.Parameters.AddWithValue("@otr_dni", iOtrDni);
			dbCmd.Parameters.AddWithValue("@tr_staj", sTrStaj ?? "");
			dbCmd.Parameters.AddWithValue("@rab_den", sRabDen ?? "");
			dbCmd.Parameters.AddWithValue("@id", iVed_id);
			try
			{
				if(dbCmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					dbCmd.Connection.Open();
				}
				dbCmd.ExecuteNonQuery();
				// Entries are replaced rather than matched: all stored rows are deleted, then
				// every row in the lists is written again. This keeps the table equal to the
				// lists, including removed entries.
				IztriiPeraDB(dbCmd.Connection, trans);
				// Обновява перата във всеки един ред
				for(int i = 0; i < lstPeraNach.Count; i++)
				{
					lstPeraNach[i].DobaviDB(dbCmd.Connection, trans);
				}
				for(int i = 0; i < lstPeraUdr.Count; i++)
				{
					lstPeraUdr[i].DobaviDB(dbCmd.Connection, trans);
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Vedomost::ObnoviDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
				{
					dbCmd.Connection.Close();
				}
			}
			return true;
		}

		/// <summary>
		/// Проверява дали има перо за отсъствие в перата за начисление.
		/// </summary>
		/// <returns>True, ако има перо за отсъствие</returns>
		public bool SadarjaOtsastvie()
		{
			foreach(VedPero vp in lstPeraNach)
			{
				if(ZPClasses.Pero.IsOtsastvie(vp.tip))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Връща стринг с перата за начисление и удръжки, подредени във формат за фиш
		/// </summary>
		/// <returns></returns>
		public string StringPeraFishFormat()
		{
			// Each column is 51 characters wide. 1+3+1+23+1+12+1+9 = 51 for both the accrual and
			// the deduction format, so an empty side is padded with 51 spaces to keep the columns
			// aligned.
			int iShirFishMinusStr = 51; // До къде е средната черта

			int iUd = 0, iNach = 0;
			string strMessage = "";
			// Accruals are on the left and deductions on the right, one pair per line, until the
			// longer list ends.
			while(iUd < lstPeraUdr.Count || iNach < lstPeraNach.Count)
			{
				if(iNach < lstPeraNach.Count)
				{
					strMessage += string.Format(" {0,3} {1,-23} {2,-12} {3,9:F}", lstPeraNach[iNach].kod.ToString(),
						lstPeraNach[iNach].ime.Length > 23 ? lstPeraNach[iNach].ime.Remove(23) : lstPeraNach[iNach].ime, lstPeraNach[iNach].danni.Length > 12 ?
						lstPeraNach[iNach].danni.Remove(12) : lstPeraNach[iNach].danni, lstPeraNach[iNach].suma);
					iNach++;
				}
				else
				{
					strMessage += string.Format("{0," + iShirFishMinusStr + "}", "");
				}
				if(iUd < lstPeraUdr.Count)
				{
					strMessage += string.Format(" {0,3}{1}{2,-23} {3,-12} {4,9:F}\r\n", lstPeraUdr[iUd].kod.ToString(), 
						lstPeraUdr[iUd].otRabotodatel ? "~" : " ",
						lstPeraUdr[iUd].ime.Length > 23 ? lstPeraUdr[iUd].ime.Remove(23) : lstPeraUdr[iUd].ime, lstPeraUdr[iUd].danni.Length > 12 ?
						lstPeraUdr[iUd].danni.Remove(12) : lstPeraUdr[iUd].danni, lstPeraUdr[iUd].suma);
					iUd++;
				}
				else
				{
					strMessage += string.Format("{0," + iShirFishMinusStr + "}\r\n", "");
				}
			}
			return strMessage;
		}

		/// <summary>
		/// Статиен метод, който връща списък от всички дати на плащане за подадения месец
		/// </summary>
		/// <param name="mes">Месец</param>
		/// <returns>Списък от дати на плащане</returns>
		public static System.Collections.Generic.List<System.DateTime> DatiPlastane(System.DateTime mes)
		{
			System.Collections.Generic.List<System.DateTime> lstRet = new System.Collections.Generic.List<System.DateTime>();

			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
			System.Data.SqlClient.SqlCommand dbCmd = new System.Data.SqlClient.SqlCommand(
				"select ved_plastane from vedomosti where ved_rab_mesec = '" + mes.ToString("MM-dd-yyyy") + "' order by ved_plastane desc", conn);
			try
			{
				conn.Open();
				System.Data.SqlClient.SqlDataReader dataRea = dbCmd.ExecuteReader();
				while(dataRea.Read())
				{
					lstRet.Add((System.DateTime) dataRea[0]);
				}
			}
			catch(System.Exception ex)
			{
				// On error, the message is shown and an empty or partial list is returned.
				System.Windows.Forms.MessageBox.Show(ex.Message, "Vedomost::DatiPlastane", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
			return lstRet;
		}

		/// <summary>
		/// Създава ведомост по подадена Schetovodna или зарежда съществуваща вед. от DB по kad_id и mes 
		/// </summary>
		/// <param name="kad_id">ID на служител</param>
		/// <param name="schet">Изчислена Schetovodna</param>
		/// <param name="plastane">Дата на плащане</param>
		/// <param name="mes">Месец</param>
		/// <param name="bZapis">Дали да се запише вед. в DB</param>
		/// <returns>Създадената или заредена от DB ведомост</returns>
		public static Vedomost PopalvaneVedomost(int kad_id, ZPClasses.Schetovodna schet, System.DateTime plastane, System.DateTime mes, bool bZapis)
		{
			// An existing statement for this employee and month is loaded first, so saving updates
			// it instead of adding a second one. If none exists, the id is -1 and saving inserts
			// one.
			Vedomost ved = new Vedomost(kad_id, mes);
			// Може и да я няма - във всеки случай се попълва всичко
			ved.kadID = kad_id;
			ved.rabMesec = mes;
			// A payment date not later than NullDate leaves the loaded date, or today for a new
			// statement, unchanged.
			if(plastane > Zaplati.ZPGlobal.Konstanti.NullDate)
			{
				ved.plastane = plastane;
			}
			// This gives a fixed-width length of service, for example 5 years, 3 months, 7 days
			// gives "05г.03м.07д.".
			ved.osigStaj = string.Format("{0:D2}г.{1:D2}м.{2:D2}д.", schet.ownerKad.osStajGod, schet.ownerKad.osStajMes, schet.ownerKad.osStajDni);
			ved.trudovStaj = string.Format("{0:D2}г.{1:D2}м.{2:D2}д.", schet.ownerKad.trStajGod, schet.ownerKad.trStajMes, schet.ownerKad.trStajDni);
			// Example: 21.5 worked days of 22 gives "21.50/22.00".
			ved.rabDen = string.Format("{0,3:F2}/{1,3:F2}", schet.ownerKad[0].prodRabDen, schet.ownerKad.palenRabDen);
			ved.danOsnova = schet.danOsnova;
			// For a dismissed employee, the position is replaced by the dismissal text with the
			// date of the last record.
			ved.dlajnost = schet.ownerKad.IsUvo() ? 
				(schet.ownerKad[0].pol == 1 ? "Уволнен" : "Уволнена") + 
				schet.ownerKad[schet.ownerKad.Count - 1].uvo.ToString("-dd.MM.yyг.") : 
				schet.ownerKad[mes].dlajnost.ime;
			ved.otraboteniDni = schet.ownerKad.GetOtrDni();

			// Stored entries are discarded; the statement is rebuilt entirely from the computed
			// payroll.
			ved.nachisleniq.Clear();
			ved.udrajki.Clear();

			ZPClasses.PeroCollection pecol = new Zaplati.ZPClasses.PeroCollection(
				(System.Collections.ICollection) schet.pera, false);
			pecol.Dobavi((System.Collections.ICollection) schet.otsastviq);
			pecol.Dobavi((System.Collections.ICollection) schet.korekcii);
			pecol.Dobavi((System.Collections.ICollection) schet.osigNCC19.PeraPoTip(ZPClasses.TIP_PERO.t12_CC19_TYPE));
			// The sorted order of this collection is the order of the entries on the statement and
			// the payslip.
			pecol = pecol.SortiranPoSumiraKorekciiKod();

			ZPClasses.PeroCollection pecolNach = pecol.NachUdr(false);
			ZPClasses.PeroCollection pecolUdr = pecol.NachUdr(true);

			ZPClasses.Tip01 tip01 = (ZPClasses.Tip01) (
				pecolUdr[ZPClasses.TIP_PERO.t01_OZ1_TYPE] ?? pecolUdr[ZPClasses.TIP_PERO.t02_OZ2_TYPE]);
			ved.osnovnaZaplata = tip01 == null ? 0 : tip01.osnovnaSuma;

			int indNach = 0; // Коя пера да се добави
			int indUdr = 0;
			byte ni = 0;
			// Entries of NachUdr(false) fill nachisleniq. Zero sums are skipped, except absences,
			// whose parts are checked one by one.
			while(indNach < pecolUdr.Count)
			{
				if(pecolUdr[indNach].sumaPero == 0 && !pecolUdr[indNach].IsOtsastvie())
				{
					++indNach;
					continue;
				}
				else if(pecolUdr[indNach].IsOtsastvie())
				{
					// ni walks the parts of one absence. Each part with days in the month becomes
					// its own entry. When the parts run out, ni resets and the next entry is
					// taken.
					if(ni < ((ZPClasses.Otsastvie) pecolUdr[indNach]).broi)
					{
						ZPClasses.Otsastvie otsastvie = (ZPClasses.Otsastvie) pecolUdr[indNach];
						if(otsastvie[ni].dniMes > 0)
						{
							ved.nachisleniq.Add(new VedPero(ved, 
								otsastvie.kodPero,
								otsastvie.imePero,
								true,
								otsastvie[ni].suma,
								otsastvie.danni[ni],
								0,
								otsastvie.tipPero,
								ZPClasses.TIP_PERO.NESASTESTVUVAST_TIP,
								-1));
							ved.nachisleniq[ved.nachisleniq.Count - 1].sumira = pecolUdr[indNach].sumira;
						}
						ni++;
					}
					else
					{
						ni = 0;
						indNach++;
					}
					continue;
				}
				ZPClasses.TIP_PERO korPero = ZPClasses.TIP_PERO.NESASTESTVUVAST_TIP;
				// Corrections of type TIP_99 and TIP_98 keep the code and type of the entry they
				// correct. Other entries get code 0 and type 0.
				if(pecolUdr[indNach].tipPero == ZPClasses.TIP_PERO.t99_CORDOP_TYPE)
				{
					korPero = ((ZPClasses.Tip99) pecolUdr[indNach]).korPero.tipPero;
					ved.nachisleniq.Add(new VedPero(ved,
						pecolUdr[indNach].kodPero,
						pecolUdr[indNach].imePero,
						pecolUdr[indNach].nachislenie,
						pecolUdr[indNach].sumaPero,
						pecolUdr[indNach].danni,
						((ZPClasses.Tip99) pecolUdr[indNach]).korPero.kodPero,
						Zaplati.ZPClasses.TIP_PERO.t99_CORDOP_TYPE,
						korPero,
						-1));
				}
				else if(pecolUdr[indNach].tipPero == ZPClasses.TIP_PERO.t98_CORRECT_TYPE)
				{
					korPero = ((ZPClasses.Tip98) pecolUdr[indNach]).korPero.tipPero;
					ved.nachisleniq.Add(new VedPero(ved,
						pecolUdr[indNach].kodPero,
						pecolUdr[indNach].imePero,
						pecolUdr[indNach].nachislenie,
						pecolUdr[indNach].sumaPero,
						pecolUdr[indNach].danni,
						((ZPClasses.Tip98) pecolUdr[indNach]).korPero.kodPero,
						Zaplati.ZPClasses.TIP_PERO.t98_CORRECT_TYPE,
						korPero,
						-1));
				}
				else
				{
					korPero = pecolUdr[indNach].tipPero;
					ved.nachisleniq.Add(new VedPero(ved,
						pecolUdr[indNach].kodPero,
						pecolUdr[indNach].imePero,
						pecolUdr[indNach].nachislenie,
						pecolUdr[indNach].sumaPero,
						pecolUdr[indNach].danni,
						0,
						korPero,
						(ZPClasses.TIP_PERO) 0,
						-1));
				}
				ved.nachisleniq[ved.nachisleniq.Count - 1].sumira = pecolUdr[indNach].sumira;
				switch(pecolUdr[indNach].tipPero)
				{
					case ZPClasses.TIP_PERO.t01_OZ1_TYPE:
					case ZPClasses.TIP_PERO.t02_OZ2_TYPE:
					case ZPClasses.TIP_PERO.t06_TIP6_TYPE:
					case ZPClasses.TIP_PERO.t08_DMC_TYPE: // Болнични не се пишат в дановите накоя
					case ZPClasses.TIP_PERO.t18_PREMIA_TYPE:
					case ZPClasses.TIP_PERO.t19_TIP19_TYPE:
					case ZPClasses.TIP_PERO.t30_TIP30_TYPE:
					case ZPClasses.TIP_PERO.t31_TIP31_TYPE:
						// For these types the data text is cleared, so it is neither printed nor
						// stored.
						ved.nachisleniq[ved.nachisleniq.Count - 1].danni = "";
						break;
					default:
						break;
				}
				++indNach;
			}

			// Entries of NachUdr(true) fill udrajki. Every zero sum is skipped, absences included.
			while(indUdr < pecolNach.Count)
			{
				if(pecolNach[indUdr].sumaPero == 0)
				{
					++indUdr;
					continue;
				}

				ZPClasses.TIP_PERO korPero = ZPClasses.TIP_PERO.NESASTESTVUVAST_TIP;
				if(pecolNach[indUdr].tipPero == ZPClasses.TIP_PERO.t99_CORDOP_TYPE)
				{
					korPero = ((ZPClasses.Tip99) pecolNach[indUdr]).korPero.tipPero;
					ved.udrajki.Add(new VedPero(ved,
						pecolNach[indUdr].kodPero,
						pecolNach[indUdr].imePero,
						pecolNach[indUdr].nachislenie,
						pecolNach[indUdr].sumaPero,
						pecolNach[indUdr].danni,
						((ZPClasses.Tip99) pecolNach[indUdr]).korPero.kodPero,
						Zaplati.ZPClasses.TIP_PERO.t99_CORDOP_TYPE,
						korPero,
						-1));
				}
				else if(pecolNach[indUdr].tipPero == ZPClasses.TIP_PERO.t98_CORRECT_TYPE)
				{
					korPero = ((ZPClasses.Tip98) pecolNach[indUdr]).korPero.tipPero;
					ved.udrajki.Add(new VedPero(ved,
						pecolNach[indUdr].kodPero,
						pecolNach[indUdr].imePero,
						pecolNach[indUdr].nachislenie,
						pecolNach[indUdr].sumaPero,
						pecolNach[indUdr].danni,
						((ZPClasses.Tip98) pecolNach[indUdr]).korPero.kodPero,
						Zaplati.ZPClasses.TIP_PERO.t98_CORRECT_TYPE,
						korPero,
						-1));
				}
				else
				{
					korPero = pecolNach[indUdr].tipPero;
					ved.udrajki.Add(new VedPero(ved,
						pecolNach[indUdr].kodPero,
						pecolNach[indUdr].imePero,
						pecolNach[indUdr].nachislenie,
						pecolNach[indUdr].sumaPero,
						pecolNach[indUdr].danni,
						0,
						korPero,
						(ZPClasses.TIP_PERO) 0,
						-1));
				}

				ved.udrajki[ved.udrajki.Count - 1].sumira = pecolNach[indUdr].sumira;
				switch(pecolNach[indUdr].tipPero)
				{
					case ZPClasses.TIP_PERO.t55_PZ_TYPE:
						ved.udrajki[ved.udrajki.Count - 1].otRabotodatel = ((ZPClasses.Tip55) pecolNach[indUdr]).otRabotodatel;
						ved.udrajki[ved.udrajki.Count - 1].danni = "";
						break;
					case ZPClasses.TIP_PERO.t42_AVANS_TYPE:
					case ZPClasses.TIP_PERO.t46_TIP46_TYPE:
						ved.udrajki[ved.udrajki.Count - 1].danni = "";
						break;
					case ZPClasses.TIP_PERO.t97_OsVn_TYPE:
						// TIP_97 entries are always employer-paid and keep their variant in flag.
						ved.udrajki[ved.udrajki.Count - 1].otRabotodatel = true;
						ved.udrajki[ved.udrajki.Count - 1].flag = (int) ((ZPClasses.Tip97)pecolNach[indUdr]).variant;
						break;
					default:
						break;
				}
				++indUdr;
			}

			// The totals must be computed after both lists are filled and before saving.
			ved.SmetniNachUdr();
			if(bZapis)
			{
				// Saving uses its own connection without a transaction. The result is not checked,
				// and the statement is returned either way.
				ved.ObnoviDB(null);
			}
			return ved;
		}
		#endregion
	}
}
