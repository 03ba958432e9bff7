/*
 * Describes a group of selectable fields for a class and loads them into a ListBox or a TreeNode.
 * The fields come from a fixed array or from the sCmdPoleta query, and optional subgroups come
 * from the sCmdPodGrupa query, both run against Global.strPredprConn. In a TreeNode, each field
 * gets one child per data type, and each child is tagged with a PoleIztochnik. Set podGrID,
 * nomenklatura, tip and imeTablica before calling DobaviPoletaSpisak, because they decide how rows
 * and field strings are parsed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;

#region Namespace statii

namespace Zaplati.ZPClasses
{
  #region NSI attributes

  [AttributeUsageAttribute(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
  public class ImeGrupaAttribute : Attribute
  {
    private string sImeGrupa;
    /// <summary>
    /// Subgroup query: each row gives a name in column 0 and, when bPodGrID is set, an id in column
    /// 1; an empty string means there are no subgroups.
    /// </summary>
    private string sCmdPodGrupa;
    /// <summary>
    /// Field query. When bNomenklatura is set it is a format string whose {0} receives each
    /// subgroup id.
    /// </summary>
    private string sCmdPoleta;
    private bool bPodGrID;
    private bool bNomenklatura;
    private bool bTip;
    private string[] sPoleta;             // tablica (i kolona) sybreji  razdelitel - '|'
    private string sImeTablica;
    private string[] sImenaKoloni;

    //Konstruktor za registri s Nom poletata
    public ImeGrupaAttribute(string gr, string[] p, string cmd)
    {
      sImeGrupa = gr;
      sPoleta = p;
      sCmdPodGrupa = cmd;
      sCmdPoleta = "";
      bPodGrID = false;
    }

    //Konstruktor za spravochnicite
    public ImeGrupaAttribute(string gr, string cmd_poleta, string cmd_podgr)
    {
      sImeGrupa = gr;
      sCmdPodGrupa = cmd_podgr;
      sCmdPoleta = cmd_poleta;
      this.bPodGrID = false;
      this.bNomenklatura = false;
    }

    public string grupa
    {
      get { return sImeGrupa; }
    }

    public bool podGrID
    {
      get { return bPodGrID; }
      set { bPodGrID = value; }
    }

    public bool nomenklatura
    {
      get { return bNomenklatura; }
      set { bNomenklatura = value; }
    }

    public bool tip
    {
      get { return bTip; }
      set { bTip = value; }
    }

    public ImeGrupaAttribute.PodGrupa[] podGrupi
    {
      get
      {
        if (sCmdPodGrupa == "") return new PodGrupa[0];
        ArrayList l = new ArrayList();
        // Every read opens its own connection and runs the query again, so DobaviPoletaSpisak
        // queries once per field when it loops over podGrupi.
        SqlConnection cnn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
        SqlCommand cmd = new SqlCommand(sCmdPodGrupa, cnn);
        try
        {
          cnn.Open();
          SqlDataReader r = cmd.ExecuteReader();
          while (r.Read())
            if (bPodGrID)
              l.Add(new PodGrupa(r[0].ToString(), Int64.Parse(r[1].ToString())));
            else
              l.Add(new PodGrupa(r[0].ToString()));
        }
        catch (Exception e)
        {
          // After an error the message box is shown, and the rows read before the failure are
          // still returned.
          MessageBox.Show(e.Message, "ImeGrupaAttribute::podGrupi", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
          cnn.Close();
        }
        return (PodGrupa[])l.ToArray(typeof(PodGrupa));
      }
    }

    public string[] poleta
    {
      get { return sPoleta; }
    }


    public string imeTablica
    {
      get { return sImeTablica; }
      set { sImeTablica = value; }
    }


    public string[] imenaKoloni
    {
      get { return sImenaKoloni; }
    }


    public void DobaviPoletaSpisak(object spisak, string imeKlas)
    {
      if (bNomenklatura) { DobaviPoletaSpisakNom(spisak, imeKlas); return; }

      // Query rows replace sPoleta as "name::type". For example, the row ("Zaplata", 3) with tip
      // set gives "Zaplata::3", and without tip every field gets type "1".
      if (sCmdPoleta != "")
      {
        SqlConnection cnn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
        SqlCommand cmd = new SqlCommand(sCmdPoleta, cnn);
        try
        {
          cnn.Open();
          SqlDataReader r = cmd.ExecuteReader();
          System.Collections.Generic.List<string> ls = new System.Collections.Generic.List<string>();
          while (r.Read())
          {
            ls.Add(r[0].ToString() + "::" + (bTip ? ((int)r[1]).ToString() : "1"));
          }
          r.Close();
          sPoleta = ls.ToArray();
        }
        catch (Exception e)
        {
          MessageBox.Show(e.Message, "ImeGrupaAttribute::DobaviPoletaSpisak", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          // If the query fails, the earlier list is kept, or an empty one when there was none.
          if (sPoleta == null) sPoleta = new string[0];
        }
        finally
        {
          cnn.Close();
        }
      }
      // Slots are filled only for TreeNode targets with imeTablica set; the others stay null.
      sImenaKoloni = new string[poleta.Length];
      for (int i = 0; i < poleta.Length; i++)
      {
        // Each field string must contain "::", because the name is the text before it and the type
        // list is the text after it.
        string s = poleta[i];
        // The target is chosen by type name; any other target type adds no items.
        if (spisak.GetType().Name == "ListBox")
          ((ListBox)spisak).Items.Add(s.Remove(s.IndexOf("::")));
        else if (spisak.GetType().Name == "TreeNode")
        {
          // The format is "name::types|column". For example, "Ime::1|kol" stores "kol" and leaves
          // "Ime::1".
          if (imeTablica != "" && imeTablica != null)
          {
            sImenaKoloni[i] = s.Substring(s.IndexOf('|') + 1);
            s = s.Remove(s.IndexOf('|'));
          }
          // Each type is "type" or "type:width". For example, "Suma::2:30,5" gives type 2 with
          // width 30 and type 5 with the default width 20.
          string[] tips = s.Substring(s.IndexOf("::") + 2).Split(',');
          if (sCmdPodGrupa != "")
          {
            // The subgroup node is looked up by name and reused, so each subgroup gets one node
            // holding every field; the PoleIztochnik gets the subgroup id and field index i.
            foreach (ImeGrupaAttribute.PodGrupa pGr in podGrupi)
            {
              TreeNode tn;
              tn = ((TreeNode)spisak).Nodes[pGr.ime];
              if (tn == null) tn = ((TreeNode)spisak).Nodes.Add(pGr.ime, pGr.ime);
              TreeNode tnElement = new TreeNode(s.Remove(s.IndexOf("::")));
              foreach (string tp in tips)
              {
                int sirina = 20;
                string izvTip = tp;
                // A width is read only when the colon is after the first character.
                if (tp.IndexOf(":") > 0)
                {
                  sirina = int.Parse(tp.Substring(tp.IndexOf(":") + 1));
                  izvTip = tp.Remove(tp.IndexOf(":"));
                }
                PoleIztochnik p = new PoleIztochnik(imeKlas, pGr.id, i, (TipDanni)int.Parse(izvTip), 0);
                p.poleText = pGr.ime + '(' + tnElement.Text + ')'; //accounts(ime)
                p.shirina = sirina;
                tnElement.Nodes.Add(((TipDanni)int.Parse(izvTip)).ToString()).Tag = p;
              }
              tn.Nodes.Add(tnElement);
            }
          }
          else
          {
            // Without subgroups, the field node goes directly under spisak, and the subgroup id is
            // 0.
            TreeNode tn = new TreeNode(s.Remove(s.IndexOf("::")));
            foreach (string tp in tips)
            {
              int sirina = 20;
              string izvTip = tp;
              if (tp.IndexOf(":") > 0)
              {
                sirina = int.Parse(tp.Substring(tp.IndexOf(":") + 1));
                izvTip = tp.Remove(tp.IndexOf(":"));
              }
              PoleIztochnik p = new PoleIztochnik(imeKlas, 0, i, (TipDanni)int.Parse(izvTip), 0);
              p.poleText = tn.Text;
              p.shirina = sirina;
              tn.Nodes.Add(((TipDanni)int.Parse(izvTip)).ToString()).Tag = p;
            }
            ((TreeNode)spisak).Nodes.Add(tn);
          }
        }
      }
    }

    /// <summary>
    /// Runs one field query per subgroup, with rows giving name, type and field id; the field index
    /// comes from column 2, not from the row position. It acts only on TreeNode targets. A subgroup
    /// node is created only when its query returns rows.
    /// </summary>
    private void DobaviPoletaSpisakNom(object spisak, string imeKlas)
    {
      if (spisak.GetType().Name == "TreeNode")
      {
        SqlConnection cnn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
        SqlCommand cmd = new SqlCommand("", cnn);
        try
        {
          cnn.Open();
          foreach (ImeGrupaAttribute.PodGrupa pGr in podGrupi)
          {
            // Every reader is closed before the next ExecuteReader, because the shared connection
            // runs only one open reader at a time.
            cmd.CommandText = string.Format(sCmdPoleta, pGr.id);
            SqlDataReader dr = cmd.ExecuteReader();
            int cnt = 0;
            while (dr.Read())
            { // name, tip, id
              TreeNode tn;
              tn = ((TreeNode)spisak).Nodes[pGr.ime];
              if (tn == null) tn = ((TreeNode)spisak).Nodes.Add(pGr.ime, pGr.ime);
              TreeNode tnElement = new TreeNode(dr[0].ToString());
              PoleIztochnik p = new PoleIztochnik(imeKlas, pGr.id, (int)dr[2], (TipDanni)(int)dr[1], 0);
              p.poleText = pGr.ime + '(' + tnElement.Text + ')'; //accounts(ime)
              tnElement.Nodes.Add(((TipDanni)dr[1]).ToString()).Tag = p;
              tn.Nodes.Add(tnElement);
              cnt++;
            }
            dr.Close();
          }
        }
        catch (Exception e)
        {
          MessageBox.Show(e.Message, "DobaviPoletaSpisakNom", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
          cnn.Close();
        }
      }
    }

    //PodGrupa
    public class PodGrupa
    {
      /// <summary>
      /// ime is both the tree key and the text prefix; id is passed to PoleIztochnik and to the
      /// nomenklatura query.
      /// </summary>
      public string ime;
      public long id;

      public PodGrupa(string Ime, long Id)
      {
        this.ime = Ime;
        this.id = Id;
      }

      public PodGrupa(string Ime)
      {
        this.ime = Ime;
        this.id = 0;
      }
    }

  }

  #endregion


}
#endregion
