/*
 * Shows and edits the dated absence periods of the employee at Global.CurrentKadIx for the working
 * month Global.rabMesec. On load, ZarediDanni copies the entries held in kad.schet[0].otsastviq
 * into the parallel lists arrOts and arrOtsKod, sorted by start date, and shows them in the list
 * box and on the calendar control. Marking a range (bOtsastva_Click) or clearing one
 * (bPrisastva_Click) first trims the lists through Prisastvie, then adds or extends entries.
 * ObnoviSchetovodna then rebuilds kad's collections from the lists, rewrites them in one database
 * transaction and recalculates sums. The navigation buttons and keys move Global.CurrentKadIx and
 * reload through ZarediDanni.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using custKalendar;
using Zaplati.NoiNap;

namespace Zaplati
{
  public class FrmOtsastviq : Form
  {
    private IContainer components = null;
    private CustKalendar ckOtsastviq;
    private ListBox lbOtsastviq;
    private ComboBox cbOtsastviq;
    private Button bPrisastva;
    private Button bOtsastva;
    private DateTimePicker dtpOt;
    private DateTimePicker dtpDo;
    private TextBox eOt;
    private TextBox eDo;
    private Label lKraiOts;
    private Label lNachaloOts;
    private Button bTyrsene;
    private Button bPredishen;
    private Button bSledvasht;
    private Button bZatvori;
    private Button bPOMG;
    private Button bStariSumi;
    private Label lRabMesec;
    private Label lIme;
    private Label lDlajnost;
    private Label lSlNo;
    private Label lOtrDni;
    private Button bDopPril;
    private Button bHelp;
    private HelpProvider hlpOtsastviq;
    private Button bZapoved;

    /// <summary>
    /// The employee being edited; it is null whenever no editable employee is loaded, and every
    /// editing handler returns at once in that case.
    /// </summary>
    private KadarCollection kad = null;

    /// <summary>
    /// Entries for the working month, sorted by start date; arrOtsKod holds the pay-item code for
    /// the entry at the same index, so every insert or remove must touch both lists at the same
    /// position.
    /// </summary>
    private List<DanniOtsastvie> arrOts;
    List<int> arrOtsKod;


    public FrmOtsastviq()
    {
      InitializeComponent();
    }

    protected override void Dispose( bool disposing )
    {
      if ( disposing && components != null )
        components.Dispose();
      base.Dispose( disposing );
    }

    /// <summary>
    /// Designer layout. KeyPreview lets FrmOtsastviq_KeyDown see PageUp/PageDown before the focused
    /// control does. CancelButton makes Escape close the form. The list box allows extended
    /// multi-selection so that bZapoved can act on several entries. The help keyword and topic id
    /// match the topic that bHelp_Click opens.
    /// </summary>
    private void InitializeComponent()
    {
      this.lRabMesec = new Label();
      this.lIme = new Label();
      this.lDlajnost = new Label();
      this.lSlNo = new Label();
      this.lOtrDni = new Label();
      this.cbOtsastviq = new ComboBox();
      this.lbOtsastviq = new ListBox();
      this.dtpOt = new DateTimePicker();
      this.dtpDo = new DateTimePicker();
      this.eOt = new TextBox();
      this.eDo = new TextBox();
      this.bPrisastva = new Button();
      this.bOtsastva = new Button();
      this.bZapoved = new Button();
      this.lKraiOts = new Label();
      this.lNachaloOts = new Label();
      this.bTyrsene = new Button();
      this.bPredishen = new Button();
      this.bSledvasht = new Button();
      this.bZatvori = new Button();
      this.bPOMG = new Button();
      this.bStariSumi = new Button();
      this.bDopPril = new Button();
      this.bHelp = new Button();
      this.hlpOtsastviq = new HelpProvider();
      this.ckOtsastviq = new CustKalendar();
      Panel panel1 = new Panel();
      Label sRabMesec = new Label();
      Label sDlyjnost = new Label();
      Label sSlujNo = new Label();
      Label sIme = new Label();
      Label label1 = new Label();
      Panel panel2 = new Panel();
      Label label6 = new Label();
      Panel pPeriod = new Panel();
      Label label2 = new Label();
      Label label4 = new Label();
      Panel panel3 = new Panel();
      Label label5 = new Label();
      Label label3 = new Label();
      panel1.SuspendLayout();
      panel2.SuspendLayout();
      pPeriod.SuspendLayout();
      panel3.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      panel1.BorderStyle = BorderStyle.Fixed3D;
      panel1.Controls.Add( this.lRabMesec );
      panel1.Controls.Add( this.lIme );
      panel1.Controls.Add( this.lDlajnost );
      panel1.Controls.Add( this.lSlNo );
      panel1.Controls.Add( sRabMesec );
      panel1.Controls.Add( sDlyjnost );
      panel1.Controls.Add( sSlujNo );
      panel1.Controls.Add( sIme );
      panel1.Location = new Point( -2, -2 );
      panel1.Name = "panel1";
      panel1.Size = new Size( 648, 84 );
      panel1.TabIndex = 7;
      // 
      // lRabMesec
      // 
      this.lRabMesec.AutoSize = true;
      this.lRabMesec.Location = new Point( 529, 47 );
      this.lRabMesec.Name = "lRabMesec";
      this.lRabMesec.Size = new Size( 101, 13 );
      this.lRabMesec.TabIndex = 10;
      this.lRabMesec.Text = "Септември, 2006г.";
      this.lRabMesec.TextAlign = ContentAlignment.MiddleRight;
      // 
      // lIme
      // 
      this.lIme.Location = new Point( 74, 47 );
      this.lIme.Name = "lIme";
      this.lIme.Size = new Size( 353, 13 );
      this.lIme.TabIndex = 9;
      this.lIme.Text = "Име";
      // 
      // lDlajnost
      // 
      this.lDlajnost.Location = new Point( 257, 19 );
      this.lDlajnost.Name = "lDlajnost";
      this.lDlajnost.Size = new Size( 373, 13 );
      this.lDlajnost.TabIndex = 8;
      this.lDlajnost.Text = "Работник";
      // 
      // lSlNo
      // 
      this.lSlNo.AutoSize = true;
      this.lSlNo.Location = new Point( 90, 19 );
      this.lSlNo.Name = "lSlNo";
      this.lSlNo.Size = new Size( 0, 13 );
      this.lSlNo.TabIndex = 7;
      // 
      // sRabMesec
      // 
      sRabMesec.AutoSize = true;
      sRabMesec.Location = new Point( 433, 47 );
      sRabMesec.Name = "sRabMesec";
      sRabMesec.Size = new Size( 90, 13 );
      sRabMesec.TabIndex = 6;
      sRabMesec.Text = "Работен месец: ";
      // 
      // sDlyjnost
      // 
      sDlyjnost.AutoSize = true;
      sDlyjnost.Location = new Point( 188, 19 );
      sDlyjnost.Name = "sDlyjnost";
      sDlyjnost.Size = new Size( 63, 13 );
      sDlyjnost.TabIndex = 5;
      sDlyjnost.Text = "Длъжност:";
      // 
      // sSlujNo
      // 
      sSlujNo.AutoSize = true;
      sSlujNo.Location = new Point( 10, 19 );
      sSlujNo.Name = "sSlujNo";
      sSlujNo.Size = new Size( 74, 13 );
      sSlujNo.TabIndex = 1;
      sSlujNo.Text = "Служебен №:";
      // 
      // sIme
      // 
      sIme.AutoSize = true;
      sIme.Location = new Point( 10, 47 );
      sIme.Name = "sIme";
      sIme.Size = new Size( 58, 13 );
      sIme.TabIndex = 2;
      sIme.Text = "Досие на:";
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new Point( 122, 3 );
      label1.Name = "label1";
      label1.Size = new Size( 74, 13 );
      label1.TabIndex = 28;
      label1.Text = "ОТСЪСТВИЯ";
      // 
      // panel2
      // 
      panel2.BorderStyle = BorderStyle.Fixed3D;
      panel2.Controls.Add( this.lOtrDni );
      panel2.Controls.Add( label6 );
      panel2.Controls.Add( this.cbOtsastviq );
      panel2.Controls.Add( label1 );
      panel2.Controls.Add( this.lbOtsastviq );
      panel2.Location = new Point( 286, 88 );
      panel2.Name = "panel2";
      panel2.Size = new Size( 344, 187 );
      panel2.TabIndex = 30;
      // 
      // lOtrDni
      // 
      this.lOtrDni.AutoSize = true;
      this.lOtrDni.Location = new Point( 100, 51 );
      this.lOtrDni.Name = "lOtrDni";
      this.lOtrDni.Size = new Size( 19, 13 );
      this.lOtrDni.TabIndex = 31;
      this.lOtrDni.Text = "20";
      // 
      // label6
      // 
      label6.AutoSize = true;
      label6.Location = new Point( 3, 51 );
      label6.Name = "label6";
      label6.Size = new Size( 91, 13 );
      label6.TabIndex = 30;
      label6.Text = "Отработени дни:";
      // 
      // cbOtsastviq
      // 
      this.cbOtsastviq.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbOtsastviq.Font = new Font( "Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
      this.cbOtsastviq.FormattingEnabled = true;
      this.cbOtsastviq.Location = new Point( 3, 19 );
      this.cbOtsastviq.Name = "cbOtsastviq";
      this.cbOtsastviq.Size = new Size( 334, 22 );
      this.cbOtsastviq.TabIndex = 29;
      // 
      // lbOtsastviq
      // 
      this.lbOtsastviq.Font = new Font( "Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 204 ) ) );
      this.lbOtsastviq.FormattingEnabled = true;
      this.lbOtsastviq.ItemHeight = 14;
      this.lbOtsastviq.Location = new Point( 3, 74 );
      this.lbOtsastviq.Name = "lbOtsastviq";
      this.lbOtsastviq.SelectionMode = SelectionMode.MultiExtended;
      this.lbOtsastviq.Size = new Size( 334, 102 );
      this.lbOtsastviq.TabIndex = 27;
      this.lbOtsastviq.SelectedIndexChanged += new EventHandler( this.lbOtsastviq_SelectedIndexChanged );
      // 
      // pPeriod
      // 
      pPeriod.BorderStyle = BorderStyle.Fixed3D;
      pPeriod.Controls.Add( this.dtpOt );
      pPeriod.Controls.Add( this.dtpDo );
      pPeriod.Controls.Add( this.eOt );
      pPeriod.Controls.Add( this.eDo );
      pPeriod.Controls.Add( this.bPrisastva );
      pPeriod.Controls.Add( this.bOtsastva );
      pPeriod.Controls.Add( label2 );
      pPeriod.Controls.Add( label4 );
      pPeriod.Location = new Point( 9, 282 );
      pPeriod.Name = "pPeriod";
      pPeriod.Size = new Size( 270, 63 );
      pPeriod.TabIndex = 31;
      // 
      // dtpOt
      // 
      this.dtpOt.Format = DateTimePickerFormat.Short;
      this.dtpOt.Location = new Point( 132, 5 );
      this.dtpOt.Name = "dtpOt";
      this.dtpOt.Size = new Size( 20, 20 );
      this.dtpOt.TabIndex = 35;
      // 
      // dtpDo
      // 
      this.dtpDo.Format = DateTimePickerFormat.Short;
      this.dtpDo.Location = new Point( 132, 34 );
      this.dtpDo.Name = "dtpDo";
      this.dtpDo.Size = new Size( 20, 20 );
      this.dtpDo.TabIndex = 35;
      // 
      // eOt
      // 
      this.eOt.Location = new Point( 65, 5 );
      this.eOt.Name = "eOt";
      this.eOt.Size = new Size( 68, 20 );
      this.eOt.TabIndex = 34;
      // 
      // eDo
      // 
      this.eDo.Location = new Point( 65, 34 );
      this.eDo.Name = "eDo";
      this.eDo.Size = new Size( 68, 20 );
      this.eDo.TabIndex = 34;
      // 
      // bPrisastva
      // 
      this.bPrisastva.Location = new Point( 173, 32 );
      this.bPrisastva.Name = "bPrisastva";
      this.bPrisastva.Size = new Size( 75, 23 );
      this.bPrisastva.TabIndex = 5;
      this.bPrisastva.Text = "Присъства";
      this.bPrisastva.UseVisualStyleBackColor = true;
      this.bPrisastva.Click += new EventHandler( this.bPrisastva_Click );
      // 
      // bOtsastva
      // 
      this.bOtsastva.DialogResult = DialogResult.Cancel;
      this.bOtsastva.Location = new Point( 173, 3 );
      this.bOtsastva.Name = "bOtsastva";
      this.bOtsastva.Size = new Size( 75, 23 );
      this.bOtsastva.TabIndex = 4;
      this.bOtsastva.Text = "Отсъства";
      this.bOtsastva.UseVisualStyleBackColor = true;
      this.bOtsastva.Click += new EventHandler( this.bOtsastva_Click );
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new Point( 27, 37 );
      label2.Name = "label2";
      label2.Size = new Size( 28, 13 );
      label2.TabIndex = 1;
      label2.Text = "До: ";
      // 
      // label4
      // 
      label4.AutoSize = true;
      label4.Location = new Point( 27, 8 );
      label4.Name = "label4";
      label4.Size = new Size( 26, 13 );
      label4.TabIndex = 0;
      label4.Text = "От: ";
      // 
      // panel3
      // 
      panel3.BorderStyle = BorderStyle.Fixed3D;
      panel3.Controls.Add( this.bZapoved );
      panel3.Controls.Add( this.lKraiOts );
      panel3.Controls.Add( this.lNachaloOts );
      panel3.Controls.Add( label5 );
      panel3.Controls.Add( label3 );
      panel3.Location = new Point( 286, 282 );
      panel3.Name = "panel3";
      panel3.Size = new Size( 344, 63 );
      panel3.TabIndex = 32;
      // 
      // bZapoved
      // 
      this.bZapoved.Enabled = false;
      this.bZapoved.Location = new Point( 262, 34 );
      this.bZapoved.Name = "bZapoved";
      this.bZapoved.Size = new Size( 75, 23 );
      this.bZapoved.TabIndex = 4;
      this.bZapoved.Text = "Заповед";
      this.bZapoved.UseVisualStyleBackColor = true;
      this.bZapoved.Click += new EventHandler( this.bZapoved_Click );
      // 
      // lKraiOts
      // 
      this.lKraiOts.AutoSize = true;
      this.lKraiOts.Location = new Point( 186, 37 );
      this.lKraiOts.Name = "lKraiOts";
      this.lKraiOts.Size = new Size( 10, 13 );
      this.lKraiOts.TabIndex = 3;
      this.lKraiOts.Text = "-";
      // 
      // lNachaloOts
      // 
      this.lNachaloOts.AutoSize = true;
      this.lNachaloOts.Location = new Point( 186, 9 );
      this.lNachaloOts.Name = "lNachaloOts";
      this.lNachaloOts.Size = new Size( 10, 13 );
      this.lNachaloOts.TabIndex = 2;
      this.lNachaloOts.Text = "-";
      // 
      // label5
      // 
      label5.AutoSize = true;
      label5.Location = new Point( 86, 37 );
      label5.Name = "label5";
      label5.Size = new Size( 73, 13 );
      label5.TabIndex = 1;
      label5.Text = "Крайна дата:";
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new Point( 86, 8 );
      label3.Name = "label3";
      label3.Size = new Size( 79, 13 );
      label3.TabIndex = 0;
      label3.Text = "Начална дата:";
      // 
      // bTyrsene
      // 
      this.bTyrsene.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
      this.bTyrsene.Location = new Point( 378, 351 );
      this.bTyrsene.Name = "bTyrsene";
      this.bTyrsene.Size = new Size( 80, 23 );
      this.bTyrsene.TabIndex = 36;
      this.bTyrsene.Text = "Търсене";
      this.bTyrsene.UseVisualStyleBackColor = true;
      this.bTyrsene.Click += new EventHandler( this.bTyrsene_Click );
      // 
      // bPredishen
      // 
      this.bPredishen.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
      this.bPredishen.FlatStyle = FlatStyle.System;
      this.bPredishen.Location = new Point( 550, 351 );
      this.bPredishen.Name = "bPredishen";
      this.bPredishen.Size = new Size( 80, 23 );
      this.bPredishen.TabIndex = 35;
      this.bPredishen.Text = "< Предишен";
      this.bPredishen.UseVisualStyleBackColor = true;
      this.bPredishen.Click += new EventHandler( this.bPredishen_Click );
      // 
      // bSledvasht
      // 
      this.bSledvasht.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
      this.bSledvasht.FlatStyle = FlatStyle.System;
      this.bSledvasht.Location = new Point( 550, 380 );
      this.bSledvasht.Name = "bSledvasht";
      this.bSledvasht.Size = new Size( 80, 23 );
      this.bSledvasht.TabIndex = 34;
      this.bSledvasht.Text = "Следващ >";
      this.bSledvasht.UseVisualStyleBackColor = true;
      this.bSledvasht.Click += new EventHandler( this.bSledvasht_Click );
      // 
      // bZatvori
      // 
      this.bZatvori.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
      this.bZatvori.BackgroundImageLayout = ImageLayout.None;
      this.bZatvori.DialogResult = DialogResult.Cancel;
      this.bZatvori.FlatStyle = FlatStyle.System;
      this.bZatvori.Location = new Point( 12, 380 );
      this.bZatvori.Name = "bZatvori";
      this.bZatvori.Size = new Size( 80, 23 );
      this.bZatvori.TabIndex = 33;
      this.bZatvori.Text = "Затвори";
      this.bZatvori.UseVisualStyleBackColor = true;
      this.bZatvori.Click += new EventHandler( this.bZatvori_Click );
      // 
      // bPOMG
      // 
      this.bPOMG.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
      this.bPOMG.Location = new Point( 464, 380 );
      this.bPOMG.Name = "bPOMG";
      this.bPOMG.Size = new Size( 80, 23 );
      this.bPOMG.TabIndex = 38;
      this.bPOMG.Text = "ПОМГ";
      this.bPOMG.UseVisualStyleBackColor = true;
      this.bPOMG.Click += new EventHandler( this.bPOMG_Click );
      // 
      // bStariSumi
      // 
      this.bStariSumi.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
      this.bStariSumi.Location = new Point( 378, 380 );
      this.bStariSumi.Name = "bStariSumi";
      this.bStariSumi.Size = new Size( 80, 23 );
      this.bStariSumi.TabIndex = 37;
      this.bStariSumi.Text = "Стари Суми";
      this.bStariSumi.UseVisualStyleBackColor = true;
      this.bStariSumi.Click += new EventHandler( this.bStariSumi_Click );
      // 
      // bDopPril
      // 
      this.bDopPril.Location = new Point( 464, 351 );
      this.bDopPril.Name = "bDopPril";
      this.bDopPril.Size = new Size( 80, 23 );
      this.bDopPril.TabIndex = 39;
      this.bDopPril.Text = "Доп. прил.";
      this.bDopPril.UseVisualStyleBackColor = true;
      this.bDopPril.Click += new EventHandler( this.bDopPril_Click );
      // 
      // bHelp
      // 
      this.bHelp.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
      this.bHelp.Font = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 204 ) ) );
      this.bHelp.Location = new Point( 12, 351 );
      this.bHelp.Name = "bHelp";
      this.bHelp.Size = new Size( 23, 23 );
      this.bHelp.TabIndex = 40;
      this.bHelp.Text = "?";
      this.bHelp.UseVisualStyleBackColor = true;
      this.bHelp.Click += new EventHandler( this.bHelp_Click );
      // 
      // hlpOtsastviq
      // 
      this.hlpOtsastviq.HelpNamespace = "Zaplati.chm";
      // 
      // ckOtsastviq
      // 
      this.ckOtsastviq.Location = new Point( 6, 86 );
      this.ckOtsastviq.Name = "ckOtsastviq";
      this.ckOtsastviq.rabSedm = 5;
      this.ckOtsastviq.rejim = 1;
      this.ckOtsastviq.Size = new Size( 278, 195 );
      this.ckOtsastviq.TabIndex = 8;
      // 
      // FrmOtsastviq
      // 
      this.AutoScaleDimensions = new SizeF( 6F, 13F );
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.bZatvori;
      this.ClientSize = new Size( 642, 415 );
      this.Controls.Add( this.bHelp );
      this.Controls.Add( this.bDopPril );
      this.Controls.Add( this.bPOMG );
      this.Controls.Add( this.bStariSumi );
      this.Controls.Add( this.bTyrsene );
      this.Controls.Add( this.bPredishen );
      this.Controls.Add( this.bSledvasht );
      this.Controls.Add( this.bZatvori );
      this.Controls.Add( panel3 );
      this.Controls.Add( pPeriod );
      this.Controls.Add( panel2 );
      this.Controls.Add( this.ckOtsastviq );
      this.Controls.Add( panel1 );
      this.FormBorderStyle = FormBorderStyle.Fixed3D;
      this.hlpOtsastviq.SetHelpKeyword( this, "20" );
      this.hlpOtsastviq.SetHelpNavigator( this, HelpNavigator.TopicId );
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.Name = "FrmOtsastviq";
      this.hlpOtsastviq.SetShowHelp( this, true );
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Отсъствия";
      this.Load += new EventHandler( this.FrmOtsastviq_Load );
      this.Activated += new EventHandler( this.FrmOtsastviq_Activated );
      this.KeyDown += new KeyEventHandler( this.FrmOtsastviq_KeyDown );
      panel1.ResumeLayout( false );
      panel1.PerformLayout();
      panel2.ResumeLayout( false );
      panel2.PerformLayout();
      pPeriod.ResumeLayout( false );
      pPeriod.PerformLayout();
      panel3.ResumeLayout( false );
      panel3.PerformLayout();
      this.ResumeLayout( false );
    }

    /// <summary>
    /// Text boxes display the picker values through DataToString. PopalniCB must run before
    /// ZarediDanni, because PopalniSpisakOtsastviq looks each entry's code up in the combo items
    /// and stops with a message if a code is not found.
    /// </summary>
    private void FrmOtsastviq_Load( object sender, EventArgs e )
    {
      eOt.DataBindings.Add( "Text", dtpOt, "Value" ).Format += new ConvertEventHandler( DataToString );
      eDo.DataBindings.Add( "Text", dtpDo, "Value" ).Format += new ConvertEventHandler( DataToString );

      // Both pickers start at the working month, so a new range defaults to that day.
      dtpOt.Value = dtpDo.Value = Global.rabMesec;

      kad = null;

      PopalniCB();
      ZarediDanni();
    }

    /// <summary>
    /// Refills the combo from the PeroCollection of this pay-item kind. Other methods read the
    /// first three characters of each item as its code, right-aligned.
    /// </summary>
    public void PopalniCB()
    {
      cbOtsastviq.Items.Clear();

      PeroCollection nachisl = new PeroCollection( TipPeroCollection.otsastviq );

			nachisl.PopalniSpisak( cbOtsastviq.Items );
    }

    /// <summary>
    /// Rebuilds all per-employee state from Global: button availability, form title, kad, the
    /// calendar, and the sorted arrOts/arrOtsKod. It then fills the header labels and the list box.
    /// It runs on load, on activation, after navigation and after every save in bOtsastva_Click.
    /// </summary>
    private void ZarediDanni()
    {
      arrOts = new List<DanniOtsastvie>();
      arrOtsKod = new List<int>();

      // Editing and navigation are only possible when an employee is selected.
      bool pravaW = Global.CurrentKadIx >= 0;

      bOtsastva.Enabled = pravaW;
      bPrisastva.Enabled = pravaW;
      bStariSumi.Enabled = pravaW && Global.prava.SSOtvarqne;
      bPredishen.Enabled = pravaW;
      bSledvasht.Enabled = pravaW;
      bTyrsene.Enabled = pravaW;
			bPOMG.Enabled = pravaW;
      bDopPril.Enabled = pravaW;
			// Only a selection in the list box can enable this button again.
			bZapoved.Enabled = false;
			
      if ( Global.kad.IsUvo() && Global.kadList.Count > 0 )
			{
        // For a dismissed employee, pol == 2 selects the other title wording.
        if ( Global.kad[0].pol == 2 )
          Text = "Отсъствия - (Уволненa)";
        else
          Text = "Отсъствия (Уволнен)";
			}
			else
				Text = "Отсъствия";

			// No current employee: clear the display and leave kad null so that the click handlers
			// do nothing.
			if ( Global.CurrentKadIx < 0 )
				{
					lbOtsastviq.Items.Clear();
					lSlNo.Text = lIme.Text = lDlajnost.Text = "";
					lRabMesec.Text = Global.rabMesec.ToString( "MMM,yyyyг." );

					kad = null;

					return;
				}

			int i, j;
			// When dismissed employees are shown, Previous and Next depend only on the position in
			// kadList. Otherwise each button is enabled only if a neighbour in that direction is
			// not IsUvo for the working month. Example: current index 3, indices 0 to 2 all IsUvo,
			// so Previous stays disabled.
			if ( Global.appSettings.pokajiUvolneni > 0 )
			{
				if (Global.CurrentKadIx == 0)
					bPredishen.Enabled = false;
				else
					bPredishen.Enabled = true;

				if (Global.CurrentKadIx == Global.kadList.Count - 1)
					bSledvasht.Enabled = false;
				else
					bSledvasht.Enabled = true;
			}
			else
			{
				bPredishen.Enabled = false;
				for ( i = Global.CurrentKadIx; i > 0; i-- )
					if ( !KadarCollection.IsUvo( Global.kadList[i - 1].kadID, Global.rabMesec ) )
					{
						bPredishen.Enabled = true;
						break;
					}

				bSledvasht.Enabled = false;
				for ( j = Global.CurrentKadIx; j < Global.kadList.Count - 1; j++ )
					if ( !KadarCollection.IsUvo( Global.kadList[j + 1].kadID, Global.rabMesec ) )
					{
						bSledvasht.Enabled = true;
						break;
					}
			}

			kad = Global.kad;
			// Snapshot of the worked-days string loaded into the calendar.
			string tStr = kad.otraboteniDni;

			// If the calendar cannot switch to the working month, treat the employee as
			// unavailable: clear the labels, disable the per-employee buttons and drop kad.
			if (!ckOtsastviq.SmeniMesec(Global.rabMesec, tStr, -1))
			{
				lbOtsastviq.Items.Clear();
				lSlNo.Text = lIme.Text = lDlajnost.Text = "";
				lRabMesec.Text = Global.rabMesec.ToString("MMM,yyyyг.");
				bStariSumi.Enabled = bPOMG.Enabled = bDopPril.Enabled = false;

				kad = null; 
				return;
			}

			// Insertion sort by otData across every stored entry of every code. A new entry goes
			// before the first entry with a later start; otherwise it is appended, so equal start
			// dates keep their load order. Example: starts 5 and 12 already listed; a start of 8
			// goes to index 1, and a start of 20 is appended when m reaches the last index. count
			// is read before the loop, so one append ends the scan.
			for ( int k = 0; k < kad.schet[0].otsastviq.Count; k++ )
        for ( byte b = 0; b < ((Otsastvie)kad.schet[0].otsastviq[k]).broi; b++ )
				{
          if ( arrOts.Count == 0 )
					{
            arrOts.Add( ((Otsastvie)kad.schet[0].otsastviq[k])[b] );
						arrOtsKod.Add( kad.schet[0].otsastviq[k].kodPero );
					}
					else
					{
						int count = arrOts.Count;
						for( int m = 0; m < count; m++ )
						{
              if ( arrOts[m].otData > ((Otsastvie)kad.schet[0].otsastviq[k])[b].otData )
							{
                arrOts.Insert( m, ((Otsastvie)kad.schet[0].otsastviq[k])[b] );
								arrOtsKod.Insert( m, kad.schet[0].otsastviq[k].kodPero );
								break;
							}
							else if( m == arrOts.Count - 1 )
							{
                arrOts.Add( ((Otsastvie)kad.schet[0].otsastviq[k])[b] );
								arrOtsKod.Add( kad.schet[0].otsastviq[k].kodPero );
							}
						}
					}
				}

			// Worked days from day 1 to the last day of the month shown on the calendar.
			lOtrDni.Text = kad.GetOtrDni( 1, DateTime.DaysInMonth( ckOtsastviq.mesec.Year, ckOtsastviq.mesec.Month ) ).ToString();

			PokajiDanniSlujitel();

			PopalniSpisakOtsastviq();
		}

    /// <summary>
    /// Header labels come from the first record of kad.
    /// </summary>
    private void PokajiDanniSlujitel()
		{
			lSlNo.Text = kad[0].slNo;
			lDlajnost.Text = kad[0].dlajnost.ime;
			lIme.Text = kad[0].ime;
			lRabMesec.Text = Global.rabMesec.ToString( "MMM, yyyyг." );
		}

		/// <summary>
		/// Format handler for the two text-box bindings; it converts only when a string is
		/// requested, so other conversions keep the raw DateTime.
		/// </summary>
		private void DataToString( object sender, ConvertEventArgs e )
		{
      if ( e.DesiredType != typeof( string ) )
        return;

      e.Value = ((DateTime)e.Value).ToString( "dd-MM-yyyyг." );
		}

		private void bZatvori_Click( object sender, EventArgs e )
		{
			Close();
		}

    /// <summary>
    /// Adds a range of the selected code from dtpOt to dtpDo. It finds an entry of the same code
    /// that the new range continues, asks the type-specific dialog for details where the type has
    /// one, clears the range with Prisastvie, then extends that earlier entry or inserts a new one
    /// in date order. Finally it saves through ObnoviSchetovodna, reloads, and warns when day
    /// limits are exceeded. Cancelling a dialog returns before anything is changed.
    /// </summary>
    private void bOtsastva_Click( object sender, EventArgs e )
		{
			if ( kad == null )
				return;

			if ( cbOtsastviq.SelectedIndex == -1 )
			{
				MessageBox.Show( this, "Не сте избрали отсъствие!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				cbOtsastviq.Focus();
				return;
			}

			// The code is the first three characters of the combo text, trimmed; for example "  7"
			// gives 7.
			int kodPero = int.Parse( cbOtsastviq.Text.Remove( 3 ).Trim() );
			Pero pero = new Pero( kodPero, true );

			// The two types t20 and t23 cannot be entered until at least one Prinositel exists.
			if ( Prinositel.BroiPrinositeli() < 1 )
			{
				if ( pero.tipPero == TIP_PERO.t20_BOLN_TYPE || pero.tipPero == TIP_PERO.t23_BREMIR_TYPE )
				{
					MessageBox.Show( this, "За да въвеждате болнични първо въведете необходимата информация в Параметри->Данни работодател->Приносител.", "Няма въведен приносител!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return;
				}
			}

			// The range must touch the working month. A start after its last day is rejected, and
			// so is an end before Global.rabMesec. A range that starts in the previous month and
			// ends inside this one is accepted.
			if ( dtpOt.Value > new DateTime( Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth( Global.rabMesec.Year, Global.rabMesec.Month ) ) ||
				dtpDo.Value < Global.rabMesec )
			{
				MessageBox.Show( this, "Невалиден период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				eOt.Focus();
				return;
			}

			// A reversed range is collapsed to the single start day.
			if ( dtpDo.Value < dtpOt.Value )
				dtpDo.Value = dtpOt.Value;

			// Kept so that the calendar can be restored at the end if saving fails.
			string tStr = kad.otraboteniDni; // copie

			// Predishen is the last entry of the same code that starts before the new range and
			// ends no earlier than the day before it, so the new range directly continues or
			// overlaps it. Example: an existing entry of days 1 to 10 and a new start on day 11
			// match because 10 >= 10. NachaloPB inherits that entry's nachaloParvBoln.
			int Predishen = -1;
			DateTime NachaloPB = dtpOt.Value;

			for ( int i = 0; i < arrOts.Count; i++ )
				if ( arrOts[i].otData < dtpOt.Value && arrOts[i].doData >= dtpOt.Value.AddDays( -1 ) && 
					arrOtsKod[i] == kodPero )
				{
					NachaloPB = arrOts[i].nachaloParvBoln;
					Predishen = i;
				}

			// Types t22, t24 and t28 carry no start-of-first-period date; only t24 asks for
			// details through a dialog.
			if ( pero.tipPero == TIP_PERO.t22_GLD23G_TYPE || pero.tipPero == TIP_PERO.t24_GLD2G_TYPE || pero.tipPero == TIP_PERO.t28_ABSINFO_TYPE )
			{
				DanniOtsastvie danni = new DanniOtsastvie( Konstanti.NullDate, dtpOt.Value, dtpDo.Value );

				if ( pero.tipPero == TIP_PERO.t24_GLD2G_TYPE )
				{
					danni.dnevnikZapis.tipDokument = new TipDokument( 2 ); // 2 - Служебна бележка за отсъствия
					Otsastvie otsastvie = new Tip24( pero.peroId, kad.schet[0] );
					if ( otsastvie.PokajiDialog( danni, this ) != DialogResult.OK )
						return;
				}

				// Prisastvie can remove or shift entries, so the continued entry is kept by
				// reference and found again by IndexOf afterwards; it becomes -1 if it was
				// removed.
				DanniOtsastvie predDanni = Predishen >= 0 ? arrOts[Predishen] : null;
				Prisastvie( dtpOt.Value, dtpDo.Value );
				Predishen = predDanni == null ? -1 : arrOts.IndexOf( predDanni );
				ckOtsastviq.OpredeliDni( danni.otData, danni.doData, kodPero );
				kad.SetOtrDni( ckOtsastviq.MesecDni );
				danni.dniMes = kad.GetDniOtsastvie( danni.otData, danni.doData, kodPero );

				if ( arrOts.Count == 0 )
				{
					arrOts.Add( danni );
					arrOtsKod.Add( kodPero );
				}
				else
				{
					// A surviving predecessor is extended to the new end instead of adding a
					// second entry; otherwise the new entry goes before the first entry that
					// starts later.
					if ( Predishen >= 0 )
					{
						arrOts[Predishen].doData = danni.doData;
						arrOts[Predishen].dniMes = kad.GetDniOtsastvie( arrOts[Predishen].otData, arrOts[Predishen].doData, kodPero );
					}
					else
					{
						int pos = 0;
						for (pos = 0; pos < arrOts.Count; pos++)
						{
							if (arrOts[pos].otData > danni.otData)
								break;
						}
						arrOts.Insert(pos, danni);
						arrOtsKod.Insert(pos, kodPero);
					}
				}
			}
			else if(pero.tipPero == TIP_PERO.t20_BOLN_TYPE || pero.tipPero == TIP_PERO.t21_TZ_TYPE || pero.tipPero == TIP_PERO.t23_BREMIR_TYPE ||
				pero.tipPero == TIP_PERO.t25_BOLNR_TYPE || pero.tipPero == TIP_PERO.t26_BOLN26_TYPE || pero.tipPero == TIP_PERO.t27_BOLN27_TYPE)
			{
				// A range that starts on day 1 may continue one from the previous month. The query
				// looks for the same pay item in the previous month's records with date1 on or
				// after that month's last day. If a row comes back, its date1 becomes NachaloPB.
				// Database errors are shown and NachaloPB keeps its earlier value.
				if ( dtpOt.Value.Day == 1 )
				{
					SqlConnection cn = new SqlConnection( Global.strPredprConn );
					SqlCommand cmd = new SqlCommand();
					cmd.Connection = cn;
					DateTime tDate = Global.rabMesec.AddMonths( -1 );
					cmd.CommandText = "select date1 from schet_pera where pero_id = @peroId and date1 >= @date1" +
						" and schet_id in (select schet_id from schetovodna where kad_id = @kadId and rab_mesec = @rabMesec)";
					cmd.Parameters.AddWithValue( "@peroId", pero.peroId );
					cmd.Parameters.AddWithValue( "@date1", new DateTime( tDate.Year, tDate.Month, DateTime.DaysInMonth( tDate.Year, tDate.Month ) ) );
					cmd.Parameters.AddWithValue( "@kadId", kad.kadID );
					cmd.Parameters.AddWithValue( "@rabMesec", Global.rabMesec.AddMonths( -1 ).Date );
					try
					{
						cn.Open();
						object nachaloPBObj = cmd.ExecuteScalar();
						if ( nachaloPBObj != null )
							NachaloPB = DateTime.Parse( nachaloPBObj.ToString() );
					}
					catch ( Exception ex )
					{
						MessageBox.Show( this, ex.Message, "FrmOtsastviq::bOtsastva_Click", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
					finally
					{
						cn.Close();
					}
				}

				DanniOtsastvie danniOts = new DanniOtsastvie( NachaloPB, dtpOt.Value, dtpDo.Value );
				danniOts.dnevnikZapis.dataBoln = dtpOt.Value;
				danniOts.dnevnikZapis.prilKodove = "18;";

				// Type t23 uses the Tip23 dialog; every other type in this branch uses Tip20.
				Tip20 otsastvie;
				if (pero.tipPero == TIP_PERO.t23_BREMIR_TYPE)
					otsastvie = new Tip23(pero.peroId, kad.schet[0]);
				else
					otsastvie = new Tip20(pero.peroId, kad.schet[0]);

				if ( otsastvie.PokajiDialog( danniOts, this ) == DialogResult.OK )
				{
					if ( Global.rabMesec.Year >= 2007 )
						danniOts.dnevnikZapis.kadID =  (int)Global.kad.kadID;

					// Same re-finding of the predecessor across Prisastvie as in the branch above.
					DanniOtsastvie predDanni = Predishen >= 0 ? arrOts[Predishen] : null;
					Prisastvie( dtpOt.Value, dtpDo.Value );
					Predishen = predDanni == null ? -1 : arrOts.IndexOf( predDanni );
					ckOtsastviq.OpredeliDni( danniOts.otData, danniOts.doData, kodPero );

					// With an empty list the new entry is the only one. If the dialog set t25, a
					// separate entry of code t25kod is split off, starting at nachaloParvBoln, and
					// it takes over the employer percentage when that lies in 1 to 100.
					if ( arrOts.Count == 0 )
					{
						arrOts.Add( danniOts );
						arrOtsKod.Add( kodPero );

						if (otsastvie.t25 == true)
            {
              // Първи ден като за Болничен
							DanniOtsastvie danniT25 = new DanniOtsastvie(danniOts.nachaloParvBoln, danniOts.nachaloParvBoln, danniOts.nachaloParvBoln);
							danniT25.dnevnikZapis = danniOts.dnevnikZapis;
							if (danniOts.procentRabotodatel > 0 && danniOts.procentRabotodatel <= 100)
							{
								danniT25.procentRabotodatel = danniOts.procentRabotodatel;
								danniOts.procentRabotodatel = 0;
							}

							// Намираме дните в графика от първия ден до края на месеца
              int daysInMonth = DateTime.DaysInMonth( danniT25.otData.Year, danniT25.otData.Month );
              // rabDni counts the schedule's working days from the first day of the t25 entry to
              // the end of its month.
              int rabDni = new Grafik( (int)kad.kadID, danniT25.otData ).RabDniPeriod( danniT25.otData.Day, daysInMonth ); // от дните в графика
							int broiDni = 0;
							int dni = 0;
							string[] arrStr;
							// Three cases set where the t25 entry may end. If it stays in one
							// month, or starts in the working month with enough working days, it
							// is counted on this month's worked-days string. If it starts in the
							// working month but runs short, counting goes on in the next month's
							// schedule from its first day. If it starts before the working month,
							// counting resumes on the working month's first day with the days left
							// over.
							if (danniT25.otData.Month == danniOts.doData.Month && danniT25.otData.Year == danniOts.doData.Year ||
								rabDni >= otsastvie.t25dni && danniT25.otData >= Global.rabMesec)
							{
                // намираме графика до края на месеца
								arrStr = kad.otraboteniDni.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
								broiDni = otsastvie.t25dni;
							}
              else if (danniT25.otData >= Global.rabMesec)
              {
                // Namirame grafika za sledvasht mesez
                Grafik grafikNsled = new Grafik((int)kad.kadID, danniT25.otData.AddMonths(1));
                arrStr = grafikNsled.grafikDniMasiv;
                broiDni = otsastvie.t25dni - rabDni;

                danniT25.doData = new DateTime(danniT25.doData.Year, danniT25.doData.Month, daysInMonth).AddDays(1);
              }
              else
							{
								broiDni = otsastvie.t25dni - rabDni;
								arrStr = kad.otraboteniDni.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
								if (broiDni > 0)
									danniT25.doData = Global.rabMesec;
							}

							// Коригиране DanniT25.DoData според otraboteni dni v grafika
							if (broiDni > 0)
							{
								// Days marked with "-" or "=" do not count, so each one lengthens
								// the span. Example: t25dni = 3 starting on a day whose next two
								// days are unmarked ends two days later; if one of those days is
								// marked, it ends one day later still. The entry never extends
								// past danniOts.doData.
								if (arrStr[danniT25.doData.Day - 1].Contains("-") ||
									 arrStr[danniT25.doData.Day - 1].Contains("="))
									broiDni++;
								while (dni < broiDni - 1 && danniT25.doData < danniOts.doData)
								{
									danniT25.doData = danniT25.doData.AddDays(1);
									if (arrStr[danniT25.doData.Day - 1].Contains("-") ||
										arrStr[danniT25.doData.Day - 1].Contains("="))
										broiDni++;
									dni++;
								}
							}

							// If the t25 entry covers the whole new range, the new entry is
							// dropped and only the t25 entry remains.
							if (danniT25.doData == danniOts.doData)
							{
								arrOts.Clear();
								arrOtsKod.Clear();
							}

							// Dobavq DanniT25
							if (!(danniT25.otData < Global.rabMesec) || broiDni != 0)
							{
								arrOts.Insert(0, danniT25);
								arrOtsKod.Insert(0, otsastvie.t25kod);
								ckOtsastviq.OpredeliDni( danniT25.otData, danniT25.doData, otsastvie.t25kod );
							}
						}
					}
					else
					{
						// The continued entry is extended only for non-t25 entries whose
						// dnevnikZapis equals the dialog's; otherwise the entry is inserted in
						// date order.
						if (Predishen >= 0 && otsastvie.t25 == false && arrOts[Predishen].dnevnikZapis.Equals(danniOts.dnevnikZapis))
						{
							arrOts[Predishen].doData = danniOts.doData;
						}
						else
						{
							int pos = 0;
							for (pos = 0; pos < arrOts.Count; pos++)
							{
								if (arrOts[pos].otData > danniOts.otData)
									break;
							}
							arrOts.Insert(pos, danniOts);
							arrOtsKod.Insert(pos, kodPero);

							if (otsastvie.t25 == true)
              {
                // Първи ден като за Болничен
                DanniOtsastvie danniT25 = new DanniOtsastvie(danniOts.nachaloParvBoln, danniOts.nachaloParvBoln, danniOts.nachaloParvBoln);
                danniT25.dnevnikZapis = danniOts.dnevnikZapis;
                if (danniOts.procentRabotodatel > 0 && danniOts.procentRabotodatel <= 100)
                {
                  danniT25.procentRabotodatel = danniOts.procentRabotodatel;
                  danniOts.procentRabotodatel = 0;
                }

                // Намираме дните в графика от първия ден до края на месеца
                int daysInMonth = DateTime.DaysInMonth(danniT25.otData.Year, danniT25.otData.Month);
                // Same span calculation as for the empty list, but the t25 entry is inserted at
                // the same position as the entry it was split from, and it replaces that entry
                // when it covers it fully.
                int rabDni = new Grafik((int)kad.kadID, danniT25.otData).RabDniPeriod(danniT25.otData.Day, daysInMonth); // от дните в графика
                int broiDni = 0;
                int dni = 0;
                string[] arrStr;
                if (danniT25.otData.Month == danniOts.doData.Month && danniT25.otData.Year == danniOts.doData.Year ||
                  rabDni >= otsastvie.t25dni && danniT25.otData >= Global.rabMesec)
                {
                  // намираме графика до края на месеца
                  arrStr = kad.otraboteniDni.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                  broiDni = otsastvie.t25dni;
                }
                else if (danniT25.otData >= Global.rabMesec)
                {
                  // Namirame grafika za sledvasht mesez
                  Grafik grafikNsled = new Grafik((int)kad.kadID, danniT25.otData.AddMonths(1));
                  arrStr = grafikNsled.grafikDniMasiv;
                  broiDni = otsastvie.t25dni - rabDni;

                  danniT25.doData = new DateTime(danniT25.doData.Year, danniT25.doData.Month, daysInMonth).AddDays(1);
                }
                else
                {
                  broiDni = otsastvie.t25dni - rabDni;
                  arrStr = kad.otraboteniDni.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                  if (broiDni > 0)
                    danniT25.doData = Global.rabMesec;
                }

                // Коригиране DanniT25.DoData според otraboteni dni v grafika
                if (broiDni > 0 && (arrStr[danniT25.doData.Day - 1].Contains("-") ||
                   arrStr[danniT25.doData.Day - 1].Contains("=")))
                  broiDni++;
                while (dni < broiDni - 1 && danniT25.doData < danniOts.doData)
                {
                  danniT25.doData = danniT25.doData.AddDays(1);
                  if (arrStr[danniT25.doData.Day - 1].Contains("-") ||
                    arrStr[danniT25.doData.Day - 1].Contains("="))
                    broiDni++;
                  dni++;
                }

                if (danniT25.doData == danniOts.doData)
                {
                  arrOts.RemoveAt(pos);
                  arrOtsKod.RemoveAt(pos);
                }

                // Dobavq DanniT25
                if (!(danniT25.otData < Global.rabMesec) || broiDni != 0)
                {
                  arrOts.Insert(pos, danniT25);
                  arrOtsKod.Insert(pos, otsastvie.t25kod);
                  ckOtsastviq.OpredeliDni(danniT25.otData, danniT25.doData, otsastvie.t25kod);
                }
              }
						}
					}

					// Worked days and the day count must be refreshed after the calendar marks,
					// because GetDniOtsastvie reads what SetOtrDni stored.
					kad.SetOtrDni( ckOtsastviq.MesecDni );

					if ( Predishen >= 0 && otsastvie.t25 == false && arrOts[Predishen].dnevnikZapis.Equals(danniOts.dnevnikZapis))
					{
						arrOts[Predishen].dniMes = kad.GetDniOtsastvie( arrOts[Predishen].otData, arrOts[Predishen].doData, kodPero );
					}
					else
					{
						danniOts.dniMes = kad.GetDniOtsastvie( danniOts.otData, danniOts.doData, kodPero );
					}
					// The range is recorded on the dnevnikZapis after the dialog has returned.
					danniOts.dnevnikZapis.nachalo = dtpOt.Value;
					danniOts.dnevnikZapis.krai = dtpDo.Value;

          // The extra FrmBolnPril15 dialog opens only when the range starts in the working month
          // and vidBrem is 0.
          if (dtpOt.Value.Month == Global.rabMesec.Month && dtpOt.Value.Year == Global.rabMesec.Year)
          {
            if (danniOts.vidBrem == 0)
            {
              FrmBolnPril15 bolnPril15 = new FrmBolnPril15(danniOts.dnevnikZapis, pero.tipPero);
              bolnPril15.ShowDialog(this);
            }
          }
				}
				else
					return;
			}
      else if(pero.tipPero == TIP_PERO.t11_REDOTP_TYPE)
			{
				// A start-of-first-period date of 1 January 1753 marks "not set"; Prisastvie and
				// the list selection handler test for this same value. Settings are inherited from
				// the continued entry; without one, indexirane defaults to true.
				DanniOtsastvie danniMG = new DanniOtsastvie( new DateTime( 1753, 1, 1 ), dtpOt.Value, dtpDo.Value );
				if ( Predishen >= 0 )
				{
					danniMG.izpolzvaDniMG = arrOts[Predishen].izpolzvaDniMG;
					danniMG.indexirane = arrOts[Predishen].indexirane;
          danniMG.minGodina = arrOts[Predishen].minGodina;
				}
				else
					danniMG.indexirane = true;
        Otsastvie otsastvie = new Tip11( pero.peroId, kad.schet[0]);

        if ( otsastvie.PokajiDialog( danniMG, this ) == DialogResult.OK )
				{
					DanniOtsastvie predDanni = Predishen >= 0 ? arrOts[Predishen] : null;
					Prisastvie( dtpOt.Value, dtpDo.Value );
					Predishen = predDanni == null ? -1 : arrOts.IndexOf( predDanni );

					if ( arrOts.Count == 0 )
					{
						arrOts.Add( danniMG );
						arrOtsKod.Add( kodPero );
					}
					else
					{
						// Extends the predecessor only when the dialog left nachaloParvBoln equal
						// to NachaloPB.
						if ( Predishen >= 0 && danniMG.nachaloParvBoln == NachaloPB )
						{
							arrOts[Predishen].doData = danniMG.doData;
						}
						else
						{
							int pos = 0;
							for (pos = 0; pos < arrOts.Count; pos++)
							{
								if (arrOts[pos].otData > danniMG.otData)
									break;
							}
							arrOts.Insert(pos, danniMG);
							arrOtsKod.Insert(pos, kodPero);
						}
					}
					ckOtsastviq.OpredeliDni( danniMG.otData, danniMG.doData, kodPero );
					kad.SetOtrDni( ckOtsastviq.MesecDni );
					if( Predishen >= 0 && danniMG.nachaloParvBoln == NachaloPB )
						arrOts[Predishen].dniMes = kad.GetDniOtsastvie( arrOts[Predishen].otData, arrOts[Predishen].doData, kodPero );
					else
						danniMG.dniMes = kad.GetDniOtsastvie( danniMG.otData, danniMG.doData, kodPero );
				}
				else
					return;
			}
      else if (pero.tipPero == TIP_PERO.t114_NPOL_TYPE || pero.tipPero == TIP_PERO.t115_NPOLTS_TYPE ||
        pero.tipPero == TIP_PERO.t116_NPOR_TYPE || pero.tipPero == TIP_PERO.t117_NPORTS_TYPE)
      {
        // Types t114 to t117 have no dialog and no continuation: the range is cleared and a new
        // entry is always inserted in date order.
        DanniOtsastvie danni = new DanniOtsastvie(Konstanti.NullDate, dtpOt.Value, dtpDo.Value);

        Prisastvie(dtpOt.Value, dtpDo.Value);
        ckOtsastviq.OpredeliDni(danni.otData, danni.doData, kodPero);
        kad.SetOtrDni(ckOtsastviq.MesecDni);
        danni.dniMes = kad.GetDniOtsastvie(danni.otData, danni.doData, kodPero);

        if (arrOts.Count == 0)
        {
          arrOts.Add(danni);
          arrOtsKod.Add(kodPero);
        }
        else
        {
          int pos = 0;
          for (pos = 0; pos < arrOts.Count; pos++)
          {
            if (arrOts[pos].otData > danni.otData)
              break;
          }
          arrOts.Insert(pos, danni);
          arrOtsKod.Insert(pos, kodPero);
        }
      }
			else if (pero.tipPero == TIP_PERO.t39_C222A1_TYPE)
      {
        // Type t39 follows the same steps as t11, with the Tip39 dialog and no inherited settings.
        DanniOtsastvie danniNplOtp = new DanniOtsastvie(Konstanti.NullDate, dtpOt.Value, dtpDo.Value);
        Otsastvie otsastvie = new Tip39(pero.peroId, kad.schet[0]);

        if (otsastvie.PokajiDialog(danniNplOtp, this) == DialogResult.OK)
        {
          DanniOtsastvie predDanni = Predishen >= 0 ? arrOts[Predishen] : null;
          Prisastvie(dtpOt.Value, dtpDo.Value);
          Predishen = predDanni == null ? -1 : arrOts.IndexOf(predDanni);

          if (arrOts.Count == 0)
          {
            arrOts.Add(danniNplOtp);
            arrOtsKod.Add(kodPero);
          }
          else
          {
            if (Predishen >= 0 && danniNplOtp.nachaloParvBoln == NachaloPB)
            {
              arrOts[Predishen].doData = danniNplOtp.doData;
            }
            else
            {
              int pos = 0;
              for (pos = 0; pos < arrOts.Count; pos++)
              {
                if (arrOts[pos].otData > danniNplOtp.otData)
                  break;
              }
              arrOts.Insert(pos, danniNplOtp);
              arrOtsKod.Insert(pos, kodPero);
            }
          }
          ckOtsastviq.OpredeliDni(danniNplOtp.otData, danniNplOtp.doData, kodPero);
          kad.SetOtrDni(ckOtsastviq.MesecDni);
          if (Predishen >= 0 && danniNplOtp.nachaloParvBoln == NachaloPB)
            arrOts[Predishen].dniMes = kad.GetDniOtsastvie(arrOts[Predishen].otData, arrOts[Predishen].doData, kodPero);
          else
            danniNplOtp.dniMes = kad.GetDniOtsastvie(danniNplOtp.otData, danniNplOtp.doData, kodPero);
        }
        else
          return;
      }

      // A failed save restores the calendar from the snapshot. ZarediDanni then rebuilds the lists
      // from kad in either case, discarding unsaved list edits.
      if (!ObnoviSchetovodna())
      {
        ckOtsastviq.SmeniMesec(Global.rabMesec, tStr, -1); // възстановяваме отработените дни
        kad.SetOtrDni(ckOtsastviq.MesecDni);
      }
      ZarediDanni();

			int obshtoDni;

			switch ( pero.tipPero )
			{
				// Only for working years below the threshold: adds the earlier months' total from
				// stariSumi to this month's t25 days and warns above 15.
				case TIP_PERO.t25_BOLNR_TYPE:
          if (Global.rabMesec.Year < 2009)
          {
            obshtoDni = (int)kad.stariSumi.ObstoNazad(StariSumiPole.bolnichniRablDni, Global.rabMesec, Global.rabMesec.Month);
            obshtoDni += kad.GetDniOtsastviePoTip(TIP_PERO.t25_BOLNR_TYPE);
            if (obshtoDni > 15)
            {
              MessageBox.Show(this, "Болничните за сметка на работодателя надхвърлят " + 15 + " дни - " + obshtoDni.ToString() + " дни!",
                Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
					break;
        case TIP_PERO.t115_NPOLTS_TYPE:
        case TIP_PERO.t117_NPORTS_TYPE:
          // Previous months' neplatenDni total plus this month's tip115 and tip117 days.
          obshtoDni = (int)kad.stariSumi.ObstoNazad(StariSumiPole.neplatenDni, Global.rabMesec.AddMonths(-1), Global.rabMesec.Month - 1);
          obshtoDni += kad.GetDniOtsastviePoTip(TIP_PERO.t117_NPORTS_TYPE);
          obshtoDni += kad.GetDniOtsastviePoTip(TIP_PERO.t115_NPOLTS_TYPE);
          // Example: 20 earlier days plus 6 and 5 this month gives 31 and a warning. The warning
          // does not undo the save.
          if (obshtoDni > 30)
          {
            MessageBox.Show(this, "Неплатеният отпуск с тр. стаж надхвърля " + 30 + " дни - " + obshtoDni.ToString() + " дни!",
              Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          break;
        case TIP_PERO.t23_BREMIR_TYPE:
				{
					// After the reload, the last t23 entry is used, and the count runs inclusive
					// from its nachaloParvBoln to the chosen end. Example: an end 135 days after
					// that start gives 136, which is over the 135-day limit.
					Tip23 tip23 = (Tip23)kad.schet[0].otsastviq[pero.kodPero, true];
					DanniOtsastvie danni = tip23[(byte)(tip23.broi - 1)];
          obshtoDni = (dtpDo.Value - danni.nachaloParvBoln).Days + 1;
          switch (danni.vidBrem)
          {
            case VidBremennost.do135dni:
              if (obshtoDni > 135)
              {
                MessageBox.Show("Отпускът по майчинство надхвърля " + 135 + " дни - " + obshtoDni.ToString() + "!",
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              }
              break;
            case VidBremennost.do410dni:
              if (obshtoDni > 410)
              {
                MessageBox.Show("Отпускът по майчинство надхвърля " + 410 + " дни - " + obshtoDni.ToString() + "!",
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              }
              break;
            case VidBremennost.basta15dni:
              if (obshtoDni > 15)
              {
                MessageBox.Show("Отпускът за раждане на дете надхвърля " + 15 + " дни - " + obshtoDni.ToString() + "!",
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              }
              break;
          }
				}
				break;
			}
		}

		/// <summary>
		/// Rebuilds kad.schet[0].otsastviq from arrOts/arrOtsKod, replaces the stored data inside
		/// one transaction, and recalculates every schet. It returns false and puts the copied
		/// collection back if the connection, a delete or an insert fails.
		/// </summary>
		private bool ObnoviSchetovodna()
		{
      PeroCollection cpNach = new PeroCollection( kad.schet[0].otsastviq, true ); // Copie на списъка с начисления
			int i;
			// Every schet is emptied, but only schet[0] is filled again below.
			for ( i = 0; i < kad.schet.Count; i++ )
        kad.schet[i].otsastviq.Clear(); // изчистваме всички отсъствия

			for ( int j = 0; j < arrOts.Count; j++ )
			{
				// Drops entries that end before the working month or start in the next one. j--
				// keeps the loop on the element that moved into the removed slot.
				if ( arrOts[j].doData < Global.rabMesec || arrOts[j].otData >= Global.rabMesec.AddMonths( 1 ) )
				{
					arrOts.RemoveAt( j );
					arrOtsKod.RemoveAt( j-- );
					continue;
				}

				int kodPero = arrOtsKod[j];
				DanniOtsastvie danni = arrOts[j];


				Pero pero = new Pero( kodPero, true );

				Otsastvie otsastvie = null;
				// Maps the pay-item type to its Otsastvie class.
				switch ( pero.tipPero )
				{
					case TIP_PERO.t11_REDOTP_TYPE:
						otsastvie = new Tip11( pero.peroId, kad.schet[0] );
						break;
					case TIP_PERO.t114_NPOL_TYPE:
						otsastvie = new Tip114(pero.peroId, kad.schet[0]);
						break;
					case TIP_PERO.t115_NPOLTS_TYPE:
						otsastvie = new Tip115(pero.peroId, kad.schet[0]);
						break;
					case TIP_PERO.t116_NPOR_TYPE:
						otsastvie = new Tip116(pero.peroId, kad.schet[0]);
						break;
					case TIP_PERO.t117_NPORTS_TYPE:
						otsastvie = new Tip117(pero.peroId, kad.schet[0]);
						break;
					case TIP_PERO.t20_BOLN_TYPE:
						otsastvie = new Tip20( pero.peroId, kad.schet[0] );
						break;
					case TIP_PERO.t21_TZ_TYPE:
						otsastvie = new Tip21( pero.peroId, kad.schet[0] );
						break;
					case TIP_PERO.t22_GLD23G_TYPE:
						otsastvie = new Tip22( pero.peroId, kad.schet[0] );
						break;
					case TIP_PERO.t23_BREMIR_TYPE:
						otsastvie = new Tip23( pero.peroId, kad.schet[0] );
						break;
					case TIP_PERO.t24_GLD2G_TYPE:
						otsastvie = new Tip24( pero.peroId, kad.schet[0] );
						break;
					case TIP_PERO.t25_BOLNR_TYPE:
						otsastvie = new Tip25( pero.peroId, kad.schet[0] );
						break;
					case TIP_PERO.t26_BOLN26_TYPE:
						otsastvie = new Tip26( pero.peroId, kad.schet[0] );
						break;
					case TIP_PERO.t27_BOLN27_TYPE:
						otsastvie = new Tip27( pero.peroId, kad.schet[0] );
						break;
					case TIP_PERO.t28_ABSINFO_TYPE:
						otsastvie = new Tip28( pero.peroId, kad.schet[0] );
						break;
          case TIP_PERO.t39_C222A1_TYPE:
            otsastvie = new Tip39(pero.peroId, kad.schet[0]);
            break;
          case TIP_PERO.t12_CC19_TYPE:
            break;
          case TIP_PERO.t13_NIPO_TYPE:
            break;
          case (TIP_PERO)14:
            break;
          case (TIP_PERO)15:
            break;
          case TIP_PERO.t16_COMPRO_TYPE:
            break;
          case (TIP_PERO)17:
            break;
          case TIP_PERO.t18_PREMIA_TYPE:
            break;
          case TIP_PERO.t19_TIP19_TYPE:
            break;
				}

				// The new wrapper starts empty so that it holds only the entries added here.
				otsastvie.otsastviq.Clear();

				// The first entry of a code adds its wrapper; later entries of the same code go
				// into that wrapper's list, and an entry object already present is not added
				// twice.
				if ( kad.schet[0].otsastviq[otsastvie.kodPero, true] == null )
				{
					otsastvie.otsastviq.Add( danni );
					kad.schet[0].otsastviq.Dobavi( otsastvie  ); 
				}
				else if ( !((Otsastvie)kad.schet[0].otsastviq[otsastvie.kodPero, true]).otsastviq.Contains( danni ) )
					((Otsastvie)kad.schet[0].otsastviq[otsastvie.kodPero, true]).otsastviq.Add( danni );
			}
      // When this option is missing or set to false, every entry's dnevnikID is reset to -1 before
      // saving.
      if (Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Dokumenti_ne_se_zapisvat_v_Dnevnik.ToString()] == null ||
                  Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Dokumenti_ne_se_zapisvat_v_Dnevnik.ToString()].Value == false.ToString())
      {
        byte b;
        foreach ( Otsastvie os in kad.schet[0].otsastviq )
        {
          for ( b = 0; b < os.broi; b++ )
            os[b].dnevnikZapis.dnevnikID = -1;
        }
      }
			SqlConnection con = new SqlConnection(Global.strPredprConn);
			using ( con )
			{
				try
				{
					con.Open();
				}
				catch ( Exception ex )
				{
					MessageBox.Show( this, ex.Message, "FrmOtsastviq::ObnoviSchetovodna", MessageBoxButtons.OK, MessageBoxIcon.Error );
					kad.schet[0].otsastviq = cpNach; // възстановяваме копието на началата
					return false;
				}
				SqlTransaction transaction;
				transaction = con.BeginTransaction();
				// Old rows are deleted through the copied collection, then the new ones are
				// inserted, all on the same transaction; the commit happens only when every call
				// succeeds.
				for ( i = 0; i < cpNach.Count; i++ )
					if ( !cpNach[i].IztriiDB( transaction ) ) // изтриваме стари данни за отсъствия
					{
						kad.schet[0].otsastviq = cpNach; // възстановяваме копието на началата
						return false;
					}
				for ( i = 0; i < kad.schet[0].otsastviq.Count; i++ )
				{
					if ( !kad.schet[0].otsastviq[i].DobaviDB( transaction ) ) // записваме новите данни за отсъствия
					{
						kad.schet[0].otsastviq = cpNach; // възстановяваме копието на началата
						return false;
					}
				}
				transaction.Commit();
				con.Close();
			}
			kad.schet[0].otsastviq = new PeroCollection( kad.schet[0].otsastviq, false );

			// Sums are recalculated for every schet after a successful save.
			for ( i = 0; i < kad.schet.Count; i++ )
				kad.schet[i].SmetniSumi();

			return true;
		}

		/// <summary>
		/// Sets the calendar days of the range to code 0 and cuts the range out of every list
		/// entry. Fully covered entries are removed. An entry overlapping the start of the range
		/// begins the day after it. An entry overlapping the end of the range finishes the day
		/// before it. An entry strictly containing the range is split in two. Example: entry 5 to
		/// 20 with range 10 to 12 becomes 5 to 9 plus 13 to 20. Callers must ensure kad is not
		/// null.
		/// </summary>
		private void Prisastvie( DateTime dataOt, DateTime dataDo )
		{
			ckOtsastviq.OpredeliDni( dataOt, dataDo, 0 );

			for ( int i = 0; i < arrOts.Count; i++ )
			{
				DanniOtsastvie danni = arrOts[i];
				// A range starting on or before the working month also removes entries that began
				// earlier, as long as they end within the range.
				if ( dataOt <= danni.otData || dataOt <= Global.rabMesec )
				{
					if ( dataDo >= danni.doData )
					{
						arrOts.RemoveAt( i );
						arrOtsKod.RemoveAt( i-- );
						continue;
					}
				}
				if ( dataOt <= danni.otData && dataDo >= danni.otData )
				{
					danni.otData = dataDo.AddDays( 1 );
					danni.nachaloParvBoln = dataDo.AddDays( 1 );
					danni.dniMes = kad.GetDniOtsastvie( danni.otData, danni.doData, arrOtsKod[i] );
				}
				else if( dataOt > danni.otData && dataOt <= danni.doData && dataDo >= danni.doData )
				{
					danni.doData = dataOt.AddDays( -1 );
					danni.dniMes = kad.GetDniOtsastvie( danni.otData, danni.doData, arrOtsKod[i] );
				}
				else if( dataOt > danni.otData && dataDo < danni.doData )
				{
					// The tail keeps the "not set" start-of-first-period date, or else starts its
					// own at dataDo + 1. It is a new DanniOtsastvie built from the three dates. On
					// the next pass it matches no branch, because it starts after dataDo.
					DateTime tDate = new DateTime(1753,1,1);
					if (danni.nachaloParvBoln != tDate)
						tDate = dataDo.AddDays(1);

					arrOts.Insert( i + 1, new DanniOtsastvie( tDate, dataDo.AddDays( 1 ), danni.doData ) );
					arrOtsKod.Insert( i + 1, arrOtsKod[i] );
					arrOts[i + 1].dniMes = kad.GetDniOtsastvie( arrOts[i + 1].otData, arrOts[i + 1].doData, arrOtsKod[i] );
					danni.doData = dataOt.AddDays( -1 );
					danni.dniMes = kad.GetDniOtsastvie( danni.otData, danni.doData, arrOtsKod[i] );
				}
			}
		}

		/// <summary>
		/// Clears the range with no dialog and saves. Unlike bOtsastva_Click, it does not reload
		/// from kad, so the list shows arrOts as trimmed here and by ObnoviSchetovodna.
		/// </summary>
		private void bPrisastva_Click( object sender, EventArgs e )
		{
			if ( kad == null )
				return;

			if ( dtpDo.Value < dtpOt.Value )
				dtpDo.Value = dtpOt.Value;

			Prisastvie( dtpOt.Value, dtpDo.Value );
			kad.SetOtrDni( ckOtsastviq.MesecDni );
			ObnoviSchetovodna();
			PopalniSpisakOtsastviq();

			lOtrDni.Text = kad.GetOtrDni( 1, DateTime.DaysInMonth( ckOtsastviq.mesec.Year, ckOtsastviq.mesec.Month ) ).ToString();
		}

		/// <summary>
		/// Lists each entry with its day count. The combo item is found by prefix, with the code
		/// right-aligned to three characters (7 becomes "  7"). An unknown code shows a message and
		/// stops, leaving the entries after it unlisted.
		/// </summary>
		private void PopalniSpisakOtsastviq()
		{
			lbOtsastviq.Items.Clear();

			for( int i = 0; i < arrOts.Count; i++ )
			{
				DanniOtsastvie danni = arrOts[i];
				int dni = kad.GetDniOtsastvie(danni.otData, danni.doData, arrOtsKod[i]);
				int itemIndex = cbOtsastviq.FindString( string.Format( "{0,3}", arrOtsKod[i] ) );
				if ( itemIndex < 0 )
				{
					MessageBox.Show( this, "Не е открито отсъствие с код " + arrOtsKod[i] + "!",
						Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return;
				}
				if ( dni == 1 )
					lbOtsastviq.Items.Add( string.Format( "{0, -40} 1 ден", cbOtsastviq.Items[itemIndex] ) );
				else
					lbOtsastviq.Items.Add( string.Format( "{0, -40}{1,2} дни", cbOtsastviq.Items[itemIndex], dni ) );
			}

			lbOtsastviq.SelectedIndex = -1;
			lNachaloOts.Text = lKraiOts.Text = "-";
		}

		/// <summary>
		/// Shows the dates of the selected entries and loads them into the pickers, so the last
		/// entry processed wins and its range can be marked again or cleared directly. bZapoved
		/// stays enabled only if every selected entry is of type t11 or t114 to t117 and bit 2 of
		/// zapModuli is set. The first entry of any other type disables it and stops.
		/// </summary>
		private void lbOtsastviq_SelectedIndexChanged( object sender, EventArgs e )
		{
			if ( lbOtsastviq.SelectedIndex == -1 )
			{
				lNachaloOts.Text = lKraiOts.Text = "-";
				bZapoved.Enabled = false;
				return;
			}

			for (int i = 0; i < lbOtsastviq.SelectedItems.Count; i++)
			{
				DanniOtsastvie danni = arrOts[lbOtsastviq.SelectedIndices[i]];

				lNachaloOts.Text = danni.nachaloParvBoln == new DateTime( 1753, 1, 1 ) ? danni.otData.ToString( "dd-MM-yyyyг." ) : danni.nachaloParvBoln.ToString( "dd-MM-yyyyг." );
				lKraiOts.Text = danni.doData.ToString("dd-MM-yyyyг.");
				dtpOt.Value = danni.otData;
				dtpDo.Value = danni.doData;

				switch (Pero.nachisleniq[arrOtsKod[lbOtsastviq.SelectedIndices[i]]].tipPero)
				{
					case TIP_PERO.t11_REDOTP_TYPE:
					case TIP_PERO.t114_NPOL_TYPE:
					case TIP_PERO.t115_NPOLTS_TYPE:
					case TIP_PERO.t116_NPOR_TYPE:
					case TIP_PERO.t117_NPORTS_TYPE:
						bZapoved.Enabled = ((long)Global.registraciq.zapModuli & 2L) > 0L;
						break;
					default:
						bZapoved.Enabled = false;
						return;
				}
			}
		}

		/// <summary>
		/// Reloads only when Global.bOpresniFormi is set, resetting both pickers to the working
		/// month.
		/// </summary>
		public override void Refresh()
		{
			if ( Global.bOpresniFormi )
			{
				dtpOt.Value = dtpDo.Value = Global.rabMesec;
				ZarediDanni();
			}
			base.Refresh();
		}

		/// <summary>
		/// Opens the old-sums form for kad's stariSumi; the button is enabled only with the
		/// SSOtvarqne right.
		/// </summary>
		private void bStariSumi_Click( object sender, EventArgs e )
		{
			FrmStariSumi frmStSumi = new FrmStariSumi( kad.stariSumi );
			frmStSumi.ShowDialog();
		}

		/// <summary>
		/// Steps back one employee, or, when dismissed employees are hidden, steps back until one
		/// that is not IsUvo is reached. ZarediDanni enables the button only when such an employee
		/// exists.
		/// </summary>
		private void bPredishen_Click( object sender, EventArgs e )
		{
			if ( Global.CurrentKadIx > 0 )
			{
				if( Global.appSettings.pokajiUvolneni > 0 )
					Global.CurrentKadIx--;
				else
				{
					int i = 0;
					while( i < 1 && Global.CurrentKadIx > 0 )
					{
						Global.CurrentKadIx--;
						if ( !KadarCollection.IsUvo( Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec ) )
							i++;
					}
				}

				ZarediDanni();
			}
		}

		/// <summary>
		/// Mirror of bPredishen_Click, moving forward.
		/// </summary>
		private void bSledvasht_Click( object sender, EventArgs e )
		{
			if ( Global.CurrentKadIx < Global.kadList.Count-1 )
			{
				if( Global.appSettings.pokajiUvolneni > 0 )
					Global.CurrentKadIx++;
				else
				{
					int i = 0;
					while( i < 1 && Global.CurrentKadIx < Global.kadList.Count-1 )
					{
						Global.CurrentKadIx++;
						if ( !KadarCollection.IsUvo( Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec ) )
							i++;
					}
				}


				ZarediDanni();
			}
		}

		/// <summary>
		/// Builds a one-month period from the last schet and asks Tip11 for the unused days of each
		/// of the three previous years. It adds a line from LSPlatenOtpusk for the year passed to
		/// it, when the working year meets the condition and that remainder is positive.
		/// </summary>
		private void bPOMG_Click( object sender, EventArgs e )
		{
			Schetovodna schet = kad.schet[kad.schet.Count - 1];
			int mesPoslSchet = 1;
      schet = schet.SazdaiPeriod( mesPoslSchet, DateTime.DaysInMonth( kad.rabMesec.Year, kad.rabMesec.Month ) );

			int[] ostatak = new int[3];
			Tip11.OstavastiDniMG( ostatak, schet, 3 );

      LSPlatenOtpusk lsPO = new LSPlatenOtpusk(kad, 2009);
			string showStr = string.Format( "За {0}г.:  {1} дни;\nза {2}г.:  {3} дни;\nза {4}г.:  {5} дни.\n", 
				Global.rabMesec.Year - 1, ostatak[0], Global.rabMesec.Year - 2, ostatak[1], Global.rabMesec.Year - 3, ostatak[2] );
      if (Global.rabMesec.Year >= 2013 && lsPO.ostatak > 0)
        showStr += String.Format("\nЗа 2009г.: {0} дни.", lsPO.ostatak);
			MessageBox.Show( this, showStr, "Незиползвани дни платен отпуск от минали години", MessageBoxButtons.OK, MessageBoxIcon.Information );
		}

		/// <summary>
		/// Switches to the employee chosen in the shared search form; an ID not found in kadList
		/// leaves the current employee unchanged.
		/// </summary>
		private void bTyrsene_Click(object sender, EventArgs e)
		{
			if ( Global.frmTyrsene.ShowDialog() != DialogResult.OK )
				return;

			int newKadIx;
			newKadIx = Global.kadList.IndexOf( Global.frmTyrsene.newKadID );
			if ( newKadIx >= 0 && newKadIx < Global.kadList.Count )
			{
				Global.CurrentKadIx = newKadIx;
				ZarediDanni();
			}
		}

		/// <summary>
		/// PageUp/PageDown act like Previous/Next, and only while that button is enabled; any
		/// modifier other than Ctrl alone still steps one employee. Ctrl jumps to the first or last
		/// employee and, when dismissed employees are hidden, walks inward past IsUvo ones. Because
		/// the button was enabled, an active employee lies in that direction and the walk stops at
		/// it.
		/// </summary>
		private void FrmOtsastviq_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.PageUp )
			{
				if ( !bPredishen.Enabled )
					return;

				if ( e.Modifiers != Keys.Control )
					bPredishen_Click( sender, e );
				else if ( Global.CurrentKadIx > 0 )
				{
					Global.CurrentKadIx = 0;
					if ( Global.appSettings.pokajiUvolneni == 0 )
						while ( KadarCollection.IsUvo( Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec ) )
							Global.CurrentKadIx++;

					ZarediDanni();
					e.Handled = true;
				}
			}
			else if ( e.KeyCode == Keys.PageDown )
			{
				if ( !bSledvasht.Enabled )
					return;

				if ( e.Modifiers != Keys.Control )
					bSledvasht_Click( sender, e );
				else if ( Global.CurrentKadIx < Global.kadList.Count - 1 )
				{
					Global.CurrentKadIx = Global.kadList.Count - 1;
					if ( Global.appSettings.pokajiUvolneni == 0 )
						while ( KadarCollection.IsUvo( Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec ) )
							Global.CurrentKadIx--;

					ZarediDanni();
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Runs every time the form becomes active, including right after Load, so the data is
		/// loaded twice when the form opens.
		/// </summary>
		private void FrmOtsastviq_Activated( object sender, EventArgs e )
		{
			ZarediDanni();
		}

		private void bDopPril_Click( object sender, EventArgs e )
		{
			FrmBolnDopPril frmDopPril = new FrmBolnDopPril((int)kad.kadID);
			frmDopPril.ShowDialog(this);
		}

		/// <summary>
		/// Opens the same help file and topic that the HelpProvider uses for F1.
		/// </summary>
		private void bHelp_Click( object sender, EventArgs e )
		{
			Help.ShowHelp( this, hlpOtsastviq.HelpNamespace, HelpNavigator.TopicId, "20" );
		}

		/// <summary>
		/// A single selection opens the order form for that entry and its Pero; several selections
		/// pass the entries and their Pero objects in selection order. The button is then disabled
		/// until the selection changes.
		/// </summary>
		private void bZapoved_Click(object sender, EventArgs e)
		{
			if (lbOtsastviq.SelectedIndices.Count == 1)
			{
				FrmZapovedOtp frmZapovOtp = new FrmZapovedOtp(kad, arrOts[lbOtsastviq.SelectedIndex],
					Pero.nachisleniq[arrOtsKod[lbOtsastviq.SelectedIndex]]);
				frmZapovOtp.ShowDialog(this);
			}
			else
			{
				List<DanniOtsastvie> danni = new List<DanniOtsastvie>();
				List<Pero> pera = new List<Pero>();

				for (int i = 0; i < lbOtsastviq.SelectedIndices.Count; i++)
				{
					danni.Add(arrOts[lbOtsastviq.SelectedIndices[i]]);
					pera.Add(Pero.nachisleniq[arrOtsKod[lbOtsastviq.SelectedIndices[i]]]);
				}
				FrmZapovedOtp frmZapovOtp = new FrmZapovedOtp(kad, danni, pera);
				frmZapovOtp.ShowDialog(this);
			}

			bZapoved.Enabled = false;
		}
	}
}
