/*
 * Shows and edits the klasove records for the working month, one kind of record per years
 * threshold and category. The Load handler reads the rows into a list view and two combos: one
 * grid row per threshold, keyed "nad"+years, and one column per category, keyed "kat"+category.
 * Save and Delete write to the same table and then patch the grid in place or reload it. Save
 * checks those keys to choose between KlasStaj.DobaviDB and ObnoviDB, so the grid must match the
 * database before any edit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    /// <summary>
    /// Edits the years-of-service percentages for the working month in Global.rabMesec. The grid
    /// has one row per year threshold and one column per category.
    /// </summary>
    public class FrmKlasove : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer container released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Years thresholds as text, built from the loaded rows; the user may also type a new
        /// value.
        /// </summary>
        private System.Windows.Forms.ComboBox cbStaj;
        /// <summary>
        /// Category numbers as text, one item per category column in the grid.
        /// </summary>
        private System.Windows.Forms.ComboBox cbKat;
        /// <summary>
        /// Percentage text, parsed as a decimal only when Save is pressed.
        /// </summary>
        private System.Windows.Forms.TextBox eProcent;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// The grid: column 0 holds "над " plus the years, and each later column holds one
        /// category's percentage with two decimals.
        /// </summary>
        private System.Windows.Forms.ListView lstKlasove;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.Button bGenerirane;
        /// <summary>
        /// Points at "Zaplati.chm"; used both for F1 on the form and by the "?" button.
        /// </summary>
        private System.Windows.Forms.HelpProvider hlpKlasove;
        private System.Windows.Forms.Button bHelp;

        public FrmKlasove()
        {
            // Besides building the controls, this hooks Load to FrmKlasove_Load, so the data is
            // read when the form is first shown.
            InitializeComponent();
        }

        /// <summary>
        /// Clears and refills the combos and the grid from the database. Example: rows (5, cat 1,
        /// 3), (5, cat 2, 4.5), (10, cat 1, 6) give columns nad, kat1, kat2 and rows "над 5" with
        /// "3.00", "4.50" and "над 10" with only "6.00".
        /// </summary>
        private void FrmKlasove_Load(object sender, System.EventArgs e)
        {
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // Ordering by kl_nad adds the rows in ascending years, because rows are appended as
            // read.
            comm.CommandText = "select * from klasove where kl_rab_mesec = @mesec order by kl_nad";
            comm.Parameters.AddWithValue("@mesec", Zaplati.ZPGlobal.Global.rabMesec.Date);
            cbKat.Items.Clear();
            cbStaj.Items.Clear();
            lstKlasove.Items.Clear();
            // Columns are rebuilt from the data each time. Only the years column is fixed;
            // category columns appear in the order they are first read.
            lstKlasove.Columns.Clear();
            lstKlasove.Columns.Add("nad", "Години стаж");
            try
            {
                conn.Open();
                SqlDataReader myReader = comm.ExecuteReader();
                while (myReader.Read())
                {
                    // The value goes through its string form into a float, so its text loses
                    // trailing zeros, for example "5.00" becomes "5". That short form is what the
                    // row keys and combo items use.
                    float stajI = Single.Parse(myReader["kl_nad"].ToString());
                    // The direct cast throws unless the column comes back as an int; the catch
                    // below reports it.
                    int katI = (int)myReader["kl_kategoriq"];
                    float procentI = Single.Parse(myReader["kl_procent"].ToString());

                    // The combos hold strings, so Contains checks the exact string and keeps out
                    // duplicates.
                    if (!cbStaj.Items.Contains(stajI.ToString())) cbStaj.Items.Add(stajI.ToString());
                    if (!cbKat.Items.Contains(katI.ToString()))
                    {
                        cbKat.Items.Add(katI.ToString());
                        // The category column's Index is fixed when it is added, and the padding
                        // loops below rely on it.
                        lstKlasove.Columns.Add("kat" + katI.ToString(), "Кат." + katI.ToString() + " [%]").TextAlign = HorizontalAlignment.Right;
                    }

                    // Rows are keyed "nad" plus the years, so rows from several categories with
                    // the same years fill one grid row.
                    if (lstKlasove.Items["nad" + stajI.ToString()] != null)
                    {
                        System.Windows.Forms.ListViewItem item1 = (System.Windows.Forms.ListViewItem)lstKlasove.Items["nad" + stajI.ToString()];
                        while (item1.SubItems.Count <= lstKlasove.Columns["kat" + katI.ToString()].Index) item1.SubItems.Add("");
                        item1.SubItems[lstKlasove.Columns["kat" + katI.ToString()].Index].Text = procentI.ToString("0.00");
                    }
                    else
                    {
                        System.Windows.Forms.ListViewItem item2 = lstKlasove.Items.Add("nad" + stajI.ToString(), "над " + stajI.ToString(), -1);
                        while (item2.SubItems.Count <= lstKlasove.Columns["kat" + katI.ToString()].Index) item2.SubItems.Add("");
                        item2.SubItems[lstKlasove.Columns["kat" + katI.ToString()].Index].Text = procentI.ToString("0.00");
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows read before the error stay in the grid, so after a failure it may show only
                // part of the month.
                MessageBox.Show(this, ex.Message, "FrmKlasove_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing the connection in finally runs on both success and error.
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes either the selected threshold row, which covers all of its categories, or, with
        /// nothing selected, the whole month.
        /// </summary>
        private void bIztrii_Click(object sender, System.EventArgs e)
        {
            if (lstKlasove.SelectedItems.Count == 0)
            {
                // With no row selected, Delete removes every record for the month, after the user
                // confirms.
                if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете всички записи за месеца?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SqlConnection conn2 = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
                    SqlCommand comm2 = new SqlCommand("delete from klasove where kl_rab_mesec = @mesec", conn2);
                    comm2.Parameters.AddWithValue("@mesec", Zaplati.ZPGlobal.Global.rabMesec.Date);
                    try
                    {
                        conn2.Open();
                        comm2.ExecuteNonQuery();
                        // Every change to the month's percentages is followed by this reset for
                        // the same month.
                        Zaplati.ZPClasses.Schetovodna.ResetSmqtaneSchet(-1, Zaplati.ZPGlobal.Global.rabMesec);
                    }
                    catch (Exception ex2)
                    {
                        MessageBox.Show(this, ex2.Message, "bIztrii_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        conn2.Close();
                        // The form reloads in finally, so the grid shows the database state
                        // whether or not the delete succeeded.
                        FrmKlasove_Load(sender, e);
                    }
                }
            }
            else
            {
                SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;
                // Row text is "над " plus the years, so Substring(3) drops the three-letter prefix
                // and Trim drops the space. For example, "над 5" gives "5".
                float stajy = Single.Parse(lstKlasove.SelectedItems[0].Text.Substring(3).Trim());
                comm.CommandText = "delete from klasove where kl_rab_mesec = @mesec and kl_nad = @nad";
                comm.Parameters.AddWithValue("@mesec", Zaplati.ZPGlobal.Global.rabMesec.Date);
                // The float read from the row text is turned back into a decimal for the
                // parameter, so it matches the stored threshold.
                comm.Parameters.AddWithValue("@nad", Convert.ToDecimal(stajy));
                try
                {
                    conn.Open();
                    comm.ExecuteNonQuery();
                    Zaplati.ZPClasses.Schetovodna.ResetSmqtaneSchet(-1, Zaplati.ZPGlobal.Global.rabMesec);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning from inside the catch still runs the finally, so the connection is
                    // closed.
                    return;
                }
                finally
                {
                    conn.Close();
                }
                // The grid and combo are changed only after the delete succeeds. The catch
                // returns, so a failed delete leaves them as they were.
                lstKlasove.Items.RemoveAt(lstKlasove.SelectedIndices[0]);
                // Finds the combo item by the same short text that the Load handler added.
                cbStaj.Items.RemoveAt(cbStaj.FindStringExact(stajy.ToString()));
            }
        }

        /// <summary>
        /// Saves the selected or typed percentage. It inserts a new record unless both the years
        /// and the category were picked from the lists and the grid already holds a value for that
        /// pair, in which case it updates the existing one.
        /// </summary>
        private void bZapazi_Click(object sender, System.EventArgs e)
        {
            // True selects the update path. It is set only when the years were picked from the
            // list, and cleared by the later checks.
            bool vseKorekciq = false;
            // -1 acts as "not typed". It cannot collide with a real entry, because typed negatives
            // are rejected below.
            decimal stajD = -1;
            if (cbStaj.SelectedIndex == -1)
            {
                // Example: typed "7" gives stajD 7, and vseKorekciq stays false, so this becomes
                // an insert.
                if (!decimal.TryParse(cbStaj.Text, out stajD) || stajD < 0)
                {
                    MessageBox.Show(this, "Не сте избрали/въвели години стаж!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // stajD is still -1 only when nothing was typed and an existing entry is selected.
            // Only that case can be an update of an existing cell.
            if (cbStaj.SelectedIndex >= 0 && stajD == -1)
            {
                // The combo item is the float's short text, for example "5", so decimal.Parse
                // yields 5 and the grid key "nad5" matches.
                stajD = decimal.Parse(cbStaj.Items[cbStaj.SelectedIndex].ToString());
                vseKorekciq = true;
            }
            // -1 means "not typed"; typed categories must be 1 or more.
            int katI = -1;
            if (cbKat.SelectedIndex == -1)
            {
                if (!int.TryParse(cbKat.Text, out katI) || katI < 1)
                {
                    MessageBox.Show(this, "Не сте избрали/въвели категория!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // A typed category forces the insert path, even when the years were picked from the
            // list.
            if (cbKat.SelectedIndex >= 0 && katI == -1)
            {
                katI = int.Parse(cbKat.Items[cbKat.SelectedIndex].ToString());
            }
            else vseKorekciq = false;
            // A pair picked from the lists may still have no record; its grid cell is then empty.
            if (vseKorekciq)
            {
                System.Windows.Forms.ListViewItem itemK = lstKlasove.Items["nad" + stajD.ToString()];
                System.Windows.Forms.ColumnHeader colK = lstKlasove.Columns["kat" + katI.ToString()];
                // Example: years 5 and category 2 are picked, but row "nad5" has only two cells
                // while kat2 is index 2. The cell is missing, so the save inserts.
                if (itemK == null || colK == null || itemK.SubItems.Count <= colK.Index || itemK.SubItems[colK.Index].Text == "") vseKorekciq = false;
            }

            decimal procentD = 0;
            // A blank or non-numeric percentage stops the save, and nothing is written.
            if (!decimal.TryParse(eProcent.Text, out procentD))
            {
                MessageBox.Show(this, "Не сте въвели процент!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (vseKorekciq == false)
            {
                // Nothing in the grid or combos changes unless DobaviDB returns true.
                KlasStaj ks = new KlasStaj(stajD, katI, procentD, Zaplati.ZPGlobal.Global.rabMesec);
                if (ks.DobaviDB(null))
                {
                    Zaplati.ZPClasses.Schetovodna.ResetSmqtaneSchet(-1, Zaplati.ZPGlobal.Global.rabMesec);
                    // Repeats the Load handler's layout so the new value shows without a reload.
                    if (lstKlasove.Items["nad" + stajD.ToString()] != null)
                    {
                        if (lstKlasove.Columns["kat" + katI.ToString()] == null)
                            lstKlasove.Columns.Add("kat" + katI.ToString(), "Кат." + katI.ToString() + " [%]");
                        System.Windows.Forms.ListViewItem item1 = lstKlasove.Items["nad" + stajD.ToString()];
                        while (item1.SubItems.Count <= lstKlasove.Columns["kat" + katI.ToString()].Index) item1.SubItems.Add("");
                        item1.SubItems[lstKlasove.Columns["kat" + katI.ToString()].Index].Text = procentD.ToString("0.00");
                    }
                    else
                    {
                        if (lstKlasove.Columns["kat" + katI.ToString()] == null)
                            lstKlasove.Columns.Add("kat" + katI.ToString(), "Кат." + katI.ToString() + " [%]");
                        // A new row goes to the end of the grid, so rows are in ascending years
                        // again only after the next reload.
                        System.Windows.Forms.ListViewItem item2 = lstKlasove.Items.Add("nad" + stajD.ToString(), "над " + stajD.ToString(), -1);
                        while (item2.SubItems.Count <= lstKlasove.Columns["kat" + katI.ToString()].Index) item2.SubItems.Add("");
                        item2.SubItems[lstKlasove.Columns["kat" + katI.ToString()].Index].Text = procentD.ToString("0.00");
                    }

                    // Adding the pair to the combos lets the user pick it later, and picking both
                    // values is what makes the next save of that pair an update.
                    if (!cbKat.Items.Contains(katI.ToString())) cbKat.Items.Add(katI.ToString());
                    if (!cbStaj.Items.Contains(stajD.ToString())) cbStaj.Items.Add(stajD.ToString());
                }

            }
            else
            {

                // Built without the percentage; procent is then set before ObnoviDB writes.
                KlasStaj ks = new KlasStaj(stajD, katI, Zaplati.ZPGlobal.Global.rabMesec);
                ks.procent = procentD;
                if (ks.ObnoviDB(null))
                {
                    Zaplati.ZPClasses.Schetovodna.ResetSmqtaneSchet(-1, Zaplati.ZPGlobal.Global.rabMesec);
                    // On this path both the years and the category came from the lists built with
                    // the grid, so the row and the column are expected to exist.
                    lstKlasove.Items["nad" + stajD.ToString()].SubItems[lstKlasove.Columns["kat" + katI.ToString()].Index].Text = procentD.ToString("0.00");
                }
            }
        }

        public override void Refresh()
        {
            base.Refresh ();
            // The reload runs only when Global.bOpresniFormi is set. The null sender is not used
            // by FrmKlasove_Load.
            if (Zaplati.ZPGlobal.Global.bOpresniFormi) this.FrmKlasove_Load(null, new System.EventArgs());
        }

        /// <summary>
        /// bZatvori is also the form's CancelButton with DialogResult Cancel, so Esc closes the
        /// form too.
        /// </summary>
        private void bZatvori_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void bGenerirane_Click(object sender, System.EventArgs e)
        {
            // Shown modally and owned by this form. Whatever it writes is seen here only through
            // the reload below.
            FrmKlasoveGen fkg = new FrmKlasoveGen();
            if (fkg.ShowDialog(this) == DialogResult.OK)
            {
                // The grid is reloaded only when the generator closes with OK.
                FrmKlasove_Load(sender, e);
            }
        }

        private void bHelp_Click(object sender, System.EventArgs e)
        {
            // Topic "901" matches the help keyword set on the form for F1.
            Help.ShowHelp(this, hlpKlasove.HelpNamespace, HelpNavigator.TopicId, "901");
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is false when the finalizer calls this; only then are managed components
            // left alone.
            if( disposing )
            {
                if ( components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Both combos are Sorted, so their items follow string order ("10" before "5"), not the
        /// grid's numeric row order. AcceptButton makes Enter run Save, and the Load event is
        /// hooked near the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.bGenerirane = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.lstKlasove = new System.Windows.Forms.ListView();
            this.label4 = new System.Windows.Forms.Label();
            this.eProcent = new System.Windows.Forms.TextBox();
            this.cbKat = new System.Windows.Forms.ComboBox();
            this.cbStaj = new System.Windows.Forms.ComboBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.hlpKlasove = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Panel panel1;
            panel1 = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bGenerirane
            // 
            this.bGenerirane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bGenerirane.Location = new System.Drawing.Point(3, 261);
            this.bGenerirane.Name = "bGenerirane";
            this.bGenerirane.Size = new System.Drawing.Size(75, 23);
            this.bGenerirane.TabIndex = 10;
            this.bGenerirane.Text = "Генериране";
            this.bGenerirane.UseVisualStyleBackColor = true;
            this.bGenerirane.Click += new System.EventHandler(this.bGenerirane_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.Location = new System.Drawing.Point(180, 261);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 9;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(261, 261);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 8;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // lstKlasove
            // 
            this.lstKlasove.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstKlasove.FullRowSelect = true;
            this.lstKlasove.GridLines = true;
            this.lstKlasove.Location = new System.Drawing.Point(3, 38);
            this.lstKlasove.MultiSelect = false;
            this.lstKlasove.Name = "lstKlasove";
            this.lstKlasove.Size = new System.Drawing.Size(333, 217);
            this.lstKlasove.TabIndex = 7;
            this.lstKlasove.UseCompatibleStateImageBehavior = false;
            this.lstKlasove.View = System.Windows.Forms.View.Details;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(315, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "[%]";
            // 
            // eProcent
            // 
            this.eProcent.Location = new System.Drawing.Point(266, 11);
            this.eProcent.Name = "eProcent";
            this.eProcent.Size = new System.Drawing.Size(43, 20);
            this.eProcent.TabIndex = 2;
            // 
            // cbKat
            // 
            this.cbKat.AutoCompleteMode = ((System.Windows.Forms.AutoCompleteMode)((System.Windows.Forms.AutoCompleteMode.SuggestAppend | System.Windows.Forms.AutoCompleteMode.Append)));
            this.cbKat.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbKat.FormattingEnabled = true;
            this.cbKat.Location = new System.Drawing.Point(227, 11);
            this.cbKat.Name = "cbKat";
            this.cbKat.Size = new System.Drawing.Size(33, 21);
            this.cbKat.Sorted = true;
            this.cbKat.TabIndex = 1;
            // 
            // cbStaj
            // 
            this.cbStaj.AutoCompleteMode = ((System.Windows.Forms.AutoCompleteMode)((System.Windows.Forms.AutoCompleteMode.SuggestAppend | System.Windows.Forms.AutoCompleteMode.Append)));
            this.cbStaj.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbStaj.FormattingEnabled = true;
            this.cbStaj.Location = new System.Drawing.Point(73, 11);
            this.cbStaj.Name = "cbStaj";
            this.cbStaj.Size = new System.Drawing.Size(46, 21);
            this.cbStaj.Sorted = true;
            this.cbStaj.TabIndex = 0;
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(280, 309);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 8;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // hlpKlasove
            // 
            this.hlpKlasove.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpKlasove.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 309);
            this.bHelp.Name = "bHelp";
            this.hlpKlasove.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 56;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(4, 14);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(63, 13);
            label1.TabIndex = 3;
            label1.Text = "Стаж - над:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(125, 14);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(27, 13);
            label2.TabIndex = 4;
            label2.Text = "год.";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(158, 14);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(63, 13);
            label3.TabIndex = 5;
            label3.Text = "Категория:";
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.bGenerirane);
            panel1.Controls.Add(this.bIztrii);
            panel1.Controls.Add(this.bZapazi);
            panel1.Controls.Add(this.lstKlasove);
            panel1.Controls.Add(this.label4);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(this.eProcent);
            panel1.Controls.Add(this.cbKat);
            panel1.Controls.Add(this.cbStaj);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(343, 291);
            panel1.TabIndex = 9;
            // 
            // FrmKlasove
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(367, 344);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpKlasove.SetHelpKeyword(this, "901");
            this.hlpKlasove.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmKlasove";
            this.hlpKlasove.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Процент за прослужено време (класове)";
            this.Load += new System.EventHandler(this.FrmKlasove_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
