/*
 * A dialog collects a unit code, one of three recent years, a pay item of one type and two flags,
 * and then writes one computed value per employee of that unit to the schet_pera table. On OK,
 * bOK_Click validates the input and passes PrehvarliDni with its parameters to FrmInfoEkran, which
 * shows progress while the method runs. PrehvarliDni loads each employee's data for the working
 * month and computes a remainder for the chosen year. It then inserts or updates one schet_pera
 * row per employee inside a single transaction.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ComponentModel;
using Zaplati.ZPClasses;

namespace Zaplati
{
	public class FrmLSNOMGSchet : Form
	{
		private System.ComponentModel.IContainer components;
		TextBox eZveno;
		ComboBox cbGodina;
		ComboBox cbPero;
		CheckBox ckbIndex;
		CheckBox ckbKoef;
		Button bOK;
		Button bZatvori;

		protected override void Dispose( bool disposing )
		{
			if( disposing
				&& components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.eZveno = new System.Windows.Forms.TextBox();
			this.cbGodina = new System.Windows.Forms.ComboBox();
			this.cbPero = new System.Windows.Forms.ComboBox();
			this.ckbIndex = new System.Windows.Forms.CheckBox();
			this.ckbKoef = new System.Windows.Forms.CheckBox();
			this.bOK = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			Label lZveno = new System.Windows.Forms.Label();			
			Label lGodina = new System.Windows.Forms.Label();
			Label lPero = new System.Windows.Forms.Label();
			this.SuspendLayout();

			//lZveno
			lZveno.AutoSize = true;			
			lZveno.Location = new System.Drawing.Point(12, 15);
			lZveno.Name = "label1";
			lZveno.Size = new System.Drawing.Size(41, 13);
			lZveno.TabIndex = 0;
			lZveno.Text = "Звено:";
			
			//lGodina
			lGodina.AutoSize = true;
			lGodina.Location = new System.Drawing.Point(145, 15);
			lGodina.Name = "label2";
			lGodina.Size = new System.Drawing.Size(46, 13);
			lGodina.TabIndex = 0;
			lGodina.Text = "Година:";
			
			//lPero
			lPero.AutoSize = true;
			lPero.Location = new System.Drawing.Point(12, 42);
			lPero.Name = "label3";
			lPero.Size = new System.Drawing.Size(51, 13);
			lPero.TabIndex = 0;
			lPero.Text = "По перо:";

			//eZveno
			this.eZveno.Location = new System.Drawing.Point(69, 12);
			this.eZveno.Name = "eZveno";
			this.eZveno.Size = new System.Drawing.Size(70, 20);
			this.eZveno.TabIndex = 1;

			//cbGodina			
			this.cbGodina.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbGodina.FormattingEnabled = true;			
			this.cbGodina.Location = new System.Drawing.Point(197, 12);
			this.cbGodina.Name = "cbGodina";			
			this.cbGodina.Size = new System.Drawing.Size(75, 21);
			this.cbGodina.TabIndex = 2;
			
			//cbPero
			this.cbPero.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPero.FormattingEnabled = true;
			this.cbPero.Location = new System.Drawing.Point(69, 39);
			this.cbPero.Name = "cbPero";
			this.cbPero.Size = new System.Drawing.Size(203, 21);
			this.cbPero.TabIndex = 3;
			
			//ckbIndex
			this.ckbIndex.AutoSize = true;
			this.ckbIndex.Location = new System.Drawing.Point(15, 66);
			this.ckbIndex.Name = "ckbIndex";
			this.ckbIndex.Size = new System.Drawing.Size(94, 17);
			this.ckbIndex.TabIndex = 4;
			this.ckbIndex.Text = "Индексиране";
			this.ckbIndex.UseVisualStyleBackColor = true;
						
			//ckbKoef
			this.ckbKoef.AutoSize = true;
			this.ckbKoef.Location = new System.Drawing.Point(115, 66);
			this.ckbKoef.Name = "ckbKoef";
			this.ckbKoef.Size = new System.Drawing.Size(153, 17);
			this.ckbKoef.TabIndex = 5;
			this.ckbKoef.Text = "Коефициент работни дни";
			this.ckbKoef.UseVisualStyleBackColor = true;
			
			//bOK
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | AnchorStyles.Right)));
			this.bOK.DialogResult = DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point(116, 89);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 6;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new EventHandler( bOK_Click );
			
			//bZatvori
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | AnchorStyles.Right)));
			this.bZatvori.DialogResult = DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(197, 89);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 7;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			
			//FrmLSNOMGSchet
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(284, 124);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.ckbKoef);
			this.Controls.Add(this.ckbIndex);
			this.Controls.Add(this.cbPero);
			this.Controls.Add(this.cbGodina);
			this.Controls.Add(this.eZveno);
			this.Controls.Add(lGodina);
			this.Controls.Add(lPero);
			this.Controls.Add(lZveno);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmLSNOMGSchet";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "НОМГ -> Счетоводна информация";
			this.Load += new System.EventHandler( FrmLSNOMGSchet_Load );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		public FrmLSNOMGSchet()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The lists are cleared first because this handler runs every time the form is loaded.
		/// </summary>
		private void FrmLSNOMGSchet_Load( object sender, EventArgs e )
		{
			this.cbGodina.Items.Clear();
			// Offers the working month's year and the two before it, newest first.
			for( int i = ZPGlobal.Global.rabMesec.Year; i >= ZPGlobal.Global.rabMesec.Year - 2; i-- )
				this.cbGodina.Items.Add( i );

			this.cbPero.Items.Clear();
			PeroCollection per = new PeroCollection();
			// PrehvarliDni casts the selected item to Pero, so this list must hold Pero objects of
			// this single type.
			per.DobaviPoTipPero( TIP_PERO.t13_NIPO_TYPE );
			per.PopalniSpisak( this.cbPero.Items );
		}

		private void bOK_Click( object sender, EventArgs e )
		{
			// Loads the unit's employees for the working month; the unit check runs before the
			// year and pay item checks.
			KadriPoRedCollection krprc = new KadriPoRedCollection( this.eZveno.Text, ZPGlobal.Global.rabMesec, false, 0);			
			if( krprc.Count == 0 )
			{
				MessageBox.Show( "Звено '" + this.eZveno.Text + "' не съществува в м. " + ZPGlobal.Global.rabMesec.ToString( "MMM, yyyyг." ), 
					this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				// bOK has DialogResult.OK, so without this reset the dialog would close on a
				// validation error.
				this.DialogResult = DialogResult.None;
				this.eZveno.Focus();
				return;
			}

			if( this.cbGodina.SelectedIndex == -1 )
			{
				MessageBox.Show( this, "Не сте избрали година!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				this.DialogResult = DialogResult.None;
				return;
			}

			if( this.cbPero.SelectedIndex == -1 )
			{
				MessageBox.Show( this, "Не сте избрали перо за прехвърляне на дните!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				this.DialogResult = DialogResult.None;
				return;
			}

			// The arguments after the method become the object array that PrehvarliDni reads by
			// position.
			FrmInfoEkran frmie = new FrmInfoEkran(
				this.Text,
				new SpravkaMetod( PrehvarliDni ),
				krprc, this.cbGodina.SelectedItem, this.cbPero.SelectedItem, this.ckbIndex.Checked, this.ckbKoef.Checked );
		    frmie.ShowDialog( this );
		    // An interrupted run leaves the dialog open instead of closing it with OK, so the user
		    // can change the input and try again.
		    if( frmie.prekasvane )
		    	this.DialogResult = DialogResult.None;		    
		}

		/// <summary>
		/// Метод прехвърля дните от НОМГ който се избира
		/// </summary>
		/// <param name="worker">BackgroundWorker</param>
		/// <param name="e">DoWorkEventArgs</param>
		/// <param name="param">Параметри (KadriPoRedCollection, int godina, Pero pero, bool indexiraj, bool koef)</param>
		private void PrehvarliDni( BackgroundWorker worker, DoWorkEventArgs e, object[] param )
		{
			// The order must match the arguments passed to FrmInfoEkran in bOK_Click.
			KadriPoRedCollection krprc = (KadriPoRedCollection)param[0];
		    // The year items are added as ints, so this unboxing cast holds.
		    int godina = (int)param[1];
		    Pero pero = (Pero)param[2];
			bool indexiraj = (bool)param[3];
			bool koef = (bool)param[4];
			
			// One connection and one command serve every employee in the loop.
			SqlConnection conn = new SqlConnection( ZPGlobal.Global.strPredprConn );
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			try
			{
				conn.Open();
						
	    		// Nothing is committed until the loop has gone through every employee.
	    		cmd.Transaction = conn.BeginTransaction( "NOMGSchet" );
				for( int i = 0; i < krprc.Count; i++ )
	    		{
					if( worker.CancellationPending )
			        {
			            e.Cancel = true;
			            return;
			        }
					// Percent done after this employee, e.g. the first of 4 gives 25 and the last
					// gives 100.
					worker.ReportProgress( (int)(( ( ( float )( i + 1 ) ) / ( float )krprc.Count ) * 100.0f ), krprc[i] );
            		// Lets pending window messages be processed between employees.
            		System.Windows.Forms.Application.DoEvents();
	    			
	    			// Loads the employee's data for the working month, including the list of
	    			// accounting records read below.
	    			KadarCollection kc = new KadarCollection( krprc[i].kadID, ZPGlobal.Global.rabMesec );
	    			// The last accounting record in the employee's collection is treated as the
	    			// current one; the collection must not be empty.
	    			Schetovodna sh = kc.schet[kc.schet.Count - 1].SazdaiObsta();
	    			// SmetniSumi and Tip11SumaDen are called in this order on the same object
	    			// before the remainder is computed.
	    			sh.SmetniSumi();
	    			Otsastvie.Tip11SumaDen( sh, ZPGlobal.Global.rabMesec, indexiraj, 10, koef );
	    			// Computes the remainder for the selected year from the employee's data; its
	    			// ostatak decides whether a row is written.
	    			LSPlatenOtpusk lS = new LSPlatenOtpusk( kc, godina );
	    			// A zero remainder writes nothing, so a row stored earlier for this pay item
	    			// and record stays unchanged.
	    			if( lS.ostatak != 0 )
	    			{
	    				// Upsert keyed on pay item and accounting record, so running again for the
	    				// same year overwrites instead of duplicating.
	    				cmd.CommandText = @"if exists(select id from schet_pera where pero_id = @pero_id and schet_id = @schet_id) " +
					" update schet_pera set int1 = @int1, int2 = @int2, int3 = @int3, double1 = @double1 where pero_id = @pero_id and schet_id = @schet_id " +
					"else insert into schet_pera (pero_id, schet_id, int1, int2, int3, double1) values (@pero_id, @schet_id, @int1, @int2, @int3, @double1)";
					// The command is reused for every employee, so the previous parameters must be
					// cleared first.
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue( "@pero_id", pero.peroId );
					// The same last record used for sh supplies the key, so the row is attached to
					// the current accounting record.
					cmd.Parameters.AddWithValue( "@schet_id", kc.schet[kc.schet.Count - 1].schetID );
					// int2 and double1 hold the two flags as 1 or 0, and int3 holds the year, so
					// each row records the settings it was computed with.
					cmd.Parameters.AddWithValue( "@int1", lS.ostatak );
					cmd.Parameters.AddWithValue( "@int2", indexiraj ? 1 : 0 );
					cmd.Parameters.AddWithValue( "@int3", godina );
					cmd.Parameters.AddWithValue( "@double1", koef ? 1 : 0 );
					cmd.ExecuteNonQuery();
	    			}
	    		}
	    		cmd.Transaction.Commit();
			}
			catch( Exception ex )
			{
				// Any error, even from one employee, ends the whole loop and is shown here; the
				// commit is then not reached.
				MessageBox.Show( ex.Message, "FrmLSNOMGSchet::PrehvaliDni", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				// Runs on the cancel return as well as on success and error.
				conn.Close();
			}
		}
	}
}
