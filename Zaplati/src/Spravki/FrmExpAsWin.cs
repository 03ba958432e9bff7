/*
 * Collects export settings for one or more accounting schemes, checks them and saves them through
 * NastroikiAsWin. It then hands Export and an ordered parameter array to FrmInfoEkran, which
 * writes a numbered .DAT protocol file and a matching .NOM file into the chosen folder. The file
 * name pattern sFmtFN is shared by Load, the folder button, bOK_Click and Export, so all four
 * agree on which protocol numbers are taken. On success, the generated .DAT file is opened as an
 * MDI child of the form's owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;
using Zaplati.ZPClasses;

namespace Zaplati.Spravki
{
  public partial class FrmExpAsWin : Form
  {
    /// <summary>
    /// Placeholders are the operator number padded to 2 digits, the protocol number padded to 4
    /// digits, and the extension; e.g. operator 3, protocol 12, "DAT" gives "OP030012.DAT".
    /// </summary>
    private const string sFmtFN = "OP{0:D2}{1:D4}.{2}";
    private NastroikiAsWin nastr;
    private List<SchetovodnaShema> lstShemi;

    /// <summary>
    /// Settings kept in the "ExpAsWin" section of the base Nastroiki store, one key per field with
    /// the same name as the field.
    /// </summary>
    private class NastroikiAsWin : Nastroiki
    {
      public string sIzhDir;
      public int iOperatorN;
      public int iDocN;
      public int iPapkaN;
      public int iNPapka;

      internal NastroikiAsWin( ) : base( ) { }

      /// <summary>
      /// With no config every field gets its default ("A:\\" or 1); a missing key also falls back
      /// to its default, but a present key with a non-numeric value leaves 0, because int.TryParse
      /// writes 0 on failure.
      /// </summary>
      protected override void ZarediNastroiki( )
      {
        if( this.config == null )
        {
          this.sIzhDir = "A:\\";
          this.iOperatorN = 1;
          this.iDocN = 1;
          this.iPapkaN = 1;
          this.iNPapka = 1;
        }
        else
        {
          if( this.config.Stoinosti[ "sIzhDir" ] != null )
            this.sIzhDir = this.config.Stoinosti[ "sIzhDir" ].Value;
          else
            this.sIzhDir = "A:\\";

          if( this.config.Stoinosti[ "iOperatorN" ] != null )
            int.TryParse( this.config.Stoinosti[ "iOperatorN" ].Value, out this.iOperatorN );
          else
            this.iOperatorN = 1;

          if( this.config.Stoinosti[ "iDocN" ] != null )
            int.TryParse( this.config.Stoinosti[ "iDocN" ].Value, out this.iDocN );
          else
            this.iDocN = 1;

          if( this.config.Stoinosti[ "iPapkaN" ] != null )
            int.TryParse( this.config.Stoinosti[ "iPapkaN" ].Value, out this.iPapkaN );
          else
            this.iPapkaN = 1;

          if( this.config.Stoinosti[ "iNPapka" ] != null )
            int.TryParse( this.config.Stoinosti[ "iNPapka" ].Value, out this.iNPapka );
          else
            this.iNPapka = 1;
        }
      }
      /// <summary>
      /// Adds each key the first time it is saved and overwrites it afterwards; numbers are stored
      /// as their decimal strings so ZarediNastroiki can parse them back.
      /// </summary>
      protected override void ZapazvaneNastroiki( )
      {
        if( this.config.Stoinosti[ "sIzhDir" ] == null )
          this.config.Stoinosti.Add( "sIzhDir", this.sIzhDir );
        else
          this.config.Stoinosti[ "sIzhDir" ].Value = this.sIzhDir;

        if( this.config.Stoinosti[ "iOperatorN" ] == null )
          this.config.Stoinosti.Add( "iOperatorN", this.iOperatorN.ToString( ) );
        else
          this.config.Stoinosti[ "iOperatorN" ].Value = this.iOperatorN.ToString( );

        if( this.config.Stoinosti[ "iDocN" ] == null )
          this.config.Stoinosti.Add( "iDocN", this.iDocN.ToString( ) );
        else
          this.config.Stoinosti[ "iDocN" ].Value = this.iDocN.ToString( );

        if( this.config.Stoinosti[ "iPapkaN" ] == null )
          this.config.Stoinosti.Add( "iPapkaN", this.iPapkaN.ToString( ) );
        else
          this.config.Stoinosti[ "iPapkaN" ].Value = this.iPapkaN.ToString( );

        if( this.config.Stoinosti[ "iNPapka" ] == null )
          this.config.Stoinosti.Add( "iNPapka", this.iNPapka.ToString( ) );
        else
          this.config.Stoinosti[ "iNPapka" ].Value = this.iNPapka.ToString( );
      }
      protected override void SetSectionName( )
      {
        this.sectionName = "ExpAsWin";
      }
    }

    /// <summary>
    /// The list must hold at least one scheme, because Load and Export read element 0 for the
    /// displayed and .NOM caption.
    /// </summary>
    public FrmExpAsWin( List<SchetovodnaShema> shemi )
    {
      InitializeComponent( );
      this.nastr = new NastroikiAsWin( );
      lstShemi = shemi;
    }

    private void FrmExpAsWin_Load( object sender, EventArgs e )
    {
      // Proposes the last day of the working month as the document date, e.g. a February in a leap
      // year gives day 29.
      DateTime d = new DateTime( Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth( Global.rabMesec.Year, Global.rabMesec.Month ) );
      this.edtpDataDoc.data = d;

      #region Инициализация на нструкциите
      this.eDocN.Text = this.nastr.iDocN.ToString( );
      this.eIzhod.Text = this.nastr.sIzhDir;
      this.eOperatorN.Text = this.nastr.iOperatorN.ToString( );
      this.ePapkaN.Text = this.nastr.iPapkaN.ToString( );
      this.eNPapka.Text = this.nastr.iNPapka.ToString( );
      // Only the first scheme name is shown; " + ..." marks that more schemes will be exported.
      this.eImeShema.Text = this.lstShemi[ 0 ].ime;
      if( lstShemi.Count > 1 )
        this.eImeShema.Text += " + ...";

      // Suggests the first protocol number with no .NOM file for this operator, checking upper and
      // lower case extensions; e.g. with OP010001.NOM and OP010002.nom present for operator 1 it
      // proposes 3. A folder that doesn't exist gives 1.
      if( !Directory.Exists( this.eIzhod.Text ) )
      {
        this.eProtN.Text = "1";
      }
      else
      {
        int i = 1;
        while( File.Exists( this.eIzhod.Text + "\\" + string.Format( sFmtFN, this.nastr.iOperatorN, i, "NOM" ) ) || File.Exists( this.eIzhod.Text + "\\" + string.Format( sFmtFN, this.nastr.iOperatorN, i, "nom" ) ) )
          i++;
        this.eProtN.Text = i.ToString( );
      }
      #endregion
    }

    /// <summary>
    /// Each failed check records an error and takes focus, so focus ends on the last failing field
    /// in check order. The protocol number itself is not stored in the settings; it is recomputed
    /// from existing files on the next Load.
    /// </summary>
    private void bOK_Click( object sender, EventArgs e )
    {
      this.errProv.Clear();

      #region Валидация
      int n;
      if( this.eProtN.Text == "" || !int.TryParse( this.eProtN.Text, out n ) )
      {
        this.errProv.SetError( this.eProtN, "Не сте въвели номер на протокол!" );
        this.eProtN.Focus();
      }

      if( this.eOperatorN.Text == "" || !int.TryParse( this.eOperatorN.Text, out n ) )
      {
        this.errProv.SetError( this.eOperatorN, "Не сте въвели номер на оператор!" );
        this.eOperatorN.Focus();
      }

      if( this.eDocN.Text == "" || !int.TryParse( this.eDocN.Text, out n ) )
      {
        this.errProv.SetError( this.eDocN, "Не сте въвели номер на документ!" );
        this.eDocN.Focus();
      }

      if( this.eIzhod.Text == "" || !Directory.Exists( this.eIzhod.Text ) )
      {
        this.errProv.SetError( this.eIzhod, "Не сте въвели път за изходните файлове!" );
        this.eIzhod.Focus();
      }

      if( this.ePapkaN.Text == "" || !int.TryParse( this.ePapkaN.Text, out n ) )
      {
        this.errProv.SetError( this.ePapkaN, "Не сте въвели номер на папка!" );
        this.ePapkaN.Focus();
      }

      if( this.eNPapka.Text == "" || !int.TryParse( this.eNPapka.Text, out n ) )
      {
        this.errProv.SetError( this.eNPapka, "Не сте въвели номер в папка!" );
        this.eNPapka.Focus();
      }

      // Reads the ErrorProvider's error text for each checked field. A non-empty text means at
      // least one SetError call above ran after Clear.
      if( this.errProv.GetError( this.eProtN ) != "" || this.errProv.GetError( this.eOperatorN ) != "" || this.errProv.GetError( this.eDocN ) != "" || this.errProv.GetError( this.eIzhod ) != "" || this.errProv.GetError( this.ePapkaN ) != "" || this.errProv.GetError( this.eNPapka ) != "" )
      {
        // bOK has DialogResult.OK, so resetting to None keeps the dialog open for correction.
        this.DialogResult = DialogResult.None;
        return;
      }
      #endregion

      // These parses rely on the validation above, which already passed int.TryParse for each
      // field.
      this.nastr.iOperatorN = int.Parse( this.eOperatorN.Text );
      this.nastr.iDocN = int.Parse( this.eDocN.Text );
      this.nastr.sIzhDir = this.eIzhod.Text;
      this.nastr.iPapkaN = int.Parse( this.ePapkaN.Text );
      this.nastr.iNPapka = int.Parse( this.eNPapka.Text );
      // Settings are saved before exporting, so they persist even if the export is later
      // interrupted.
      this.nastr.Zapazvane( );

      string sInfHeader = "Схема: " + this.eImeShema.Text;
      SpravkaMetod metod = new SpravkaMetod( Export );
      // Element order must match the casts at the top of Export. The second element is the folder
      // joined to sFmtFN, still a format string that Export completes for the .DAT and .NOM names.
      object[] param = new object[] { this.lstShemi, this.eIzhod.Text + "\\" + sFmtFN, this.nastr.iOperatorN, int.Parse( this.eProtN.Text ), this.nastr.iPapkaN, this.nastr.iNPapka, this.nastr.iDocN, this.edtpDataSchet.data, this.edtpDataDoc.data };
      string[] sCaptions = new string[] {"Схема:","Шаблон:","Сл. №:" };
      FrmInfoEkran fie = new FrmInfoEkran( sInfHeader, metod, param, sCaptions );
      fie.ShowDialog( this );

      // When the info screen reports an interruption, the dialog stays open and no file is shown.
      if( fie.prekasvane )
      {
        this.DialogResult = DialogResult.None;
        return;
      }

      // Opens the written .DAT file in code page 1251, the same encoding Export uses to write it.
      FrmDocument fdFile = new FrmDocument( this.eIzhod.Text + "\\" + string.Format( sFmtFN, this.nastr.iOperatorN, int.Parse(this.eProtN.Text), "DAT" ), Encoding.GetEncoding( 1251 ) );
      fdFile.MdiParent = this.Owner;
      fdFile.Text = this.eIzhod.Text;
      fdFile.Show( );
    }

    /// <summary>
    /// Writes the .DAT file as lines of fields joined by '¤': a month/year header, then per scheme
    /// a type 1 line, then per non-empty template one type 2 line. That line holds the debit
    /// account, the credit account and the summed amount. The .NOM file is written only after the
    /// .DAT file is closed.
    /// </summary>
    private void Export( BackgroundWorker worker, DoWorkEventArgs e, object[] param )
    {
      List<SchetovodnaShema> lstShemi = (List<SchetovodnaShema>)param[ 0 ];
      string sIzhDir = (string)param[ 1 ];
      int iOperatorN = (int)param[ 2 ];
      int iProtokolN = (int)param[ 3 ];
      int iPapkaN = (int)param[ 4 ];
      int iFileN = (int)param[ 5 ];
      int iDocN = (int)param[ 6 ];
      DateTime dtSchetDate = (DateTime)param[ 7 ];
      DateTime dtDocDate = (DateTime)param[ 8 ];

      using( StreamWriter sw = new StreamWriter( string.Format( sIzhDir, iOperatorN, iProtokolN, "DAT" ), false, Encoding.GetEncoding( 1251 ) ) )
      {
        // The month is padded to two digits, e.g. 3 becomes "03".
        sw.WriteLine( "{0:D2}¤{1}¤0", dtSchetDate.Month, dtSchetDate.Year );
        foreach( SchetovodnaShema shema in lstShemi )
        {
          // Scheme captions are cut to 40 characters, the same limit applied to the .NOM caption.
          string sShCaption = (shema.ime.Length > 40) ? (shema.ime.Remove( 40 )) : shema.ime;
          sw.WriteLine( "1¤{0}¤{1}¤{2}¤{3}¤{4}¤{5}", iDocN, dtDocDate.ToString( "dd.MM.yy" ), dtSchetDate.ToString( "dd.MM.yy" ), iPapkaN, iFileN, sShCaption );

          // Progress user state: scheme name, current template, current employee number, in the
          // order of the sCaptions labels.
          List<string> lstParam = new List<string>();
          lstParam.Add( shema.ime );
          lstParam.Add( "" );
          lstParam.Add( "" );
          string koren = "";
          
          List<string> lstPodSmetki = new List<string>();

          foreach( SchShablon cur in shema.shabloni )
          {
            lstParam[ 1 ] = cur.shablon;

            // Employees are taken for the template and the working month; an empty result only
            // warns and produces no type 2 line for that template.
            KadriPoRedCollection kpr = new KadriPoRedCollection( cur.shablon, Global.rabMesec,true, 0 );
            if( kpr.Count == 0 )
            {
              MessageBox.Show( "Празен шаблон '" + cur.shablon + " '!", cur.shema.ime, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
              continue;
            }

            decimal suma = 0;
            for( int i = 0; i < kpr.Count; i++ )
            {
              // Checked once per employee; returning here closes the partly written .DAT file and
              // skips the .NOM file entirely.
              if( worker.CancellationPending )
              {
                e.Cancel = true;
                return;
              }
              // predi60 keeps only people born in 1959 or earlier, sled59 only those born in 1960
              // or later.
              if( cur.rodeni == FilterRodeni.predi60 && kpr[ i ].dataRajdane.Year > 1959 )
                continue;

              if( cur.rodeni == FilterRodeni.sled59 && kpr[ i ].dataRajdane.Year < 1960 )
                continue;

              lstParam[ 2 ] = kpr[ i ].kadSlNo;
              // Percent of employees processed; e.g. index 4 of 10 reports (5 / 10) * 100 = 50.
              worker.ReportProgress( (int)( (float)(i + 1) / (float)kpr.Count * 100f ), lstParam );

              decimal suma1 = FrmSchetShemi.CalcSumaSlujitel( kpr[ i ], cur );
              // Amounts whose absolute value is below 0.01 are left out of the template total.
              if( Math.Abs( suma1) >= 0.01m )
                suma += suma1;
            }

            // Splits the debit account on spaces into a root and up to six sub-accounts; e.g. "604
            // 1 25" gives root "604", sub-accounts "1" and "25", and four empty slots.
            koren = "";
            lstPodSmetki.Clear();
            for( int i = 0; i < 6; i++ )
              lstPodSmetki.Add( "" );

            int z;
            if( (z = cur.smetkaDebit.IndexOf( ' ' )) < 0 )
            {
              koren = cur.smetkaDebit;
            }
            else
            {
              koren = cur.smetkaDebit.Remove( z );
              int j = 0;
              while( cur.smetkaDebit.Substring( z + 1 ).IndexOf( ' ' ) > 0 )
              {
                int x = cur.smetkaDebit.Substring( z + 1 ).IndexOf( ' ' );
                lstPodSmetki[ j++ ] = cur.smetkaDebit.Substring( z + 1 ).Remove( x );
                z += x + 1;
              }
              lstPodSmetki[ j ] = cur.smetkaDebit.Substring( z + 1 );
            }

            // The root is limited to 8 characters and each sub-account to 12.
            if( koren.Length > 8 )
              koren = koren.Remove( 8 );

            for( int i = 0; i < 6; i++ )
            {
              if( lstPodSmetki[ i ].Length > 12 )
                lstPodSmetki[ i ] = lstPodSmetki[ i ].Remove( 12 );
            }
            // Write, not WriteLine: the credit account and amount below continue this same line.
            // Five empty fields follow each account group.
            sw.Write( "2¤{0}¤{1}¤{2}¤{3}¤{4}¤{5}¤{6}¤¤¤¤¤", koren, lstPodSmetki[ 0 ], lstPodSmetki[ 1 ], lstPodSmetki[ 2 ], lstPodSmetki[ 3 ], lstPodSmetki[ 4 ], lstPodSmetki[ 5 ] );

            // The same split is repeated for the credit account, with fresh empty slots so debit
            // values don't carry over.
            koren = "";
            lstPodSmetki.Clear();
            for( int i = 0; i < 6; i++ )
              lstPodSmetki.Add( "" );

            if( (z = cur.smetkaKredit.IndexOf( ' ' )) < 0 )
            {
              koren = cur.smetkaKredit;
            }
            else
            {
              koren = cur.smetkaKredit.Remove( z );
              int j = 0;
              while( cur.smetkaKredit.Substring( z + 1 ).IndexOf( ' ' ) > 0 )
              {
                int x = cur.smetkaKredit.Substring( z + 1 ).IndexOf( ' ' );
                lstPodSmetki[ j++ ] = cur.smetkaKredit.Substring( z + 1 ).Remove( x );
                z += x + 1;
              }
              lstPodSmetki[ j ] = cur.smetkaKredit.Substring( z + 1 );
            }

            if( koren.Length > 8 )
              koren = koren.Remove( 8 );

            for( int i = 0; i < 6; i++ )
            {
              if( lstPodSmetki[ i ].Length > 12 )
                lstPodSmetki[ i ] = lstPodSmetki[ i ].Remove( 12 );
            }
            // Ends the type 2 line with the template total formatted to two decimals.
            sw.WriteLine( "{0}¤{1}¤{2}¤{3}¤{4}¤{5}¤{6}¤¤¤¤¤{7}", koren, lstPodSmetki[ 0 ], lstPodSmetki[ 1 ], lstPodSmetki[ 2 ], lstPodSmetki[ 3 ], lstPodSmetki[ 4 ], lstPodSmetki[ 5 ], suma.ToString( "0.00" ) );
          }
        }
      }

      // Reads the creation time of the .DAT file just written. It writes one line with the first
      // scheme's caption and that date and time, then the date and time repeated.
      using( StreamWriter swDesk = new StreamWriter( string.Format( sIzhDir, iOperatorN, iProtokolN, "NOM" ), false, Encoding.GetEncoding( 1251 ) ) )
      {
        DateTime dt = File.GetCreationTime( string.Format( sIzhDir, iOperatorN, iProtokolN, "DAT" ) );
        swDesk.WriteLine( "{0}¤{1}¤{2}¤{1}¤{2}", (lstShemi[ 0 ].ime.Length <= 40) ? (lstShemi[ 0 ].ime) : (lstShemi[ 0 ].ime.Remove( 40 )), dt.ToString( "dd.MM.yy" ), dt.ToString( "HH:mm:ss" ) );
      }
    }

    /// <summary>
    /// Opens the folder browser at the current path, then recomputes the free protocol number for
    /// whatever folder the field now holds, even if the browser was cancelled.
    /// </summary>
    private void button1_Click( object sender, EventArgs e )
    {
      this.fbdPat.SelectedPath = this.eIzhod.Text;
      if( this.fbdPat.ShowDialog( this ) == DialogResult.OK )
        this.eIzhod.Text = this.fbdPat.SelectedPath;

      int i = 1;
      while( File.Exists( this.eIzhod.Text + "\\" + string.Format( sFmtFN, this.nastr.iOperatorN, i, "NOM" ) ) || File.Exists( this.eIzhod.Text + "\\" + string.Format( sFmtFN, this.nastr.iOperatorN, i, "nom" ) ) )
        i++;
      this.eProtN.Text = i.ToString( );
    }
  }
}
