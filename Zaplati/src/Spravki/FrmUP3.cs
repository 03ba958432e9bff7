/*
 * Collects a service number, a date range, a day-counting mode and three signatory names, then
 * builds a text report for one employee. bOK_Click validates the dates and saves the inputs
 * through NastroikiUP3. It then runs Zapis in FrmInfoEkran with two application settings
 * overridden, restores them, and opens the output in FrmDocument. Zapis takes each format from
 * UP3.tpl in turn and writes the header lines. It then walks the period month by month, merging
 * adjacent StajPer segments with matching position data into one row. Each written row also yields
 * an ITPer, and these are written as a second table before the signatories.
 */
namespace Zaplati.Spravki
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.IO;
	using System.Data.SqlClient;
	using System.ComponentModel;

	using ZPClasses;
	using ZPGlobal;
	using Microsoft.Office.Interop.Excel;
	using ExcelApp = Microsoft.Office.Interop.Excel.ApplicationClass;
	using ExcelChart = Microsoft.Office.Interop.Excel.Chart;

	public partial class FrmUP3 : Form
	{
		/// <summary>
		/// One row of the second table, taken from a StajPer at the moment that period is written
		/// out: its hours, its date span and the position text shown for it.
		/// </summary>
		public struct ITPer
		{
			public decimal chasove;
			public DateTime dtOt;
			public DateTime dtDo;
			public string dlyjnost;

			public ITPer(decimal aChasove, DateTime aDtOt, DateTime aDtDo, string aDlyjnost)
			{
				this.chasove = aChasove;
				// Rebuilding from Ticks gives the same date and time, with an unspecified Kind.
				this.dtOt = new DateTime(aDtOt.Ticks);
				this.dtDo = new DateTime(aDtDo.Ticks);
				this.dlyjnost = aDlyjnost;
			}
		};

		/// <summary>
		/// Accumulates one service period: years, months, days and hours of service, the date span,
		/// the hours for the second table, the position, and the statutory and actual working day
		/// lengths. isUvo marks a period with no service. d222 marks a period that IsUvo reports
		/// but that still has service counted.
		/// </summary>
		public class StajPer
		{
			public DateTime dateOt;
			public DateTime dateDo;
			public int rabDniPoGrafik;
			public int dni;
			public int mes;
			public int god;
			public float chas;
			public decimal it;
			public int dlajId;
			public string dlaj;
			public float zakRabDen;
			public float rabDen;
			public bool isUvo;
			public bool calendarni;
			public bool d222;

			/// <summary>
			/// Empty accumulator with null dates and zero counts. isUvo is true, so the loop in
			/// Zapis treats it as nothing to write.
			/// </summary>
			public StajPer(bool bCal)
			{
				rabDniPoGrafik = 0;

				dateOt = new DateTime( Konstanti.NullDate.Ticks);
				dateDo = new DateTime( Konstanti.NullDate.Ticks);
				dni = mes = god = 0;
				it = 0;
				chas = zakRabDen = rabDen = 0;

				dlajId = -1;
				dlaj = "";

				isUvo = true;
				calendarni = bCal;
				d222 = false;
			}

			/// <summary>
			/// Builds a period from one segment of a monthly KadarCollection. A null collection or
			/// a reversed range gives the same empty state as the other constructor.
			/// </summary>
			public StajPer(KadarCollection kad, DateTime kDtOt, DateTime kDtDo, bool bCal)
			{
				calendarni = bCal;

				if ( kad == null || kDtOt > kDtDo )
				{
					rabDniPoGrafik = 0;

					dateOt = new DateTime( Konstanti.NullDate.Ticks);
					dateDo = new DateTime( Konstanti.NullDate.Ticks);
					dni = mes = god = 0;
					it = 0;
					chas = zakRabDen = rabDen = 0;

					dlajId = -1;
					dlaj = "";

					isUvo = true;
					d222 = false;
					return;
				}

				// Only day numbers are passed, so both dates are read against the month the
				// collection holds.
				rabDniPoGrafik = kad.GetRabDni( kDtOt.Day, kDtDo.Day);

				this.dateOt = new DateTime( kDtOt.Ticks);
				this.dateDo = new DateTime( kDtDo.Ticks);
				it = kad.GetITrudChasove( kDtOt.Day, kDtDo.Day);

				// Position, position id and actual working day come from the record effective at
				// dateOt.
				this.dlajId = kad[dateOt].dlajnost.Id;
				this.dlaj = kad[dateOt].dlajnost.ime;
				this.zakRabDen = kad.palenRabDen;
				this.rabDen = kad[dateOt].prodRabDen;

				// u starts as the last day and is passed by ref, so GetOsStaj can move it. The
				// result becomes the end day of dateDo, alongside the god, mes, dni and chas it
				// fills.
				int u = dateDo.Day;
				kad.GetOsStaj( dateOt.Day, dateDo.Day, ref u, ref god, ref mes, ref dni, ref chas, calendarni,true);

				this.dateDo = new DateTime( dateDo.Year, dateDo.Month, u);

				// Both flags depend on IsUvo. With IsUvo true and, say, dni = 5, isUvo becomes
				// false and d222 true; with all counts zero, isUvo is true and d222 false.
				isUvo = kad.IsUvo( kDtOt.Day, kDtDo.Day) && ( this.chas == 0 && this.dni == 0 && this.mes == 0 && this.god == 0 );
				if ( kad.IsUvo( kDtOt.Day, kDtDo.Day)  && ( this.chas != 0 || this.dni != 0 || this.mes != 0 || this.god != 0 ) )
				{
					d222 = true;
				}
				else
				{
					d222 = false;
				}

			}

			/// <summary>
			/// Equals and GetHashCode keep the base behaviour, so Equals and the overloaded == can
			/// give different answers for the same pair.
			/// </summary>
			public override bool Equals(object obj)
			{
				return base.Equals(obj);
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}

			/// <summary>
			/// Two empty periods are equal, as are any two d222 periods. Otherwise position, id,
			/// both day lengths and both flags must match, while dates and counts are ignored, so
			/// months with the same job merge.
			/// </summary>
			public static bool operator ==(StajPer a, StajPer b)
			{
				if ( a.isUvo && !a.d222 && b.isUvo && !b.d222 )
					return true;

				if ( a.d222 && b.d222 )
					return true;

				if (    a.dlaj == b.dlaj
					 && a.dlajId == b.dlajId
					 && a.zakRabDen == b.zakRabDen
					 && a.rabDen == b.rabDen

					 && a.isUvo == b.isUvo
					 && a.d222 == b.d222
					 )
					return true;
				return false;
			}

			/// <summary>
			/// Returns exactly the negation of == case by case; the two must be changed together.
			/// </summary>
			public static bool operator !=(StajPer a, StajPer b)
			{
				if ( a.isUvo && !a.d222 && b.isUvo && !b.d222 ) 
					return false;

				if ( a.d222 && b.d222 )
					return false;

				if (    a.dlaj == b.dlaj
						&& a.dlajId == b.dlajId
						&& a.zakRabDen == b.zakRabDen
						&& a.rabDen == b.rabDen

						&& a.isUvo == b.isUvo
						&& a.d222 == b.d222
						)
					return false;

				return true;
			}

			/// <summary>
			/// Takes a's position and day lengths, then adds a's counts with carries. Hours carry
			/// into days at zakRabDen: 6 + 4 hours at 8 gives 2 hours and one more day. Days carry
			/// into months at the days in dateOt's month, or 21: 20 + 15 in a 29-day February gives
			/// 6 days and one more month. Months carry into years at 12.
			/// </summary>
			public void AddPer(StajPer a)
			{
				this.dlajId = a.dlajId;
				this.dlaj = a.dlaj;
				this.rabDen = a.rabDen;
				this.zakRabDen = a.zakRabDen;

				this.chas += a.chas;
				while ( chas >= zakRabDen )
				{
					chas -= zakRabDen;
					dni++;
				}

				dni += a.dni;
				int d = ( calendarni ? DateTime.DaysInMonth( dateOt.Year, dateOt.Month ) : 21);
				while ( dni >= d )
				{
					dni -= d;
					mes++;
				}

				mes += a.mes;
				while ( mes > 11 )
				{
					mes -= 12;
					god++;
				}

				god += a.god;

				this.it += a.it;
				// dateOt is taken only once, from the first non-null start, while dateDo always
				// moves to the latest non-null end.
				if ( a.dateOt !=  Konstanti.NullDate && this.dateOt ==  Konstanti.NullDate )
					this.dateOt = a.dateOt;
				if ( a.dateDo !=  Konstanti.NullDate )
					this.dateDo = a.dateDo;

				// Both flags survive a merge only when they are true on both sides.
				if ( a.isUvo && this.isUvo)
					this.isUvo = true;
				else
					this.isUvo = false;

				if ( a.d222 && this.d222 )
					this.d222 = true;
				else
					this.d222 = false;

			}
		};

		/// <summary>
		/// Parsed in bOK_Click and read again inside Zapis to clip each segment to the requested
		/// period.
		/// </summary>
		DateTime dtFrom, dtTo;
		/// <summary>
		/// Relative paths, so both files resolve against the working directory. The output is
		/// deleted before each run and reopened by FrmDocument afterwards.
		/// </summary>
		string sOutput = "UP3.ref";
		string sTpl = "UP3.tpl";

		/// <summary>
		/// Static but replaced in every constructor call, so each form instance reloads the stored
		/// settings.
		/// </summary>
		static NastroikiUP3 nastr;

		public FrmUP3()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			nastr = new NastroikiUP3();
		}

		/// <summary>
		/// Stores the signatories and both options under section SprUP3, with the options kept as
		/// the strings "1" and "0".
		/// </summary>
		private class NastroikiUP3 : Nastroiki
		{
			public string sIzgotvil;
			public string sGlSchet;
			public string sRykovoditel;
			public string bCalendarni;
			public string bRabVreme;

			internal NastroikiUP3()
				: base()
			{
			}

			protected override void ZarediNastroiki()
			{
				// Without a config section, defaults are empty names, calendar days on and working
				// time off.
				if ( config == null )
				{

					sIzgotvil = "";
					sGlSchet = "";
					sRykovoditel = "";
					bCalendarni = "1";
					bRabVreme = "0";
					return;
				}

				if ( config.Stoinosti["sIzgotvil"] != null )
					sIzgotvil = config.Stoinosti["sIzgotvil"].Value;
				else sIzgotvil = "";

				if ( config.Stoinosti["sGlSchet"] != null )
					sGlSchet = config.Stoinosti["sGlSchet"].Value;
				else sGlSchet = "";

				if ( config.Stoinosti["sRykovoditel"] != null )
					sRykovoditel = config.Stoinosti["sRykovoditel"].Value;
				else sRykovoditel = "";

				if ( config.Stoinosti["bCalendarni"] != null )
					bCalendarni = config.Stoinosti["bCalendarni"].Value;
				else bCalendarni = "1";

				if ( config.Stoinosti["bRabVreme"] != null )
					bRabVreme = config.Stoinosti["bRabVreme"].Value;
				else bRabVreme = "0";

			}

			/// <summary>
			/// Each key is added when missing and overwritten when present, so the first save
			/// creates all five.
			/// </summary>
			protected override void ZapazvaneNastroiki()
			{
				if ( config.Stoinosti["sIzgotvil"] == null )
				{
					config.Stoinosti.Add("sIzgotvil", sIzgotvil);
				}
				else
				{
					config.Stoinosti["sIzgotvil"].Value = sIzgotvil;
				}

				if ( config.Stoinosti["sGlSchet"] == null )
				{
					config.Stoinosti.Add("sGlSchet", sGlSchet);
				}
				else
				{
					config.Stoinosti["sGlSchet"].Value = sGlSchet;
				}

				if ( config.Stoinosti["sRykovoditel"] == null )
				{
					config.Stoinosti.Add("sRykovoditel", sRykovoditel);
				}
				else
				{
					config.Stoinosti["sRykovoditel"].Value = sRykovoditel;
				}

				if ( config.Stoinosti["bCalendarni"] == null )
				{
					config.Stoinosti.Add("bCalendarni", bCalendarni);
				}
				else
				{
					config.Stoinosti["bCalendarni"].Value = bCalendarni;
				}

				if ( config.Stoinosti["bRabVreme"] == null )
				{
					config.Stoinosti.Add("bRabVreme", bRabVreme);
				}
				else
				{
					config.Stoinosti["bRabVreme"].Value = bRabVreme;
				}

			}

			protected override void SetSectionName()
			{
				sectionName = "SprUP3";
			}
		}

		/// <summary>
		/// Prefills the service number from the last record in Global.kad and the dates with the
		/// first and last day of the working month.
		/// </summary>
		private void FrmUP3_Load(object sender, EventArgs e)
		{
			eSlNo.Text = Global.kad[Global.kad.Count-1].slNo;
			eOtData.Text = new DateTime( Global.rabMesec.Year, Global.rabMesec.Month, 1).ToString("dd-MM-yyyy");
			eDoData.Text = new DateTime( Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth( Global.rabMesec.Year, Global.rabMesec.Month) ).ToString("dd-MM-yyyy");

			if ( nastr.bCalendarni == "1" )
				rbCalDni.Checked = true;
			else rbRabDni.Checked = true;

			// The checkbox is only ever set to checked here; otherwise it keeps the unchecked
			// state it starts with.
			if ( nastr.bRabVreme == "1" )
				ckbRabVreme.Checked = true;

			eIzgotvil.Text = nastr.sIzgotvil;
			eGlSchet.Text = nastr.sGlSchet;
			eRykovoditel.Text = nastr.sRykovoditel;
		}

		private void bZatvori_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void bOK_Click(object sender, EventArgs e)
		{
			// TryParse uses the current culture, so the dd-MM-yyyy text written at load has to be
			// readable in that culture.
			if ( !DateTime.TryParse( eOtData.Text, out dtFrom) )
			{
				MessageBox.Show( "Некоректна начална дата.", "Справка декларация за бюро по труда", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if ( !DateTime.TryParse( eDoData.Text, out dtTo) )
			{
				MessageBox.Show( "Некоректна крайна дата.", "Справка декларация за бюро по труда", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if ( dtFrom > dtTo )
			{
				MessageBox.Show( "Некоректен период на справката.", "Справка декларация за бюро по труда", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			
			// Settings are saved before the report runs, so they persist even when the run is
			// cancelled or fails.
			nastr.sIzgotvil = eIzgotvil.Text;
			nastr.sGlSchet = eGlSchet.Text;
			nastr.sRykovoditel = eRykovoditel.Text;
			if ( rbCalDni.Checked )
				nastr.bCalendarni = "1";
			else nastr.bCalendarni = "0";

			if ( ckbRabVreme.Checked )
				nastr.bRabVreme = "1";
			else nastr.bRabVreme = "0";

			nastr.Zapazvane();

			if ( File.Exists( sOutput ) )
			{
				File.Delete( sOutput );
			}

			// The current values are kept so the finally block can put them back.
			string paralelnoIzch = Global.appSettings.configuration.AppSettings.Settings[ "ParalelnoIzch" ].Value;
			string broinishka = Global.appSettings.configuration.AppSettings.Settings[ "BroiNishki" ].Value;
			
			FrmInfoEkran ie;

			try
			{
				// Zapis runs with ParalelnoIzch set to False and BroiNishki set to 1, saved before
				// it starts. The finally block restores and saves the old values on every exit
				// path.
				Global.appSettings.configuration.AppSettings.Settings[ "ParalelnoIzch" ].Value = "False";
				Global.appSettings.configuration.AppSettings.Settings[ "BroiNishki" ].Value = "1";
				Global.appSettings.configuration.Save();

				// Binds the private method Zapis by its name, so renaming it only fails at run
				// time. The param order matches param[0], param[1] and param[2] in Zapis.
				Delegate o = Delegate.CreateDelegate( typeof(ZPClasses.SpravkaMetod), this, "Zapis" );
				object[] param = new object[] { eSlNo.Text, dtFrom, dtTo };

				ie = new FrmInfoEkran( this.Text, o, param, new string[] { "Месец" } );
				ie.ShowDialog(this);

				// On cancellation, DialogResult None keeps the form open and skips the viewer.
				if ( ie.prekasvane )
				{
					DialogResult = DialogResult.None;
					return;
				}

			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, "FrmUP3::bOK_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand );
			}
			finally
			{
				Global.appSettings.configuration.AppSettings.Settings[ "ParalelnoIzch" ].Value = paralelnoIzch;
				Global.appSettings.configuration.AppSettings.Settings[ "BroiNishki" ].Value = broinishka;
				Global.appSettings.configuration.Save();
			}

			// Reads with code page 1251, the same encoding Zapis writes with.
			Zaplati.Pechat.FrmDocument fdoc = new Zaplati.Pechat.FrmDocument( sOutput, System.Text.Encoding.GetEncoding(1251) );
			fdoc.MdiParent = this.Owner;
			fdoc.Text = sOutput;
			fdoc.Show();

			this.Close();
		}

		/// <summary>
		/// Runs inside FrmInfoEkran. Each SledvastFormat call takes the next format from the
		/// template, so the order of writes must follow the template's order of sections.
		/// </summary>
		private void Zapis(BackgroundWorkerMasiv worker, DoWorkEventArgs e, object[] param)
		{
			TplFile oFile = new TplFile( sTpl );
			if ( oFile.KraiNaFile )
			{
				MessageBox.Show( "Файлът '" + sTpl + "' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				oFile.Close();
				return;
			}

			DateTime dtNach = new DateTime(0);

			// Looks the number up from the first of the start month to dtTo and fills dtNach, the
			// date used to load the collection for the header.
			int slNo = Kadar.KadIDFromSlNo(param[0].ToString(), new DateTime( ((DateTime)param[1]).Year, ((DateTime)param[1]).Month, 1), (DateTime)param[2], ref dtNach);
			if ( slNo < 0 )
			{
				MessageBox.Show( "Несъществуващ служебен номер.", "Справка декларация за бюро по труда", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			KadarCollection oKadarCollection = new KadarCollection( slNo, dtNach);

			// Overwrites any existing output, encoded in code page 1251.
			StreamWriter oFileOut = new StreamWriter(sOutput,false, System.Text.Encoding.GetEncoding(1251));
			try
			{
				string format;

				// Предприятие
				format = oFile.SledvastFormat( oFileOut );
				oFileOut.WriteLine( format, Global.predpriqtie );

				// ЕИК
				format = oFile.SledvastFormat( oFileOut );
				Bulstat bInfo = new Bulstat( Global.tekMesec );
				oFileOut.WriteLine( format, bInfo.bulstat );

				DanniRab dRab = new DanniRab();
				dRab.LoadFromDB();

				// Осигурител
				format = oFile.SledvastFormat( oFileOut );
				oFileOut.WriteLine( format, dRab.pk, dRab.nasm, dRab.addressReg );

				// Телефон, e-mail
				format = oFile.SledvastFormat( oFileOut );
				oFileOut.WriteLine( format, dRab.phone, dRab.email );

				// ЕГН, Име
				format = oFile.SledvastFormat( oFileOut );
				// Personal data comes from the last record in the collection.
				oFileOut.WriteLine( format, oKadarCollection[oKadarCollection.Count-1].ime, oKadarCollection[oKadarCollection.Count-1].egn );

				// Роден на
				format = oFile.SledvastFormat( oFileOut );
				// pol equal to 1 gives padding spaces, and any other value gives the suffix
				// letter. A null foreign birth date prints dots instead.
				oFileOut.WriteLine( format, (oKadarCollection[oKadarCollection.Count-1].pol == 1 ? " " : "а"),
					(oKadarCollection[oKadarCollection.Count-1].dataRChujd == Konstanti.NullDate ? ".............." : oKadarCollection[oKadarCollection.Count-1].dataRChujd.ToString("dd.MM.yyyyг.")) );

				// я
				format = oFile.SledvastFormat( oFileOut );
				oFileOut.WriteLine( format, (oKadarCollection[oKadarCollection.Count-1].pol == 1 ? "  " : "ка") );

				// Работни дни
				format = oFile.SledvastFormat( oFileOut );
				oFileOut.WriteLine( format, oKadarCollection.palenRabDen, oKadarCollection[oKadarCollection.Count-1].prodRabDen );

				// Кучи периоди
				format = oFile.SledvastFormat( oFileOut );
				// The open period starts empty, so nothing is written until a month adds service.
				StajPer sp = new StajPer(rbCalDni.Checked);
				float brMesec = 0;
				// Counts monthly steps from dtFrom while the step stays before dtTo. From 1 Jan to
				// 1 Mar this gives 2, but the main loop runs 3 times, so progress reaches 150 and
				// is capped at 100.
				for ( DateTime dtT = (DateTime)param[1];  dtT < (DateTime)param[2];  dtT = dtT.AddMonths( 1 ) )
					brMesec += 1;

				float percent = 0;
				List<ITPer> lITPer = new List<ITPer>();
				int brITPer = 0;
				// Starts at the first of dtFrom's month and reloads the collection for each month
				// in turn.
				for ( DateTime dtT = new DateTime( ((DateTime)param[1]).Year,  ((DateTime)param[1]).Month,  1);  dtT <= (DateTime)param[2];  dtT = dtT.AddMonths( 1 ) )
				{
					percent += 100;

					if ( worker.CancellationPending )
					{
						e.Cancel = true;
						oFileOut.Close();
						// On cancellation the output is closed and e.Cancel tells the worker the
						// run stopped.
						return;
					}

					List <string> l = new List<string>();
					l.Add( dtT.ToString( "dd.MM.yyyy") );

					int i = (int)Math.Round( percent/brMesec );
					if ( i > 100 )
						i = 100;

					worker.ReportProgress( i, l);

					oKadarCollection = new KadarCollection( slNo,  dtT);


					// A month with no record ends the open period: it is written with its ITPer
					// row and reset.
					if ( oKadarCollection.kadID < 0 )
					{
						if ( !sp.isUvo )
						{
							oFileOut.WriteLine( format, ++brITPer, sp.d222 ? "Съкратен, чл. 222 ал. 1" : sp.dlaj, 
								 sp.dateOt.ToString("dd-MM-yyyyг."), sp.dateDo.ToString("dd-MM-yyyyг."), 
								 sp.god, sp.mes, sp.dni, sp.chas.ToString("0.0"), ckbRabVreme.Checked ? sp.rabDen.ToString("0.0")+"/"+sp.zakRabDen.ToString("0.0") : "" );
							lITPer.Add( new ITPer( sp.it, sp.dateOt, sp.dateDo, sp.d222 ? "Съкратен, чл. 222 ал. 1" : sp.dlaj) );
							sp = new StajPer( rbCalDni.Checked );
						}

						continue;
					}

					for ( int j = oKadarCollection.Count-1;  j >= 0;  j-- )
					{
						DateTime dtP1 = new DateTime( oKadarCollection.KadrovaOtData( j ).Ticks ), 
							dtP2 = new DateTime( oKadarCollection.KadrovaDoData( j ).Ticks);

						// Segments wholly outside dtFrom to dtTo are skipped, and those crossing
						// either bound are clipped to it.
						if ( dtFrom > dtP2 || dtTo < dtP1 )
							continue;

						if ( dtFrom >= dtP1 && dtFrom <= dtP2 )
							dtP1 = new DateTime( dtFrom.Ticks);
						if ( dtTo >= dtP1 && dtTo <= dtP2 )
							dtP2 = new DateTime( dtTo.Ticks);

						StajPer spTmp = new StajPer( oKadarCollection, dtP1, dtP2,rbCalDni.Checked);

						// An empty segment closes the open period. Service after an empty period
						// starts a new one by adding to it. A different segment writes the open
						// period and starts again from this segment, while a matching segment
						// merges into it.
						if ( spTmp.isUvo )
						{
							if ( !sp.isUvo )
							{
								oFileOut.WriteLine( format, ++brITPer, sp.d222 ? "Съкратен, чл. 222 ал. 1" : sp.dlaj, 
									sp.dateOt.ToString("dd-MM-yyyyг."), sp.dateDo.ToString("dd-MM-yyyyг."), 
									sp.god, sp.mes, sp.dni, sp.chas.ToString("0.0"), ckbRabVreme.Checked ? sp.rabDen.ToString("0.0")+"/"+sp.zakRabDen.ToString("0.0") : "" );
								lITPer.Add( new ITPer( sp.it, sp.dateOt, sp.dateDo, sp.d222 ? "Съкратен, чл. 222 ал. 1" : sp.dlaj) );
							}
							sp = new StajPer( rbCalDni.Checked)  ;
						}
						else if ( !spTmp.isUvo  &&  sp.isUvo )
						{
							sp.AddPer( spTmp );
							// AddPer would leave d222 false while sp is empty, so the segment's
							// flag is copied afterwards.
							sp.d222 = spTmp.d222;
						}
						else if ( spTmp != sp )
						{
							oFileOut.WriteLine( format, ++brITPer, sp.d222 ? "Съкратен, чл. 222 ал. 1" : sp.dlaj, 
								sp.dateOt.ToString("dd-MM-yyyyг."), sp.dateDo.ToString("dd-MM-yyyyг."), 
								sp.god, sp.mes, sp.dni, sp.chas.ToString("0.0"), ckbRabVreme.Checked ? sp.rabDen.ToString("0.0")+"/"+sp.zakRabDen.ToString("0.0") : "" );
							lITPer.Add( new ITPer( sp.it, sp.dateOt, sp.dateDo, sp.d222 ? "Съкратен, чл. 222 ал. 1" : sp.dlaj) );
							sp = new StajPer( oKadarCollection, dtP1, dtP2,rbCalDni.Checked );

						}
						else sp.AddPer( spTmp );
					}
				}

				// Writes the period still open when the last month ends.
				if ( !sp.isUvo )
				{
					oFileOut.WriteLine( format, ++brITPer, sp.d222 ? "Съкратен, чл. 222 ал. 1" : sp.dlaj, 
						sp.dateOt.ToString("dd-MM-yyyyг."), sp.dateDo.ToString("dd-MM-yyyyг."), 
						sp.god, sp.mes, sp.dni, sp.chas.ToString("0.0"), ckbRabVreme.Checked ? sp.rabDen.ToString("0.0")+"/"+sp.zakRabDen.ToString("0.0") : "" );
					lITPer.Add( new ITPer( sp.it, sp.dateOt, sp.dateDo, sp.d222 ? "Съкратен, чл. 222 ал. 1" : sp.dlaj) );
				}

				// Second table: one numbered row per period written above, with its hours from the
				// collection.
				format = oFile.SledvastFormat( oFileOut );

				for ( int i = 0;  i < lITPer.Count;  i++ )
				{
					oFileOut.WriteLine( format, 
						i+1, 
						lITPer[i].dlyjnost, 
						lITPer[i].dtOt.ToString("dd-MM-yyyyг."), 
						lITPer[i].dtDo.ToString("dd-MM-yyyyг."), 
						lITPer[i].chasove.ToString("0.0") );
				}

				// Изготвил, главен счетоводител, ръководител
				format = oFile.SledvastFormat( oFileOut );
				oFileOut.WriteLine( format, nastr.sIzgotvil );

				format = oFile.SledvastFormat( oFileOut );
				oFileOut.WriteLine( format, nastr.sGlSchet );

				format = oFile.SledvastFormat( oFileOut );
				oFileOut.WriteLine( format, nastr.sRykovoditel );

				oFileOut.Close();
			}
			finally
			{
				// The writer was already closed on the normal path; this also releases it when an
				// exception leaves the try block.
				if ( oFileOut != null )
					((System.IDisposable)oFileOut).Dispose();
			}

			oFile.Close();
		}

	}
}
