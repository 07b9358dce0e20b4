-- ObneLix, IPD: admissions (tbIPD), patient charges (tbPatientCharges: room shifts are the room head's
-- charge rows), IPD bills (tbBill); procedures of IPD, IPDBill, RoomStatus and Test1; seed rows.
-- Receipts and refunds of an admission are OPD's tbReceipt / tbRefund rows whose RegID is the IPDID.

-- ---------------------------------------------------------------- tables
CREATE TABLE IF NOT EXISTS tbIPD (
  IPDID INT AUTO_INCREMENT PRIMARY KEY,
  BillTypeID INT NOT NULL DEFAULT 0,
  IPDNo VARCHAR(30) NOT NULL DEFAULT '',
  IPDDate DATETIME NULL,            -- the day only (midnight): IPDBill finds an admission by IPDNo and IPDDate
  IPDTime DATETIME NULL,
  PID INT NOT NULL DEFAULT 0,
  AgeY INT NOT NULL DEFAULT 0,
  AgeM INT NOT NULL DEFAULT 0,
  AgeD INT NOT NULL DEFAULT 0,
  DoctorID INT NOT NULL DEFAULT 0,
  ProID INT NOT NULL DEFAULT 0,
  AdmitRoomID INT NOT NULL DEFAULT 0,
  AdmitRoomNo VARCHAR(50) NOT NULL DEFAULT '',
  RoomID INT NOT NULL DEFAULT 0,    -- the room the patient is in now (room shifts move it)
  Room VARCHAR(50) NOT NULL DEFAULT '',
  CaseType INT NOT NULL DEFAULT 0,
  RefByID INT NOT NULL DEFAULT 0,
  PanelID INT NOT NULL DEFAULT 0,
  Panel VARCHAR(150) NOT NULL DEFAULT '',
  SessionID INT NOT NULL DEFAULT 0,
  CareName VARCHAR(150) NOT NULL DEFAULT '',
  CareContact VARCHAR(50) NOT NULL DEFAULT '',
  CareAddress VARCHAR(500) NOT NULL DEFAULT '',
  CareRelation INT NOT NULL DEFAULT 0,
  PatientType VARCHAR(50) NOT NULL DEFAULT '',
  FileNumber VARCHAR(50) NOT NULL DEFAULT '',
  PatientBillType VARCHAR(50) NOT NULL DEFAULT '',
  MLCType VARCHAR(20) NOT NULL DEFAULT '',
  MLCNo VARCHAR(50) NOT NULL DEFAULT '',
  AccidentPalace VARCHAR(200) NOT NULL DEFAULT '',
  PoliceStation INT NOT NULL DEFAULT 0,
  Identification VARCHAR(200) NOT NULL DEFAULT '',
  RegCharges BIGINT NOT NULL DEFAULT 0,
  InsuranceCompany VARCHAR(150) NOT NULL DEFAULT '',
  PolicyNo VARCHAR(50) NOT NULL DEFAULT '',
  CardNo VARCHAR(50) NOT NULL DEFAULT '',
  ValidUpto DATETIME NULL,
  CCNANo VARCHAR(50) NOT NULL DEFAULT '',
  IsPaid TINYINT(1) NOT NULL DEFAULT 0,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,   -- admitted and not yet discharged (a bill with a discharge date ends it)
  IsBill TINYINT(1) NOT NULL DEFAULT 0,
  IsCancel TINYINT(1) NOT NULL DEFAULT 0,
  CancelRemark VARCHAR(500) NOT NULL DEFAULT '',
  CancelBy INT NOT NULL DEFAULT 0,
  CancelDate DATETIME NULL,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  LoginID INT NOT NULL DEFAULT 0,
  ModifiedBy INT NULL,
  ModifiedOn DATETIME NULL,
  KEY ix_tbIPD_No (IPDNo, SessionID),
  KEY ix_tbIPD_Room (RoomID)
);

CREATE TABLE IF NOT EXISTS tbPatientCharges (
  PCID INT AUTO_INCREMENT PRIMARY KEY,
  IPDID INT NOT NULL DEFAULT 0,
  HeadID INT NOT NULL DEFAULT 0,
  Head VARCHAR(150) NOT NULL DEFAULT '',
  HeadDetailID INT NOT NULL DEFAULT 0,
  HeadDetail VARCHAR(200) NOT NULL DEFAULT '',
  HeadTable VARCHAR(100) NOT NULL DEFAULT '',
  Dated DATETIME NULL,
  Timed DATETIME NULL,
  BillTypeID INT NOT NULL DEFAULT 0,
  PanelID INT NOT NULL DEFAULT 0,
  Rate DECIMAL(18,2) NOT NULL DEFAULT 0,
  Qty INT NOT NULL DEFAULT 1,
  Amt DECIMAL(18,2) NOT NULL DEFAULT 0,
  DisByID INT NOT NULL DEFAULT 0,
  DisPer DECIMAL(18,2) NOT NULL DEFAULT 0,
  DisAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  NetPay DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsAcc TINYINT(1) NOT NULL DEFAULT 0,
  AccID INT NOT NULL DEFAULT 0,
  IsPost TINYINT(1) NOT NULL DEFAULT 0,
  IsPaymentDone TINYINT(1) NOT NULL DEFAULT 0,
  IsSentToDD TINYINT(1) NOT NULL DEFAULT 0,
  ModeType VARCHAR(20) NOT NULL DEFAULT 'IPD',
  ShowOnBill TINYINT(1) NOT NULL DEFAULT 1,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  IsOpening TINYINT(1) NOT NULL DEFAULT 0,
  AutoEntry TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  BillID INT NOT NULL DEFAULT 0,
  LoginID INT NOT NULL DEFAULT 0,
  ModifiedBy INT NULL,
  ModifiedOn DATETIME NULL,
  KEY ix_tbPatientCharges_IPD (IPDID, HeadID)
);

CREATE TABLE IF NOT EXISTS tbBill (
  BillID INT AUTO_INCREMENT PRIMARY KEY,
  BillTypeID INT NOT NULL DEFAULT 0,
  BillNo VARCHAR(30) NOT NULL DEFAULT '',
  BillKey INT NOT NULL DEFAULT 0,
  EntryMode VARCHAR(20) NOT NULL DEFAULT '1',
  DeptID INT NOT NULL DEFAULT 0,
  BillDate DATETIME NULL,           -- the day only: IPDBill finds a bill by BillNo and BillDate
  BillTime VARCHAR(20) NOT NULL DEFAULT '',
  RefID INT NOT NULL DEFAULT 0,     -- the admission (tbIPD.IPDID)
  PanelID INT NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  DisByID INT NOT NULL DEFAULT 0,
  DisPer DECIMAL(18,2) NOT NULL DEFAULT 0,
  DisAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  ExtraByID INT NOT NULL DEFAULT 0,
  ExtraAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  NetAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  DiscountedAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  AdvAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  RefundedAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  FinalAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  DOD DATETIME NULL,
  TOD VARCHAR(20) NOT NULL DEFAULT '',
  DischargeStatus VARCHAR(100) NOT NULL DEFAULT '',
  IsAcc TINYINT(1) NOT NULL DEFAULT 0,
  AccID INT NOT NULL DEFAULT 0,
  IsPost TINYINT(1) NOT NULL DEFAULT 0,
  IsSentToDD TINYINT(1) NOT NULL DEFAULT 0,
  IsOpening TINYINT(1) NOT NULL DEFAULT 0,
  ShowReceipt TINYINT(1) NOT NULL DEFAULT 0,
  ApprovedAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  SessionID INT NOT NULL DEFAULT 0,
  IsPrint TINYINT(1) NOT NULL DEFAULT 0,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsCancel TINYINT(1) NOT NULL DEFAULT 0,
  CancelRemark VARCHAR(500) NOT NULL DEFAULT '',
  CancelBy INT NOT NULL DEFAULT 0,
  CancelDate DATETIME NULL,
  LoginID INT NOT NULL DEFAULT 0,
  ModifiedBy INT NULL,
  ModifiedOn DATETIME NULL,
  KEY ix_tbBill_Ref (RefID)
);

-- ---------------------------------------------------------------- helpers
DELIMITER $$
-- the head that room charges (and room shifts) are booked under
DROP FUNCTION IF EXISTS fn_IPD_RoomHeadID $$
CREATE FUNCTION fn_IPD_RoomHeadID() RETURNS INT READS SQL DATA
BEGIN
  DECLARE v INT;
  SELECT h.HeadSettingID INTO v FROM tbHeadSetting h
   WHERE h.IsDeleted = 0 AND (h.MainHead = 'Room' OR h.HeadTable IN ('tbRoom', 'Room', 'R'))
   ORDER BY h.IsMain DESC, h.HeadSNO, h.HeadSettingID LIMIT 1;
  RETURN IFNULL(v, 0);
END $$

-- ---------------------------------------------------------------- IPD (admission)
DROP PROCEDURE IF EXISTS IPD_GetHeadIDByRoom $$
CREATE PROCEDURE IPD_GetHeadIDByRoom(IN HeadTable VARCHAR(100))
BEGIN
  SELECT h.HeadSettingID, h.Head FROM tbHeadSetting h WHERE h.HeadSettingID = fn_IPD_RoomHeadID();
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_InsertIPD $$
CREATE PROCEDURE usp_TRANSACTIONS_InsertIPD(
  INOUT IPDID INT, IN BillTypeID INT, IN IPDNo VARCHAR(30), IN IPDDate DATETIME, IN IPDTime VARCHAR(60), IN PID INT,
  IN AgeY INT, IN AgeM INT, IN AgeD INT, IN DoctorID INT, IN ProID INT, IN AdmitRoomNo VARCHAR(50), IN AdmitRoomID INT,
  IN RoomID INT, IN Room VARCHAR(50), IN CaseType INT, IN RefByID INT, IN PanelID INT, IN Panel VARCHAR(150), IN SessionID INT,
  IN CareName VARCHAR(150), IN CareContact VARCHAR(50), IN CareAddress VARCHAR(500), IN PatientType VARCHAR(50),
  IN FileNumber VARCHAR(50), IN PatientBillType VARCHAR(50), IN CareRelation INT, IN MLCType VARCHAR(20), IN MLCNo VARCHAR(50),
  IN AccidentPalace VARCHAR(200), IN PoliceStation INT, IN Identification VARCHAR(200), IN RegCharges BIGINT,
  IN InsuranceCompany VARCHAR(150), IN PolicyNo VARCHAR(50), IN CardNo VARCHAR(50), IN ValidUpto DATETIME, IN CCNANo VARCHAR(50),
  IN IsPaid TINYINT(1), IN LoginID INT)
BEGIN
  DECLARE vNo VARCHAR(30);
  DECLARE vRoomID INT;
  DECLARE vRoom VARCHAR(50);
  SET vRoomID = IFNULL(NULLIF(RoomID, 0), IFNULL(AdmitRoomID, 0));
  IF vRoomID > 0 AND EXISTS (SELECT 1 FROM tbIPD x WHERE x.RoomID = vRoomID AND x.IsActive = 1 AND x.IsCancel = 0) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The room is taken by another admitted patient';
  END IF;
  SELECT r.RoomNo INTO vRoom FROM tbRoom r WHERE r.RoomId = vRoomID;
  SET vNo = IFNULL(IPDNo, '');
  -- a number missing or taken meanwhile gets the next one of the year
  IF vNo = '' OR vNo = '0' OR EXISTS (SELECT 1 FROM tbIPD x WHERE x.IPDNo = vNo AND x.SessionID = IFNULL(SessionID, 0)) THEN
    SELECT CAST(IFNULL(MAX(CAST(x.IPDNo AS UNSIGNED)), 0) + 1 AS CHAR) INTO vNo FROM tbIPD x WHERE x.SessionID = IFNULL(SessionID, 0);
  END IF;
  INSERT INTO tbIPD (BillTypeID, IPDNo, IPDDate, IPDTime, PID, AgeY, AgeM, AgeD, DoctorID, ProID, AdmitRoomID, AdmitRoomNo, RoomID, Room,
    CaseType, RefByID, PanelID, Panel, SessionID, CareName, CareContact, CareAddress, CareRelation, PatientType, FileNumber,
    PatientBillType, MLCType, MLCNo, AccidentPalace, PoliceStation, Identification, RegCharges, InsuranceCompany, PolicyNo, CardNo,
    ValidUpto, CCNANo, IsPaid, IsActive, LoginID)
  VALUES (IFNULL(BillTypeID, 0), vNo, DATE(IFNULL(IPDDate, CURDATE())), TIMESTAMP(DATE(IFNULL(IPDDate, CURDATE())), fn_TextTime(IPDTime)),
    IFNULL(PID, 0), IFNULL(AgeY, 0), IFNULL(AgeM, 0), IFNULL(AgeD, 0), IFNULL(DoctorID, 0), IFNULL(ProID, 0),
    IFNULL(NULLIF(AdmitRoomID, 0), vRoomID), IFNULL(NULLIF(AdmitRoomNo, ''), IFNULL(NULLIF(Room, ''), IFNULL(vRoom, ''))),
    vRoomID, IFNULL(NULLIF(Room, ''), IFNULL(NULLIF(AdmitRoomNo, ''), IFNULL(vRoom, ''))),
    IFNULL(CaseType, 0), IFNULL(RefByID, 0), IFNULL(PanelID, 0), IFNULL(Panel, ''), IFNULL(SessionID, 0), IFNULL(CareName, ''),
    IFNULL(CareContact, ''), IFNULL(CareAddress, ''), IFNULL(CareRelation, 0), IFNULL(PatientType, ''), IFNULL(FileNumber, ''),
    IFNULL(PatientBillType, ''), IFNULL(MLCType, ''), IFNULL(MLCNo, ''), IFNULL(AccidentPalace, ''), IFNULL(PoliceStation, 0),
    IFNULL(Identification, ''), IFNULL(RegCharges, 0), IFNULL(InsuranceCompany, ''), IFNULL(PolicyNo, ''), IFNULL(CardNo, ''),
    ValidUpto, IFNULL(CCNANo, ''), IFNULL(IsPaid, 0), 1, IFNULL(LoginID, 0));
  SET IPDID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS IPD_UpdateIPD $$
CREATE PROCEDURE IPD_UpdateIPD(
  IN IPDID INT, IN PID INT, IN AgeY INT, IN AgeM INT, IN AgeD INT, IN DoctorID INT, IN ProID INT, IN CaseType INT, IN RefByID INT,
  IN PanelID INT, IN Panel VARCHAR(150), IN SessionID INT, IN CareName VARCHAR(150), IN CareContact VARCHAR(50),
  IN CareAddress VARCHAR(500), IN PatientType VARCHAR(50), IN FileNumber VARCHAR(50), IN PatientBillType VARCHAR(50),
  IN CareRelation INT, IN MLCType VARCHAR(20), IN MLCNo VARCHAR(50), IN AccidentPalace VARCHAR(200), IN PoliceStation INT,
  IN Identification VARCHAR(200), IN InsuranceCompany VARCHAR(150), IN PolicyNo VARCHAR(50), IN CardNo VARCHAR(50),
  IN ValidUpto DATETIME, IN CCNANo VARCHAR(50), IN LoginID INT)
BEGIN
  UPDATE tbIPD i SET
    i.PID = IFNULL(NULLIF(PID, 0), i.PID), i.AgeY = IFNULL(AgeY, 0), i.AgeM = IFNULL(AgeM, 0), i.AgeD = IFNULL(AgeD, 0),
    i.DoctorID = IFNULL(DoctorID, 0), i.ProID = IFNULL(ProID, 0), i.CaseType = IFNULL(CaseType, 0), i.RefByID = IFNULL(RefByID, 0),
    i.PanelID = IFNULL(PanelID, 0), i.Panel = IFNULL(Panel, ''), i.CareName = IFNULL(CareName, ''), i.CareContact = IFNULL(CareContact, ''),
    i.CareAddress = IFNULL(CareAddress, ''), i.PatientType = IFNULL(PatientType, ''), i.FileNumber = IFNULL(FileNumber, ''),
    i.PatientBillType = IFNULL(PatientBillType, ''), i.CareRelation = IFNULL(CareRelation, 0), i.MLCType = IFNULL(MLCType, ''),
    i.MLCNo = IFNULL(MLCNo, ''), i.AccidentPalace = IFNULL(AccidentPalace, ''), i.PoliceStation = IFNULL(PoliceStation, 0),
    i.Identification = IFNULL(Identification, ''), i.InsuranceCompany = IFNULL(InsuranceCompany, ''), i.PolicyNo = IFNULL(PolicyNo, ''),
    i.CardNo = IFNULL(CardNo, ''), i.ValidUpto = ValidUpto, i.CCNANo = IFNULL(CCNANo, ''), i.ModifiedBy = LoginID, i.ModifiedOn = NOW()
  WHERE i.IPDID = IPDID;
END $$

DROP PROCEDURE IF EXISTS IPD_UpdateTPA $$
CREATE PROCEDURE IPD_UpdateTPA(IN IPDID INT, IN InsuranceCompany VARCHAR(150), IN PolicyNo VARCHAR(50), IN CardNo VARCHAR(50),
  IN ValidUpto VARCHAR(60), IN CCNANo VARCHAR(50), IN FileNumber VARCHAR(50), IN PatientBillType VARCHAR(50), IN PanelID INT)
BEGIN
  UPDATE tbIPD i SET i.InsuranceCompany = IFNULL(InsuranceCompany, ''), i.PolicyNo = IFNULL(PolicyNo, ''), i.CardNo = IFNULL(CardNo, ''),
    i.ValidUpto = fn_TextDate(ValidUpto), i.CCNANo = IFNULL(CCNANo, ''), i.FileNumber = IFNULL(FileNumber, ''),
    i.PatientBillType = IFNULL(PatientBillType, ''), i.PanelID = IFNULL(PanelID, 0),
    i.Panel = IFNULL((SELECT p.PanelName FROM tbPanel p WHERE p.PanelId = PanelID), '')
  WHERE i.IPDID = IPDID;
END $$

-- Patients registered between the dates (to admit a registered patient again).
DROP PROCEDURE IF EXISTS IPD_GetPatientList $$
CREATE PROCEDURE IPD_GetPatientList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
  SELECT p.PID, p.PRN, p.PInitial, p.PatientName AS Patient, p.Mobile1, p.Mobile2, p.StateID, p.CityID, p.AreaID, p.Occupation,
         p.G1Initial, p.G1Name, CONCAT(p.AgeY, 'Y / ', p.Sex) AS AgeSex
  FROM tbPatient p
  WHERE p.IsDeleted = 0 AND DATE(p.Dated) BETWEEN DATE(FDate) AND DATE(TDate)
  ORDER BY p.PID DESC;
END $$

DROP PROCEDURE IF EXISTS IPD_GetPatientByUHID $$
CREATE PROCEDURE IPD_GetPatientByUHID(IN PID INT)
BEGIN
  SELECT p.PID, p.PRN, p.PInitial, p.PatientName, p.Mobile1, p.Mobile2, p.StateID, p.CityID, p.AreaID, p.Occupation,
         p.G1Initial, p.G1Name, CAST(IFNULL(NULLIF(p.AgeY, ''), '0') AS SIGNED) AS AgeY,
         CAST(IFNULL(NULLIF(p.AgeM, ''), '0') AS SIGNED) AS AgeM, CAST(IFNULL(NULLIF(p.AgeD, ''), '0') AS SIGNED) AS AgeD,
         IFNULL(p.DOB, '1900-01-01') AS DOB, p.Sex
  FROM tbPatient p WHERE p.PID = PID;
END $$

DROP PROCEDURE IF EXISTS IPD_GetIPDList $$
CREATE PROCEDURE IPD_GetIPDList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
  SELECT i.IPDID, i.IPDNo, i.IPDDate, p.PRN, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName, p.Mobile1, i.DoctorID
  FROM tbIPD i INNER JOIN tbPatient p ON p.PID = i.PID
  WHERE i.IsCancel = 0 AND i.IsDeleted = 0 AND DATE(i.IPDDate) BETWEEN DATE(FDate) AND DATE(TDate)
    AND (IFNULL(SessionID, 0) = 0 OR i.SessionID = SessionID)
  ORDER BY i.IPDID DESC;
END $$

-- Three result sets: the admission, its patient, its admission receipt.
DROP PROCEDURE IF EXISTS IPD_GetIPDByID $$
CREATE PROCEDURE IPD_GetIPDByID(IN IPDID INT)
BEGIN
  SELECT i.IPDID, i.IPDNo, i.IPDDate, i.IPDTime, i.PID, i.AgeY, i.AgeM, i.AgeD, i.DoctorID, i.ProID, i.RefByID, i.IsPaid,
         i.Room, i.RoomID, i.AdmitRoomID, i.AdmitRoomNo, i.CaseType, i.PanelID, i.CareName, i.CareContact, i.CareAddress, i.CareRelation,
         i.MLCType, i.MLCNo, i.AccidentPalace, i.PoliceStation, i.Identification, i.RegCharges, i.FileNumber, i.PatientType,
         i.InsuranceCompany, i.PolicyNo, i.CardNo, IFNULL(DATE_FORMAT(i.ValidUpto, '%d/%m/%Y'), '') AS ValidUpto, i.CCNANo,
         i.PatientBillType, i.IsActive, i.IsCancel
  FROM tbIPD i WHERE i.IPDID = IPDID;
  SELECT p.PID, IFNULL(p.RTime, IFNULL(p.Dated, NOW())) AS RTime, IFNULL(p.Dated, NOW()) AS Dated, p.PRN, p.PInitial, p.PatientName,
         p.Sex, p.RegType, p.AgeY, p.AgeM, p.AgeD, IFNULL(p.DOB, '1900-01-01') AS DOB, p.Mobile1, p.Mobile2, p.Address, p.StateID,
         p.CityID, p.AreaID, p.EmailID, p.PanelID, p.FileNo, p.G1Initial, p.G1Name, p.G2Initial, p.G2Name, p.Occupation,
         p.ReligionId, p.IsLock, p.IsDeleted
  FROM tbIPD i INNER JOIN tbPatient p ON p.PID = i.PID WHERE i.IPDID = IPDID;
  SELECT r.ReceiptID, r.BillTypeID, r.ReceiptKey, r.ReceiptNo, r.ReceiptDate, r.ReceiptTime, r.ReceiptType, r.EntryMode, r.DeptID,
         r.RegID, r.Payable, r.Paid, r.Balance, r.PayMode, r.RefNo, r.RefDate, r.RefAmount, r.BankId, r.Branch, r.IsLock, r.IsDeleted
  FROM tbReceipt r WHERE r.RegID = IPDID AND r.ReceiptType = 'IPD Receipt' AND r.IsCancel = 0
  ORDER BY r.ReceiptID LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS IPD_GetIPDReceiptID $$
CREATE PROCEDURE IPD_GetIPDReceiptID(IN ID INT)
BEGIN
  SELECT r.ReceiptID FROM tbReceipt r WHERE r.RegID = ID AND r.ReceiptType = 'IPD Receipt' AND r.IsCancel = 0
  ORDER BY r.ReceiptID LIMIT 1;
END $$

-- Cancelling frees the room (IsActive 0) and takes the admission's charges off.
DROP PROCEDURE IF EXISTS IPD_CancelIPD $$
CREATE PROCEDURE IPD_CancelIPD(IN IPDID INT, IN CancelRemark VARCHAR(500), IN LoginID INT)
BEGIN
  UPDATE tbIPD i SET i.IsCancel = 1, i.IsActive = 0, i.CancelRemark = IFNULL(CancelRemark, ''), i.CancelBy = IFNULL(LoginID, 0),
    i.CancelDate = NOW() WHERE i.IPDID = IPDID;
  UPDATE tbPatientCharges c SET c.IsActive = 0, c.ModifiedBy = LoginID, c.ModifiedOn = NOW() WHERE c.IPDID = IPDID;
END $$

-- ---------------------------------------------------------------- rooms (IPD, IPDBill, RoomStatus, Test1)
-- Unlocked rooms of unlocked wards that no admitted patient holds.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetAvailableRoomList $$
CREATE PROCEDURE usp_MASTERS_GetAvailableRoomList(IN SessionID INT)
BEGIN
  SELECT r.RoomId, r.WardID, r.RoomNo, r.Rate, r.IsLock, w.WardName
  FROM tbRoom r INNER JOIN tbWard w ON w.WardID = r.WardID
  WHERE r.IsDeleted = 0 AND r.IsLock = 0 AND w.IsDeleted = 0 AND w.IsLock = 0
    AND NOT EXISTS (SELECT 1 FROM tbIPD i WHERE i.RoomID = r.RoomId AND i.IsActive = 1 AND i.IsCancel = 0)
  ORDER BY w.WardName, r.RoomNo;
END $$

-- Every room with who holds it. All: 0 every room, 1 the filled ones, 2 the empty ones.
DROP PROCEDURE IF EXISTS GetRoomStatusList $$
CREATE PROCEDURE GetRoomStatusList(IN `All` INT)
BEGIN
  SELECT w.WardID, w.WardName, w.Charges, IFNULL(w.CheckoutTime, '') AS CheckoutTime, w.HourBasis, w.ICURoom,
         r.RoomId, r.RoomNo, r.Rate,
         IFNULL(TRIM(CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName)), '') AS Patient,
         IFNULL(CONCAT('IPD No ', i.IPDNo, ' / UHID ', p.PRN, ' / ', DATE_FORMAT(i.IPDDate, '%d/%m/%Y'), ' / ', IFNULL(d.DoctorName, '')), '') AS Title
  FROM tbRoom r INNER JOIN tbWard w ON w.WardID = r.WardID
  LEFT JOIN tbIPD i ON i.IPDID = (SELECT MAX(x.IPDID) FROM tbIPD x WHERE x.RoomID = r.RoomId AND x.IsActive = 1 AND x.IsCancel = 0)
  LEFT JOIN tbPatient p ON p.PID = i.PID
  LEFT JOIN tbDoctor d ON d.ID = i.DoctorID
  WHERE r.IsDeleted = 0 AND w.IsDeleted = 0
    AND (IFNULL(`All`, 0) = 0 OR (`All` = 1 AND i.IPDID IS NOT NULL) OR (`All` = 2 AND i.IPDID IS NULL))
  ORDER BY w.WardName, w.WardID, r.RoomNo;
END $$

-- ---------------------------------------------------------------- IPD bill: admission, heads, charges
DROP PROCEDURE IF EXISTS IPDBILL_GetActiveIPDList $$
CREATE PROCEDURE IPDBILL_GetActiveIPDList(IN SessionID INT)
BEGIN
  SELECT i.IPDID, i.IPDNo, i.IPDDate, p.PRN, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName, i.Room,
         IFNULL(d.DoctorName, '') AS DoctorName, IFNULL(a.FieldValue, '') AS Area, p.Mobile1, i.DoctorID
  FROM tbIPD i INNER JOIN tbPatient p ON p.PID = i.PID
  LEFT JOIN tbDoctor d ON d.ID = i.DoctorID
  LEFT JOIN tbMasterDetail a ON CAST(a.MasterDetailID AS CHAR) = p.AreaID
  WHERE i.IsActive = 1 AND i.IsCancel = 0 AND i.IsDeleted = 0
  ORDER BY i.IPDID DESC;
END $$

-- The admission as the bill screen shows it (text columns; the page turns them into JSON).
DROP PROCEDURE IF EXISTS IPDBILL_GetIPDByID $$
CREATE PROCEDURE IPDBILL_GetIPDByID(IN IPDID INT)
BEGIN
  SELECT i.IPDID, i.IPDNo, DATE_FORMAT(i.IPDDate, '%d/%m/%Y') AS IPDDate, DATE_FORMAT(i.IPDTime, '%h:%i %p') AS IPDTime, i.PID, p.PRN,
         CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName, CONCAT(p.AgeY, 'Y / ', p.Sex) AS AgeSex,
         i.PanelID, i.Panel, i.FileNumber, i.PatientType, i.AdmitRoomID, i.AdmitRoomNo, i.RoomID, i.Room,
         IFNULL(r.WardID, 0) AS WardID, i.DoctorID, IFNULL(d.DoctorName, '') AS DoctorName, i.BillTypeID, i.IsActive, i.IsCancel,
         IFNULL((SELECT b.BillID FROM tbBill b WHERE b.RefID = i.IPDID AND b.IsCancel = 0 ORDER BY b.BillID DESC LIMIT 1), 0) AS BillID
  FROM tbIPD i INNER JOIN tbPatient p ON p.PID = i.PID
  LEFT JOIN tbRoom r ON r.RoomId = i.RoomID
  LEFT JOIN tbDoctor d ON d.ID = i.DoctorID
  WHERE i.IPDID = IPDID;
END $$

DROP PROCEDURE IF EXISTS IPDBILL_GetIPDHeadSettingList $$
CREATE PROCEDURE IPDBILL_GetIPDHeadSettingList()
BEGIN
  SELECT h.HeadSettingID, h.HeadSNO, IFNULL(h.HeadType, '') AS HeadType, IFNULL(h.MainHead, '') AS MainHead, h.Head,
    IFNULL(h.HeadCaption, '') AS HeadCaption, h.Rate, h.DrSharePer, h.DrShareVal, h.HSharePer, h.HShareVal,
    IFNULL(h.HeadTable, '') AS HeadTable, CAST(CONCAT('1900-01-01 ', IFNULL(h.AutoTime, '00:00:00')) AS DATETIME) AS AutoTime,
    h.IsLock, h.IsShowONBill, h.IsShowOnWard, h.IsMain, h.IsAutoApply
  FROM tbHeadSetting h WHERE h.IsDeleted = 0 AND h.IsLock = 0 ORDER BY h.HeadSNO, h.Head;
END $$

-- Callers: IPDBill's SavePatientCharges (every column) and the admission's room charge (no PCID, discount, flags).
DROP PROCEDURE IF EXISTS IPDBILL_InsertPatientCharges $$
CREATE PROCEDURE IPDBILL_InsertPatientCharges(
  INOUT PCID INT, IN HeadID INT, IN Head VARCHAR(150), IN HeadDetailID INT, IN HeadDetail VARCHAR(200), IN HeadTable VARCHAR(100),
  IN Dated DATETIME, IN Timed VARCHAR(60), IN IPDID INT, IN BillTypeID INT, IN PanelID INT, IN Rate DECIMAL(18,2), IN Qty INT,
  IN Amt DECIMAL(18,2), IN DisByID INT, IN DisPer DECIMAL(18,2), IN DisAmt DECIMAL(18,2), IN NetPay DECIMAL(18,2),
  IN IsAcc TINYINT(1), IN AccID INT, IN IsPost TINYINT(1), IN IsPaymentDone TINYINT(1), IN IsSentToDD TINYINT(1),
  IN ModeType VARCHAR(20), IN ShowOnBill TINYINT(1), IN IsActive TINYINT(1), IN IsOpening TINYINT(1), IN AutoEntry TINYINT(1),
  IN LoginID INT, IN BillID INT)
BEGIN
  INSERT INTO tbPatientCharges (IPDID, HeadID, Head, HeadDetailID, HeadDetail, HeadTable, Dated, Timed, BillTypeID, PanelID, Rate, Qty,
    Amt, DisByID, DisPer, DisAmt, NetPay, IsAcc, AccID, IsPost, IsPaymentDone, IsSentToDD, ModeType, ShowOnBill, IsActive, IsOpening,
    AutoEntry, IsDeleted, BillID, LoginID)
  VALUES (IFNULL(IPDID, 0), IFNULL(HeadID, 0), IFNULL(Head, ''), IFNULL(HeadDetailID, 0), IFNULL(HeadDetail, ''), IFNULL(HeadTable, ''),
    DATE(IFNULL(Dated, CURDATE())), TIMESTAMP(DATE(IFNULL(Dated, CURDATE())), fn_TextTime(Timed)), IFNULL(BillTypeID, 0),
    IFNULL(PanelID, 0), IFNULL(Rate, 0), IFNULL(Qty, 1), IFNULL(Amt, 0), IFNULL(DisByID, 0), IFNULL(DisPer, 0), IFNULL(DisAmt, 0),
    IFNULL(NetPay, 0), IFNULL(IsAcc, 0), IFNULL(AccID, 0), IFNULL(IsPost, 0), IFNULL(IsPaymentDone, 0), IFNULL(IsSentToDD, 0),
    IFNULL(ModeType, 'IPD'), IFNULL(ShowOnBill, 1), IFNULL(IsActive, 1), IFNULL(IsOpening, 0), IFNULL(AutoEntry, 0), 0,
    IFNULL(BillID, 0), IFNULL(LoginID, 0));
  SET PCID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS IPDBILL_UpdatePatientCharges $$
CREATE PROCEDURE IPDBILL_UpdatePatientCharges(
  IN PCID INT, IN IPDID INT, IN HeadID INT, IN Head VARCHAR(150), IN HeadDetailID INT, IN HeadDetail VARCHAR(200),
  IN HeadTable VARCHAR(100), IN Rate DECIMAL(18,2), IN Qty INT, IN Amt DECIMAL(18,2), IN DisByID INT, IN DisPer DECIMAL(18,2),
  IN DisAmt DECIMAL(18,2), IN NetPay DECIMAL(18,2), IN ShowOnBill TINYINT(1), IN LoginID INT, IN BillID INT)
BEGIN
  UPDATE tbPatientCharges c SET c.HeadID = IFNULL(HeadID, c.HeadID), c.Head = IFNULL(Head, c.Head),
    c.HeadDetailID = IFNULL(HeadDetailID, c.HeadDetailID), c.HeadDetail = IFNULL(HeadDetail, c.HeadDetail),
    c.HeadTable = IFNULL(HeadTable, c.HeadTable), c.Rate = IFNULL(Rate, 0), c.Qty = IFNULL(Qty, 1), c.Amt = IFNULL(Amt, 0),
    c.DisByID = IFNULL(DisByID, 0), c.DisPer = IFNULL(DisPer, 0), c.DisAmt = IFNULL(DisAmt, 0), c.NetPay = IFNULL(NetPay, 0),
    c.ShowOnBill = IFNULL(ShowOnBill, c.ShowOnBill), c.ModifiedBy = LoginID, c.ModifiedOn = NOW()
  WHERE c.PCID = PCID;
END $$

DROP PROCEDURE IF EXISTS IPDBILL_DeletePatientCharges $$
CREATE PROCEDURE IPDBILL_DeletePatientCharges(IN PCID INT, IN LoginID INT, IN BillID INT, IN IPDID INT)
BEGIN
  UPDATE tbPatientCharges c SET c.IsDeleted = 1, c.ModifiedBy = LoginID, c.ModifiedOn = NOW() WHERE c.PCID = PCID;
END $$

DROP PROCEDURE IF EXISTS IPDBILL_GetPatientChargesList $$
CREATE PROCEDURE IPDBILL_GetPatientChargesList(IN IPDID INT)
BEGIN
  SELECT c.PCID, c.Head, c.HeadDetail, c.Dated, c.Timed, c.Rate, c.Qty, c.Amt, c.DisAmt, c.NetPay, c.IsActive, c.IsDeleted, c.ShowOnBill
  FROM tbPatientCharges c WHERE c.IPDID = IPDID AND c.IsDeleted = 0 AND c.IsActive = 1
  ORDER BY c.Dated, c.PCID;
END $$

-- The same charges added up per head, detail and rate.
DROP PROCEDURE IF EXISTS IPDBILL_GetPatientChargesListSummary $$
CREATE PROCEDURE IPDBILL_GetPatientChargesListSummary(IN IPDID INT, IN ViewType VARCHAR(20))
BEGIN
  SELECT c.Head, c.HeadDetail, c.Rate, SUM(c.Qty) AS Qty, SUM(c.Amt) AS Amt, SUM(c.DisAmt) AS DisAmt, SUM(c.NetPay) AS NetPay,
         1 AS IsActive, 0 AS IsDeleted
  FROM tbPatientCharges c WHERE c.IPDID = IPDID AND c.IsDeleted = 0 AND c.IsActive = 1
  GROUP BY c.HeadID, c.Head, c.HeadDetail, c.Rate
  ORDER BY MIN(c.PCID);
END $$

DROP PROCEDURE IF EXISTS IPDBILL_GetPatientChargesByID $$
CREATE PROCEDURE IPDBILL_GetPatientChargesByID(IN PCID INT)
BEGIN
  SELECT c.PCID, c.HeadID, c.Head, c.HeadDetailID, c.HeadDetail, c.HeadTable, c.Dated, c.Timed, c.Rate, c.Qty, c.Amt, c.DisByID,
         c.DisPer, c.DisAmt, c.NetPay, c.IsActive, c.IsDeleted, IFNULL(h.HeadCaption, '') AS HeadCaption, c.ShowOnBill, c.IPDID, c.BillID
  FROM tbPatientCharges c LEFT JOIN tbHeadSetting h ON h.HeadSettingID = c.HeadID
  WHERE c.PCID = PCID;
END $$

-- What the admission owes: its charges, the advance it paid (receipts), what it got back (refunds).
DROP PROCEDURE IF EXISTS IPDBILL_GetAmountDetailsByID $$
CREATE PROCEDURE IPDBILL_GetAmountDetailsByID(IN IPDID INT)
BEGIN
  DECLARE vTotal DECIMAL(18,2);
  DECLARE vAdv DECIMAL(18,2);
  DECLARE vRef DECIMAL(18,2) DEFAULT 0;
  SELECT IFNULL(SUM(c.NetPay), 0) INTO vTotal FROM tbPatientCharges c WHERE c.IPDID = IPDID AND c.IsDeleted = 0 AND c.IsActive = 1;
  SELECT IFNULL(SUM(r.Paid), 0) INTO vAdv FROM tbReceipt r
   WHERE r.RegID = IPDID AND fn_OPD_ReceiptOf(r.ReceiptType, r.EntryMode) = 'I' AND r.IsCancel = 0;
  SELECT IFNULL(SUM(f.RefundAmt), 0) INTO vRef FROM tbRefund f WHERE f.RegID = IPDID AND f.EntryMode IN ('2', '4') AND f.IsCancel = 0;
  SELECT vTotal AS TotalAmount, vAdv AS AdvAmount, vRef AS RefundedAmount, vTotal - vAdv + vRef AS FinalAmount;
END $$

-- Two result sets: the admission's receipts, its refunds.
DROP PROCEDURE IF EXISTS IPDBILL_GetReceiptandRefundList $$
CREATE PROCEDURE IPDBILL_GetReceiptandRefundList(IN IPDID INT)
BEGIN
  SELECT r.ReceiptID, r.ReceiptNo AS RefNo, DATE_FORMAT(r.ReceiptDate, '%d/%m/%Y') AS Dated, r.PayMode, r.Paid AS Amount
  FROM tbReceipt r WHERE r.RegID = IPDID AND fn_OPD_ReceiptOf(r.ReceiptType, r.EntryMode) = 'I' AND r.IsCancel = 0
  ORDER BY r.ReceiptID;
  SELECT f.RefundID, CAST(f.RefundNo AS CHAR) AS RefNo, DATE_FORMAT(f.RefundDate, '%d/%m/%Y') AS Dated, f.PayMode, f.RefundAmt AS Amount
  FROM tbRefund f WHERE f.RegID = IPDID AND f.EntryMode IN ('2', '4') AND f.IsCancel = 0
  ORDER BY f.RefundID;
END $$

-- ---------------------------------------------------------------- IPD bill: room shifts
-- The room charge rows (room head) of an admission are its rooms: the first the admit room, the last the current one.
DROP PROCEDURE IF EXISTS IPDBILL_GetRoomDetailsByIPDID $$
CREATE PROCEDURE IPDBILL_GetRoomDetailsByIPDID(IN IPDID INT)
BEGIN
  DECLARE vHead INT;
  DECLARE vFirst INT;
  DECLARE vLast INT;
  SET vHead = fn_IPD_RoomHeadID();
  SELECT MIN(c.PCID), MAX(c.PCID) INTO vFirst, vLast FROM tbPatientCharges c
   WHERE c.IPDID = IPDID AND c.HeadID = vHead AND c.IsDeleted = 0;
  SELECT IFNULL(fc.HeadDetailID, i.AdmitRoomID) AS AdmitRoomID, IFNULL(fc.HeadDetail, i.AdmitRoomNo) AS AdmitRoom,
         IFNULL(fc.Dated, i.IPDDate) AS AdmitRoomDate, IFNULL(fc.Timed, i.IPDTime) AS AdmitRoomTime,
         IFNULL(lc.HeadDetailID, i.RoomID) AS CurrentRoomID, IFNULL(lc.HeadDetail, i.Room) AS CurrentRoom,
         IFNULL(lc.Dated, i.IPDDate) AS CurrentRoomDate, IFNULL(lc.Timed, i.IPDTime) AS CurrentRoomTime,
         IFNULL((SELECT w.WardName FROM tbRoom r JOIN tbWard w ON w.WardID = r.WardID WHERE r.RoomId = IFNULL(fc.HeadDetailID, i.AdmitRoomID)), '') AS AdmitRoom_Ward,
         IFNULL((SELECT w.WardName FROM tbRoom r JOIN tbWard w ON w.WardID = r.WardID WHERE r.RoomId = IFNULL(lc.HeadDetailID, i.RoomID)), '') AS CurrentRoom_Ward,
         vHead AS HeadID, IFNULL((SELECT h.Head FROM tbHeadSetting h WHERE h.HeadSettingID = vHead), '') AS Head
  FROM tbIPD i
  LEFT JOIN tbPatientCharges fc ON fc.PCID = vFirst
  LEFT JOIN tbPatientCharges lc ON lc.PCID = vLast
  WHERE i.IPDID = IPDID;
END $$

-- Rooms to pick for the admission: the free ones, and (except for a new shift) the rooms it holds itself.
DROP PROCEDURE IF EXISTS IPDBILL_GetActiveAvailableRoomsByIPDID $$
CREATE PROCEDURE IPDBILL_GetActiveAvailableRoomsByIPDID(IN SessionID INT, IN IPDID INT, IN BindFor VARCHAR(20))
BEGIN
  SELECT r.RoomId, r.WardID, r.RoomNo, r.Rate, w.WardName
  FROM tbRoom r INNER JOIN tbWard w ON w.WardID = r.WardID
  WHERE r.IsDeleted = 0 AND r.IsLock = 0 AND w.IsDeleted = 0 AND w.IsLock = 0
    AND (NOT EXISTS (SELECT 1 FROM tbIPD i WHERE i.RoomID = r.RoomId AND i.IsActive = 1 AND i.IsCancel = 0)
         OR (UPPER(IFNULL(BindFor, '')) <> 'NEW' AND EXISTS (SELECT 1 FROM tbIPD i WHERE i.IPDID = IPDID AND i.RoomID = r.RoomId)))
  ORDER BY w.WardName, r.RoomNo;
END $$

-- SaveFor NEW: shift to NewRoomID (a new room charge row from now); ADMIT / CURRENT: put NewRoomID in place of the
-- admit / current room. Result: 1 done, -1 the room is held by another admitted patient, 0 nothing to change.
DROP PROCEDURE IF EXISTS IPDBILL_UpdateIPDRooms $$
CREATE PROCEDURE IPDBILL_UpdateIPDRooms(
  INOUT Result INT, IN IPDID INT, IN AdmitRoomID INT, IN AdmitRoom VARCHAR(50), IN CurrentRoomID INT, IN CurrentRoom VARCHAR(50),
  IN NewRoomID INT, IN NewRoomNo VARCHAR(50), IN SaveFor VARCHAR(20), IN HeadID INT, IN Head VARCHAR(150), IN BillTypeID INT,
  IN PanelID INT, IN Rate DECIMAL(18,2), IN Qty INT, IN Amt DECIMAL(18,2), IN DisByID INT, IN DisPer DECIMAL(18,2),
  IN DisAmt DECIMAL(18,2), IN NetPay DECIMAL(18,2), IN LoginID INT)
BEGIN
  DECLARE vHead INT;
  DECLARE vHeadName VARCHAR(150);
  DECLARE vRoomNo VARCHAR(50);
  DECLARE vRow INT;
  SET Result = 0;
  SET vHead = IFNULL(NULLIF(HeadID, 0), fn_IPD_RoomHeadID());
  SELECT h.Head INTO vHeadName FROM tbHeadSetting h WHERE h.HeadSettingID = vHead;
  SELECT r.RoomNo INTO vRoomNo FROM tbRoom r WHERE r.RoomId = NewRoomID;
  SET vRoomNo = IFNULL(NULLIF(NewRoomNo, ''), vRoomNo);
  IF IFNULL(NewRoomID, 0) > 0 THEN
    IF EXISTS (SELECT 1 FROM tbIPD x WHERE x.RoomID = NewRoomID AND x.IsActive = 1 AND x.IsCancel = 0 AND x.IPDID <> IPDID) THEN
      SET Result = -1;
    ELSEIF UPPER(IFNULL(SaveFor, '')) = 'NEW' THEN
      INSERT INTO tbPatientCharges (IPDID, HeadID, Head, HeadDetailID, HeadDetail, HeadTable, Dated, Timed, BillTypeID, PanelID, Rate,
        Qty, Amt, DisByID, DisPer, DisAmt, NetPay, ModeType, ShowOnBill, IsActive, LoginID)
      VALUES (IPDID, vHead, IFNULL(NULLIF(Head, ''), IFNULL(vHeadName, '')), NewRoomID, IFNULL(vRoomNo, ''), 'R', CURDATE(), NOW(),
        IFNULL(BillTypeID, 0), IFNULL(PanelID, 0), IFNULL(Rate, 0), IFNULL(Qty, 1), IFNULL(Amt, 0), IFNULL(DisByID, 0),
        IFNULL(DisPer, 0), IFNULL(DisAmt, 0), IFNULL(NetPay, 0), 'IPD', 1, 1, IFNULL(LoginID, 0));
      UPDATE tbIPD i SET i.RoomID = NewRoomID, i.Room = IFNULL(vRoomNo, ''), i.ModifiedBy = LoginID, i.ModifiedOn = NOW() WHERE i.IPDID = IPDID;
      SET Result = 1;
    ELSE
      IF UPPER(IFNULL(SaveFor, '')) = 'ADMIT' THEN
        SELECT MIN(c.PCID) INTO vRow FROM tbPatientCharges c WHERE c.IPDID = IPDID AND c.HeadID = vHead AND c.IsDeleted = 0;
        UPDATE tbIPD i SET i.AdmitRoomID = NewRoomID, i.AdmitRoomNo = IFNULL(vRoomNo, '') WHERE i.IPDID = IPDID;
      ELSE
        SELECT MAX(c.PCID) INTO vRow FROM tbPatientCharges c WHERE c.IPDID = IPDID AND c.HeadID = vHead AND c.IsDeleted = 0;
      END IF;
      UPDATE tbPatientCharges c SET c.HeadDetailID = NewRoomID, c.HeadDetail = IFNULL(vRoomNo, ''),
        c.Rate = IFNULL(Rate, c.Rate), c.Qty = IFNULL(Qty, c.Qty), c.Amt = IFNULL(Amt, c.Amt), c.DisByID = IFNULL(DisByID, c.DisByID),
        c.DisPer = IFNULL(DisPer, c.DisPer), c.DisAmt = IFNULL(DisAmt, c.DisAmt), c.NetPay = IFNULL(NetPay, c.NetPay),
        c.ModifiedBy = LoginID, c.ModifiedOn = NOW()
      WHERE c.PCID = vRow;
      -- the current room is the last room row (or the admit room when there is one row only)
      IF vRow = (SELECT MAX(c.PCID) FROM tbPatientCharges c WHERE c.IPDID = IPDID AND c.HeadID = vHead AND c.IsDeleted = 0)
         OR UPPER(IFNULL(SaveFor, '')) <> 'ADMIT' THEN
        UPDATE tbIPD i SET i.RoomID = NewRoomID, i.Room = IFNULL(vRoomNo, ''), i.ModifiedBy = LoginID, i.ModifiedOn = NOW() WHERE i.IPDID = IPDID;
      END IF;
      SET Result = 1;
    END IF;
  END IF;
END $$

-- Takes back the last room shift: its charge row goes and the room before it is the current one again.
DROP PROCEDURE IF EXISTS IPDBILL_UndoRoom $$
CREATE PROCEDURE IPDBILL_UndoRoom(INOUT Result VARCHAR(200), IN IPDID INT, IN HeadID INT, IN LoginID INT)
BEGIN
  DECLARE vHead INT;
  DECLARE vLast INT;
  DECLARE vPrev INT;
  SET vHead = IFNULL(NULLIF(HeadID, 0), fn_IPD_RoomHeadID());
  SELECT MAX(c.PCID) INTO vLast FROM tbPatientCharges c WHERE c.IPDID = IPDID AND c.HeadID = vHead AND c.IsDeleted = 0;
  SELECT MAX(c.PCID) INTO vPrev FROM tbPatientCharges c WHERE c.IPDID = IPDID AND c.HeadID = vHead AND c.IsDeleted = 0 AND c.PCID < vLast;
  IF vPrev IS NULL THEN
    SET Result = 'There is no room shift to undo';
  ELSE
    UPDATE tbPatientCharges c SET c.IsDeleted = 1, c.ModifiedBy = LoginID, c.ModifiedOn = NOW() WHERE c.PCID = vLast;
    UPDATE tbIPD i JOIN tbPatientCharges c ON c.PCID = vPrev
       SET i.RoomID = c.HeadDetailID, i.Room = c.HeadDetail, i.ModifiedBy = LoginID, i.ModifiedOn = NOW()
     WHERE i.IPDID = IPDID;
    SET Result = 'Undo Successfully';
  END IF;
END $$

DROP PROCEDURE IF EXISTS IPDBILL_GetIPDRoomList $$
CREATE PROCEDURE IPDBILL_GetIPDRoomList(IN IPDID INT, IN HeadID INT)
BEGIN
  SELECT c.PCID, c.Dated, c.Timed, c.HeadDetailID, c.HeadDetail
  FROM tbPatientCharges c
  WHERE c.IPDID = IPDID AND c.HeadID = IFNULL(NULLIF(HeadID, 0), fn_IPD_RoomHeadID()) AND c.IsDeleted = 0
  ORDER BY c.PCID;
END $$

-- ---------------------------------------------------------------- IPD bill: the bill
-- One bill per admission. A discharge date ends the stay (the room is free again); the charges get the bill's id.
DROP PROCEDURE IF EXISTS IPDBILL_InsertBill $$
CREATE PROCEDURE IPDBILL_InsertBill(
  INOUT BillID INT, IN BillTypeID INT, IN BillNo VARCHAR(30), IN BillKey INT, IN EntryMode VARCHAR(20), IN DeptID INT,
  IN BillDate DATETIME, IN BillTime VARCHAR(20), IN RefID INT, IN PanelID INT, IN TotalAmount DECIMAL(18,2), IN DisByID INT,
  IN DisPer DECIMAL(18,2), IN DisAmt DECIMAL(18,2), IN ExtraByID INT, IN ExtraAmt DECIMAL(18,2), IN NetAmount DECIMAL(18,2),
  IN DiscountedAmt DECIMAL(18,2), IN AdvAmount DECIMAL(18,2), IN RefundedAmount DECIMAL(18,2), IN FinalAmount DECIMAL(18,2),
  IN DOD VARCHAR(60), IN TOD VARCHAR(20), IN DischargeStatus VARCHAR(100), IN IsAcc TINYINT(1), IN AccId INT, IN IsPost TINYINT(1),
  IN IsSentToDD TINYINT(1), IN IsOpening TINYINT(1), IN ShowReceipt TINYINT(1), IN ApprovedAmt DECIMAL(18,2), IN SessionID INT,
  IN IsPrint TINYINT(1), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  DECLARE vKey INT;
  DECLARE vNo VARCHAR(30);
  DECLARE vNew INT;
  IF NOT EXISTS (SELECT 1 FROM tbIPD i WHERE i.IPDID = RefID AND i.IsCancel = 0) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Select an admitted patient';
  END IF;
  IF EXISTS (SELECT 1 FROM tbBill b WHERE b.RefID = RefID AND b.IsCancel = 0) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'This admission already has a bill';
  END IF;
  SET vKey = IFNULL(BillKey, 0);
  SET vNo = IFNULL(BillNo, '');
  IF vKey <= 0 OR EXISTS (SELECT 1 FROM tbBill x WHERE x.BillTypeID = IFNULL(BillTypeID, 0) AND x.SessionID = IFNULL(SessionID, 0)
        AND x.BillKey = vKey) THEN
    SELECT IFNULL(MAX(x.BillKey), 0) + 1 INTO vKey FROM tbBill x
     WHERE x.BillTypeID = IFNULL(BillTypeID, 0) AND x.SessionID = IFNULL(SessionID, 0);
    SET vNo = CAST(vKey AS CHAR);
  END IF;
  IF vNo = '' OR vNo = '0' THEN SET vNo = CAST(vKey AS CHAR); END IF;
  INSERT INTO tbBill (BillTypeID, BillNo, BillKey, EntryMode, DeptID, BillDate, BillTime, RefID, PanelID, TotalAmount, DisByID, DisPer,
    DisAmt, ExtraByID, ExtraAmt, NetAmount, DiscountedAmt, AdvAmount, RefundedAmount, FinalAmount, DOD, TOD, DischargeStatus, IsAcc,
    AccID, IsPost, IsSentToDD, IsOpening, ShowReceipt, ApprovedAmt, SessionID, IsPrint, IsLock, LoginID)
  VALUES (IFNULL(BillTypeID, 0), vNo, vKey, IFNULL(NULLIF(EntryMode, ''), '1'), IFNULL(DeptID, 0), DATE(IFNULL(BillDate, CURDATE())),
    IFNULL(BillTime, ''), RefID, IFNULL(PanelID, 0), IFNULL(TotalAmount, 0), IFNULL(DisByID, 0), IFNULL(DisPer, 0), IFNULL(DisAmt, 0),
    IFNULL(ExtraByID, 0), IFNULL(ExtraAmt, 0), IFNULL(NetAmount, 0), IFNULL(DiscountedAmt, 0), IFNULL(AdvAmount, 0),
    IFNULL(RefundedAmount, 0), IFNULL(FinalAmount, 0), fn_TextDate(DOD), IFNULL(TOD, ''), IFNULL(DischargeStatus, ''), IFNULL(IsAcc, 0),
    IFNULL(AccId, 0), IFNULL(IsPost, 0), IFNULL(IsSentToDD, 0), IFNULL(IsOpening, 0), IFNULL(ShowReceipt, 0), IFNULL(ApprovedAmt, 0),
    IFNULL(SessionID, 0), IFNULL(IsPrint, 0), IFNULL(IsLock, 0), IFNULL(LoginID, 0));
  SET vNew = LAST_INSERT_ID();
  UPDATE tbPatientCharges c SET c.BillID = vNew WHERE c.IPDID = RefID AND c.IsDeleted = 0;
  UPDATE tbIPD i SET i.IsBill = 1, i.IsActive = IF(fn_TextDate(DOD) IS NULL, i.IsActive, 0) WHERE i.IPDID = RefID;
  SET BillID = vNew;
END $$

DROP PROCEDURE IF EXISTS IPDBILL_UpdateBill $$
CREATE PROCEDURE IPDBILL_UpdateBill(
  IN BillID INT, IN BillTime VARCHAR(20), IN TotalAmount DECIMAL(18,2), IN DisByID INT, IN DisPer DECIMAL(18,2), IN DisAmt DECIMAL(18,2),
  IN ExtraByID INT, IN ExtraAmt DECIMAL(18,2), IN NetAmount DECIMAL(18,2), IN DiscountedAmt DECIMAL(18,2), IN AdvAmount DECIMAL(18,2),
  IN RefundedAmount DECIMAL(18,2), IN FinalAmount DECIMAL(18,2), IN TOD VARCHAR(20), IN DischargeStatus VARCHAR(100),
  IN IsPrint TINYINT(1), IN LoginID INT)
BEGIN
  UPDATE tbBill b SET b.BillTime = IFNULL(BillTime, b.BillTime), b.TotalAmount = IFNULL(TotalAmount, 0), b.DisByID = IFNULL(DisByID, 0),
    b.DisPer = IFNULL(DisPer, 0), b.DisAmt = IFNULL(DisAmt, 0), b.ExtraByID = IFNULL(ExtraByID, 0), b.ExtraAmt = IFNULL(ExtraAmt, 0),
    b.NetAmount = IFNULL(NetAmount, 0), b.DiscountedAmt = IFNULL(DiscountedAmt, 0), b.AdvAmount = IFNULL(AdvAmount, 0),
    b.RefundedAmount = IFNULL(RefundedAmount, 0), b.FinalAmount = IFNULL(FinalAmount, 0), b.TOD = IFNULL(TOD, b.TOD),
    b.DischargeStatus = IFNULL(DischargeStatus, b.DischargeStatus), b.IsPrint = IFNULL(IsPrint, b.IsPrint),
    b.ModifiedBy = LoginID, b.ModifiedOn = NOW()
  WHERE b.BillID = BillID;
END $$

DROP PROCEDURE IF EXISTS IPDBILL_GetBillList $$
CREATE PROCEDURE IPDBILL_GetBillList(IN FromDate DATETIME, IN ToDate DATETIME, IN SessionID INT)
BEGIN
  SELECT b.BillID, b.BillNo, b.BillDate, b.RefID, i.IPDNo, CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName,
         CONCAT(p.AgeY, 'Y / ', p.Sex) AS AgeSex, IFNULL(d.DoctorName, '') AS DoctorName, i.Room
  FROM tbBill b INNER JOIN tbIPD i ON i.IPDID = b.RefID INNER JOIN tbPatient p ON p.PID = i.PID
  LEFT JOIN tbDoctor d ON d.ID = i.DoctorID
  WHERE b.IsCancel = 0 AND DATE(b.BillDate) BETWEEN DATE(FromDate) AND DATE(ToDate)
    AND (IFNULL(SessionID, 0) = 0 OR b.SessionID = SessionID)
  ORDER BY b.BillID DESC;
END $$

-- Three result sets: the bill, its admission, its charges. IDName 'IPDID' reads BillID as the admission's id
-- (its bill, if any); anything else as the bill's id.
DROP PROCEDURE IF EXISTS IPDBILL_GetBillDetails $$
CREATE PROCEDURE IPDBILL_GetBillDetails(IN BillID INT, IN IDName VARCHAR(20))
BEGIN
  DECLARE vBill INT;
  DECLARE vIPD INT;
  IF UPPER(IFNULL(IDName, '')) = 'IPDID' THEN
    SET vIPD = BillID;
    SELECT MAX(b.BillID) INTO vBill FROM tbBill b WHERE b.RefID = vIPD AND b.IsCancel = 0;
  ELSE
    SET vBill = BillID;
    SELECT b.RefID INTO vIPD FROM tbBill b WHERE b.BillID = vBill;
  END IF;
  SELECT b.BillID, b.BillTypeID, b.BillNo, b.BillKey, b.EntryMode, b.DeptID, IFNULL(b.BillDate, '1900-01-01') AS BillDate, b.BillTime,
         b.RefID, b.PanelID, b.TotalAmount, b.DisByID, b.DisPer, b.DisAmt, b.ExtraByID, b.ExtraAmt, b.NetAmount, b.DiscountedAmt,
         b.AdvAmount, b.RefundedAmount, b.FinalAmount, IFNULL(b.DOD, '1900-01-01') AS DOD, b.TOD, b.DischargeStatus, b.IsAcc, b.AccID,
         b.IsPost, b.IsSentToDD, b.IsOpening, b.ShowReceipt, b.ApprovedAmt, b.SessionID, b.IsPrint, b.IsLock
  FROM tbBill b WHERE b.BillID = vBill;
  SELECT i.IPDID, i.IPDNo, DATE_FORMAT(i.IPDDate, '%d/%m/%Y') AS IPDDate, DATE_FORMAT(i.IPDTime, '%h:%i %p') AS IPDTime, p.PRN,
         CONCAT(IFNULL(p.PInitial, ''), ' ', p.PatientName) AS PatientName, CONCAT(p.AgeY, 'Y / ', p.Sex) AS AgeSex, i.PatientType,
         i.AdmitRoomNo, IFNULL(d.DoctorName, '') AS DoctorName, i.Panel, i.FileNumber, i.BillTypeID, i.PanelID,
         IFNULL(r.WardID, 0) AS WardID
  FROM tbIPD i INNER JOIN tbPatient p ON p.PID = i.PID LEFT JOIN tbDoctor d ON d.ID = i.DoctorID LEFT JOIN tbRoom r ON r.RoomId = i.RoomID
  WHERE i.IPDID = vIPD;
  SELECT c.PCID, c.Head, c.HeadDetail, c.Dated, c.Timed, c.Rate, c.Qty, c.Amt, c.DisAmt, c.NetPay, c.IsActive, c.IsDeleted, c.ShowOnBill
  FROM tbPatientCharges c WHERE c.IPDID = vIPD AND c.IsDeleted = 0 AND c.IsActive = 1
  ORDER BY c.Dated, c.PCID;
END $$

-- Cancelling the bill re-opens the admission.
DROP PROCEDURE IF EXISTS IPDBILL_CancelBill $$
CREATE PROCEDURE IPDBILL_CancelBill(IN BillID INT, IN CancelRemark VARCHAR(500), IN LoginID INT)
BEGIN
  DECLARE vIPD INT;
  SELECT b.RefID INTO vIPD FROM tbBill b WHERE b.BillID = BillID AND b.IsCancel = 0;
  UPDATE tbBill b SET b.IsCancel = 1, b.CancelRemark = IFNULL(CancelRemark, ''), b.CancelBy = IFNULL(LoginID, 0), b.CancelDate = NOW()
   WHERE b.BillID = BillID;
  IF vIPD IS NOT NULL THEN
    UPDATE tbPatientCharges c SET c.BillID = 0 WHERE c.IPDID = vIPD AND c.BillID = BillID;
    UPDATE tbIPD i SET i.IsBill = 0, i.IsActive = IF(i.IsCancel = 1, 0, 1) WHERE i.IPDID = vIPD;
  END IF;
END $$

DELIMITER ;

-- ---------------------------------------------------------------- seed
INSERT INTO tbNoSeries (NoFor, TableName, ColumnName, DateColumn, SessionColumn)
SELECT 'IPDNO', 'tbIPD', 'IPDNo', NULL, 'SessionID' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbNoSeries n WHERE n.NoFor = 'IPDNO');

INSERT INTO tbComboList (ComboGp, ComboItem, SortId)
SELECT v.g, v.i, v.s FROM (
  SELECT 'Guardian' g, 'S/O' i, 1 s UNION ALL SELECT 'Guardian', 'D/O', 2 UNION ALL SELECT 'Guardian', 'W/O', 3
  UNION ALL SELECT 'Guardian', 'C/O', 4
  UNION ALL SELECT 'IPDPatientType', 'General', 1 UNION ALL SELECT 'IPDPatientType', 'TPA', 2 UNION ALL SELECT 'IPDPatientType', 'Emergency', 3
  UNION ALL SELECT 'Paymode', 'Cash', 1
) v WHERE NOT EXISTS (SELECT 1 FROM tbComboList c WHERE c.ComboGp = v.g AND c.ComboItem = v.i);

INSERT INTO tbMasterDetail (Field, FieldValue, SNo)
SELECT v.f, v.v, v.s FROM (
  SELECT 'Occupation' f, 'Service' v, 1 s UNION ALL SELECT 'Occupation', 'Business', 2
  UNION ALL SELECT 'ReferenceBy', 'Self', 1
  UNION ALL SELECT 'CaseType', 'Medical', 1 UNION ALL SELECT 'CaseType', 'Surgical', 2
  UNION ALL SELECT 'Relation', 'Father', 1 UNION ALL SELECT 'Relation', 'Spouse', 2
  UNION ALL SELECT 'PoliceStation', 'City Kotwali', 1
  UNION ALL SELECT 'InsuranceCompany', 'National Insurance', 1
  UNION ALL SELECT 'DischargeStatus', 'Recovered', 1 UNION ALL SELECT 'DischargeStatus', 'LAMA', 2 UNION ALL SELECT 'DischargeStatus', 'Referred', 3
  UNION ALL SELECT 'DiscountBy', 'Management', 1
  UNION ALL SELECT 'ExtraBy', 'Emergency', 1
) v WHERE NOT EXISTS (SELECT 1 FROM tbMasterDetail m WHERE m.Field = v.f AND m.FieldValue = v.v);
