/*
 * Holds the program registration: company, allowed company and station counts, module flags,
 * version, id number and key. The default constructor creates the registraciq and stancii tables
 * if missing and reads the stored row, falling back to empty strings, no modules and counts of 1.
 * The four-argument constructor derives the counts and modules from a key and id number instead.
 * ZapaziDB overwrites the stored row, and GetIDNumber builds an id number from the baseboard
 * serial and the company name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using System.Management;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
  public class Registraciq
  {
    public string firma;
    public int broiFirmi;
    public int broiStancii;
    /// <summary>
    /// Bit flags, one per enabled module.
    /// </summary>
    public ZaplatiModuli zapModuli;
    public string versiq;
    public string idNomer;
    public string regKliuch;

    public Registraciq()
    {
      SqlConnection cnn = new SqlConnection(Global.strMainConn);
      SqlCommand cmd = new SqlCommand();
      cmd.Connection = cnn;
      try
      {
        cnn.Open();
        // stancii is created only in the same block as registraciq, so it is made only when
        // registraciq is absent.
        cmd.CommandText =
          @"if not exists (select object_id from sys.objects where object_id = OBJECT_ID(N'[dbo].[registraciq]') AND type in (N'U'))
begin
CREATE TABLE [dbo].[registraciq](
[reg_firma] [nvarchar](50) COLLATE Cyrillic_General_CI_AS NOT NULL,
[reg_broi_stancii] [int] NOT NULL,
[reg_broi_firmi] [int] NOT NULL,
[reg_moduli] [bigint] NOT NULL,
[reg_moduli2] [bigint] NOT NULL CONSTRAINT [DF_registraciq_reg_moduli2]  DEFAULT ((0)),
[reg_versiq] [nvarchar](20) COLLATE Cyrillic_General_CI_AS NOT NULL,
[reg_idnomer] [nvarchar](10) COLLATE Cyrillic_General_CI_AS NOT NULL,
[reg_kliuch] [nvarchar](50) COLLATE Cyrillic_General_CI_AS NOT NULL,
CONSTRAINT [PK_registraciq] PRIMARY KEY CLUSTERED 
([reg_firma] ASC)WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
) ON [PRIMARY]
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'rezerva' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'registraciq', @level2type=N'COLUMN',@level2name=N'reg_moduli2'
CREATE TABLE [dbo].[stancii](
[st_stanciq] [nvarchar](50) COLLATE Cyrillic_General_CI_AS NOT NULL,
[st_data] [datetime] NOT NULL,
CONSTRAINT [PK_stancii] PRIMARY KEY CLUSTERED 
([st_stanciq] ASC)WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
) ON [PRIMARY]
EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'data na posledno vlizane' ,@level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'stancii', @level2type=N'COLUMN',@level2name=N'st_data'
end";
        cmd.ExecuteNonQuery();
        cmd.CommandText = @"select reg_firma, reg_broi_stancii, reg_broi_firmi, reg_moduli, reg_moduli2, reg_versiq, reg_idnomer, reg_kliuch from registraciq";
        SqlDataReader dr = cmd.ExecuteReader();
        // Only the first row is used; reg_moduli2 is selected but not read.
        if (dr.Read())
        {
          this.firma = (string)dr["reg_firma"];
          this.broiFirmi = (int)dr["reg_broi_firmi"];
          this.broiStancii = (int)dr["reg_broi_stancii"];
          this.zapModuli = (ZaplatiModuli)((long)dr["reg_moduli"]);
          this.versiq = (string)dr["reg_versiq"];
          this.idNomer = (string)dr["reg_idnomer"];
          this.regKliuch = (string)dr["reg_kliuch"];
        }
        else
        {
          this.firma =
          this.versiq =
          this.idNomer =
          this.regKliuch = "";
          this.zapModuli = 0;
          this.broiFirmi =
          this.broiStancii = 1;
        }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message, "Грешка при четене на регистрацията на програмата", MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.firma =
          this.versiq =
          this.idNomer =
          this.regKliuch = "";
        this.zapModuli = 0;
        this.broiFirmi =
        this.broiStancii = 1;
      }
    }

    /// <summary>
    /// Decodes the key: it removes dashes, unscrambles with the id digits, maps G–M to '0', then
    /// reads hex counts and module bits.
    /// </summary>
    public Registraciq(string reg, string id, string klient, string v)
    {
      regKliuch = reg;
      idNomer = id;
      firma = klient;
      versiq = v;
      string s = regKliuch.Replace("-", "");
      Char[] br = s.ToCharArray();
      char temp;
      // Each id character is read as a digit (char minus 48) and used as a key position, and outer
      // pairs are swapped inward. For example, id "31" swaps br[3] and br[1].
      for (int i = idNomer.Length / 2 - 1; i >= 0; i--)
      {
        temp = br[idNomer[i] - 48];
        br[idNomer[i] - 48] = br[idNomer[idNomer.Length - i - 1] - 48];
        br[idNomer[idNomer.Length - i - 1] - 48] = temp;
      }
      for (int i = 0; i < br.Length; i++)
      {
        if (br[i] == 'G' ||
          br[i] == 'H' ||
          br[i] == 'I' ||
          br[i] == 'J' ||
          br[i] == 'K' ||
          br[i] == 'L' ||
          br[i] == 'M')
          br[i] = '0';
      }
      s = new string(br);
      // The last two hex chars give the station count, and the two before them give the company
      // count. For example, an ending of "0A05" gives 5 stations and 10 companies.
      broiStancii = int.Parse(s.Substring(s.Length - 2, 2), System.Globalization.NumberStyles.HexNumber);
      s = s.Remove(s.Length - 2);
      broiFirmi = int.Parse(s.Substring(s.Length - 2, 2), System.Globalization.NumberStyles.HexNumber);
      s = s.Remove(s.Length - 2);
      // The remaining pairs expand to bits, most significant first; an odd trailing char is
      // ignored. For example, "A3" gives 10100011.
      BitArray ba = new BitArray(s.Length / 2 * 8);
      int i1;
      int j;
      int subjazba;
      int x;
      for (i1 = 0; i1 < ba.Count / 8; i1++)
      {
        j = 7;
        subjazba = int.Parse(s.Substring(i1 * 2, 2), System.Globalization.NumberStyles.HexNumber);
        for (x = 0; x < 8; x++)
        {
          ba[i1 * 8 + x] = ((subjazba) & (int)(Math.Pow(2, j))) > 0 ? true : false;
          j--;
        }
      }
      zapModuli = 0;
      int modul = 0;
      int suma = 0;
      // Bits 3, 7, 11 and so on are parity bits and must match whether the three bits before them
      // have an odd number set. Other bits map in turn to flags. For example, bits 1,0,1 give
      // flags 1|4, and parity must be 0.
      for (int i11 = 0; i11 < ba.Count; i11++)
      {
        if (i11 != 0 && (i11 + 1) % 4 == 0)
        {
          if ((suma % 2 > 0) != ba[i11])
          {
            // A failed check resets modules and counts but keeps the key, id, company and version.
            MessageBox.Show("Невалиден регистрационен ключ!", "Регистрация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            zapModuli = 0;
            broiFirmi =
            broiStancii = 1;
            return;
          }
          else
            suma = 0;
        }
        else if (ba[i11])
        {
          suma++;
          zapModuli |= (ZaplatiModuli)(Math.Pow(2, modul++));
        }
        else
          modul++;
      }
    }

    /// <summary>
    /// Deletes every row, then inserts the current values as one row. It returns "" on success or
    /// the exception message; null strings are stored as "" and reg_moduli2 as 0.
    /// </summary>
    public string ZapaziDB()
    {
      SqlConnection cnn = new SqlConnection(Global.strMainConn);
      SqlCommand cmd = new SqlCommand();
      cmd.Connection = cnn;
      string err;
      try
      {
        cnn.Open();
        cmd.CommandText = "delete from registraciq";
        cmd.ExecuteNonQuery();
        cmd.CommandText = "insert into registraciq (reg_firma, reg_broi_firmi, reg_broi_stancii, reg_moduli, reg_moduli2, reg_versiq, reg_idnomer, reg_kliuch) " +
                          "values (@firma, @broiFirmi, @broiStancii, @moduli, @moduli2, @versiq, @idNomer, @kliuch)";
        cmd.Parameters.AddWithValue("@firma", (object)this.firma ?? "");
        cmd.Parameters.AddWithValue("@broiFirmi", this.broiFirmi);
        cmd.Parameters.AddWithValue("@broiStancii", this.broiStancii);
        cmd.Parameters.AddWithValue("@moduli", (long) this.zapModuli);
        cmd.Parameters.AddWithValue("@moduli2", 0);
        cmd.Parameters.AddWithValue("@versiq", (object)this.versiq ?? "");
        cmd.Parameters.AddWithValue("@idNomer", (object)this.idNomer ?? "");
        cmd.Parameters.AddWithValue("@kliuch", (object)this.regKliuch ?? "");
        cmd.ExecuteNonQuery();
        err = "";
      }
      catch (Exception e)
      {
        err = e.Message;
      }
      return err;
    }

    /// <summary>
    /// Uses the SerialNumber of the last Win32_BaseBoard returned. Serials shorter than 5 chars
    /// give a fixed result, and firma must be non-empty.
    /// </summary>
    public static string GetIDNumber(string firma)
    {
      String idnomer = "";
      String temp = "";
      try
      {
        ConnectionOptions Conn = new ConnectionOptions();
        ManagementScope CimWMI = new ManagementScope(@"ROOT\CIMV2", Conn);
        CimWMI.Connect();
        ObjectQuery CimQuery = new ObjectQuery("SELECT * FROM Win32_BaseBoard");
        ManagementObjectSearcher CimQuerySsearcher = new ManagementObjectSearcher(CimWMI, CimQuery);
        foreach (ManagementObject mob in CimQuerySsearcher.Get())
        {
          temp = mob["SerialNumber"].ToString();
        }
      }
      catch (NotImplementedException)
      {
        // No WMI (Mono): no baseboard serial, as below.
      }
      if (temp.Length < 5)
        return "2518-2731";
      // For example, serial "AB12345" and firma "Firma" give "AB145Far". Non-digits become their
      // char code mod 10 (A→5, B→6, F→0, a→7, r→4), giving "56145074", which is returned as
      // "5614-5074".
      temp = temp.Substring(0, 3) + temp.Substring(temp.Length - 2, 2);
      temp += firma[0].ToString() + firma[firma.Length - 1].ToString() + firma[firma.Length / 2].ToString();
      idnomer = "";
      for (int j = 0; j < temp.Length; j++)
      {
        if (temp[j] < '0' || temp[j] > '9')
          idnomer += ((char)(temp[j] % 10 + 48)).ToString();
        else
          idnomer += temp[j].ToString();
      }
      return idnomer.Insert(4, "-");
    }
  }
}
