-- ZWinMainDB: users, companies and their databases, access rights, registration, stations,
-- classifications and insurance thresholds. Run on master by FrmDobaviPredpr / FrmAttach.
CREATE DATABASE ZWinMainDB
GO
USE ZWinMainDB
GO
CREATE TABLE potrebitel (
	p_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	p_ime nvarchar(30) NOT NULL
)
GO
CREATE TABLE predpriqtiq (
	predpriqtie nvarchar(50) NOT NULL PRIMARY KEY,
	imeDB nvarchar(10) NOT NULL
)
GO
CREATE TABLE dostap (
	p_ime nvarchar(30) NOT NULL,
	predpriqtie nvarchar(50) NOT NULL,
	dostap_tip int NOT NULL,
	prava int NOT NULL,
	prava2 int NOT NULL
)
GO
CREATE TABLE dostap_menuta (
	p_ime nvarchar(30) NULL,
	predpriqtie nvarchar(50) NULL,
	menu_ime nvarchar(100) NOT NULL
)
GO
CREATE TABLE registraciq (
	reg_firma nvarchar(50) NOT NULL PRIMARY KEY,
	reg_broi_stancii int NOT NULL,
	reg_broi_firmi int NOT NULL,
	reg_moduli bigint NOT NULL,
	reg_moduli2 bigint NOT NULL DEFAULT 0,
	reg_versiq nvarchar(20) NOT NULL,
	reg_idnomer nvarchar(10) NOT NULL,
	reg_kliuch nvarchar(50) NOT NULL
)
GO
CREATE TABLE stancii (
	st_stanciq nvarchar(50) NOT NULL PRIMARY KEY,
	st_data datetime NOT NULL
)
GO
CREATE TABLE nkid (
	nkid_kod nvarchar(10) NOT NULL,
	nkid_ime nvarchar(255) NOT NULL,
	nk_godina int NOT NULL
)
GO
CREATE TABLE nkpd (
	nkpd_kod nvarchar(10) NOT NULL,
	nkpd_ime nvarchar(255) NOT NULL,
	nk_godina int NOT NULL
)
GO
CREATE TABLE pragove (
	prag_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	oid_kod int NOT NULL,
	kv_grupa_nom int NOT NULL,
	prag_min_osd decimal(18,2) NOT NULL,
	prag_data_ot datetime NOT NULL
)
GO
CREATE PROCEDURE sp_InsertPrag
	@id int OUTPUT,
	@min_osd decimal(18,2),
	@data_ot datetime,
	@oid int,
	@kv_grupa int
AS
	insert into pragove (oid_kod, kv_grupa_nom, prag_min_osd, prag_data_ot) values (@oid, @kv_grupa, @min_osd, @data_ot)
	set @id = SCOPE_IDENTITY()
GO
