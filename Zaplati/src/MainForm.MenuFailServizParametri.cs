#define IP2
#define SETTINGS
#define BG
#define DEMO
#define REG

using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;
using Zaplati.VedRecap;
using Zaplati.Pechat;
using Zaplati.ZPClasses;
using Zaplati.NoiNap;

namespace Zaplati
{
    public partial class MainForm : Form
    {
        private void ZapisStanciq()
        {
            SqlConnection cn = new SqlConnection(Global.strMainConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;

            cmd.CommandText = "select count(st_stanciq) from stancii";
            try
            {
                string tekStStanciq = SystemInformation.ComputerName;
                cmd.Parameters.AddWithValue("@stanciq", tekStStanciq);
                cn.Open();
                int brSt = (int)cmd.ExecuteScalar();
                if (brSt == 0)
                {
                    cmd.CommandText = "insert into stancii (st_stanciq, st_data) values (@stanciq, getdate())";
                    cmd.ExecuteNonQuery();
                    return;
                }

                cmd.CommandText = "select st_data from stancii where st_stanciq = @stanciq";
                object o = cmd.ExecuteScalar();
                if (o == null)
                {
                    if (brSt >= Global.registraciq.broiStancii)
                    {
                        MessageBox.Show(this, "Имате регистрация за " + Global.registraciq.broiStancii +
                            " станции и в момента надхвърляте този брой!\n\nЗа да увеличите броя на работните станции се свържете с нас\nчрез контактите в Помощ -> За програмата за промяна на регистрацията."
                            , "Контрол работни станции", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Application.Exit();
                        return;
                    }

                    cmd.CommandText = "insert into stancii (st_stanciq, st_data) values (@stanciq, getdate())";
                    cmd.ExecuteNonQuery();
                    return;
                }

                if (brSt > Global.registraciq.broiStancii)
                {
                    MessageBox.Show(this, "Имате регистрация за " + Global.registraciq.broiStancii +
                        " станции и в момента надхвърляте този брой!\n\nЗа да увеличите броя на работните станции се свържете с нас\nчрез контактите в Помощ -> За програмата за промяна на регистрацията."
                        , "Контрол работни станции", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Application.Exit();
                    return;
                }

                cmd.CommandText = "update stancii set st_data = getdate() where st_stanciq = @stanciq";
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message + "\n\n Програмата ще излезе!", "ZapisStanciq", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Application.Exit();
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }

        private void cbRabMesec_SelectedIndexChanged(object sender, EventArgs e)
        {
            int curYear;

            if (cbRabMesec.SelectedIndex < 0) return;

            curYear = Global.rabMesec.Year;

            if (cbRabMesec.SelectedIndex == 0)
            {
                Global.rabMesec = Global.tekMesec;
                lRabMesec.BackColor = tbRabMesec.BackColor;
            }
            else
            {
                Global.rabMesec = DateTime.Parse(cbRabMesec.SelectedItem.ToString());
                lRabMesec.BackColor = System.Drawing.Color.Red;
            }

            Global.promBaziRMesec = new PromBazi(Global.rabMesec);

            if (Global.rabMesec.Year != curYear)
            {
                Global.nkidList = new AutoCompleteStringCollection();
                Global.nkpdList = new AutoCompleteStringCollection();

                SqlConnection cn = new SqlConnection(Global.strMainConn);
                SqlCommand cmdN = new SqlCommand("", cn);
                try
                {
                    cn.Open();
                    cmdN.CommandText = "SELECT * FROM nkid WHERE nk_godina = " + Global.rabMesec.Year.ToString();
                    SqlDataReader rdrN = cmdN.ExecuteReader();
                    if (rdrN.HasRows)
                    {
                        while (rdrN.Read()) Global.nkidList.Add(string.Format("{0,-10}{1}", rdrN["nkid_kod"].ToString(), rdrN["nkid_ime"].ToString()));
                    }
                    rdrN.Close();

                    cmdN.CommandText = "SELECT * FROM nkpd WHERE nk_godina = " + Global.rabMesec.Year.ToString();
                    rdrN = cmdN.ExecuteReader();
                    if (rdrN.HasRows)
                    {
                        while (rdrN.Read()) Global.nkpdList.Add(string.Format("{0,-10}{1}", rdrN["nkpd_kod"].ToString(), rdrN["nkpd_ime"].ToString()));
                    }
                    rdrN.Close();
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, "MainForm::cbRabMesec_SelectedIndexChanged", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    cn.Close();
                }
            }

            foreach (Form f in Application.OpenForms)
            {
                if (f.GetType() == typeof(FrmKadri)) ((FrmKadri)f).SaveKadIfChanged();
            }

            int tekKadID = -1;

            try
            {
                if (Global.CurrentKadIx > -1) tekKadID = Global.kadList[Global.CurrentKadIx].kadID;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Zaplati.MainForm.cbRabMesec_SelectedIndexChanged(object sender, EventArgs e)");
            }

            Global.kadList = new ZPClasses.KadriPoRedCollection(Global.rabMesec);
            Global.frmTyrsene = new ZPClasses.FrmTyrsene();
            Global.frmTyrsene.InitTyrseneCollection(Global.rabMesec);

#if DEMO
            if (Global.kadList.Count > 5)
            {
                MessageBox.Show(this, "Демо версията позволява само до 5 служители!\r\nРаботата с програмата се прекратява."
                    , "Демо версия", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
                return;
            }
#endif

            Global.CurrentKadIx = Global.kadList.IndexOf(tekKadID);
            if ((Global.CurrentKadIx < 0) && (Global.kadList.Count > 0)) Global.CurrentKadIx = 0;

            if ((this.MdiChildren.Length == 0) && (this.OwnedForms.Length == 0)) return;
            Global.bOpresniFormi = true;
            Form curActive = this.ActiveMdiChild;
            foreach (Form fRab in Application.OpenForms)
            {
                if ((fRab.MdiParent == this) || (fRab.GetType() == typeof(FrmLSKarton)))
                    fRab.Refresh();
            }
            Global.bOpresniFormi = false;
            if (curActive != null) curActive.Activate();

            foreach (Form fRab in Application.OpenForms)
            {
                if (fRab.GetType() == typeof(FrmBezkSumi))
                    ((FrmBezkSumi)fRab).ZarediDanni(-1);
            }
        }

        private void cbRejimSpravki_SelectedIndexChanged(object sender, EventArgs e)
        {
            Global.usrSettings.rejimSpravki = (RejimSpravki)cbRejimSpravki.SelectedIndex;
        }

        private void kadriFMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmKadri")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmKadri frmKadri = new FrmKadri();
            frmKadri.MdiParent = this;
            frmKadri.Show();
            frmKadri.WindowState = FormWindowState.Normal;
        }

        private void SchetFMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmSchetovodna")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmSchetovodna schetFrm = new FrmSchetovodna();
            schetFrm.MdiParent = this;
            schetFrm.Show();
            schetFrm.WindowState = FormWindowState.Normal;
        }

        private void OtsystviaFMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmOtsastviq")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmOtsastviq osstFrm = new FrmOtsastviq();
            osstFrm.MdiParent = this;
            osstFrm.Show();
            osstFrm.WindowState = FormWindowState.Normal;
        }

        private void StariSumiFMI_Click(object sender, EventArgs e)
        {
            if (Global.CurrentKadIx < 0)
            {
                MessageBox.Show(this, "Няма въведени кадри!"
                        , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmStariSumi")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmStariSumi sumiFrm = new FrmStariSumi();
            sumiFrm.MdiParent = this;
            sumiFrm.Show();
            sumiFrm.WindowState = FormWindowState.Normal;
        }

        private void ExitFMI_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void NewDocFMI_Click(object sender, EventArgs e)
        {
            FrmDocument newDoc = new FrmDocument();
            newDoc.MdiParent = this;
            newDoc.Text += " " + newDocsOpened.ToString();
            newDoc.Show();
            newDocsOpened++;
        }

        private void OpenDocFMI_Click(object sender, EventArgs e)
        {
            DialogResult dlgRsl = OpenDocDlg.ShowDialog();
            if (dlgRsl != DialogResult.OK) return;

            FrmDocPreview frmPreview = new FrmDocPreview(OpenDocDlg.FileName);
            if (frmPreview.ShowDialog() != DialogResult.OK) return;

            FrmDocument frmDoc;
            if (frmPreview.RTF == true) frmDoc = new FrmDocument(OpenDocDlg.FileName, frmPreview.enc, true);
            else frmDoc = new FrmDocument(OpenDocDlg.FileName, frmPreview.enc);
            frmDoc.MdiParent = this;
            frmDoc.Show();
        }

        private void MCmpltFMI_Click(object sender, EventArgs e)
        {
            DateTime oldRabMesec = Global.rabMesec;
            DateTime oldTekMesec = Global.tekMesec;

            FrmMCmplt frmMC = new FrmMCmplt();
            frmMC.ShowDialog(this);

            if (Global.rabMesec > oldRabMesec)
            {
                if (oldTekMesec != Global.tekMesec)
                {
                    cbRabMesec.Items.Insert(1, oldRabMesec.ToString("MM-yyyy"));
                    cbRabMesec.SelectedIndex = -1;
                    cbRabMesec.SelectedIndex = 0;
                    tlTekMesec.Text = Global.tekMesec.ToString("MMMM, yyyy");
                }
                else
                {
                    if (Global.rabMesec == Global.tekMesec)
                        cbRabMesec.SelectedIndex = 0;
                    else cbRabMesec.SelectedIndex = cbRabMesec.FindStringExact(Global.rabMesec.ToString("MM-yyyy"));
                }
            }
        }

        private void VedAvansFMI_Click(object sender, EventArgs e)
        {
            FrmVedAvans frmVAv = new FrmVedAvans();
            frmVAv.ShowDialog(this);
        }

        private void VedZaplatiFMI_Click(object sender, EventArgs e)
        {
            FrmVedZaplati frmVZ = new FrmVedZaplati();
            frmVZ.ShowDialog(this);
        }

        private void RecapFMI_Click(object sender, EventArgs e)
        {
            FrmRecap frmRec = new FrmRecap();
            frmRec.ShowDialog(this);
        }

        private void OsDAvansFMI_Click(object sender, EventArgs e)
        {
            FrmOsdAvans frmFOA = new FrmOsdAvans();
            frmFOA.ShowDialog(this);
        }

        private void DoplastaniqFMI_Click(object sender, EventArgs e)
        {
            FrmDoplastaniq frmFD = new FrmDoplastaniq("");
            frmFD.ShowDialog(this);
        }

        private void BezkasovoFMI_Click(object sender, EventArgs e)
        {
            FrmBezkasovo frmFBo = new FrmBezkasovo();
            frmFBo.ShowDialog(this);
        }

        private void EpayFMI_Click(object sender, EventArgs e)
        {
            FrmBezkEpay frmFBEp = new FrmBezkEpay();
            frmFBEp.ShowDialog(this);
        }

        private void BezkSpisaciFMI_Click(object sender, EventArgs e)
        {
            FrmBezkSpisak frmFBoS = new FrmBezkSpisak();
            frmFBoS.ShowDialog(this);
        }

        private void BezkSumiFMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmBezkSumi")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmBezkSumi bezkFrm = new FrmBezkSumi(0, 0);
            bezkFrm.MdiParent = this;
            bezkFrm.Show();
            bezkFrm.WindowState = FormWindowState.Normal;
        }

        private void KalServMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmKalendar")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmKalendar kalFrm = new FrmKalendar();
            kalFrm.MdiParent = this;
            kalFrm.Show();
            kalFrm.WindowState = FormWindowState.Normal;
        }

        private void KgpServMI_Click(object sender, EventArgs e)
        {
            FrmKatPers frmKGP = new FrmKatPers();
            frmKGP.ShowDialog(this);
        }

        private void DlajServMI_Click(object sender, EventArgs e)
        {
            FrmDlajnosti frmDlaj = new FrmDlajnosti(false, "");
            frmDlaj.ShowDialog(this);
        }

        private void VOServMI_Click(object sender, EventArgs e)
        {
            FrmVO frmVO = new FrmVO();
            frmVO.ShowDialog(this);
        }

        private void NKIDServMI_Click(object sender, EventArgs e)
        {
            FrmNKpdNKid frmNKid = new FrmNKpdNKid("nkid");
            frmNKid.ShowDialog(this);
        }

        private void NKPDServMI_Click(object sender, EventArgs e)
        {
            FrmNKpdNKid frmNKpd = new FrmNKpdNKid("nkpd");
            frmNKpd.ShowDialog(this);
        }

        private void PodServMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmPodeleniq")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmPodeleniq frmPod = new FrmPodeleniq();
            frmPod.MdiParent = this;
            frmPod.Show();
            frmPod.WindowState = FormWindowState.Normal;
        }

        private void GrSmianaSlNoServMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmGrSmianaSlNo")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmGrSmianaSlNo grSmianaFrm = new FrmGrSmianaSlNo();
            grSmianaFrm.MdiParent = this;
            grSmianaFrm.Show();
            grSmianaFrm.WindowState = FormWindowState.Normal;
        }

        private void RazpServMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmRazpPera")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmRazpPera razFrm = new FrmRazpPera();
            razFrm.MdiParent = this;
            razFrm.Show();
            razFrm.WindowState = FormWindowState.Normal;
        }

        private void ParServMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmParagraf")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmParagraf parFrm = new FrmParagraf();
            parFrm.MdiParent = this;
            parFrm.Show();
            parFrm.WindowState = FormWindowState.Normal;
        }

        private void KvGrpServMI_Click(object sender, EventArgs e)
        {
            FrmKvGrupa kvgFrm = new FrmKvGrupa();
            kvgFrm.ShowDialog(this);
        }

        private void KalSHServMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmGrafik")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmGrafik shFrm = new FrmGrafik();
            shFrm.MdiParent = this;
            shFrm.Show();
            shFrm.WindowState = FormWindowState.Normal;
        }

        private void ShablonServMI_Click(object sender, EventArgs e)
        {
            FrmShablonVO frmShVO = new FrmShablonVO(false);
            frmShVO.ShowDialog(this);
        }

        private void VastServMI_Click(object sender, EventArgs e)
        {
            FrmArhivirane frmArhVast = new FrmArhivirane(2);
            frmArhVast.ShowDialog(this);
        }

        private void ArhPServMI_Click(object sender, EventArgs e)
        {
            FrmArhivirane frmArhP = new FrmArhivirane(0);
            frmArhP.ShowDialog(this);
        }

        private void ArhTServMI_Click(object sender, EventArgs e)
        {
            FrmArhivirane frmArhT = new FrmArhivirane(1);
            frmArhT.ShowDialog(this);
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            FrmCalcChistoBruto cbFrm = new FrmCalcChistoBruto();
            cbFrm.Show(this);
        }

        private void PromBaziParMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmPromBazi")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmPromBazi pbFrm = new FrmPromBazi();
            pbFrm.MdiParent = this;
            pbFrm.Show();
            pbFrm.WindowState = FormWindowState.Normal;
        }

        private void SumatoriParMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmSumatori")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmSumatori sumFrm = new FrmSumatori();
            sumFrm.MdiParent = this;
            sumFrm.Show();
            sumFrm.WindowState = FormWindowState.Normal;
        }

        private void OsPragoveParMI_Click(object sender, EventArgs e)
        {
            FrmOSPragove frmOSp = new FrmOSPragove();
            frmOSp.ShowDialog(this);
        }

        private void TablicaDODParMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmTablicaDod")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmTablicaDod tdFrm = new FrmTablicaDod(Global.rabMesec);
            tdFrm.MdiParent = this;
            tdFrm.Show();
            tdFrm.WindowState = FormWindowState.Normal;
        }

        private void KlasoveParMI_Click(object sender, EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm.Name == "FrmKlasove")
                {
                    frm.WindowState = FormWindowState.Normal;
                    frm.BringToFront();
                    return;
                }
            }

            FrmKlasove kFrm = new FrmKlasove();
            kFrm.MdiParent = this;
            kFrm.Show();
            kFrm.WindowState = FormWindowState.Normal;
        }

        private void VanshniParMI_Click(object sender, EventArgs e)
        {
            FrmVanshniDanni frmVD = new FrmVanshniDanni();
            frmVD.ShowDialog(this);
        }

        private void DanniRabParMI_Click(object sender, EventArgs e)
        {
            FrmDanniRab frmDR = new FrmDanniRab();
            frmDR.ShowDialog(this);
        }

        private void DatiPlastaneParMI_Click(object sender, EventArgs e)
        {
            FrmDatiPlastane frmDP = new FrmDatiPlastane();
            frmDP.ShowDialog(this);
        }

        private void SmqtaneITParMI_Click(object sender, EventArgs e)
        {
            FrmSmqtaneIT frmSIT = new FrmSmqtaneIT();
            frmSIT.ShowDialog(this);
        }

        private void ImportSO16ParMI_Click(object sender, EventArgs e)
        {
            FrmImportDanniSO16 frmSO16 = new FrmImportDanniSO16();
            frmSO16.ShowDialog(this);
        }

        private void OsigParMI_Click(object sender, EventArgs e)
        {
        }

        private void DobaviPrAdminMI_Click(object sender, EventArgs e)
        {
            if (Application.OpenForms.Count > 3)
            {
                MessageBox.Show(this, "Моля затворете всички прозорци!"
                    , "Добавяне на предприятие", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

#if REG
            if (cbSmqnaTek.Items.Count > Global.registraciq.broiFirmi) {
                MessageBox.Show(this, "Регистрацията Ви е валидна за " + Global.registraciq.broiFirmi +
                    " предприятия!\n\nЗа да увеличите броя на предприятията се свържете с нас\nчрез контактите в Помощ -> За програмата за промяна на регистрацията."
                    , "Контрол брой предприятия", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
#endif

            DBZaplatiCreate.FrmDobaviPredpr frmDPP = new DBZaplatiCreate.FrmDobaviPredpr(Global.dbServer, Global.userLogin, "");
            if (frmDPP.ShowDialog(this) == DialogResult.OK) cbSmqnaTek.Items.Add(frmDPP.dobavenoPredpr);
        }

        private void DostapAdminMI_Click(object sender, EventArgs e)
        {
            FrmDostap frmD = new FrmDostap();
            frmD.ShowDialog(this);
        }

        private void cbSmqnaTek_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Application.OpenForms.Count > 3)
            {
                MessageBox.Show(this, "Моля затворете всички прозорци!"
                    , "Смяна текущо предприятие", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            fss.Show();
            Application.DoEvents();

            SqlConnectionStringBuilder ocsb = new SqlConnectionStringBuilder(Global.strPredprConn);
            SqlConnection cn = new SqlConnection(Global.strMainConn);
            SqlCommand cmd = new SqlCommand("select imeDB from predpriqtiq where predpriqtie = @predpriqtie", cn);
            cmd.Parameters.AddWithValue("@predpriqtie", cbSmqnaTek.Text);
            try
            {
                cn.Open();
                ocsb.InitialCatalog = cmd.ExecuteScalar().ToString();
                Global.strPredprConn = ocsb.ConnectionString;
                Global.predpriqtie = Global.predpriqtieALIAS = cbSmqnaTek.Text;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, this.Text, MessageBoxButtons.OK);
                return;
            }
            finally
            {
                cn.Close();
            }

            Global.CurrentKadIx = -1;

            this.MainForm_Load(sender, e);

            fss.Hide();
        }

        private void PotrebitelAdminMI_Click(object sender, EventArgs e)
        {
            FrmPotrebitel frmP = new FrmPotrebitel();
            frmP.ShowDialog();
        }

        private void IztriiPrAdminMI_Click(object sender, EventArgs e)
        {
            FrmIztriiPredpr frmII = new FrmIztriiPredpr();
            if (frmII.ShowDialog(this) == DialogResult.OK)
                if (frmII.iztritoPredpr != "") cbSmqnaTek.Items.Remove(frmII.iztritoPredpr);
        }

        private void NastrAdminMI_Click(object sender, EventArgs e)
        {
            FrmOptions frmFO = new FrmOptions(0);
            frmFO.ShowDialog();

            if (frmFO.restart)
            {
                MessageBox.Show("За да влязат в сила новите настройки,\nтрябва да рестартирате на програмата."
                    , "Работна заплата", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void PrehvarlqneAdminMI_Click(object sender, EventArgs e)
        {
            FrmKopiraneNastroiki kopNastFrm = new FrmKopiraneNastroiki();
            kopNastFrm.ShowDialog(this);
        }
    }
}
