/*
 * Shows and edits one employee's monthly figures for one earlier year at a time, in a grid of 14
 * rows: twelve months, the following January and a totals row. ZarediDanni chooses a year, copies
 * that year's entry from the collection clSsc into the working copy ssg, and binds the grid to
 * ssg. Grid edits set bPromqna, and the totals row is recomputed after each edit. Saving writes
 * ssg to the database and then copies it back into clSsc. The scroll bar switches between years.
 * In navigation mode, the Previous/Next buttons, search and PageUp/PageDown move the global
 * current-employee index and reload. Most of these actions first offer to save when bPromqna is
 * set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaplati {
    /// <summary>
    /// Edits one employee's monthly figures for one earlier year at a time. Edits are made on a
    /// working copy (ssg) and kept in a collection (clSsc).
    /// </summary>
    public class FrmStariSumi : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dgvSS;
        /// <summary>
        /// This is also the form's CancelButton, so Escape runs the same close path with its save
        /// prompt.
        /// </summary>
        private System.Windows.Forms.Button bZatvori;
        /// <summary>
        /// This is the form's AcceptButton.
        /// </summary>
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.BindingSource stariSumiGodinaBindingSource;
        /// <summary>
        /// The scroll bar's Value is a year number, not a position. ZarediDanni sets its range from
        /// the collection.
        /// </summary>
        private System.Windows.Forms.VScrollBar vsGodini;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.Button bSledvasht;
        private System.Windows.Forms.Button bPredishen;
        private System.Windows.Forms.Button bTyrsene;
        /// <summary>
        /// The designer gives the form topic ID "50" in this provider's help file, so F1 on the
        /// form opens the same topic as the "?" button.
        /// </summary>
        private System.Windows.Forms.HelpProvider hlpStariSumi;
        private System.Windows.Forms.Button bHelp;
        /// <summary>
        /// Columns are not generated automatically. Each one binds through DataPropertyName to the
        /// property of the same name on the bound rows. Columns whose style has Format "0.00" show
        /// two decimals.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn rabDniDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn otrDniDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn plOtpDniDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn plOtpSumaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pomg1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pomg2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pomg3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bpoSumaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bpoPMSumaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bazaBolnDniDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bazaBolnSumaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bolnRLDniDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn brutnaZaplataDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn osdDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn otrabotenaZaplataDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn osnovnaZaplataDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn minZaplataDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxOSDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lichnoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn zdravnoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn socRazhodiDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ddpboDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ddzozjDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dzpoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oblagaemaSumaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn danachnaOsnovaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dodDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn klasoveDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn izvTrudDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn osigStajDniDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn netoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn neplatenDni;

        /// <summary>
        /// This working copy is the grid's data source. It is created once and never reassigned.
        /// Loads and year switches copy data into it, so the grid stays bound to the same object.
        /// </summary>
        private ZPClasses.StariSumiGodina ssg;
        /// <summary>
        /// This flag marks unsaved edits. Cell edits and delete set it. A successful save, a load
        /// or a year switch clears it.
        /// </summary>
        private bool bPromqna;
        /// <summary>
        /// While true, vsGodini_ValueChanged returns at once. It is only set around the scroll-bar
        /// setup in ZarediDanni.
        /// </summary>
        private bool bInit;
        /// <summary>
        /// True in navigation mode, where the form follows the global current employee and re-reads
        /// clSsc from it on each load.
        /// </summary>
        private bool bRazrTarsene;
        /// <summary>
        /// This collection holds one entry per year. The indexer clSsc[year] looks an entry up by
        /// year and gives null when that year is missing. PoIndex looks an entry up by position.
        /// </summary>
        private ZPClasses.StariSumiCollection clSsc;

        /// <summary>
        /// Disposes the designer's component container, which owns the binding source.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid with 32 bound columns, the buttons, the year scroll bar and the help
        /// provider, and wires every event handler used below. The grid is first bound to a
        /// BindingSource typed as StariSumiGodina, which ZarediDanni later replaces with ssg
        /// itself.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            dgvSS = new System.Windows.Forms.DataGridView();
            this.stariSumiGodinaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            bZatvori = new System.Windows.Forms.Button();
            bZapazi = new System.Windows.Forms.Button();
            vsGodini = new System.Windows.Forms.VScrollBar();
            bIztrii = new System.Windows.Forms.Button();
            bSledvasht = new System.Windows.Forms.Button();
            bPredishen = new System.Windows.Forms.Button();
            bTyrsene = new System.Windows.Forms.Button();
            hlpStariSumi = new System.Windows.Forms.HelpProvider();
            bHelp = new System.Windows.Forms.Button();
            this.rabDniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.otrDniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.plOtpDniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.plOtpSumaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pomg1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pomg2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pomg3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bpoSumaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bpoPMSumaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bazaBolnDniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bazaBolnSumaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bolnRLDniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.brutnaZaplataDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.osdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.otrabotenaZaplataDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.osnovnaZaplataDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minZaplataDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxOSDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lichnoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.zdravnoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.socRazhodiDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ddpboDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ddzozjDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dzpoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oblagaemaSumaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.danachnaOsnovaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dodDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.klasoveDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.izvTrudDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.osigStajDniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.netoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.neplatenDni = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(dgvSS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stariSumiGodinaBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvSS
            // 
            dgvSS.AllowUserToAddRows = false;
            dgvSS.AllowUserToDeleteRows = false;
            dgvSS.AllowUserToOrderColumns = true;
            dgvSS.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dgvSS.AutoGenerateColumns = false;
            dgvSS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgvSS.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Sunken;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvSS.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgvSS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvSS.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.rabDniDataGridViewTextBoxColumn,
            this.otrDniDataGridViewTextBoxColumn,
            this.plOtpDniDataGridViewTextBoxColumn,
            this.plOtpSumaDataGridViewTextBoxColumn,
            this.pomg1DataGridViewTextBoxColumn,
            this.pomg2DataGridViewTextBoxColumn,
            this.pomg3DataGridViewTextBoxColumn,
            this.bpoSumaDataGridViewTextBoxColumn,
            this.bpoPMSumaDataGridViewTextBoxColumn,
            this.bazaBolnDniDataGridViewTextBoxColumn,
            this.bazaBolnSumaDataGridViewTextBoxColumn,
            this.bolnRLDniDataGridViewTextBoxColumn,
            this.brutnaZaplataDataGridViewTextBoxColumn,
            this.osdDataGridViewTextBoxColumn,
            this.otrabotenaZaplataDataGridViewTextBoxColumn,
            this.osnovnaZaplataDataGridViewTextBoxColumn,
            this.minZaplataDataGridViewTextBoxColumn,
            this.maxOSDDataGridViewTextBoxColumn,
            this.lichnoDataGridViewTextBoxColumn,
            this.zdravnoDataGridViewTextBoxColumn,
            this.socRazhodiDataGridViewTextBoxColumn,
            this.ddpboDataGridViewTextBoxColumn,
            this.ddzozjDataGridViewTextBoxColumn,
            this.dzpoDataGridViewTextBoxColumn,
            this.oblagaemaSumaDataGridViewTextBoxColumn,
            this.danachnaOsnovaDataGridViewTextBoxColumn,
            this.dodDataGridViewTextBoxColumn,
            this.klasoveDataGridViewTextBoxColumn,
            this.izvTrudDataGridViewTextBoxColumn,
            this.osigStajDniDataGridViewTextBoxColumn,
            this.netoDataGridViewTextBoxColumn,
            this.neplatenDni});
            dgvSS.DataSource = this.stariSumiGodinaBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvSS.DefaultCellStyle = dataGridViewCellStyle2;
            dgvSS.Location = new System.Drawing.Point(12, 12);
            dgvSS.MultiSelect = false;
            dgvSS.Name = "dgvSS";
            dgvSS.RowHeadersWidth = 100;
            dgvSS.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgvSS.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            dgvSS.Size = new System.Drawing.Size(566, 380);
            dgvSS.TabIndex = 0;
            dgvSS.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSS_CellValueChanged);
            dgvSS.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvSS_CellParsing);
            dgvSS.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSS_CellEndEdit);
            dgvSS.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSS_DataError);
            // 
            // stariSumiGodinaBindingSource
            // 
            this.stariSumiGodinaBindingSource.DataSource = typeof(ZPClasses.StariSumiGodina);
            // 
            // bZatvori
            // 
            bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            bZatvori.Location = new System.Drawing.Point(98, 427);
            bZatvori.Name = "bZatvori";
            bZatvori.Size = new System.Drawing.Size(80, 23);
            bZatvori.TabIndex = 1;
            bZatvori.Text = "Затвори";
            bZatvori.UseVisualStyleBackColor = true;
            bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // bZapazi
            // 
            bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            bZapazi.Location = new System.Drawing.Point(12, 427);
            bZapazi.Name = "bZapazi";
            bZapazi.Size = new System.Drawing.Size(80, 23);
            bZapazi.TabIndex = 2;
            bZapazi.Text = "Запази";
            bZapazi.UseVisualStyleBackColor = true;
            bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // vsGodini
            // 
            vsGodini.LargeChange = 1;
            vsGodini.Location = new System.Drawing.Point(581, 61);
            vsGodini.Name = "vsGodini";
            vsGodini.Size = new System.Drawing.Size(15, 314);
            vsGodini.TabIndex = 3;
            vsGodini.ValueChanged += new System.EventHandler(this.vsGodini_ValueChanged);
            // 
            // bIztrii
            // 
            bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            bIztrii.Location = new System.Drawing.Point(412, 427);
            bIztrii.Name = "bIztrii";
            bIztrii.Size = new System.Drawing.Size(80, 23);
            bIztrii.TabIndex = 4;
            bIztrii.Text = "Изтрий";
            bIztrii.UseVisualStyleBackColor = true;
            bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // bSledvasht
            // 
            bSledvasht.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            bSledvasht.Location = new System.Drawing.Point(498, 427);
            bSledvasht.Name = "bSledvasht";
            bSledvasht.Size = new System.Drawing.Size(80, 23);
            bSledvasht.TabIndex = 5;
            bSledvasht.Text = "Следващ >";
            bSledvasht.UseVisualStyleBackColor = true;
            bSledvasht.Click += new System.EventHandler(this.bSledvast_Click);
            // 
            // bPredishen
            // 
            bPredishen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            bPredishen.Location = new System.Drawing.Point(498, 398);
            bPredishen.Name = "bPredishen";
            bPredishen.Size = new System.Drawing.Size(80, 23);
            bPredishen.TabIndex = 6;
            bPredishen.Text = "< Предишен";
            bPredishen.UseVisualStyleBackColor = true;
            bPredishen.Click += new System.EventHandler(this.bPredishen_Click);
            // 
            // bTyrsene
            // 
            bTyrsene.Location = new System.Drawing.Point(412, 398);
            bTyrsene.Name = "bTyrsene";
            bTyrsene.Size = new System.Drawing.Size(80, 23);
            bTyrsene.TabIndex = 7;
            bTyrsene.Text = "Търсене";
            bTyrsene.UseVisualStyleBackColor = true;
            bTyrsene.Click += new System.EventHandler(this.bTyrsene_Click);
            // 
            // hlpStariSumi
            // 
            hlpStariSumi.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            hlpStariSumi.SetHelpKeyword(bHelp, "");
            bHelp.Location = new System.Drawing.Point(12, 398);
            bHelp.Name = "bHelp";
            hlpStariSumi.SetShowHelp(bHelp, true);
            bHelp.Size = new System.Drawing.Size(23, 23);
            bHelp.TabIndex = 54;
            bHelp.Text = "?";
            bHelp.UseVisualStyleBackColor = true;
            bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // rabDniDataGridViewTextBoxColumn
            // 
            this.rabDniDataGridViewTextBoxColumn.DataPropertyName = "rabDni";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.rabDniDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.rabDniDataGridViewTextBoxColumn.HeaderText = "Раб. дни";
            this.rabDniDataGridViewTextBoxColumn.Name = "rabDniDataGridViewTextBoxColumn";
            this.rabDniDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.rabDniDataGridViewTextBoxColumn.Width = 80;
            // 
            // otrDniDataGridViewTextBoxColumn
            // 
            this.otrDniDataGridViewTextBoxColumn.DataPropertyName = "otrDni";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.otrDniDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.otrDniDataGridViewTextBoxColumn.HeaderText = "Отраб. дни";
            this.otrDniDataGridViewTextBoxColumn.Name = "otrDniDataGridViewTextBoxColumn";
            this.otrDniDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.otrDniDataGridViewTextBoxColumn.Width = 80;
            // 
            // plOtpDniDataGridViewTextBoxColumn
            // 
            this.plOtpDniDataGridViewTextBoxColumn.DataPropertyName = "plOtpDni";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.plOtpDniDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.plOtpDniDataGridViewTextBoxColumn.HeaderText = "Платен отпуск (дни)";
            this.plOtpDniDataGridViewTextBoxColumn.Name = "plOtpDniDataGridViewTextBoxColumn";
            this.plOtpDniDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.plOtpDniDataGridViewTextBoxColumn.Width = 80;
            // 
            // plOtpSumaDataGridViewTextBoxColumn
            // 
            this.plOtpSumaDataGridViewTextBoxColumn.DataPropertyName = "plOtpSuma";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "0.00";
            this.plOtpSumaDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.plOtpSumaDataGridViewTextBoxColumn.HeaderText = "Платен отпуск (сума)";
            this.plOtpSumaDataGridViewTextBoxColumn.Name = "plOtpSumaDataGridViewTextBoxColumn";
            this.plOtpSumaDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.plOtpSumaDataGridViewTextBoxColumn.Width = 80;
            // 
            // pomg1DataGridViewTextBoxColumn
            // 
            this.pomg1DataGridViewTextBoxColumn.DataPropertyName = "pomg1";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.pomg1DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.pomg1DataGridViewTextBoxColumn.HeaderText = "ПОМГ1";
            this.pomg1DataGridViewTextBoxColumn.Name = "pomg1DataGridViewTextBoxColumn";
            this.pomg1DataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.pomg1DataGridViewTextBoxColumn.Width = 80;
            // 
            // pomg2DataGridViewTextBoxColumn
            // 
            this.pomg2DataGridViewTextBoxColumn.DataPropertyName = "pomg2";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.pomg2DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.pomg2DataGridViewTextBoxColumn.HeaderText = "ПОМГ2";
            this.pomg2DataGridViewTextBoxColumn.Name = "pomg2DataGridViewTextBoxColumn";
            this.pomg2DataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.pomg2DataGridViewTextBoxColumn.Width = 80;
            // 
            // pomg3DataGridViewTextBoxColumn
            // 
            this.pomg3DataGridViewTextBoxColumn.DataPropertyName = "pomg3";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.pomg3DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle10;
            this.pomg3DataGridViewTextBoxColumn.HeaderText = "ПОМГ3";
            this.pomg3DataGridViewTextBoxColumn.Name = "pomg3DataGridViewTextBoxColumn";
            this.pomg3DataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.pomg3DataGridViewTextBoxColumn.Width = 80;
            // 
            // bpoSumaDataGridViewTextBoxColumn
            // 
            this.bpoSumaDataGridViewTextBoxColumn.DataPropertyName = "bpoSuma";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "0.00";
            this.bpoSumaDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.bpoSumaDataGridViewTextBoxColumn.HeaderText = "База платен отпуск";
            this.bpoSumaDataGridViewTextBoxColumn.Name = "bpoSumaDataGridViewTextBoxColumn";
            this.bpoSumaDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.bpoSumaDataGridViewTextBoxColumn.Width = 80;
            // 
            // bpoPMSumaDataGridViewTextBoxColumn
            // 
            this.bpoPMSumaDataGridViewTextBoxColumn.DataPropertyName = "bpoPMSuma";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "0.00";
            this.bpoPMSumaDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle12;
            this.bpoPMSumaDataGridViewTextBoxColumn.HeaderText = "БПО - пълен месец";
            this.bpoPMSumaDataGridViewTextBoxColumn.Name = "bpoPMSumaDataGridViewTextBoxColumn";
            this.bpoPMSumaDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.bpoPMSumaDataGridViewTextBoxColumn.Width = 80;
            // 
            // bazaBolnDniDataGridViewTextBoxColumn
            // 
            this.bazaBolnDniDataGridViewTextBoxColumn.DataPropertyName = "bazaBolnDni";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.bazaBolnDniDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle13;
            this.bazaBolnDniDataGridViewTextBoxColumn.HeaderText = "База болнични (дни)";
            this.bazaBolnDniDataGridViewTextBoxColumn.Name = "bazaBolnDniDataGridViewTextBoxColumn";
            this.bazaBolnDniDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.bazaBolnDniDataGridViewTextBoxColumn.Width = 80;
            // 
            // bazaBolnSumaDataGridViewTextBoxColumn
            // 
            this.bazaBolnSumaDataGridViewTextBoxColumn.DataPropertyName = "bazaBolnSuma";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle14.Format = "0.00";
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.bazaBolnSumaDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle14;
            this.bazaBolnSumaDataGridViewTextBoxColumn.HeaderText = "База болнични (сума)";
            this.bazaBolnSumaDataGridViewTextBoxColumn.Name = "bazaBolnSumaDataGridViewTextBoxColumn";
            this.bazaBolnSumaDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.bazaBolnSumaDataGridViewTextBoxColumn.Width = 80;
            // 
            // bolnRLDniDataGridViewTextBoxColumn
            // 
            this.bolnRLDniDataGridViewTextBoxColumn.DataPropertyName = "bolnRLDni";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.bolnRLDniDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle15;
            this.bolnRLDniDataGridViewTextBoxColumn.HeaderText = "Болнични за см. на раб-ля (дни)";
            this.bolnRLDniDataGridViewTextBoxColumn.Name = "bolnRLDniDataGridViewTextBoxColumn";
            this.bolnRLDniDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.bolnRLDniDataGridViewTextBoxColumn.Width = 80;
            // 
            // brutnaZaplataDataGridViewTextBoxColumn
            // 
            this.brutnaZaplataDataGridViewTextBoxColumn.DataPropertyName = "brutnaZaplata";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle16.Format = "0.00";
            this.brutnaZaplataDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle16;
            this.brutnaZaplataDataGridViewTextBoxColumn.HeaderText = "Брутна заплата (ФРЗ)";
            this.brutnaZaplataDataGridViewTextBoxColumn.Name = "brutnaZaplataDataGridViewTextBoxColumn";
            this.brutnaZaplataDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.brutnaZaplataDataGridViewTextBoxColumn.Width = 80;
            // 
            // osdDataGridViewTextBoxColumn
            // 
            this.osdDataGridViewTextBoxColumn.DataPropertyName = "osd";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle17.Format = "0.00";
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.osdDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle17;
            this.osdDataGridViewTextBoxColumn.HeaderText = "Осигурителен доход (ФРЗ)";
            this.osdDataGridViewTextBoxColumn.Name = "osdDataGridViewTextBoxColumn";
            this.osdDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.osdDataGridViewTextBoxColumn.Width = 80;
            // 
            // otrabotenaZaplataDataGridViewTextBoxColumn
            // 
            this.otrabotenaZaplataDataGridViewTextBoxColumn.DataPropertyName = "otrabotenaZaplata";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.Format = "0.00";
            this.otrabotenaZaplataDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle18;
            this.otrabotenaZaplataDataGridViewTextBoxColumn.HeaderText = "Отраб. заплата";
            this.otrabotenaZaplataDataGridViewTextBoxColumn.Name = "otrabotenaZaplataDataGridViewTextBoxColumn";
            this.otrabotenaZaplataDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.otrabotenaZaplataDataGridViewTextBoxColumn.Width = 80;
            // 
            // osnovnaZaplataDataGridViewTextBoxColumn
            // 
            this.osnovnaZaplataDataGridViewTextBoxColumn.DataPropertyName = "osnovnaZaplata";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "0.00";
            this.osnovnaZaplataDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle19;
            this.osnovnaZaplataDataGridViewTextBoxColumn.HeaderText = "Основна заплата";
            this.osnovnaZaplataDataGridViewTextBoxColumn.Name = "osnovnaZaplataDataGridViewTextBoxColumn";
            this.osnovnaZaplataDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.osnovnaZaplataDataGridViewTextBoxColumn.Width = 80;
            // 
            // minZaplataDataGridViewTextBoxColumn
            // 
            this.minZaplataDataGridViewTextBoxColumn.DataPropertyName = "minZaplata";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle20.Format = "0.00";
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.minZaplataDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle20;
            this.minZaplataDataGridViewTextBoxColumn.HeaderText = "Минимална заплата";
            this.minZaplataDataGridViewTextBoxColumn.Name = "minZaplataDataGridViewTextBoxColumn";
            this.minZaplataDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.minZaplataDataGridViewTextBoxColumn.Width = 80;
            // 
            // maxOSDDataGridViewTextBoxColumn
            // 
            this.maxOSDDataGridViewTextBoxColumn.DataPropertyName = "maxOSD";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle21.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle21.Format = "0.00";
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.maxOSDDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle21;
            this.maxOSDDataGridViewTextBoxColumn.HeaderText = "Максим. осиг. доход";
            this.maxOSDDataGridViewTextBoxColumn.Name = "maxOSDDataGridViewTextBoxColumn";
            this.maxOSDDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.maxOSDDataGridViewTextBoxColumn.Width = 80;
            // 
            // lichnoDataGridViewTextBoxColumn
            // 
            this.lichnoDataGridViewTextBoxColumn.DataPropertyName = "lichno";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle22.Format = "0.00";
            this.lichnoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle22;
            this.lichnoDataGridViewTextBoxColumn.HeaderText = "Лично осиг.";
            this.lichnoDataGridViewTextBoxColumn.Name = "lichnoDataGridViewTextBoxColumn";
            this.lichnoDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.lichnoDataGridViewTextBoxColumn.Width = 80;
            // 
            // zdravnoDataGridViewTextBoxColumn
            // 
            this.zdravnoDataGridViewTextBoxColumn.DataPropertyName = "zdravno";
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle23.Format = "0.00";
            this.zdravnoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle23;
            this.zdravnoDataGridViewTextBoxColumn.HeaderText = "Здравно осиг.";
            this.zdravnoDataGridViewTextBoxColumn.Name = "zdravnoDataGridViewTextBoxColumn";
            this.zdravnoDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.zdravnoDataGridViewTextBoxColumn.Width = 80;
            // 
            // socRazhodiDataGridViewTextBoxColumn
            // 
            this.socRazhodiDataGridViewTextBoxColumn.DataPropertyName = "socRazhodi";
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = "0.00";
            dataGridViewCellStyle24.NullValue = null;
            this.socRazhodiDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle24;
            this.socRazhodiDataGridViewTextBoxColumn.HeaderText = "Осиг. в/у соц. разходи";
            this.socRazhodiDataGridViewTextBoxColumn.Name = "socRazhodiDataGridViewTextBoxColumn";
            this.socRazhodiDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.socRazhodiDataGridViewTextBoxColumn.Width = 80;
            // 
            // ddpboDataGridViewTextBoxColumn
            // 
            this.ddpboDataGridViewTextBoxColumn.DataPropertyName = "ddpbo";
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle25.Format = "0.00";
            this.ddpboDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle25;
            this.ddpboDataGridViewTextBoxColumn.HeaderText = "ДДПБО";
            this.ddpboDataGridViewTextBoxColumn.Name = "ddpboDataGridViewTextBoxColumn";
            this.ddpboDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ddpboDataGridViewTextBoxColumn.Width = 80;
            // 
            // ddzozjDataGridViewTextBoxColumn
            // 
            this.ddzozjDataGridViewTextBoxColumn.DataPropertyName = "ddzozj";
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle26.Format = "0.00";
            this.ddzozjDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle26;
            this.ddzozjDataGridViewTextBoxColumn.HeaderText = "ДДЗОЗЖ";
            this.ddzozjDataGridViewTextBoxColumn.Name = "ddzozjDataGridViewTextBoxColumn";
            this.ddzozjDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ddzozjDataGridViewTextBoxColumn.Width = 80;
            // 
            // dzpoDataGridViewTextBoxColumn
            // 
            this.dzpoDataGridViewTextBoxColumn.DataPropertyName = "dzpo";
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle27.Format = "0.00";
            this.dzpoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle27;
            this.dzpoDataGridViewTextBoxColumn.HeaderText = "ДЗПО";
            this.dzpoDataGridViewTextBoxColumn.Name = "dzpoDataGridViewTextBoxColumn";
            this.dzpoDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dzpoDataGridViewTextBoxColumn.Width = 80;
            // 
            // oblagaemaSumaDataGridViewTextBoxColumn
            // 
            this.oblagaemaSumaDataGridViewTextBoxColumn.DataPropertyName = "oblagaemaSuma";
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle28.Format = "0.00";
            this.oblagaemaSumaDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle28;
            this.oblagaemaSumaDataGridViewTextBoxColumn.HeaderText = "Облагаема сума";
            this.oblagaemaSumaDataGridViewTextBoxColumn.Name = "oblagaemaSumaDataGridViewTextBoxColumn";
            this.oblagaemaSumaDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.oblagaemaSumaDataGridViewTextBoxColumn.Width = 80;
            // 
            // danachnaOsnovaDataGridViewTextBoxColumn
            // 
            this.danachnaOsnovaDataGridViewTextBoxColumn.DataPropertyName = "danachnaOsnova";
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle29.Format = "0.00";
            this.danachnaOsnovaDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle29;
            this.danachnaOsnovaDataGridViewTextBoxColumn.HeaderText = "Данъчна основа";
            this.danachnaOsnovaDataGridViewTextBoxColumn.Name = "danachnaOsnovaDataGridViewTextBoxColumn";
            this.danachnaOsnovaDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.danachnaOsnovaDataGridViewTextBoxColumn.Width = 80;
            // 
            // dodDataGridViewTextBoxColumn
            // 
            this.dodDataGridViewTextBoxColumn.DataPropertyName = "dod";
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle30.Format = "0.00";
            this.dodDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle30;
            this.dodDataGridViewTextBoxColumn.HeaderText = "ДОД";
            this.dodDataGridViewTextBoxColumn.Name = "dodDataGridViewTextBoxColumn";
            this.dodDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dodDataGridViewTextBoxColumn.Width = 80;
            // 
            // klasoveDataGridViewTextBoxColumn
            // 
            this.klasoveDataGridViewTextBoxColumn.DataPropertyName = "klasove";
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle31.Format = "0.00";
            this.klasoveDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle31;
            this.klasoveDataGridViewTextBoxColumn.HeaderText = "Класове";
            this.klasoveDataGridViewTextBoxColumn.Name = "klasoveDataGridViewTextBoxColumn";
            this.klasoveDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.klasoveDataGridViewTextBoxColumn.Width = 80;
            // 
            // izvTrudDataGridViewTextBoxColumn
            // 
            this.izvTrudDataGridViewTextBoxColumn.DataPropertyName = "izvTrud";
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.izvTrudDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle32;
            this.izvTrudDataGridViewTextBoxColumn.HeaderText = "Извънр. труд (часа)";
            this.izvTrudDataGridViewTextBoxColumn.Name = "izvTrudDataGridViewTextBoxColumn";
            this.izvTrudDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.izvTrudDataGridViewTextBoxColumn.Width = 80;
            // 
            // osigStajDniDataGridViewTextBoxColumn
            // 
            this.osigStajDniDataGridViewTextBoxColumn.DataPropertyName = "osigStajDni";
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.osigStajDniDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle33;
            this.osigStajDniDataGridViewTextBoxColumn.HeaderText = "Осиг. стаж (кал. дни)";
            this.osigStajDniDataGridViewTextBoxColumn.Name = "osigStajDniDataGridViewTextBoxColumn";
            this.osigStajDniDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.osigStajDniDataGridViewTextBoxColumn.Width = 80;
            // 
            // netoDataGridViewTextBoxColumn
            // 
            this.netoDataGridViewTextBoxColumn.DataPropertyName = "neto";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "0.00";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.netoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.netoDataGridViewTextBoxColumn.HeaderText = "Нетен доход";
            this.netoDataGridViewTextBoxColumn.Name = "netoDataGridViewTextBoxColumn";
            this.netoDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.netoDataGridViewTextBoxColumn.Width = 80;
            // 
            // neplatenDni
            // 
            this.neplatenDni.DataPropertyName = "neplatenDni";
            this.neplatenDni.HeaderText = "Непл. с тр. ст. (раб. дни)";
            this.neplatenDni.Name = "neplatenDni";
            this.neplatenDni.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.neplatenDni.Width = 80;
            // 
            // FrmStariSumi
            // 
            this.AcceptButton = bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = bZatvori;
            this.ClientSize = new System.Drawing.Size(605, 462);
            this.Controls.Add(bHelp);
            this.Controls.Add(bTyrsene);
            this.Controls.Add(bPredishen);
            this.Controls.Add(bSledvasht);
            this.Controls.Add(bIztrii);
            this.Controls.Add(vsGodini);
            this.Controls.Add(bZapazi);
            this.Controls.Add(bZatvori);
            this.Controls.Add(dgvSS);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            hlpStariSumi.SetHelpKeyword(this, "50");
            hlpStariSumi.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmStariSumi";
            hlpStariSumi.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Стари суми:";
            this.Load += new System.EventHandler(this.FrmStariSumi_Load);
            this.Activated += new System.EventHandler(this.FrmStariSumi_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmStariSumi_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(dgvSS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stariSumiGodinaBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The collection is fixed by the caller. Search and employee navigation are turned off,
        /// and bRazrTarsene stays false so ZarediDanni never swaps clSsc.
        /// </summary>
        public FrmStariSumi(ZPClasses.StariSumiCollection ssc) {
            InitializeComponent();
            clSsc = ssc;
            // The year here only seeds the object; ZarediDanni later copies the chosen year's data
            // into it.
            ssg = new ZPClasses.StariSumiGodina(ZPGlobal.Global.rabMesec.Year);
            // The chained assignment sets all three buttons and the navigation flag to false at
            // once.
            bTyrsene.Enabled = bPredishen.Enabled = bSledvasht.Enabled = bRazrTarsene = false;
        }
        /// <summary>
        /// The form follows the global current employee. A negative index means no employee is
        /// selected, so navigation, delete and save are all disabled.
        /// </summary>
        public FrmStariSumi() {
            InitializeComponent();
            ssg = new ZPClasses.StariSumiGodina(ZPGlobal.Global.rabMesec.Year);
            bTyrsene.Enabled = bPredishen.Enabled = bSledvasht.Enabled = bRazrTarsene = true;
            // CurrentKadIx indexes kadList, the global list of employees.
            if (ZPGlobal.Global.CurrentKadIx < 0) {
                bPredishen.Enabled = bSledvasht.Enabled = bTyrsene.Enabled = false;
                bIztrii.Enabled = bZapazi.Enabled = false;
            } else {
                // Previous is off on the first employee and Next is off on the last. With hidden
                // dismissed entries, ZarediDanni later refines both.
                if (ZPGlobal.Global.CurrentKadIx == 0) {
                    bPredishen.Enabled = false;
                } else {
                    bPredishen.Enabled = true;
                }
                if (ZPGlobal.Global.CurrentKadIx == ZPGlobal.Global.kadList.Count - 1) {
                    bSledvasht.Enabled = false;
                } else {
                    bSledvasht.Enabled = true;
                }
            }
        }

        private void FrmStariSumi_Load(object sender, System.EventArgs e) {
            // Without the open right the form closes itself during Load.
            if (!ZPGlobal.Global.prava.SSOtvarqne) {
                Close();
            }

            // Define a Font.
            this.dgvSS.TopLeftHeaderCell.InheritedStyle.Font = new System.Drawing.Font(
                System.Drawing.FontFamily.GenericSansSerif,
                10,
                System.Drawing.FontStyle.Bold);

            // Center the text.
            this.dgvSS.TopLeftHeaderCell.InheritedStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            // These nine columns share one shaded background, which replaces the colours set in
            // the designer.
            dgvSS.Columns[netoDataGridViewTextBoxColumn.Name].DefaultCellStyle.BackColor =
                dgvSS.Columns[otrDniDataGridViewTextBoxColumn.Name].DefaultCellStyle.BackColor =
                dgvSS.Columns[rabDniDataGridViewTextBoxColumn.Name].DefaultCellStyle.BackColor =
                dgvSS.Columns[bazaBolnDniDataGridViewTextBoxColumn.Name].DefaultCellStyle.BackColor =
                dgvSS.Columns[bazaBolnSumaDataGridViewTextBoxColumn.Name].DefaultCellStyle.BackColor =
                dgvSS.Columns[bolnRLDniDataGridViewTextBoxColumn.Name].DefaultCellStyle.BackColor =
                dgvSS.Columns[osdDataGridViewTextBoxColumn.Name].DefaultCellStyle.BackColor =
                dgvSS.Columns[minZaplataDataGridViewTextBoxColumn.Name].DefaultCellStyle.BackColor =
                dgvSS.Columns[maxOSDDataGridViewTextBoxColumn.Name].DefaultCellStyle.BackColor =
                Color.FromArgb(200, 180, 180);

            // Without the edit right the grid is read-only, and delete and save are disabled.
            dgvSS.ReadOnly = !ZPGlobal.Global.prava.SSRedak;
            bIztrii.Enabled = bZapazi.Enabled = ZPGlobal.Global.prava.SSRedak;

            // Data is loaded only when a global employee exists. Both modes need it, because the
            // title is built from Global.kad.
            if (ZPGlobal.Global.kad != null) {
                ZarediDanni();
            }
        }

        private void ZarediDanni() {
            if (bRazrTarsene) {
                // In navigation mode the collection always comes from the current global employee.
                // In fixed mode the collection passed to the constructor is kept.
                clSsc = ZPGlobal.Global.kad.stariSumi;
            }
            // In January the previous year is still the one being closed, so it opens first. With
            // a working month of Jan 2015, g is 2014; with Mar 2015 it is 2015. If that year has
            // no entry, the first entry of the collection is shown instead.
            int g = ZPGlobal.Global.rabMesec.Month == 1 ? ZPGlobal.Global.rabMesec.Year - 1 : ZPGlobal.Global.rabMesec.Year;
            // The index 0 fallback picks by position, so the year shown can be any year present in
            // the collection.
            if (clSsc[g] == null) {
                clSsc.PoIndex(0).KopiraiDanni(ssg);
            } else {
                clSsc[g].KopiraiDanni(ssg);
            }
            // Binding directly to ssg replaces the designer's BindingSource. This is what creates
            // the 14 rows indexed below.
            dgvSS.DataSource = ssg;

            // The title shows the employee's number and name from the first entry of Global.kad.
            Text = "Стари суми: №" + ZPGlobal.Global.kad[0].slNo + " " + ZPGlobal.Global.kad[0].ime;
            // Rows 0 to 11 are the calendar months January to December.
            for (int i = 0; i < 12; i++) {
                this.dgvSS.Rows[i].HeaderCell.ValueType = System.Type.GetType("string");
                // The year 2000 only supplies a date; the header shows just the month abbreviation
                // in the current culture.
                this.dgvSS.Rows[i].HeaderCell.Value = new DateTime(2000, i + 1, 1).ToString("MMM");
            }

            // The following-January row is tinted light yellow to set it apart from the year's own
            // months.
            this.dgvSS.Rows[12].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 200);
            this.dgvSS.Rows[12].HeaderCell.ValueType = System.Type.GetType("string");
            // Row 12 holds January of the following year. For godina 2014 its header reads
            // "01-2015".
            this.dgvSS.Rows[12].HeaderCell.Value = new DateTime(ssg.godina + 1, 1, 1).ToString("MM-yyyy");

            this.dgvSS.Rows[13].HeaderCell.ValueType = System.Type.GetType("string");
            this.dgvSS.Rows[13].HeaderCell.Value = "Общо:";
            // Row 13 holds the computed totals and is never edited directly.
            this.dgvSS.Rows[13].ReadOnly = true;

            // In the current year, the months from the working month onward are locked. A working
            // month of April locks rows 3 to 11 (Apr–Dec).
            if (ssg.godina == ZPGlobal.Global.rabMesec.Year) {
                // The loop starts at Month - 1 because rows are zero-based. March (3) starts at
                // row 2.
                for (int i = ZPGlobal.Global.rabMesec.Month - 1; i < 12; i++) {
                    dgvSS.Rows[i].ReadOnly = true;
                }
            }

            // With fewer than two years there is nothing to scroll between, so the year is shown
            // only in the corner cell.
            if (clSsc.Count < 2) {
                vsGodini.Enabled = false;
                dgvSS.TopLeftHeaderCell.Value = ssg.godina.ToString();
            } else {
                // bInit stops vsGodini_ValueChanged while the range and value are set here.
                // Otherwise setting Value would reload the year and could ask about saving in the
                // middle of a load.
                bInit = true;
                // The range runs from the last entry's year up to the shown year. Because
                // LargeChange is 1, the user can scroll all the way to Maximum.
                vsGodini.Maximum = ssg.godina;
                // Minimum is taken from the entry at the last position, so the range depends on
                // the order of the collection.
                vsGodini.Minimum = clSsc.PoIndex(clSsc.Count - 1).godina;
                vsGodini.Value = vsGodini.Maximum;
                bInit = false;
                dgvSS.TopLeftHeaderCell.Value = vsGodini.Value.ToString();
            }
            dgvSS.Invalidate();

            if (bRazrTarsene) {
                // A positive pokajiUvolneni means dismissed employees are shown, so the plain
                // first/last checks are enough.
                if (ZPGlobal.Global.appSettings.pokajiUvolneni > 0) {
                    if (ZPGlobal.Global.CurrentKadIx == 0) {
                        bPredishen.Enabled = false;
                    } else {
                        bPredishen.Enabled = true;
                    }
                    if (ZPGlobal.Global.CurrentKadIx == ZPGlobal.Global.kadList.Count - 1) {
                        bSledvasht.Enabled = false;
                    } else {
                        bSledvasht.Enabled = true;
                    }
                } else {    //ne se pokazvat uvolnenite
                    // When dismissed entries are hidden, each button is enabled only if a
                    // neighbour in that direction has IsUvo false. The PageUp/PageDown handlers
                    // rely on this.
                    bPredishen.Enabled = false;
                    // The loop scans backwards from the current index. It stops at the first
                    // earlier employee that is not IsUvo for the working month.
                    for (int i = ZPGlobal.Global.CurrentKadIx; i > 0; i--) {
                        if (!ZPClasses.KadarCollection.IsUvo(ZPGlobal.Global.kadList[i - 1].kadID, ZPGlobal.Global.rabMesec)) {
                            bPredishen.Enabled = true;
                            break;
                        }
                    }
                    bSledvasht.Enabled = false;
                    // This is the forward scan, stopping at the first later employee that is not
                    // IsUvo.
                    for (int i = ZPGlobal.Global.CurrentKadIx; i < ZPGlobal.Global.kadList.Count - 1; i++) {
                        if (!ZPClasses.KadarCollection.IsUvo(ZPGlobal.Global.kadList[i + 1].kadID, ZPGlobal.Global.rabMesec)) {
                            bSledvasht.Enabled = true;
                            break;
                        }
                    }
                }
            }

            // This is cleared last so that data just loaded into the grid does not count as
            // unsaved edits.
            bPromqna = false;
        }

        private void bZapazi_Click(object sender, System.EventArgs e) {
            // The edited year is written with ObnoviDB first and copied back into the collection
            // only on success. The flag is cleared only then too, so a failed save is still
            // offered again on close.
            if (ssg.ObnoviDB(null)) {
                // The copy goes into the collection entry for ssg's year, so the in-memory
                // collection matches what was just saved.
                ssg.KopiraiDanni(clSsc[ssg.godina]);
                bPromqna = false;
            } else {
                MessageBox.Show(this, "Възникна проблем при обновяването на данните!", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void bZatvori_Click(object sender, System.EventArgs e) {
            if (bPromqna) {
                // Yes saves and then closes. No closes without saving. Cancel keeps the form open.
                DialogResult dlg = MessageBox.Show(this, "Данните са променени! Искате ли да ги запазите сега?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlg == DialogResult.Yes) {
                    bZapazi_Click(sender, e);
                } else if (dlg == DialogResult.Cancel) {
                    // bZatvori has DialogResult.Cancel, which would close a modal form on its own.
                    // Resetting it to None keeps the form open when the user picks Cancel.
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            Close();
        }

        private void vsGodini_ValueChanged(object sender, System.EventArgs e) {
            if (bInit) {
                return;
            }
            if (bPromqna) {
                // Only Yes/No is offered, because the scroll bar has already moved and cannot be
                // cancelled.
                if (MessageBox.Show(this, "Данните са променени! Искате ли да ги запазите сега?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    bZapazi_Click(sender, e);
                }
            }
            // For a year with no entry, only the warning is shown, and the working copy and row
            // locks are left as they were.
            if (clSsc[vsGodini.Value] == null) {
                MessageBox.Show(this, "Липсват данни за " + vsGodini.Value + " година!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            clSsc[vsGodini.Value].KopiraiDanni(ssg);
            // The working copy is given the whole collection just before the totals are recomputed
            // on the next line.
            ssg.stariSumi = clSsc;
            // Totals are recomputed over the months up to the working month for the current year,
            // and over all 12 months otherwise.
            ssg.SmetniObstRed(StariSumiPole.netnaSuma, vsGodini.Value == ZPGlobal.Global.rabMesec.Year ? ZPGlobal.Global.rabMesec.Month : 12);
            dgvSS.TopLeftHeaderCell.Value = vsGodini.Value.ToString();
            // The following-January header is rebuilt for the new year. For year 2013 it reads
            // "01-2014".
            dgvSS.Rows[12].HeaderCell.Value = new DateTime(ssg.godina + 1, 1, 1).ToString("MM-yyyy");
            dgvSS.Invalidate();
            // Rows are locked the same way as on load. Any other year gets all twelve month rows
            // unlocked again.
            if (vsGodini.Value == ZPGlobal.Global.rabMesec.Year) {
                for (int i = ZPGlobal.Global.rabMesec.Month - 1; i < 12; i++) {
                    dgvSS.Rows[i].ReadOnly = true;
                }
            } else {
                for (int i = 0; i < 12; i++) {
                    dgvSS.Rows[i].ReadOnly = false;
                }
            }
            // The flag is cleared because the grid now shows freshly loaded data.
            bPromqna = false;
        }

        private void bIztrii_Click(object sender, System.EventArgs e) {
            if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете старите суми на лицето за " + vsGodini.Value.ToString() + "г.?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                return;
            }
            // All 14 rows are zeroed: 12 months, the following January and the totals row. The
            // result is copied into the collection entry for the scrolled year. Nothing is written
            // to the database here.
            for (int i = 0; i < 14; i++) {
                // The ssg indexer returns the row object at that position, and Zanuli clears it.
                ssg[i].Zanuli();
            }
            ssg.KopiraiDanni(clSsc[ssg.godina]);
            // The zeros exist only in memory until Save is pressed. Setting the flag makes leaving
            // the form or the year prompt for that.
            bPromqna = true;
            dgvSS.Invalidate();
        }

        private void bSledvast_Click(object sender, System.EventArgs e) {
            if (bPromqna) {
                // Cancel leaves the current employee and the unsaved edits in place.
                DialogResult dlg = MessageBox.Show(this, "Данните са променени! Искате ли да ги запазите сега?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlg == DialogResult.Yes) {
                    bZapazi_Click(sender, e);
                } else if (dlg == DialogResult.Cancel) {
                    return;
                }
            }
            // On the last employee nothing happens.
            if (ZPGlobal.Global.CurrentKadIx < ZPGlobal.Global.kadList.Count - 1) {
                if (ZPGlobal.Global.appSettings.pokajiUvolneni > 0) {
                    ZPGlobal.Global.CurrentKadIx++;
                } else {
                    // i counts visible employees passed. Example: the current index is 3, index 4
                    // is IsUvo and index 5 is not. The loop moves to 4, keeps i at 0, moves to 5,
                    // sets i to 1 and stops there.
                    int i = 0;
                    // The loop steps forward until one entry that is not IsUvo is passed, or the
                    // list ends. So at most one visible employee is advanced over.
                    while (i < 1 && ZPGlobal.Global.CurrentKadIx < ZPGlobal.Global.kadList.Count - 1) {
                        ZPGlobal.Global.CurrentKadIx++;
                        if (!ZPClasses.KadarCollection.IsUvo(ZPGlobal.Global.kadList[ZPGlobal.Global.CurrentKadIx].kadID, ZPGlobal.Global.rabMesec)) {
                            i++;
                        }
                    }
                }
                // The collection is re-read from Global.kad after CurrentKadIx has changed.
                // ZarediDanni then reloads the grid and the button states.
                clSsc = ZPGlobal.Global.kad.stariSumi;
                ZarediDanni();
            }
        }

        private void bPredishen_Click(object sender, System.EventArgs e) {
            if (bPromqna) {
                DialogResult dlg = MessageBox.Show(this, "Данните са променени! Искате ли да ги запазите сега?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlg == DialogResult.Yes) {
                    bZapazi_Click(sender, e);
                } else if (dlg == DialogResult.Cancel) {
                    return;
                }
            }
            // On the first employee nothing happens.
            if (ZPGlobal.Global.CurrentKadIx > 0) {
                if (ZPGlobal.Global.appSettings.pokajiUvolneni > 0) {
                    ZPGlobal.Global.CurrentKadIx--;
                } else {
                    // Example: the current index is 5, index 4 is IsUvo and index 3 is not. The
                    // loop ends on 3.
                    int i = 0;
                    // This is the backward counterpart. It steps back until one entry that is not
                    // IsUvo is reached, or index 0.
                    while (i < 1 && ZPGlobal.Global.CurrentKadIx > 0) {
                        ZPGlobal.Global.CurrentKadIx--;
                        if (!ZPClasses.KadarCollection.IsUvo(ZPGlobal.Global.kadList[ZPGlobal.Global.CurrentKadIx].kadID, ZPGlobal.Global.rabMesec)) {
                            i++;
                        }
                    }
                }
                // As in the forward case, the collection is re-read after the index moves.
                clSsc = ZPGlobal.Global.kad.stariSumi;
                ZarediDanni();
            }
        }

        /// <summary>
        /// Header cells are ignored; only data cells mark the year as changed.
        /// </summary>
        private void dgvSS_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e) {
            // Negative indexes belong to header cells, for example when ZarediDanni writes row
            // header values.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) {
                return;
            }
            if (e.RowIndex >= 0) {
                bPromqna = true;
            }
        }

        /// <summary>
        /// The month count passed on is the working month for the current year and 12 otherwise. A
        /// working month of May in the scrolled year passes 5.
        /// </summary>
        private void dgvSS_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e) {
            // Totals are recalculated after every edit so the "Общо:" row follows the changes.
            ssg.SmetniObstRed(StariSumiPole.netnaSuma, vsGodini.Value == ZPGlobal.Global.rabMesec.Year ? ZPGlobal.Global.rabMesec.Month : 12);
            dgvSS.Invalidate();
        }

        private void dgvSS_CellParsing(object sender, System.Windows.Forms.DataGridViewCellParsingEventArgs e) {
            // An emptied cell is stored as 0 instead of raising a FormatException.
            if (e.Value.ToString() == "") {
                // ParsingApplied tells the grid the value is final, so no further parsing of the
                // empty text is tried.
                e.Value = 0;
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Errors other than FormatException keep the grid's default handling.
        /// </summary>
        private void dgvSS_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e) {
            // Only format errors are handled here. DialogResult is reset so a bad value cannot
            // close the form.
            if (e.Exception.GetType() == typeof(FormatException)) {
                MessageBox.Show(this, "Невалидна стойност!", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.ThrowException = false;
                DialogResult = DialogResult.None;
            }
        }

        private void bTyrsene_Click(object sender, EventArgs e) {
            // The search dialog comes first. Cancelling it leaves the current employee and unsaved
            // edits untouched, with no save prompt.
            if (ZPGlobal.Global.frmTyrsene.ShowDialog() != DialogResult.OK) {
                return;
            }
            if (bPromqna) {
                DialogResult dlg = MessageBox.Show(this, "Данните са променени! Искате ли да ги запазите сега?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlg == DialogResult.Yes) {
                    bZapazi_Click(sender, e);
                } else if (dlg == DialogResult.Cancel) {
                    return;
                }
            }
            // The search dialog leaves the chosen ID in newKadID, and it is looked up in kadList.
            int newIx = ZPGlobal.Global.kadList.IndexOf(ZPGlobal.Global.frmTyrsene.newKadID);
            // IndexOf returns -1 when the chosen ID is not in the list. In that case nothing is
            // reloaded.
            if (newIx >= 0 && newIx < ZPGlobal.Global.kadList.Count) {
                // Unlike Previous/Next, this does not skip IsUvo entries. The found employee
                // becomes current whatever its state.
                ZPGlobal.Global.CurrentKadIx = newIx;
                ZarediDanni();
            }
        }

        private void FrmStariSumi_Activated(object sender, System.EventArgs e) {
            // The form reloads only in navigation mode, and only when the global current employee
            // differs from the one shown or a refresh of all forms is requested.
            if (!bRazrTarsene || ZPGlobal.Global.kad == null || clSsc == null || (ZPGlobal.Global.kad.kadID == clSsc.kadID && !ZPGlobal.Global.bOpresniFormi)) {
                return;
            }
            // Only Yes/No is offered here, because activation cannot be cancelled. The reload
            // below follows either way.
            if (bPromqna && MessageBox.Show(this, "Данните са променени! Искате ли да ги запазите сега?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                bZapazi_Click(sender, e);
            }
            if (clSsc != null) {
                ZarediDanni();
            }
        }

        private void FrmStariSumi_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            // Keyboard navigation works only when search is enabled, which is the navigation mode
            // with an employee selected.
            if (!bTyrsene.Enabled) {
                return;
            }
            // Ctrl+PageUp jumps to the first employee. When IsUvo entries are hidden, it then
            // walks forward to the first one that is not. This walk ends before the current index,
            // because bPredishen is only enabled when such an earlier entry exists.
            if (e.KeyCode == Keys.Prior) {
                if (bPredishen.Enabled) {
                    if (e.Modifiers == Keys.Control) {
                        if (ZPGlobal.Global.CurrentKadIx > 0) {
                            if (bPromqna) {
                                DialogResult dlg = MessageBox.Show(this, "Данните са променени! Искате ли да ги запазите сега?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (dlg == DialogResult.Yes) {
                                    bZapazi_Click(sender, e);
                                } else if (dlg == DialogResult.Cancel) {
                                    // Handled is set on Cancel so the key is not also handled by
                                    // the grid.
                                    e.Handled = true;
                                    return;
                                }
                            }
                            ZPGlobal.Global.CurrentKadIx = 0;
                            if (ZPGlobal.Global.appSettings.pokajiUvolneni == 0) {
                                // This walk only runs when dismissed entries are hidden. It stops
                                // at the first employee that is not IsUvo.
                                while (ZPClasses.KadarCollection.IsUvo(ZPGlobal.Global.kadList[ZPGlobal.Global.CurrentKadIx].kadID, ZPGlobal.Global.rabMesec)) {
                                    ZPGlobal.Global.CurrentKadIx++;
                                }
                            }
                            ZarediDanni();
                            e.Handled = true;
                        }
                    } else {
                        // This path only calls the Previous handler and does not set Handled.
                        bPredishen_Click(sender, e);
                    }
                }
            } else if (e.KeyCode == Keys.Next) {
                // This mirrors PageUp. Ctrl+PageDown jumps to the last employee and walks back
                // past IsUvo entries. bSledvasht being enabled guarantees the walk stops at or
                // after the current index.
                if (bSledvasht.Enabled) {
                    if (e.Modifiers == Keys.Control) {
                        if (ZPGlobal.Global.CurrentKadIx < ZPGlobal.Global.kadList.Count - 1) {
                            if (bPromqna) {
                                DialogResult dlg = MessageBox.Show(this, "Данните са променени! Искате ли да ги запазите сега?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (dlg == DialogResult.Yes) {
                                    bZapazi_Click(sender, e);
                                } else if (dlg == DialogResult.Cancel) {
                                    e.Handled = true;
                                    return;
                                }
                            }
                            ZPGlobal.Global.CurrentKadIx = ZPGlobal.Global.kadList.Count - 1;
                            if (ZPGlobal.Global.appSettings.pokajiUvolneni == 0) {
                                // This walks backwards from the last index to the last employee
                                // that is not IsUvo.
                                while (ZPClasses.KadarCollection.IsUvo(ZPGlobal.Global.kadList[ZPGlobal.Global.CurrentKadIx].kadID, ZPGlobal.Global.rabMesec)) {
                                    ZPGlobal.Global.CurrentKadIx--;
                                }
                            }
                            ZarediDanni();
                            e.Handled = true;
                        }
                    } else {
                        bSledvast_Click(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// The form reloads only when a refresh of all forms is requested.
        /// </summary>
        public override void Refresh() {
            // The base repaint always happens. The data is reloaded only under the global refresh
            // flag.
            base.Refresh();
            if (ZPGlobal.Global.bOpresniFormi) {
                ZarediDanni();
            }
        }

        private void bHelp_Click(object sender, System.EventArgs e) {
            // This opens the same help file and topic ID "50" that the form's F1 help uses.
            Help.ShowHelp(this, hlpStariSumi.HelpNamespace, HelpNavigator.TopicId, "50");
        }
    }
}
