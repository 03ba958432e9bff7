/*
 * Holds one row of the sdelno_porachki table in memory and moves it to and from the database
 * through Global.strPredprConn. Objects are built empty for a new record, loaded by id, or built
 * from a reader row as PopalniSpisak does, and ZarediDanni maps the columns in both loading paths.
 * DobaviDB and ObnoviDB redirect to each other depending on whether iID is positive, so either one
 * saves correctly. Each database method opens its own connection, reports errors in a message box
 * instead of throwing, and closes the connection in finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using Pechat;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Sdelno
{
  public class Porachka: OperaciiDB2
  {
    /// <summary>
    /// Stays 0 until a row is loaded or inserted; ObnoviDB treats any value of 0 or below as not
    /// yet stored.
    /// </summary>
    private int iID;
    private string sNomer;
    private Klient csKlient;
    private string sOpisanie;
    /// <summary>
    /// Bit flags; the lowest bit (value 1) is exposed as prikliuchena.
    /// </summary>
    private byte iFlagove;

    public Porachka()
    {
      sNomer = "+";
      sOpisanie = "";
      csKlient = new Klient();
    }

    /// <summary>
    /// If no row matches or the query fails, the fields keep their defaults with iID 0, so a later
    /// save inserts a new row.
    /// </summary>
    public Porachka(Int32 id)
    {
      SqlConnection conn = new SqlConnection(Global.strPredprConn);
      SqlCommand komanda = new SqlCommand(
        "select porachka_id, porachka_nomer, porachka_opisanie, kl_id, porachka_flagove " +
          "from sdelno_porachki where porachka_id = " + id.ToString(),
        conn);

      try
      {
        conn.Open();                  //Otvaryame vruzkata s BD
        SqlDataReader rdr = komanda.ExecuteReader();

        if (rdr.Read())               //imame takava opisvashta informaciya
          ZarediDanni(rdr);
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message, "Porachka(int)", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        conn.Close();                 //Zatvaryame vruzkata s BD
      }
    }

    /// <summary>
    /// The reader must already be positioned on a row and carry all five columns; it is neither
    /// advanced nor closed here.
    /// </summary>
    public Porachka(SqlDataReader rdr)
    {
      ZarediDanni(rdr);
    }

    private void ZarediDanni(SqlDataReader rdr)
    {
      // These direct casts need non-null int and byte columns; a DBNull there throws
      // InvalidCastException.
      iID = (int)rdr["porachka_id"];
      sNomer = rdr["porachka_nomer"].ToString();
      sOpisanie = rdr["porachka_opisanie"].ToString();
      iFlagove = (byte)rdr["porachka_flagove"];

      // A NULL client column still yields a Klient object, so callers can read klient.ID without a
      // null check.
      if (rdr["kl_id"] != DBNull.Value)
        csKlient = new Klient((int)rdr["kl_id"]);
      else
        csKlient = new Klient();
    }

    public Int32 ID
    {
      get { return iID; }
    }

    public string nomer
    {
      get { return sNomer; }
      set { sNomer = value; }
    }

    public string opisanie
    {
      get { return sOpisanie; }
      set { sOpisanie = value; }
    }

    public Klient klient
    {
      get { return csKlient; }
      set { csKlient = value; }
    }

    public byte flagove
    {
      get { return iFlagove; }
      set { iFlagove = value; }
    }

    public bool prikliuchena
    {
      // Only the lowest bit counts: flags 3 gives true, flags 2 gives false.
      get { return (iFlagove & 1) > 0; }
      set
      {
        byte f = 1;

        // Clearing uses the mask ~1, so flags 3 becomes 2 and the other bits are kept.
        if (value)
          iFlagove |= f;
        else
          iFlagove &= (byte)~f;
      }
    }

    //================ Pomochni metodi ==================  
    
    public override string ToString()
    {
      return sNomer;
    }

    /// <summary>
    /// Identity is the database id alone, so two unsaved orders (both iID 0) compare equal;
    /// GetHashCode matches this.
    /// </summary>
    public override bool Equals(object obj)
    {
      Porachka p = obj as Porachka;
      return p != null && p.iID == iID;
    }

    public override int GetHashCode()
    {
      return iID;
    }

    //===================== Baza danni ===================

    public bool DobaviDB()
    {
      // An order that already has an id is updated instead of inserted.
      if (iID > 0)
        return ObnoviDB();

      SqlConnection conn = new SqlConnection(Global.strPredprConn);
      SqlCommand cmd = new SqlCommand();
      cmd.Connection = conn;
      cmd.CommandType = CommandType.StoredProcedure;
      cmd.CommandText = "sp_InsertPorachka";
      // The stored procedure returns the new id through this output parameter, which is read into
      // iID after execution.
      cmd.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
      cmd.Parameters.AddWithValue("@nomer", sNomer ?? "");
      cmd.Parameters.AddWithValue("@opisanie", sOpisanie ?? "");
      // A null client is replaced by an empty Klient and its ID is sent as is, unlike ObnoviDB,
      // which sends NULL for ids below 1.
      cmd.Parameters.AddWithValue("@kl_id", (csKlient ?? new Klient()).ID);  //Klient
      cmd.Parameters.AddWithValue("@flagove", iFlagove);
      
      try
      {
        conn.Open();
        cmd.ExecuteNonQuery();
        iID = (int)cmd.Parameters["@id"].Value;

        return true;
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message, "Porachka::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Deletes by the current iID; the object's fields, iID included, stay unchanged.
    /// </summary>
    public bool IztriiDB()
    {
      SqlConnection conn = new SqlConnection(Global.strPredprConn);
      SqlCommand komanda = new SqlCommand(
        "delete from sdelno_porachki where porachka_id = " + iID.ToString(),
        conn);

      try
      {
        conn.Open();     //otvaryame vruzkata s BD
        komanda.ExecuteNonQuery();

        return true;
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message, "Porachka::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      finally
      {
        conn.Close();    //zatvaryame vruzkata s BD
      }
    }

    public bool ObnoviDB()
    {
      if (iID <= 0)
        return DobaviDB();

      SqlConnection conn = new SqlConnection(Global.strPredprConn);
      SqlCommand cmd = new SqlCommand();
      cmd.Connection = conn;
      cmd.CommandText =
        "update sdelno_porachki set porachka_nomer = @nomer, porachka_opisanie = @opisanie, kl_id = @kl_id, porachka_flagove = @flagove " +
          "where porachka_id = @id";
      cmd.Parameters.AddWithValue("@nomer", sNomer ?? "");
      cmd.Parameters.AddWithValue("@opisanie", sOpisanie ?? "");
      // Client ids below 1 are stored as NULL, which ZarediDanni reads back as an empty Klient.
      cmd.Parameters.AddWithValue("@kl_id", csKlient.ID < 1 ? (object)DBNull.Value : csKlient.ID);
      cmd.Parameters.AddWithValue("@flagove", iFlagove);
      cmd.Parameters.AddWithValue("@id", iID);

      try
      {
        conn.Open();                  //Otvaryame vruzkata s BD
        cmd.ExecuteNonQuery();

        return true;
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message, "Porachka::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      finally
      {
        conn.Close();                 //Zatvaryame vruzkata s BD
      }
    }

    public static void PopalniSpisak(IList spisak, bool aktualni)
    {
      // Rows are gathered in a temporary list so that a failure partway through adds nothing to
      // the caller's list.
      List<Porachka> spisak1 = new List<Porachka>();
      SqlConnection conn = new SqlConnection(Global.strPredprConn);
      SqlCommand komanda = new SqlCommand(
        "select porachka_id, porachka_nomer, porachka_opisanie, kl_id, porachka_flagove " +
          "from sdelno_porachki",
        conn);

      // With aktualni set, only orders whose lowest flag bit is clear are read, that is those
      // where prikliuchena is false.
      if (aktualni)
        komanda.CommandText += " where porachka_flagove & 0x01 = 0";

      try
      {
        conn.Open();                  //Otvaryame vruzkata s BD

        SqlDataReader rdr = komanda.ExecuteReader();

        while (rdr.Read())
          spisak1.Add(new Porachka(rdr));
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message, "Porachka::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
        spisak1.Clear();
      }
      finally
      {
        conn.Close();                 //Zatvaryame vruzkata s BD
      }

      // Results are appended; the caller's list is not cleared first.
      foreach (Porachka por in spisak1)
        spisak.Add(por);
    }
  }
}
