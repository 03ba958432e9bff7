/*
 * Collects document, folder and inventory data for an export dialog and writes an XML transfer
 * file with a debit row and a credit row for each template that has a sum. Load fills the fields
 * from saved settings and the working month. OK validates the fields, saves the counters and
 * output path, builds a staff collection for the chosen unit and runs the base Export method
 * through FrmInfoEkran. Zapis then writes the file, which is opened in a document window read as
 * code page 1251. The settings object nastr is shared between Load, OK and the persisted
 * configuration section.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using custKalendar;
using Zaplati.Pechat;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Spravki
{
  public partial class FrmExpAC2007 : Zaplati.Spravki.SchShemiExportBase
  {
    /// <summary>
    /// Created in the constructor, read by Load to fill the fields, and updated and saved by
    /// bOK_Click before the export runs.
    /// </summary>
    NastroikiAC2007 nastr;

    public FrmExpAC2007(List<SchetovodnaShema> shemi)
      : base(shemi)
    {
      InitializeComponent();
      sFmtFN = "{0}";
      nastr = new NastroikiAC2007();
    }

    /// <summary>
    /// Persists the output path and the starting document and folder numbers under the section
    /// named in SetSectionName, through the base class's load and save hooks.
    /// </summary>
    class NastroikiAC2007 : Nastroiki
    {
      public string sIzhFile;
      public int iDocN;
      public int iPapkaN;

      internal NastroikiAC2007() : base() { }

      /// <summary>
      /// With no stored configuration, all three defaults apply. A stored key that is not a number
      /// makes TryParse set the counter to 0; for example, "abc" gives iDocN 0, not 1.
      /// </summary>
      protected override void ZarediNastroiki()
      {
        if (config == null)
        {
          sIzhFile = "ACImport.xml";
          iDocN = 1;
          iPapkaN = 1;
          return;
        }
        //sIzhFile
        if (config.Stoinosti["sIzhFile"] != null)
          sIzhFile = config.Stoinosti["sIzhFile"].Value;
        else
          sIzhFile = "ACImport.xml";
        //iDocN
        if (config.Stoinosti["iDocN"] != null)
          int.TryParse(config.Stoinosti["iDocN"].Value, out iDocN);
        else
          iDocN = 1;
        //iPapkaN
        if (config.Stoinosti["iPapkaN"] != null)
          int.TryParse(config.Stoinosti["iPapkaN"].Value, out iPapkaN);
        else
          iPapkaN = 1;
      }

      /// <summary>
      /// Each key is added if absent and overwritten otherwise, so saving twice never duplicates a
      /// key. Numbers are stored as text; for example, iDocN 5 becomes "5".
      /// </summary>
      protected override void ZapazvaneNastroiki()
      {
        if (config.Stoinosti["sIzhFile"] == null)
          config.Stoinosti.Add("sIzhFile", sIzhFile);
        else
          config.Stoinosti["sIzhFile"].Value = sIzhFile;
        if (config.Stoinosti["iDocN"] == null)
          config.Stoinosti.Add("iDocN", iDocN.ToString());
        else
          config.Stoinosti["iDocN"].Value = iDocN.ToString();
        if (config.Stoinosti["iPapkaN"] == null)
          config.Stoinosti.Add("iPapkaN", iPapkaN.ToString());
        else
          config.Stoinosti["iPapkaN"].Value = iPapkaN.ToString();
      }

      protected override void SetSectionName()
      {
        sectionName = "ExpAC2007";
      }
    }

    private void FrmExpAC2007_Load(object sender, EventArgs e)
    {
      // The document date is the last day of the working month. For example, February in a leap
      // year gives day 29 through DaysInMonth. The accounting date copies it.
      edtpDataDoc.data = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
      edtpDataSchet.data = edtpDataDoc.data;
      eDocN.Text = nastr.iDocN.ToString();
      eIzhod.Text = nastr.sIzhFile;
      // Requires at least one scheme in lstShemi. The folder name and scheme field take the first
      // scheme's name, and the scheme field gains " + ..." when there are more.
      ePapkaIme.Text = lstShemi[0].ime;
      ePapkaN.Text = nastr.iPapkaN.ToString();
      eImeShema.Text = lstShemi[0].ime;
      if (lstShemi.Count > 1)
        eImeShema.Text += " + ...";
    }

    private void bIzborFile_Click(object sender, EventArgs e)
    {
      if (eIzhod.Text != "")
        sfdXml.InitialDirectory = Path.GetFullPath(eIzhod.Text);
      // The text box changes only when the dialog is confirmed; cancelling keeps the previous
      // path.
      if (sfdXml.ShowDialog(this) == DialogResult.OK)
        eIzhod.Text = sfdXml.FileName;
    }

    private void bOK_Click(object sender, EventArgs e)
    {
      errProv.Clear();
      int temp;
      if (ePapkaIme.Text == "")
      {
        errProv.SetError(ePapkaIme, "Не сте въвели име на папка!");
        ePapkaIme.Focus();
      }
      if ((ePapkaN.Text == "") || (!int.TryParse(ePapkaN.Text, out temp)))
      {
        errProv.SetError(ePapkaN, "Не сте въвели номер на папка!");
        ePapkaN.Focus();
      }
      if ((eDocN.Text == "") || (!int.TryParse(eDocN.Text, out temp)))
      {
        errProv.SetError(eDocN, "Не сте въвели номер на документ!");
        eDocN.Focus();
      }
      // Only the folder part of the path must exist, and the file itself may be new. A bare file
      // name such as the default has an empty folder part, which Directory.Exists reports as
      // missing, so a full path is needed.
      if ((eIzhod.Text == "") || (!Directory.Exists(Path.GetDirectoryName(eIzhod.Text))))
      {
        errProv.SetError(eIzhod, "Не сте избрали изходен файл!");
        eIzhod.Focus();
      }
      // All four checks run before this, so every bad field is flagged and focus ends on the last
      // one that failed. A non-empty error text on any of the four fields means at least one field
      // was flagged.
      if (errProv.GetError(ePapkaIme) != "" || errProv.GetError(ePapkaN) != "" || errProv.GetError(eDocN) != "" || errProv.GetError(eIzhod) != "")
      {
        // bOK carries DialogResult.OK, so resetting it to None keeps the form open for correction.
        this.DialogResult = DialogResult.None;
        return;
      }
      // int.Parse cannot throw here because TryParse succeeded on the same text above. Settings
      // are saved before the unit check, so they persist even if the unit is missing or the export
      // is interrupted.
      nastr.iDocN = int.Parse(eDocN.Text);
      nastr.sIzhFile = eIzhod.Text;
      nastr.iPapkaN = int.Parse(ePapkaN.Text);
      nastr.Zapazvane();
      KadriPoRedCollection srKarti = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
      // An empty collection is treated as a unit that does not exist, and the form stays open.
      if (srKarti.Count == 0)
      {
        MessageBox.Show(this, "Не съществува такова звено!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.DialogResult = DialogResult.None;
        return;
      }
      string zaglavie = "Схема: " + eImeShema.Text;
      SpravkaMetod metod = new SpravkaMetod(this.Export);
      FrmInfoEkran frmInfo;
      // The three objects and three prefixes go to FrmInfoEkran together with the Export delegate.
      // If it reports prekasvane, no file is written and the form stays open.
      object[] obr = new object[] { srKarti, lstShemi, eZveno.Text };
      string[] prefix = new string[] { "Схема:", "Шаблон:", "Служител:" };
      frmInfo = new FrmInfoEkran(zaglavie, metod, obr, prefix);
      frmInfo.ShowDialog(this);
      if (frmInfo.prekasvane)
      {
        this.DialogResult = DialogResult.None;
        return;
      }
      if (Zapis())
      {
        // The written file is shown as an MDI child of the form's owner, read with the
        // Windows-1251 code page.
        FrmDocument frmDoc = new FrmDocument(eIzhod.Text, Encoding.GetEncoding(1251));
        frmDoc.MdiParent = this.Owner;
        frmDoc.Text = eIzhod.Text;
        frmDoc.Show();
      }
    }

    /// <summary>
    /// Document numbers continue across all schemes, while folder numbers restart for each scheme,
    /// and both start one above the entered value. For example, entered numbers 10 and 3 with two
    /// schemes of two included templates each give DocNum 11, 12, 13, 14 and FolderNum 4, 5, 4, 5.
    /// </summary>
    protected override bool Zapis()
    {
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.ConformanceLevel = ConformanceLevel.Auto;
      settings.CloseOutput = true;
      settings.Indent = true;
      settings.NewLineHandling = NewLineHandling.Entitize;
      using (XmlWriter writer = XmlWriter.Create(eIzhod.Text, settings))
      {
        writer.WriteStartDocument();
        writer.WriteStartElement("AsTransferFile");
        writer.WriteAttributeString("MadeOn", DateTime.Today.ToString("dd-MM-yyyy"));
        writer.WriteAttributeString("OpisID", "");
        writer.WriteAttributeString("OpisName", eOpisIme.Text);
        writer.WriteAttributeString("ASUser", "");
        writer.WriteAttributeString("PeriodYearMonth", Global.rabMesec.ToString("yyyyMM"));
        writer.WriteAttributeString("OpisCreated", edtpOpisSazdavane.data.ToString("dd-MM-yyyy"));
        writer.WriteAttributeString("OpisLastChange", edtpDataPromqna.data.ToString("dd-MM-yyyy"));
        writer.WriteAttributeString("Auto", "1");
        writer.WriteStartElement("Docs");
        int docN = int.Parse(eDocN.Text);
        int papkaN = int.Parse(ePapkaN.Text);
        int docCnt = 1;
        for (int i = 0; i < lstShemi.Count; i++)
        {
          int folderCnt = 1;
          for (int j = 0; j < lstShemi[i].shabloni.Count; j++)
          {
            // A template with no entry in dicShablonSuma writes nothing and uses up no document or
            // folder number.
            if (!dicShablonSuma.ContainsKey(lstShemi[i].shabloni[j].shabID))
              continue; //danniq ot dadeniq shablon ne otgovaqt na usloviq za vklvuchvane
            SchShablon shablon = lstShemi[i].shabloni[j];
            writer.WriteStartElement("Document");
            writer.WriteAttributeString("DocNum", (docN + docCnt++).ToString());
            writer.WriteAttributeString("DateDoc", edtpDataDoc.data.ToString("dd-MM-yyyy"));
            writer.WriteAttributeString("DateAcc", edtpDataSchet.data.ToString("dd-MM-yyyy"));
            writer.WriteAttributeString("FolderNum", (papkaN + folderCnt++).ToString());
            writer.WriteAttributeString("FolderName", shablon.shablon);
            writer.WriteAttributeString("Text", "");
            writer.WriteAttributeString("Text2", "");
            //debit
            List<string> AS = shablon.AnalitichnostiDebit(8);
            if (AS[0].Length > 10)
              AS[0] = AS[0].Remove(10);
            for (int k = 1; k < 9; k++)
              if (AS[k].Length > 12)
                AS[k] = AS[k].Remove(12);
            writer.WriteStartElement("Row");
            writer.WriteElementString("Type", "1"); //debit
            writer.WriteElementString("Acc", AS[0]);
            writer.WriteStartElement("Levels");
            // Only non-empty levels become attributes A1, A2 and so on. A template with no levels
            // writes an empty Levels element.
            for (int k = 1; k < AS.Count; k++)
              if (AS[k] != "")
                writer.WriteAttributeString("A" + k, AS[k]);
            writer.WriteEndElement();//Levels
            // The same template sum is written on the debit and credit rows, so each document
            // balances. ToString("0.00") uses the current culture's decimal separator.
            writer.WriteElementString("Sum", dicShablonSuma[shablon.shabID].ToString("0.00"));
            writer.WriteEndElement();//Row
            //kredit
            AS = shablon.AnalitichnostiKredit(8);
            if (AS[0].Length > 10)
              AS[0] = AS[0].Remove(10);
            for (int k = 1; k < 9; k++)
              if (AS[k].Length > 12)
                AS[k] = AS[k].Remove(12);
            writer.WriteStartElement("Row");
            writer.WriteElementString("Type", "2");
            writer.WriteElementString("Acc", AS[0]);
            writer.WriteStartElement("Levels");
            for (int k = 1; k < AS.Count; k++)
              if (AS[k] != "")
                writer.WriteAttributeString("A" + k, AS[k]);
            writer.WriteEndElement(); //Levels
            writer.WriteElementString("Sum", dicShablonSuma[shablon.shabID].ToString("0.00"));
            writer.WriteEndElement();//Row
            writer.WriteEndElement();//Document
          }
        }
        writer.WriteEndElement(); //Docs
        writer.WriteEndElement(); //AsTransferFile
        writer.WriteEndDocument();
        writer.Flush();//ne e zadulijetelno poneje e using i shte se izlede ot nego i shte izverne Dispose();
      }
      return true;
    }
  }
}
