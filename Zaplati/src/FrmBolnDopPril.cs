/*
 * Lets the user enter, list and delete "attachments only" journal entries for one employee in the
 * working month. The constructor fills the read-only identity boxes from Global.kadList.
 * FrmBolnDopPril_Load loads the employee's matching dnevnik ids into zapisi and proposes the next
 * free incoming number. Choosing a type in cbTip filters zapisi into lbVavedeni and clears the
 * inputs. Save and delete write through DnevnikZapis, then rerun the load and reselect the type so
 * the list matches the database.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Microsoft.VisualBasic;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public partial class FrmBolnDopPril : Form
    {
        /// <summary>
        /// Employee id from the constructor, used as the query parameter and stamped onto every
        /// saved entry.
        /// </summary>
        private int iKadID;
        /// <summary>
        /// Entries loaded by FrmBolnDopPril_Load. The cbTip handler filters its list from this, so
        /// Load must fill it first.
        /// </summary>
        private List<DnevnikZapis> zapisi;

        public FrmBolnDopPril(int kad_id)
        {
            InitializeComponent();
            iKadID = kad_id;
            // Linear search where the first matching kadID wins. If none matches, the three boxes
            // stay empty.
            for (int i = 0; i < Global.kadList.Count; i++)
            {
                if (Global.kadList[i].kadID == kad_id)
                {
                    eEgn.Text = Global.kadList[i].EGN;
                    eSlNo.Text = Global.kadList[i].kadSlNo;
                    eIme.Text = Global.kadList[i].ime;
                    break;
                }
            }
            // Created here so that Load can always call Clear on it.
            zapisi = new List<DnevnikZapis>();
        }

        private void FrmBolnDopPril_Load(object sender, EventArgs e)
        {
            SqlConnection sqlConn = new SqlConnection(Global.strPredprConn);
            // Only rows flagged dn_samo_pril = 1 for this employee and month are read, ordered by
            // incoming number, so the list keeps that order.
            SqlCommand sqlComm = new SqlCommand("select dn_id from dnevnik where dn_samo_pril = 1 and kad_id = @kad_id" +
                " and dn_mesec = @mesec order by dn_vhno", sqlConn);
            sqlComm.Parameters.AddWithValue("@kad_id", iKadID);
            sqlComm.Parameters.AddWithValue("@mesec", Global.rabMesec.Date);
            try
            {
                sqlConn.Open();
                int i = 0;
                SqlDataReader reader = sqlComm.ExecuteReader();
                zapisi.Clear();
                while (reader.Read())
                {
                    // The cast unboxes, so the column must come back as a 64-bit integer. Any
                    // other type throws, and the catch below reports it.
                    zapisi.Add(new DnevnikZapis((long)reader[0]));
                    i++;
                }
                reader.Close();
                // i ends equal to zapisi.Count and is shown as the total.
                lNPril.Text = i.ToString();
                // Reuses the same command and parameters. This maximum spans the whole month for
                // all employees, so the proposed number is month-wide: a maximum of 57 shows 58.
                sqlComm.CommandText = "select max(dn_vhno) from dnevnik where dn_mesec = @mesec";
                object oMax = sqlComm.ExecuteScalar();
                // With no rows MAX yields NULL, which arrives as DBNull whose text is empty, so
                // numbering starts at 1.
                if (oMax == null || oMax.ToString() == "")
                    lVhNo.Text = "1";
                else
                    lVhNo.Text = (int.Parse(oMax.ToString()) + 1).ToString();
            }
            catch (Exception ex)
            {
                // The error is only shown and the form stays usable, with zapisi possibly partly
                // filled.
                MessageBox.Show(this, ex.Message, "FrmBOlnDopPril(kad_id)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                sqlConn.Close();
            }
            // Load reruns after every save and delete, so the type list is filled only once to
            // avoid duplicate items.
            if (cbTip.Items.Count == 0)
                cbTip.Items.AddRange(TipDokument.SazdaiSpisak().ToArray());
            dtpDataZapis.Value = DateTime.Today;
        }

        private void bKodove_Click(object sender, EventArgs e)
        {
            // Every listed type opens FrmBolnPril seeded with the current codes and type. Its
            // result replaces eKodove only when the dialog returns OK.
            if (cbTip.SelectedItem == null)
            {
                MessageBox.Show(this, "Не сте избрали тип на основния документ!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            TipDokument td = (TipDokument)cbTip.SelectedItem;
            switch (td.tip)
            {
                case TIP_DOK.DISK_35:
                    FrmBolnPril f1 = new FrmBolnPril(eKodove.Text, td);
                    if (f1.ShowDialog() == DialogResult.OK)
                        eKodove.Text = f1.kodove;
                    break;
                case TIP_DOK.BREM_410:
                    FrmBolnPril f2 = new FrmBolnPril(eKodove.Text, td);
                    if (f2.ShowDialog() == DialogResult.OK)
                        eKodove.Text = f2.kodove;
                    break;
                // Type value 2 takes the same dialog as the named types.
                case 2:
                    FrmBolnPril f3 = new FrmBolnPril(eKodove.Text, td);
                    if (f3.ShowDialog() == DialogResult.OK)
                        eKodove.Text = f3.kodove;
                    break;
                case TIP_DOK.BTA_15:
                    FrmBolnPril f6 = new FrmBolnPril(eKodove.Text, td);
                    if (f6.ShowDialog() == DialogResult.OK)
                        eKodove.Text = f6.kodove;
                    break;
                case TIP_DOK.BTA_410:
                    FrmBolnPril f7 = new FrmBolnPril(eKodove.Text, td);
                    if (f7.ShowDialog() == DialogResult.OK)
                        eKodove.Text = f7.kodove;
                    break;
                // Any other type asks for a count instead of codes. The loop ends on an empty
                // answer, which clears the field, or on a positive integer. The default "0" parses
                // but fails the > 0 test, so it triggers the warning.
                default:
                    string strBroi = "";
                    while (true)
                    {
                        strBroi = Interaction.InputBox("Въведете брой на приложенията",
                            "Приложения за смяна на обстоятелствата", "0",
                            Left, Top);
                        int iBroi = 0;
                        if (strBroi == "" || (int.TryParse(strBroi, out iBroi) && iBroi > 0))
                            break;
                        MessageBox.Show(this, "Не сте въвели число!", "Брой приложения", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    eKodove.Text = strBroi;
                    break;
            }
        }

        private void cbTip_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is used directly as the type value, so the combo items must be in tip
            // order. Only index 0 enables series, number and year, and index 3 relabels the field
            // as a count.
            eNomer.Enabled = eSeriq.Enabled = eGodina.Enabled = (cbTip.SelectedIndex == 0);
            lKodove.Text = cbTip.SelectedIndex == 3 ? "Брой приложения:" : "Кодове на прил.:";
            // Clears the inputs and rebuilds the list from entries of the chosen type. Index -1
            // matches no entry and leaves the list empty.
            lbVavedeni.Items.Clear();
            eVhNo.Text = eSeriq.Text = eNomer.Text = eGodina.Text = eKodove.Text = "";
            dtpDataZapis.Value = DateTime.Today;
            for (int i = 0; i < zapisi.Count; i++)
            {
                if (zapisi[i].tipDokument.tip == cbTip.SelectedIndex)
                    lbVavedeni.Items.Add(zapisi[i]);
            }
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to None after each failed check keeps the form open.
            if (cbTip.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали тип на основния документ!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbTip.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            int iVhNo;
            if (!int.TryParse(eVhNo.Text, out iVhNo))
            {
                MessageBox.Show(this, "Некоректен входящ номер!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eVhNo.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            // Looks the number up within the working month. An entry already owned by another
            // employee is refused. One owned by this employee passes and is refilled with the new
            // values below.
            DnevnikZapis dz = new DnevnikZapis(iVhNo, Global.rabMesec);
            if (dz.dnevnikID > 0 && dz.kadID != iKadID)
            {
                MessageBox.Show(this, "Вече съществува запис с този входящ номер за друг служител!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eVhNo.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            dz.kadID = iKadID;
            dz.dataZapis = dtpDataZapis.Value;
            dz.tipDokument = new TipDokument(cbTip.SelectedIndex);
            dz.mesec = Global.rabMesec;
            if (dz.tipDokument.tip == 0)
            {
                // The series must be exactly one uppercase Cyrillic А–Я or Latin A–Z letter. The
                // empty test runs first, so Text[0] is never read on an empty string.
                if (eSeriq.Text == "" || eSeriq.Text.Length > 1 ||
                    (eSeriq.Text[0] < 'А' || eSeriq.Text[0] > 'Я')&&
                    (eSeriq.Text[0] < 'A' || eSeriq.Text[0] > 'Z'))
                {
                    MessageBox.Show(this, "Некоректна серия на болничен лист!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eSeriq.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
                dz.blSeriq = eSeriq.Text[0];
                int iBLno;
                // The number must parse and print in at most 7 digits, which matches
                // eNomer.MaxLength. For example, 1234567 is accepted.
                if (!int.TryParse(eNomer.Text, out iBLno) || iBLno.ToString().Length > 7)
                {
                    MessageBox.Show(this, "Некоректен номер на болничен лист!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eNomer.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
                dz.blNomer = iBLno;
                // iBLno is reused for the year, which must be 2006 or later.
                if (!int.TryParse(eGodina.Text, out iBLno) || iBLno < 2006)
                {
                    MessageBox.Show(this, "Некоректна година на болничен лист!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eGodina.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
                dz.blGodina = iBLno;
            }
            else
            {
                // Other types carry no series, number or year, so these are zeroed.
                dz.blSeriq = '\0';
                dz.blNomer = 0;
                dz.blGodina = 0;
            }
            if (eKodove.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели данни за приложенията!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bKodove.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            // For type 3, eKodove holds the count from the input loop, so it is stored as
            // broiKodove with empty codes.
            if (dz.tipDokument.tip == 3)
            {
                dz.prilKodove = "";
                dz.broiKodove = int.Parse(eKodove.Text);
            }
            else
                dz.prilKodove = eKodove.Text;
            dz.samoPril = true;
            // After a successful write the data is reloaded. Setting the index to -1 first makes
            // SelectedIndexChanged fire even when the type is unchanged, which refreshes the list.
            if (dz.DobaviDB(null))
            {
                FrmBolnDopPril_Load(sender, e);
                cbTip.SelectedIndex = -1;
                cbTip.SelectedIndex = dz.tipDokument.tip;
            }
        }

        private void lbVavedeni_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores empty selections and any item that is not an entry.
            if (!(lbVavedeni.SelectedItem is DnevnikZapis))
                return;
            DnevnikZapis dz = (DnevnikZapis)lbVavedeni.SelectedItem;
            eVhNo.Text = dz.vhNomer.ToString();
            dtpDataZapis.Value = dz.dataZapis;
            if (dz.tipDokument.tip == 3)
            {
                eSeriq.Text = "";
                eNomer.Text = "";
                eGodina.Text = "";
                eKodove.Text = dz.broiKodove.ToString();
                return;
            }
            eSeriq.Text = dz.blSeriq.ToString();
            // Pads the number to seven digits, so 42 shows as "0000042".
            eNomer.Text = dz.blNomer.ToString("0000000");
            eGodina.Text = dz.blGodina.ToString();
            eKodove.Text = dz.prilKodove;
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection. After a successful delete the form reloads and
            // reselects the current type, the same way save does.
            if (lbVavedeni.SelectedIndex < 0)
                return;
            DnevnikZapis dz = (DnevnikZapis)lbVavedeni.SelectedItem;
            if (dz.IztriiDB(null))
            {
                FrmBolnDopPril_Load(sender, e);
                int i = cbTip.SelectedIndex;
                cbTip.SelectedIndex = -1;
                cbTip.SelectedIndex = i;
            }
        }
    }
}
