namespace Zaplati
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripLabel toolStripLabel2;
            System.Windows.Forms.ToolStripLabel toolStripLabel3;
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
            System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
            System.Windows.Forms.ToolStripMenuItem UPSMI;
            System.Windows.Forms.ToolStripMenuItem DohodiSMI;
            System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator28;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.GlavnoMenu = new System.Windows.Forms.MenuStrip();
            this.FileMI = new System.Windows.Forms.ToolStripMenuItem();
            this.kadriFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SchetFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.OtsystviaFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.StariSumiFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.VedAvansFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.VedPremiaFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.VedZaplatiFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DoplastaniqFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.BezkasovoFM = new System.Windows.Forms.ToolStripMenuItem();
            this.BezkasovoFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.EpayFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.BezkSpisaciFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.BezkSumiFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.RecapFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.OsDAvansFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.MCmpltFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.NewDocFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenDocFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitFMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SpravkiMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ASpSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DanSprSMI = new System.Windows.Forms.ToolStripMenuItem();
            DohodiSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.PomoshtiDecaSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.BolnSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ChistoVyznSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.StSumiSMI = new System.Windows.Forms.ToolStripMenuItem();
            UPSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.UP2SMI = new System.Windows.Forms.ToolStripMenuItem();
            this.UP3SMI = new System.Windows.Forms.ToolStripMenuItem();
            this.BiuroTrudSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.StatSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ReviziaSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.K10RevSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.pomgSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.forma76SMI = new System.Windows.Forms.ToolStripMenuItem();
            this.NadvzetiSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SchShemiSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.NOISMI = new System.Windows.Forms.ToolStripMenuItem();
            this.D1NOISMI = new System.Windows.Forms.ToolStripMenuItem();
            this.D6NOISMI = new System.Windows.Forms.ToolStripMenuItem();
            this.IzprateniD6NOISMI = new System.Windows.Forms.ToolStripMenuItem();
            this.POPNOISMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DnevnikNOISMI = new System.Windows.Forms.ToolStripMenuItem();
            this.TrDogSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.chl62TrDSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.chl123TrDSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ObshtiSprSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.sprOtsSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SchetPeriodSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.VanshniSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.TraciattoVanshniSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ParametriMI = new System.Windows.Forms.ToolStripMenuItem();
            this.KlasoveParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.TablicaDODParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SumatoriParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.PromBaziParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DatiPlastaneParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.OsPragoveParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DanniRabParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.VanshniParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SumarnoParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SmqtaneITParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportSO16ParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.OsigParMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ServizMI = new System.Windows.Forms.ToolStripMenuItem();
            this.KalServPopUp = new System.Windows.Forms.ToolStripMenuItem();
            this.KalServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.KalSHServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ShablonServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.RazpServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DlajServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.KgpServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.KvGrpServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.PodServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.GrSmianaSlNoServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.VOServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ParServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.NKPDServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.NKIDServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.ArhServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ArhPServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ArhTServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.VastServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImpIBANServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImpEmailServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImpSnimkiServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImpSchetShemiServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImpNPOMGServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImpROServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImpLSServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImpRecapServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ImpPragServMI = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_Karton = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_KadKarton = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_SchetKarton = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_SSKarton = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_POKarton = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_Konfig = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_Nomenklaturi = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_NOMGSchet = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_Spravki = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_SprNaz = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_Statno = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_Maketi = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_NovMaket = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_OtvarqneMak = new System.Windows.Forms.ToolStripMenuItem();
            this.LSMI_Dokumenti = new System.Windows.Forms.ToolStripMenuItem();
            this.SdelnoMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_Zarabotki = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_ZarabotkiNom = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_BrigKoef = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_BrigZar = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_KamZap = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_DostapBrig = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_VidOperacii = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_Operacii = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_Brigadi = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_Klienti = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_Porachki = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_Koef = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_Spravki = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_RabKarti = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_Sebestoinost = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_SumiOp = new System.Windows.Forms.ToolStripMenuItem();
            this.SDMI_Podnevna = new System.Windows.Forms.ToolStripMenuItem();
            this.AdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.PredprAdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DobaviPrAdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.IztriiPrAdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SeparatorPrAdminMI = new System.Windows.Forms.ToolStripSeparator();
            this.SmqnaPrAdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.cbSmqnaTek = new System.Windows.Forms.ToolStripComboBox();
            this.PotrebitelAdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DostapAdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SeparatorAdminMI = new System.Windows.Forms.ToolStripSeparator();
            this.NastrAdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.PrehvarlqneAdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ObnovqvaneAdminMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ProzorciMI = new System.Windows.Forms.ToolStripMenuItem();
            this.PomoshtMI = new System.Windows.Forms.ToolStripMenuItem();
            this.PomoshtPMI = new System.Windows.Forms.ToolStripMenuItem();
            this.RegistraciqPMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ZaProgPMI = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusBar = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.stbSlNo = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuKopiraiSlNo = new System.Windows.Forms.ToolStripMenuItem();
            this.stbIme = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuKopiraiIme = new System.Windows.Forms.ToolStripMenuItem();
            this.tslPodelenie = new System.Windows.Forms.ToolStripStatusLabel();
            this.stbKadBelejki = new System.Windows.Forms.ToolStripStatusLabel();
            this.OpenDocDlg = new System.Windows.Forms.OpenFileDialog();
            this.tbRabMesec = new System.Windows.Forms.ToolStrip();
            this.lRabMesec = new System.Windows.Forms.ToolStripLabel();
            this.cbRabMesec = new System.Windows.Forms.ToolStripComboBox();
            toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tlTekMesec = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.cbRejimSpravki = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.importFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.GlavnoMenu.SuspendLayout();
            this.StatusBar.SuspendLayout();
            this.tbRabMesec.SuspendLayout();
            this.SuspendLayout();
            // 
            // GlavnoMenu
            // 
            this.GlavnoMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMI,
            this.SpravkiMI,
            this.ParametriMI,
            this.ServizMI,
            this.LSMI,
            this.SdelnoMI,
            this.AdminMI,
            this.ProzorciMI,
            this.PomoshtMI});
            this.GlavnoMenu.Location = new System.Drawing.Point(0, 0);
            this.GlavnoMenu.MdiWindowListItem = this.ProzorciMI;
            this.GlavnoMenu.Name = "GlavnoMenu";
            this.GlavnoMenu.Size = new System.Drawing.Size(784, 24);
            this.GlavnoMenu.TabIndex = 1;
            // 
            // FileMI
            // 
            this.FileMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kadriFMI,
            this.SchetFMI,
            this.OtsystviaFMI,
            this.StariSumiFMI,
            toolStripSeparator1,
            this.VedAvansFMI,
            this.VedPremiaFMI,
            this.VedZaplatiFMI,
            this.DoplastaniqFMI,
            toolStripSeparator18,
            this.BezkasovoFM,
            toolStripSeparator2,
            this.RecapFMI,
            this.OsDAvansFMI,
            toolStripSeparator3,
            this.MCmpltFMI,
            toolStripSeparator11,
            this.NewDocFMI,
            this.OpenDocFMI,
            toolStripSeparator12,
            this.ExitFMI});
            this.FileMI.Name = "FileMI";
            this.FileMI.Size = new System.Drawing.Size(45, 20);
            this.FileMI.Text = "Файл";
            // 
            // kadriFMI
            // 
            this.kadriFMI.Name = "kadriFMI";
            this.kadriFMI.Size = new System.Drawing.Size(212, 22);
            this.kadriFMI.Text = "Кадри";
            this.kadriFMI.Click += new System.EventHandler(this.kadriFMI_Click);
            // 
            // SchetFMI
            // 
            this.SchetFMI.Name = "SchetFMI";
            this.SchetFMI.Size = new System.Drawing.Size(212, 22);
            this.SchetFMI.Text = "Счетоводна информация";
            this.SchetFMI.Click += new System.EventHandler(this.SchetFMI_Click);
            // 
            // OtsystviaFMI
            // 
            this.OtsystviaFMI.Name = "OtsystviaFMI";
            this.OtsystviaFMI.Size = new System.Drawing.Size(212, 22);
            this.OtsystviaFMI.Text = "Отсъствия";
            this.OtsystviaFMI.Click += new System.EventHandler(this.OtsystviaFMI_Click);
            // 
            // StariSumiFMI
            // 
            this.StariSumiFMI.Name = "StariSumiFMI";
            this.StariSumiFMI.Size = new System.Drawing.Size(212, 22);
            this.StariSumiFMI.Text = "Стари Суми";
            this.StariSumiFMI.Click += new System.EventHandler(this.StariSumiFMI_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(209, 6);
            // 
            // VedAvansFMI
            // 
            this.VedAvansFMI.Name = "VedAvansFMI";
            this.VedAvansFMI.Size = new System.Drawing.Size(212, 22);
            this.VedAvansFMI.Text = "Ведомост \'Аванс\'";
            this.VedAvansFMI.Click += new System.EventHandler(this.VedAvansFMI_Click);
            // 
            // VedPremiaFMI
            // 
            this.VedPremiaFMI.Enabled = false;
            this.VedPremiaFMI.Name = "VedPremiaFMI";
            this.VedPremiaFMI.Size = new System.Drawing.Size(212, 22);
            this.VedPremiaFMI.Text = "Ведомост \'Премия\'";
            // 
            // VedZaplatiFMI
            // 
            this.VedZaplatiFMI.Name = "VedZaplatiFMI";
            this.VedZaplatiFMI.Size = new System.Drawing.Size(212, 22);
            this.VedZaplatiFMI.Text = "Ведомост \'Заплати\'";
            this.VedZaplatiFMI.Click += new System.EventHandler(this.VedZaplatiFMI_Click);
            // 
            // DoplastaniqFMI
            // 
            this.DoplastaniqFMI.Name = "DoplastaniqFMI";
            this.DoplastaniqFMI.Size = new System.Drawing.Size(212, 22);
            this.DoplastaniqFMI.Text = "Доплащания";
            this.DoplastaniqFMI.Click += new System.EventHandler(this.DoplastaniqFMI_Click);
            // 
            // toolStripSeparator18
            // 
            toolStripSeparator18.Name = "toolStripSeparator18";
            toolStripSeparator18.Size = new System.Drawing.Size(209, 6);
            // 
            // BezkasovoFM
            // 
            this.BezkasovoFM.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BezkasovoFMI,
            this.toolStripMenuItem6,
            this.EpayFMI,
            this.toolStripMenuItem7,
            this.BezkSpisaciFMI,
            this.ToolStripMenuItem,
            this.BezkSumiFMI});
            this.BezkasovoFM.Name = "BezkasovoFM";
            this.BezkasovoFM.Size = new System.Drawing.Size(212, 22);
            this.BezkasovoFM.Text = "Безкасово плащане";
            // 
            // BezkasovoFMI
            // 
            this.BezkasovoFMI.Name = "BezkasovoFMI";
            this.BezkasovoFMI.Size = new System.Drawing.Size(214, 22);
            this.BezkasovoFMI.Text = "Безкасово плащане";
            this.BezkasovoFMI.Click += new System.EventHandler(this.BezkasovoFMI_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(211, 6);
            // 
            // EpayFMI
            // 
            this.EpayFMI.Name = "EpayFMI";
            this.EpayFMI.Size = new System.Drawing.Size(214, 22);
            this.EpayFMI.Text = "Електронно банкиране";
            this.EpayFMI.Click += new System.EventHandler(this.EpayFMI_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(211, 6);
            // 
            // BezkSpisaciFMI
            // 
            this.BezkSpisaciFMI.Name = "BezkSpisaciFMI";
            this.BezkSpisaciFMI.Size = new System.Drawing.Size(214, 22);
            this.BezkSpisaciFMI.Text = "Списъци";
            this.BezkSpisaciFMI.Click += new System.EventHandler(this.BezkSpisaciFMI_Click);
            // 
            // ToolStripMenuItem
            // 
            this.ToolStripMenuItem.Name = "ToolStripMenuItem";
            this.ToolStripMenuItem.Size = new System.Drawing.Size(211, 6);
            // 
            // BezkSumiFMI
            // 
            this.BezkSumiFMI.Name = "BezkSumiFMI";
            this.BezkSumiFMI.Size = new System.Drawing.Size(214, 22);
            this.BezkSumiFMI.Text = "Плащания извън заплати";
            this.BezkSumiFMI.Click += new System.EventHandler(this.BezkSumiFMI_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(209, 6);
            // 
            // RecapFMI
            // 
            this.RecapFMI.Name = "RecapFMI";
            this.RecapFMI.Size = new System.Drawing.Size(212, 22);
            this.RecapFMI.Text = "Рекапитулации";
            this.RecapFMI.Click += new System.EventHandler(this.RecapFMI_Click);
            // 
            // OsDAvansFMI
            // 
            this.OsDAvansFMI.Name = "OsDAvansFMI";
            this.OsDAvansFMI.Size = new System.Drawing.Size(212, 22);
            this.OsDAvansFMI.Text = "ОсД \'Аванс\'";
            this.OsDAvansFMI.Click += new System.EventHandler(this.OsDAvansFMI_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(209, 6);
            // 
            // MCmpltFMI
            // 
            this.MCmpltFMI.Name = "MCmpltFMI";
            this.MCmpltFMI.Size = new System.Drawing.Size(212, 22);
            this.MCmpltFMI.Text = "Приключване на месеца";
            this.MCmpltFMI.Click += new System.EventHandler(this.MCmpltFMI_Click);
            // 
            // toolStripSeparator11
            // 
            toolStripSeparator11.Name = "toolStripSeparator11";
            toolStripSeparator11.Size = new System.Drawing.Size(209, 6);
            // 
            // NewDocFMI
            // 
            this.NewDocFMI.Name = "NewDocFMI";
            this.NewDocFMI.Size = new System.Drawing.Size(212, 22);
            this.NewDocFMI.Text = "Нов документ";
            this.NewDocFMI.Click += new System.EventHandler(this.NewDocFMI_Click);
            // 
            // OpenDocFMI
            // 
            this.OpenDocFMI.Name = "OpenDocFMI";
            this.OpenDocFMI.Size = new System.Drawing.Size(212, 22);
            this.OpenDocFMI.Text = "Отвaряне на документ";
            this.OpenDocFMI.Click += new System.EventHandler(this.OpenDocFMI_Click);
            // 
            // toolStripSeparator12
            // 
            toolStripSeparator12.Name = "toolStripSeparator12";
            toolStripSeparator12.Size = new System.Drawing.Size(209, 6);
            // 
            // ExitFMI
            // 
            this.ExitFMI.Name = "ExitFMI";
            this.ExitFMI.Size = new System.Drawing.Size(212, 22);
            this.ExitFMI.Text = "Изход";
            this.ExitFMI.Click += new System.EventHandler(this.ExitFMI_Click);
            // 
            // SpravkiMI
            // 
            this.SpravkiMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ASpSMI,
            this.DanSprSMI,
            DohodiSMI,
            this.StSumiSMI,
            UPSMI,
            this.BiuroTrudSMI,
            this.StatSMI,
            this.ReviziaSMI,
            this.pomgSMI,
            this.forma76SMI,
            this.NadvzetiSMI,
            toolStripSeparator6,
            this.SchShemiSMI,
            toolStripSeparator7,
            this.NOISMI,
            this.TrDogSMI,
            toolStripSeparator8,
            this.ObshtiSprSMI,
            toolStripMenuItem8,
            this.sprOtsSMI,
            this.SchetPeriodSMI,
            this.VanshniSMI});
            this.SpravkiMI.Name = "SpravkiMI";
            this.SpravkiMI.Size = new System.Drawing.Size(62, 20);
            this.SpravkiMI.Text = "Справки";
            // 
            // ASpSMI
            // 
            this.ASpSMI.Name = "ASpSMI";
            this.ASpSMI.Size = new System.Drawing.Size(252, 22);
            this.ASpSMI.Text = "Автоматични списъци";
            this.ASpSMI.Click += new System.EventHandler(this.ASpSMI_Click);
            // 
            // DanSprSMI
            // 
            this.DanSprSMI.Name = "DanSprSMI";
            this.DanSprSMI.Size = new System.Drawing.Size(252, 22);
            this.DanSprSMI.Text = "Данъчни справки";
            this.DanSprSMI.Click += new System.EventHandler(this.DanSprSMI_Click);
            // 
            // DohodiSMI
            // 
            DohodiSMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PomoshtiDecaSMI,
            this.BolnSMI,
            this.ChistoVyznSMI});
            DohodiSMI.Name = "DohodiSMI";
            DohodiSMI.Size = new System.Drawing.Size(252, 22);
            DohodiSMI.Text = "Доходи";
            // 
            // PomoshtiDecaSMI
            // 
            this.PomoshtiDecaSMI.Name = "PomoshtiDecaSMI";
            this.PomoshtiDecaSMI.Size = new System.Drawing.Size(219, 22);
            this.PomoshtiDecaSMI.Text = "Помощи за деца";
            this.PomoshtiDecaSMI.Click += new System.EventHandler(this.PomoshtiDecaSMI_Click);
            // 
            // BolnSMI
            // 
            this.BolnSMI.Name = "BolnSMI";
            this.BolnSMI.Size = new System.Drawing.Size(219, 22);
            this.BolnSMI.Text = "Удостоверение за доходи";
            this.BolnSMI.Click += new System.EventHandler(this.BolnSMI_Click);
            // 
            // ChistoVyznSMI
            // 
            this.ChistoVyznSMI.Name = "ChistoVyznSMI";
            this.ChistoVyznSMI.Size = new System.Drawing.Size(219, 22);
            this.ChistoVyznSMI.Text = "Чисто възнаграждение";
            this.ChistoVyznSMI.Click += new System.EventHandler(this.ChistoVyznSMI_Click);
            // 
            // StSumiSMI
            // 
            this.StSumiSMI.Name = "StSumiSMI";
            this.StSumiSMI.Size = new System.Drawing.Size(252, 22);
            this.StSumiSMI.Text = "Справка \'Стари суми\'";
            this.StSumiSMI.Click += new System.EventHandler(this.StSumiSMI_Click);
            // 
            // UPSMI
            // 
            UPSMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UP2SMI,
            this.UP3SMI});
            UPSMI.Name = "UPSMI";
            UPSMI.Size = new System.Drawing.Size(252, 22);
            UPSMI.Text = "Удостоверения за пенсиониране";
            // 
            // UP2SMI
            // 
            this.UP2SMI.Name = "UP2SMI";
            this.UP2SMI.Size = new System.Drawing.Size(231, 22);
            this.UP2SMI.Text = "Удостоверение образец УП2";
            this.UP2SMI.Click += new System.EventHandler(this.UP2SMI_Click);
            // 
            // UP3SMI
            // 
            this.UP3SMI.Name = "UP3SMI";
            this.UP3SMI.Size = new System.Drawing.Size(231, 22);
            this.UP3SMI.Text = "Удостоверение образец УП3";
            this.UP3SMI.Click += new System.EventHandler(this.UP3SMI_Click);
            // 
            // BiuroTrudSMI
            // 
            this.BiuroTrudSMI.Name = "BiuroTrudSMI";
            this.BiuroTrudSMI.Size = new System.Drawing.Size(252, 22);
            this.BiuroTrudSMI.Text = "Справка-декларация БТ";
            this.BiuroTrudSMI.Click += new System.EventHandler(this.BiuroTrudSMI_Click);
            // 
            // StatSMI
            // 
            this.StatSMI.Name = "StatSMI";
            this.StatSMI.Size = new System.Drawing.Size(252, 22);
            this.StatSMI.Text = "Справка \'Статистика\'";
            this.StatSMI.Click += new System.EventHandler(this.StatSMI_Click);
            // 
            // ReviziaSMI
            // 
            this.ReviziaSMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.K10RevSMI});
            this.ReviziaSMI.Name = "ReviziaSMI";
            this.ReviziaSMI.Size = new System.Drawing.Size(252, 22);
            this.ReviziaSMI.Text = "Справка \'Ревизия\'";
            // 
            // K10RevSMI
            // 
            this.K10RevSMI.Name = "K10RevSMI";
            this.K10RevSMI.Size = new System.Drawing.Size(154, 22);
            this.K10RevSMI.Text = "Образец К-10";
            this.K10RevSMI.Click += new System.EventHandler(this.K10RevSMI_Click);
            // 
            // pomgSMI
            // 
            this.pomgSMI.Name = "pomgSMI";
            this.pomgSMI.Size = new System.Drawing.Size(252, 22);
            this.pomgSMI.Text = "Неизплатен ПО";
            this.pomgSMI.Click += new System.EventHandler(this.pomgSMI_Click);
            // 
            // forma76SMI
            // 
            this.forma76SMI.Name = "forma76SMI";
            this.forma76SMI.Size = new System.Drawing.Size(252, 22);
            this.forma76SMI.Text = "Форма 76";
            this.forma76SMI.Click += new System.EventHandler(this.forma76SMI_Click);
            // 
            // NadvzetiSMI
            // 
            this.NadvzetiSMI.Name = "NadvzetiSMI";
            this.NadvzetiSMI.Size = new System.Drawing.Size(252, 22);
            this.NadvzetiSMI.Text = "Надвзети суми";
            this.NadvzetiSMI.Click += new System.EventHandler(this.NadvzetiSMI_Click);
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new System.Drawing.Size(249, 6);
            // 
            // SchShemiSMI
            // 
            this.SchShemiSMI.Name = "SchShemiSMI";
            this.SchShemiSMI.Size = new System.Drawing.Size(252, 22);
            this.SchShemiSMI.Text = "Счетоводни схеми";
            this.SchShemiSMI.Click += new System.EventHandler(this.SchShemiSMI_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new System.Drawing.Size(249, 6);
            // 
            // NOISMI
            // 
            this.NOISMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.D1NOISMI,
            this.D6NOISMI,
            this.IzprateniD6NOISMI,
            this.POPNOISMI,
            this.DnevnikNOISMI});
            this.NOISMI.Name = "NOISMI";
            this.NOISMI.Size = new System.Drawing.Size(252, 22);
            this.NOISMI.Text = "Справки за НОИ";
            // 
            // D1NOISMI
            // 
            this.D1NOISMI.Name = "D1NOISMI";
            this.D1NOISMI.Size = new System.Drawing.Size(241, 22);
            this.D1NOISMI.Text = "Декларация №1";
            this.D1NOISMI.Click += new System.EventHandler(this.D1NOISMI_Click);
            // 
            // D6NOISMI
            // 
            this.D6NOISMI.Name = "D6NOISMI";
            this.D6NOISMI.Size = new System.Drawing.Size(241, 22);
            this.D6NOISMI.Text = "Декларация №6";
            this.D6NOISMI.Click += new System.EventHandler(this.D6NOISMI_Click);
            // 
            // IzprateniD6NOISMI
            // 
            this.IzprateniD6NOISMI.Name = "IzprateniD6NOISMI";
            this.IzprateniD6NOISMI.Size = new System.Drawing.Size(241, 22);
            this.IzprateniD6NOISMI.Text = "Изпратени данни за декл. №6";
            this.IzprateniD6NOISMI.Click += new System.EventHandler(this.IzprateniD6NOISMI_Click);
            // 
            // POPNOISMI
            // 
            this.POPNOISMI.Name = "POPNOISMI";
            this.POPNOISMI.Size = new System.Drawing.Size(241, 22);
            this.POPNOISMI.Text = "ПОП";
            this.POPNOISMI.Click += new System.EventHandler(this.POPNOISMI_Click);
            // 
            // DnevnikNOISMI
            // 
            this.DnevnikNOISMI.Name = "DnevnikNOISMI";
            this.DnevnikNOISMI.Size = new System.Drawing.Size(241, 22);
            this.DnevnikNOISMI.Text = "Дневник";
            this.DnevnikNOISMI.Click += new System.EventHandler(this.DnevnikNOISMI_Click);
            // 
            // TrDogSMI
            // 
            this.TrDogSMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chl62TrDSMI,
            this.chl123TrDSMI});
            this.TrDogSMI.Name = "TrDogSMI";
            this.TrDogSMI.Size = new System.Drawing.Size(252, 22);
            this.TrDogSMI.Text = "Трудови договори";
            // 
            // chl62TrDSMI
            // 
            this.chl62TrDSMI.Name = "chl62TrDSMI";
            this.chl62TrDSMI.Size = new System.Drawing.Size(190, 22);
            this.chl62TrDSMI.Text = "Уведомление чл.62";
            this.chl62TrDSMI.Click += new System.EventHandler(this.chl62TrDSMI_Click);
            // 
            // chl123TrDSMI
            // 
            this.chl123TrDSMI.Name = "chl123TrDSMI";
            this.chl123TrDSMI.Size = new System.Drawing.Size(190, 22);
            this.chl123TrDSMI.Text = "Уведомление чл.123";
            this.chl123TrDSMI.Click += new System.EventHandler(this.chl123TrDSMI_Click);
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new System.Drawing.Size(249, 6);
            // 
            // ObshtiSprSMI
            // 
            this.ObshtiSprSMI.Name = "ObshtiSprSMI";
            this.ObshtiSprSMI.Size = new System.Drawing.Size(252, 22);
            this.ObshtiSprSMI.Text = "Общи справки";
            this.ObshtiSprSMI.Click += new System.EventHandler(this.ObshtiSprSMI_Click);
            // 
            // toolStripMenuItem8
            // 
            toolStripMenuItem8.Name = "toolStripMenuItem8";
            toolStripMenuItem8.Size = new System.Drawing.Size(249, 6);
            // 
            // sprOtsSMI
            // 
            this.sprOtsSMI.Name = "sprOtsSMI";
            this.sprOtsSMI.Size = new System.Drawing.Size(252, 22);
            this.sprOtsSMI.Text = "Справка отсъствия";
            this.sprOtsSMI.Click += new System.EventHandler(this.sprOtsSMI_Click);
            // 
            // SchetPeriodSMI
            // 
            this.SchetPeriodSMI.Name = "SchetPeriodSMI";
            this.SchetPeriodSMI.Size = new System.Drawing.Size(252, 22);
            this.SchetPeriodSMI.Text = "Счетоводна за период";
            this.SchetPeriodSMI.Click += new System.EventHandler(this.SchetPeriodSMI_Click);
            // 
            // VanshniSMI
            // 
            this.VanshniSMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TraciattoVanshniSMI});
            this.VanshniSMI.Name = "VanshniSMI";
            this.VanshniSMI.Size = new System.Drawing.Size(252, 22);
            this.VanshniSMI.Text = "Външни справки";
            // 
            // TraciattoVanshniSMI
            // 
            this.TraciattoVanshniSMI.Name = "TraciattoVanshniSMI";
            this.TraciattoVanshniSMI.Size = new System.Drawing.Size(165, 22);
            this.TraciattoVanshniSMI.Text = "Traciatto Record";
            this.TraciattoVanshniSMI.Click += new System.EventHandler(this.TraciattoVanshniSMI_Click);
            // 
            // ParametriMI
            // 
            this.ParametriMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.KlasoveParMI,
            this.TablicaDODParMI,
            this.SumatoriParMI,
            this.PromBaziParMI,
            toolStripSeparator16,
            this.DatiPlastaneParMI,
            this.OsPragoveParMI,
            toolStripSeparator17,
            this.DanniRabParMI,
            toolStripMenuItem4,
            this.VanshniParMI,
            this.SumarnoParMI,
            toolStripSeparator26,
            this.OsigParMI});
            this.ParametriMI.Name = "ParametriMI";
            this.ParametriMI.Size = new System.Drawing.Size(74, 20);
            this.ParametriMI.Text = "Параметри";
            // 
            // KlasoveParMI
            // 
            this.KlasoveParMI.Name = "KlasoveParMI";
            this.KlasoveParMI.Size = new System.Drawing.Size(254, 22);
            this.KlasoveParMI.Text = "Класове";
            this.KlasoveParMI.Click += new System.EventHandler(this.KlasoveParMI_Click);
            // 
            // TablicaDODParMI
            // 
            this.TablicaDODParMI.Name = "TablicaDODParMI";
            this.TablicaDODParMI.Size = new System.Drawing.Size(254, 22);
            this.TablicaDODParMI.Text = "Таблица ДОД месечна";
            this.TablicaDODParMI.Click += new System.EventHandler(this.TablicaDODParMI_Click);
            // 
            // SumatoriParMI
            // 
            this.SumatoriParMI.Name = "SumatoriParMI";
            this.SumatoriParMI.Size = new System.Drawing.Size(254, 22);
            this.SumatoriParMI.Text = "Суматори";
            this.SumatoriParMI.Click += new System.EventHandler(this.SumatoriParMI_Click);
            // 
            // PromBaziParMI
            // 
            this.PromBaziParMI.Name = "PromBaziParMI";
            this.PromBaziParMI.Size = new System.Drawing.Size(254, 22);
            this.PromBaziParMI.Text = "Променливи бази";
            this.PromBaziParMI.Click += new System.EventHandler(this.PromBaziParMI_Click);
            // 
            // toolStripSeparator16
            // 
            toolStripSeparator16.Name = "toolStripSeparator16";
            toolStripSeparator16.Size = new System.Drawing.Size(251, 6);
            // 
            // DatiPlastaneParMI
            // 
            this.DatiPlastaneParMI.Name = "DatiPlastaneParMI";
            this.DatiPlastaneParMI.Size = new System.Drawing.Size(254, 22);
            this.DatiPlastaneParMI.Text = "Дати на изплащане/начисляване";
            this.DatiPlastaneParMI.Click += new System.EventHandler(this.DatiPlastaneParMI_Click);
            // 
            // OsPragoveParMI
            // 
            this.OsPragoveParMI.Name = "OsPragoveParMI";
            this.OsPragoveParMI.Size = new System.Drawing.Size(254, 22);
            this.OsPragoveParMI.Text = "Осигурителни прагове";
            this.OsPragoveParMI.Click += new System.EventHandler(this.OsPragoveParMI_Click);
            // 
            // toolStripSeparator17
            // 
            toolStripSeparator17.Name = "toolStripSeparator17";
            toolStripSeparator17.Size = new System.Drawing.Size(251, 6);
            // 
            // DanniRabParMI
            // 
            this.DanniRabParMI.Name = "DanniRabParMI";
            this.DanniRabParMI.Size = new System.Drawing.Size(254, 22);
            this.DanniRabParMI.Text = "Данни работодател";
            this.DanniRabParMI.Click += new System.EventHandler(this.DanniRabParMI_Click);
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new System.Drawing.Size(251, 6);
            // 
            // VanshniParMI
            // 
            this.VanshniParMI.Name = "VanshniParMI";
            this.VanshniParMI.Size = new System.Drawing.Size(254, 22);
            this.VanshniParMI.Text = "Външни данни";
            this.VanshniParMI.Click += new System.EventHandler(this.VanshniParMI_Click);
            // 
            // SumarnoParMI
            // 
            this.SumarnoParMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SmqtaneITParMI,
            this.ImportSO16ParMI});
            this.SumarnoParMI.Name = "SumarnoParMI";
            this.SumarnoParMI.Size = new System.Drawing.Size(254, 22);
            this.SumarnoParMI.Text = "Сумарно";
            // 
            // SmqtaneITParMI
            // 
            this.SmqtaneITParMI.Name = "SmqtaneITParMI";
            this.SmqtaneITParMI.Size = new System.Drawing.Size(196, 22);
            this.SmqtaneITParMI.Text = "Изчисляване ИТ";
            this.SmqtaneITParMI.Click += new System.EventHandler(this.SmqtaneITParMI_Click);
            // 
            // ImportSO16ParMI
            // 
            this.ImportSO16ParMI.Name = "ImportSO16ParMI";
            this.ImportSO16ParMI.Size = new System.Drawing.Size(196, 22);
            this.ImportSO16ParMI.Text = "Импорт заплати СО16";
            this.ImportSO16ParMI.Click += new System.EventHandler(this.ImportSO16ParMI_Click);
            // 
            // toolStripSeparator26
            // 
            toolStripSeparator26.Name = "toolStripSeparator26";
            toolStripSeparator26.Size = new System.Drawing.Size(251, 6);
            // 
            // OsigParMI
            // 
            this.OsigParMI.Name = "OsigParMI";
            this.OsigParMI.Size = new System.Drawing.Size(254, 22);
            this.OsigParMI.Text = "Настойка осигуровки";
            this.OsigParMI.Visible = false;
            this.OsigParMI.Click += new System.EventHandler(this.OsigParMI_Click);
            // 
            // ServizMI
            // 
            this.ServizMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.KalServPopUp,
            toolStripSeparator4,
            this.ShablonServMI,
            toolStripSeparator9,
            this.RazpServMI,
            this.DlajServMI,
            this.KgpServMI,
            this.KvGrpServMI,
            this.PodServMI,
            this.GrSmianaSlNoServMI,
            this.VOServMI,
            this.ParServMI,
            toolStripSeparator10,
            this.NKPDServMI,
            this.NKIDServMI,
            toolStripSeparator19,
            this.toolStripMenuItem5,
            toolStripSeparator13,
            this.ArhServMI,
            this.VastServMI,
            toolStripMenuItem3,
            this.ImportServMI});
            this.ServizMI.Name = "ServizMI";
            this.ServizMI.Size = new System.Drawing.Size(55, 20);
            this.ServizMI.Text = "Сервиз";
            // 
            // KalServPopUp
            // 
            this.KalServPopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.KalServMI,
            this.KalSHServMI});
            this.KalServPopUp.Name = "KalServPopUp";
            this.KalServPopUp.Size = new System.Drawing.Size(278, 22);
            this.KalServPopUp.Text = "Календар";
            // 
            // KalServMI
            // 
            this.KalServMI.Name = "KalServMI";
            this.KalServMI.Size = new System.Drawing.Size(209, 22);
            this.KalServMI.Text = "Календар";
            this.KalServMI.Click += new System.EventHandler(this.KalServMI_Click);
            // 
            // KalSHServMI
            // 
            this.KalSHServMI.Name = "KalSHServMI";
            this.KalSHServMI.Size = new System.Drawing.Size(209, 22);
            this.KalSHServMI.Text = "Шаблони работно време";
            this.KalSHServMI.Click += new System.EventHandler(this.KalSHServMI_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(275, 6);
            // 
            // ShablonServMI
            // 
            this.ShablonServMI.Name = "ShablonServMI";
            this.ShablonServMI.Size = new System.Drawing.Size(278, 22);
            this.ShablonServMI.Text = "Шаблони - счетоводна";
            this.ShablonServMI.Click += new System.EventHandler(this.ShablonServMI_Click);
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.Name = "toolStripSeparator9";
            toolStripSeparator9.Size = new System.Drawing.Size(275, 6);
            // 
            // RazpServMI
            // 
            this.RazpServMI.Name = "RazpServMI";
            this.RazpServMI.Size = new System.Drawing.Size(278, 22);
            this.RazpServMI.Text = "Разплащателни пера";
            this.RazpServMI.Click += new System.EventHandler(this.RazpServMI_Click);
            // 
            // DlajServMI
            // 
            this.DlajServMI.Name = "DlajServMI";
            this.DlajServMI.Size = new System.Drawing.Size(278, 22);
            this.DlajServMI.Text = "Длъжности";
            this.DlajServMI.Click += new System.EventHandler(this.DlajServMI_Click);
            // 
            // KgpServMI
            // 
            this.KgpServMI.Name = "KgpServMI";
            this.KgpServMI.Size = new System.Drawing.Size(278, 22);
            this.KgpServMI.Text = "Категории персонал";
            this.KgpServMI.Click += new System.EventHandler(this.KgpServMI_Click);
            // 
            // KvGrpServMI
            // 
            this.KvGrpServMI.Name = "KvGrpServMI";
            this.KvGrpServMI.Size = new System.Drawing.Size(278, 22);
            this.KvGrpServMI.Text = "Квалификационни групи";
            this.KvGrpServMI.Click += new System.EventHandler(this.KvGrpServMI_Click);
            // 
            // PodServMI
            // 
            this.PodServMI.Name = "PodServMI";
            this.PodServMI.Size = new System.Drawing.Size(278, 22);
            this.PodServMI.Text = "Поделения";
            this.PodServMI.Click += new System.EventHandler(this.PodServMI_Click);
            // 
            // GrSmianaSlNoServMI
            // 
            this.GrSmianaSlNoServMI.Name = "GrSmianaSlNoServMI";
            this.GrSmianaSlNoServMI.Size = new System.Drawing.Size(278, 22);
            this.GrSmianaSlNoServMI.Text = "Групова промяна на служебни номера";
            this.GrSmianaSlNoServMI.Click += new System.EventHandler(this.GrSmianaSlNoServMI_Click);
            // 
            // VOServMI
            // 
            this.VOServMI.Name = "VOServMI";
            this.VOServMI.Size = new System.Drawing.Size(278, 22);
            this.VOServMI.Text = "Вид осигурен";
            this.VOServMI.Click += new System.EventHandler(this.VOServMI_Click);
            // 
            // ParServMI
            // 
            this.ParServMI.Name = "ParServMI";
            this.ParServMI.Size = new System.Drawing.Size(278, 22);
            this.ParServMI.Text = "Параграфи";
            this.ParServMI.Click += new System.EventHandler(this.ParServMI_Click);
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new System.Drawing.Size(275, 6);
            // 
            // NKPDServMI
            // 
            this.NKPDServMI.Name = "NKPDServMI";
            this.NKPDServMI.Size = new System.Drawing.Size(278, 22);
            this.NKPDServMI.Text = "Класифик. професии";
            this.NKPDServMI.Click += new System.EventHandler(this.NKPDServMI_Click);
            // 
            // NKIDServMI
            // 
            this.NKIDServMI.AccessibleDescription = "";
            this.NKIDServMI.Name = "NKIDServMI";
            this.NKIDServMI.Size = new System.Drawing.Size(278, 22);
            this.NKIDServMI.Text = "Иконом. дейности";
            this.NKIDServMI.Click += new System.EventHandler(this.NKIDServMI_Click);
            // 
            // toolStripSeparator19
            // 
            toolStripSeparator19.Name = "toolStripSeparator19";
            toolStripSeparator19.Size = new System.Drawing.Size(275, 6);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(278, 22);
            this.toolStripMenuItem5.Text = "Калкулатор чисто -> бруто";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripSeparator13
            // 
            toolStripSeparator13.Name = "toolStripSeparator13";
            toolStripSeparator13.Size = new System.Drawing.Size(275, 6);
            // 
            // ArhServMI
            // 
            this.ArhServMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ArhPServMI,
            this.ArhTServMI});
            this.ArhServMI.Name = "ArhServMI";
            this.ArhServMI.Size = new System.Drawing.Size(278, 22);
            this.ArhServMI.Text = "Архивиране";
            // 
            // ArhPServMI
            // 
            this.ArhPServMI.Name = "ArhPServMI";
            this.ArhPServMI.Size = new System.Drawing.Size(194, 22);
            this.ArhPServMI.Text = "Пълно";
            this.ArhPServMI.Click += new System.EventHandler(this.ArhPServMI_Click);
            // 
            // ArhTServMI
            // 
            this.ArhTServMI.Name = "ArhTServMI";
            this.ArhTServMI.Size = new System.Drawing.Size(194, 22);
            this.ArhTServMI.Text = "Текущо предприятие";
            this.ArhTServMI.Click += new System.EventHandler(this.ArhTServMI_Click);
            // 
            // VastServMI
            // 
            this.VastServMI.Name = "VastServMI";
            this.VastServMI.Size = new System.Drawing.Size(278, 22);
            this.VastServMI.Text = "Възстановяване";
            this.VastServMI.Click += new System.EventHandler(this.VastServMI_Click);
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new System.Drawing.Size(275, 6);
            // 
            // ImportServMI
            // 
            this.ImportServMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ImpIBANServMI,
            this.ImpEmailServMI,
            this.ImpSnimkiServMI,
            this.ImpSchetShemiServMI,
            this.ImpNPOMGServMI,
            this.ImpROServMI,
            this.ImpLSServMI,
            this.ImpRecapServMI,
            this.ImpPragServMI});
            this.ImportServMI.Name = "ImportServMI";
            this.ImportServMI.Size = new System.Drawing.Size(278, 22);
            this.ImportServMI.Text = "Импорт";
            // 
            // ImpIBANServMI
            // 
            this.ImpIBANServMI.Name = "ImpIBANServMI";
            this.ImpIBANServMI.Size = new System.Drawing.Size(205, 22);
            this.ImpIBANServMI.Text = "IBAN";
            this.ImpIBANServMI.Click += new System.EventHandler(this.ImpIBANServMI_Click);
            // 
            // ImpEmailServMI
            // 
            this.ImpEmailServMI.Name = "ImpEmailServMI";
            this.ImpEmailServMI.Size = new System.Drawing.Size(205, 22);
            this.ImpEmailServMI.Text = "e-mail";
            this.ImpEmailServMI.Click += new System.EventHandler(this.ImpEmailServMI_Click);
            // 
            // ImpSnimkiServMI
            // 
            this.ImpSnimkiServMI.Name = "ImpSnimkiServMI";
            this.ImpSnimkiServMI.Size = new System.Drawing.Size(205, 22);
            this.ImpSnimkiServMI.Text = "Снимки по егн";
            this.ImpSnimkiServMI.Click += new System.EventHandler(this.ImpSnimkiServMI_Click);
            // 
            // ImpSchetShemiServMI
            // 
            this.ImpSchetShemiServMI.Name = "ImpSchetShemiServMI";
            this.ImpSchetShemiServMI.Size = new System.Drawing.Size(205, 22);
            this.ImpSchetShemiServMI.Text = "Счетоводни схеми";
            this.ImpSchetShemiServMI.Click += new System.EventHandler(this.ImpSchetShemiServMI_Click);
            // 
            // ImpNPOMGServMI
            // 
            this.ImpNPOMGServMI.Name = "ImpNPOMGServMI";
            this.ImpNPOMGServMI.Size = new System.Drawing.Size(205, 22);
            this.ImpNPOMGServMI.Text = "Неизползван ПОМГ";
            this.ImpNPOMGServMI.Click += new System.EventHandler(this.ImpNPOMGServMI_Click);
            // 
            // ImpROServMI
            // 
            this.ImpROServMI.Name = "ImpROServMI";
            this.ImpROServMI.Size = new System.Drawing.Size(205, 22);
            this.ImpROServMI.Text = "Полагаем РО";
            this.ImpROServMI.Click += new System.EventHandler(this.ImpROServMI_Click);
            // 
            // ImpLSServMI
            // 
            this.ImpLSServMI.Name = "ImpLSServMI";
            this.ImpLSServMI.Size = new System.Drawing.Size(205, 22);
            this.ImpLSServMI.Text = "Данни за Личен Картон";
            this.ImpLSServMI.Click += new System.EventHandler(this.ImpLSServMI_Click);
            // 
            // ImpRecapServMI
            // 
            this.ImpRecapServMI.Name = "ImpRecapServMI";
            this.ImpRecapServMI.Size = new System.Drawing.Size(205, 22);
            this.ImpRecapServMI.Text = "Рекапитулации";
            this.ImpRecapServMI.Click += new System.EventHandler(this.ImpRecapServMI_Click);
            // 
            // ImpPragServMI
            // 
            this.ImpPragServMI.Name = "ImpPragServMI";
            this.ImpPragServMI.Size = new System.Drawing.Size(205, 22);
            this.ImpPragServMI.Text = "Прагове";
            this.ImpPragServMI.Click += new System.EventHandler(this.ImpPragServMI_Click);
            // 
            // LSMI
            // 
            this.LSMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LSMI_Karton,
            this.LSMI_Konfig,
            toolStripSeparator25,
            this.LSMI_Nomenklaturi,
            toolStripSeparator14,
            this.LSMI_NOMGSchet,
            toolStripSeparator28,
            this.LSMI_Spravki,
            this.LSMI_SprNaz,
            this.LSMI_Statno,
            toolStripMenuItem2,
            this.LSMI_Maketi,
            this.LSMI_Dokumenti});
            this.LSMI.Name = "LSMI";
            this.LSMI.Size = new System.Drawing.Size(88, 20);
            this.LSMI.Text = "Личен състав";
            // 
            // LSMI_Karton
            // 
            this.LSMI_Karton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LSMI_KadKarton,
            this.LSMI_SchetKarton,
            this.LSMI_SSKarton,
            this.LSMI_POKarton});
            this.LSMI_Karton.Name = "LSMI_Karton";
            this.LSMI_Karton.Size = new System.Drawing.Size(215, 22);
            this.LSMI_Karton.Text = "Личен картон";
            // 
            // LSMI_KadKarton
            // 
            this.LSMI_KadKarton.Name = "LSMI_KadKarton";
            this.LSMI_KadKarton.Size = new System.Drawing.Size(160, 22);
            this.LSMI_KadKarton.Text = "Кадър";
            this.LSMI_KadKarton.Click += new System.EventHandler(this.LSMI_KadKarton_Click);
            // 
            // LSMI_SchetKarton
            // 
            this.LSMI_SchetKarton.Name = "LSMI_SchetKarton";
            this.LSMI_SchetKarton.Size = new System.Drawing.Size(160, 22);
            this.LSMI_SchetKarton.Text = "Счетоводна";
            this.LSMI_SchetKarton.Click += new System.EventHandler(this.LSMI_SchetKarton_Click);
            // 
            // LSMI_SSKarton
            // 
            this.LSMI_SSKarton.Name = "LSMI_SSKarton";
            this.LSMI_SSKarton.Size = new System.Drawing.Size(160, 22);
            this.LSMI_SSKarton.Text = "Стари суми";
            this.LSMI_SSKarton.Click += new System.EventHandler(this.LSMI_SSKarton_Click);
            // 
            // LSMI_POKarton
            // 
            this.LSMI_POKarton.Name = "LSMI_POKarton";
            this.LSMI_POKarton.Size = new System.Drawing.Size(160, 22);
            this.LSMI_POKarton.Text = "Платен отпуск";
            this.LSMI_POKarton.Click += new System.EventHandler(this.LSMI_POKarton_Click);
            // 
            // LSMI_Konfig
            // 
            this.LSMI_Konfig.Name = "LSMI_Konfig";
            this.LSMI_Konfig.Size = new System.Drawing.Size(215, 22);
            this.LSMI_Konfig.Text = "Конфигуриране";
            this.LSMI_Konfig.Click += new System.EventHandler(this.LSMI_Konfig_Click);
            // 
            // toolStripSeparator25
            // 
            toolStripSeparator25.Name = "toolStripSeparator25";
            toolStripSeparator25.Size = new System.Drawing.Size(212, 6);
            // 
            // LSMI_Nomenklaturi
            // 
            this.LSMI_Nomenklaturi.Name = "LSMI_Nomenklaturi";
            this.LSMI_Nomenklaturi.Size = new System.Drawing.Size(215, 22);
            this.LSMI_Nomenklaturi.Text = "Номенклатури";
            this.LSMI_Nomenklaturi.Click += new System.EventHandler(this.LSMI_Nomenklaturi_Click);
            // 
            // toolStripSeparator14
            // 
            toolStripSeparator14.Name = "toolStripSeparator14";
            toolStripSeparator14.Size = new System.Drawing.Size(212, 6);
            // 
            // LSMI_NOMGSchet
            // 
            this.LSMI_NOMGSchet.Name = "LSMI_NOMGSchet";
            this.LSMI_NOMGSchet.Size = new System.Drawing.Size(215, 22);
            this.LSMI_NOMGSchet.Text = "НОМГ->Счетоводна инф.";
            this.LSMI_NOMGSchet.Click += new System.EventHandler(this.LSMI_NOMGSchet_Click);
            // 
            // toolStripSeparator28
            // 
            toolStripSeparator28.Name = "toolStripSeparator28";
            toolStripSeparator28.Size = new System.Drawing.Size(212, 6);
            // 
            // LSMI_Spravki
            // 
            this.LSMI_Spravki.Name = "LSMI_Spravki";
            this.LSMI_Spravki.Size = new System.Drawing.Size(215, 22);
            this.LSMI_Spravki.Text = "Справки";
            this.LSMI_Spravki.Click += new System.EventHandler(this.LSMI_Spravki_Click);
            // 
            // LSMI_SprNaz
            // 
            this.LSMI_SprNaz.Name = "LSMI_SprNaz";
            this.LSMI_SprNaz.Size = new System.Drawing.Size(215, 22);
            this.LSMI_SprNaz.Text = "Справка - назначаване";
            this.LSMI_SprNaz.Click += new System.EventHandler(this.LSMI_SprNaz_Click);
            // 
            // LSMI_Statno
            // 
            this.LSMI_Statno.Name = "LSMI_Statno";
            this.LSMI_Statno.Size = new System.Drawing.Size(215, 22);
            this.LSMI_Statno.Text = "Щатно разписание";
            this.LSMI_Statno.Click += new System.EventHandler(this.LSMI_Statno_Click);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(212, 6);
            // 
            // LSMI_Maketi
            // 
            this.LSMI_Maketi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LSMI_NovMaket,
            this.LSMI_OtvarqneMak});
            this.LSMI_Maketi.Name = "LSMI_Maketi";
            this.LSMI_Maketi.Size = new System.Drawing.Size(215, 22);
            this.LSMI_Maketi.Text = "Макети";
            // 
            // LSMI_NovMaket
            // 
            this.LSMI_NovMaket.Name = "LSMI_NovMaket";
            this.LSMI_NovMaket.Size = new System.Drawing.Size(135, 22);
            this.LSMI_NovMaket.Text = "Нов";
            this.LSMI_NovMaket.Click += new System.EventHandler(this.LSMI_NovMaket_Click);
            // 
            // LSMI_OtvarqneMak
            // 
            this.LSMI_OtvarqneMak.Name = "LSMI_OtvarqneMak";
            this.LSMI_OtvarqneMak.Size = new System.Drawing.Size(135, 22);
            this.LSMI_OtvarqneMak.Text = "Отваряне";
            this.LSMI_OtvarqneMak.Click += new System.EventHandler(this.LSMI_OtvarqneMak_Click);
            // 
            // LSMI_Dokumenti
            // 
            this.LSMI_Dokumenti.Name = "LSMI_Dokumenti";
            this.LSMI_Dokumenti.Size = new System.Drawing.Size(215, 22);
            this.LSMI_Dokumenti.Text = "Документи";
            this.LSMI_Dokumenti.Click += new System.EventHandler(this.LSMI_Dokumenti_Click);
            // 
            // SdelnoMI
            // 
            this.SdelnoMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SDMI_Zarabotki,
            this.SDMI_ZarabotkiNom,
            this.SDMI_BrigKoef,
            this.SDMI_BrigZar,
            toolStripSeparator21,
            this.SDMI_Spravki,
            toolStripSeparator20,
            this.SDMI_KamZap,
            toolStripSeparator23,
            this.SDMI_DostapBrig,
            toolStripSeparator22,
            this.SDMI_VidOperacii,
            this.SDMI_Operacii,
            this.SDMI_Brigadi,
            this.SDMI_Klienti,
            this.SDMI_Porachki,
            this.SDMI_Koef});
            this.SdelnoMI.Name = "SdelnoMI";
            this.SdelnoMI.Size = new System.Drawing.Size(57, 20);
            this.SdelnoMI.Text = "Сделно";
            // 
            // SDMI_Zarabotki
            // 
            this.SDMI_Zarabotki.Name = "SDMI_Zarabotki";
            this.SDMI_Zarabotki.Size = new System.Drawing.Size(206, 22);
            this.SDMI_Zarabotki.Text = "Заработки";
            this.SDMI_Zarabotki.Click += new System.EventHandler(this.SDMI_Zarabotki_Click);
            // 
            // SDMI_ZarabotkiNom
            // 
            this.SDMI_ZarabotkiNom.Name = "SDMI_ZarabotkiNom";
            this.SDMI_ZarabotkiNom.Size = new System.Drawing.Size(206, 22);
            this.SDMI_ZarabotkiNom.Text = "Заработки по номера";
            this.SDMI_ZarabotkiNom.Click += new System.EventHandler(this.SDMI_ZarabotkiNom_Click);
            // 
            // SDMI_BrigKoef
            // 
            this.SDMI_BrigKoef.Name = "SDMI_BrigKoef";
            this.SDMI_BrigKoef.Size = new System.Drawing.Size(206, 22);
            this.SDMI_BrigKoef.Text = "Бригадни коеф.";
            this.SDMI_BrigKoef.Click += new System.EventHandler(this.SDMI_BrigKoef_Click);
            // 
            // SDMI_BrigZar
            // 
            this.SDMI_BrigZar.Name = "SDMI_BrigZar";
            this.SDMI_BrigZar.Size = new System.Drawing.Size(206, 22);
            this.SDMI_BrigZar.Text = "Бригадни заработки";
            this.SDMI_BrigZar.Click += new System.EventHandler(this.SDMI_BrigZar_Click);
            // 
            // toolStripSeparator21
            // 
            toolStripSeparator21.Name = "toolStripSeparator21";
            toolStripSeparator21.Size = new System.Drawing.Size(203, 6);
            // 
            // toolStripSeparator20
            // 
            toolStripSeparator20.Name = "toolStripSeparator20";
            toolStripSeparator20.Size = new System.Drawing.Size(203, 6);
            // 
            // SDMI_KamZap
            // 
            this.SDMI_KamZap.Name = "SDMI_KamZap";
            this.SDMI_KamZap.Size = new System.Drawing.Size(206, 22);
            this.SDMI_KamZap.Text = "Прехвърляне в заплати";
            this.SDMI_KamZap.Click += new System.EventHandler(this.SDMI_KamZap_Click);
            // 
            // toolStripSeparator23
            // 
            toolStripSeparator23.Name = "toolStripSeparator23";
            toolStripSeparator23.Size = new System.Drawing.Size(203, 6);
            // 
            // SDMI_DostapBrig
            // 
            this.SDMI_DostapBrig.Name = "SDMI_DostapBrig";
            this.SDMI_DostapBrig.Size = new System.Drawing.Size(206, 22);
            this.SDMI_DostapBrig.Text = "Достъп бригадири";
            this.SDMI_DostapBrig.Click += new System.EventHandler(this.SDMI_DostapBrig_Click);
            // 
            // toolStripSeparator22
            // 
            toolStripSeparator22.Name = "toolStripSeparator22";
            toolStripSeparator22.Size = new System.Drawing.Size(203, 6);
            // 
            // SDMI_VidOperacii
            // 
            this.SDMI_VidOperacii.Name = "SDMI_VidOperacii";
            this.SDMI_VidOperacii.Size = new System.Drawing.Size(206, 22);
            this.SDMI_VidOperacii.Text = "Видове операции";
            this.SDMI_VidOperacii.Click += new System.EventHandler(this.SDMI_VidOperacii_Click);
            // 
            // SDMI_Operacii
            // 
            this.SDMI_Operacii.Name = "SDMI_Operacii";
            this.SDMI_Operacii.Size = new System.Drawing.Size(206, 22);
            this.SDMI_Operacii.Text = "Операции";
            this.SDMI_Operacii.Click += new System.EventHandler(this.SDMI_Operacii_Click);
            // 
            // SDMI_Brigadi
            // 
            this.SDMI_Brigadi.Name = "SDMI_Brigadi";
            this.SDMI_Brigadi.Size = new System.Drawing.Size(206, 22);
            this.SDMI_Brigadi.Text = "Бригади";
            this.SDMI_Brigadi.Click += new System.EventHandler(this.SDMI_Brigadi_Click);
            // 
            // SDMI_Klienti
            // 
            this.SDMI_Klienti.Name = "SDMI_Klienti";
            this.SDMI_Klienti.Size = new System.Drawing.Size(206, 22);
            this.SDMI_Klienti.Text = "Клиенти";
            this.SDMI_Klienti.Click += new System.EventHandler(this.SDMI_Klienti_Click);
            // 
            // SDMI_Porachki
            // 
            this.SDMI_Porachki.Name = "SDMI_Porachki";
            this.SDMI_Porachki.Size = new System.Drawing.Size(206, 22);
            this.SDMI_Porachki.Text = "Поръчки";
            this.SDMI_Porachki.Click += new System.EventHandler(this.SDMI_Porachki_Click);
            // 
            // SDMI_Koef
            // 
            this.SDMI_Koef.Name = "SDMI_Koef";
            this.SDMI_Koef.Size = new System.Drawing.Size(206, 22);
            this.SDMI_Koef.Text = "Н-ра коефициенти";
            this.SDMI_Koef.Click += new System.EventHandler(this.SDMI_Koef_Click);
            // 
            // SDMI_Spravki
            // 
            this.SDMI_Spravki.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SDMI_RabKarti,
            this.SDMI_Sebestoinost,
            this.SDMI_SumiOp,
            this.SDMI_Podnevna});
            this.SDMI_Spravki.Name = "SDMI_Spravki";
            this.SDMI_Spravki.Size = new System.Drawing.Size(206, 22);
            this.SDMI_Spravki.Text = "Справки";
            // 
            // SDMI_RabKarti
            // 
            this.SDMI_RabKarti.Name = "SDMI_RabKarti";
            this.SDMI_RabKarti.Size = new System.Drawing.Size(176, 22);
            this.SDMI_RabKarti.Text = "Работни карти";
            this.SDMI_RabKarti.Click += new System.EventHandler(this.SDMI_RabKarti_Click);
            // 
            // SDMI_Sebestoinost
            // 
            this.SDMI_Sebestoinost.Name = "SDMI_Sebestoinost";
            this.SDMI_Sebestoinost.Size = new System.Drawing.Size(176, 22);
            this.SDMI_Sebestoinost.Text = "Себестойности";
            this.SDMI_Sebestoinost.Click += new System.EventHandler(this.SDMI_Sebestoinost_Click);
            // 
            // SDMI_SumiOp
            // 
            this.SDMI_SumiOp.Name = "SDMI_SumiOp";
            this.SDMI_SumiOp.Size = new System.Drawing.Size(176, 22);
            this.SDMI_SumiOp.Text = "Суми по операции";
            this.SDMI_SumiOp.Click += new System.EventHandler(this.SDMI_SumiOp_Click);
            // 
            // SDMI_Podnevna
            // 
            this.SDMI_Podnevna.Name = "SDMI_Podnevna";
            this.SDMI_Podnevna.Size = new System.Drawing.Size(176, 22);
            this.SDMI_Podnevna.Text = "Подневна";
            this.SDMI_Podnevna.Click += new System.EventHandler(this.SDMI_Podnevna_Click);
            // 
            // AdminMI
            // 
            this.AdminMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PredprAdminMI,
            this.PotrebitelAdminMI,
            this.DostapAdminMI,
            this.SeparatorAdminMI,
            this.NastrAdminMI,
            toolStripMenuItem9,
            this.PrehvarlqneAdminMI,
            toolStripMenuItem10,
            this.ObnovqvaneAdminMI});
            this.AdminMI.Name = "AdminMI";
            this.AdminMI.Size = new System.Drawing.Size(104, 20);
            this.AdminMI.Text = "Администриране";
            // 
            // PredprAdminMI
            // 
            this.PredprAdminMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DobaviPrAdminMI,
            this.IztriiPrAdminMI,
            this.SeparatorPrAdminMI,
            this.SmqnaPrAdminMI});
            this.PredprAdminMI.Name = "PredprAdminMI";
            this.PredprAdminMI.Size = new System.Drawing.Size(224, 22);
            this.PredprAdminMI.Text = "Предприятия";
            // 
            // DobaviPrAdminMI
            // 
            this.DobaviPrAdminMI.Name = "DobaviPrAdminMI";
            this.DobaviPrAdminMI.Size = new System.Drawing.Size(158, 22);
            this.DobaviPrAdminMI.Text = "Добавяне";
            this.DobaviPrAdminMI.Click += new System.EventHandler(this.DobaviPrAdminMI_Click);
            // 
            // IztriiPrAdminMI
            // 
            this.IztriiPrAdminMI.Name = "IztriiPrAdminMI";
            this.IztriiPrAdminMI.Size = new System.Drawing.Size(158, 22);
            this.IztriiPrAdminMI.Text = "Изтриване";
            this.IztriiPrAdminMI.Click += new System.EventHandler(this.IztriiPrAdminMI_Click);
            // 
            // SeparatorPrAdminMI
            // 
            this.SeparatorPrAdminMI.Name = "SeparatorPrAdminMI";
            this.SeparatorPrAdminMI.Size = new System.Drawing.Size(155, 6);
            // 
            // SmqnaPrAdminMI
            // 
            this.SmqnaPrAdminMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cbSmqnaTek});
            this.SmqnaPrAdminMI.Name = "SmqnaPrAdminMI";
            this.SmqnaPrAdminMI.Size = new System.Drawing.Size(158, 22);
            this.SmqnaPrAdminMI.Text = "Смяна текущо";
            // 
            // cbSmqnaTek
            // 
            this.cbSmqnaTek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSmqnaTek.Name = "cbSmqnaTek";
            this.cbSmqnaTek.Size = new System.Drawing.Size(121, 21);
            this.cbSmqnaTek.Sorted = true;
            this.cbSmqnaTek.SelectedIndexChanged += new System.EventHandler(this.cbSmqnaTek_SelectedIndexChanged);
            // 
            // PotrebitelAdminMI
            // 
            this.PotrebitelAdminMI.Name = "PotrebitelAdminMI";
            this.PotrebitelAdminMI.Size = new System.Drawing.Size(224, 22);
            this.PotrebitelAdminMI.Text = "Потребители";
            this.PotrebitelAdminMI.Click += new System.EventHandler(this.PotrebitelAdminMI_Click);
            // 
            // DostapAdminMI
            // 
            this.DostapAdminMI.Name = "DostapAdminMI";
            this.DostapAdminMI.Size = new System.Drawing.Size(224, 22);
            this.DostapAdminMI.Text = "Достъп";
            this.DostapAdminMI.Click += new System.EventHandler(this.DostapAdminMI_Click);
            // 
            // SeparatorAdminMI
            // 
            this.SeparatorAdminMI.Name = "SeparatorAdminMI";
            this.SeparatorAdminMI.Size = new System.Drawing.Size(221, 6);
            // 
            // NastrAdminMI
            // 
            this.NastrAdminMI.Name = "NastrAdminMI";
            this.NastrAdminMI.Size = new System.Drawing.Size(224, 22);
            this.NastrAdminMI.Text = "Настройки";
            this.NastrAdminMI.Click += new System.EventHandler(this.NastrAdminMI_Click);
            // 
            // toolStripMenuItem9
            // 
            toolStripMenuItem9.Name = "toolStripMenuItem9";
            toolStripMenuItem9.Size = new System.Drawing.Size(221, 6);
            // 
            // PrehvarlqneAdminMI
            // 
            this.PrehvarlqneAdminMI.Name = "PrehvarlqneAdminMI";
            this.PrehvarlqneAdminMI.Size = new System.Drawing.Size(224, 22);
            this.PrehvarlqneAdminMI.Text = "Прехвърляне на настройки";
            this.PrehvarlqneAdminMI.Click += new System.EventHandler(this.PrehvarlqneAdminMI_Click);
            // 
            // toolStripMenuItem10
            // 
            toolStripMenuItem10.Name = "toolStripMenuItem10";
            toolStripMenuItem10.Size = new System.Drawing.Size(221, 6);
            // 
            // ObnovqvaneAdminMI
            // 
            this.ObnovqvaneAdminMI.Name = "ObnovqvaneAdminMI";
            this.ObnovqvaneAdminMI.Size = new System.Drawing.Size(224, 22);
            this.ObnovqvaneAdminMI.Text = "Обновяване";
            this.ObnovqvaneAdminMI.Click += new System.EventHandler(this.ObnovqvaneAdminMI_Click);
            // 
            // ProzorciMI
            // 
            this.ProzorciMI.Name = "ProzorciMI";
            this.ProzorciMI.Size = new System.Drawing.Size(67, 20);
            this.ProzorciMI.Text = "Прозорци";
            // 
            // PomoshtMI
            // 
            this.PomoshtMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PomoshtPMI,
            toolStripSeparator5,
            this.RegistraciqPMI,
            toolStripSeparator24,
            this.ZaProgPMI});
            this.PomoshtMI.Name = "PomoshtMI";
            this.PomoshtMI.Size = new System.Drawing.Size(53, 20);
            this.PomoshtMI.Text = "Помощ";
            // 
            // PomoshtPMI
            // 
            this.PomoshtPMI.Name = "PomoshtPMI";
            this.PomoshtPMI.Size = new System.Drawing.Size(171, 22);
            this.PomoshtPMI.Text = "Помощ...";
            this.PomoshtPMI.Click += new System.EventHandler(this.PomoshtPMI_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(168, 6);
            // 
            // RegistraciqPMI
            // 
            this.RegistraciqPMI.Name = "RegistraciqPMI";
            this.RegistraciqPMI.Size = new System.Drawing.Size(171, 22);
            this.RegistraciqPMI.Text = "Регистрация";
            this.RegistraciqPMI.Click += new System.EventHandler(this.RegistraciqPMI_Click);
            // 
            // toolStripSeparator24
            // 
            toolStripSeparator24.Name = "toolStripSeparator24";
            toolStripSeparator24.Size = new System.Drawing.Size(168, 6);
            // 
            // ZaProgPMI
            // 
            this.ZaProgPMI.Name = "ZaProgPMI";
            this.ZaProgPMI.Size = new System.Drawing.Size(171, 22);
            this.ZaProgPMI.Text = "За програмата...";
            this.ZaProgPMI.Click += new System.EventHandler(this.ZaProgPMI_Click);
            // 
            // StatusBar
            // 
            this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripStatusLabel1,
            this.stbSlNo,
            this.stbIme,
            this.tslPodelenie,
            this.stbKadBelejki});
            this.StatusBar.Location = new System.Drawing.Point(0, 540);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(784, 22);
            this.StatusBar.TabIndex = 2;
            this.StatusBar.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new System.Drawing.Size(79, 17);
            toolStripStatusLabel1.Text = "Текущ кадър:";
            // 
            // stbSlNo
            // 
            this.stbSlNo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.stbSlNo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stbSlNo.DoubleClickEnabled = true;
            this.stbSlNo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuKopiraiSlNo});
            this.stbSlNo.Image = ((System.Drawing.Image)(resources.GetObject("stbSlNo.Image")));
            this.stbSlNo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stbSlNo.Name = "stbSlNo";
            this.stbSlNo.Size = new System.Drawing.Size(92, 20);
            this.stbSlNo.Text = "000000000000";
            // 
            // menuKopiraiSlNo
            // 
            this.menuKopiraiSlNo.Name = "menuKopiraiSlNo";
            this.menuKopiraiSlNo.Size = new System.Drawing.Size(128, 22);
            this.menuKopiraiSlNo.Text = "Копирай";
            this.menuKopiraiSlNo.Click += new System.EventHandler(this.menuKopiraiSlNo_Click);
            // 
            // stbIme
            // 
            this.stbIme.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.stbIme.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stbIme.DoubleClickEnabled = true;
            this.stbIme.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuKopiraiIme});
            this.stbIme.Image = ((System.Drawing.Image)(resources.GetObject("stbIme.Image")));
            this.stbIme.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stbIme.Name = "stbIme";
            this.stbIme.Size = new System.Drawing.Size(125, 20);
            this.stbIme.Text = "Иван Иванов Иванов";
            // 
            // menuKopiraiIme
            // 
            this.menuKopiraiIme.Name = "menuKopiraiIme";
            this.menuKopiraiIme.Size = new System.Drawing.Size(128, 22);
            this.menuKopiraiIme.Text = "Копирай";
            this.menuKopiraiIme.Click += new System.EventHandler(this.menuKopiraiIme_Click);
            // 
            // tslPodelenie
            // 
            this.tslPodelenie.AutoSize = false;
            this.tslPodelenie.AutoToolTip = true;
            this.tslPodelenie.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tslPodelenie.Name = "tslPodelenie";
            this.tslPodelenie.Size = new System.Drawing.Size(200, 17);
            this.tslPodelenie.Text = "Поделение";
            this.tslPodelenie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tslPodelenie.MouseHover += new System.EventHandler(this.tslPodelenie_MouseHover);
            this.tslPodelenie.MouseLeave += new System.EventHandler(this.stbKadBelejki_MouseLeave);
            // 
            // stbKadBelejki
            // 
            this.stbKadBelejki.Name = "stbKadBelejki";
            this.stbKadBelejki.Size = new System.Drawing.Size(273, 17);
            this.stbKadBelejki.Spring = true;
            this.stbKadBelejki.Text = "44444444";
            this.stbKadBelejki.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stbKadBelejki.ToolTipText = "44444444\\n44444444\\n888888888";
            this.stbKadBelejki.MouseHover += new System.EventHandler(this.stbKadBelejki_MouseHover);
            this.stbKadBelejki.MouseLeave += new System.EventHandler(this.stbKadBelejki_MouseLeave);
            // 
            // OpenDocDlg
            // 
            this.OpenDocDlg.Filter = "Справки|*.ref|Текстови|*.txt|Документи|*.dok|All Files|*.*";
            this.OpenDocDlg.InitialDirectory = ".";
            this.OpenDocDlg.RestoreDirectory = true;
            // 
            // tbRabMesec
            // 
            this.tbRabMesec.AutoSize = false;
            this.tbRabMesec.BackColor = System.Drawing.SystemColors.Control;
            this.tbRabMesec.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lRabMesec,
            this.cbRabMesec,
            toolStripLabel2,
            this.tlTekMesec,
            this.toolStripSeparator15,
            toolStripLabel3,
            this.cbRejimSpravki,
            this.toolStripSeparator27});
            this.tbRabMesec.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.tbRabMesec.Location = new System.Drawing.Point(0, 24);
            this.tbRabMesec.Name = "tbRabMesec";
            this.tbRabMesec.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tbRabMesec.Size = new System.Drawing.Size(784, 30);
            this.tbRabMesec.TabIndex = 4;
            this.tbRabMesec.Text = "toolStrip1";
            // 
            // lRabMesec
            // 
            this.lRabMesec.BackColor = System.Drawing.SystemColors.Control;
            this.lRabMesec.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lRabMesec.Margin = new System.Windows.Forms.Padding(0, 5, 0, 2);
            this.lRabMesec.Name = "lRabMesec";
            this.lRabMesec.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lRabMesec.Size = new System.Drawing.Size(85, 18);
            this.lRabMesec.Text = "Работен месец:";
            // 
            // cbRabMesec
            // 
            this.cbRabMesec.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbRabMesec.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbRabMesec.BackColor = System.Drawing.SystemColors.Window;
            this.cbRabMesec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRabMesec.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbRabMesec.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbRabMesec.Margin = new System.Windows.Forms.Padding(1, 4, 1, 0);
            this.cbRabMesec.Name = "cbRabMesec";
            this.cbRabMesec.Size = new System.Drawing.Size(100, 21);
            this.cbRabMesec.SelectedIndexChanged += new System.EventHandler(this.cbRabMesec_SelectedIndexChanged);
            // 
            // toolStripLabel2
            // 
            toolStripLabel2.Margin = new System.Windows.Forms.Padding(0, 5, 0, 2);
            toolStripLabel2.Name = "toolStripLabel2";
            toolStripLabel2.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            toolStripLabel2.Size = new System.Drawing.Size(76, 18);
            toolStripLabel2.Text = "Текущ месец:";
            // 
            // tlTekMesec
            // 
            this.tlTekMesec.Margin = new System.Windows.Forms.Padding(0, 5, 0, 2);
            this.tlTekMesec.Name = "tlTekMesec";
            this.tlTekMesec.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.tlTekMesec.Size = new System.Drawing.Size(93, 18);
            this.tlTekMesec.Text = "Септември, 2006";
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 23);
            // 
            // toolStripLabel3
            // 
            toolStripLabel3.Margin = new System.Windows.Forms.Padding(0, 5, 0, 2);
            toolStripLabel3.Name = "toolStripLabel3";
            toolStripLabel3.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            toolStripLabel3.Size = new System.Drawing.Size(87, 18);
            toolStripLabel3.Text = "Режим справки:";
            // 
            // cbRejimSpravki
            // 
            this.cbRejimSpravki.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbRejimSpravki.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbRejimSpravki.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRejimSpravki.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbRejimSpravki.Items.AddRange(new object[] {
            "Служител",
            "Звено"});
            this.cbRejimSpravki.Margin = new System.Windows.Forms.Padding(1, 4, 1, 0);
            this.cbRejimSpravki.Name = "cbRejimSpravki";
            this.cbRejimSpravki.Size = new System.Drawing.Size(100, 21);
            this.cbRejimSpravki.SelectedIndexChanged += new System.EventHandler(this.cbRejimSpravki_SelectedIndexChanged);
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.toolStripSeparator27.Size = new System.Drawing.Size(6, 23);
            // 
            // importFileDlg
            // 
            this.importFileDlg.AddExtension = false;
            this.importFileDlg.Filter = "Всички|*.*";
            this.importFileDlg.RestoreDirectory = true;
            this.importFileDlg.Title = "Изберете файл с данни.";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.tbRabMesec);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.GlavnoMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.GlavnoMenu;
            this.Name = "MainForm";
            this.Text = "Работна заплата";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.GlavnoMenu.ResumeLayout(false);
            this.GlavnoMenu.PerformLayout();
            this.StatusBar.ResumeLayout(false);
            this.StatusBar.PerformLayout();
            this.tbRabMesec.ResumeLayout(false);
            this.tbRabMesec.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
