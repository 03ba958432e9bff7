/*
 * Lets the user pick a brigade, manage the list of orders it works on and edit per-member
 * coefficients for the selected order in a grid, then save them along with the sums distributed
 * from them. Choosing a brigade builds a BrigadaKoef that holds all state for that brigade.
 * Selecting an order binds the extra-sum boxes to that order's PorachkaKoef and fills one grid row
 * per member. The grid's columns are rebuilt at construction from the coefficient kinds, and later
 * code relies on the member name being first and the total coefficient and sum being the last two
 * columns. Saving reads the grid back into the model, stores it, redistributes the sums and
 * redraws the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Sdelno
{
    public partial class FrmBrigKoef : Form
    {
        /// <summary>
        /// Coefficient and sum state of the brigade chosen in cbBrigadi. It is null until one is
        /// chosen, which the order-adding and checkbox handlers check for.
        /// </summary>
        private BrigadaKoef tekBrigadaKoef = null;

        public FrmBrigKoef()
        {
            InitializeComponent();

            SazdaiKoloni();
        }

        /// <summary>
        /// Sets the shared connection string and working month that loading the brigades and work
        /// days reads.
        /// </summary>
        public FrmBrigKoef(string sqlStr, DateTime rabMesec, int potrebitelID)
        {
            InitializeComponent();

            Global.strPredprConn = sqlStr;
            Global.rabMesec = rabMesec;

            SazdaiKoloni();
        }

      /// <summary>
      /// Replaces the designer columns with the member name at index 0, one editable or computed
      /// column per coefficient kind, then total coefficient and sum as the last two. Validation
      /// and saving treat everything from index 1 to Count-3 as coefficient columns, so new columns
      /// must not go after the sum.
      /// </summary>
      private void SazdaiKoloni()
        {
            dgvKoef.Columns.Clear();

            DataGridViewColumn clmn = new DataGridViewTextBoxColumn();
            clmn.HeaderText = "Кадър";
            clmn.Name = "ColumnKad";
            dgvKoef.Columns.Add(clmn);
            clmn.ReadOnly = true;
            clmn.Width = 120;

            foreach (KeyValuePair<int, KoeficientBrig> kk in KoeficientBrig.koeficienti)
            {
                clmn = new DataGridViewTextBoxColumn();
                clmn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                clmn.HeaderText = kk.Value.ime;
                // The name carries the dictionary key, while the grid is later searched by
                // "ColumnK" plus the coefficient's ID, so the two must match.
                clmn.Name = "ColumnK" + kk.Key.ToString();
                clmn.Width = 80;
                // Kinds derived from worked days or member count are computed when the grid is
                // filled, so the user may not type them.
                if (kk.Value.kBrojSlujiteli || kk.Value.kOtraboteniDni)
                {
                    clmn.ReadOnly = true;
                }
                // The tag lets validation and saving find the coefficient kind behind a column.
                clmn.Tag = kk.Value;
                dgvKoef.Columns.Add(clmn);
            }

            clmn = new DataGridViewTextBoxColumn();
            clmn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            clmn.HeaderText = "Общ к-т";
            clmn.Name = "ColumnObstK";
            clmn.ReadOnly = true;
            clmn.Width = 80;
            dgvKoef.Columns.Add(clmn);

            clmn = new DataGridViewTextBoxColumn();
            clmn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            clmn.HeaderText = "Сума";
            clmn.Name = "ColumnSuma";
            clmn.ReadOnly = true;
            clmn.Width = 80;
            dgvKoef.Columns.Add(clmn);
        }

        private void FrmBrigKoef_Load(object sender, EventArgs e)
        {
            Brigada.PopalniSpisak(cbBrigadi.Items, Global.rabMesec);

            Porachka.PopalniSpisak(cbPorachki.Items,true);
            // Adds a blank order entry alongside the real orders.
            cbPorachki.Items.Insert(0, new Porachka());
        }

        private void cbBrigadi_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbPorachki.Items.Clear();
            if (cbBrigadi.SelectedIndex == -1)
            {
                eObstaSuma.Text = "";
                dgvKoef.Rows.Clear();
                return;
            }

            // A fresh BrigadaKoef is built on every change, so grid edits not yet saved for the
            // previous brigade are dropped.
            tekBrigadaKoef = new BrigadaKoef((Brigada)cbBrigadi.SelectedItem);
            lbPorachki.Items.AddRange(tekBrigadaKoef.porachki.ToArray());
            if (lbPorachki.Items.Count > 0)
            {
                // Selecting the first order fires lbPorachki_SelectedIndexChanged, which fills the
                // grid; with no orders the grid is cleared here instead.
                lbPorachki.SelectedIndex = 0;
            }
            else
            {
                eDopSuma.Text = "";
                dgvKoef.Rows.Clear();
            }

            // Setting Checked fires ckbObstaSuma_CheckedChanged, which writes the same value back
            // to tekBrigadaKoef.
            ckbObstaSuma.Checked = tekBrigadaKoef.obstaSuma;

            PokajiObstaSuma();
        }
        
        private void PokajiObstaSuma()
        {
            eObstaSuma.Text = tekBrigadaKoef.SumaBrigada().ToString("C");
        }

        private void cbPorachki_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbPorachki.SelectedItem == null || tekBrigadaKoef == null)
            {
                return;
            }

            Porachka porach = (Porachka)cbPorachki.SelectedItem;
            // An order already in the brigade is ignored; a new one is listed only if
            // DobaviPorachka accepts it.
            if (!tekBrigadaKoef.SadarjaPorachka(porach.ID))
            {
                if (tekBrigadaKoef.DobaviPorachka(porach))
                {
                    lbPorachki.Items.Add(cbPorachki.SelectedItem);
                }
            }
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            if (lbPorachki.SelectedItem == null)
            {
                return;
            }

            if (tekBrigadaKoef.IztriiPorachka((Porachka)lbPorachki.SelectedItem))
            {
                // The list item goes only when the model accepts the deletion, so the list and the
                // model stay in step.
                lbPorachki.Items.RemoveAt(lbPorachki.SelectedIndex);
            }
        }

        private void lbPorachki_SelectedIndexChanged(object sender, EventArgs e)
        {
            eDopSuma.Text = "";
            dgvKoef.Rows.Clear();
            if (lbPorachki.SelectedItem == null)
            {
                return;
            }

            // The old binding must be dropped first, or the box would stay tied to the previous
            // order's PorachkaKoef. Under Mono DataBindings.Clear leaves it on the box's Validating,
            // so it is also stopped from writing.
            foreach (Control c in new Control[] { eDopSuma, eSumaZar })
                foreach (Binding b in c.DataBindings)
                    b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            eDopSuma.DataBindings.Clear();

            int porID = ((Porachka)lbPorachki.SelectedItem).ID;
            PorachkaKoef pk = tekBrigadaKoef.KoeficientiZaPorachka(porID);
            // An order with no coefficient entry has nothing to show.
            if (pk == null)
            {
                return;
            }
            Binding bind = new Binding("Text", pk, "dopSuma");
            bind.Format += new ConvertEventHandler(FunkciiControli.DecimalToString);
            bind.Parse += new ConvertEventHandler(FunkciiControli.StringToDecimal);
            eDopSuma.DataBindings.Add(bind);

            eSumaZar.DataBindings.Clear();
            bind = new Binding("Text", pk, "sumaZar");
            bind.Format += new ConvertEventHandler(FunkciiControli.DecimalToString);
            bind.Parse += new ConvertEventHandler(FunkciiControli.StringToDecimal);
            eSumaZar.DataBindings.Add(bind);

            // Fills sumiKadri, from which each row's total coefficient and sum are read below.
            tekBrigadaKoef.RazpredeliSumi();
            foreach (KeyValuePair<int, List<KoeficientBrig>> kvp in pk.kadKoeficienti)
            {
                int index = dgvKoef.Rows.Add();
                // kvp.Key is the member key: it indexes brigada.kadri and sumiKadri and is kept in
                // the row tag for saving.
                dgvKoef[0, index].Value = tekBrigadaKoef.brigada.kadri[kvp.Key].ime;

                foreach (KoeficientBrig kb in kvp.Value)
                {
                    int koefCln = dgvKoef.Columns["ColumnK" + kb.ID].Index;
                    if (((KoeficientBrig)dgvKoef.Columns[koefCln].Tag).kOtraboteniDni)
                    {
                        // Worked-days coefficient is days worked over scheduled working days for
                        // the whole working month, rounded to three places; 18 of 22 days gives
                        // 0.818. The value is written into the model as well as the cell.
                        int rabDni = new Grafik(kvp.Key, Global.rabMesec).rabDni;
                        int otrDni= KadarCollection.GetOtrDni(kvp.Key,1,DateTime.DaysInMonth(Global.rabMesec.Year,Global.rabMesec.Month),Global.rabMesec);
                        dgvKoef[koefCln, index].Value =kb.koeficient = (float)Math.Round((float)otrDni / (float)rabDni, 3, MidpointRounding.AwayFromZero);
                    }
                    else if (((KoeficientBrig)dgvKoef.Columns[koefCln].Tag).kBrojSlujiteli)
                    {
                        // Member-count coefficient is an equal share per member, rounded to three
                        // places; three members give 0.333 each.
                        dgvKoef[koefCln, index].Value = kb.koeficient = (float)Math.Round( 1f / (float)(tekBrigadaKoef.brigada.kadri.Count),3,MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        dgvKoef[koefCln, index].Value = kb.koeficient;
                    }
                }
                dgvKoef[dgvKoef.Columns.Count - 2, index].Value = tekBrigadaKoef.sumiKadri[kvp.Key][porID].koef;
                dgvKoef[dgvKoef.Columns.Count - 1, index].Value = tekBrigadaKoef.sumiKadri[kvp.Key][porID].suma;
                
                dgvKoef.Rows[index].Tag = kvp.Key;
            }
        }

        private void dgvKoef_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only editable coefficient columns are checked; the name, total and sum columns and
            // the computed kinds pass unchecked.
            if (e.ColumnIndex < 1 || e.ColumnIndex >= dgvKoef.Columns.Count - 2 || dgvKoef.Columns[e.ColumnIndex].ReadOnly)
            {
                return;
            }

            float koef;
            // Parsed with the current culture; a value outside 0 to 1, or text that is not a
            // number, cancels the edit and keeps the focus in the cell.
            if (!float.TryParse(e.FormattedValue.ToString(), out koef) || koef < 0f || koef > 1f)
            {
                e.Cancel = true;
                MessageBox.Show(this, "Стойността на коефициента трябва да е десетично число между 0 и 1!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            Porachka porach = (Porachka)lbPorachki.SelectedItem;
            if (porach == null)
            {
                return;
            }

            PorachkaKoef pk = tekBrigadaKoef.KoeficientiZaPorachka(porach.ID);
            if (pk == null)
            {
                return;
            }

            foreach (DataGridViewRow dgvr in dgvKoef.Rows)
            {
                // The member's list is emptied and refilled from the row's coefficient cells, each
                // value rounded to three places.
                pk.kadKoeficienti[(int)dgvr.Tag].Clear();
                for (int i = 1; i < dgvKoef.Columns.Count - 2; i++)
                {
                    // A kind added after the member's coefficients were set shows an empty cell
                    // until a value is typed; it stays left out.
                    if (dgvr.Cells[i].Value == null)
                        continue;
                    float koef = (float)Math.Round(float.Parse(dgvr.Cells[i].Value.ToString()), 3, MidpointRounding.AwayFromZero);
                    pk.kadKoeficienti[(int)dgvr.Tag].Add(new KoeficientBrig(((KoeficientBrig)dgvKoef.Columns[i].Tag).ID, koef));
                }
            }


            // Bit 0x1 is passed to Zapazi when the coefficients are common to all of the brigade's
            // orders.
            short flags = 0;
            if (tekBrigadaKoef.obstaSuma)
            {
                flags |= 0x1;

                // In common mode the selected order's coefficients and extra sum are given to
                // every listed order and each is saved. tekBrigadaKoef is rebuilt after each save,
                // so the next order is looked up in freshly loaded state.
                foreach (Porachka por in lbPorachki.Items)
                {
                    PorachkaKoef pok = tekBrigadaKoef.KoeficientiZaPorachka(por.ID);
                    pok.kadKoeficienti = pk.kadKoeficienti;
                    pok.dopSuma = pk.dopSuma;
                    pok.Zapazi(flags);

                    tekBrigadaKoef = new BrigadaKoef(tekBrigadaKoef.brigada);
                }
            }
            else
            {
                pk.Zapazi(flags);
            }

            // Sums are redistributed from the saved coefficients and stored before the grid and
            // total are redrawn.
            tekBrigadaKoef.RazpredeliSumi();
            tekBrigadaKoef.ZapaziSumiDB();

            // Calling the list handler rebinds the boxes and reloads the grid for the order that
            // is still selected.
            lbPorachki_SelectedIndexChanged(sender,e);
            PokajiObstaSuma();
        }

        private void ckbObstaSuma_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored until a brigade has been chosen.
            if (tekBrigadaKoef != null)
            {
                tekBrigadaKoef.obstaSuma = ckbObstaSuma.Checked;
            }
        }
    }
}
