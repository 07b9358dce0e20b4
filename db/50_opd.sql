-- OPD and patients: patients, OPD visits, receipts, refunds, prescriptions, OPD procedures.
-- Also the shared patient / receipt procedures that OPD, OPDProcedure, Diagnostic, MedicineBilling and IPD call:
-- each declares the union of the parameters of all its callers in the repo.

-- ---------------------------------------------------------------- tables
CREATE TABLE IF NOT EXISTS tbPatient (
  PID INT AUTO_INCREMENT PRIMARY KEY,
  Dated DATETIME NULL,
  RTime DATETIME NULL,
  PRN VARCHAR(30) NOT NULL DEFAULT '',
  PInitial VARCHAR(20) NOT NULL DEFAULT '',
  PatientName VARCHAR(150) NOT NULL DEFAULT '',
  Sex VARCHAR(20) NOT NULL DEFAULT '',
  RegType VARCHAR(50) NOT NULL DEFAULT '',
  AgeY VARCHAR(10) NOT NULL DEFAULT '0',
  AgeM VARCHAR(10) NOT NULL DEFAULT '0',
  AgeD VARCHAR(10) NOT NULL DEFAULT '0',
  DOB DATETIME NULL,
  Mobile1 VARCHAR(30) NOT NULL DEFAULT '',
  Mobile2 VARCHAR(30) NOT NULL DEFAULT '',
  Address VARCHAR(500) NOT NULL DEFAULT '',
  StateID INT NOT NULL DEFAULT 0,
  CityID INT NOT NULL DEFAULT 0,
  AreaID VARCHAR(50) NOT NULL DEFAULT '',
  EmailID VARCHAR(150) NOT NULL DEFAULT '',
  PanelID VARCHAR(20) NOT NULL DEFAULT '0',
  FileNo VARCHAR(50) NOT NULL DEFAULT '',
  G1Initial VARCHAR(20) NOT NULL DEFAULT '',
  G1Name VARCHAR(150) NOT NULL DEFAULT '',
  G2Initial VARCHAR(20) NOT NULL DEFAULT '',
  G2Name VARCHAR(150) NOT NULL DEFAULT '',
  Occupation VARCHAR(100) NOT NULL DEFAULT '',
  ReligionId VARCHAR(20) NOT NULL DEFAULT '',
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  SessionID INT NOT NULL DEFAULT 0,
  LoginID INT NOT NULL DEFAULT 0,
  UpdateFrom VARCHAR(50) NULL,
  ModifiedBy INT NULL,
  ModifiedOn DATETIME NULL,
  KEY ix_tbPatient_PRN (PRN)
);

CREATE TABLE IF NOT EXISTS tbOPD (
  OPDID INT AUTO_INCREMENT PRIMARY KEY,
  OPDType VARCHAR(30) NOT NULL DEFAULT '',
  OPDNo INT NOT NULL DEFAULT 0,
  OPDDate DATETIME NULL,
  OPDTime DATETIME NULL,
  PID INT NOT NULL DEFAULT 0,
  PNo INT NOT NULL DEFAULT 0,
  AgeY INT NOT NULL DEFAULT 0,
  AgeM INT NOT NULL DEFAULT 0,
  AgeD INT NOT NULL DEFAULT 0,
  DiseaseID INT NOT NULL DEFAULT 0,
  DoctorID INT NOT NULL DEFAULT 0,
  ProID INT NOT NULL DEFAULT 0,
  RefID INT NOT NULL DEFAULT 0,
  Weight VARCHAR(20) NOT NULL DEFAULT '',
  BP VARCHAR(20) NOT NULL DEFAULT '',
  Temprature VARCHAR(20) NOT NULL DEFAULT '',
  Pulse VARCHAR(20) NOT NULL DEFAULT '',
  IsPrint TINYINT(1) NOT NULL DEFAULT 0,
  ChiefComplaint VARCHAR(1000) NOT NULL DEFAULT '',
  FeeType VARCHAR(50) NOT NULL DEFAULT '',
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  DisBy INT NOT NULL DEFAULT 0,
  DisPer DECIMAL(18,2) NOT NULL DEFAULT 0,
  DisAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  ExtraByID INT NOT NULL DEFAULT 0,
  ExtraAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsPaid TINYINT(1) NOT NULL DEFAULT 0,
  PayMode VARCHAR(30) NOT NULL DEFAULT '',
  SessionID INT NOT NULL DEFAULT 0,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  ValidTill DATETIME NULL, -- the visit's card is valid until this date (ValidDate + validity days)
  ValidDate DATETIME NULL,
  DrCounter INT NOT NULL DEFAULT 0,
  BillTypeID INT NOT NULL DEFAULT 0,
  ReceiptID INT NOT NULL DEFAULT 0,
  IsCancel TINYINT(1) NOT NULL DEFAULT 0,
  CancelRemark VARCHAR(500) NULL,
  CancelBy INT NULL,
  CancelDate DATETIME NULL,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  LoginID INT NOT NULL DEFAULT 0,
  ModifiedBy INT NULL,
  KEY ix_tbOPD_PID (PID),
  KEY ix_tbOPD_Date (OPDDate)
);

CREATE TABLE IF NOT EXISTS tbReceipt (
  ReceiptID INT AUTO_INCREMENT PRIMARY KEY,
  BillTypeID INT NOT NULL DEFAULT 0,
  ReceiptKey INT NOT NULL DEFAULT 0,
  ReceiptNo VARCHAR(30) NOT NULL DEFAULT '',
  SlipNo INT NOT NULL DEFAULT 0,
  ReceiptDate DATETIME NULL,
  ReceiptTime DATETIME NULL,
  ReceiptType VARCHAR(50) NOT NULL DEFAULT '',
  EntryMode VARCHAR(20) NOT NULL DEFAULT '',
  DeptID INT NOT NULL DEFAULT 0,
  RegID INT NOT NULL DEFAULT 0,
  Payable DECIMAL(18,2) NOT NULL DEFAULT 0,
  Paid DECIMAL(18,2) NOT NULL DEFAULT 0,
  Balance DECIMAL(18,2) NOT NULL DEFAULT 0,
  PayMode VARCHAR(30) NOT NULL DEFAULT '',
  RefNo VARCHAR(50) NOT NULL DEFAULT '',
  RefDate DATETIME NULL,
  RefAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  BankId INT NOT NULL DEFAULT 0,
  Branch VARCHAR(100) NOT NULL DEFAULT '',
  SessionID INT NOT NULL DEFAULT 0,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsCancel TINYINT(1) NOT NULL DEFAULT 0,
  CancelBy INT NOT NULL DEFAULT 0,
  CancelRemark VARCHAR(500) NOT NULL DEFAULT '',
  CancelDate DATETIME NULL,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  LoginID INT NOT NULL DEFAULT 0,
  ModifiedBy INT NULL,
  KEY ix_tbReceipt_Reg (RegID, ReceiptType)
);

-- log of saves (OPDProcedure, Diagnostic, MedicineBilling call usp_TRANSACTIONS_InsertLogEvent)
CREATE TABLE IF NOT EXISTS tbLogEvent (
  LogID INT AUTO_INCREMENT PRIMARY KEY,
  FormID INT NULL,
  ButtonID VARCHAR(50) NULL,
  RegID INT NULL,
  RegNo VARCHAR(50) NULL,
  SessionID INT NULL,
  LoginID INT NULL,
  LogDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- diseases offered by the OPD screen (only OPD reads them)
CREATE TABLE IF NOT EXISTS tbDisease (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(150) NOT NULL DEFAULT '',
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

-- prescriptions (OPDPrescription)
CREATE TABLE IF NOT EXISTS tbOPDPrescription (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  PID INT NOT NULL DEFAULT 0,
  UHID VARCHAR(30) NOT NULL DEFAULT '',
  OPDID INT NOT NULL DEFAULT 0,
  Dated DATETIME NULL,
  ChiefComplaint TEXT NULL, PhysicalFinding TEXT NULL, PastHistory TEXT NULL, Diagnose TEXT NULL,
  Investigation TEXT NULL, Medicine TEXT NULL, Note TEXT NULL,
  PresValidTill DATETIME NULL,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  LoginID INT NOT NULL DEFAULT 0,
  ModifiedBy INT NULL
);

-- OPD procedures (OPDProcedure): the bill, its tests, and one registration number per department
CREATE TABLE IF NOT EXISTS tbOPDProcedure (
  OPDProcedureID INT AUTO_INCREMENT PRIMARY KEY,
  OPDProcedureDate DATETIME NULL, OPDProcedureTime DATETIME NULL,
  BillTypeID INT NOT NULL DEFAULT 0, SessionID INT NOT NULL DEFAULT 0,
  RegNo BIGINT NOT NULL DEFAULT 0, RecordNo VARCHAR(30) NOT NULL DEFAULT '', Barcode BIGINT NOT NULL DEFAULT 0,
  PatientID INT NOT NULL DEFAULT 0,
  OPDProcedureAgeY INT NOT NULL DEFAULT 0, OPDProcedureAgeM INT NOT NULL DEFAULT 0, OPDProcedureAgeD INT NOT NULL DEFAULT 0,
  OPDProcedureType VARCHAR(30) NOT NULL DEFAULT '', DoctorID INT NOT NULL DEFAULT 0, ProID INT NOT NULL DEFAULT 0,
  PatientType VARCHAR(30) NOT NULL DEFAULT '', SampleID INT NOT NULL DEFAULT 0, SampleFrom VARCHAR(100) NOT NULL DEFAULT '',
  PanelID INT NOT NULL DEFAULT 0, FileNo VARCHAR(50) NOT NULL DEFAULT '', AccountForID INT NOT NULL DEFAULT 0,
  Charges DECIMAL(18,2) NOT NULL DEFAULT 0, TestList VARCHAR(2000) NOT NULL DEFAULT '', Remark VARCHAR(500) NOT NULL DEFAULT '',
  OPDProcedureAmount DECIMAL(18,2) NOT NULL DEFAULT 0, DisByID INT NOT NULL DEFAULT 0, DisPer DECIMAL(18,2) NOT NULL DEFAULT 0,
  DisAmt DECIMAL(18,2) NOT NULL DEFAULT 0, ExtraByID INT NOT NULL DEFAULT 0, ExtraAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsPaid TINYINT(1) NOT NULL DEFAULT 0, Paymode VARCHAR(30) NOT NULL DEFAULT '',
  IsSMS TINYINT(1) NOT NULL DEFAULT 0, IsEmail TINYINT(1) NOT NULL DEFAULT 0, IsPost TINYINT(1) NOT NULL DEFAULT 0,
  IsInsta TINYINT(1) NOT NULL DEFAULT 0, IsPrint TINYINT(1) NOT NULL DEFAULT 0,
  IsCancel TINYINT(1) NOT NULL DEFAULT 0, CancelRemark VARCHAR(500) NOT NULL DEFAULT '', CancelByID INT NOT NULL DEFAULT 0,
  IsDrAcc TINYINT(1) NOT NULL DEFAULT 0, DrAmt DECIMAL(18,2) NOT NULL DEFAULT 0, RegType INT NOT NULL DEFAULT 0,
  RegID INT NOT NULL DEFAULT 0, ValidateByID INT NOT NULL DEFAULT 0, LoginID INT NOT NULL DEFAULT 0, ModifiedBy INT NULL
);

CREATE TABLE IF NOT EXISTS tbOPDProcedureItem (
  OPDProcedureItemID INT AUTO_INCREMENT PRIMARY KEY,
  OPDProcedureID INT NOT NULL, PItemOrder INT NOT NULL DEFAULT 0, TestID INT NOT NULL DEFAULT 0,
  TestRate DECIMAL(18,2) NOT NULL DEFAULT 0, Qty INT NOT NULL DEFAULT 1, TestAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  DeliveryDate DATETIME NULL, OutsourceLabID INT NOT NULL DEFAULT 0, DeptID INT NOT NULL DEFAULT 0,
  KEY ix_tbOPDProcedureItem (OPDProcedureID)
);

CREATE TABLE IF NOT EXISTS tbOPDProcedureDeptReg (
  DeptRegID INT AUTO_INCREMENT PRIMARY KEY,
  Dated DATETIME NULL, DeptID INT NOT NULL DEFAULT 0, OPDProcedureID INT NOT NULL DEFAULT 0,
  DeptRegNo INT NOT NULL DEFAULT 0, SessionID INT NOT NULL DEFAULT 0, IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

-- refunds (Refund)
CREATE TABLE IF NOT EXISTS tbRefund (
  RefundID INT AUTO_INCREMENT PRIMARY KEY,
  RefundNo INT NOT NULL DEFAULT 0, RefundDate DATETIME NULL, RefundTime DATETIME NULL,
  BillTypeID INT NOT NULL DEFAULT 0, EntryMode VARCHAR(20) NOT NULL DEFAULT '', RegNo VARCHAR(30) NOT NULL DEFAULT '',
  DeptID INT NOT NULL DEFAULT 0, RegID INT NOT NULL DEFAULT 0, RefundAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  NetRefundable DECIMAL(18,2) NOT NULL DEFAULT 0, PayMode VARCHAR(30) NOT NULL DEFAULT '', Reason VARCHAR(200) NOT NULL DEFAULT '',
  Detail VARCHAR(500) NOT NULL DEFAULT '', Remark VARCHAR(500) NOT NULL DEFAULT '', ApprovedBy VARCHAR(100) NOT NULL DEFAULT '',
  RefundBy VARCHAR(100) NOT NULL DEFAULT '', SessionID INT NOT NULL DEFAULT 0, RefNo VARCHAR(50) NOT NULL DEFAULT '',
  RefDate DATETIME NULL, Branch VARCHAR(100) NOT NULL DEFAULT '', RefID INT NOT NULL DEFAULT 0,
  IsCancel TINYINT(1) NOT NULL DEFAULT 0, CancelRemark VARCHAR(500) NOT NULL DEFAULT '', CancelBy INT NOT NULL DEFAULT 0,
  CancelDate DATETIME NULL, LoginID INT NOT NULL DEFAULT 0
);

DELIMITER $$
-- ---------------------------------------------------------------- shared patient / receipt procedures
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_InsertPatient $$
CREATE PROCEDURE usp_TRANSACTIONS_InsertPatient(
  INOUT PID INT, IN PRN VARCHAR(30), IN Dated DATETIME, IN RTime VARCHAR(60),
  IN PInitial VARCHAR(20), IN PatientName VARCHAR(150), IN Sex VARCHAR(20), IN RegType VARCHAR(50),
  IN AgeY VARCHAR(10), IN AgeM VARCHAR(10), IN AgeD VARCHAR(10), IN DOB DATETIME,
  IN Mobile1 VARCHAR(30), IN Mobile2 VARCHAR(30), IN Address VARCHAR(500), IN StateID INT, IN CityID INT,
  IN AreaID VARCHAR(50), IN EmailID VARCHAR(150), IN PanelID VARCHAR(20), IN FileNo VARCHAR(50),
  IN G1Initial VARCHAR(20), IN G1Name VARCHAR(150), IN G2Initial VARCHAR(20), IN G2Name VARCHAR(150),
  IN Occupation VARCHAR(100), IN ReligionId VARCHAR(20), IN IsLock TINYINT(1), IN LoginID INT, IN SessionID INT)
BEGIN
  DECLARE vPRN VARCHAR(30);
  SET vPRN = IFNULL(PRN, '');
  IF vPRN = '' OR vPRN = '0' OR EXISTS (SELECT 1 FROM tbPatient x WHERE x.PRN = vPRN) THEN
    SELECT CAST(IFNULL(MAX(CAST(x.PRN AS UNSIGNED)), 0) + 1 AS CHAR) INTO vPRN FROM tbPatient x WHERE x.PRN REGEXP '^[0-9]+$';
  END IF;
  INSERT INTO tbPatient (Dated, RTime, PRN, PInitial, PatientName, Sex, RegType, AgeY, AgeM, AgeD, DOB, Mobile1, Mobile2,
    Address, StateID, CityID, AreaID, EmailID, PanelID, FileNo, G1Initial, G1Name, G2Initial, G2Name, Occupation, ReligionId,
    IsLock, IsDeleted, SessionID, LoginID)
  VALUES (IFNULL(Dated, CURDATE()), TIMESTAMP(DATE(IFNULL(Dated, CURDATE())), fn_TextTime(RTime)), vPRN, IFNULL(PInitial, ''),
    IFNULL(PatientName, ''), IFNULL(Sex, ''), IFNULL(RegType, ''), IFNULL(AgeY, '0'), IFNULL(AgeM, '0'), IFNULL(AgeD, '0'), DOB,
    IFNULL(Mobile1, ''), IFNULL(Mobile2, ''), IFNULL(Address, ''), IFNULL(StateID, 0), IFNULL(CityID, 0), IFNULL(AreaID, ''),
    IFNULL(EmailID, ''), IFNULL(PanelID, '0'), IFNULL(FileNo, ''), IFNULL(G1Initial, ''), IFNULL(G1Name, ''),
    IFNULL(G2Initial, ''), IFNULL(G2Name, ''), IFNULL(Occupation, ''), IFNULL(ReligionId, ''), IFNULL(IsLock, 0), 0,
    IFNULL(SessionID, 0), IFNULL(LoginID, 0));
  SET PID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_UpdatePatient $$
CREATE PROCEDURE usp_TRANSACTIONS_UpdatePatient(
  IN PID INT, IN PInitial VARCHAR(20), IN PatientName VARCHAR(150), IN Sex VARCHAR(20), IN RegType VARCHAR(50),
  IN AgeY VARCHAR(10), IN AgeM VARCHAR(10), IN AgeD VARCHAR(10), IN DOB DATETIME,
  IN Mobile1 VARCHAR(30), IN Mobile2 VARCHAR(30), IN Address VARCHAR(500), IN StateID INT, IN CityID INT,
  IN AreaID VARCHAR(50), IN EmailID VARCHAR(150), IN PanelID VARCHAR(20), IN FileNo VARCHAR(50),
  IN G1Initial VARCHAR(20), IN G1Name VARCHAR(150), IN G2Initial VARCHAR(20), IN G2Name VARCHAR(150),
  IN Occupation VARCHAR(100), IN ReligionId VARCHAR(20), IN IsLock TINYINT(1), IN LoginID INT, IN UpdateFrom VARCHAR(50))
BEGIN
  UPDATE tbPatient p SET
    p.PInitial = IFNULL(PInitial, p.PInitial), p.PatientName = IFNULL(PatientName, p.PatientName), p.Sex = IFNULL(Sex, p.Sex),
    p.RegType = IFNULL(RegType, p.RegType), p.AgeY = IFNULL(AgeY, p.AgeY), p.AgeM = IFNULL(AgeM, p.AgeM), p.AgeD = IFNULL(AgeD, p.AgeD),
    p.DOB = IFNULL(DOB, p.DOB), p.Mobile1 = IFNULL(Mobile1, p.Mobile1), p.Mobile2 = IFNULL(Mobile2, p.Mobile2),
    p.Address = IFNULL(Address, p.Address), p.StateID = IFNULL(StateID, p.StateID), p.CityID = IFNULL(CityID, p.CityID),
    p.AreaID = IFNULL(AreaID, p.AreaID), p.EmailID = IFNULL(EmailID, p.EmailID), p.PanelID = IFNULL(PanelID, p.PanelID),
    p.FileNo = IFNULL(FileNo, p.FileNo), p.G1Initial = IFNULL(G1Initial, p.G1Initial), p.G1Name = IFNULL(G1Name, p.G1Name),
    p.G2Initial = IFNULL(G2Initial, p.G2Initial), p.G2Name = IFNULL(G2Name, p.G2Name), p.Occupation = IFNULL(Occupation, p.Occupation),
    p.ReligionId = IFNULL(ReligionId, p.ReligionId), p.IsLock = IFNULL(IsLock, p.IsLock), p.UpdateFrom = UpdateFrom,
    p.ModifiedBy = LoginID, p.ModifiedOn = NOW()
  WHERE p.PID = PID;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetReceiptNo $$
CREATE PROCEDURE usp_TRANSACTIONS_GetReceiptNo(IN BillTypeID INT, IN SessionID INT, IN RDate DATETIME, IN ReceiptFor VARCHAR(50))
BEGIN
  -- one receipt book per bill type and financial year
  SELECT IFNULL(MAX(r.ReceiptKey), 0) + 1 AS ReceiptKey, CAST(IFNULL(MAX(r.ReceiptKey), 0) + 1 AS CHAR) AS ReceiptNo
  FROM tbReceipt r WHERE r.BillTypeID = IFNULL(BillTypeID, 0) AND r.SessionID = IFNULL(SessionID, 0);
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_ReceiptInsertReceipt $$
CREATE PROCEDURE usp_TRANSACTIONS_ReceiptInsertReceipt(
  INOUT ReceiptID INT, IN BillTypeID INT, IN ReceiptKey INT, IN ReceiptNo VARCHAR(30), IN SlipNo INT,
  IN ReceiptDate DATETIME, IN ReceiptTime VARCHAR(60), IN ReceiptType VARCHAR(50), IN EntryMode VARCHAR(20), IN DeptID INT,
  IN RegID INT, IN Payable DECIMAL(18,2), IN Paid DECIMAL(18,2), IN Balance DECIMAL(18,2), IN PayMode VARCHAR(30),
  IN RefNo VARCHAR(50), IN RefDate DATETIME, IN RefAmount DECIMAL(18,2), IN BankId INT, IN Branch VARCHAR(100),
  IN SessionID INT, IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  DECLARE vKey INT;
  DECLARE vNo VARCHAR(30);
  SET vKey = IFNULL(ReceiptKey, 0);
  SET vNo = IFNULL(ReceiptNo, '');
  -- a key missing or taken meanwhile gets the next one of its book
  IF vKey <= 0 OR EXISTS (SELECT 1 FROM tbReceipt x WHERE x.BillTypeID = IFNULL(BillTypeID, 0)
        AND x.SessionID = IFNULL(SessionID, 0) AND x.ReceiptKey = vKey) THEN
    SELECT IFNULL(MAX(x.ReceiptKey), 0) + 1 INTO vKey FROM tbReceipt x
      WHERE x.BillTypeID = IFNULL(BillTypeID, 0) AND x.SessionID = IFNULL(SessionID, 0);
    SET vNo = CAST(vKey AS CHAR);
  END IF;
  IF vNo = '' THEN SET vNo = CAST(vKey AS CHAR); END IF;
  INSERT INTO tbReceipt (BillTypeID, ReceiptKey, ReceiptNo, SlipNo, ReceiptDate, ReceiptTime, ReceiptType, EntryMode, DeptID,
    RegID, Payable, Paid, Balance, PayMode, RefNo, RefDate, RefAmount, BankId, Branch, SessionID, IsLock, LoginID)
  VALUES (IFNULL(BillTypeID, 0), vKey, vNo, IFNULL(SlipNo, 0), IFNULL(ReceiptDate, CURDATE()),
    TIMESTAMP(DATE(IFNULL(ReceiptDate, CURDATE())), fn_TextTime(ReceiptTime)), IFNULL(ReceiptType, ''), IFNULL(EntryMode, ''),
    IFNULL(DeptID, 0), IFNULL(RegID, 0), IFNULL(Payable, 0), IFNULL(Paid, 0), IFNULL(Balance, 0), IFNULL(PayMode, ''),
    IFNULL(RefNo, ''), RefDate, IFNULL(RefAmount, 0), IFNULL(BankId, 0), IFNULL(Branch, ''), IFNULL(SessionID, 0),
    IFNULL(IsLock, 0), IFNULL(LoginID, 0));
  SET ReceiptID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_UpdateReceipt $$
CREATE PROCEDURE usp_TRANSACTIONS_UpdateReceipt(
  IN ReceiptID INT, IN BillTypeID INT, IN ReceiptKey INT, IN ReceiptNo VARCHAR(30), IN SlipNo INT,
  IN ReceiptDate DATETIME, IN ReceiptTime VARCHAR(60), IN ReceiptType VARCHAR(50), IN EntryMode VARCHAR(20), IN DeptID INT,
  IN RegID INT, IN Payable DECIMAL(18,2), IN Paid DECIMAL(18,2), IN Balance DECIMAL(18,2), IN PayMode VARCHAR(30),
  IN RefNo VARCHAR(50), IN RefDate DATETIME, IN RefAmount DECIMAL(18,2), IN BankId INT, IN Branch VARCHAR(100),
  IN SessionID INT, IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  UPDATE tbReceipt r SET
    r.ReceiptType = IFNULL(ReceiptType, r.ReceiptType), r.EntryMode = IFNULL(EntryMode, r.EntryMode),
    r.DeptID = IF(IFNULL(DeptID, 0) = 0, r.DeptID, DeptID), r.RegID = IFNULL(RegID, r.RegID), r.Payable = IFNULL(Payable, r.Payable),
    r.Paid = IFNULL(Paid, r.Paid), r.Balance = IFNULL(Balance, r.Balance), r.PayMode = IFNULL(PayMode, r.PayMode),
    r.RefNo = IFNULL(RefNo, r.RefNo), r.RefDate = RefDate, r.RefAmount = IFNULL(RefAmount, r.RefAmount),
    r.BankId = IFNULL(BankId, r.BankId), r.Branch = IFNULL(Branch, r.Branch), r.IsLock = IFNULL(IsLock, r.IsLock),
    r.ModifiedBy = LoginID
  WHERE r.ReceiptID = ReceiptID;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_ReceiptCancelReceipt $$
CREATE PROCEDURE usp_TRANSACTIONS_ReceiptCancelReceipt(IN ReceiptID INT, IN CancelRemark VARCHAR(500), IN LoginID INT)
BEGIN
  UPDATE tbReceipt r SET r.IsCancel = 1, r.CancelRemark = IFNULL(CancelRemark, ''), r.CancelBy = IFNULL(LoginID, 0), r.CancelDate = NOW()
  WHERE r.ReceiptID = ReceiptID;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_InsertLogEvent $$
CREATE PROCEDURE usp_TRANSACTIONS_InsertLogEvent(IN FormID INT, IN ButtonID VARCHAR(50), IN LoginID INT, IN RegID INT,
  IN RegNo VARCHAR(50), IN SessionID INT)
BEGIN
  INSERT INTO tbLogEvent (FormID, ButtonID, RegID, RegNo, SessionID, LoginID) VALUES (FormID, ButtonID, RegID, RegNo, SessionID, LoginID);
END $$

DELIMITER ;

DELIMITER $$
-- ---------------------------------------------------------------- patients (PatientRegistration)
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetPatientList $$
CREATE PROCEDURE usp_TRANSACTIONS_GetPatientList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
  SELECT p.PID, p.Dated, p.PRN, p.PInitial, p.PatientName, p.Sex, p.RegType, p.AgeY, p.AgeM, p.AgeD, p.DOB, p.Mobile1, p.Mobile2,
         p.Address, p.StateID, p.CityID, p.AreaID, p.EmailID, p.PanelID, p.FileNo, p.G1Initial, p.G1Name, p.G2Initial, p.G2Name,
         p.IsLock, p.IsDeleted
  FROM tbPatient p
  WHERE p.IsDeleted = 0 AND DATE(p.Dated) BETWEEN DATE(FDate) AND DATE(TDate)
  ORDER BY p.PID DESC;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetAllPatientList $$
CREATE PROCEDURE usp_TRANSACTIONS_GetAllPatientList()
BEGIN
  SELECT p.PID, p.Dated, p.PRN, p.PInitial, p.PatientName, p.Sex, p.RegType, p.AgeY, p.AgeM, p.AgeD, p.DOB, p.Mobile1, p.Mobile2,
         p.Address, p.StateID, p.CityID, p.AreaID, p.EmailID, p.PanelID, p.FileNo, p.G1Initial, p.G1Name, p.G2Initial, p.G2Name,
         p.IsLock, p.IsDeleted
  FROM tbPatient p WHERE p.IsDeleted = 0 ORDER BY p.PID DESC;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetPatientByID $$
CREATE PROCEDURE usp_TRANSACTIONS_GetPatientByID(IN PID INT)
BEGIN
  SELECT p.PID, p.Dated, p.RTime, p.PRN, p.PInitial, p.PatientName, p.Sex, p.RegType, p.AgeY, p.AgeM, p.AgeD,
         IFNULL(p.DOB, p.Dated) AS DOB, p.Mobile1, p.Mobile2, p.Address, p.StateID, p.CityID, p.AreaID, p.EmailID, p.PanelID,
         p.FileNo, p.G1Initial, p.G1Name, p.G2Initial, p.G2Name, p.Occupation, p.ReligionId, p.IsLock, p.IsDeleted
  FROM tbPatient p WHERE p.PID = PID;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_DeletePatient $$
CREATE PROCEDURE usp_TRANSACTIONS_DeletePatient(IN PID INT, IN LoginID INT)
BEGIN
  UPDATE tbPatient p SET p.IsDeleted = 1, p.ModifiedBy = LoginID, p.ModifiedOn = NOW() WHERE p.PID = PID;
END $$

-- ---------------------------------------------------------------- OPD visits
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_InsertOPD $$
CREATE PROCEDURE usp_TRANSACTIONS_InsertOPD(
  INOUT OPDID INT, IN OPDType VARCHAR(30), IN OPDNo INT, IN OPDDate DATETIME, IN PID INT, IN PNo INT,
  IN AgeY INT, IN AgeM INT, IN AgeD INT, IN DiseaseID INT, IN DoctorID INT, IN ProID INT, IN RefID INT,
  IN Weight VARCHAR(20), IN BP VARCHAR(20), IN Temprature VARCHAR(20), IN Pulse VARCHAR(20), IN IsPrint TINYINT(1),
  IN ChiefComplaint VARCHAR(1000), IN FeeType VARCHAR(50), IN Amount DECIMAL(18,2), IN DisBy INT, IN DisPer DECIMAL(18,2),
  IN DisAmt DECIMAL(18,2), IN ExtraByID INT, IN ExtraAmt DECIMAL(18,2), IN IsPaid TINYINT(1), IN PayMode VARCHAR(30),
  IN SessionID INT, IN IsLock TINYINT(1), IN ValidTill INT, IN ValidDate DATETIME, IN DrCounter INT, IN LoginID INT,
  IN BillTypeID INT)
BEGIN
  INSERT INTO tbOPD (OPDType, OPDNo, OPDDate, OPDTime, PID, PNo, AgeY, AgeM, AgeD, DiseaseID, DoctorID, ProID, RefID, Weight, BP,
    Temprature, Pulse, IsPrint, ChiefComplaint, FeeType, Amount, DisBy, DisPer, DisAmt, ExtraByID, ExtraAmt, IsPaid, PayMode,
    SessionID, IsLock, ValidTill, ValidDate, DrCounter, LoginID, BillTypeID)
  VALUES (IFNULL(OPDType, ''), IFNULL(OPDNo, 0), OPDDate, NOW(), IFNULL(PID, 0), IFNULL(PNo, 0), IFNULL(AgeY, 0), IFNULL(AgeM, 0),
    IFNULL(AgeD, 0), IFNULL(DiseaseID, 0), IFNULL(DoctorID, 0), IFNULL(ProID, 0), IFNULL(RefID, 0), IFNULL(Weight, ''), IFNULL(BP, ''),
    IFNULL(Temprature, ''), IFNULL(Pulse, ''), IFNULL(IsPrint, 0), IFNULL(ChiefComplaint, ''), IFNULL(FeeType, ''), IFNULL(Amount, 0),
    IFNULL(DisBy, 0), IFNULL(DisPer, 0), IFNULL(DisAmt, 0), IFNULL(ExtraByID, 0), IFNULL(ExtraAmt, 0), IFNULL(IsPaid, 0),
    IFNULL(PayMode, ''), IFNULL(SessionID, 0), IFNULL(IsLock, 0),
    DATE_ADD(DATE(IFNULL(ValidDate, OPDDate)), INTERVAL IF(IFNULL(ValidTill, 0) > 0, ValidTill,
      IFNULL((SELECT d.ValidityDays FROM tbDoctor d WHERE d.ID = DoctorID), 0)) DAY), IFNULL(ValidDate, OPDDate),
    IFNULL(DrCounter, 0), IFNULL(LoginID, 0), IFNULL(BillTypeID, 0));
  SET OPDID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_UpdateOPD $$
CREATE PROCEDURE usp_TRANSACTIONS_UpdateOPD(
  IN OPDID INT, IN OPDType VARCHAR(30), IN OPDDate DATETIME, IN PID INT, IN PNo INT,
  IN AgeY INT, IN AgeM INT, IN AgeD INT, IN DiseaseID INT, IN DoctorID INT, IN ProID INT, IN RefID INT,
  IN Weight VARCHAR(20), IN BP VARCHAR(20), IN Temprature VARCHAR(20), IN Pulse VARCHAR(20), IN IsPrint TINYINT(1),
  IN ChiefComplaint VARCHAR(1000), IN FeeType VARCHAR(50), IN Amount DECIMAL(18,2), IN DisBy INT, IN DisPer DECIMAL(18,2),
  IN DisAmt DECIMAL(18,2), IN ExtraByID INT, IN ExtraAmt DECIMAL(18,2), IN IsPaid TINYINT(1), IN PayMode VARCHAR(30),
  IN IsLock TINYINT(1), IN LoginID INT, IN BillTypeID INT)
BEGIN
  UPDATE tbOPD o SET o.OPDType = IFNULL(OPDType, o.OPDType), o.OPDDate = IFNULL(OPDDate, o.OPDDate), o.PID = IFNULL(PID, o.PID),
    o.PNo = IFNULL(PNo, o.PNo), o.AgeY = IFNULL(AgeY, o.AgeY), o.AgeM = IFNULL(AgeM, o.AgeM), o.AgeD = IFNULL(AgeD, o.AgeD),
    o.DiseaseID = IFNULL(DiseaseID, o.DiseaseID), o.DoctorID = IFNULL(DoctorID, o.DoctorID), o.ProID = IFNULL(ProID, o.ProID),
    o.RefID = IFNULL(RefID, o.RefID), o.Weight = IFNULL(Weight, ''), o.BP = IFNULL(BP, ''), o.Temprature = IFNULL(Temprature, ''),
    o.Pulse = IFNULL(Pulse, ''), o.IsPrint = IFNULL(IsPrint, 0), o.ChiefComplaint = IFNULL(ChiefComplaint, ''),
    o.FeeType = IFNULL(FeeType, o.FeeType), o.Amount = IFNULL(Amount, 0), o.DisBy = IFNULL(DisBy, 0), o.DisPer = IFNULL(DisPer, 0),
    o.DisAmt = IFNULL(DisAmt, 0), o.ExtraByID = IFNULL(ExtraByID, 0), o.ExtraAmt = IFNULL(ExtraAmt, 0), o.IsPaid = IFNULL(IsPaid, 0),
    o.PayMode = IFNULL(PayMode, ''), o.IsLock = IFNULL(IsLock, 0), o.BillTypeID = IFNULL(BillTypeID, o.BillTypeID),
    o.ModifiedBy = LoginID
  WHERE o.OPDID = OPDID;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_UpdateOPD_ReceiptID $$
CREATE PROCEDURE usp_TRANSACTIONS_UpdateOPD_ReceiptID(IN OPDID INT, IN ReceiptID INT)
BEGIN
  UPDATE tbOPD o SET o.ReceiptID = IFNULL(ReceiptID, 0) WHERE o.OPDID = OPDID;
END $$

-- visits of a date range (OPD, OPDProcedure and Diagnostic read this list)
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetOPDList $$
CREATE PROCEDURE usp_TRANSACTIONS_GetOPDList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
  SELECT o.OPDID, o.OPDNo, o.PNo, o.OPDType, DATE_FORMAT(o.OPDDate, '%d/%m/%Y') AS OPDDate, p.PRN,
         CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS Patient, p.Mobile1, IFNULL(d.DoctorName, '') AS DoctorName,
         (o.Amount - o.DisAmt + o.ExtraAmt) AS Amount
  FROM tbOPD o INNER JOIN tbPatient p ON p.PID = o.PID LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE o.IsDeleted = 0 AND o.IsCancel = 0 AND DATE(o.OPDDate) BETWEEN DATE(FDate) AND DATE(TDate)
  ORDER BY o.OPDID DESC;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetPNoList $$
CREATE PROCEDURE usp_TRANSACTIONS_GetPNoList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
  -- the card (first 'New' visit) of every patient number in the range
  SELECT o.OPDID, o.OPDNo, o.PNo, o.OPDType, o.OPDDate, p.PRN, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS Patient,
         p.Mobile1, IFNULL(d.DoctorName, '') AS DoctorName, p.Address
  FROM tbOPD o INNER JOIN tbPatient p ON p.PID = o.PID LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE o.IsDeleted = 0 AND o.IsCancel = 0 AND o.OPDType = 'New' AND DATE(o.OPDDate) BETWEEN DATE(FDate) AND DATE(TDate)
  ORDER BY o.OPDID DESC;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetOPDListByMobile $$
CREATE PROCEDURE usp_TRANSACTIONS_GetOPDListByMobile(IN Mobile VARCHAR(30))
BEGIN
  SELECT o.OPDID, o.OPDNo, o.PNo, o.OPDType, o.OPDDate, p.PRN, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS Patient,
         p.Mobile1, IFNULL(d.DoctorName, '') AS DoctorName, p.Address
  FROM tbOPD o INNER JOIN tbPatient p ON p.PID = o.PID LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE o.IsDeleted = 0 AND o.IsCancel = 0 AND (p.Mobile1 LIKE CONCAT('%', Mobile, '%') OR p.Mobile2 LIKE CONCAT('%', Mobile, '%'))
  ORDER BY o.OPDID DESC;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetUHIDListByDate $$
CREATE PROCEDURE usp_TRANSACTIONS_GetUHIDListByDate(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
  SELECT p.PID, DATE_FORMAT(p.Dated, '%d/%m/%Y') AS Dated, p.PRN, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS Patient,
         CONCAT(p.AgeY, 'Y ', p.AgeM, 'M ', p.AgeD, 'D') AS Age, p.Sex, p.Mobile1, IFNULL(a.FieldValue, '') AS Area, p.G1Name,
         p.Occupation, p.Address, IFNULL(c.CityName, '') AS CityName, IFNULL(s.StateName, '') AS StateName
  FROM tbPatient p
  LEFT JOIN tbMasterDetail a ON p.AreaID REGEXP '^[0-9]+$' AND a.MasterDetailID = CAST(p.AreaID AS UNSIGNED)
  LEFT JOIN tbCity c ON c.CityID = p.CityID LEFT JOIN tbState s ON s.StateID = p.StateID
  WHERE p.IsDeleted = 0 AND DATE(p.Dated) BETWEEN DATE(FDate) AND DATE(TDate)
  ORDER BY p.PID DESC;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetOPDByID $$
CREATE PROCEDURE usp_TRANSACTIONS_GetOPDByID(IN OPDID INT)
BEGIN
  SELECT o.OPDID, o.OPDType, o.OPDNo, o.OPDDate, o.PID, o.PNo, o.AgeY, o.AgeM, o.AgeD, o.DiseaseID, o.DoctorID, o.ProID, o.DrCounter,
         o.RefID, o.Weight, o.BP, o.Temprature, o.Pulse, o.ChiefComplaint, o.FeeType, o.Amount, o.DisBy, o.DisPer, o.DisAmt,
         o.ExtraByID, o.ExtraAmt, o.PayMode, o.IsPaid, o.IsLock, o.IsDeleted
  FROM tbOPD o WHERE o.OPDID = OPDID;
  SELECT p.PID, IFNULL(p.RTime, p.Dated) AS RTime, p.Dated, p.PRN, p.PInitial, p.PatientName, p.Sex, p.RegType, p.AgeY, p.AgeM, p.AgeD,
         IFNULL(p.DOB, p.Dated) AS DOB, p.Mobile1, p.Mobile2, p.Address, p.StateID, p.CityID, p.AreaID, p.EmailID, p.PanelID, p.FileNo,
         p.G1Initial, p.G1Name, p.G2Initial, p.G2Name, p.Occupation, p.ReligionId, p.IsLock, p.IsDeleted
  FROM tbPatient p INNER JOIN tbOPD o ON o.PID = p.PID WHERE o.OPDID = OPDID;
  SELECT r.ReceiptID, r.BillTypeID, r.ReceiptKey, r.ReceiptNo, r.ReceiptDate, IFNULL(r.ReceiptTime, r.ReceiptDate) AS ReceiptTime,
         r.ReceiptType, r.EntryMode, r.DeptID, r.RegID, r.Payable, r.Paid, r.Balance, r.PayMode, r.RefNo, r.RefDate, r.RefAmount, r.BankId,
         r.Branch, r.IsLock, r.IsDeleted
  FROM tbReceipt r WHERE r.RegID = OPDID AND r.ReceiptType = 'OPD Receipt' AND r.IsCancel = 0
  ORDER BY r.ReceiptID LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteOPD $$
CREATE PROCEDURE usp_MASTERS_DeleteOPD(IN OPDID INT, IN LoginID INT)
BEGIN
  UPDATE tbOPD o SET o.IsDeleted = 1, o.ModifiedBy = LoginID WHERE o.OPDID = OPDID;
  UPDATE tbReceipt r SET r.IsDeleted = 1, r.IsCancel = 1, r.CancelBy = IFNULL(LoginID, 0), r.CancelDate = NOW(), r.CancelRemark = 'OPD deleted'
  WHERE r.RegID = OPDID AND r.ReceiptType = 'OPD Receipt';
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_CancelOPD $$
CREATE PROCEDURE usp_TRANSACTIONS_CancelOPD(IN OPDID INT, IN CancelRemark VARCHAR(500), IN LoginID INT)
BEGIN
  UPDATE tbOPD o SET o.IsCancel = 1, o.CancelRemark = CancelRemark, o.CancelBy = LoginID, o.CancelDate = NOW() WHERE o.OPDID = OPDID;
  UPDATE tbReceipt r SET r.IsCancel = 1, r.CancelBy = IFNULL(LoginID, 0), r.CancelDate = NOW(), r.CancelRemark = IFNULL(CancelRemark, '')
  WHERE r.RegID = OPDID AND r.ReceiptType = 'OPD Receipt' AND r.IsCancel = 0;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_OPDGetVisitDetailsByPNo_Date $$
CREATE PROCEDURE usp_TRANSACTIONS_OPDGetVisitDetailsByPNo_Date(IN PNo INT, IN OPDDate DATETIME)
BEGIN
  SELECT p.PID, o.PNo, p.PRN, p.PInitial, p.PatientName, o.AgeY, o.AgeM, o.AgeD, IFNULL(p.DOB, p.Dated) AS DOB, p.Sex, o.DiseaseID,
         o.DoctorID, o.ProID, IF(p.AreaID REGEXP '^[0-9]+$', CAST(p.AreaID AS SIGNED), 0) AS AreaID, p.EmailID, p.Address, p.Mobile1,
         p.Mobile2, IF(p.PanelID REGEXP '^[0-9]+$', CAST(p.PanelID AS SIGNED), 0) AS PanelID, p.FileNo, p.G1Initial, p.G1Name,
         IFNULL((SELECT md.FieldValue FROM tbMasterDetail md WHERE md.MasterDetailID = d.SpecialityId), '') AS DocDepartment,
         IFNULL((SELECT rm.RoomNo FROM tbRoom rm WHERE rm.RoomId = d.OPDRoomID), '') AS DocRoomNo, o.RefID, o.FeeType
  FROM tbOPD o INNER JOIN tbPatient p ON p.PID = o.PID LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE o.PNo = PNo AND o.IsDeleted = 0 AND o.IsCancel = 0 AND DATE(o.OPDDate) <= DATE(IFNULL(OPDDate, NOW()))
  ORDER BY o.OPDDate DESC, o.OPDID DESC LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetOPDDocVisits $$
CREATE PROCEDURE usp_TRANSACTIONS_GetOPDDocVisits(IN ID INT)
BEGIN
  SELECT d.ValidityDays, d.NoVisit FROM tbDoctor d WHERE d.ID = ID;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetPatientVisits $$
CREATE PROCEDURE usp_TRANSACTIONS_GetPatientVisits(IN PNo INT, IN SessionID INT)
BEGIN
  SELECT COUNT(*) AS Visit FROM tbOPD o WHERE o.PNo = PNo AND o.SessionID = SessionID AND o.IsDeleted = 0 AND o.IsCancel = 0;
END $$

-- the card of a patient number: its 'New' visit, valid for the doctor's ValidityDays (or the visit's ValidTill days)
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_CheckPatientVisits $$
CREATE PROCEDURE usp_TRANSACTIONS_CheckPatientVisits(IN PNo INT, IN Dated DATETIME, IN SessionID INT)
BEGIN
  SELECT IFNULL(o.ValidTill, o.OPDDate) AS ValidTill,
         (SELECT COUNT(*) FROM tbOPD v WHERE v.PNo = o.PNo AND v.SessionID = o.SessionID AND v.IsDeleted = 0 AND v.IsCancel = 0
             AND v.OPDID > o.OPDID) AS VisitCount,
         IFNULL(d.ValidityDays, 0) AS ValidityDays, IFNULL(d.NoVisit, 0) AS NoVisit, IFNULL(d.CardDay, 0) AS CardDay,
         IFNULL(d.CardVisit, 0) AS CardVisit
  FROM tbOPD o LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE o.PNo = PNo AND o.SessionID = SessionID AND o.OPDType = 'New' AND o.IsDeleted = 0 AND o.IsCancel = 0
  ORDER BY o.OPDID DESC LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetPatientValidTill $$
CREATE PROCEDURE usp_TRANSACTIONS_GetPatientValidTill(IN PNo INT, IN Dated DATETIME, IN SessionID INT)
BEGIN
  SELECT IFNULL(o.ValidTill, o.OPDDate) AS ValidTill
  FROM tbOPD o LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE o.PNo = PNo AND o.SessionID = SessionID AND o.OPDType = 'New' AND o.IsDeleted = 0 AND o.IsCancel = 0
  ORDER BY o.OPDID DESC LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetPtValidDate $$
CREATE PROCEDURE usp_TRANSACTIONS_GetPtValidDate(IN ID INT)
BEGIN
  SELECT DATE_FORMAT(IFNULL(o.ValidTill, o.OPDDate), '%d/%m/%Y') AS ValidTill
  FROM tbOPD o LEFT JOIN tbDoctor d ON d.ID = o.DoctorID WHERE o.OPDID = ID;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetMaxDrCounter $$
CREATE PROCEDURE usp_TRANSACTIONS_GetMaxDrCounter(IN ID INT, IN Dated DATETIME, IN SessionID INT)
BEGIN
  SELECT IFNULL(MAX(o.DrCounter), 0) + 1 AS MaxDrCounter FROM tbOPD o
  WHERE o.DoctorID = ID AND DATE(o.OPDDate) = DATE(Dated) AND o.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetPNoByUHID $$
CREATE PROCEDURE usp_TRANSACTIONS_GetPNoByUHID(IN UHID BIGINT, IN Dated DATETIME, IN SessionID INT)
BEGIN
  SELECT o.PNo FROM tbOPD o INNER JOIN tbPatient p ON p.PID = o.PID
  WHERE p.PRN = CAST(UHID AS CHAR) AND o.SessionID = SessionID AND o.IsDeleted = 0 AND o.IsCancel = 0 AND o.PNo > 0
  ORDER BY o.OPDID DESC LIMIT 1;
END $$
DROP PROCEDURE IF EXISTS usp_MASTERS_GetDiseasesList $$
CREATE PROCEDURE usp_MASTERS_GetDiseasesList(IN `ALL` VARCHAR(5))
BEGIN
  SELECT d.ID, d.Name, d.IsLock, d.IsDeleted FROM tbDisease d
  WHERE d.IsDeleted = 0 AND (`ALL` IS NULL OR d.IsLock = 0) ORDER BY d.Name;
END $$
-- ---------------------------------------------------------------- prescriptions
DROP PROCEDURE IF EXISTS OPDPres_InsertOPDPres $$
CREATE PROCEDURE OPDPres_InsertOPDPres(INOUT ID INT, IN PID INT, IN UHID VARCHAR(30), IN OPDID INT, IN Dated DATETIME,
  IN ChiefComplaint TEXT, IN PhysicalFinding TEXT, IN PastHistory TEXT, IN Diagnose TEXT, IN Investigation TEXT, IN Medicine TEXT,
  IN Note TEXT, IN LoginID INT, IN PresValidTill VARCHAR(30))
BEGIN
  -- PresValidTill comes as the page writes it: dd/MMM/yyyy (e.g. 24/Dec/2026)
  INSERT INTO tbOPDPrescription (PID, UHID, OPDID, Dated, ChiefComplaint, PhysicalFinding, PastHistory, Diagnose, Investigation,
    Medicine, Note, PresValidTill, LoginID)
  VALUES (IFNULL(PID, 0), IFNULL(UHID, ''), IFNULL(OPDID, 0), Dated, ChiefComplaint, PhysicalFinding, PastHistory, Diagnose, Investigation,
    Medicine, Note, IFNULL(STR_TO_DATE(NULLIF(PresValidTill, ''), '%d/%b/%Y'), Dated), IFNULL(LoginID, 0));
  SET ID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS OPDPres_UpdateOPDPres $$
CREATE PROCEDURE OPDPres_UpdateOPDPres(IN ID INT, IN Dated DATETIME, IN ChiefComplaint TEXT, IN PhysicalFinding TEXT,
  IN PastHistory TEXT, IN Diagnose TEXT, IN Investigation TEXT, IN Medicine TEXT, IN Note TEXT, IN IsActive TINYINT(1), IN LoginID INT)
BEGIN
  UPDATE tbOPDPrescription x SET x.Dated = IFNULL(Dated, x.Dated), x.ChiefComplaint = ChiefComplaint, x.PhysicalFinding = PhysicalFinding,
    x.PastHistory = PastHistory, x.Diagnose = Diagnose, x.Investigation = Investigation, x.Medicine = Medicine, x.Note = Note,
    x.IsActive = IFNULL(IsActive, x.IsActive), x.ModifiedBy = LoginID
  WHERE x.ID = ID;
END $$

-- the patient's latest visit, for the prescription header
DROP PROCEDURE IF EXISTS OPDPres_GetPatientDetailsByID $$
CREATE PROCEDURE OPDPres_GetPatientDetailsByID(IN PID INT)
BEGIN
  SELECT IFNULL(o.PNo, '') AS RegNo, IFNULL(o.OPDID, 0) AS OPDID, p.PRN, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName,
         CONCAT(p.AgeY, 'Y / ', p.Sex) AS AgeSex, p.Address, p.Mobile1, IFNULL(d.DoctorName, '') AS Doctor
  FROM tbPatient p
  LEFT JOIN tbOPD o ON o.OPDID = (SELECT MAX(x.OPDID) FROM tbOPD x WHERE x.PID = p.PID AND x.IsDeleted = 0 AND x.IsCancel = 0)
  LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE p.PID = PID;
END $$

DROP PROCEDURE IF EXISTS OPDPres_GetOPDPresByID $$
CREATE PROCEDURE OPDPres_GetOPDPresByID(IN ID INT)
BEGIN
  SELECT x.ID, x.PID, x.UHID, x.OPDID, x.Dated, x.ChiefComplaint, x.PhysicalFinding, x.PastHistory, x.Diagnose, x.Investigation,
         x.Medicine, x.Note, IFNULL(o.PNo, '') AS RegNo, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName,
         CONCAT(p.AgeY, 'Y / ', p.Sex) AS AgeSex, p.Address, p.Mobile1, IFNULL(d.DoctorName, '') AS DoctorName, x.IsActive
  FROM tbOPDPrescription x INNER JOIN tbPatient p ON p.PID = x.PID LEFT JOIN tbOPD o ON o.OPDID = x.OPDID
  LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE x.ID = ID AND x.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS OPDPres_GetOPDPresByPID $$
CREATE PROCEDURE OPDPres_GetOPDPresByPID(IN PID INT, IN `ALL` TINYINT(1))
BEGIN
  SELECT x.ID, x.PID, x.UHID, x.OPDID, x.Dated, x.ChiefComplaint, x.PhysicalFinding, x.PastHistory, x.Diagnose, x.Investigation,
         x.Medicine, x.Note, IFNULL(o.PNo, '') AS RegNo, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName,
         CONCAT(p.AgeY, 'Y / ', p.Sex) AS AgeSex, p.Address, p.Mobile1, IFNULL(d.DoctorName, '') AS DoctorName
  FROM tbOPDPrescription x INNER JOIN tbPatient p ON p.PID = x.PID LEFT JOIN tbOPD o ON o.OPDID = x.OPDID
  LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE x.PID = PID AND x.IsDeleted = 0 AND (IFNULL(`ALL`, 0) = 1 OR x.IsActive = 1)
  ORDER BY x.ID DESC;
END $$

-- visits for the prescription search: SearchBy is the page's T-SQL criteria (" and o.OPDNo like '1%' ...")
DROP PROCEDURE IF EXISTS OPDPres_GetOPDList $$
CREATE PROCEDURE OPDPres_GetOPDList(IN SearchBy TEXT)
BEGIN
  SET @OPDPres_q = CONCAT('SELECT p.PID, p.PRN, o.OPDID, o.OPDDate, o.PNo, CONCAT(IFNULL(p.PInitial, ''''), '' '', p.PatientName) AS PatientName, ',
    'CONCAT(o.AgeY, ''Y / '', p.Sex) AS AgeSex, p.Address, p.Mobile1, IFNULL(d.DoctorName, '''') AS DoctorName, ',
    'IFNULL(o.ValidTill, o.OPDDate) AS ValidTill, IFNULL(ds.Name, '''') AS Name ',
    'FROM tbOPD o INNER JOIN tbPatient p ON p.PID = o.PID LEFT JOIN tbDoctor d ON d.ID = o.DoctorID ',
    'LEFT JOIN tbDisease ds ON ds.ID = o.DiseaseID WHERE o.IsDeleted = 0 AND o.IsCancel = 0 ',
    fn_TSql(IFNULL(SearchBy, '')), ' ORDER BY o.OPDID DESC');
  PREPARE stmt FROM @OPDPres_q;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END $$

DROP PROCEDURE IF EXISTS OPDPres_GetTestList $$
CREATE PROCEDURE OPDPres_GetTestList()
BEGIN
  SELECT t.DeptID, t.TestID, IFNULL(dp.DeptName, '') AS DeptName, t.TestCode, t.TestName
  FROM tbTest t LEFT JOIN tbDepartment dp ON dp.DeptID = t.DeptID
  WHERE t.IsDeleted = 0 AND t.IsLock = 0 ORDER BY dp.DeptName, t.TestName;
END $$

DROP PROCEDURE IF EXISTS OPDPres_GetOPDPresList $$
CREATE PROCEDURE OPDPres_GetOPDPresList(IN FDate DATETIME, IN TDate DATETIME)
BEGIN
  SELECT x.OPDID, x.PID, x.UHID, IFNULL(o.PNo, '') AS RegNo, x.Dated, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName,
         IFNULL(d.DoctorName, '') AS DoctorName, p.Mobile1, IFNULL(x.PresValidTill, x.Dated) AS PresValidTill
  FROM tbOPDPrescription x INNER JOIN tbPatient p ON p.PID = x.PID LEFT JOIN tbOPD o ON o.OPDID = x.OPDID
  LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
  WHERE x.IsDeleted = 0 AND DATE(x.Dated) BETWEEN DATE(FDate) AND DATE(TDate)
  ORDER BY x.ID DESC;
END $$

DROP PROCEDURE IF EXISTS OPDPres_DeleteOPDPres $$
CREATE PROCEDURE OPDPres_DeleteOPDPres(IN ID INT, IN LoginID INT)
BEGIN
  UPDATE tbOPDPrescription x SET x.IsDeleted = 1, x.ModifiedBy = LoginID WHERE x.ID = ID;
END $$

-- ---------------------------------------------------------------- OPD procedures
DROP PROCEDURE IF EXISTS OPDProcedure_InsertOPDProc $$
CREATE PROCEDURE OPDProcedure_InsertOPDProc(INOUT OPDProcedureID INT, IN OPDProcedureDate DATETIME, IN OPDProcedureTime VARCHAR(60),
  IN BillTypeID INT, IN SessionID INT, IN RegNo BIGINT, IN RecordNo VARCHAR(30), IN Barcode BIGINT, IN PatientID INT,
  IN OPDProcedureAgeY INT, IN OPDProcedureAgeM INT, IN OPDProcedureAgeD INT, IN OPDProcedureType VARCHAR(30), IN DoctorID INT,
  IN ProID INT, IN PatientType VARCHAR(30), IN SampleID INT, IN SampleFrom VARCHAR(100), IN PanelID INT, IN FileNo VARCHAR(50),
  IN AccountForID INT, IN Charges DECIMAL(18,2), IN TestList VARCHAR(2000), IN Remark VARCHAR(500), IN OPDProcedureAmount DECIMAL(18,2),
  IN DisByID INT, IN DisPer DECIMAL(18,2), IN DisAmt DECIMAL(18,2), IN ExtraByID INT, IN ExtraAmt DECIMAL(18,2), IN IsPaid TINYINT(1),
  IN Paymode VARCHAR(30), IN IsSMS TINYINT(1), IN IsEmail TINYINT(1), IN IsPost TINYINT(1), IN IsInsta TINYINT(1), IN IsPrint TINYINT(1),
  IN IsDrAcc TINYINT(1), IN DrAmt DECIMAL(18,2), IN RegType INT, IN RegID INT, IN LoginID INT)
BEGIN
  DECLARE vReg BIGINT;
  DECLARE vBar BIGINT;
  SET vReg = IFNULL(RegNo, 0);
  SET vBar = IFNULL(Barcode, 0);
  -- numbers taken meanwhile by another save get the next free ones
  IF vReg <= 0 OR EXISTS (SELECT 1 FROM tbOPDProcedure x WHERE x.RegNo = vReg AND x.SessionID = IFNULL(SessionID, 0)) THEN
    SELECT IFNULL(MAX(x.RegNo), 0) + 1 INTO vReg FROM tbOPDProcedure x WHERE x.SessionID = IFNULL(SessionID, 0);
  END IF;
  IF vBar <= 0 OR EXISTS (SELECT 1 FROM tbOPDProcedure x WHERE x.Barcode = vBar AND x.SessionID = IFNULL(SessionID, 0)) THEN
    SELECT IFNULL(MAX(x.Barcode), 0) + 1 INTO vBar FROM tbOPDProcedure x WHERE x.SessionID = IFNULL(SessionID, 0);
  END IF;
  INSERT INTO tbOPDProcedure (OPDProcedureDate, OPDProcedureTime, BillTypeID, SessionID, RegNo, RecordNo, Barcode, PatientID,
    OPDProcedureAgeY, OPDProcedureAgeM, OPDProcedureAgeD, OPDProcedureType, DoctorID, ProID, PatientType, SampleID, SampleFrom, PanelID,
    FileNo, AccountForID, Charges, TestList, Remark, OPDProcedureAmount, DisByID, DisPer, DisAmt, ExtraByID, ExtraAmt, IsPaid, Paymode,
    IsSMS, IsEmail, IsPost, IsInsta, IsPrint, IsDrAcc, DrAmt, RegType, RegID, LoginID)
  VALUES (OPDProcedureDate, TIMESTAMP(DATE(IFNULL(OPDProcedureDate, CURDATE())), fn_TextTime(OPDProcedureTime)), IFNULL(BillTypeID, 0),
    IFNULL(SessionID, 0), vReg, IFNULL(RecordNo, ''), vBar, IFNULL(PatientID, 0), IFNULL(OPDProcedureAgeY, 0), IFNULL(OPDProcedureAgeM, 0),
    IFNULL(OPDProcedureAgeD, 0), IFNULL(OPDProcedureType, ''), IFNULL(DoctorID, 0), IFNULL(ProID, 0), IFNULL(PatientType, ''),
    IFNULL(SampleID, 0), IFNULL(SampleFrom, ''), IFNULL(PanelID, 0), IFNULL(FileNo, ''), IFNULL(AccountForID, 0), IFNULL(Charges, 0),
    IFNULL(TestList, ''), IFNULL(Remark, ''), IFNULL(OPDProcedureAmount, 0), IFNULL(DisByID, 0), IFNULL(DisPer, 0), IFNULL(DisAmt, 0),
    IFNULL(ExtraByID, 0), IFNULL(ExtraAmt, 0), IFNULL(IsPaid, 0), IFNULL(Paymode, ''), IFNULL(IsSMS, 0), IFNULL(IsEmail, 0),
    IFNULL(IsPost, 0), IFNULL(IsInsta, 0), IFNULL(IsPrint, 0), IFNULL(IsDrAcc, 0), IFNULL(DrAmt, 0), IFNULL(RegType, 0), IFNULL(RegID, 0),
    IFNULL(LoginID, 0));
  SET OPDProcedureID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS OPDProcedure_UpdateOPDProc $$
CREATE PROCEDURE OPDProcedure_UpdateOPDProc(IN OPDProcedureID INT, IN PatientID INT, IN OPDProcedureAgeY INT, IN OPDProcedureAgeM INT,
  IN OPDProcedureAgeD INT, IN OPDProcedureType VARCHAR(30), IN DoctorID INT, IN ProID INT, IN PatientType VARCHAR(30), IN SampleID INT,
  IN SampleFrom VARCHAR(100), IN PanelID INT, IN FileNo VARCHAR(50), IN AccountForID INT, IN Charges DECIMAL(18,2), IN TestList VARCHAR(2000),
  IN Remark VARCHAR(500), IN OPDProcedureAmount DECIMAL(18,2), IN DisByID INT, IN DisPer DECIMAL(18,2), IN DisAmt DECIMAL(18,2),
  IN ExtraByID INT, IN ExtraAmt DECIMAL(18,2), IN IsPaid TINYINT(1), IN Paymode VARCHAR(30), IN IsSMS TINYINT(1), IN IsEmail TINYINT(1),
  IN IsPost TINYINT(1), IN IsInsta TINYINT(1), IN IsPrint TINYINT(1), IN IsDrAcc TINYINT(1), IN DrAmt DECIMAL(18,2), IN RegType INT,
  IN RegID INT, IN LoginID INT)
BEGIN
  UPDATE tbOPDProcedure x SET x.PatientID = IFNULL(PatientID, x.PatientID), x.OPDProcedureAgeY = IFNULL(OPDProcedureAgeY, 0),
    x.OPDProcedureAgeM = IFNULL(OPDProcedureAgeM, 0), x.OPDProcedureAgeD = IFNULL(OPDProcedureAgeD, 0),
    x.OPDProcedureType = IFNULL(OPDProcedureType, ''), x.DoctorID = IFNULL(DoctorID, 0), x.ProID = IFNULL(ProID, 0),
    x.PatientType = IFNULL(PatientType, ''), x.SampleID = IFNULL(SampleID, 0), x.SampleFrom = IFNULL(SampleFrom, ''),
    x.PanelID = IFNULL(PanelID, 0), x.FileNo = IFNULL(FileNo, ''), x.AccountForID = IFNULL(AccountForID, 0), x.Charges = IFNULL(Charges, 0),
    x.TestList = IFNULL(TestList, ''), x.Remark = IFNULL(Remark, ''), x.OPDProcedureAmount = IFNULL(OPDProcedureAmount, 0),
    x.DisByID = IFNULL(DisByID, 0), x.DisPer = IFNULL(DisPer, 0), x.DisAmt = IFNULL(DisAmt, 0), x.ExtraByID = IFNULL(ExtraByID, 0),
    x.ExtraAmt = IFNULL(ExtraAmt, 0), x.IsPaid = IFNULL(IsPaid, 0), x.Paymode = IFNULL(Paymode, ''), x.IsSMS = IFNULL(IsSMS, 0),
    x.IsEmail = IFNULL(IsEmail, 0), x.IsPost = IFNULL(IsPost, 0), x.IsInsta = IFNULL(IsInsta, 0), x.IsPrint = IFNULL(IsPrint, 0),
    x.IsDrAcc = IFNULL(IsDrAcc, 0), x.DrAmt = IFNULL(DrAmt, 0), x.RegType = IFNULL(RegType, 0), x.RegID = IFNULL(RegID, 0),
    x.ModifiedBy = LoginID
  WHERE x.OPDProcedureID = OPDProcedureID;
END $$

DROP PROCEDURE IF EXISTS OPDProcedure_InsertOPDProcItem $$
CREATE PROCEDURE OPDProcedure_InsertOPDProcItem(IN OPDProcedureID INT, IN PItemOrder INT, IN TestID INT, IN TestRate DECIMAL(18,2),
  IN Qty INT, IN TestAmount DECIMAL(18,2), IN DeliveryDate VARCHAR(40), IN OutsourceLabID INT, IN DeptID INT)
BEGIN
  -- DeliveryDate comes as the grid holds it: dd/MMM/yyyy (a test added, loaded or changed)
  DECLARE vDate DATE;
  IF DeliveryDate REGEXP '^[0-9]{1,2}/[A-Za-z]{3}/[0-9]{4}' THEN SET vDate = STR_TO_DATE(LEFT(DeliveryDate, 11), '%d/%b/%Y');
  ELSE SET vDate = fn_TextDate(DeliveryDate);
  END IF;
  INSERT INTO tbOPDProcedureItem (OPDProcedureID, PItemOrder, TestID, TestRate, Qty, TestAmount, DeliveryDate, OutsourceLabID, DeptID)
  VALUES (OPDProcedureID, IFNULL(PItemOrder, 0), IFNULL(TestID, 0), IFNULL(TestRate, 0), IFNULL(Qty, 1), IFNULL(TestAmount, 0),
    IFNULL(vDate, CURDATE()), IFNULL(OutsourceLabID, 0), IFNULL(DeptID, 0));
END $$

DROP PROCEDURE IF EXISTS OPDProcedure_DeleteOPDProcItem $$
CREATE PROCEDURE OPDProcedure_DeleteOPDProcItem(IN OPDProcedureID INT)
BEGIN
  DELETE i FROM tbOPDProcedureItem i WHERE i.OPDProcedureID = OPDProcedureID;
END $$

-- one running number per department and financial year
DROP PROCEDURE IF EXISTS OPDProcedure_InsertDeptReg $$
CREATE PROCEDURE OPDProcedure_InsertDeptReg(IN Dated DATETIME, IN DeptID INT, IN OPDProcedureID INT, IN DeptRegNo INT, IN SessionID INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM tbOPDProcedureDeptReg r WHERE r.OPDProcedureID = OPDProcedureID AND r.DeptID = DeptID AND r.IsDeleted = 0) THEN
    INSERT INTO tbOPDProcedureDeptReg (Dated, DeptID, OPDProcedureID, DeptRegNo, SessionID)
    SELECT Dated, DeptID, OPDProcedureID, IFNULL(MAX(r.DeptRegNo), 0) + 1, SessionID
    FROM tbOPDProcedureDeptReg r WHERE r.DeptID = DeptID AND r.SessionID = SessionID;
  END IF;
END $$

-- drops the registrations of departments the bill no longer has tests of
DROP PROCEDURE IF EXISTS OPDProcedure_UpdateDeptReg $$
CREATE PROCEDURE OPDProcedure_UpdateDeptReg(IN DeptID VARCHAR(500), IN OPDProcedureID INT, IN SessionID INT)
BEGIN
  UPDATE tbOPDProcedureDeptReg r SET r.IsDeleted = 1
  WHERE r.OPDProcedureID = OPDProcedureID
    AND NOT EXISTS (SELECT 1 FROM tbOPDProcedureItem i WHERE i.OPDProcedureID = r.OPDProcedureID AND i.DeptID = r.DeptID);
END $$

DROP PROCEDURE IF EXISTS OPDProcedure_GetOPDProcedureByID $$
CREATE PROCEDURE OPDProcedure_GetOPDProcedureByID(IN OPDProcedureID INT)
BEGIN
  SELECT x.* FROM tbOPDProcedure x WHERE x.OPDProcedureID = OPDProcedureID;
  SELECT i.PItemOrder, i.TestID, IFNULL(t.TestCode, '') AS TestCode, IFNULL(t.TestInitial, '') AS TestInitial, IFNULL(t.TestName, '') AS TestName,
         IFNULL(i.DeliveryDate, NOW()) AS DeliveryDate, i.TestRate, i.Qty, i.TestAmount, i.OutsourceLabID, i.DeptID,
         IFNULL(dp.DeptSNo, 0) AS DeptSNo
  FROM tbOPDProcedureItem i LEFT JOIN tbTest t ON t.TestID = i.TestID LEFT JOIN tbDepartment dp ON dp.DeptID = i.DeptID
  WHERE i.OPDProcedureID = OPDProcedureID ORDER BY i.PItemOrder;
  SELECT r.ReceiptID, r.BillTypeID, r.ReceiptKey, r.ReceiptNo, r.ReceiptDate, IFNULL(r.ReceiptTime, r.ReceiptDate) AS ReceiptTime,
         r.ReceiptType, r.EntryMode, r.DeptID, r.RegID, r.Payable, r.Paid, r.Balance, r.PayMode, r.RefNo, r.RefDate, r.RefAmount,
         r.BankId, r.Branch, r.IsLock, r.IsDeleted
  FROM tbReceipt r WHERE r.RegID = OPDProcedureID AND r.ReceiptType = 'OPDProcedure Receipt' AND r.IsCancel = 0
  ORDER BY r.ReceiptID LIMIT 1;
  SELECT p.PID, IFNULL(p.RTime, p.Dated) AS RTime, p.Dated, p.PRN, p.PInitial, p.PatientName, p.Sex, p.RegType, p.AgeY, p.AgeM, p.AgeD,
         IFNULL(p.DOB, p.Dated) AS DOB, p.Mobile1, p.Mobile2, p.Address, p.StateID, p.CityID, p.AreaID, p.EmailID, p.PanelID, p.FileNo,
         p.G1Initial, p.G1Name, p.G2Initial, p.G2Name, p.Occupation, p.ReligionId, p.IsLock, p.IsDeleted
  FROM tbPatient p INNER JOIN tbOPDProcedure x ON x.PatientID = p.PID WHERE x.OPDProcedureID = OPDProcedureID;
  SELECT COUNT(*) AS ReceiptCount FROM tbReceipt r
  WHERE r.RegID = OPDProcedureID AND r.ReceiptType = 'OPDProcedure Receipt' AND r.IsCancel = 0;
END $$

DROP PROCEDURE IF EXISTS OPDProcedure_GetOPDProcedureIDByRegNo $$
CREATE PROCEDURE OPDProcedure_GetOPDProcedureIDByRegNo(IN RegNo BIGINT, IN OPDProcedureDate DATETIME, IN SessionID INT)
BEGIN
  -- matched within the bill's date and the session
  SELECT x.OPDProcedureID FROM tbOPDProcedure x WHERE x.RegNo = RegNo AND x.SessionID = SessionID
    AND DATE(x.OPDProcedureDate) = DATE(IFNULL(OPDProcedureDate, x.OPDProcedureDate)) ORDER BY x.OPDProcedureID DESC LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS OPDProcedure_GetOPDProcedureIDByBarcode $$
CREATE PROCEDURE OPDProcedure_GetOPDProcedureIDByBarcode(IN Barcode BIGINT, IN OPDProcedureDate DATETIME, IN SessionID INT)
BEGIN
  -- matched within the bill's date and the session
  SELECT x.OPDProcedureID FROM tbOPDProcedure x WHERE x.Barcode = Barcode AND x.SessionID = SessionID
    AND DATE(x.OPDProcedureDate) = DATE(IFNULL(OPDProcedureDate, x.OPDProcedureDate)) ORDER BY x.OPDProcedureID DESC LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS OPDProcedure_GetOPDProcedureList $$
CREATE PROCEDURE OPDProcedure_GetOPDProcedureList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
  SELECT x.OPDProcedureID, x.OPDProcedureDate, x.RegNo, x.Barcode, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName,
         p.Mobile1, IFNULL(d.DoctorName, '') AS DoctorName, x.OPDProcedureAmount, x.TestList
  FROM tbOPDProcedure x INNER JOIN tbPatient p ON p.PID = x.PatientID LEFT JOIN tbDoctor d ON d.ID = x.DoctorID
  WHERE x.IsCancel = 0 AND DATE(x.OPDProcedureDate) BETWEEN DATE(FDate) AND DATE(TDate)
  ORDER BY x.OPDProcedureID DESC;
END $$

DROP PROCEDURE IF EXISTS OPDProcedure_CancelOPDProcedure $$
CREATE PROCEDURE OPDProcedure_CancelOPDProcedure(IN OPDProcedureID INT, IN CancelRemark VARCHAR(500), IN LoginID INT)
BEGIN
  UPDATE tbOPDProcedure x SET x.IsCancel = 1, x.CancelRemark = IFNULL(CancelRemark, ''), x.CancelByID = IFNULL(LoginID, 0)
  WHERE x.OPDProcedureID = OPDProcedureID;
  UPDATE tbReceipt r SET r.IsCancel = 1, r.CancelBy = IFNULL(LoginID, 0), r.CancelDate = NOW(), r.CancelRemark = IFNULL(CancelRemark, '')
  WHERE r.RegID = OPDProcedureID AND r.ReceiptType = 'OPDProcedure Receipt' AND r.IsCancel = 0;
END $$

-- tests of a department (or of every department of a bill type): OPDProcedure, Diagnostic and MedicineBilling read this
DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestListByDeptID_BillTypeID $$
CREATE PROCEDURE usp_MASTERS_GetTestListByDeptID_BillTypeID(IN DeptID INT, IN BillTypeID INT)
BEGIN
  SELECT t.TestID, t.TestCode, t.TestInitial, t.TestName, t.Rate, t.IsOutsource AS IsOutSource, t.DeptID, IFNULL(dp.DeptSNo, 0) AS DeptSNo
  FROM tbTest t INNER JOIN tbDepartment dp ON dp.DeptID = t.DeptID
  WHERE t.IsDeleted = 0 AND t.IsLock = 0
    AND ((IFNULL(DeptID, 0) > 0 AND t.DeptID = DeptID) OR (IFNULL(DeptID, 0) <= 0 AND dp.BillTypeID = BillTypeID))
  ORDER BY t.TestName;
END $$

-- ---------------------------------------------------------------- receipts (Receipt)
-- Entry modes of Receipt and Refund (tbComboList 'RegType' SortId): '1' OPD visit, '3' OPD follow-up (tbOPD rows);
-- '2' admission, '4' IPD follow-up (tbIPD rows of the IPD area). A receipt belongs to a visit ('O') or an admission ('I'):
-- the screens that save their own receipts name them by ReceiptType (and write their own EntryMode codes), the Receipt
-- screen writes 'Advance' / 'Settlement' with its entry mode.
DROP FUNCTION IF EXISTS fn_OPD_ReceiptOf $$
CREATE FUNCTION fn_OPD_ReceiptOf(pType VARCHAR(50), pMode VARCHAR(20)) RETURNS CHAR(1) DETERMINISTIC
BEGIN
  IF pType = 'OPD Receipt' THEN RETURN 'O'; END IF;
  IF pType = 'IPD Receipt' THEN RETURN 'I'; END IF;
  IF pType IN ('Diagnostic Receipt', 'OPDProcedure Receipt', 'Medicine Receipt') THEN RETURN ''; END IF;
  IF pMode IN ('1', '3') THEN RETURN 'O'; END IF;
  IF pMode IN ('2', '4') THEN RETURN 'I'; END IF;
  RETURN '';
END $$

-- 'I' for the admission modes, 'O' otherwise
DROP FUNCTION IF EXISTS fn_OPD_ModeKind $$
CREATE FUNCTION fn_OPD_ModeKind(pMode VARCHAR(20)) RETURNS CHAR(1) DETERMINISTIC
BEGIN
  RETURN IF(IFNULL(pMode, '1') IN ('2', '4'), 'I', 'O');
END $$

-- what a visit or an admission was paid (receipts not cancelled) and paid back (refunds not cancelled)
DROP FUNCTION IF EXISTS fn_OPD_Paid $$
CREATE FUNCTION fn_OPD_Paid(pKind CHAR(1), pRegID INT) RETURNS DECIMAL(18,2) READS SQL DATA
BEGIN
  RETURN IFNULL((SELECT SUM(r.Paid) FROM tbReceipt r
    WHERE r.RegID = pRegID AND r.IsCancel = 0 AND fn_OPD_ReceiptOf(r.ReceiptType, r.EntryMode) = pKind), 0);
END $$

DROP FUNCTION IF EXISTS fn_OPD_Refunded $$
CREATE FUNCTION fn_OPD_Refunded(pKind CHAR(1), pRegID INT) RETURNS DECIMAL(18,2) READS SQL DATA
BEGIN
  RETURN IFNULL((SELECT SUM(f.RefundAmt) FROM tbRefund f
    WHERE f.RegID = pRegID AND f.IsCancel = 0 AND fn_OPD_ModeKind(f.EntryMode) = pKind), 0);
END $$

-- what a visit or an admission costs: the visit's fee; the admission's charges (tbPatientCharges, IPD area)
DROP FUNCTION IF EXISTS fn_OPD_Net $$
CREATE FUNCTION fn_OPD_Net(pKind CHAR(1), pRegID INT) RETURNS DECIMAL(18,2) READS SQL DATA
BEGIN
  IF pKind = 'I' THEN
    RETURN IFNULL((SELECT SUM(c.NetPay) FROM tbPatientCharges c WHERE c.IPDID = pRegID AND c.IsDeleted = 0 AND c.IsActive = 1), 0);
  END IF;
  RETURN IFNULL((SELECT o.Amount - o.DisAmt + o.ExtraAmt FROM tbOPD o WHERE o.OPDID = pRegID), 0);
END $$

-- the visits (modes 1, 3) or admissions (modes 2, 4) of a date range, with the columns Receipt and Refund read
DROP PROCEDURE IF EXISTS usp_OPD_RegistrationList $$
CREATE PROCEDURE usp_OPD_RegistrationList(IN pKind CHAR(1), IN pRegID INT, IN pFDate DATETIME, IN pTDate DATETIME)
BEGIN
  SELECT v.RegID, v.Dated, v.Dated AS RegDate, v.RegNo, p.PRN, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName,
         CONCAT(v.AgeY, 'Y / ', p.Sex) AS AgeSex, v.Room, v.Room AS RoomNo, IFNULL(d.DoctorName, '') AS DoctorName,
         fn_OPD_Net(pKind, v.RegID) AS Net, fn_OPD_Net(pKind, v.RegID) AS Payable, fn_OPD_Paid(pKind, v.RegID) AS Paid,
         fn_OPD_Net(pKind, v.RegID) - fn_OPD_Paid(pKind, v.RegID) + fn_OPD_Refunded(pKind, v.RegID) AS Balance,
         fn_OPD_Paid(pKind, v.RegID) - fn_OPD_Refunded(pKind, v.RegID) AS NetRefundable
  FROM (
    SELECT o.OPDID AS RegID, o.OPDDate AS Dated, CAST(o.OPDNo AS CHAR) AS RegNo, o.PID, o.AgeY, o.DoctorID,
           IFNULL((SELECT rm.RoomNo FROM tbDoctor dd INNER JOIN tbRoom rm ON rm.RoomId = dd.OPDRoomID WHERE dd.ID = o.DoctorID LIMIT 1), '') AS Room
    FROM tbOPD o
    WHERE pKind = 'O' AND o.IsDeleted = 0 AND o.IsCancel = 0
      AND (IFNULL(pRegID, 0) = 0 OR o.OPDID = pRegID)
      AND (IFNULL(pRegID, 0) > 0 OR DATE(o.OPDDate) BETWEEN DATE(pFDate) AND DATE(pTDate))
    UNION ALL
    SELECT i.IPDID, i.IPDDate, i.IPDNo, i.PID, i.AgeY, i.DoctorID, IFNULL(i.Room, '')
    FROM tbIPD i
    WHERE pKind = 'I' AND i.IsDeleted = 0 AND i.IsCancel = 0
      AND (IFNULL(pRegID, 0) = 0 OR i.IPDID = pRegID)
      AND (IFNULL(pRegID, 0) > 0 OR DATE(i.IPDDate) BETWEEN DATE(pFDate) AND DATE(pTDate))
  ) v INNER JOIN tbPatient p ON p.PID = v.PID LEFT JOIN tbDoctor d ON d.ID = v.DoctorID
  ORDER BY v.RegID DESC;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_ReceiptGetDepartmentList $$
CREATE PROCEDURE usp_TRANSACTIONS_ReceiptGetDepartmentList(IN EntryMode VARCHAR(20))
BEGIN
  SELECT dp.DeptID, dp.DeptCode FROM tbDepartment dp
  WHERE dp.IsDeleted = 0 AND (IFNULL(EntryMode, '') NOT IN ('1', '2', '3', '4')
    OR dp.DeptCode = IF(fn_OPD_ModeKind(EntryMode) = 'I', 'IPD', 'OPD'))
  ORDER BY dp.DeptSNo;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_ReceiptGetPatientList $$
CREATE PROCEDURE usp_TRANSACTIONS_ReceiptGetPatientList(IN FDate DATETIME, IN TDate DATETIME, IN EntryMode VARCHAR(20))
BEGIN
  CALL usp_OPD_RegistrationList(fn_OPD_ModeKind(EntryMode), 0, FDate, TDate);
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_ReceiptGetPatientListByID $$
CREATE PROCEDURE usp_TRANSACTIONS_ReceiptGetPatientListByID(IN RegID INT, IN EntryMode VARCHAR(20))
BEGIN
  CALL usp_OPD_RegistrationList(fn_OPD_ModeKind(EntryMode), IFNULL(RegID, -1), NULL, NULL);
END $$

-- the receipts of a date range whose registration is a visit (modes 1, 3) or an admission (modes 2, 4);
-- pReceiptID > 0: that receipt, whatever its mode
DROP PROCEDURE IF EXISTS usp_OPD_ReceiptRows $$
CREATE PROCEDURE usp_OPD_ReceiptRows(IN pKind CHAR(1), IN pReceiptID INT, IN pFDate DATETIME, IN pTDate DATETIME, IN pDeptID VARCHAR(20))
BEGIN
  SELECT r.ReceiptID, r.ReceiptNo, r.ReceiptDate, r.EntryMode, r.DeptID, r.Paid, r.Balance, r.PayMode, r.RefNo,
         IFNULL(DATE_FORMAT(r.RefDate, '%d/%m/%Y'), '') AS RefDate, r.RefAmount, r.BankId, r.Branch, r.Payable, r.RegID,
         CONCAT(IFNULL(o.AgeY, i.AgeY), 'Y / ', p.Sex) AS AgeSex, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS Patient,
         CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName, p.PRN, IFNULL(d.DoctorName, '') AS DoctorName,
         IFNULL(dp.DeptCode, '') AS DeptCode, IFNULL(o.OPDDate, i.IPDDate) AS RegDate,
         IFNULL(CAST(o.OPDNo AS CHAR), i.IPDNo) AS RegNo,
         IF(i.IPDID IS NULL, IFNULL((SELECT rm.RoomNo FROM tbRoom rm WHERE rm.RoomId = d.OPDRoomID LIMIT 1), ''), IFNULL(i.Room, '')) AS RoomNo
  FROM tbReceipt r
  LEFT JOIN tbOPD o ON fn_OPD_ReceiptOf(r.ReceiptType, r.EntryMode) = 'O' AND o.OPDID = r.RegID
  LEFT JOIN tbIPD i ON fn_OPD_ReceiptOf(r.ReceiptType, r.EntryMode) = 'I' AND i.IPDID = r.RegID
  INNER JOIN tbPatient p ON p.PID = IFNULL(o.PID, i.PID)
  LEFT JOIN tbDoctor d ON d.ID = IFNULL(o.DoctorID, i.DoctorID)
  LEFT JOIN tbDepartment dp ON dp.DeptID = r.DeptID
  WHERE (IFNULL(pReceiptID, 0) > 0 AND r.ReceiptID = pReceiptID)
     OR (IFNULL(pReceiptID, 0) = 0 AND r.IsCancel = 0 AND fn_OPD_ReceiptOf(r.ReceiptType, r.EntryMode) = pKind
         AND DATE(r.ReceiptDate) BETWEEN DATE(pFDate) AND DATE(pTDate)
         AND (IFNULL(pDeptID, '') IN ('', '0') OR r.DeptID = CAST(pDeptID AS SIGNED)))
  ORDER BY r.ReceiptID DESC;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_ReceiptGetListByDate $$
CREATE PROCEDURE usp_TRANSACTIONS_ReceiptGetListByDate(IN FDate DATETIME, IN TDate DATETIME, IN EntryMode VARCHAR(20), IN DeptID VARCHAR(20))
BEGIN
  CALL usp_OPD_ReceiptRows(fn_OPD_ModeKind(EntryMode), 0, FDate, TDate, DeptID);
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_ReceiptGetReceiptListByID $$
CREATE PROCEDURE usp_TRANSACTIONS_ReceiptGetReceiptListByID(IN ReceiptID INT, IN EntryMode VARCHAR(20))
BEGIN
  CALL usp_OPD_ReceiptRows(fn_OPD_ModeKind(EntryMode), IFNULL(ReceiptID, -1), NULL, NULL, NULL);
END $$
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetSlipNo_OPD $$
CREATE PROCEDURE usp_TRANSACTIONS_GetSlipNo_OPD(IN EntryMode INT, IN RegID INT, IN SessionID INT)
BEGIN
  -- the slips of the visit (modes 1, 3) or the admission (modes 2, 4)
  SELECT IFNULL(MAX(r.SlipNo), 0) + 1 AS SlipNo FROM tbReceipt r
  WHERE r.RegID = RegID AND fn_OPD_ReceiptOf(r.ReceiptType, r.EntryMode) = fn_OPD_ModeKind(CAST(EntryMode AS CHAR));
END $$

-- a cancelled receipt no longer stands as the visit's receipt
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_ReceiptCancelOPDUpdate $$
CREATE PROCEDURE usp_TRANSACTIONS_ReceiptCancelOPDUpdate(IN CancelRemark VARCHAR(500), IN ReceiptID INT, IN LoginID INT, IN RegID INT,
  IN EntryMode VARCHAR(20))
BEGIN
  UPDATE tbOPD o SET o.ReceiptID = 0, o.ModifiedBy = LoginID WHERE o.OPDID = RegID AND o.ReceiptID = ReceiptID;
END $$

-- ---------------------------------------------------------------- refunds (Refund); entry modes as for receipts above
DROP PROCEDURE IF EXISTS Refund_InsertRefund $$
CREATE PROCEDURE Refund_InsertRefund(IN RefundTime DATETIME, IN RefundDate DATETIME, IN BillTypeID INT, IN EntryMode VARCHAR(20),
  IN RegNo VARCHAR(30), IN DeptID INT, IN RegID INT, IN RefundAmt DECIMAL(18,2), IN NetRefundable DECIMAL(18,2), IN Paymode VARCHAR(30),
  IN Reason VARCHAR(200), IN Detail VARCHAR(500), IN Remark VARCHAR(500), IN ApprovedBy VARCHAR(100), IN RefundBy VARCHAR(100),
  IN SessionID INT, IN RefNo VARCHAR(50), IN RefDate DATETIME, IN Branch VARCHAR(100), IN RefID INT, IN LoginID INT)
BEGIN
  INSERT INTO tbRefund (RefundNo, RefundDate, RefundTime, BillTypeID, EntryMode, RegNo, DeptID, RegID, RefundAmt, NetRefundable, PayMode,
    Reason, Detail, Remark, ApprovedBy, RefundBy, SessionID, RefNo, RefDate, Branch, RefID, LoginID)
  SELECT IFNULL(MAX(f.RefundNo), 0) + 1, RefundDate, IFNULL(RefundTime, NOW()), IFNULL(BillTypeID, 0), IFNULL(EntryMode, ''),
    IFNULL(RegNo, ''), IFNULL(DeptID, 0), IFNULL(RegID, 0), IFNULL(RefundAmt, 0), IFNULL(NetRefundable, 0), IFNULL(Paymode, ''),
    IFNULL(Reason, ''), IFNULL(Detail, ''), IFNULL(Remark, ''), IFNULL(ApprovedBy, ''), IFNULL(RefundBy, ''), IFNULL(SessionID, 0),
    IFNULL(RefNo, ''), RefDate, IFNULL(Branch, ''), IFNULL(RefID, 0), IFNULL(LoginID, 0)
  FROM tbRefund f WHERE f.SessionID = IFNULL(SessionID, 0);
END $$

DROP PROCEDURE IF EXISTS Refund_GetPatientList $$
CREATE PROCEDURE Refund_GetPatientList(IN FDate DATETIME, IN TDate DATETIME, IN EntryMode VARCHAR(20))
BEGIN
  CALL usp_OPD_RegistrationList(fn_OPD_ModeKind(EntryMode), 0, FDate, TDate);
END $$

DROP PROCEDURE IF EXISTS Refund_GetPatientListByID $$
CREATE PROCEDURE Refund_GetPatientListByID(IN RegID INT, IN EntryMode VARCHAR(20))
BEGIN
  CALL usp_OPD_RegistrationList(fn_OPD_ModeKind(EntryMode), IFNULL(RegID, -1), NULL, NULL);
END $$

-- refunds of a date range of the entry mode's kind (visits: 1, 3; admissions: 2, 4); pRefundID > 0: that refund
DROP PROCEDURE IF EXISTS usp_OPD_RefundRows $$
CREATE PROCEDURE usp_OPD_RefundRows(IN pKind CHAR(1), IN pRefundID INT, IN pFDate DATETIME, IN pTDate DATETIME, IN pDeptID INT)
BEGIN
  SELECT f.RefundID, f.RefundDate, CAST(f.RefundNo AS CHAR) AS RefundNo, f.RegID, f.RegNo, p.PRN,
         CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName, CONCAT(IFNULL(o.AgeY, i.AgeY), 'Y / ', p.Sex) AS AgeSex,
         IF(i.IPDID IS NULL, IFNULL((SELECT rm.RoomNo FROM tbRoom rm WHERE rm.RoomId = d.OPDRoomID LIMIT 1), ''), IFNULL(i.Room, '')) AS RoomNo,
         IFNULL(d.DoctorName, '') AS DoctorName, f.NetRefundable, IFNULL(o.OPDDate, i.IPDDate) AS RegDate, f.Remark, f.Reason, f.RefundBy,
         f.ApprovedBy, f.RefundAmt, f.Detail, f.PayMode, f.RefNo, f.Branch, f.RefID, IFNULL(f.RefDate, f.RefundDate) AS RefDate
  FROM tbRefund f
  LEFT JOIN tbOPD o ON fn_OPD_ModeKind(f.EntryMode) = 'O' AND o.OPDID = f.RegID
  LEFT JOIN tbIPD i ON fn_OPD_ModeKind(f.EntryMode) = 'I' AND i.IPDID = f.RegID
  INNER JOIN tbPatient p ON p.PID = IFNULL(o.PID, i.PID)
  LEFT JOIN tbDoctor d ON d.ID = IFNULL(o.DoctorID, i.DoctorID)
  WHERE (IFNULL(pRefundID, 0) > 0 AND f.RefundID = pRefundID)
     OR (IFNULL(pRefundID, 0) = 0 AND f.IsCancel = 0 AND fn_OPD_ModeKind(f.EntryMode) = pKind
         AND DATE(f.RefundDate) BETWEEN DATE(pFDate) AND DATE(pTDate) AND (IFNULL(pDeptID, 0) = 0 OR f.DeptID = pDeptID))
  ORDER BY f.RefundID DESC;
END $$

DROP PROCEDURE IF EXISTS Refund_GetRefundList $$
CREATE PROCEDURE Refund_GetRefundList(IN FDate DATETIME, IN TDate DATETIME, IN EntryMode VARCHAR(20), IN DeptID INT)
BEGIN
  CALL usp_OPD_RefundRows(fn_OPD_ModeKind(EntryMode), 0, FDate, TDate, DeptID);
END $$

DROP PROCEDURE IF EXISTS Refund_GetRefundListByID $$
CREATE PROCEDURE Refund_GetRefundListByID(IN RefundID INT, IN EntryMode VARCHAR(20))
BEGIN
  CALL usp_OPD_RefundRows(fn_OPD_ModeKind(EntryMode), IFNULL(RefundID, -1), NULL, NULL, NULL);
END $$

DROP PROCEDURE IF EXISTS Refund_CancelRefund $$
CREATE PROCEDURE Refund_CancelRefund(IN RefundID INT, IN CancelRemark VARCHAR(500), IN LoginID INT)
BEGIN
  UPDATE tbRefund f SET f.IsCancel = 1, f.CancelRemark = IFNULL(CancelRemark, ''), f.CancelBy = IFNULL(LoginID, 0), f.CancelDate = NOW()
  WHERE f.RefundID = RefundID;
END $$
DELIMITER ;

-- ---------------------------------------------------------------- seed (keep at the end of the file)
INSERT INTO tbNoSeries (NoFor, TableName, ColumnName, DateColumn, SessionColumn)
SELECT v.n, v.t, v.c, v.d, v.s FROM (
  SELECT 'UHID' n, 'tbPatient' t, 'PRN' c, NULL d, NULL s
  UNION ALL SELECT 'OPDNO', 'tbOPD', 'OPDNo', NULL, 'SessionID'
  UNION ALL SELECT 'OPDPNO', 'tbOPD', 'PNo', NULL, 'SessionID'
  UNION ALL SELECT 'RefundNO', 'tbRefund', 'RefundNo', NULL, 'SessionID'
  UNION ALL SELECT 'OPDProcedureRegNo', 'tbOPDProcedure', 'RegNo', NULL, 'SessionID'
  UNION ALL SELECT 'OPDProcedureBarcode', 'tbOPDProcedure', 'Barcode', NULL, 'SessionID'
) v WHERE NOT EXISTS (SELECT 1 FROM tbNoSeries n WHERE n.NoFor = v.n);

INSERT INTO tbComboList (ComboGp, ComboItem, SortId)
SELECT v.g, v.i, v.s FROM (
  -- RegType's SortId is the entry mode of Receipt and Refund: 1 OPD, 2 admission, 3 OPD follow-up, 4 IPD follow-up
  SELECT 'RegType' g, 'OPD' i, 1 s UNION ALL SELECT 'RegType', 'IPD', 2 UNION ALL SELECT 'RegType', 'OPD Follow Up', 3
  UNION ALL SELECT 'RegType', 'IPD Follow Up', 4
  UNION ALL SELECT 'Paymode', 'Cash', 1 UNION ALL SELECT 'Paymode', 'Cheque', 2 UNION ALL SELECT 'Paymode', 'Card', 3
  UNION ALL SELECT 'ReceiptType', 'Advance', 1 UNION ALL SELECT 'ReceiptType', 'Settlement', 2
) v WHERE NOT EXISTS (SELECT 1 FROM tbComboList c WHERE c.ComboGp = v.g AND c.ComboItem = v.i);

INSERT INTO tbMasterDetail (Field, FieldValue, SNo)
SELECT v.f, v.v, v.s FROM (
  SELECT 'ReferenceBy' f, 'Self' v, 1 s UNION ALL SELECT 'ReferenceBy', 'Newspaper', 2
  UNION ALL SELECT 'DiscountBy', 'Management', 1 UNION ALL SELECT 'DiscountBy', 'Doctor', 2
  UNION ALL SELECT 'ExtraBy', 'Emergency', 1
  UNION ALL SELECT 'Bank', 'State Bank', 1 UNION ALL SELECT 'Bank', 'City Bank', 2
  UNION ALL SELECT 'Religion', 'Hindu', 1 UNION ALL SELECT 'Area', 'City', 1
  UNION ALL SELECT 'Chief Complaint', 'Fever', 1 UNION ALL SELECT 'Past History', 'None', 1 UNION ALL SELECT 'OPD Diagnosis', 'Viral fever', 1
  UNION ALL SELECT 'Reason', 'Wrong entry', 1 UNION ALL SELECT 'RefundBy', 'Cashier', 1 UNION ALL SELECT 'ApprovedBy', 'Manager', 1
) v WHERE NOT EXISTS (SELECT 1 FROM tbMasterDetail m WHERE m.Field = v.f AND m.FieldValue = v.v);

INSERT INTO tbDisease (Name) SELECT v.n FROM (SELECT 'Fever' n UNION ALL SELECT 'Diabetes' UNION ALL SELECT 'Hypertension') v
WHERE NOT EXISTS (SELECT 1 FROM tbDisease d WHERE d.Name = v.n);
