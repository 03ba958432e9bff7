/*
 * Reads and writes two kinds of reference data in the SQL Server database behind
 * Global.strPredprConn. UvoOsn holds one code and text pair from table uvo_osn. It can load by
 * code, fill list and combo boxes, and save itself. DobaviDB switches to an update when the code
 * already exists and refuses a text already in use. TablicaDodCollection keeps the tablica_dod
 * rows of one working month sorted by their threshold nad, and Dod walks those thresholds to
 * compute a bracketed amount. Most database errors are shown in a message box and become a false
 * or empty result; KopiraiSlMesec and a transactional IztriiMesecDB throw instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// A code of -1 with empty text marks an instance holding no row; the parameterless constructor
    /// and every failed lookup reset to that pair.
    /// </summary>
    public class UvoOsn : Zaplati.ZPClasses.OperaciiDB
	{
		private int iOsn;
		private string sText;

        public string kodIme
        {
            get
            {
                // Code 5 with text "X" gives "05. X"; codes of 100 or more print all their digits,
                // and the -1 marker gives an empty string.
                if (iOsn > -1)
                    return iOsn.ToString("00") + ". " + sText;
                return "";
            }
        }

        public int osn
        {
            get
            {
                return iOsn;
            }
            set
            {
            }
        }
        public string text
        {
            get
            {
                return sText;
            }
            set
            {
            }
        }
      
        public UvoOsn()
		{
			iOsn = -1;
			sText = "";
		}
		public UvoOsn(int kod_osn, string text_osn)
		{
			iOsn = kod_osn;
			sText = text_osn;
		}
		
		/// <summary>
		/// Loads the row with the given code; a missing row and any error both leave the -1 marker,
		/// and the connection is closed in finally either way.
		/// </summary>
		public UvoOsn(int kod_osn)
		{
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand("SELECT * FROM uvo_osn WHERE uvo_osn = " + kod_osn.ToString(), conn);
			try
			{
				if (conn.State != ConnectionState.Open)
					conn.Open();

				SqlDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows && dr.Read())
                {
                    sText = dr["uvo_text"].ToString();
                    iOsn = int.Parse(dr["uvo_osn"].ToString());
                }
                else
                {
                    iOsn = -1;
                    sText = "";
                }
				dr.Close();
			}
			catch (Exception exc)
			{
                iOsn = -1;
                sText = "";
				MessageBox.Show(exc.Message, "Zaplati.UvoOsn.UvoOsn(int kod_osn)");
			}
			finally
			{
				conn.Close();
			}
	
		}
	

		/// <summary>
		/// Matching is on the exact runtime type name, so a control whose type is neither ListBox
		/// nor ComboBox is left untouched.
		/// </summary>
		public static void PopylniSpisyk(Control ctrl, bool kodove)
		{
			if (ctrl.GetType().Name == "ListBox")
				((ListBox)ctrl).Items.Clear();
            else if (ctrl.GetType().Name == "ComboBox")
                ((ComboBox)ctrl).Items.Clear();
			
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand("SELECT uvo_osn, uvo_text FROM uvo_osn", conn);
			
			try
			{
				if (conn.State != ConnectionState.Open)
					conn.Open();

				SqlDataReader dr = cmd.ExecuteReader();
				// An empty table leaves the control already cleared and empty.
				if (!dr.HasRows)
				{
					dr.Close();
					return;
				}

				while (dr.Read())
				{
					
					// Rows with a null code or text are skipped; with kodove set, items get the
					// same "NN. " prefix as kodIme.
					if(!dr.IsDBNull(0) && !dr.IsDBNull(1))
					{
						int kod = int.Parse(dr[0].ToString());
						
						if(ctrl.GetType().Name == "ListBox")
						{
							if (kodove)
								((ListBox)ctrl).Items.Add(kod.ToString("00") + ". " + dr[1].ToString());
							else
								((ListBox)ctrl).Items.Add(dr[1].ToString());
						}
						else if (ctrl.GetType().Name == "ComboBox")
						{
							if (kodove)
								((ComboBox)ctrl).Items.Add(kod.ToString("00") + ". " + dr[1].ToString());
							else
								((ComboBox)ctrl).Items.Add(dr[1].ToString());
						}
					}

				}
				dr.Close();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "Zaplati.UvoOsn.PopylniSpisyk(Control ctrl, bool kodove)");
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Fields are copied straight into a new instance; the text string is shared, which is
		/// harmless because strings are immutable.
		/// </summary>
		public UvoOsn Clone()
		{
			UvoOsn kopie = new UvoOsn();
			kopie.iOsn = iOsn;
			kopie.sText = sText;
			return kopie;
		}

		public bool DobaviDB(System.Data.SqlClient.SqlTransaction trans)
		{
            System.Data.SqlClient.SqlConnection conn = new SqlConnection(Global.strPredprConn);
		
			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT uvo_osn FROM uvo_osn WHERE uvo_osn=" + iOsn.ToString(), conn);
			
			try
			{
				if (conn.State != ConnectionState.Open) conn.Open();
				System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();

				// An existing code turns the insert into ObnoviDB, which runs its own
				// duplicate-text check.
				if (dr.HasRows)
				{
					if (!dr.Read() || !dr.IsDBNull(0))
					{
						dr.Close();
						return ObnoviDB(trans);
					}
				}
				dr.Close();

				// The same command and open connection are reused; @text is added only now, after
				// the code lookup has run.
				cmd.CommandText = "SELECT uvo_text FROM uvo_osn WHERE uvo_text=@text";
				cmd.Parameters.AddWithValue("@text", sText ?? "");
				dr = cmd.ExecuteReader();

				// Any existing row with the same text stops the insert and returns false.
				if (dr.HasRows)
				{
					if (!dr.Read() || !dr.IsDBNull(0))
					{
						dr.Close();
						return false;
					}
				}
				dr.Close();


				cmd.CommandText = string.Format("INSERT INTO uvo_osn (uvo_osn, uvo_text) " +
					"VALUES ({0}, @text)", iOsn);

				// An insert affecting no row counts as failure.
				if (cmd.ExecuteNonQuery() < 1) return false;

			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "UvoOsn.DobaviDB()");
				return false;
			}
			finally
			{
				conn.Close();
			}
		
			return true;
		}


		public bool IztriiDB(System.Data.SqlClient.SqlTransaction trans)
		{
            System.Data.SqlClient.SqlConnection conn = new SqlConnection(Global.strPredprConn);
			// Returns false when no row has this code, as well as on error.
			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("DELETE FROM uvo_osn WHERE uvo_osn=" + iOsn.ToString(), conn);
			
			try
			{
				if (conn.State != ConnectionState.Open) conn.Open();
				
				if (cmd.ExecuteNonQuery() < 1) return false;
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "UvoOsn.IztriiDB()");
				return false;
			}
			finally
			{
				conn.Close();
			}
				
			return true;
		}

		/// <summary>
		/// The duplicate check matches this row too, so saving a text equal to the one already
		/// stored returns false without updating.
		/// </summary>
		public bool ObnoviDB(System.Data.SqlClient.SqlTransaction trans)
		{
            System.Data.SqlClient.SqlConnection conn = new SqlConnection(Global.strPredprConn);
			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT uvo_text FROM uvo_osn WHERE uvo_text=@text", conn);
			cmd.Parameters.AddWithValue("@text", sText ?? "");
			
			try
			{
				if (conn.State != ConnectionState.Open) conn.Open();

				System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();

				if (dr.HasRows)
				{
					if (!dr.Read() || !dr.IsDBNull(0))
					{
						dr.Close();
						return false;
					}
				}
				dr.Close();

				// The @text parameter added above is reused by the UPDATE.
				cmd.CommandText = string.Format("UPDATE uvo_osn SET uvo_text = @text WHERE uvo_osn={0}", iOsn);

				if (cmd.ExecuteNonQuery() < 1) return false;
			}
			catch (System.Exception exc)
			{
				MessageBox.Show(exc.Message, "UvoOsn.ObnoviDB()");
				return false;
			}
			finally
			{
				conn.Close();
			}
		
			return true;
		}
	}


    /// <summary>
    /// The list stays sorted ascending by nad, which the suma indexer and Dod depend on.
    /// </summary>
    public class TablicaDodCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Working month that every row in the collection belongs to.
        /// </summary>
        private DateTime dRabMesec;
        
        public TablicaDodCollection(DateTime mes)
        {
            dRabMesec = mes;

            SqlConnection Conn = new SqlConnection(Global.strPredprConn);
            SqlCommand Cmd = new SqlCommand();
            Cmd.Connection = Conn;
            // The month is written as an MM-dd-yyyy literal, and ORDER BY gives the sorted order
            // the class relies on.
            Cmd.CommandText = "select td_nad, td_procent from tablica_dod where td_rab_mesec = '" + mes.ToString("MM-dd-yyyy") + "' order by td_nad asc";

            try
            {
                Conn.Open();
                SqlDataReader Dr = Cmd.ExecuteReader();

                while(Dr.Read())
                    this.InnerList.Add(new RedTablicaDod(decimal.Parse(Dr[0].ToString()), decimal.Parse(Dr[1].ToString()), mes));

            }
            catch(Exception exc)
            {
                MessageBox.Show(exc.Message, "TablicaDodCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Starts empty for the current global working month.
        /// </summary>
        public TablicaDodCollection()
        {
            dRabMesec = Global.rabMesec;
        }

        public DateTime rabMesec
        {
            get{return this.dRabMesec;}
            // Pushes the new month into each row, so a later DobaviDB saves them under that month.
            set 
            {
                this.dRabMesec = value;
                for (int i=0; i<InnerList.Count; i++)
                    this[i].rabMesec = this.dRabMesec;
            }
        }

        public RedTablicaDod this[int index]
        {
            get 
            {
                return (RedTablicaDod)this.InnerList[index];
            }
            set {this.InnerList[index] = value;}
        }

        /// <summary>
        /// Returns the row whose bracket contains suma: with nad values 0, 1000 and 2000, a suma of
        /// 1500 first meets 2000 &gt; 1500 at i=2 and returns the row at 1000; a suma of 2500
        /// returns the last row.
        /// </summary>
        public RedTablicaDod this[decimal suma]
        {
            get 
            {
                for (int i=0; i<Count; i++ )
                {
                    if (this[i].nad > suma)
                        return this[i-1];
                }

                return this[this.Count-1];
            }
        }


        /// <summary>
        /// Sorted insertion: with nad values 0, 1000 and 2000, inserting 1500 satisfies 1000 &lt;
        /// 1500 &lt;= 2000 at i=2 and lands there; a value above all rows is appended.
        /// </summary>
        public int Dobavi(RedTablicaDod redTablDod)
        {
            if (this.Count == 0)
            {
                return this.InnerList.Add(redTablDod);
            }
            else if (redTablDod.nad < this[0].nad)
            {
                this.InnerList.Insert(0, redTablDod);
                return 0;
            }
       
            for (int i=1; i<this.Count; i++)
            {
                if (redTablDod.nad > this[i-1].nad && redTablDod.nad <= this[i].nad)
                {
                    this.InnerList.Insert(i, redTablDod);
                    return i;
                }
            }
            
            return this.InnerList.Add(redTablDod);
        }

        public void IztriiPoStoinost(RedTablicaDod redTablDod)
        {
            this.InnerList.Remove(redTablDod);
        }

        /// <summary>
        /// Each row is saved as a new row dated one month later; AddMonths(1) from Jan 31 gives the
        /// last day of February. The first failed save throws, so true is the only value ever
        /// returned.
        /// </summary>
        public bool KopiraiSlMesec(SqlTransaction trans)
        {
            DateTime mesecSl = this.dRabMesec.AddMonths(1);
            for (int i=0; i<Count; i++)
            {
                if(!(new RedTablicaDod(this[i].nad,this[i].procent,mesecSl).DobaviDB(trans)))
                    throw new PrikliuchvaneException("Грешка при прехвърляне на таблица ДОД!");
            }

            return true;
        }

        /// <summary>
        /// Keeps saving the remaining rows after a failure and reports false if any row failed.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            bool rez = true;
            for (int i=0; i<Count; i++)
            {
                if(!(this[i].DobaviDB(trans)))
                    rez = false;
            }

            return rez;
        }
            
        /// <summary>
        /// With a transaction, its connection is used and the error is rethrown after the message
        /// box; without one, a private connection is opened, the error is only shown, and that
        /// connection is closed in finally.
        /// </summary>
        public void IztriiMesecDB(SqlTransaction trans)
        {
            SqlCommand Cmd = new SqlCommand();
            if (trans == null)
                Cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                Cmd.Connection = trans.Connection;

            Cmd.Transaction = trans;
            Cmd.CommandText = "delete from tablica_dod where td_rab_mesec = '" + this.dRabMesec.ToString("MM-dd-yyyy") + "'";

            try
            {
                if (Cmd.Connection.State == System.Data.ConnectionState.Closed)
                    Cmd.Connection.Open();

                Cmd.ExecuteNonQuery();
            }
            catch(Exception exc)
            {
                MessageBox.Show(exc.Message, "TablicaDodCollection::IztriiMesecDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (trans != null)
                    throw;
            }
            finally
            {
                if (trans == null)
                    Cmd.Connection.Close();
            }
        }

        /// <summary>
        /// Progressive calculation: with rows (nad 0, 10%) and (nad 1000, 20%), osnova 1500 adds
        /// 100 for the first bracket at i=1, then at i=Count returns 100 + 500*20/100 = 200. For
        /// osnova 800, i=1 returns 800*10/100 = 80.
        /// </summary>
        public decimal Dod(decimal osnova)
        {
            if (osnova < this[0].nad)
                return 0;

            decimal posl_pr = 0;

            for (int i=1; i<=Count; i++)
            {
                // Past the last threshold, the last row's percent applies to everything above it.
                if(i==Count)
                    return Math.Round(posl_pr + (osnova - this[i-1].nad)*this[i-1].procent/100,2,MidpointRounding.AwayFromZero);
                if(osnova <= this[i].nad)
                    return Math.Round(posl_pr + (osnova - this[i-1].nad)*this[i-1].procent/100,2,MidpointRounding.AwayFromZero);
                
                // posl_pr accumulates the full amount of every bracket already passed.
                posl_pr += (this[i].nad - this[i-1].nad)*this[i-1].procent/100;

            }
            return 0;
        }
    }
}
