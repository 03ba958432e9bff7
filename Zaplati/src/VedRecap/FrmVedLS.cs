/*
 * Lets the user edit an ordered list of extra fields in a grid. Rows are loaded from a key/name
 * dictionary, added from fields picked in FrmIzborPole, deleted, or moved up and down with the
 * numbering kept in step. Each row carries its PoleIztochnik in Tag, and on closing the rows are
 * collected into lstPoleta in display order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zaplati.ZPClasses;

namespace Zaplati.VedRecap
{
    public partial class FrmVedLS : Form
    {
        /// <summary>
        /// Stays empty until the form closes, then holds one entry per grid row in display order,
        /// for the caller to read afterwards.
        /// </summary>
        public List<PoleIztochnik> lstPoleta;

        public FrmVedLS(Dictionary<long, string> poleta)
        {
            InitializeComponent();
            lstPoleta = new List<PoleIztochnik>();
            int nom = 0;
            foreach (KeyValuePair<long, string> pole in poleta)
            {
                PoleIztochnik poleIztochnik = new PoleIztochnik(pole.Key);
                // Rows are numbered from 1 in dictionary enumeration order; the index returned by
                // Add is used to attach the field object to its row.
                int index = dgvPoleta.Rows.Add(new object[] { ++nom, pole.Value });
                dgvPoleta.Rows[index].Tag = poleIztochnik;
            }
        }

        private void bDobavi_Click(object sender, EventArgs e)
        {
            FrmIzborPole frmIzbor = new FrmIzborPole(new GrupiDanni[] { GrupiDanni.LS_Osig, default(GrupiDanni),
                GrupiDanni.LS_Ud,GrupiDanni.Reg,GrupiDanni.Lichen,GrupiDanni.Drugi,GrupiDanni.Var,GrupiDanni.DrZap,GrupiDanni.DrUd});

            // If the picker is cancelled, the grid is left unchanged.
            if (frmIzbor.ShowDialog(this) != DialogResult.OK) return;
            PoleIztochnik[] lstNabori = frmIzbor.IzbraniPoleta(null, null);
            foreach (PoleIztochnik nabor in lstNabori)
            {
                nabor.DobaviDB(null); //за да вземе и името на полето
                // The number is the row count before adding, plus one; with 3 rows the new row
                // gets 4.
                int index = dgvPoleta.Rows.Add(new object[] { dgvPoleta.Rows.Count + 1, nabor.poleText });
                dgvPoleta.Rows[index].Tag = nabor;
            }
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            if (dgvPoleta.SelectedRows.Count == 0) return;
            dgvPoleta.Rows.RemoveAt(dgvPoleta.SelectedRows[0].Index);
        }

        private void bNagore_Click(object sender, EventArgs e)
        {
            // Nothing to do without a selection or when the first row is selected.
            if (dgvPoleta.SelectedRows.Count == 0 || dgvPoleta.SelectedRows[0].Index == 0) return;
            DataGridViewRow poleOrg = dgvPoleta.SelectedRows[0];
            int index = dgvPoleta.SelectedRows[0].Index;
            dgvPoleta.SelectedRows[0].Selected = false;
            // The same row object is reinserted, so its Tag moves with it.
            dgvPoleta.Rows.RemoveAt(index);
            dgvPoleta.Rows.Insert(index - 1, poleOrg);
            //преномериране
            for (int i = 0; i < dgvPoleta.Rows.Count; i++)
            {
                // Column 0 is rewritten as 1..n so the numbers follow the new order.
                dgvPoleta[0, i].Value = i + 1;

            }
            dgvPoleta.Rows[index - 1].Selected = true;
        }

        private void bNadolu_Click(object sender, EventArgs e)
        {
            // The last row cannot move further down.
            if (dgvPoleta.SelectedRows.Count == 0 || dgvPoleta.SelectedRows[0].Index == dgvPoleta.Rows.Count - 1) return;
            DataGridViewRow poleOrg = dgvPoleta.SelectedRows[0];
            int index = dgvPoleta.SelectedRows[0].Index;
            dgvPoleta.SelectedRows[0].Selected = false;
            dgvPoleta.Rows.RemoveAt(index);
            dgvPoleta.Rows.Insert(index + 1, poleOrg);
            //преномериране
            for (int i = 0; i < dgvPoleta.Rows.Count; i++)
            {
                dgvPoleta[0, i].Value = i + 1;

            }
            dgvPoleta.Rows[index + 1].Selected = true;
        }

        private void FrmVedLS_FormClosing(object sender, FormClosingEventArgs e)
        {
            for (int i = 0; i < dgvPoleta.Rows.Count; i++)
            {
                PoleIztochnik nabor = (PoleIztochnik)dgvPoleta.Rows[i].Tag;
                // Column 1 is editable, so text the user typed replaces the field's name.
                nabor.poleText = dgvPoleta[1, i].Value.ToString(); //текста става при създаване на документа
                lstPoleta.Add(nabor);
            }
        }
    }
}
