-- A company database. FrmDobaviPredpr replaces every "DBZaplati" in this script with the new
-- database name (ZWinZP001, ZWinZP002, ...) and runs it on ZWinMainDB.
CREATE DATABASE DBZaplati
GO
USE DBZaplati
GO
-- ---------------------------------------------------------------- company and its changes
CREATE TABLE versiq_db (
	versiq nvarchar(20) NOT NULL
)
GO
CREATE TABLE bulstat (
	bulstat nvarchar(14) NOT NULL,
	buls_data_promqna datetime NOT NULL,
	predpriqtie nvarchar(50) NOT NULL
)
GO
CREATE TABLE oid (
	oid_kod int NOT NULL,
	oid_data_promqna datetime NOT NULL,
	oid_ime nvarchar(20) NOT NULL
)
GO
CREATE TABLE danni_rab (
	dr_bulstat nvarchar(14) NULL,
	dr_ime nvarchar(100) NULL,
	dr_adres_reg nvarchar(255) NULL,
	dr_adres_kor nvarchar(255) NULL,
	dr_nasm nvarchar(50) NULL,
	dr_raion nvarchar(50) NULL,
	dr_pk nvarchar(10) NULL,
	dr_telefon nvarchar(50) NULL,
	dr_gsm nvarchar(50) NULL,
	dr_email nvarchar(100) NULL,
	dr_dlajnost1 nvarchar(100) NULL,
	dr_dlajnost2 nvarchar(100) NULL,
	dr_dlajnost3 nvarchar(100) NULL,
	dr_dlajnost4 nvarchar(100) NULL,
	dr_dl_ime1 nvarchar(100) NULL,
	dr_dl_ime2 nvarchar(100) NULL,
	dr_dl_ime3 nvarchar(100) NULL,
	dr_dl_ime4 nvarchar(100) NULL,
	dr_gar_vzemania bit NOT NULL,
	dr_osig_kasa bit NOT NULL,
	dr_biuj_predpr bit NOT NULL,
	dr_tp_noi_ime nvarchar(100) NULL,
	dr_tp_noi_kod nvarchar(10) NULL
)
GO
CREATE TABLE prom_bazi (
	pb_rab_mesec datetime NOT NULL PRIMARY KEY,
	pb_min_zap decimal(18,2) NOT NULL,
	pb_max_osd decimal(18,2) NOT NULL,
	pb_min_osd decimal(18,2) NOT NULL,
	pb_dete_do2 decimal(18,2) NOT NULL,
	pb_dete_2do3 decimal(18,2) NOT NULL,
	pb_detski decimal(18,2) NOT NULL,
	pb_srmes_koef5 decimal(18,4) NOT NULL,
	pb_srmes_koef6 decimal(18,4) NOT NULL,
	pb_oblekchenie_deca decimal(18,2) NOT NULL,
	pb_izv_korekcii bit NOT NULL,
	pb_dod_tip25 bit NOT NULL,
	pb_rz_sl_mesec bit NOT NULL,
	pb_dod_nachisleni bit NOT NULL,
	pb_procent_zkpo real NOT NULL,
	pb_flag int NOT NULL DEFAULT 0
)
GO
CREATE TABLE dati_plastane (
	dp_rab_mesec datetime NOT NULL,
	dp_izplastane datetime NOT NULL,
	dp_nachislqvane datetime NOT NULL
)
GO
CREATE TABLE kalendar (
	mesec datetime NOT NULL PRIMARY KEY,
	dni nvarchar(62) NOT NULL,
	rab_sedmica int NOT NULL
)
GO
CREATE TABLE tablica_dod (
	td_rab_mesec datetime NOT NULL,
	td_nad decimal(18,2) NOT NULL,
	td_procent decimal(18,2) NOT NULL
)
GO
-- ---------------------------------------------------------------- staff
CREATE TABLE kadri (
	kad_id int NOT NULL,
	k_data_promqna datetime NOT NULL,
	k_slno nvarchar(20) NULL,
	k_ime nvarchar(100) NULL,
	k_egn nvarchar(10) NULL,
	k_lnch tinyint NOT NULL DEFAULT 0,
	k_dr_chujd datetime NULL,
	k_chujb_adres nvarchar(255) NULL,
	k_strana nvarchar(50) NULL,
	k_lkn nvarchar(20) NULL,
	k_lk_izd datetime NULL,
	k_lk_ot nvarchar(50) NULL,
	k_email nvarchar(100) NULL,
	dl_id int NULL,
	uvo_osn int NULL,
	k_obr nvarchar(100) NULL,
	k_pol int NULL,
	k_siszap int NULL,
	k_proekt nvarchar(50) NULL,
	vo_id int NULL,
	gvo_id int NULL,
	gvd_id int NULL,
	gr_id int NULL,
	k_prabd float NULL,
	k_palenrd float NULL,
	k_iban nvarchar(34) NULL,
	k_pk nvarchar(10) NULL,
	k_oblast nvarchar(50) NULL,
	k_obstina nvarchar(50) NULL,
	k_nasm nvarchar(50) NULL,
	k_raion nvarchar(50) NULL,
	k_adres nvarchar(255) NULL,
	kv_grupa_nom int NULL,
	nkid_kod nvarchar(10) NULL,
	nkpd_kod nvarchar(10) NULL,
	k_osn_dog int NULL,
	k_nom_dog nvarchar(20) NULL,
	k_data_dog datetime NULL,
	k_srok_dog datetime NULL,
	k_otvazn decimal(18,2) NULL,
	k_dop_sporaz datetime NULL,
	k_os_staj_god int NULL,
	k_os_staj_mes int NULL,
	k_os_staj_dni int NULL,
	k_os_staj_chas real NULL,
	k_tr_staj_god int NULL,
	k_tr_staj_mes int NULL,
	k_tr_staj_dni int NULL,
	k_tr_staj_sis_god int NULL,
	k_tr_staj_sis_mes int NULL,
	k_tr_staj_sis_dni int NULL,
	k_tr_staj_predpr_god int NULL,
	k_tr_staj_predpr_mes int NULL,
	k_tr_staj_predpr_dni int NULL,
	k_os_staj_p_mes real NULL,
	k_tr_staj_p_mes int NULL,
	k_otrd nvarchar(255) NULL,
	k_klasove int NULL,
	k_noiiban nvarchar(34) NULL,
	k_noibic nvarchar(11) NULL,
	k_noidekl int NULL,
	k_bez_so int NULL,
	k_nom_dop_sporaz nvarchar(20) NULL,
	k_oid int NULL,
	k_nom_zapoved nvarchar(20) NULL,
	k_data_zapoved datetime NULL,
	k_srok_zapoved datetime NULL,
	PRIMARY KEY (kad_id, k_data_promqna)
)
GO
CREATE TABLE kad_belejki (
	kad_id int NOT NULL,
	belejki nvarchar(max) NULL
)
GO
CREATE TABLE kad_naz_uvo (
	kad_id int NOT NULL,
	knu_data_ot datetime NOT NULL,
	knu_data_do datetime NOT NULL
)
GO
CREATE TABLE dop_rabotodatel (
	kad_id int NOT NULL PRIMARY KEY,
	dpr_rab_ime1 nvarchar(100) NULL,
	dpr_rab_ime2 nvarchar(100) NULL,
	dpr_rab_ime3 nvarchar(100) NULL,
	dpr_bulstat1 nvarchar(14) NULL,
	dpr_bulstat2 nvarchar(14) NULL,
	dpr_bulstat3 nvarchar(14) NULL,
	dpr_obl_dohod1 decimal(18,2) NOT NULL,
	dpr_obl_dohod2 decimal(18,2) NOT NULL,
	dpr_obl_dohod3 decimal(18,2) NOT NULL,
	dpr_lo decimal(18,2) NOT NULL,
	dpr_zo decimal(18,2) NOT NULL,
	dpr_dzpo decimal(18,2) NOT NULL,
	dpr_pensionni decimal(18,2) NOT NULL,
	dpr_bezrabotica decimal(18,2) NOT NULL,
	dpr_jivot decimal(18,2) NOT NULL,
	dpr_zdravno decimal(18,2) NOT NULL,
	dpr_udarjan_dod decimal(18,2) NOT NULL,
	dpr_osig_staj decimal(18,2) NOT NULL,
	dpr_darenie5 decimal(18,2) NOT NULL,
	dpr_darenie15 decimal(18,2) NOT NULL,
	dpr_darenie50 decimal(18,2) NOT NULL,
	dpr_os_chujbina decimal(18,2) NOT NULL,
	dpr_vazst_dod decimal(18,2) NOT NULL
)
GO
CREATE TABLE stari_sumi (
	kad_id int NOT NULL,
	godina int NOT NULL,
	mesec int NOT NULL,
	ss_rab_dni decimal(18,2) NULL,
	ss_otr_dni decimal(18,2) NULL,
	ss_pl_otp_dni decimal(18,2) NULL,
	ss_pl_otp_suma decimal(18,2) NULL,
	ss_pomg1_dni decimal(18,2) NULL,
	ss_pomg2_dni decimal(18,2) NULL,
	ss_pomg3_dni decimal(18,2) NULL,
	ss_baza_po_suma decimal(18,2) NULL,
	ss_baza_po_pm_suma decimal(18,2) NULL,
	ss_baza_boln_dni decimal(18,2) NULL,
	ss_baza_boln_suma decimal(18,2) NULL,
	ss_boln_rabl_dni decimal(18,2) NULL,
	ss_brutna_zaplata decimal(18,2) NULL,
	ss_osig_dohod decimal(18,2) NULL,
	ss_otrab_zaplata decimal(18,2) NULL,
	ss_osn_zaplata decimal(18,2) NULL,
	ss_min_zaplata decimal(18,2) NULL,
	ss_max_osd decimal(18,2) NULL,
	ss_lichno_osig decimal(18,2) NULL,
	ss_zdravno_osig decimal(18,2) NULL,
	ss_soc_razh_osig decimal(18,2) NULL,
	ss_ddpbo decimal(18,2) NULL,
	ss_ddzozj decimal(18,2) NULL,
	ss_dzpo decimal(18,2) NULL,
	ss_oblagaema_suma decimal(18,2) NULL,
	ss_danachna_osnova decimal(18,2) NULL,
	ss_dod decimal(18,2) NULL,
	ss_klasove decimal(18,2) NULL,
	ss_izv_trud_chasove decimal(18,2) NULL,
	ss_osig_staj_dni decimal(18,2) NULL,
	ss_netna_suma decimal(18,2) NULL,
	ss_neplaten_dni decimal(18,2) NULL
)
GO
CREATE TABLE dlajnosti (
	dl_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	dl_ime nvarchar(100) NOT NULL,
	kgp_nom int NOT NULL
)
GO
CREATE TABLE kat_personal (
	kgp_nom int NOT NULL PRIMARY KEY,
	kgp_ime nvarchar(100) NOT NULL
)
GO
-- the twelve categories exist from the start; FrmKatPers only renames them
INSERT INTO kat_personal (kgp_nom, kgp_ime) VALUES (1, N''), (2, N''), (3, N''), (4, N''), (5, N''), (6, N''), (7, N''), (8, N''), (9, N''), (10, N''), (11, N''), (12, N'')
GO
CREATE TABLE kv_grupa (
	kv_grupa_nom int NOT NULL PRIMARY KEY,
	kv_grupa_ime nvarchar(100) NOT NULL
)
GO
CREATE TABLE podeleniq (
	pod_shifar nvarchar(20) NOT NULL,
	pod_ime nvarchar(100) NOT NULL
)
GO
CREATE TABLE pod_dlajnost (
	pod_shifar nvarchar(20) NOT NULL,
	pdl_nom int NOT NULL,
	dl_id int NOT NULL,
	pdl_broi int NOT NULL,
	pdl_nkpd nvarchar(10) NULL
)
GO
CREATE TABLE dog_osn (
	dog_osn int NOT NULL PRIMARY KEY,
	dog_osn_text nvarchar(255) NOT NULL
)
GO
CREATE TABLE uvo_osn (
	uvo_osn int NOT NULL PRIMARY KEY,
	uvo_text nvarchar(255) NOT NULL
)
GO
CREATE TABLE vid_osiguren (
	vo_id int NOT NULL PRIMARY KEY,
	vo_ime nvarchar(255) NOT NULL
)
GO
CREATE TABLE gvid_osiguren (
	gvo_id int NOT NULL PRIMARY KEY,
	gvo_ime nvarchar(255) NOT NULL
)
GO
CREATE TABLE gvid_dohod (
	gvd_id int NOT NULL PRIMARY KEY,
	gvd_ime nvarchar(255) NOT NULL
)
GO
CREATE TABLE grafik (
	gr_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	gr_rab_mesec datetime NOT NULL,
	gr_ime nvarchar(50) NOT NULL,
	gr_grafik nvarchar(255) NOT NULL,
	gr_opisanie nvarchar(255) NOT NULL,
	gr_rs int NOT NULL,
	gr_rab int NOT NULL,
	gr_pochiva int NOT NULL
)
GO
CREATE TABLE klasove (
	kl_id bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	kl_nad decimal(18,2) NOT NULL,
	kl_kategoriq int NOT NULL,
	kl_procent decimal(18,2) NOT NULL,
	kl_rab_mesec datetime NOT NULL
)
GO
-- ---------------------------------------------------------------- personal file (lichen systav)
CREATE TABLE pole_iztochnik (
	pi_id bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	pi_klas nvarchar(50) NOT NULL,
	pi_klas_id bigint NOT NULL,
	pi_index int NOT NULL,
	pi_pogodina int NOT NULL,
	pi_tip int NOT NULL,
	pi_shirina int NOT NULL
)
GO
CREATE TABLE ls_poleta (
	ls_pole_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ls_pole_kod int NOT NULL,
	ls_pole_ime nvarchar(100) NOT NULL,
	ls_pole_tip int NOT NULL,
	ls_pole_flags int NOT NULL,
	ls_pole_karton int NOT NULL,
	pi_id bigint NULL
)
GO
CREATE TABLE lichen_systav (
	kad_id int NOT NULL,
	ls_pole_id int NOT NULL,
	ls_danni nvarchar(500) NULL,
	ls_data_promqna datetime NOT NULL
)
GO
CREATE TABLE ls_skritipoleta (
	ls_pole_id int NOT NULL,
	lss_rab_mesec datetime NOT NULL
)
GO
CREATE TABLE ls_snimka (
	lss_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	kad_id int NOT NULL,
	lss_opisanie nvarchar(255) NULL,
	lss_snimka varbinary(max) NULL
)
GO
CREATE TABLE ls_nomenklaturi (
	lsn_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	lsn_ime nvarchar(100) NOT NULL,
	lsn_flags int NOT NULL
)
GO
CREATE TABLE lsn_danni (
	lsnd_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	lsn_id int NOT NULL,
	lsnd_ime nvarchar(100) NOT NULL,
	lsnd_tip int NOT NULL
)
GO
CREATE TABLE lsn_stoinost (
	lsns_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	lsnd_id int NOT NULL,
	lsn_id int NOT NULL,
	lsns_red int NOT NULL,
	lsns_stoinost nvarchar(255) NULL
)
GO
-- ---------------------------------------------------------------- representatives (declarations)
CREATE TABLE dr_predstavitel (
	id bigint NOT NULL PRIMARY KEY,
	ime nvarchar(100) NULL,
	egn nvarchar(10) NULL,
	blnch nvarchar(10) NULL,
	lkn nvarchar(20) NULL,
	lk_izd_na nvarchar(20) NULL,
	lk_izd_ot nvarchar(50) NULL
)
GO
CREATE TABLE dr_predstavliavasht (
	id bigint NOT NULL PRIMARY KEY,
	ime nvarchar(100) NULL,
	egn nvarchar(10) NULL,
	blnch nvarchar(10) NULL,
	kachestvo nvarchar(100) NULL,
	lkn nvarchar(20) NULL,
	lk_izd_na nvarchar(20) NULL,
	lk_izd_ot nvarchar(50) NULL
)
GO
CREATE TABLE dr_prinositel (
	id bigint NOT NULL PRIMARY KEY,
	ime nvarchar(100) NULL,
	egn nvarchar(10) NULL,
	blnch nvarchar(10) NULL,
	lkn nvarchar(20) NULL,
	lk_izd_na nvarchar(20) NULL,
	lk_izd_ot nvarchar(50) NULL,
	dlajnost nvarchar(100) NULL
)
GO
CREATE TABLE dr_upylnomoshten (
	id bigint NOT NULL PRIMARY KEY,
	ime nvarchar(100) NULL,
	egn nvarchar(10) NULL,
	blnch nvarchar(10) NULL,
	address nvarchar(255) NULL,
	nasm nvarchar(50) NULL,
	obshtina nvarchar(50) NULL,
	oblast nvarchar(50) NULL,
	strana nvarchar(50) NULL,
	lkn nvarchar(20) NULL,
	lk_izd_na nvarchar(20) NULL,
	lk_izd_ot nvarchar(50) NULL
)
GO
CREATE TABLE dr_upylnomoshtitel (
	id bigint NOT NULL PRIMARY KEY,
	ime nvarchar(100) NULL,
	egn nvarchar(10) NULL,
	blnch nvarchar(10) NULL,
	address nvarchar(255) NULL,
	nasm nvarchar(50) NULL,
	obshtina nvarchar(50) NULL,
	oblast nvarchar(50) NULL,
	strana nvarchar(50) NULL,
	lkn nvarchar(20) NULL,
	lk_izd_na nvarchar(20) NULL,
	lk_izd_ot nvarchar(50) NULL
)
GO
-- ---------------------------------------------------------------- payroll items and records
CREATE TABLE pera (
	pero_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	pero_ime nvarchar(100) NOT NULL,
	pero_tip int NOT NULL,
	pero_kod int NOT NULL,
	pero_fl_nach tinyint NOT NULL,
	pero_fl_sum tinyint NOT NULL,
	pero_fl_get tinyint NOT NULL,
	pero_fl_obl tinyint NOT NULL,
	pero_fl_ros tinyint NOT NULL,
	pero_fl_gen99 tinyint NOT NULL,
	pero_flag int NOT NULL
)
GO
CREATE TABLE schetovodna (
	schet_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	kad_id int NOT NULL,
	rab_mesec datetime NOT NULL,
	do_data datetime NOT NULL,
	flag int NOT NULL,
	sbor_sch int NOT NULL
)
GO
CREATE TABLE schet_pera (
	id bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	schet_id int NOT NULL,
	pero_id int NOT NULL,
	double1 decimal(18,4) NULL,
	double2 decimal(18,4) NULL,
	double3 decimal(18,4) NULL,
	double4 decimal(18,4) NULL,
	int1 int NULL,
	int2 int NULL,
	int3 int NULL,
	int4 int NULL,
	date1 datetime NULL,
	date2 datetime NULL,
	date3 datetime NULL,
	string1 nvarchar(255) NULL,
	string2 nvarchar(255) NULL
)
GO
CREATE TABLE schet_danni (
	schet_id int NOT NULL,
	danni nvarchar(255) NULL,
	pole nvarchar(50) NOT NULL
)
GO
CREATE TABLE shablon_vo (
	sh_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	shablon nvarchar(255) NOT NULL,
	sh_rodeni int NOT NULL,
	sh_rab_mesec datetime NOT NULL
)
GO
CREATE TABLE vo_shablon_vo (
	sh_id int NOT NULL,
	vo_id int NOT NULL
)
GO
CREATE TABLE shablon_pera (
	sh_id int NOT NULL,
	pero_id int NOT NULL,
	double1 decimal(18,4) NULL,
	double2 decimal(18,4) NULL,
	double3 decimal(18,4) NULL,
	int1 int NULL,
	int2 int NULL,
	int3 int NULL
)
GO
CREATE TABLE sumatori (
	sum_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	sum_kod int NOT NULL,
	sum_ime nvarchar(100) NOT NULL,
	sum_rab_mesec datetime NOT NULL,
	sum_t55 tinyint NOT NULL,
	sum_flag int NOT NULL
)
GO
CREATE TABLE sum_pera (
	sum_id int NOT NULL,
	pero_id int NOT NULL
)
GO
CREATE TABLE paragrafi (
	par_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	par_ime nvarchar(100) NOT NULL,
	par_info nvarchar(255) NOT NULL,
	par_dop_ime nvarchar(100) NOT NULL,
	par_osn nvarchar(255) NOT NULL,
	par_dop_osn nvarchar(255) NOT NULL,
	par_rodeni int NOT NULL,
	par_rab_mesec datetime NOT NULL,
	par_bezkosig tinyint NOT NULL,
	par_bezkbic nvarchar(11) NULL,
	par_bezkiban nvarchar(34) NULL,
	par_bezkosn nvarchar(255) NULL
)
GO
CREATE TABLE par_pera (
	par_id int NOT NULL,
	pero_id int NOT NULL
)
GO
CREATE TABLE par_vo (
	par_id int NOT NULL,
	vo_id int NOT NULL
)
GO
CREATE TABLE bezk_sumi (
	bs_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	bs_rab_mesec datetime NOT NULL,
	kad_id int NOT NULL,
	pero_id int NOT NULL,
	bs_suma decimal(18,2) NOT NULL,
	bs_poluchatel nvarchar(100) NULL,
	bs_iban nvarchar(34) NULL,
	bs_bic nvarchar(11) NULL,
	bs_valuta nvarchar(3) NULL,
	bs_osnovanie11 nvarchar(100) NULL,
	bs_osnovanie12 nvarchar(100) NULL,
	bs_osnovanie21 nvarchar(100) NULL,
	bs_osnovanie22 nvarchar(100) NULL,
	bs_osnovanie23 nvarchar(100) NULL,
	bs_osnovanie24 nvarchar(100) NULL,
	bs_osnovanie25 nvarchar(100) NULL
)
GO
CREATE TABLE nadvzeti_sumi (
	kad_id int NOT NULL,
	ns_suma decimal(18,2) NOT NULL,
	ns_mesec datetime NOT NULL,
	ns_tip tinyint NOT NULL,
	ns_belejki nvarchar(255) NULL
)
GO
-- ---------------------------------------------------------------- journal of sick leave etc.
CREATE TABLE dn_tipdok (
	td_tip int NOT NULL PRIMARY KEY,
	td_ime nvarchar(100) NOT NULL
)
GO
-- the document types that the code reads by number (DnevnikZapis, Tip20, Tip22, FrmOtsastviq, FrmNoiPOP)
INSERT INTO dn_tipdok (td_tip, td_ime) VALUES (0, N'Болничен'), (1, N'Бр. и раждане до 410 дни'), (2, N'Служебна бележка за отсъствия'), (3, N'Смяна на обстоятелствата'), (6, N'Баща до 15 дни'), (7, N'Баща до 410 дни')
GO
CREATE TABLE dnevnik (
	dn_id bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	kad_id int NOT NULL,
	dn_vhno int NOT NULL,
	dn_mesec datetime NOT NULL,
	dn_data_zapis datetime NOT NULL,
	dn_ots_id bigint NULL,
	dn_bln int NOT NULL,
	dn_blgodina int NOT NULL,
	dn_blseriq nchar(1) NOT NULL,
	td_tip int NOT NULL,
	dn_kodove nvarchar(255) NULL,
	dn_broi_kod int NOT NULL,
	dn_samo_pril tinyint NOT NULL,
	dn_data_boln datetime NOT NULL,
	dn_inv_otdata datetime NOT NULL,
	dn_inv_zapn nvarchar(50) NULL,
	dn_inv_zapdata datetime NOT NULL,
	dn_sredno_vazn decimal(18,2) NOT NULL,
	dn_broi_pravootn int NOT NULL,
	dn_poreden_nomer int NOT NULL,
	dn_data_prekratqvane datetime NOT NULL,
	dn_data_prekasvane datetime NOT NULL,
	dn_data_osst6 datetime NOT NULL,
	dn_data_osst12 datetime NOT NULL,
	dn_pril15_flags int NOT NULL,
	prin_id int NOT NULL,
	dn_belejki nvarchar(max) NULL
)
GO
CREATE TABLE dnevnik_periodi (
	dn_id bigint NOT NULL,
	dnp_mesec datetime NOT NULL,
	dnp_otden int NOT NULL,
	dnp_doden int NOT NULL,
	dnp_rabdni int NOT NULL,
	dnp_rabchasove int NOT NULL,
	dnp_rabvreme int NOT NULL
)
GO
CREATE TABLE d6_danni (
	d6d_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	d6d_mesec datetime NOT NULL,
	d6d_data_plastane datetime NOT NULL,
	d6d_vid_plastane int NOT NULL,
	d6d_korekcii int NOT NULL,
	d6d_obsto_doo decimal(18,2) NOT NULL,
	d6d_obsto_dzpo decimal(18,2) NOT NULL,
	d6d_obsto_zo decimal(18,2) NOT NULL,
	d6d_obsto_gv decimal(18,2) NOT NULL,
	d6d_obsto_ppf decimal(18,2) NOT NULL,
	d6d_obsto_upf decimal(18,2) NOT NULL,
	d6d_obsto_dod decimal(18,2) NOT NULL,
	d6d_obsto_dod2 decimal(18,2) NOT NULL DEFAULT 0
)
GO
-- ---------------------------------------------------------------- payslips and recapitulations
CREATE TABLE vedomosti (
	ved_id bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	kad_id int NOT NULL,
	ved_rab_mesec datetime NOT NULL,
	ved_plastane datetime NOT NULL,
	ved_staj nvarchar(50) NULL,
	ved_tr_staj nvarchar(50) NULL,
	ved_dan_osn decimal(18,2) NOT NULL,
	ved_osn_zap decimal(18,2) NOT NULL,
	ved_dlajnost nvarchar(100) NULL,
	ved_otr_dni int NOT NULL,
	ved_rab_den nvarchar(50) NULL
)
GO
CREATE TABLE ved_pera (
	ved_id bigint NOT NULL,
	ved_pero_kod int NOT NULL,
	ved_pero_ime nvarchar(100) NULL,
	ved_pero_nach tinyint NOT NULL,
	ved_pero_suma decimal(18,2) NOT NULL,
	ved_pero_danni nvarchar(100) NULL,
	ved_pero_korkod int NOT NULL,
	ved_pero_flag int NOT NULL
)
GO
CREATE TABLE rekapitulacii (
	rec_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	rec_zveno nvarchar(50) NOT NULL,
	rec_rab_mesec datetime NOT NULL,
	rec_korekcii int NOT NULL,
	rec_rodeni int NOT NULL,
	rec_flag int NOT NULL
)
GO
CREATE TABLE rekapt_pera (
	rec_id int NOT NULL,
	kgp_nom int NOT NULL,
	pero_id int NOT NULL,
	rec_element int NOT NULL,
	rec_pero_procent decimal(18,4) NOT NULL,
	rec_pero_suma decimal(18,2) NOT NULL,
	rec_pero_danni decimal(18,2) NOT NULL
)
GO
-- ---------------------------------------------------------------- reports and accounting schemes
CREATE TABLE obsti_spravki (
	os_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	os_ime nvarchar(100) NOT NULL,
	os_flag1 int NOT NULL,
	os_flag2 int NOT NULL,
	os_razd_koloni nvarchar(10) NULL,
	os_lqvo nvarchar(10) NULL,
	os_dqsno nvarchar(10) NULL,
	os_razredka int NOT NULL
)
GO
CREATE TABLE os_poleta (
	os_id int NOT NULL,
	os_pole_nom int NOT NULL,
	os_pole_flag int NOT NULL,
	os_pole_zaglavie nvarchar(100) NULL,
	os_pole_zaglavie2 nvarchar(100) NULL,
	pi_id bigint NULL,
	os_pole_shirina int NOT NULL,
	os_pole_drugi int NOT NULL,
	os_pole_sravnenie nvarchar(10) NULL,
	os_pole_sravnenie_st nvarchar(100) NULL,
	os_pole_tip int NOT NULL
)
GO
CREATE TABLE schet_shemi (
	sch_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	sch_ime nvarchar(100) NOT NULL
)
GO
CREATE TABLE schet_shabloni (
	shab_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	sch_id int NOT NULL,
	shab_shablon nvarchar(50) NULL,
	shab_ska_debit nvarchar(20) NULL,
	shab_ska_kredit nvarchar(20) NULL,
	pero_id int NULL,
	sum_id int NULL,
	shab_procent decimal(18,4) NOT NULL,
	shab_rodeni tinyint NOT NULL,
	shab_vo nvarchar(255) NULL,
	shab_opisanie nvarchar(255) NULL
)
GO
-- ---------------------------------------------------------------- piece work (sdelno)
CREATE TABLE sdelno_vid_operaciq (
	vop_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	vop_vid nvarchar(100) NOT NULL
)
GO
CREATE TABLE sdelno_operacii (
	op_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	op_kod int NOT NULL,
	op_operaciq nvarchar(255) NOT NULL,
	op_razcenka decimal(18,4) NOT NULL DEFAULT 0,
	op_norma decimal(18,4) NOT NULL,
	op_mqrka nvarchar(50) NULL,
	vop_id int NULL
)
GO
CREATE TABLE sdelno_razcenki (
	data_ot datetime NOT NULL,
	op_id int NOT NULL,
	razcenka decimal(18,4) NOT NULL
)
GO
CREATE TABLE klienti (
	kl_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	kl_klient nvarchar(100) NOT NULL,
	kl_bulstat nvarchar(20) NULL,
	kl_telefon nvarchar(50) NULL,
	kl_adres nvarchar(255) NULL,
	kl_dopinfo nvarchar(255) NULL
)
GO
CREATE TABLE sdelno_porachki (
	porachka_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	porachka_nomer nvarchar(50) NOT NULL,
	porachka_opisanie nvarchar(255) NULL,
	kl_id int NULL,
	porachka_flagove tinyint NOT NULL
)
GO
CREATE TABLE sdelno_zarabotki (
	zar_id bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	op_id int NOT NULL,
	kad_id int NOT NULL,
	zar_rab_mesec datetime NOT NULL,
	zar_data_ot datetime NOT NULL,
	zar_broi decimal(18,4) NOT NULL,
	zar_suma decimal(18,2) NOT NULL,
	zar_flagove smallint NOT NULL,
	porachka_id int NULL
)
GO
CREATE TABLE sdelno_brigadi (
	brig_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	brig_brigada nvarchar(100) NOT NULL,
	brig_rab_mesec datetime NOT NULL
)
GO
CREATE TABLE sdelno_brigadi_kadri (
	brig_id int NOT NULL,
	kad_id int NOT NULL,
	sbk_smetnata_suma decimal(18,2) NOT NULL
)
GO
CREATE TABLE sdelno_brigadi_porachki (
	brp_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	brig_id int NOT NULL,
	porachka_id int NULL,
	brp_suma decimal(18,2) NOT NULL,
	brp_flagove smallint NOT NULL
)
GO
CREATE TABLE sdelno_koef_nom (
	koef_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	koef_ime nvarchar(100) NOT NULL,
	koef_flagove tinyint NOT NULL
)
GO
CREATE TABLE sdelno_brigada_koef (
	brp_id int NOT NULL,
	kad_id int NOT NULL,
	koef_id int NOT NULL,
	koeficient decimal(18,4) NOT NULL
)
GO
CREATE TABLE sdelno_brig_zarabotki (
	bzar_id bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	brig_id int NOT NULL,
	op_id int NOT NULL,
	bzar_broi decimal(18,4) NOT NULL,
	porachka_id int NULL
)
GO
-- ================================================================ stored procedures
-- Each sp_Insert* inserts one row and returns its new identity in the OUTPUT parameter.
-- The lists (@pera_list, @vo_list) are ids separated and ended by a space, e.g. '3 7 12 '.
CREATE PROCEDURE sp_InsertPero
	@id int OUTPUT,
	@ime nvarchar(100),
	@tip int,
	@kod int,
	@fl_nach tinyint,
	@fl_sum tinyint,
	@fl_get tinyint,
	@fl_obl tinyint,
	@fl_ros tinyint,
	@fl_gen99 tinyint,
	@flag int
AS
	insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag)
	values (@ime, @tip, @kod, @fl_nach, @fl_sum, @fl_get, @fl_obl, @fl_ros, @fl_gen99, @flag)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertSchetovodna
	@schet_id int OUTPUT,
	@rab_mesec datetime,
	@do_data datetime,
	@kad_id int,
	@flag int,
	@sbor_sch int = 0
AS
	insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (@kad_id, @rab_mesec, @do_data, @flag, @sbor_sch)
	set @schet_id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertOtsastvie
	@id bigint OUTPUT,
	@pero_id int,
	@schet_id int,
	@parv datetime,
	@nach datetime,
	@krai datetime,
	@int1 int = NULL
AS
	insert into schet_pera (pero_id, schet_id, date1, date2, date3, int1) values (@pero_id, @schet_id, @parv, @nach, @krai, @int1)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_SchetIDsPoSlNo
	@kad_id int OUTPUT,
	@ids nvarchar(250) OUTPUT,
	@otden int OUTPUT,
	@slno nvarchar(20),
	@zveno nvarchar(20),
	@rab_mes datetime,
	@maxd datetime,
	@prikl bit
AS
	-- The employee with this staff number in the month, the day of his first row in the month and
	-- the ids of his records in the month, ordered by date, as a list ended by a comma.
	select @kad_id = kad_id from kadri
		where k_slno = @slno and k_slno like @zveno + '%' and k_data_promqna between @rab_mes and @maxd
	if @kad_id is null
		return
	select @otden = DAY(min(k_data_promqna)) from kadri where kad_id = @kad_id and k_data_promqna between @rab_mes and @maxd
	set @ids = ''
	if @prikl = 1
		select @ids = @ids + cast(schet_id as nvarchar(10)) + ',' from schetovodna
			where kad_id = @kad_id and rab_mesec = @rab_mes and flag & 2 <> 0 order by do_data
	else
		select @ids = @ids + cast(schet_id as nvarchar(10)) + ',' from schetovodna
			where kad_id = @kad_id and rab_mesec = @rab_mes and flag & 2 = 0 order by do_data
GO
CREATE PROCEDURE sp_InsertGrafik
	@gr_id int OUTPUT,
	@ime nvarchar(50),
	@opisanie nvarchar(255),
	@rab_mesec datetime,
	@rs int,
	@rab int,
	@pochiva int,
	@grafik nvarchar(255)
AS
	insert into grafik (gr_rab_mesec, gr_ime, gr_grafik, gr_opisanie, gr_rs, gr_rab, gr_pochiva)
	values (@rab_mesec, @ime, @grafik, @opisanie, @rs, @rab, @pochiva)
	set @gr_id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertDlajnost
	@id int OUTPUT,
	@ime nvarchar(100),
	@kgp_nom int
AS
	insert into dlajnosti (dl_ime, kgp_nom) values (@ime, @kgp_nom)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertKlas
	@id bigint OUTPUT,
	@staj_nad decimal(18,2),
	@kat int,
	@procent decimal(18,2),
	@rab_mesec datetime
AS
	insert into klasove (kl_nad, kl_kategoriq, kl_procent, kl_rab_mesec) values (@staj_nad, @kat, @procent, @rab_mesec)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertPoleIztochnik
	@id bigint OUTPUT,
	@klas nvarchar(50),
	@klas_id bigint,
	@ix int,
	@godina int,
	@tip int,
	@shirina int
AS
	insert into pole_iztochnik (pi_klas, pi_klas_id, pi_index, pi_pogodina, pi_tip, pi_shirina)
	values (@klas, @klas_id, @ix, @godina, @tip, @shirina)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertNomDanni
	@id int OUTPUT,
	@ime nvarchar(100),
	@tip int,
	@nom_id int
AS
	insert into lsn_danni (lsn_id, lsnd_ime, lsnd_tip) values (@nom_id, @ime, @tip)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertDnevnik
	@id bigint OUTPUT,
	@kad_id int,
	@vhno int,
	@mesec datetime,
	@dataZapis datetime,
	@ots_id bigint,
	@bln int,
	@godina int,
	@seriq nchar(1),
	@tip int,
	@kodove nvarchar(255),
	@broi_kod int,
	@samoPril tinyint,
	@dataBoln datetime,
	@invOtData datetime,
	@invZapN nvarchar(50),
	@invZapData datetime,
	@srednoVazn decimal(18,2),
	@broiPravootn int,
	@poredenN int,
	@dataPrekratqvane datetime,
	@dataPrekasvane datetime,
	@dataOsSt6 datetime,
	@dataOsSt12 datetime,
	@prinID int,
	@pril15Flags int,
	@belejki nvarchar(max)
AS
	insert into dnevnik (kad_id, dn_vhno, dn_mesec, dn_data_zapis, dn_ots_id, dn_bln, dn_blgodina, dn_blseriq, td_tip,
		dn_kodove, dn_broi_kod, dn_samo_pril, dn_data_boln, dn_inv_otdata, dn_inv_zapn, dn_inv_zapdata, dn_sredno_vazn,
		dn_broi_pravootn, dn_poreden_nomer, dn_data_prekratqvane, dn_data_prekasvane, dn_data_osst6, dn_data_osst12,
		dn_pril15_flags, prin_id, dn_belejki)
	values (@kad_id, @vhno, @mesec, @dataZapis, @ots_id, @bln, @godina, @seriq, @tip,
		@kodove, @broi_kod, @samoPril, @dataBoln, @invOtData, @invZapN, @invZapData, @srednoVazn,
		@broiPravootn, @poredenN, @dataPrekratqvane, @dataPrekasvane, @dataOsSt6, @dataOsSt12,
		@pril15Flags, @prinID, @belejki)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertSumator
	@sum_id int OUTPUT,
	@ime nvarchar(100),
	@kod int,
	@rab_mesec datetime,
	@pera_list nvarchar(max),
	@t55 tinyint,
	@flag int
AS
	insert into sumatori (sum_kod, sum_ime, sum_rab_mesec, sum_t55, sum_flag) values (@kod, @ime, @rab_mesec, @t55, @flag)
	set @sum_id = SCOPE_IDENTITY()
	insert into sum_pera (sum_id, pero_id)
		select @sum_id, pero_id from pera where ' ' + @pera_list like '% ' + cast(pero_id as nvarchar(10)) + ' %'
GO
CREATE PROCEDURE sp_ObnoviPeraSumator
	@sum_id int,
	@pera_list nvarchar(max)
AS
	delete from sum_pera where sum_id = @sum_id
	insert into sum_pera (sum_id, pero_id)
		select @sum_id, pero_id from pera where ' ' + @pera_list like '% ' + cast(pero_id as nvarchar(10)) + ' %'
GO
CREATE PROCEDURE sp_InsertParagraf
	@par_id int OUTPUT,
	@ime nvarchar(100),
	@info nvarchar(255),
	@dop_ime nvarchar(100),
	@osn nvarchar(255),
	@dop_osn nvarchar(255),
	@rodeni int,
	@rab_mesec datetime,
	@pera_list nvarchar(max),
	@vo_list nvarchar(max),
	@bezk tinyint,
	@bic nvarchar(11),
	@iban nvarchar(34),
	@bezkosn nvarchar(255)
AS
	insert into paragrafi (par_ime, par_info, par_dop_ime, par_osn, par_dop_osn, par_rodeni, par_rab_mesec,
		par_bezkosig, par_bezkbic, par_bezkiban, par_bezkosn)
	values (@ime, @info, @dop_ime, @osn, @dop_osn, @rodeni, @rab_mesec, @bezk, @bic, @iban, @bezkosn)
	set @par_id = SCOPE_IDENTITY()
	insert into par_pera (par_id, pero_id)
		select @par_id, pero_id from pera where ' ' + @pera_list like '% ' + cast(pero_id as nvarchar(10)) + ' %'
	insert into par_vo (par_id, vo_id)
		select @par_id, vo_id from vid_osiguren where ' ' + @vo_list like '% ' + cast(vo_id as nvarchar(10)) + ' %'
GO
CREATE PROCEDURE sp_ObnoviPeraParagraf
	@par_id int,
	@pera_list nvarchar(max)
AS
	delete from par_pera where par_id = @par_id
	insert into par_pera (par_id, pero_id)
		select @par_id, pero_id from pera where ' ' + @pera_list like '% ' + cast(pero_id as nvarchar(10)) + ' %'
GO
CREATE PROCEDURE sp_ObnoviVOParagraf
	@par_id int,
	@vo_list nvarchar(max)
AS
	delete from par_vo where par_id = @par_id
	insert into par_vo (par_id, vo_id)
		select @par_id, vo_id from vid_osiguren where ' ' + @vo_list like '% ' + cast(vo_id as nvarchar(10)) + ' %'
GO
CREATE PROCEDURE sp_InsertShablon
	@sh_id int OUTPUT,
	@shablon nvarchar(255),
	@rodeni int,
	@rab_mesec datetime,
	@vo_list nvarchar(max)
AS
	insert into shablon_vo (shablon, sh_rodeni, sh_rab_mesec) values (@shablon, @rodeni, @rab_mesec)
	set @sh_id = SCOPE_IDENTITY()
	insert into vo_shablon_vo (sh_id, vo_id)
		select @sh_id, vo_id from vid_osiguren where ' ' + @vo_list like '% ' + cast(vo_id as nvarchar(10)) + ' %'
GO
CREATE PROCEDURE sp_ObnoviVOShablon
	@sh_id int,
	@vo_list nvarchar(max)
AS
	delete from vo_shablon_vo where sh_id = @sh_id
	insert into vo_shablon_vo (sh_id, vo_id)
		select @sh_id, vo_id from vid_osiguren where ' ' + @vo_list like '% ' + cast(vo_id as nvarchar(10)) + ' %'
GO
CREATE PROCEDURE sp_InsertVedomost
	@id int OUTPUT,
	@kad_id int,
	@mesec datetime,
	@plastane datetime,
	@staj nvarchar(50),
	@tr_staj nvarchar(50),
	@dan_osn decimal(18,2),
	@osn_zap decimal(18,2),
	@dlaj nvarchar(100),
	@otr_dni int,
	@rab_den nvarchar(50)
AS
	insert into vedomosti (kad_id, ved_rab_mesec, ved_plastane, ved_staj, ved_tr_staj, ved_dan_osn, ved_osn_zap, ved_dlajnost, ved_otr_dni, ved_rab_den)
	values (@kad_id, @mesec, @plastane, @staj, @tr_staj, @dan_osn, @osn_zap, @dlaj, @otr_dni, @rab_den)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertRekapitulaciq
	@id int OUTPUT,
	@zveno nvarchar(50),
	@mesec datetime,
	@kor int,
	@rodeni int,
	@flag int
AS
	insert into rekapitulacii (rec_zveno, rec_rab_mesec, rec_korekcii, rec_rodeni, rec_flag) values (@zveno, @mesec, @kor, @rodeni, @flag)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertObstaSpravka
	@id int OUTPUT,
	@ime nvarchar(100),
	@flag1 int,
	@flag2 int,
	@razd nvarchar(10),
	@lqvo nvarchar(10),
	@dqsno nvarchar(10),
	@razredka int
AS
	insert into obsti_spravki (os_ime, os_flag1, os_flag2, os_razd_koloni, os_lqvo, os_dqsno, os_razredka)
	values (@ime, @flag1, @flag2, @razd, @lqvo, @dqsno, @razredka)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertSchetShema
	@id int OUTPUT,
	@ime nvarchar(100)
AS
	insert into schet_shemi (sch_ime) values (@ime)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertShemaShablon
	@id int OUTPUT,
	@sch_id int,
	@shablon nvarchar(50),
	@debit nvarchar(20),
	@kredit nvarchar(20),
	@procent decimal(18,4),
	@rodeni tinyint,
	@pero_id int,
	@vo nvarchar(255),
	@opisanie nvarchar(255),
	@sum_id int
AS
	insert into schet_shabloni (sch_id, shab_shablon, shab_ska_debit, shab_ska_kredit, pero_id, sum_id, shab_procent, shab_rodeni, shab_vo, shab_opisanie)
	values (@sch_id, @shablon, @debit, @kredit, nullif(@pero_id, 0), nullif(@sum_id, 0), @procent, @rodeni, @vo, @opisanie)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertKlient
	@id int OUTPUT,
	@klient nvarchar(100),
	@bulstat nvarchar(20),
	@telefon nvarchar(50),
	@adres nvarchar(255),
	@dop_info nvarchar(255)
AS
	insert into klienti (kl_klient, kl_bulstat, kl_telefon, kl_adres, kl_dopinfo) values (@klient, @bulstat, @telefon, @adres, @dop_info)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertOperaciq
	@id int OUTPUT,
	@kod int,
	@operaciq nvarchar(255),
	@mqrka nvarchar(50),
	@norma decimal(18,4)
AS
	insert into sdelno_operacii (op_kod, op_operaciq, op_mqrka, op_norma) values (@kod, @operaciq, @mqrka, @norma)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertPorachka
	@id int OUTPUT,
	@nomer nvarchar(50),
	@opisanie nvarchar(255),
	@kl_id int,
	@flagove tinyint
AS
	insert into sdelno_porachki (porachka_nomer, porachka_opisanie, kl_id, porachka_flagove) values (@nomer, @opisanie, @kl_id, @flagove)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertZarabotka
	@id int OUTPUT,
	@kad_id int,
	@op_id int,
	@rab_mes datetime,
	@data_ot datetime,
	@broi decimal(18,4),
	@suma decimal(18,2),
	@flagove smallint,
	@porachka_id int
AS
	insert into sdelno_zarabotki (op_id, kad_id, zar_rab_mesec, zar_data_ot, zar_broi, zar_suma, zar_flagove, porachka_id)
	values (@op_id, @kad_id, @rab_mes, @data_ot, @broi, @suma, @flagove, @porachka_id)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertBrigada
	@id int OUTPUT,
	@rabMesec datetime,
	@brigada nvarchar(100)
AS
	insert into sdelno_brigadi (brig_brigada, brig_rab_mesec) values (@brigada, @rabMesec)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertBrigadaPorachka
	@id int OUTPUT,
	@brigID int,
	@porachkaID int,
	@suma decimal(18,2),
	@flagove smallint
AS
	insert into sdelno_brigadi_porachki (brig_id, porachka_id, brp_suma, brp_flagove) values (@brigID, @porachkaID, @suma, @flagove)
	set @id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE sp_InsertBrigZarabotka
	@id int OUTPUT,
	@brig_id int,
	@op_id int,
	@broi decimal(18,4),
	@porachka_id int
AS
	insert into sdelno_brig_zarabotki (brig_id, op_id, bzar_broi, porachka_id) values (@brig_id, @op_id, @broi, @porachka_id)
	set @id = SCOPE_IDENTITY()
GO
