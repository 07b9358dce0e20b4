-- Masters I: owner, companies, compliments, bill types, HSN, salts, samples, panels, vendors,
-- e-mail and SMS setups, master lists and cities. Tables first, then procedures, then seed rows.

CREATE TABLE tbOwner (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CRNID VARCHAR(50) NOT NULL DEFAULT '',
    FirmCode VARCHAR(50) NOT NULL DEFAULT '',
    LabCode VARCHAR(50) NOT NULL DEFAULT '',
    FirmName VARCHAR(200) NOT NULL DEFAULT '',
    OwnerName VARCHAR(200) NOT NULL DEFAULT '',
    Designation VARCHAR(100) NOT NULL DEFAULT '',
    Phone1 VARCHAR(50) NOT NULL DEFAULT '',
    Phone2 VARCHAR(50) NOT NULL DEFAULT '',
    Mobile1 VARCHAR(50) NOT NULL DEFAULT '',
    Mobile2 VARCHAR(50) NOT NULL DEFAULT '',
    Fax1 VARCHAR(50) NOT NULL DEFAULT '',
    Fax2 VARCHAR(50) NOT NULL DEFAULT '',
    Address VARCHAR(500) NOT NULL DEFAULT '',
    State INT NOT NULL DEFAULT 0,
    City INT NOT NULL DEFAULT 0,
    EmailId VARCHAR(200) NOT NULL DEFAULT '',
    Website VARCHAR(200) NOT NULL DEFAULT '',
    TagLine VARCHAR(500) NOT NULL DEFAULT '',
    ModifiedAt DATETIME NULL,
    LoginID INT NULL
);

-- Medicine companies with their purchase (P), purchase return (PR), sales (S) and sales return (SR) numbering.
CREATE TABLE tbCompany (
    CompanyID INT AUTO_INCREMENT PRIMARY KEY,
    CompanyType VARCHAR(200) NOT NULL,
    CName VARCHAR(200) AS (CompanyType) VIRTUAL,
    PPrefix VARCHAR(50) NULL, PSuffix VARCHAR(50) NULL, PCounter VARCHAR(50) NULL, PCounterStart VARCHAR(50) NULL,
    PFormat VARCHAR(100) NULL, PCustom VARCHAR(50) NULL,
    PRPrefix VARCHAR(50) NULL, PRSuffix VARCHAR(50) NULL, PRCounter VARCHAR(50) NULL, PRCounterStart VARCHAR(50) NULL,
    PRFormat VARCHAR(100) NULL, PRCustom VARCHAR(50) NULL,
    SPrefix VARCHAR(50) NULL, SSuffix VARCHAR(50) NULL, SCounter VARCHAR(50) NULL, SCounterStart VARCHAR(50) NULL,
    SFormat VARCHAR(100) NULL, SCustom VARCHAR(50) NULL,
    SRPrefix VARCHAR(50) NULL, SRSuffix VARCHAR(50) NULL, SRCounter VARCHAR(50) NULL, SRCounterStart VARCHAR(50) NULL,
    SRFormat VARCHAR(100) NULL, SRCustom VARCHAR(50) NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbCompliment (
    ComplimentID INT AUTO_INCREMENT PRIMARY KEY,
    CompCategory VARCHAR(200) NOT NULL,
    CompType VARCHAR(50) NOT NULL DEFAULT '',
    CompValue DECIMAL(12,2) NOT NULL DEFAULT 0,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbBillType (
    BillTypeId INT AUTO_INCREMENT PRIMARY KEY,
    BillName VARCHAR(100) NOT NULL,
    BPrefix VARCHAR(50) NOT NULL DEFAULT '',
    IsBSuffix TINYINT(1) NOT NULL DEFAULT 0,
    BCounter INT NOT NULL DEFAULT 1,
    BFormat VARCHAR(100) NOT NULL DEFAULT '',
    BCounterType VARCHAR(50) NOT NULL DEFAULT '',
    RPrefix VARCHAR(50) NOT NULL DEFAULT '',
    IsRSuffix TINYINT(1) NOT NULL DEFAULT 0,
    RCounter INT NOT NULL DEFAULT 1,
    RFormat VARCHAR(100) NOT NULL DEFAULT '',
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbHSNMaster (
    HSNID INT AUTO_INCREMENT PRIMARY KEY,
    HSN VARCHAR(50) NOT NULL,
    SName VARCHAR(200) NOT NULL DEFAULT '',
    SGST DECIMAL(10,2) NOT NULL DEFAULT 0,
    CGST DECIMAL(10,2) NOT NULL DEFAULT 0,
    IGST DECIMAL(10,2) NOT NULL DEFAULT 0,
    HSNType VARCHAR(50) NOT NULL DEFAULT '',
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

-- Salt names as the medicine screen keeps them (Salt_* procedures).
CREATE TABLE tbSalt (
    SaltID INT AUTO_INCREMENT PRIMARY KEY,
    SaltName VARCHAR(200) NOT NULL,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

-- The full salt record of the Salt Master screen.
CREATE TABLE tbSaltMaster (
    SaltID INT AUTO_INCREMENT PRIMARY KEY,
    Salt VARCHAR(200) NOT NULL,
    Indication TEXT NULL, Dosage TEXT NULL, SideEffects TEXT NULL, Precautions TEXT NULL,
    Drug VARCHAR(200) NULL, ScheduleH VARCHAR(10) NULL, ScheduleH1 VARCHAR(10) NULL, Narcotic VARCHAR(10) NULL,
    Remark VARCHAR(500) NULL,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbSample (
    SampleId INT AUTO_INCREMENT PRIMARY KEY,
    SampleName VARCHAR(100) NOT NULL,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbPanel (
    PanelId INT AUTO_INCREMENT PRIMARY KEY,
    PanelCode VARCHAR(50) NOT NULL,
    PanelName VARCHAR(200) NOT NULL DEFAULT '',
    Company VARCHAR(200) NULL, Address VARCHAR(500) NULL,
    Phone1 VARCHAR(50) NULL, Phone2 VARCHAR(50) NULL, Mobile1 VARCHAR(50) NULL, Mobile2 VARCHAR(50) NULL,
    Fax1 VARCHAR(50) NULL, Fax2 VARCHAR(50) NULL, Tollfree1 VARCHAR(50) NULL, Tollfree2 VARCHAR(50) NULL,
    Email VARCHAR(200) NULL, HospitalID VARCHAR(50) NULL, RoomNo VARCHAR(50) NULL, TarrifRateID VARCHAR(50) NULL,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsMasterRateList TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbVendor (
    VendorID INT AUTO_INCREMENT PRIMARY KEY,
    VendorCode VARCHAR(50) NOT NULL,
    Category VARCHAR(50) NOT NULL DEFAULT '',
    VendorName VARCHAR(200) NOT NULL DEFAULT '',
    GroupID INT NOT NULL DEFAULT 0,
    NatureID INT NOT NULL DEFAULT 0,
    Address VARCHAR(500) NOT NULL DEFAULT '',
    Pin VARCHAR(20) NOT NULL DEFAULT '',
    StateID INT NOT NULL DEFAULT 0,
    CityID INT NOT NULL DEFAULT 0,
    Mobile VARCHAR(50) NOT NULL DEFAULT '', Mobile2 VARCHAR(50) NOT NULL DEFAULT '',
    Email VARCHAR(200) NOT NULL DEFAULT '', GSTIN VARCHAR(50) NOT NULL DEFAULT '',
    PANNo VARCHAR(50) NOT NULL DEFAULT '', DLNo VARCHAR(50) NOT NULL DEFAULT '',
    CrLimit INT NOT NULL DEFAULT 0,
    Opening INT NOT NULL DEFAULT 0,
    Discount DECIMAL(10,2) NOT NULL DEFAULT 0,
    `Type` VARCHAR(50) NOT NULL DEFAULT '',
    PayMode VARCHAR(50) NOT NULL DEFAULT '',
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbEmailSetup (
    EmailSetupID INT AUTO_INCREMENT PRIMARY KEY,
    EmailFor VARCHAR(50) NOT NULL,
    ID INT NOT NULL DEFAULT 0,
    Signature VARCHAR(500) NOT NULL DEFAULT '',
    SignatureFile LONGBLOB NOT NULL,
    Header TEXT NULL, Footer TEXT NULL, Report VARCHAR(200) NULL,
    Designation VARCHAR(200) NULL, RegNo VARCHAR(100) NULL, Authority VARCHAR(200) NULL,
    EmailID VARCHAR(200) NOT NULL DEFAULT '', `Password` VARCHAR(200) NOT NULL DEFAULT '',
    SMTP VARCHAR(200) NOT NULL DEFAULT '', Port VARCHAR(10) NOT NULL DEFAULT '',
    PrintOnEach INT NOT NULL DEFAULT 0,
    PrintOnLast INT NOT NULL DEFAULT 0,
    IsDefault INT NOT NULL DEFAULT 0,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbSMSSetting (
    SMSSettingID INT AUTO_INCREMENT PRIMARY KEY,
    SenderID VARCHAR(50) NOT NULL,
    APIUserName VARCHAR(200) NOT NULL DEFAULT '', APIPassword VARCHAR(200) NOT NULL DEFAULT '',
    URL VARCHAR(1000) NOT NULL DEFAULT '', URLParameter VARCHAR(1000) NOT NULL DEFAULT '',
    SuccessCode VARCHAR(100) NOT NULL DEFAULT '', PSplit VARCHAR(20) NOT NULL DEFAULT '',
    IsDefault TINYINT(1) NOT NULL DEFAULT 0,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsFirmName TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbSMSSetup (
    SMSSetupID INT AUTO_INCREMENT PRIMARY KEY,
    SMSType VARCHAR(50) NOT NULL,
    SMSTo VARCHAR(50) NOT NULL,
    Body TEXT NULL, Prefix VARCHAR(200) NULL, Suffix VARCHAR(200) NULL,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

DELIMITER $$

-- An INT flag as TINYINT(1), which the data layer reads as bool.
DROP FUNCTION IF EXISTS fn_Masters1Bool $$
CREATE FUNCTION fn_Masters1Bool(v INT) RETURNS TINYINT(1) DETERMINISTIC RETURN IF(IFNULL(v, 0) <> 0, 1, 0) $$

-- ---------------------------------------------------------------- cities (lists are the foundation's)
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertCity $$
CREATE PROCEDURE usp_MASTERS_InsertCity(INOUT CityID INT, IN CityName VARCHAR(100), IN StateID INT, IN IsLock INT)
BEGIN
    INSERT INTO tbCity (CityName, StateID, IsLock, IsDeleted) VALUES (CityName, StateID, IFNULL(IsLock, 0), 0);
    SET CityID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateCity $$
CREATE PROCEDURE usp_MASTERS_UpdateCity(IN CityID INT, IN CityName VARCHAR(100), IN StateID INT, IN IsLock INT)
BEGIN
    UPDATE tbCity c SET c.CityName = CityName, c.StateID = StateID, c.IsLock = IFNULL(IsLock, 0) WHERE c.CityID = CityID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteCity $$
CREATE PROCEDURE usp_MASTERS_DeleteCity(IN CityID INT, IN LoginID INT)
BEGIN
    UPDATE tbCity c SET c.IsDeleted = 1, c.LoginID = LoginID WHERE c.CityID = CityID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetCityNameByCityID $$
CREATE PROCEDURE usp_MASTERS_GetCityNameByCityID(IN CityID INT)
BEGIN
    SELECT c.CityName FROM tbCity c WHERE c.CityID = CityID;
END $$

-- ---------------------------------------------------------------- owner
DROP PROCEDURE IF EXISTS usp_MASTERS_GetOwner $$
CREATE PROCEDURE usp_MASTERS_GetOwner()
BEGIN
    SELECT o.ID, o.CRNID, o.FirmCode, o.FirmName, o.OwnerName, o.Designation, o.Phone1, o.Phone2, o.Mobile1, o.Mobile2,
           o.Fax1, o.Fax2, o.Address, o.State, o.City, o.EmailId, o.Website, o.TagLine
      FROM tbOwner o ORDER BY o.ID LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateOwner $$
CREATE PROCEDURE usp_MASTERS_UpdateOwner(IN ID INT, IN CRNID VARCHAR(50), IN FirmCode VARCHAR(50), IN FirmName VARCHAR(200),
    IN OwnerName VARCHAR(200), IN Designation VARCHAR(100), IN Phone1 VARCHAR(50), IN Phone2 VARCHAR(50),
    IN Mobile1 VARCHAR(50), IN Mobile2 VARCHAR(50), IN Fax1 VARCHAR(50), IN Fax2 VARCHAR(50), IN Address VARCHAR(500),
    IN State INT, IN City INT, IN EmailId VARCHAR(200), IN Website VARCHAR(200), IN TagLine VARCHAR(500), IN LoginID INT)
BEGIN
    UPDATE tbOwner o SET o.CRNID = IFNULL(CRNID, ''), o.FirmCode = IFNULL(FirmCode, ''), o.FirmName = IFNULL(FirmName, ''),
           o.OwnerName = IFNULL(OwnerName, ''), o.Designation = IFNULL(Designation, ''), o.Phone1 = IFNULL(Phone1, ''),
           o.Phone2 = IFNULL(Phone2, ''), o.Mobile1 = IFNULL(Mobile1, ''), o.Mobile2 = IFNULL(Mobile2, ''),
           o.Fax1 = IFNULL(Fax1, ''), o.Fax2 = IFNULL(Fax2, ''), o.Address = IFNULL(Address, ''),
           o.State = IFNULL(State, 0), o.City = IFNULL(City, 0), o.EmailId = IFNULL(EmailId, ''),
           o.Website = IFNULL(Website, ''), o.TagLine = IFNULL(TagLine, ''), o.ModifiedAt = NOW(), o.LoginID = LoginID
     WHERE o.ID = ID;
END $$

-- ---------------------------------------------------------------- companies
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertCompany $$
CREATE PROCEDURE usp_MASTERS_InsertCompany(INOUT CompanyID INT, IN CompanyType VARCHAR(200),
    IN PPrefix VARCHAR(50), IN PSuffix VARCHAR(50), IN PCounter VARCHAR(50), IN PCounterStart VARCHAR(50), IN PFormat VARCHAR(100), IN PCustom VARCHAR(50),
    IN PRPrefix VARCHAR(50), IN PRSuffix VARCHAR(50), IN PRCounter VARCHAR(50), IN PRCounterStart VARCHAR(50), IN PRFormat VARCHAR(100), IN PRCustom VARCHAR(50),
    IN SPrefix VARCHAR(50), IN SSuffix VARCHAR(50), IN SCounter VARCHAR(50), IN SCounterStart VARCHAR(50), IN SFormat VARCHAR(100), IN SCustom VARCHAR(50),
    IN SRPrefix VARCHAR(50), IN SRSuffix VARCHAR(50), IN SRCounter VARCHAR(50), IN SRCounterStart VARCHAR(50), IN SRFormat VARCHAR(100), IN SRCustom VARCHAR(50),
    IN IsLock INT, IN LoginId INT)
BEGIN
    INSERT INTO tbCompany (CompanyType, PPrefix, PSuffix, PCounter, PCounterStart, PFormat, PCustom,
        PRPrefix, PRSuffix, PRCounter, PRCounterStart, PRFormat, PRCustom, SPrefix, SSuffix, SCounter, SCounterStart, SFormat, SCustom,
        SRPrefix, SRSuffix, SRCounter, SRCounterStart, SRFormat, SRCustom, IsLock, IsDeleted, LoginID)
    VALUES (CompanyType, PPrefix, PSuffix, PCounter, PCounterStart, PFormat, PCustom,
        PRPrefix, PRSuffix, PRCounter, PRCounterStart, PRFormat, PRCustom, SPrefix, SSuffix, SCounter, SCounterStart, SFormat, SCustom,
        SRPrefix, SRSuffix, SRCounter, SRCounterStart, SRFormat, SRCustom, IFNULL(IsLock, 0), 0, LoginId);
    SET CompanyID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateCompany $$
CREATE PROCEDURE usp_MASTERS_UpdateCompany(IN CompanyID INT, IN CompanyType VARCHAR(200),
    IN PPrefix VARCHAR(50), IN PSuffix VARCHAR(50), IN PCounter VARCHAR(50), IN PCounterStart VARCHAR(50), IN PFormat VARCHAR(100), IN PCustom VARCHAR(50),
    IN PRPrefix VARCHAR(50), IN PRSuffix VARCHAR(50), IN PRCounter VARCHAR(50), IN PRCounterStart VARCHAR(50), IN PRFormat VARCHAR(100), IN PRCustom VARCHAR(50),
    IN SPrefix VARCHAR(50), IN SSuffix VARCHAR(50), IN SCounter VARCHAR(50), IN SCounterStart VARCHAR(50), IN SFormat VARCHAR(100), IN SCustom VARCHAR(50),
    IN SRPrefix VARCHAR(50), IN SRSuffix VARCHAR(50), IN SRCounter VARCHAR(50), IN SRCounterStart VARCHAR(50), IN SRFormat VARCHAR(100), IN SRCustom VARCHAR(50),
    IN IsLock INT, IN LoginId INT)
BEGIN
    UPDATE tbCompany c SET c.CompanyType = CompanyType,
           c.PPrefix = PPrefix, c.PSuffix = PSuffix, c.PCounter = PCounter, c.PCounterStart = PCounterStart, c.PFormat = PFormat, c.PCustom = PCustom,
           c.PRPrefix = PRPrefix, c.PRSuffix = PRSuffix, c.PRCounter = PRCounter, c.PRCounterStart = PRCounterStart, c.PRFormat = PRFormat, c.PRCustom = PRCustom,
           c.SPrefix = SPrefix, c.SSuffix = SSuffix, c.SCounter = SCounter, c.SCounterStart = SCounterStart, c.SFormat = SFormat, c.SCustom = SCustom,
           c.SRPrefix = SRPrefix, c.SRSuffix = SRSuffix, c.SRCounter = SRCounter, c.SRCounterStart = SRCounterStart, c.SRFormat = SRFormat, c.SRCustom = SRCustom,
           c.IsLock = IFNULL(IsLock, 0), c.LoginID = LoginId
     WHERE c.CompanyID = CompanyID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetCompanyByID $$
CREATE PROCEDURE usp_MASTERS_GetCompanyByID(IN CompanyID INT)
BEGIN
    SELECT c.* FROM tbCompany c WHERE c.CompanyID = CompanyID AND c.IsDeleted = 0;
END $$

-- ALL = 1 lists locked companies too.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetCompany $$
CREATE PROCEDURE usp_MASTERS_GetCompany(IN `ALL` INT)
BEGIN
    SELECT c.* FROM tbCompany c WHERE c.IsDeleted = 0 AND (IFNULL(`ALL`, 0) = 0 OR c.IsLock = 0) ORDER BY c.CompanyType;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteCompany $$
CREATE PROCEDURE usp_MASTERS_DeleteCompany(IN CompanyID INT, IN LoginID INT)
BEGIN
    UPDATE tbCompany c SET c.IsDeleted = 1, c.LoginID = LoginID WHERE c.CompanyID = CompanyID;
END $$

-- ---------------------------------------------------------------- compliments (discount categories)
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertCompliment $$
CREATE PROCEDURE usp_MASTERS_InsertCompliment(INOUT ComplimentID INT, IN CompCategory VARCHAR(200), IN CompType VARCHAR(50),
    IN CompValue DECIMAL(12,2), IN IsLock TINYINT, IN LoginID INT)
BEGIN
    INSERT INTO tbCompliment (CompCategory, CompType, CompValue, IsLock, IsDeleted, LoginID)
    VALUES (CompCategory, IFNULL(CompType, ''), IFNULL(CompValue, 0), IFNULL(IsLock, 0), 0, LoginID);
    SET ComplimentID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateCompliment $$
CREATE PROCEDURE usp_MASTERS_UpdateCompliment(IN ComplimentID INT, IN CompCategory VARCHAR(200), IN CompType VARCHAR(50),
    IN CompValue DECIMAL(12,2), IN IsLock TINYINT, IN LoginID INT)
BEGIN
    UPDATE tbCompliment c SET c.CompCategory = CompCategory, c.CompType = IFNULL(CompType, ''), c.CompValue = IFNULL(CompValue, 0),
           c.IsLock = IFNULL(IsLock, 0), c.LoginID = LoginID
     WHERE c.ComplimentID = ComplimentID;
END $$

-- All = 1 lists locked rows too.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetComplimentList $$
CREATE PROCEDURE usp_MASTERS_GetComplimentList(IN `All` INT)
BEGIN
    SELECT c.ComplimentID, c.CompCategory, c.CompValue, c.CompType, c.IsLock
      FROM tbCompliment c WHERE c.IsDeleted = 0 AND (IFNULL(`All`, 0) = 0 OR c.IsLock = 0) ORDER BY c.CompCategory;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetComplimentByID $$
CREATE PROCEDURE usp_MASTERS_GetComplimentByID(IN ComplimentID INT)
BEGIN
    SELECT c.ComplimentID, c.CompCategory, c.CompValue, c.CompType, c.IsLock
      FROM tbCompliment c WHERE c.ComplimentID = ComplimentID AND c.IsDeleted = 0;
END $$

-- A row back means a test still uses the compliment (tbTest is the investigations area's).
DROP PROCEDURE IF EXISTS usp_MASTERS_CheckCompIDInTest $$
CREATE PROCEDURE usp_MASTERS_CheckCompIDInTest(IN CompID INT)
BEGIN
    SELECT t.TestID FROM tbTest t WHERE t.CompID = CompID AND IFNULL(t.IsDeleted, 0) = 0 LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteCompliment $$
CREATE PROCEDURE usp_MASTERS_DeleteCompliment(IN ComplimentID INT, IN LoginID INT)
BEGIN
    UPDATE tbCompliment c SET c.IsDeleted = 1, c.LoginID = LoginID WHERE c.ComplimentID = ComplimentID;
END $$

-- ---------------------------------------------------------------- bill types
DROP PROCEDURE IF EXISTS usp_MASTERS_GetBillTypeList $$
CREATE PROCEDURE usp_MASTERS_GetBillTypeList(IN `ALL` INT)
BEGIN
    SELECT b.BillTypeId, b.BillName, b.BPrefix, b.IsBSuffix, b.BCounter, b.BFormat, b.BCounterType,
           b.RPrefix, b.IsRSuffix, b.RCounter, b.RFormat, b.IsLock
      FROM tbBillType b WHERE b.IsDeleted = 0 AND (IFNULL(`ALL`, 0) = 0 OR b.IsLock = 0) ORDER BY b.BillName;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetBillTypeByID $$
CREATE PROCEDURE usp_MASTERS_GetBillTypeByID(IN BillTypeId INT)
BEGIN
    SELECT b.BillTypeId, b.BillName, b.BPrefix, b.IsBSuffix, b.BCounter, b.BFormat, b.BCounterType,
           b.RPrefix, b.IsRSuffix, b.RCounter, b.RFormat, b.IsLock
      FROM tbBillType b WHERE b.BillTypeId = BillTypeId AND b.IsDeleted = 0;
END $$

-- The bill types of the department whose code is FormName ('MEDICINE', 'OPDProcedure', 'Diagnostic');
-- every open bill type when that department names none.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetBillTypeListByFormName $$
CREATE PROCEDURE usp_MASTERS_GetBillTypeListByFormName(IN FormName VARCHAR(100))
BEGIN
    SELECT b.BillTypeId, b.BillName, b.BPrefix, b.IsBSuffix, b.BCounter, b.BFormat, b.BCounterType,
           b.RPrefix, b.IsRSuffix, b.RCounter, b.RFormat, b.IsLock
      FROM tbBillType b
     WHERE b.IsDeleted = 0 AND b.IsLock = 0
       AND (b.BillTypeId IN (SELECT d.BillTypeID FROM tbDepartment d WHERE d.DeptCode = FormName)
            OR NOT EXISTS (SELECT 1 FROM tbDepartment d2 JOIN tbBillType b2 ON b2.BillTypeId = d2.BillTypeID AND b2.IsDeleted = 0
                            WHERE d2.DeptCode = FormName))
     ORDER BY b.BillTypeId;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertBillType $$
CREATE PROCEDURE usp_MASTERS_InsertBillType(INOUT BillTypeId INT, IN BillName VARCHAR(100), IN BPrefix VARCHAR(50), IN IsBSuffix TINYINT,
    IN BCounter INT, IN BFormat VARCHAR(100), IN BCounterType VARCHAR(50), IN RPrefix VARCHAR(50), IN IsRSuffix TINYINT,
    IN RCounter INT, IN RFormat VARCHAR(100), IN IsLock TINYINT, IN LoginId INT)
BEGIN
    INSERT INTO tbBillType (BillName, BPrefix, IsBSuffix, BCounter, BFormat, BCounterType, RPrefix, IsRSuffix, RCounter, RFormat, IsLock, IsDeleted, LoginID)
    VALUES (BillName, IFNULL(BPrefix, ''), IFNULL(IsBSuffix, 0), IFNULL(BCounter, 1), IFNULL(BFormat, ''), IFNULL(BCounterType, ''),
            IFNULL(RPrefix, ''), IFNULL(IsRSuffix, 0), IFNULL(RCounter, 1), IFNULL(RFormat, ''), IFNULL(IsLock, 0), 0, LoginId);
    SET BillTypeId = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateBillType $$
CREATE PROCEDURE usp_MASTERS_UpdateBillType(IN BillTypeId INT, IN BillName VARCHAR(100), IN BPrefix VARCHAR(50), IN IsBSuffix TINYINT,
    IN BCounter INT, IN BFormat VARCHAR(100), IN BCounterType VARCHAR(50), IN RPrefix VARCHAR(50), IN IsRSuffix TINYINT,
    IN RCounter INT, IN RFormat VARCHAR(100), IN IsLock TINYINT, IN LoginId INT)
BEGIN
    UPDATE tbBillType b SET b.BillName = BillName, b.BPrefix = IFNULL(BPrefix, ''), b.IsBSuffix = IFNULL(IsBSuffix, 0),
           b.BCounter = IFNULL(BCounter, 1), b.BFormat = IFNULL(BFormat, ''), b.BCounterType = IFNULL(BCounterType, ''),
           b.RPrefix = IFNULL(RPrefix, ''), b.IsRSuffix = IFNULL(IsRSuffix, 0), b.RCounter = IFNULL(RCounter, 1),
           b.RFormat = IFNULL(RFormat, ''), b.IsLock = IFNULL(IsLock, 0), b.LoginID = LoginId
     WHERE b.BillTypeId = BillTypeId;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteBillType $$
CREATE PROCEDURE usp_MASTERS_DeleteBillType(IN BillTypeId INT, IN LoginID INT)
BEGIN
    UPDATE tbBillType b SET b.IsDeleted = 1, b.LoginID = LoginID WHERE b.BillTypeId = BillTypeId;
END $$

-- ---------------------------------------------------------------- HSN codes
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertHSNMaster $$
CREATE PROCEDURE usp_MASTERS_InsertHSNMaster(INOUT HSNID INT, IN HSN VARCHAR(50), IN SName VARCHAR(200), IN SGST DECIMAL(10,2),
    IN CGST DECIMAL(10,2), IN IGST DECIMAL(10,2), IN HSNType VARCHAR(50), IN IsLock INT, IN LoginId INT)
BEGIN
    INSERT INTO tbHSNMaster (HSN, SName, SGST, CGST, IGST, HSNType, IsLock, IsDeleted, LoginID)
    VALUES (HSN, IFNULL(SName, ''), IFNULL(SGST, 0), IFNULL(CGST, 0), IFNULL(IGST, 0), IFNULL(HSNType, ''), IFNULL(IsLock, 0), 0, LoginId);
    SET HSNID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateHSNMaster $$
CREATE PROCEDURE usp_MASTERS_UpdateHSNMaster(IN HSNID INT, IN HSN VARCHAR(50), IN SName VARCHAR(200), IN SGST DECIMAL(10,2),
    IN CGST DECIMAL(10,2), IN IGST DECIMAL(10,2), IN HSNType VARCHAR(50), IN IsLock INT, IN LoginId INT)
BEGIN
    UPDATE tbHSNMaster h SET h.HSN = HSN, h.SName = IFNULL(SName, ''), h.SGST = IFNULL(SGST, 0), h.CGST = IFNULL(CGST, 0),
           h.IGST = IFNULL(IGST, 0), h.HSNType = IFNULL(HSNType, ''), h.IsLock = IFNULL(IsLock, 0), h.LoginID = LoginId
     WHERE h.HSNID = HSNID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetHSNByID $$
CREATE PROCEDURE usp_MASTERS_GetHSNByID(IN HSNID INT)
BEGIN
    SELECT h.HSNID, h.HSN, h.SName, h.SGST, h.CGST, h.IGST, h.HSNType, h.IsLock FROM tbHSNMaster h WHERE h.HSNID = HSNID AND h.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetHSNList $$
CREATE PROCEDURE usp_MASTERS_GetHSNList(IN `ALL` INT)
BEGIN
    SELECT h.HSNID, h.HSN, h.SName, h.SGST, h.CGST, h.IGST, h.HSNType, h.IsLock
      FROM tbHSNMaster h WHERE h.IsDeleted = 0 AND (IFNULL(`ALL`, 0) = 0 OR h.IsLock = 0) ORDER BY h.HSN;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteHSNMaster $$
CREATE PROCEDURE usp_MASTERS_DeleteHSNMaster(IN HSNID INT, IN LoginID INT)
BEGIN
    UPDATE tbHSNMaster h SET h.IsDeleted = 1, h.LoginID = LoginID WHERE h.HSNID = HSNID;
END $$

-- ---------------------------------------------------------------- salt master (Salt Master screen)
DROP PROCEDURE IF EXISTS usp_MASTERS_SaltGetSaltList $$
CREATE PROCEDURE usp_MASTERS_SaltGetSaltList(IN `All` INT)
BEGIN
    SELECT s.SaltID, s.Salt, s.Indication, s.Dosage, s.SideEffects, s.Precautions, s.Drug, s.ScheduleH, s.ScheduleH1,
           s.Narcotic, s.Remark, s.IsLock
      FROM tbSaltMaster s WHERE s.IsDeleted = 0 AND (IFNULL(`All`, 0) = 0 OR s.IsLock = 0) ORDER BY s.Salt;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_SaltGetSaltByID $$
CREATE PROCEDURE usp_MASTERS_SaltGetSaltByID(IN SaltID INT)
BEGIN
    SELECT s.SaltID, s.Salt, s.Indication, s.Dosage, s.SideEffects, s.Precautions, s.Drug, s.ScheduleH, s.ScheduleH1,
           s.Narcotic, s.Remark, s.IsLock
      FROM tbSaltMaster s WHERE s.SaltID = SaltID AND s.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_SaltInsert $$
CREATE PROCEDURE usp_MASTERS_SaltInsert(INOUT SaltID INT, IN Salt VARCHAR(200), IN Indication TEXT, IN Dosage TEXT, IN SideEffects TEXT,
    IN Precautions TEXT, IN Drug VARCHAR(200), IN ScheduleH VARCHAR(10), IN ScheduleH1 VARCHAR(10), IN Narcotic VARCHAR(10),
    IN Remark VARCHAR(500), IN IsLock TINYINT, IN LoginID INT)
BEGIN
    INSERT INTO tbSaltMaster (Salt, Indication, Dosage, SideEffects, Precautions, Drug, ScheduleH, ScheduleH1, Narcotic, Remark, IsLock, IsDeleted, LoginID)
    VALUES (Salt, Indication, Dosage, SideEffects, Precautions, Drug, ScheduleH, ScheduleH1, Narcotic, Remark, IFNULL(IsLock, 0), 0, LoginID);
    SET SaltID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_SaltUpdate $$
CREATE PROCEDURE usp_MASTERS_SaltUpdate(IN SaltID INT, IN Salt VARCHAR(200), IN Indication TEXT, IN Dosage TEXT, IN SideEffects TEXT,
    IN Precautions TEXT, IN Drug VARCHAR(200), IN ScheduleH VARCHAR(10), IN ScheduleH1 VARCHAR(10), IN Narcotic VARCHAR(10),
    IN Remark VARCHAR(500), IN IsLock TINYINT, IN LoginID INT)
BEGIN
    UPDATE tbSaltMaster s SET s.Salt = Salt, s.Indication = Indication, s.Dosage = Dosage, s.SideEffects = SideEffects,
           s.Precautions = Precautions, s.Drug = Drug, s.ScheduleH = ScheduleH, s.ScheduleH1 = ScheduleH1, s.Narcotic = Narcotic,
           s.Remark = Remark, s.IsLock = IFNULL(IsLock, 0), s.LoginID = LoginID
     WHERE s.SaltID = SaltID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_SaltDelete $$
CREATE PROCEDURE usp_MASTERS_SaltDelete(IN SaltID INT, IN LoginID INT)
BEGIN
    UPDATE tbSaltMaster s SET s.IsDeleted = 1, s.LoginID = LoginID WHERE s.SaltID = SaltID;
END $$

-- ---------------------------------------------------------------- salt names (the medicine screen's Salt_* calls)
DROP PROCEDURE IF EXISTS Salt_GetSaltList $$
CREATE PROCEDURE Salt_GetSaltList(IN `All` INT)
BEGIN
    SELECT s.SaltID, s.SaltName, s.IsLock FROM tbSalt s
     WHERE s.IsDeleted = 0 AND (IFNULL(`All`, 0) = 0 OR s.IsLock = 0) ORDER BY s.SaltName;
END $$

DROP PROCEDURE IF EXISTS Salt_GetSaltByID $$
CREATE PROCEDURE Salt_GetSaltByID(IN SaltID INT)
BEGIN
    SELECT s.SaltID, s.SaltName, s.IsLock FROM tbSalt s WHERE s.SaltID = SaltID AND s.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS Salt_Insert $$
CREATE PROCEDURE Salt_Insert(INOUT SaltID INT, IN SaltName VARCHAR(200), IN IsLock TINYINT, IN LoginID INT)
BEGIN
    INSERT INTO tbSalt (SaltName, IsLock, IsDeleted, LoginID) VALUES (SaltName, IFNULL(IsLock, 0), 0, LoginID);
    SET SaltID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS Salt_Update $$
CREATE PROCEDURE Salt_Update(IN SaltID INT, IN SaltName VARCHAR(200), IN IsLock TINYINT, IN LoginID INT)
BEGIN
    UPDATE tbSalt s SET s.SaltName = SaltName, s.IsLock = IFNULL(IsLock, 0), s.LoginID = LoginID WHERE s.SaltID = SaltID;
END $$

DROP PROCEDURE IF EXISTS Salt_Delete $$
CREATE PROCEDURE Salt_Delete(IN SaltID INT, IN LoginID INT)
BEGIN
    UPDATE tbSalt s SET s.IsDeleted = 1, s.LoginID = LoginID WHERE s.SaltID = SaltID;
END $$

-- ---------------------------------------------------------------- samples
DROP PROCEDURE IF EXISTS usp_MASTERS_GetSampleList $$
CREATE PROCEDURE usp_MASTERS_GetSampleList(IN `All` INT)
BEGIN
    SELECT s.SampleId, s.SampleName, s.IsLock FROM tbSample s
     WHERE s.IsDeleted = 0 AND (IFNULL(`All`, 0) = 0 OR s.IsLock = 0) ORDER BY s.SampleName;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetSampleByID $$
CREATE PROCEDURE usp_MASTERS_GetSampleByID(IN SampleID INT)
BEGIN
    SELECT s.SampleId, s.SampleName, s.IsLock FROM tbSample s WHERE s.SampleId = SampleID AND s.IsDeleted = 0;
END $$

-- A row back means a test still uses the sample (tbTest is the investigations area's).
DROP PROCEDURE IF EXISTS usp_MASTERS_CheckSampleIDInTest $$
CREATE PROCEDURE usp_MASTERS_CheckSampleIDInTest(IN SampleID INT)
BEGIN
    SELECT t.TestID FROM tbTest t WHERE t.SampleID = SampleID AND IFNULL(t.IsDeleted, 0) = 0 LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteSample $$
CREATE PROCEDURE usp_MASTERS_DeleteSample(IN SampleID INT, IN LoginID INT)
BEGIN
    UPDATE tbSample s SET s.IsDeleted = 1, s.LoginID = LoginID WHERE s.SampleId = SampleID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertSample $$
CREATE PROCEDURE usp_MASTERS_InsertSample(INOUT SampleId INT, IN SampleName VARCHAR(100), IN IsLock TINYINT, IN LoginID INT)
BEGIN
    INSERT INTO tbSample (SampleName, IsLock, IsDeleted, LoginID) VALUES (SampleName, IFNULL(IsLock, 0), 0, LoginID);
    SET SampleId = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateSample $$
CREATE PROCEDURE usp_MASTERS_UpdateSample(IN SampleId INT, IN SampleName VARCHAR(100), IN IsLock TINYINT, IN LoginID INT)
BEGIN
    UPDATE tbSample s SET s.SampleName = SampleName, s.IsLock = IFNULL(IsLock, 0), s.LoginID = LoginID WHERE s.SampleId = SampleId;
END $$

-- ---------------------------------------------------------------- panels
DROP PROCEDURE IF EXISTS usp_MASTERS_GetPanelList $$
CREATE PROCEDURE usp_MASTERS_GetPanelList(IN `All` INT)
BEGIN
    SELECT p.PanelId, p.PanelCode, p.PanelName, p.Company, p.Address, p.Phone1, p.Phone2, p.Mobile1, p.Mobile2, p.Fax1, p.Fax2,
           p.Tollfree1, p.Tollfree2, p.Email, p.HospitalID, p.RoomNo, p.TarrifRateID, p.IsLock, p.IsMasterRateList
      FROM tbPanel p WHERE p.IsDeleted = 0 AND (IFNULL(`All`, 0) = 0 OR p.IsLock = 0) ORDER BY p.PanelName;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetPanelByID $$
CREATE PROCEDURE usp_MASTERS_GetPanelByID(IN PanelId INT)
BEGIN
    SELECT p.PanelId, p.PanelCode, p.PanelName, p.Company, p.Address, p.Phone1, p.Phone2, p.Mobile1, p.Mobile2, p.Fax1, p.Fax2,
           p.Tollfree1, p.Tollfree2, p.Email, p.HospitalID, p.RoomNo, p.TarrifRateID, p.IsLock, p.IsMasterRateList
      FROM tbPanel p WHERE p.PanelId = PanelId AND p.IsDeleted = 0;
END $$

-- A row back means a patient still names the panel (tbPatient is the OPD area's; PanelID is text there).
DROP PROCEDURE IF EXISTS usp_MASTERS_CheckPanelIdInUSe $$
CREATE PROCEDURE usp_MASTERS_CheckPanelIdInUSe(IN PanelId INT)
BEGIN
    SELECT p.PanelID FROM tbPatient p WHERE p.PanelID = CAST(PanelId AS CHAR) LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeletePanel $$
CREATE PROCEDURE usp_MASTERS_DeletePanel(IN PanelId INT, IN LoginID INT)
BEGIN
    UPDATE tbPanel p SET p.IsDeleted = 1, p.LoginID = LoginID WHERE p.PanelId = PanelId;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertPanel $$
CREATE PROCEDURE usp_MASTERS_InsertPanel(INOUT PanelId INT, IN PanelCode VARCHAR(50), IN PanelName VARCHAR(200), IN Company VARCHAR(200),
    IN Address VARCHAR(500), IN Phone1 VARCHAR(50), IN Phone2 VARCHAR(50), IN Mobile1 VARCHAR(50), IN Mobile2 VARCHAR(50),
    IN Fax1 VARCHAR(50), IN Fax2 VARCHAR(50), IN Tollfree1 VARCHAR(50), IN Tollfree2 VARCHAR(50), IN Email VARCHAR(200),
    IN HospitalID VARCHAR(50), IN RoomNo VARCHAR(50), IN TarrifRateID VARCHAR(50), IN IsLock TINYINT, IN IsMasterRateList TINYINT, IN LoginID INT)
BEGIN
    INSERT INTO tbPanel (PanelCode, PanelName, Company, Address, Phone1, Phone2, Mobile1, Mobile2, Fax1, Fax2, Tollfree1, Tollfree2,
                         Email, HospitalID, RoomNo, TarrifRateID, IsLock, IsMasterRateList, IsDeleted, LoginID)
    VALUES (PanelCode, IFNULL(PanelName, ''), Company, Address, Phone1, Phone2, Mobile1, Mobile2, Fax1, Fax2, Tollfree1, Tollfree2,
            Email, HospitalID, RoomNo, TarrifRateID, IFNULL(IsLock, 0), IFNULL(IsMasterRateList, 0), 0, LoginID);
    SET PanelId = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdatePanel $$
CREATE PROCEDURE usp_MASTERS_UpdatePanel(IN PanelId INT, IN PanelCode VARCHAR(50), IN PanelName VARCHAR(200), IN Company VARCHAR(200),
    IN Address VARCHAR(500), IN Phone1 VARCHAR(50), IN Phone2 VARCHAR(50), IN Mobile1 VARCHAR(50), IN Mobile2 VARCHAR(50),
    IN Fax1 VARCHAR(50), IN Fax2 VARCHAR(50), IN Tollfree1 VARCHAR(50), IN Tollfree2 VARCHAR(50), IN Email VARCHAR(200),
    IN HospitalID VARCHAR(50), IN RoomNo VARCHAR(50), IN TarrifRateID VARCHAR(50), IN IsLock TINYINT, IN IsMasterRateList TINYINT, IN LoginID INT)
BEGIN
    UPDATE tbPanel p SET p.PanelCode = PanelCode, p.PanelName = IFNULL(PanelName, ''), p.Company = Company, p.Address = Address,
           p.Phone1 = Phone1, p.Phone2 = Phone2, p.Mobile1 = Mobile1, p.Mobile2 = Mobile2, p.Fax1 = Fax1, p.Fax2 = Fax2,
           p.Tollfree1 = Tollfree1, p.Tollfree2 = Tollfree2, p.Email = Email, p.HospitalID = HospitalID, p.RoomNo = RoomNo,
           p.TarrifRateID = TarrifRateID, p.IsLock = IFNULL(IsLock, 0), p.IsMasterRateList = IFNULL(IsMasterRateList, 0), p.LoginID = LoginID
     WHERE p.PanelId = PanelId;
END $$

-- ---------------------------------------------------------------- vendors
DROP PROCEDURE IF EXISTS usp_MASTERS_GetVendorList $$
CREATE PROCEDURE usp_MASTERS_GetVendorList(IN `ALL` INT)
BEGIN
    SELECT v.* FROM tbVendor v WHERE v.IsDeleted = 0 AND (IFNULL(`ALL`, 0) = 0 OR v.IsLock = 0) ORDER BY v.VendorName;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetVendorByID $$
CREATE PROCEDURE usp_MASTERS_GetVendorByID(IN VendorID INT)
BEGIN
    SELECT v.* FROM tbVendor v WHERE v.VendorID = VendorID AND v.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertVendor $$
CREATE PROCEDURE usp_MASTERS_InsertVendor(INOUT VendorID INT, IN Category VARCHAR(50), IN VendorCode VARCHAR(50), IN VendorName VARCHAR(200),
    IN GroupID INT, IN NatureID INT, IN Address VARCHAR(500), IN Pin VARCHAR(20), IN StateID INT, IN CityID INT,
    IN Mobile VARCHAR(50), IN Mobile2 VARCHAR(50), IN Email VARCHAR(200), IN GSTIN VARCHAR(50), IN PANNo VARCHAR(50), IN DLNo VARCHAR(50),
    IN CrLimit INT, IN Opening INT, IN Discount DECIMAL(10,2), IN `Type` VARCHAR(50), IN PayMode VARCHAR(50), IN IsLock INT, IN LoginId INT)
BEGIN
    INSERT INTO tbVendor (Category, VendorCode, VendorName, GroupID, NatureID, Address, Pin, StateID, CityID, Mobile, Mobile2, Email,
                          GSTIN, PANNo, DLNo, CrLimit, Opening, Discount, `Type`, PayMode, IsLock, IsDeleted, LoginID)
    VALUES (IFNULL(Category, ''), VendorCode, IFNULL(VendorName, ''), IFNULL(GroupID, 0), IFNULL(NatureID, 0), IFNULL(Address, ''),
            IFNULL(Pin, ''), IFNULL(StateID, 0), IFNULL(CityID, 0), IFNULL(Mobile, ''), IFNULL(Mobile2, ''), IFNULL(Email, ''),
            IFNULL(GSTIN, ''), IFNULL(PANNo, ''), IFNULL(DLNo, ''), IFNULL(CrLimit, 0), IFNULL(Opening, 0), IFNULL(Discount, 0),
            IFNULL(`Type`, ''), IFNULL(PayMode, ''), IFNULL(IsLock, 0), 0, LoginId);
    SET VendorID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateVendor $$
CREATE PROCEDURE usp_MASTERS_UpdateVendor(IN VendorID INT, IN Category VARCHAR(50), IN VendorCode VARCHAR(50), IN VendorName VARCHAR(200),
    IN GroupID INT, IN NatureID INT, IN Address VARCHAR(500), IN Pin VARCHAR(20), IN StateID INT, IN CityID INT,
    IN Mobile VARCHAR(50), IN Mobile2 VARCHAR(50), IN Email VARCHAR(200), IN GSTIN VARCHAR(50), IN PANNo VARCHAR(50), IN DLNo VARCHAR(50),
    IN CrLimit INT, IN Opening INT, IN Discount DECIMAL(10,2), IN `Type` VARCHAR(50), IN PayMode VARCHAR(50), IN IsLock INT, IN LoginId INT)
BEGIN
    UPDATE tbVendor v SET v.Category = IFNULL(Category, ''), v.VendorCode = VendorCode, v.VendorName = IFNULL(VendorName, ''),
           v.GroupID = IFNULL(GroupID, 0), v.NatureID = IFNULL(NatureID, 0), v.Address = IFNULL(Address, ''), v.Pin = IFNULL(Pin, ''),
           v.StateID = IFNULL(StateID, 0), v.CityID = IFNULL(CityID, 0), v.Mobile = IFNULL(Mobile, ''), v.Mobile2 = IFNULL(Mobile2, ''),
           v.Email = IFNULL(Email, ''), v.GSTIN = IFNULL(GSTIN, ''), v.PANNo = IFNULL(PANNo, ''), v.DLNo = IFNULL(DLNo, ''),
           v.CrLimit = IFNULL(CrLimit, 0), v.Opening = IFNULL(Opening, 0), v.Discount = IFNULL(Discount, 0), v.`Type` = IFNULL(`Type`, ''),
           v.PayMode = IFNULL(PayMode, ''), v.IsLock = IFNULL(IsLock, 0), v.LoginID = LoginId
     WHERE v.VendorID = VendorID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteVendor $$
CREATE PROCEDURE usp_MASTERS_DeleteVendor(IN VendorID INT, IN LoginID INT)
BEGIN
    UPDATE tbVendor v SET v.IsDeleted = 1, v.LoginID = LoginID WHERE v.VendorID = VendorID;
END $$

-- ---------------------------------------------------------------- e-mail setups
DROP PROCEDURE IF EXISTS EmailSetup_GetList $$
CREATE PROCEDURE EmailSetup_GetList()
BEGIN
    SELECT e.EmailSetupID, e.EmailFor, e.ID, e.Signature, e.SignatureFile, e.Header, e.Footer, e.Report, e.Designation, e.RegNo,
           e.Authority, e.EmailID, e.`Password`, e.SMTP, e.Port, e.PrintOnEach, e.PrintOnLast, e.IsDefault, e.IsLock
      FROM tbEmailSetup e WHERE e.IsDeleted = 0 ORDER BY e.EmailFor, e.ID;
END $$

DROP PROCEDURE IF EXISTS EmailSetup_GetByID $$
CREATE PROCEDURE EmailSetup_GetByID(IN EmailSetupId INT)
BEGIN
    SELECT e.EmailSetupID, e.EmailFor, e.ID, e.Signature, e.SignatureFile, e.Header, e.Footer, e.Report, e.Designation, e.RegNo,
           e.Authority, e.EmailID, e.`Password`, e.SMTP, e.Port, e.PrintOnEach, e.PrintOnLast, e.IsDefault, e.IsLock
      FROM tbEmailSetup e WHERE e.EmailSetupID = EmailSetupId AND e.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetEmailSetupByEmailFor_ID $$
CREATE PROCEDURE usp_TRANSACTIONS_GetEmailSetupByEmailFor_ID(IN EmailFor VARCHAR(50), IN ID INT)
BEGIN
    SELECT e.EmailSetupID, e.EmailFor, e.ID, e.Signature, e.SignatureFile, e.Header, e.Footer, e.Report, e.Designation, e.RegNo,
           e.Authority, e.EmailID, e.`Password`, e.SMTP, e.Port, e.PrintOnEach, e.PrintOnLast, e.IsDefault, e.IsLock
      FROM tbEmailSetup e WHERE e.EmailFor = EmailFor AND e.ID = ID AND e.IsDeleted = 0 AND e.IsLock = 0;
END $$

-- Saving a setup as default clears the default flag of the other setups of the same EmailFor.
DROP PROCEDURE IF EXISTS EmailSetup_Insert $$
CREATE PROCEDURE EmailSetup_Insert(INOUT EmailSetupID INT, IN EmailFor VARCHAR(50), IN ID INT, IN Signature VARCHAR(500), IN SignatureFile LONGBLOB,
    IN Header TEXT, IN Footer TEXT, IN Report VARCHAR(200), IN Designation VARCHAR(200), IN RegNo VARCHAR(100), IN Authority VARCHAR(200),
    IN EmailID VARCHAR(200), IN `Password` VARCHAR(200), IN SMTP VARCHAR(200), IN Port VARCHAR(10), IN PrintOnEach INT, IN PrintOnLast INT,
    IN IsDefault INT, IN IsLock INT, IN LoginID INT)
BEGIN
    IF IFNULL(IsDefault, 0) <> 0 THEN
        UPDATE tbEmailSetup e SET e.IsDefault = 0 WHERE e.EmailFor = EmailFor;
    END IF;
    INSERT INTO tbEmailSetup (EmailFor, ID, Signature, SignatureFile, Header, Footer, Report, Designation, RegNo, Authority, EmailID,
                              `Password`, SMTP, Port, PrintOnEach, PrintOnLast, IsDefault, IsLock, IsDeleted, LoginID)
    VALUES (EmailFor, IFNULL(ID, 0), IFNULL(Signature, ''), IFNULL(SignatureFile, ''), Header, Footer, Report, Designation, RegNo, Authority,
            IFNULL(EmailID, ''), IFNULL(`Password`, ''), IFNULL(SMTP, ''), IFNULL(Port, ''), IFNULL(PrintOnEach, 0), IFNULL(PrintOnLast, 0),
            IFNULL(IsDefault, 0), IFNULL(IsLock, 0), 0, LoginID);
    SET EmailSetupID = LAST_INSERT_ID();
END $$

-- UpdateSignFile = 0 keeps the stored signature file.
DROP PROCEDURE IF EXISTS EmailSetup_Update $$
CREATE PROCEDURE EmailSetup_Update(IN EmailSetupID INT, IN EmailFor VARCHAR(50), IN ID INT, IN Signature VARCHAR(500), IN SignatureFile LONGBLOB,
    IN Header TEXT, IN Footer TEXT, IN Report VARCHAR(200), IN Designation VARCHAR(200), IN RegNo VARCHAR(100), IN Authority VARCHAR(200),
    IN EmailID VARCHAR(200), IN `Password` VARCHAR(200), IN SMTP VARCHAR(200), IN Port VARCHAR(10), IN PrintOnEach INT, IN PrintOnLast INT,
    IN IsDefault INT, IN IsLock INT, IN LoginID INT, IN UpdateSignFile INT)
BEGIN
    IF IFNULL(IsDefault, 0) <> 0 THEN
        UPDATE tbEmailSetup e SET e.IsDefault = 0 WHERE e.EmailFor = EmailFor AND e.EmailSetupID <> EmailSetupID;
    END IF;
    UPDATE tbEmailSetup e SET e.EmailFor = EmailFor, e.ID = IFNULL(ID, 0), e.Signature = IFNULL(Signature, ''),
           e.SignatureFile = IF(IFNULL(UpdateSignFile, 0) <> 0, IFNULL(SignatureFile, ''), e.SignatureFile),
           e.Header = Header, e.Footer = Footer, e.Report = Report, e.Designation = Designation, e.RegNo = RegNo, e.Authority = Authority,
           e.EmailID = IFNULL(EmailID, ''), e.`Password` = IFNULL(`Password`, ''), e.SMTP = IFNULL(SMTP, ''), e.Port = IFNULL(Port, ''),
           e.PrintOnEach = IFNULL(PrintOnEach, 0), e.PrintOnLast = IFNULL(PrintOnLast, 0), e.IsDefault = IFNULL(IsDefault, 0),
           e.IsLock = IFNULL(IsLock, 0), e.LoginID = LoginID
     WHERE e.EmailSetupID = EmailSetupID;
END $$

DROP PROCEDURE IF EXISTS EmailSetup_Delete $$
CREATE PROCEDURE EmailSetup_Delete(IN EmailSetupID INT, IN LoginID INT)
BEGIN
    UPDATE tbEmailSetup e SET e.IsDeleted = 1, e.LoginID = LoginID WHERE e.EmailSetupID = EmailSetupID;
END $$

-- ---------------------------------------------------------------- SMS gateways (SMSSetting)
DROP PROCEDURE IF EXISTS SMSSetting_GetList $$
CREATE PROCEDURE SMSSetting_GetList()
BEGIN
    SELECT s.SMSSettingID, s.SenderID, s.APIUserName, s.APIPassword, s.URL, s.URLParameter, s.SuccessCode, s.PSplit,
           s.IsDefault, s.IsLock, s.IsFirmName
      FROM tbSMSSetting s WHERE s.IsDeleted = 0 ORDER BY s.SenderID;
END $$

DROP PROCEDURE IF EXISTS SMSSetting_GetByID $$
CREATE PROCEDURE SMSSetting_GetByID(IN SMSSettingID INT)
BEGIN
    SELECT s.SMSSettingID, s.SenderID, s.APIUserName, s.APIPassword, s.URL, s.URLParameter, s.SuccessCode, s.PSplit,
           s.IsDefault, s.IsLock, s.IsFirmName
      FROM tbSMSSetting s WHERE s.SMSSettingID = SMSSettingID AND s.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS SMSSetting_GetDefault $$
CREATE PROCEDURE SMSSetting_GetDefault()
BEGIN
    SELECT s.SMSSettingID, s.SenderID, s.APIUserName, s.APIPassword, s.URL, s.URLParameter, s.SuccessCode, s.PSplit,
           s.IsDefault, s.IsLock, s.IsFirmName
      FROM tbSMSSetting s WHERE s.IsDefault = 1 AND s.IsLock = 0 AND s.IsDeleted = 0 ORDER BY s.SMSSettingID LIMIT 1;
END $$

-- The number of other sender IDs already marked default.
DROP PROCEDURE IF EXISTS SMSSetting_CheckDefaultSenderID $$
CREATE PROCEDURE SMSSetting_CheckDefaultSenderID(IN SMSSettingID INT, INOUT ResultId INT)
BEGIN
    SELECT COUNT(*) INTO ResultId FROM tbSMSSetting s
     WHERE s.IsDefault = 1 AND s.IsDeleted = 0 AND s.SMSSettingID <> IFNULL(SMSSettingID, 0);
    SELECT ResultId AS ResultId;
END $$

-- One default sender: saving a setting as default clears the flag on the others.
DROP PROCEDURE IF EXISTS SMSSetting_Insert $$
CREATE PROCEDURE SMSSetting_Insert(INOUT SMSSettingID INT, IN SenderID VARCHAR(50), IN APIUserName VARCHAR(200), IN APIPassword VARCHAR(200),
    IN URL VARCHAR(1000), IN URLParameter VARCHAR(1000), IN SuccessCode VARCHAR(100), IN PSplit VARCHAR(20),
    IN IsDefault INT, IN IsLock INT, IN IsFirmName INT, IN LoginId INT)
BEGIN
    IF IFNULL(IsDefault, 0) <> 0 THEN
        UPDATE tbSMSSetting s SET s.IsDefault = 0 WHERE s.IsDefault = 1;
    END IF;
    INSERT INTO tbSMSSetting (SenderID, APIUserName, APIPassword, URL, URLParameter, SuccessCode, PSplit, IsDefault, IsLock, IsFirmName, IsDeleted, LoginID)
    VALUES (SenderID, IFNULL(APIUserName, ''), IFNULL(APIPassword, ''), IFNULL(URL, ''), IFNULL(URLParameter, ''), IFNULL(SuccessCode, ''),
            IFNULL(PSplit, ''), IFNULL(IsDefault, 0) <> 0, IFNULL(IsLock, 0) <> 0, IFNULL(IsFirmName, 0) <> 0, 0, LoginId);
    SET SMSSettingID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS SMSSetting_Update $$
CREATE PROCEDURE SMSSetting_Update(IN SMSSettingID INT, IN SenderID VARCHAR(50), IN APIUserName VARCHAR(200), IN APIPassword VARCHAR(200),
    IN URL VARCHAR(1000), IN URLParameter VARCHAR(1000), IN SuccessCode VARCHAR(100), IN PSplit VARCHAR(20),
    IN IsDefault INT, IN IsLock INT, IN IsFirmName INT, IN LoginId INT)
BEGIN
    IF IFNULL(IsDefault, 0) <> 0 THEN
        UPDATE tbSMSSetting s SET s.IsDefault = 0 WHERE s.SMSSettingID <> SMSSettingID;
    END IF;
    UPDATE tbSMSSetting s SET s.SenderID = SenderID, s.APIUserName = IFNULL(APIUserName, ''), s.APIPassword = IFNULL(APIPassword, ''),
           s.URL = IFNULL(URL, ''), s.URLParameter = IFNULL(URLParameter, ''), s.SuccessCode = IFNULL(SuccessCode, ''),
           s.PSplit = IFNULL(PSplit, ''), s.IsDefault = IFNULL(IsDefault, 0) <> 0, s.IsLock = IFNULL(IsLock, 0) <> 0,
           s.IsFirmName = IFNULL(IsFirmName, 0) <> 0, s.LoginID = LoginId
     WHERE s.SMSSettingID = SMSSettingID;
END $$

DROP PROCEDURE IF EXISTS SMSSetting_Delete $$
CREATE PROCEDURE SMSSetting_Delete(IN SMSSettingID INT, IN LoginID INT)
BEGIN
    UPDATE tbSMSSetting s SET s.IsDeleted = 1, s.IsDefault = 0, s.LoginID = LoginID WHERE s.SMSSettingID = SMSSettingID;
END $$

-- ---------------------------------------------------------------- SMS templates (SMSSetup)
DROP PROCEDURE IF EXISTS SMSSetup_GetList $$
CREATE PROCEDURE SMSSetup_GetList()
BEGIN
    SELECT s.SMSSetupID, s.SMSType, s.SMSTo, s.Body, s.Prefix, s.Suffix, s.IsLock
      FROM tbSMSSetup s WHERE s.IsDeleted = 0 ORDER BY s.SMSType, s.SMSTo;
END $$

DROP PROCEDURE IF EXISTS SMSSetup_GetByID $$
CREATE PROCEDURE SMSSetup_GetByID(IN SMSSetupID INT)
BEGIN
    SELECT s.SMSSetupID, s.SMSType, s.SMSTo, s.Body, s.Prefix, s.Suffix, s.IsLock
      FROM tbSMSSetup s WHERE s.SMSSetupID = SMSSetupID AND s.IsDeleted = 0;
END $$

-- Record = how many other templates have this type and recipient.
DROP PROCEDURE IF EXISTS SMSSetup_CheckIsExist $$
CREATE PROCEDURE SMSSetup_CheckIsExist(IN SMSType VARCHAR(50), IN SMSTo VARCHAR(50), IN SMSSetupID INT)
BEGIN
    SELECT COUNT(*) AS Record FROM tbSMSSetup s
     WHERE s.SMSType = SMSType AND s.SMSTo = SMSTo AND s.IsDeleted = 0 AND s.SMSSetupID <> IFNULL(SMSSetupID, 0);
END $$

DROP PROCEDURE IF EXISTS SMSSetup_CheckDefaultSenderID $$
CREATE PROCEDURE SMSSetup_CheckDefaultSenderID(IN SMSSetupID INT, INOUT ResultId INT)
BEGIN
    SELECT COUNT(*) INTO ResultId FROM tbSMSSetting s WHERE s.IsDefault = 1 AND s.IsDeleted = 0;
    SELECT ResultId AS ResultId;
END $$

DROP PROCEDURE IF EXISTS GetSMSDetails $$
CREATE PROCEDURE GetSMSDetails()
BEGIN
    SELECT s.SMSSetupID, s.SMSType, s.SMSTo, s.Body, s.Prefix, s.Suffix, s.IsLock
      FROM tbSMSSetup s WHERE s.IsDeleted = 0 AND s.IsLock = 0 ORDER BY s.SMSSetupID;
END $$

DROP PROCEDURE IF EXISTS SMSSetup_Insert $$
CREATE PROCEDURE SMSSetup_Insert(INOUT SMSSetupID INT, IN SMSType VARCHAR(50), IN SMSTo VARCHAR(50), IN Body TEXT, IN Prefix VARCHAR(200),
    IN Suffix VARCHAR(200), IN IsLock INT, IN LoginId INT)
BEGIN
    INSERT INTO tbSMSSetup (SMSType, SMSTo, Body, Prefix, Suffix, IsLock, IsDeleted, LoginID)
    VALUES (SMSType, SMSTo, Body, Prefix, Suffix, IFNULL(IsLock, 0) <> 0, 0, LoginId);
    SET SMSSetupID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS SMSSetup_Update $$
CREATE PROCEDURE SMSSetup_Update(IN SMSSetupID INT, IN SMSType VARCHAR(50), IN SMSTo VARCHAR(50), IN Body TEXT, IN Prefix VARCHAR(200),
    IN Suffix VARCHAR(200), IN IsLock INT, IN LoginId INT)
BEGIN
    UPDATE tbSMSSetup s SET s.SMSType = SMSType, s.SMSTo = SMSTo, s.Body = Body, s.Prefix = Prefix, s.Suffix = Suffix,
           s.IsLock = IFNULL(IsLock, 0) <> 0, s.LoginID = LoginId
     WHERE s.SMSSetupID = SMSSetupID;
END $$

DROP PROCEDURE IF EXISTS SMSSetup_Delete $$
CREATE PROCEDURE SMSSetup_Delete(IN SMSSetupID INT, IN LoginID INT)
BEGIN
    UPDATE tbSMSSetup s SET s.IsDeleted = 1, s.LoginID = LoginID WHERE s.SMSSetupID = SMSSetupID;
END $$

-- ---------------------------------------------------------------- master lists (tbMaster / tbMasterDetail are the foundation's)
DROP PROCEDURE IF EXISTS usp_MASTERS_GetMasterList $$
CREATE PROCEDURE usp_MASTERS_GetMasterList()
BEGIN
    SELECT m.MasterID AS MasterListingID, m.Field, m.MasterName FROM tbMaster m ORDER BY m.MasterName;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetMasterDetailList $$
CREATE PROCEDURE usp_MASTERS_GetMasterDetailList(IN MasterListingID INT)
BEGIN
    SELECT d.MasterDetailID, m.MasterID AS MasterListingID, d.FieldValue
      FROM tbMasterDetail d JOIN tbMaster m ON m.Field = d.Field
     WHERE m.MasterID = MasterListingID AND d.IsDeleted = 0 ORDER BY d.SNo, d.FieldValue;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetMasterDetailByID $$
CREATE PROCEDURE usp_MASTERS_GetMasterDetailByID(IN MasterDetailID INT)
BEGIN
    SELECT d.MasterDetailID, IFNULL(d.MasterID, (SELECT m.MasterID FROM tbMaster m WHERE m.Field = d.Field LIMIT 1)) AS MasterListingID,
           d.FieldValue, fn_Masters1Bool(d.IsLock) AS IsLock
      FROM tbMasterDetail d WHERE d.MasterDetailID = MasterDetailID AND d.IsDeleted = 0;
END $$

-- The detail row carries its master's Field, which the lists by field (usp_MASTERS_GetMasterDetailListByField) read.
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertMasterDetail $$
CREATE PROCEDURE usp_MASTERS_InsertMasterDetail(INOUT MasterDetailID INT, IN MasterListingID INT, IN FieldValue VARCHAR(200), IN IsLock INT, IN LoginID INT)
BEGIN
    INSERT INTO tbMasterDetail (MasterID, Field, FieldValue, SNo, IsLock, IsDeleted, LoginID)
    SELECT m.MasterID, m.Field, FieldValue,
           (SELECT IFNULL(MAX(d.SNo), 0) + 1 FROM tbMasterDetail d WHERE d.Field = m.Field), IFNULL(IsLock, 0), 0, LoginID
      FROM tbMaster m WHERE m.MasterID = MasterListingID;
    SET MasterDetailID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateMasterDetail $$
CREATE PROCEDURE usp_MASTERS_UpdateMasterDetail(IN MasterDetailID INT, IN MasterListingID INT, IN FieldValue VARCHAR(200), IN IsLock INT, IN LoginID INT)
BEGIN
    UPDATE tbMasterDetail d SET d.FieldValue = FieldValue, d.IsLock = IFNULL(IsLock, 0), d.LoginID = LoginID
     WHERE d.MasterDetailID = MasterDetailID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteMasterDetail $$
CREATE PROCEDURE usp_MASTERS_DeleteMasterDetail(IN MasterDetailID INT, IN LoginID INT)
BEGIN
    UPDATE tbMasterDetail d SET d.IsDeleted = 1, d.LoginID = LoginID WHERE d.MasterDetailID = MasterDetailID;
END $$

DELIMITER ;

-- ---------------------------------------------------------------- seed
INSERT INTO tbOwner (ID, CRNID, FirmCode, LabCode, FirmName, OwnerName, Designation, Phone1, Mobile1, Address, State, City, EmailId, Website, TagLine)
VALUES (1, 'CRN001', 'OBN', 'OBN', 'ObneLix Hospital', 'ObneLix Admin', 'Director', '0522-000000', '9000000000',
        'Main Road', 1, 1, 'info@obnelix.local', 'obnelix.local', 'Care that counts');

INSERT INTO tbBillType (BillTypeId, BillName, BPrefix, IsBSuffix, BCounter, BFormat, BCounterType, RPrefix, IsRSuffix, RCounter, RFormat)
VALUES (1, 'General', 'B', 0, 1, 'PREFIX/COUNTER', 'Continue', 'R', 0, 1, 'PREFIX/COUNTER');

INSERT INTO tbHSNMaster (HSNID, HSN, SName, SGST, CGST, IGST, HSNType) VALUES (1, '3004', 'Medicaments', 6, 6, 12, 'Goods');
INSERT INTO tbSalt (SaltID, SaltName) VALUES (1, 'Paracetamol');
INSERT INTO tbSaltMaster (SaltID, Salt, Drug, ScheduleH, ScheduleH1, Narcotic) VALUES (1, 'Paracetamol', 'Analgesic', 'No', 'No', 'No');
INSERT INTO tbSample (SampleId, SampleName) VALUES (1, 'Blood'), (2, 'Urine');
INSERT INTO tbPanel (PanelId, PanelCode, PanelName) VALUES (1, 'GEN', 'General');
INSERT INTO tbCompliment (ComplimentID, CompCategory, CompType, CompValue) VALUES (1, 'Staff', '%', 10);
INSERT INTO tbCompany (CompanyID, CompanyType) VALUES (1, 'General Pharma');
INSERT INTO tbVendor (VendorID, VendorCode, VendorName, StateID, CityID) VALUES (1, 'V1', 'General Supplier', 1, 1);

INSERT INTO tbComboList (ComboGp, ComboItem, SortId) VALUES
 ('ComplimentType', '%', 1), ('ComplimentType', 'Amount', 2),
 ('VendorGroup', 'Sundry Creditors', 1), ('VendorGroup', 'Sundry Debtors', 2),
 ('VendorCategory', 'Supplier', 1), ('VendorCategory', 'Customer', 2),
 ('VendorNature', 'Wholesaler', 1), ('VendorNature', 'Retailer', 2), ('VendorNature', 'Manufacturer', 3),
 ('SMSType', 'Registration', 1), ('SMSType', 'Bill', 2), ('SMSType', 'Report', 3),
 ('SMSTo', 'Patient', 1), ('SMSTo', 'Doctor', 2);
-- Paymode is shared with the transaction screens: added only when no other area added it first.
INSERT INTO tbComboList (ComboGp, ComboItem, SortId)
SELECT x.ComboGp, x.ComboItem, x.SortId FROM (SELECT 'Paymode' AS ComboGp, 'Cash' AS ComboItem, 1 AS SortId
      UNION ALL SELECT 'Paymode', 'Cheque', 2 UNION ALL SELECT 'Paymode', 'Card', 3) x
 WHERE NOT EXISTS (SELECT 1 FROM tbComboList c WHERE c.ComboGp = 'Paymode');

-- The master lists the Master List screen edits (one per field the screens read by GetMasterDetailList).
INSERT INTO tbMaster (MasterName, Field)
SELECT x.F, x.F FROM (
          SELECT 'ApprovedBy' AS F UNION ALL SELECT 'Area' UNION ALL SELECT 'Bank' UNION ALL SELECT 'CaseType'
UNION ALL SELECT 'Chief Complaint' UNION ALL SELECT 'DischargeStatus' UNION ALL SELECT 'DiscountBy'
UNION ALL SELECT 'Doctor Designation' UNION ALL SELECT 'Doctor Speciality' UNION ALL SELECT 'Doctor Type'
UNION ALL SELECT 'Employee Type' UNION ALL SELECT 'ExtraBy' UNION ALL SELECT 'InsuranceCompany'
UNION ALL SELECT 'Medicine Company' UNION ALL SELECT 'Medicine Type' UNION ALL SELECT 'OPD Diagnosis'
UNION ALL SELECT 'Occupation' UNION ALL SELECT 'Past History' UNION ALL SELECT 'PoliceStation' UNION ALL SELECT 'Reason'
UNION ALL SELECT 'ReferenceBy' UNION ALL SELECT 'RefundBy' UNION ALL SELECT 'Relation' UNION ALL SELECT 'Religion') x
 WHERE NOT EXISTS (SELECT 1 FROM tbMaster m WHERE m.Field = x.F);
