/*
 * Closes the working payroll month, choosing the path by comparing Global.rabMesec with
 * Global.tekMesec. For the current month it runs MCmplt.MonthComplete behind a progress dialog,
 * then writes up to four Windows-1251 text reports from the collections MCmplt filled and opens
 * each report in a document window. For an earlier month it collects the employees of the unit
 * typed in eZveno and runs either the old-sums or the regular closing once per month step until
 * tekMesec is reached. It asks the user before each further month.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Zaplati.Pechat;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.VedRecap;

namespace Zaplati
{
  public partial class FrmMCmplt : Form
  {
    public FrmMCmplt()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The unit field and both checkboxes matter only when an earlier month is closed, so they are
    /// enabled only when rabMesec differs from tekMesec.
    /// </summary>
    private void FrmMCmplt_Load(object sender, EventArgs e)
    {
      Text = Global.rabMesec == Global.tekMesec ? "Приключване на месец " + Global.rabMesec.ToString("MMM, yyyyг.")
                                                : "Приключване на стар месец: " + Global.rabMesec.ToString("MMM, yyyyг.");
      eZveno.Enabled = ckbSamoSS.Enabled = ckbImaVed.Enabled = Global.rabMesec != Global.tekMesec;
    }

    /// <summary>
    /// bOk carries DialogResult.OK, so the form closes after this handler unless DialogResult is
    /// reset to None. That reset happens on interruption, which keeps the dialog open.
    /// </summary>
    private void bOk_Click(object sender, EventArgs e)
    {
      if (Global.rabMesec == Global.tekMesec)
      {
        // FrmInfoEkran calls MonthComplete with an empty argument array and shows progress under
        // the three captions. Its prekasvane flag reports whether the run was interrupted.
        FrmInfoEkran frmIE = new FrmInfoEkran(Text, new SpravkaMetodBool(MCmplt.MonthComplete), new object[0],
          new string[] { "Операция:", "Служител:", "Данни:" });
        frmIE.ShowDialog(this);
        if (frmIE.prekasvane)
        {
          MessageBox.Show(this, "Приключването беше прекъснато!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          DialogResult = System.Windows.Forms.DialogResult.None;
          return;
        }
        // stariProcenti maps an employee key to the old class percent. The same key is used to
        // index Global.kadList and noviProcenti for each row.
        if (MCmplt.stariProcenti.Count > 0)
        {
          using (StreamWriter writer = new StreamWriter(
            "chgcls.ref", false, Encoding.GetEncoding(1251)))
          {
            // AddDays(-1) gives the day before rabMesec, so a rabMesec of the 1st of a month
            // yields the last day of the previous month.
            string line = "Служители с порменен процент за клас към " + Global.rabMesec.AddDays(-1).ToString("dd-MM-yyyyг.");
            writer.WriteLine(line);
            // The rule is as long as the header, so a 60-character title gets 60 '=' signs.
            // WriteLine("\r\n") then ends the rule and adds a blank line.
            for (int i = 0; i < line.Length; i++)
            {
              writer.Write("=");
            }
            writer.WriteLine("\r\n");
            writer.WriteLine(Global.predpriqtie + "\r\n");
            line = " No:  Сл. номер:              Име:                    Стар клас:  Нов клас:";
            writer.WriteLine(line);
            for (int i = 0; i < line.Length; i++)
            {
              writer.Write("_");
            }
            writer.WriteLine("\r\n");
            int br = 1;
            foreach (KeyValuePair<int, decimal> item in MCmplt.stariProcenti)
            {
              // Columns are a 3-wide row number, a 12-wide service number, the name padded to 35
              // characters by PodravnqvaneText, and both percents 8 wide.
              writer.WriteLine("{0,3}. {1, 12} {2} {3, 8} % {4, 8} %", br++, Global.kadList[item.Key].kadSlNo,
                ObstiFunkcii.PodravnqvaneText(Global.kadList[item.Key].ime, 35, HorizontalAlignment.Left),
                MCmplt.stariProcenti[item.Key], MCmplt.noviProcenti[item.Key]);
            }
          }
          FrmDocument frmD = new FrmDocument("chgcls.ref", Encoding.GetEncoding(1251));
          frmD.MdiParent = Owner;
          frmD.Text = "chgcls.ref";
          frmD.Show();
        }
        // This report runs only when noviProcenti has more entries than stariProcenti. The check
        // at 256 then lists only keys with no old percent. If all old keys are also new keys, 5
        // new and 3 old entries give 2 rows.
        if (MCmplt.noviProcenti.Count > MCmplt.stariProcenti.Count)
        {
          using (StreamWriter writer = new StreamWriter(
            "newcls.ref", false, Encoding.GetEncoding(1251)))
          {
            string line = "Служители с нов процент за клас към " + Global.rabMesec.AddDays(-1).ToString("dd-MM-yyyyг.");
            writer.WriteLine(line);
            for (int i = 0; i < line.Length; i++)
            {
              writer.Write("=");
            }
            writer.WriteLine("\r\n");
            writer.WriteLine(Global.predpriqtie + "\r\n");
            line = " No:  Сл. номер:              Име:                    Клас:";
            writer.WriteLine(line);
            for (int i = 0; i < line.Length; i++)
            {
              writer.Write("_");
            }
            writer.WriteLine("\r\n");
            int br = 1;
            foreach (KeyValuePair<int, decimal> item in MCmplt.noviProcenti)
            {
              if (!MCmplt.stariProcenti.ContainsKey(item.Key))
              {
                writer.WriteLine("{0,3}. {1, 12} {2} {3, 3} %", br++, Global.kadList[item.Key].kadSlNo,
                  ObstiFunkcii.PodravnqvaneText(Global.kadList[item.Key].ime, 35, HorizontalAlignment.Left),
                  MCmplt.noviProcenti[item.Key]);
              }
            }
          }
          FrmDocument frmD = new FrmDocument("newcls.ref", Encoding.GetEncoding(1251));
          // This window's MDI parent is the open form named MainForm, while the other reports use
          // Owner.
          frmD.MdiParent = Application.OpenForms["MainForm"];
          frmD.Text = "newcls.ref";
          frmD.Show();
        }
        // maikiSpravka holds lines that MCmplt has already formatted, and they are written
        // unchanged.
        if (MCmplt.maikiSpravka.Count > 0)
        {
          using (StreamWriter writer = new StreamWriter("maiki.ref", false, Encoding.GetEncoding(1251)))
          {
            string line = "Служители в отпуск по бременност и раждане, чиито болничен изтича през " + Global.rabMesec.ToString("MM-yyyyг.");
            writer.WriteLine(line);
            for (int i = 0; i < line.Length; i++)
            {
              writer.Write("=");
            }
            writer.WriteLine("\r\n");
            writer.WriteLine(Global.predpriqtie + "\r\n");
            line = "No:  Сл. номер:   Име:                                               до 45 дни:   до 410 дни: ";
            writer.WriteLine(line);
            for (int i = 0; i < line.Length; i++)
            {
              writer.Write("_");
            }
            writer.WriteLine("\r\n");
            for (int i = 0; i < MCmplt.maikiSpravka.Count; i++)
            {
              writer.WriteLine(MCmplt.maikiSpravka[i]);
            }
          }
          FrmDocument frmD = new FrmDocument("maiki.ref", Encoding.GetEncoding(1251));
          frmD.MdiParent = Owner;
          frmD.Text = "maiki.ref";
          frmD.Show();
        }
        // otsSpravka lines are likewise pre-formatted and written one per line.
        if (MCmplt.otsSpravka.Count > 0)
        {
          using (StreamWriter writer = new StreamWriter("ots.ref", false, Encoding.GetEncoding(1251)))
          {
            string line = "Служители в отпуск по болест, чиито болничен изтича след " + Global.rabMesec.ToString("dd-MM-yyyyг.");
            writer.WriteLine(line);
            for (int i = 0; i < line.Length; i++)
            {
              writer.Write("=");
            }
            writer.WriteLine("\r\n");
            writer.WriteLine(Global.predpriqtie + "\r\n");
            line = "No:  Сл. номер:   Име:                                               до дата:    ";
            writer.WriteLine(line);
            for (int i = 0; i < line.Length; i++)
            {
              writer.Write("_");
            }
            writer.WriteLine("\r\n");
            for (int i = 0; i < MCmplt.otsSpravka.Count; i++)
            {
              writer.WriteLine(MCmplt.otsSpravka[i]);
            }
          }
          FrmDocument frmD = new FrmDocument("ots.ref", Encoding.GetEncoding(1251));
          frmD.MdiParent = Owner;
          frmD.Text = "ots.ref";
          frmD.Show();
        }
        // The employee list is rebuilt for rabMesec only after the reports, which look up names
        // through the existing list by key.
        Global.kadList = new KadriPoRedCollection(Global.rabMesec);
      }
      else
      {
        // kadID and textEmpl are parallel lists, so index i in both refers to the same employee of
        // pomKadList.
        List<int> kadID = new List<int>();
        List<String> textEmpl = new List<string>();
        KadriPoRedCollection pomKadList = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
        for (int i = 0; i < pomKadList.Count; i++)
        {
          kadID.Add(pomKadList[i].kadID);
          textEmpl.Add(pomKadList[i].kadSlNo + ", " + pomKadList[i].ime);
        }
        DateTime d = Global.rabMesec;
        // Runs once per month step from rabMesec up to, but not including, tekMesec. For example,
        // rabMesec in March and tekMesec in June give at most three runs, with a confirmation
        // before April and May.
        while (d < Global.tekMesec)
        {
          // In old-sums mode SSMonthComplete receives the IDs and the display texts. Otherwise
          // PMonthComplete receives the IDs and a flag word.
          if (ckbSamoSS.Checked && ckbSamoSS.Enabled)
          {
            FrmInfoEkran frmIE = new FrmInfoEkran(Text, new SpravkaMetodBool(MCmplt.SSMonthComplete),
              new object[] { kadID, textEmpl }, new string[] { "Операция:", "Служител:", "Данни:" });
            frmIE.ShowDialog(this);
            if (frmIE.prekasvane)
            {
              MessageBox.Show(this, "Приключването беше прекъснато!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
              DialogResult = System.Windows.Forms.DialogResult.None;
              return;
            }
          }
          else
          {
            int v = 0;
            if (ckbImaVed.Checked)
            {
              // Bit 0 of v tells PMonthComplete that the 'Доплащане' sheet exists, so v is either
              // 0 or 1.
              v |= 1;
            }
            FrmInfoEkran frmIE = new FrmInfoEkran(Text, new SpravkaMetodBool(MCmplt.PMonthComplete),
              new object[] { kadID, v }, new string[] { "Операция:", "Служител:", "Данни:" });
            frmIE.ShowDialog(this);
            if (frmIE.prekasvane)
            {
              MessageBox.Show(this, "Приключването беше прекъснато!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
              DialogResult = System.Windows.Forms.DialogResult.None;
              return;
            }
          }
          d = d.AddMonths(1);
          // The question is asked only when another month remains. Answering No stops the loop but
          // leaves DialogResult as OK, so the dialog still closes.
          if (d < Global.tekMesec && 
            MessageBox.Show(this, "Приключване на минал месец " + d.ToString("MM-yyyy г.") + "?", "Приключване", 
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          {
            return;
          }
        }
      }
    }

    private void bHelp_Click(object sender, EventArgs e)
    {
      // Opens topic 40 of the help file named in HelpNamespace, the same topic ID that the
      // designer assigned to the form itself.
      Help.ShowHelp(this, hlpMcmplt.HelpNamespace, HelpNavigator.TopicId, "40");
    }
  }
}
