namespace Zaplati.Spravki
{
    partial class FrmObstiSpravki
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbSpravki = new System.Windows.Forms.ListBox();
            this.eIme = new System.Windows.Forms.TextBox();
            this.bNova = new System.Windows.Forms.Button();
            this.bKopie = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.lvPoleta = new System.Windows.Forms.ListView();
            this.chNomer = new System.Windows.Forms.ColumnHeader();
            this.chZaglavie = new System.Windows.Forms.ColumnHeader();
            this.chShirina = new System.Windows.Forms.ColumnHeader();
            this.chTip = new System.Windows.Forms.ColumnHeader();
            this.chUslovie = new System.Windows.Forms.ColumnHeader();
            this.bDobaviPole = new System.Windows.Forms.Button();
            this.bPremahniPole = new System.Windows.Forms.Button();
            this.ckbNomerRed = new System.Windows.Forms.CheckBox();
            this.ckbBezUvo = new System.Windows.Forms.CheckBox();
            this.ckbObstiSumi = new System.Windows.Forms.CheckBox();
            this.lZveno = new System.Windows.Forms.Label();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.bSpravka = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbSpravki
            // 
            this.lbSpravki.Location = new System.Drawing.Point(12, 12);
            this.lbSpravki.Name = "lbSpravki";
            this.lbSpravki.Size = new System.Drawing.Size(200, 290);
            this.lbSpravki.TabIndex = 0;
            this.lbSpravki.SelectedIndexChanged += new System.EventHandler(this.lbSpravki_SelectedIndexChanged);
            // 
            // eIme
            // 
            this.eIme.Location = new System.Drawing.Point(12, 310);
            this.eIme.MaxLength = 100;
            this.eIme.Name = "eIme";
            this.eIme.Size = new System.Drawing.Size(200, 20);
            this.eIme.TabIndex = 1;
            // 
            // bNova
            // 
            this.bNova.Location = new System.Drawing.Point(12, 336);
            this.bNova.Name = "bNova";
            this.bNova.Size = new System.Drawing.Size(64, 23);
            this.bNova.TabIndex = 2;
            this.bNova.Text = "Нова";
            this.bNova.Click += new System.EventHandler(this.bNova_Click);
            // 
            // bKopie
            // 
            this.bKopie.Location = new System.Drawing.Point(80, 336);
            this.bKopie.Name = "bKopie";
            this.bKopie.Size = new System.Drawing.Size(64, 23);
            this.bKopie.TabIndex = 3;
            this.bKopie.Text = "Копие";
            this.bKopie.Click += new System.EventHandler(this.bKopie_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Location = new System.Drawing.Point(148, 336);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(64, 23);
            this.bIztrii.TabIndex = 4;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // lvPoleta
            // 
            this.lvPoleta.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNomer,
            this.chZaglavie,
            this.chShirina,
            this.chTip,
            this.chUslovie});
            this.lvPoleta.FullRowSelect = true;
            this.lvPoleta.HideSelection = false;
            this.lvPoleta.Location = new System.Drawing.Point(224, 12);
            this.lvPoleta.MultiSelect = false;
            this.lvPoleta.Name = "lvPoleta";
            this.lvPoleta.Size = new System.Drawing.Size(420, 290);
            this.lvPoleta.TabIndex = 5;
            this.lvPoleta.View = System.Windows.Forms.View.Details;
            this.chNomer.Text = "№";
            this.chNomer.Width = 30;
            this.chZaglavie.Text = "Заглавие";
            this.chZaglavie.Width = 170;
            this.chShirina.Text = "Ширина";
            this.chShirina.Width = 50;
            this.chTip.Text = "Тип";
            this.chTip.Width = 70;
            this.chUslovie.Text = "Условие";
            this.chUslovie.Width = 80;
            // 
            // bDobaviPole
            // 
            this.bDobaviPole.Location = new System.Drawing.Point(224, 308);
            this.bDobaviPole.Name = "bDobaviPole";
            this.bDobaviPole.Size = new System.Drawing.Size(100, 23);
            this.bDobaviPole.TabIndex = 6;
            this.bDobaviPole.Text = "Добави поле";
            this.bDobaviPole.Click += new System.EventHandler(this.bDobaviPole_Click);
            // 
            // bPremahniPole
            // 
            this.bPremahniPole.Location = new System.Drawing.Point(330, 308);
            this.bPremahniPole.Name = "bPremahniPole";
            this.bPremahniPole.Size = new System.Drawing.Size(100, 23);
            this.bPremahniPole.TabIndex = 7;
            this.bPremahniPole.Text = "Премахни поле";
            this.bPremahniPole.Click += new System.EventHandler(this.bPremahniPole_Click);
            // 
            // ckbNomerRed
            // 
            this.ckbNomerRed.Location = new System.Drawing.Point(224, 338);
            this.ckbNomerRed.Name = "ckbNomerRed";
            this.ckbNomerRed.Size = new System.Drawing.Size(110, 20);
            this.ckbNomerRed.TabIndex = 8;
            this.ckbNomerRed.Text = "Номер на ред";
            // 
            // ckbBezUvo
            // 
            this.ckbBezUvo.Location = new System.Drawing.Point(340, 338);
            this.ckbBezUvo.Name = "ckbBezUvo";
            this.ckbBezUvo.Size = new System.Drawing.Size(110, 20);
            this.ckbBezUvo.TabIndex = 9;
            this.ckbBezUvo.Text = "Без уволнени";
            // 
            // ckbObstiSumi
            // 
            this.ckbObstiSumi.Location = new System.Drawing.Point(456, 338);
            this.ckbObstiSumi.Name = "ckbObstiSumi";
            this.ckbObstiSumi.Size = new System.Drawing.Size(110, 20);
            this.ckbObstiSumi.TabIndex = 10;
            this.ckbObstiSumi.Text = "Общи суми";
            // 
            // lZveno
            // 
            this.lZveno.Location = new System.Drawing.Point(12, 374);
            this.lZveno.Name = "lZveno";
            this.lZveno.Size = new System.Drawing.Size(50, 20);
            this.lZveno.Text = "Звено:";
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(64, 371);
            this.eZveno.MaxLength = 20;
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(148, 20);
            this.eZveno.TabIndex = 11;
            // 
            // bSpravka
            // 
            this.bSpravka.Location = new System.Drawing.Point(488, 370);
            this.bSpravka.Name = "bSpravka";
            this.bSpravka.Size = new System.Drawing.Size(75, 23);
            this.bSpravka.TabIndex = 12;
            this.bSpravka.Text = "Справка";
            this.bSpravka.Click += new System.EventHandler(this.bSpravka_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(569, 370);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 13;
            this.bZatvori.Text = "Затвори";
            // 
            // FrmObstiSpravki
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(656, 405);
            this.Controls.Add(this.lbSpravki);
            this.Controls.Add(this.eIme);
            this.Controls.Add(this.bNova);
            this.Controls.Add(this.bKopie);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.lvPoleta);
            this.Controls.Add(this.bDobaviPole);
            this.Controls.Add(this.bPremahniPole);
            this.Controls.Add(this.ckbNomerRed);
            this.Controls.Add(this.ckbBezUvo);
            this.Controls.Add(this.ckbObstiSumi);
            this.Controls.Add(this.lZveno);
            this.Controls.Add(this.eZveno);
            this.Controls.Add(this.bSpravka);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmObstiSpravki";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Общи справки";
            this.Load += new System.EventHandler(this.FrmObstiSpravki_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox lbSpravki;
        private System.Windows.Forms.TextBox eIme;
        private System.Windows.Forms.Button bNova;
        private System.Windows.Forms.Button bKopie;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.ListView lvPoleta;
        private System.Windows.Forms.ColumnHeader chNomer;
        private System.Windows.Forms.ColumnHeader chZaglavie;
        private System.Windows.Forms.ColumnHeader chShirina;
        private System.Windows.Forms.ColumnHeader chTip;
        private System.Windows.Forms.ColumnHeader chUslovie;
        private System.Windows.Forms.Button bDobaviPole;
        private System.Windows.Forms.Button bPremahniPole;
        private System.Windows.Forms.CheckBox ckbNomerRed;
        private System.Windows.Forms.CheckBox ckbBezUvo;
        private System.Windows.Forms.CheckBox ckbObstiSumi;
        private System.Windows.Forms.Label lZveno;
        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.Button bSpravka;
        private System.Windows.Forms.Button bZatvori;
    }
}
