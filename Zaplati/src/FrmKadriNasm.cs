/*
 * Dialog for choosing an address through four linked combo boxes, each narrowing the next. The
 * area list is fixed, while the municipality, settlement and district lists are rebuilt from
 * ZPGlobal collections when the choice above them changes. The constructor stores the starting
 * values, and the Load handler selects each one in turn, falling back to plain text from the first
 * value it cannot find. The Enter/Leave handler pairs rebuild the lists below a box only if its
 * text changed while it had focus. On OK the four texts are cleaned and exposed through the
 * read-only properties.
 */
namespace Zaplati
{
	using System;
	using System.Windows.Forms;
	
	public class FrmKadriNasm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.Button bOk;
		private System.Windows.Forms.ComboBox cbRaion;
		private System.Windows.Forms.ComboBox cbNasm;
		private System.Windows.Forms.ComboBox cbObstina;
		private System.Windows.Forms.ComboBox cbOblast;
		private System.Windows.Forms.BindingSource raioniBS;
		private System.Windows.Forms.BindingSource nasmBS;
		private System.Windows.Forms.BindingSource obstiniBS;
		/// <summary>
		/// These hold the starting values from the constructor and are overwritten with the edited
		/// texts on OK.
		/// </summary>
		private string sOblast;
		private string sObstina;
		private string sNasm;
		private string sRaion;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bCancel = new System.Windows.Forms.Button();
			this.bOk = new System.Windows.Forms.Button();
			this.cbRaion = new System.Windows.Forms.ComboBox();
			this.raioniBS = new System.Windows.Forms.BindingSource(this.components);
			this.cbNasm = new System.Windows.Forms.ComboBox();
			this.nasmBS = new System.Windows.Forms.BindingSource(this.components);
			this.cbObstina = new System.Windows.Forms.ComboBox();
			this.obstiniBS = new System.Windows.Forms.BindingSource(this.components);
			this.cbOblast = new System.Windows.Forms.ComboBox();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.raioniBS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nasmBS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.obstiniBS)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(60, 95);
			label1.Name = "label13";
			label1.Size = new System.Drawing.Size(41, 13);
			label1.TabIndex = 26;
			label1.Text = "Район:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(7, 69);
			label2.Name = "label12";
			label2.Size = new System.Drawing.Size(94, 13);
			label2.TabIndex = 25;
			label2.Text = "Населено място:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(50, 43);
			label3.Name = "label11";
			label3.Size = new System.Drawing.Size(51, 13);
			label3.TabIndex = 28;
			label3.Text = "Община:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(54, 17);
			label4.Name = "label10";
			label4.Size = new System.Drawing.Size(47, 13);
			label4.TabIndex = 27;
			label4.Text = "Област:";
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(256, 128);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 0;
			this.bCancel.Text = "Затвори";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// bOk
			// 
			this.bOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOk.Location = new System.Drawing.Point(175, 128);
			this.bOk.Name = "bOk";
			this.bOk.Size = new System.Drawing.Size(75, 23);
			this.bOk.TabIndex = 1;
			this.bOk.Text = "Запази";
			this.bOk.UseVisualStyleBackColor = true;
			this.bOk.Click += new System.EventHandler(this.bOk_Click);
			// 
			// cbRaion
			// 
			this.cbRaion.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbRaion.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbRaion.DataSource = this.raioniBS;
			this.cbRaion.DisplayMember = "raion";
			this.cbRaion.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbRaion.FormattingEnabled = true;
			this.cbRaion.Location = new System.Drawing.Point(107, 90);
			this.cbRaion.MaxLength = 20;
			this.cbRaion.Name = "cbRaion";
			this.cbRaion.Size = new System.Drawing.Size(223, 23);
			this.cbRaion.TabIndex = 32;
			this.cbRaion.ValueMember = "raion";
			// 
			// raioniBS
			// 
			this.raioniBS.DataSource = typeof(ZPGlobal.RaioniCollection);
			// 
			// cbNasm
			// 
			this.cbNasm.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbNasm.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbNasm.DataSource = this.nasmBS;
			this.cbNasm.DisplayMember = "nasm";
			this.cbNasm.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbNasm.FormattingEnabled = true;
			this.cbNasm.Location = new System.Drawing.Point(107, 64);
			this.cbNasm.MaxLength = 30;
			this.cbNasm.Name = "cbNasm";
			this.cbNasm.Size = new System.Drawing.Size(223, 23);
			this.cbNasm.TabIndex = 31;
			this.cbNasm.ValueMember = "nasm";
			this.cbNasm.Leave += new System.EventHandler(this.cbNasm_Leave);
			this.cbNasm.Enter += new System.EventHandler(this.cbNasm_Enter);
			// 
			// nasmBS
			// 
			this.nasmBS.DataSource = typeof(ZPGlobal.NasmCollection);
			// 
			// cbObstina
			// 
			this.cbObstina.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbObstina.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbObstina.DataSource = this.obstiniBS;
			this.cbObstina.DisplayMember = "obstina";
			this.cbObstina.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbObstina.FormattingEnabled = true;
			this.cbObstina.Location = new System.Drawing.Point(107, 38);
			this.cbObstina.MaxLength = 20;
			this.cbObstina.Name = "cbObstina";
			this.cbObstina.Size = new System.Drawing.Size(223, 23);
			this.cbObstina.TabIndex = 30;
			this.cbObstina.ValueMember = "obstina";
			this.cbObstina.Leave += new System.EventHandler(this.cbObstina_Leave);
			this.cbObstina.Enter += new System.EventHandler(this.cbObstina_Enter);
			// 
			// obstiniBS
			// 
			this.obstiniBS.DataSource = typeof(ZPGlobal.ObstinaCollection);
			// 
			// cbOblast
			// 
			this.cbOblast.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbOblast.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbOblast.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbOblast.FormattingEnabled = true;
			this.cbOblast.Items.AddRange(new object[] {
			"",
			"Благоевград           |04279",
			"Бургас                |07079",
			"Варна                 |10135",
			"Велико Търново        |10447",
			"Видин                 |10971",
			"Враца                 |12259",
			"Габрово               |14218",
			"Добрич                |72624",
			"Кърджали              |40909",
			"Кюстендил             |41112",
			"Ловеч                 |43952",
			"Монтана               |48489",
			"Пазарджик             |55155",
			"Перник                |55871",
			"Плевен                |56722",
			"Пловдив               |56784",
			"Разград               |61710",
			"Русе                  |63427",
			"Силистра              |66425",
			"Сливен                |67338",
			"Смолян                |67653",
			"София-град            |68134",
			"София-регион          |68134",
			"Стара Загора          |68850",
			"Търговище             |73626",
			"Хасково               |77195",
			"Шумен                 |83510",
			"Ямбол                 |87374"});
			this.cbOblast.Location = new System.Drawing.Point(107, 12);
			this.cbOblast.MaxLength = 30;
			this.cbOblast.Name = "cbOblast";
			this.cbOblast.Size = new System.Drawing.Size(223, 23);
			this.cbOblast.TabIndex = 29;
			this.cbOblast.Leave += new System.EventHandler(this.cbOblast_Leave);
			this.cbOblast.Enter += new System.EventHandler(this.cbOblast_Enter);
			// 
			// FrmKadriNasm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(343, 163);
			this.ControlBox = false;
			this.Controls.Add(this.cbRaion);
			this.Controls.Add(this.cbNasm);
			this.Controls.Add(this.cbObstina);
			this.Controls.Add(this.cbOblast);
			this.Controls.Add(label1);
			this.Controls.Add(label2);
			this.Controls.Add(label3);
			this.Controls.Add(label4);
			this.Controls.Add(this.bOk);
			this.Controls.Add(this.bCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmKadriNasm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Населени места";
			this.Load += new System.EventHandler(this.FrmKadriNasm_Load);
			((System.ComponentModel.ISupportInitialize)(this.raioniBS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nasmBS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.obstiniBS)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		public string oblast
		{
			get { return sOblast; }
		}
		
		public string obstina
		{
			get { return sObstina; }
		}
		
		public string nasm
		{
			get { return sNasm; }
		}
		
		public string raion
		{
			get { return sRaion; }
		}
		
		/// <summary>
		/// Each box's text is captured on Enter, and a flag lets the matching Leave handler act
		/// only after an Enter.
		/// </summary>
		private string tmpOblast;
		private bool oblastLeave=false;
		
		private string tmpObstina;
		private bool obstinaLeave=false;
		
		private string tmpNasm;
		private bool nasmLeave=false;
		
		public FrmKadriNasm(string aOblast, string aObstina, string aNasm, string aRaion)
		{
			InitializeComponent();
			
			sOblast = aOblast;
			sObstina = aObstina;
			sNasm = aNasm;
			sRaion = aRaion;
		}

        private void FrmKadriNasm_Load(object sender, EventArgs e)
        {
        	int nomOf;
        	
        	// Index 0 of the area list is the empty entry, so only a non-empty listed match
        	// selects an area. A match at position 0 of a rebuilt collection is likewise treated
        	// as not found.
        	if((nomOf = cbOblast.Items.IndexOf(sOblast)) > 0)
        	{
        		cbOblast.SelectedIndex = nomOf;
        		obstiniBS.DataSource = new ZPGlobal.ObstinaCollection(cbOblast.Text);
        		if((nomOf = ((ZPGlobal.ObstinaCollection)obstiniBS.DataSource).IndexOf(sObstina)) > 0)
        		{
        			obstiniBS.Position = nomOf;
        			// Setting Position moves the bound combo, so cbObstina.Text already holds the
        			// selected entry when the settlement list is built from both texts.
        			nasmBS.DataSource = new ZPGlobal.NasmCollection(cbOblast.Text, cbObstina.Text);
        			
        			if((nomOf = ((ZPGlobal.NasmCollection)nasmBS.DataSource).IndexOf(sNasm)) > 0)
        			{
        				nasmBS.Position = nomOf;
        				// Three exact settlement entries, padded as in the list, pick district
        				// collections 1, 2 and 3, and any other entry picks 0.
        				if(cbNasm.Text == "София                 |68134")
        					raioniBS.DataSource = new ZPGlobal.RaioniCollection(1);
        				else
        					if(cbNasm.Text == "Пловдив               |56784")
        					raioniBS.DataSource = new ZPGlobal.RaioniCollection(2);
        				else
        					if(cbNasm.Text == "Варна                 |10135")
        					raioniBS.DataSource = new ZPGlobal.RaioniCollection(3);
        				else
        					raioniBS.DataSource = new ZPGlobal.RaioniCollection(0);
        				
        				// A district found past position 0 is selected; otherwise its starting
        				// text is shown as typed.
        				if((nomOf = ((ZPGlobal.RaioniCollection)raioniBS.DataSource).IndexOf(sRaion)) > 0)
        					raioniBS.Position = nomOf;
        				else
        					cbRaion.Text = sRaion;
        			}	else
        			{
        				cbNasm.Text = sNasm;
        				raioniBS.DataSource = new ZPGlobal.RaioniCollection(0);
        				cbRaion.Text = sRaion;
        			}
        		}	else
        		{
        			// Once a level is unmatched, each lower list is rebuilt from the literal
        			// "prazno" or from collection 0, and the starting texts are shown as free
        			// text.
        			cbObstina.Text = sObstina;
        			nasmBS.DataSource = new ZPGlobal.NasmCollection("prazno","prazno");
        			cbNasm.Text = sNasm;
        			raioniBS.DataSource = new ZPGlobal.RaioniCollection(0);
        			cbRaion.Text = sRaion;
        		}
        	}	else
        	{
        		cbOblast.Text = sOblast;
        		obstiniBS.DataSource = new ZPGlobal.ObstinaCollection("prazno");
        		cbObstina.Text = sObstina;
        		nasmBS.DataSource = new ZPGlobal.NasmCollection("prazno","prazno");
        		cbNasm.Text = sNasm;
        		raioniBS.DataSource = new ZPGlobal.RaioniCollection(0);
        		cbRaion.Text = sRaion;
        	}
        }
		
		void bOk_Click(object sender, EventArgs e)
		{
			// Commas, apostrophes, backslashes and slashes become spaces in all four values, so
			// "a/b,c" becomes "a b c".
			sOblast = cbOblast.Text;
			sOblast = sOblast.Replace(",", " ");
			sOblast = sOblast.Replace("'", " ");
			sOblast = sOblast.Replace("\\", " ");
			sOblast = sOblast.Replace("/", " ");
			
			sObstina = cbObstina.Text;
			sObstina = sObstina.Replace(",", " ");
			sObstina = sObstina.Replace("'", " ");
			sObstina = sObstina.Replace("\\", " ");
			sObstina = sObstina.Replace("/", " ");
			
			sNasm = cbNasm.Text;
			sNasm = sNasm.Replace(",", " ");
			sNasm = sNasm.Replace("'", " ");
			sNasm = sNasm.Replace("\\", " ");
			sNasm = sNasm.Replace("/", " ");
			
			sRaion = cbRaion.Text;
			sRaion = sRaion.Replace(",", " ");
			sRaion = sRaion.Replace("'", " ");
			sRaion = sRaion.Replace("\\", " ");
			sRaion = sRaion.Replace("/", " ");
			
			// Setting DialogResult closes the dialog when it is shown modally.
			this.DialogResult = DialogResult.OK;
		}
		
				void bCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

        void cbOblast_Enter(object sender, EventArgs e)
        {
        	tmpOblast = cbOblast.Text;
        	oblastLeave = true;
        }
        
        void cbOblast_Leave(object sender, EventArgs e)
        {
        	// The flag makes each Leave act at most once per Enter.
        	if(!oblastLeave)
        		return;
        	oblastLeave = false;
        	// A changed area rebuilds the municipality list from the new text, or from "prazno"
        	// when the area is cleared, and resets the settlement and district lists so no lower
        	// choice survives from the old area.
        	if(cbOblast.Text != tmpOblast)
        	{
        		if(cbOblast.Text == "")
        		{
        			obstiniBS.DataSource = new ZPGlobal.ObstinaCollection("prazno");
        			obstiniBS.Position = 0;
        		}	else
        		{
        			obstiniBS.DataSource = new ZPGlobal.ObstinaCollection(cbOblast.Text);
        			obstiniBS.Position = 0;
        		}
        		nasmBS.DataSource = new ZPGlobal.NasmCollection("prazno","prazno");
        		nasmBS.Position = 0;
        		raioniBS.DataSource = new ZPGlobal.RaioniCollection(0);
        		raioniBS.Position = 0;
        	}
        }
        
        void cbObstina_Enter(object sender, EventArgs e)
        {
        	tmpObstina = cbObstina.Text;
        	obstinaLeave = true;
        }
        
        void cbObstina_Leave(object sender, EventArgs e)
        {
        	if(!obstinaLeave)
        		return;
        	obstinaLeave = false;
        	// The same pattern applies one level down: a changed municipality rebuilds the
        	// settlement list from the area and municipality texts and resets the districts.
        	if(cbObstina.Text != tmpObstina)
        	{
        		if(cbObstina.Text == "")
        		{
        			nasmBS.DataSource = new ZPGlobal.NasmCollection("prazno","prazno");
        			nasmBS.Position = 0;
        		}	else
        		{
        			nasmBS.DataSource = new ZPGlobal.NasmCollection(cbOblast.Text, cbObstina.Text);
        			nasmBS.Position = 0;
        		}
        		raioniBS.DataSource = new ZPGlobal.RaioniCollection(0);
        		raioniBS.Position = 0;
        	}
        }
        
        void cbNasm_Enter(object sender, EventArgs e)
        {
        	tmpNasm = cbNasm.Text;
        	nasmLeave = true;
        }
        
        void cbNasm_Leave(object sender, EventArgs e)
        {
        	if(!nasmLeave)
        		return;
        	nasmLeave = false;
        	// Only the district list depends on the settlement, using the same three-way match as
        	// the Load handler, and Position 0 then selects its first entry.
        	if(cbNasm.Text != tmpNasm)
        	{
        		if (cbNasm.Text == "София                 |68134")
        			raioniBS.DataSource = new ZPGlobal.RaioniCollection(1);
        		else
        			if (cbNasm.Text == "Пловдив               |56784")
        			raioniBS.DataSource = new ZPGlobal.RaioniCollection(2);
        		else
        			if (cbNasm.Text == "Варна                 |10135")
        			raioniBS.DataSource = new ZPGlobal.RaioniCollection(3);
        		else
        			raioniBS.DataSource = new ZPGlobal.RaioniCollection(0);
        		raioniBS.Position = 0;
        	}
        }
	}
}
