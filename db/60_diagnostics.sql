-- Diagnostics: test bookings (Diagnostic), medicine bills (MedicineBilling), test results
-- (TestResult, ReportEntry) and the workload list (Workload). Tables, then procedures, then seed rows.
-- Patients and receipts are OPD's (usp_TRANSACTIONS_InsertPatient / UpdatePatient / ReceiptInsertReceipt /
-- UpdateReceipt / ReceiptCancelReceipt / InsertLogEvent); tests are investigations'; departments masters2's.

-- ---------------------------------------------------------------- tables
CREATE TABLE IF NOT EXISTS tbBooking (
  BookingID INT AUTO_INCREMENT PRIMARY KEY,
  BookingDate DATETIME NULL, BookingTime DATETIME NULL,
  BillTypeID INT NOT NULL DEFAULT 0, SessionID INT NOT NULL DEFAULT 0, CentreID INT NOT NULL DEFAULT 0,
  InfID VARCHAR(30) NOT NULL DEFAULT '', RegNo BIGINT NOT NULL DEFAULT 0, RecordNo VARCHAR(30) NOT NULL DEFAULT '',
  Barcode BIGINT NOT NULL DEFAULT 0, PatientID INT NOT NULL DEFAULT 0,
  BookingAgeY INT NOT NULL DEFAULT 0, BookingAgeM INT NOT NULL DEFAULT 0, BookingAgeD INT NOT NULL DEFAULT 0,
  BookingType VARCHAR(30) NOT NULL DEFAULT '', DoctorID INT NOT NULL DEFAULT 0, ProID INT NOT NULL DEFAULT 0,
  PatientType VARCHAR(30) NOT NULL DEFAULT '', SampleID INT NOT NULL DEFAULT 0, SampleFrom VARCHAR(100) NOT NULL DEFAULT '',
  PanelID INT NOT NULL DEFAULT 0, FileNo VARCHAR(50) NOT NULL DEFAULT '', AccountForID INT NOT NULL DEFAULT 0,
  Charges DECIMAL(18,2) NOT NULL DEFAULT 0, TestList VARCHAR(2000) NOT NULL DEFAULT '', Remark VARCHAR(500) NOT NULL DEFAULT '',
  BookingAmount DECIMAL(18,2) NOT NULL DEFAULT 0, DisByID INT NOT NULL DEFAULT 0, DisPer DECIMAL(18,2) NOT NULL DEFAULT 0,
  DisAmt DECIMAL(18,2) NOT NULL DEFAULT 0, ExtraByID INT NOT NULL DEFAULT 0, ExtraAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsPaid TINYINT(1) NOT NULL DEFAULT 0, Paymode VARCHAR(30) NOT NULL DEFAULT '',
  IsSMS TINYINT(1) NOT NULL DEFAULT 0, IsEmail TINYINT(1) NOT NULL DEFAULT 0, IsPost TINYINT(1) NOT NULL DEFAULT 0,
  IsInsta TINYINT(1) NOT NULL DEFAULT 0, IsPrint TINYINT(1) NOT NULL DEFAULT 0,
  IsCancel TINYINT(1) NOT NULL DEFAULT 0, CancelRemark VARCHAR(500) NOT NULL DEFAULT '', CancelByID INT NULL, CancelDate DATETIME NULL,
  IsDrAcc TINYINT(1) NOT NULL DEFAULT 0, DrAmt DECIMAL(18,2) NOT NULL DEFAULT 0, RegType INT NOT NULL DEFAULT 0,
  RegID INT NOT NULL DEFAULT 0, ValidateByID INT NOT NULL DEFAULT 0, ValidateDate DATETIME NULL,
  LoginID INT NOT NULL DEFAULT 0, ModifiedBy INT NULL, ModifiedAt DATETIME NULL,
  KEY ix_tbBooking_Date (BookingDate), KEY ix_tbBooking_Reg (RegNo), KEY ix_tbBooking_Barcode (Barcode)
);

CREATE TABLE IF NOT EXISTS tbBookingItem (
  BookingItemID INT AUTO_INCREMENT PRIMARY KEY,
  BookingID INT NOT NULL, BItemOrder INT NOT NULL DEFAULT 0, TestID INT NOT NULL DEFAULT 0,
  TestRate DECIMAL(18,2) NOT NULL DEFAULT 0, DeliveryDate DATETIME NULL,
  OutsourceLabID INT NOT NULL DEFAULT 0, DeptID INT NOT NULL DEFAULT 0,
  KEY ix_tbBookingItem (BookingID)
);

-- one registration number per department and day for each booking
CREATE TABLE IF NOT EXISTS tbBookingDeptReg (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Dated DATETIME NULL, DeptID INT NOT NULL DEFAULT 0, BookingID INT NOT NULL DEFAULT 0,
  DeptRegNo INT NOT NULL DEFAULT 0, SessionID INT NOT NULL DEFAULT 0, IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  KEY ix_tbBookingDeptReg (BookingID)
);

-- results of a booking's test items (TestResult, ReportEntry)
CREATE TABLE IF NOT EXISTS tbTestResult (
  TestResultID INT AUTO_INCREMENT PRIMARY KEY,
  BookingID INT NOT NULL, ResultDate DATETIME NULL, ResultTime DATETIME NULL,
  ProfileID INT NOT NULL DEFAULT 0, TestID INT NOT NULL DEFAULT 0, ItemID INT NOT NULL DEFAULT 0,
  TestResult TEXT NULL, TestResultDesc LONGTEXT NULL, Flag VARCHAR(20) NOT NULL DEFAULT '',
  IsFullLength SMALLINT NOT NULL DEFAULT 0, NormalRange VARCHAR(500) NOT NULL DEFAULT '',
  IsOk SMALLINT NOT NULL DEFAULT 0, IsFill SMALLINT NOT NULL DEFAULT 0, IsPrint SMALLINT NOT NULL DEFAULT 1,
  ValidateDocID INT NOT NULL DEFAULT 0, IsRecheck SMALLINT NOT NULL DEFAULT 0, Recheck VARCHAR(500) NOT NULL DEFAULT '',
  LoginID INT NOT NULL DEFAULT 0,
  KEY ix_tbTestResult (BookingID, TestID, ItemID)
);

-- medicine bills (MedicineBilling): the bill and its lines
CREATE TABLE IF NOT EXISTS tbMedicineBilling (
  MedicineBillingID INT AUTO_INCREMENT PRIMARY KEY,
  MedicineBillingDate DATETIME NULL, MedicineBillingTime DATETIME NULL,
  BillTypeID INT NOT NULL DEFAULT 0, SessionID INT NOT NULL DEFAULT 0,
  RegNo BIGINT NOT NULL DEFAULT 0, RecordNo VARCHAR(30) NOT NULL DEFAULT '', Barcode BIGINT NOT NULL DEFAULT 0,
  PatientID INT NOT NULL DEFAULT 0,
  MedicineBillingAgeY INT NOT NULL DEFAULT 0, MedicineBillingAgeM INT NOT NULL DEFAULT 0, MedicineBillingAgeD INT NOT NULL DEFAULT 0,
  MedicineBillingType VARCHAR(30) NOT NULL DEFAULT '', DoctorID INT NOT NULL DEFAULT 0,
  PatientType VARCHAR(30) NOT NULL DEFAULT '', SampleID INT NOT NULL DEFAULT 0, SampleFrom VARCHAR(100) NOT NULL DEFAULT '',
  PanelID INT NOT NULL DEFAULT 0, FileNo VARCHAR(50) NOT NULL DEFAULT '', AccountForID INT NOT NULL DEFAULT 0,
  Charges DECIMAL(18,2) NOT NULL DEFAULT 0, TestList VARCHAR(2000) NOT NULL DEFAULT '', Remark VARCHAR(500) NOT NULL DEFAULT '',
  MedicineBillingAmount DECIMAL(18,2) NOT NULL DEFAULT 0, DisByID INT NOT NULL DEFAULT 0, DisPer DECIMAL(18,2) NOT NULL DEFAULT 0,
  DisAmt DECIMAL(18,2) NOT NULL DEFAULT 0, ExtraByID INT NOT NULL DEFAULT 0, ExtraAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsPaid TINYINT(1) NOT NULL DEFAULT 0, Paymode VARCHAR(30) NOT NULL DEFAULT '',
  IsSMS TINYINT(1) NOT NULL DEFAULT 0, IsEmail TINYINT(1) NOT NULL DEFAULT 0, IsPost TINYINT(1) NOT NULL DEFAULT 0,
  IsInsta TINYINT(1) NOT NULL DEFAULT 0, IsPrint TINYINT(1) NOT NULL DEFAULT 0,
  IsCancel TINYINT(1) NOT NULL DEFAULT 0, CancelRemark VARCHAR(500) NOT NULL DEFAULT '', CancelByID INT NULL, CancelDate DATETIME NULL,
  IsDrAcc TINYINT(1) NOT NULL DEFAULT 0, DrAmt DECIMAL(18,2) NOT NULL DEFAULT 0, RegType INT NOT NULL DEFAULT 0,
  RegID INT NOT NULL DEFAULT 0, ValidateByID INT NULL, LoginID INT NOT NULL DEFAULT 0, ModifiedBy INT NULL,
  KEY ix_tbMedicineBilling_Date (MedicineBillingDate)
);

CREATE TABLE IF NOT EXISTS tbMedicineBillingItem (
  MedicineBillingItemID INT AUTO_INCREMENT PRIMARY KEY,
  MedicineBillingID INT NOT NULL, PItemOrder INT NOT NULL DEFAULT 0, TestID INT NOT NULL DEFAULT 0,
  Qty INT NOT NULL DEFAULT 1, TestRate DECIMAL(18,2) NOT NULL DEFAULT 0, TestAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  ExpiryDate DATETIME NULL, BatchNo VARCHAR(50) NOT NULL DEFAULT '',
  OutsourceLabID INT NOT NULL DEFAULT 0, DeptID INT NOT NULL DEFAULT 0,
  KEY ix_tbMedicineBillingItem (MedicineBillingID)
);

DELIMITER $$

-- ---------------------------------------------------------------- helpers
-- a date from the texts the grids keep: "14/Dec/2025", "14/12/2025", "12/1/2025 12:00:00 AM" (en-US
-- DateTime.ToString()) or ISO; '' is 1900-01-01 as SQL Server reads an empty date.
DROP FUNCTION IF EXISTS fn_Diag_Date $$
CREATE FUNCTION fn_Diag_Date(t VARCHAR(60)) RETURNS DATETIME DETERMINISTIC
BEGIN
  IF t IS NULL THEN RETURN NULL; END IF;
  SET t = TRIM(t);
  IF t = '' THEN RETURN '1900-01-01'; END IF;
  IF t REGEXP '^[0-9]{4}-' THEN RETURN CAST(t AS DATETIME); END IF;
  IF t REGEXP '^[0-9]{1,2}/[A-Za-z]{3}/[0-9]{4}' THEN RETURN STR_TO_DATE(LEFT(t, 11), '%d/%b/%Y'); END IF;
  IF t REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4} ' THEN RETURN STR_TO_DATE(SUBSTRING_INDEX(t, ' ', 1), '%c/%e/%Y'); END IF;
  IF t REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}$' THEN RETURN STR_TO_DATE(t, '%d/%m/%Y'); END IF;
  RETURN NULL;
END $$

-- ================================================================ Diagnostic (bookings)
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_InsertBooking $$
CREATE PROCEDURE usp_TRANSACTIONS_InsertBooking(
  INOUT BookingID INT, IN BookingDate DATETIME, IN BookingTime VARCHAR(60), IN BillTypeID INT, IN SessionID INT,
  IN InfID VARCHAR(30), IN RegNo BIGINT, IN RecordNo VARCHAR(30), IN Barcode BIGINT, IN PatientID INT,
  IN BookingAgeY INT, IN BookingAgeM INT, IN BookingAgeD INT, IN BookingType VARCHAR(30), IN DoctorID INT, IN ProID INT,
  IN PatientType VARCHAR(30), IN SampleID INT, IN SampleFrom VARCHAR(100), IN PanelID INT, IN FileNo VARCHAR(50),
  IN AccountForID INT, IN Charges DECIMAL(18,2), IN TestList VARCHAR(2000), IN Remark VARCHAR(500),
  IN BookingAmount DECIMAL(18,2), IN DisByID INT, IN DisPer DECIMAL(18,2), IN DisAmt DECIMAL(18,2), IN ExtraByID INT,
  IN ExtraAmt DECIMAL(18,2), IN IsPaid TINYINT(1), IN Paymode VARCHAR(30), IN IsSMS TINYINT(1), IN IsEmail TINYINT(1),
  IN IsPost TINYINT(1), IN IsInsta TINYINT(1), IN IsPrint TINYINT(1), IN IsDrAcc TINYINT(1), IN DrAmt DECIMAL(18,2),
  IN RegType INT, IN RegID INT, IN LoginID INT)
BEGIN
  DECLARE vDate DATETIME;
  DECLARE vReg BIGINT;
  DECLARE vBar BIGINT;
  SET vDate = DATE(IFNULL(BookingDate, CURDATE()));
  SET vReg = IFNULL(RegNo, 0);
  SET vBar = IFNULL(Barcode, 0);
  -- the numbers the screen showed may have been taken meanwhile: then the next free ones
  IF vReg <= 0 OR EXISTS (SELECT 1 FROM tbBooking x WHERE x.RegNo = vReg AND DATE(x.BookingDate) = vDate
                                                  AND x.SessionID = IFNULL(SessionID, 0)) THEN
    SELECT IFNULL(MAX(x.RegNo), 0) + 1 INTO vReg FROM tbBooking x
     WHERE DATE(x.BookingDate) = vDate AND x.SessionID = IFNULL(SessionID, 0);
  END IF;
  IF vBar <= 0 OR EXISTS (SELECT 1 FROM tbBooking x WHERE x.Barcode = vBar AND x.SessionID = IFNULL(SessionID, 0)) THEN
    SELECT IFNULL(MAX(x.Barcode), 0) + 1 INTO vBar FROM tbBooking x WHERE x.SessionID = IFNULL(SessionID, 0);
  END IF;
  INSERT INTO tbBooking (BookingDate, BookingTime, BillTypeID, SessionID, InfID, RegNo, RecordNo, Barcode, PatientID,
    BookingAgeY, BookingAgeM, BookingAgeD, BookingType, DoctorID, ProID, PatientType, SampleID, SampleFrom, PanelID, FileNo,
    AccountForID, Charges, TestList, Remark, BookingAmount, DisByID, DisPer, DisAmt, ExtraByID, ExtraAmt, IsPaid, Paymode,
    IsSMS, IsEmail, IsPost, IsInsta, IsPrint, IsDrAcc, DrAmt, RegType, RegID, LoginID)
  VALUES (vDate, TIMESTAMP(vDate, fn_TextTime(BookingTime)), IFNULL(BillTypeID, 0), IFNULL(SessionID, 0), IFNULL(InfID, ''),
    vReg, IFNULL(RecordNo, ''), vBar, IFNULL(PatientID, 0), IFNULL(BookingAgeY, 0), IFNULL(BookingAgeM, 0), IFNULL(BookingAgeD, 0),
    IFNULL(BookingType, ''), IFNULL(DoctorID, 0), IFNULL(ProID, 0), IFNULL(PatientType, ''), IFNULL(SampleID, 0),
    IFNULL(SampleFrom, ''), IFNULL(PanelID, 0), IFNULL(FileNo, ''), IFNULL(AccountForID, 0), IFNULL(Charges, 0),
    IFNULL(TestList, ''), IFNULL(Remark, ''), IFNULL(BookingAmount, 0), IFNULL(DisByID, 0), IFNULL(DisPer, 0), IFNULL(DisAmt, 0),
    IFNULL(ExtraByID, 0), IFNULL(ExtraAmt, 0), IFNULL(IsPaid, 0), IFNULL(Paymode, ''), IFNULL(IsSMS, 0), IFNULL(IsEmail, 0),
    IFNULL(IsPost, 0), IFNULL(IsInsta, 0), IFNULL(IsPrint, 0), IFNULL(IsDrAcc, 0), IFNULL(DrAmt, 0), IFNULL(RegType, 0),
    IFNULL(RegID, 0), IFNULL(LoginID, 0));
  SET BookingID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_UpdateBooking $$
CREATE PROCEDURE usp_TRANSACTIONS_UpdateBooking(
  IN BookingID INT, IN PatientID INT, IN BookingAgeY INT, IN BookingAgeM INT, IN BookingAgeD INT, IN BookingType VARCHAR(30),
  IN DoctorID INT, IN ProID INT, IN PatientType VARCHAR(30), IN SampleID INT, IN SampleFrom VARCHAR(100), IN PanelID INT,
  IN FileNo VARCHAR(50), IN AccountForID INT, IN Charges DECIMAL(18,2), IN TestList VARCHAR(2000), IN Remark VARCHAR(500),
  IN BookingAmount DECIMAL(18,2), IN DisByID INT, IN DisPer DECIMAL(18,2), IN DisAmt DECIMAL(18,2), IN ExtraByID INT,
  IN ExtraAmt DECIMAL(18,2), IN IsPaid TINYINT(1), IN Paymode VARCHAR(30), IN IsSMS TINYINT(1), IN IsEmail TINYINT(1),
  IN IsPost TINYINT(1), IN IsInsta TINYINT(1), IN IsPrint TINYINT(1), IN IsDrAcc TINYINT(1), IN DrAmt DECIMAL(18,2),
  IN RegType INT, IN RegID INT, IN LoginID INT)
BEGIN
  UPDATE tbBooking b SET
    b.PatientID = IFNULL(PatientID, b.PatientID), b.BookingAgeY = IFNULL(BookingAgeY, 0), b.BookingAgeM = IFNULL(BookingAgeM, 0),
    b.BookingAgeD = IFNULL(BookingAgeD, 0), b.BookingType = IFNULL(BookingType, ''), b.DoctorID = IFNULL(DoctorID, 0),
    b.ProID = IFNULL(ProID, 0), b.PatientType = IFNULL(PatientType, ''), b.SampleID = IFNULL(SampleID, 0),
    b.SampleFrom = IFNULL(SampleFrom, ''), b.PanelID = IFNULL(PanelID, 0), b.FileNo = IFNULL(FileNo, ''),
    b.AccountForID = IFNULL(AccountForID, 0), b.Charges = IFNULL(Charges, 0), b.TestList = IFNULL(TestList, ''),
    b.Remark = IFNULL(Remark, ''), b.BookingAmount = IFNULL(BookingAmount, 0), b.DisByID = IFNULL(DisByID, 0),
    b.DisPer = IFNULL(DisPer, 0), b.DisAmt = IFNULL(DisAmt, 0), b.ExtraByID = IFNULL(ExtraByID, 0), b.ExtraAmt = IFNULL(ExtraAmt, 0),
    b.IsPaid = IFNULL(IsPaid, 0), b.Paymode = IFNULL(Paymode, ''), b.IsSMS = IFNULL(IsSMS, 0), b.IsEmail = IFNULL(IsEmail, 0),
    b.IsPost = IFNULL(IsPost, 0), b.IsInsta = IFNULL(IsInsta, 0), b.IsPrint = IFNULL(IsPrint, 0), b.IsDrAcc = IFNULL(IsDrAcc, 0),
    b.DrAmt = IFNULL(DrAmt, 0), b.RegType = IFNULL(RegType, 0), b.RegID = IFNULL(RegID, 0),
    b.ModifiedBy = LoginID, b.ModifiedAt = NOW()
  WHERE b.BookingID = BookingID;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_InsertBookingItem $$
CREATE PROCEDURE usp_TRANSACTIONS_InsertBookingItem(IN BookingID INT, IN BItemOrder INT, IN TestID INT, IN TestRate DECIMAL(18,2),
  IN DeliveryDate VARCHAR(60), IN OutsourceLabID INT, IN DeptID INT)
BEGIN
  INSERT INTO tbBookingItem (BookingID, BItemOrder, TestID, TestRate, DeliveryDate, OutsourceLabID, DeptID)
  VALUES (BookingID, IFNULL(BItemOrder, 0), TestID, IFNULL(TestRate, 0), IFNULL(fn_Diag_Date(DeliveryDate), CURDATE()),
          IFNULL(OutsourceLabID, 0), IFNULL(DeptID, 0));
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_DeleteBookingItem $$
CREATE PROCEDURE usp_TRANSACTIONS_DeleteBookingItem(IN BookingID INT)
BEGIN
  DELETE FROM tbBookingItem WHERE tbBookingItem.BookingID = BookingID;
END $$

-- a department keeps the registration number it got; a new one takes the next of its day
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_InsertDeptReg $$
CREATE PROCEDURE usp_TRANSACTIONS_InsertDeptReg(IN ID INT, IN Dated DATETIME, IN DeptID INT, IN BookingID INT,
  IN DeptRegNo VARCHAR(30), IN SessionID INT)
BEGIN
  DECLARE vNo INT;
  IF NOT EXISTS (SELECT 1 FROM tbBookingDeptReg r WHERE r.BookingID = BookingID AND r.DeptID = DeptID AND r.IsDeleted = 0) THEN
    SELECT IFNULL(MAX(r.DeptRegNo), 0) + 1 INTO vNo FROM tbBookingDeptReg r
     WHERE r.DeptID = DeptID AND DATE(r.Dated) = DATE(Dated) AND r.SessionID = IFNULL(SessionID, 0);
    INSERT INTO tbBookingDeptReg (Dated, DeptID, BookingID, DeptRegNo, SessionID)
    VALUES (Dated, DeptID, BookingID, vNo, IFNULL(SessionID, 0));
  END IF;
END $$

-- DeptID: the booking's departments as "3,8"; registrations of the others are dropped
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_UpdateDeptReg $$
CREATE PROCEDURE usp_TRANSACTIONS_UpdateDeptReg(IN DeptID VARCHAR(500), IN BookingID INT, IN SessionID INT)
BEGIN
  UPDATE tbBookingDeptReg r SET r.IsDeleted = 1
   WHERE r.BookingID = BookingID AND FIND_IN_SET(r.DeptID, REPLACE(IFNULL(DeptID, ''), ' ', '')) = 0;
END $$

-- "record in patient charges" (setting DIAGNOSTIC RECORD IN PATIENT CHARGES): the booking's tests as charges of the
-- admission IPDID, in IPD's tbPatientCharges
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_InsertPatientCharges $$
CREATE PROCEDURE usp_TRANSACTIONS_InsertPatientCharges(IN IPDID INT, IN BookingID INT, IN ChargeType VARCHAR(20))
BEGIN
  IF IFNULL(IPDID, 0) > 0 THEN
    INSERT INTO tbPatientCharges (IPDID, Head, HeadTable, HeadDetailID, HeadDetail, Dated, Timed, BillTypeID, Rate, Qty, Amt, NetPay,
      ModeType, AutoEntry, LoginID)
    SELECT IPDID, 'Diagnostic', 'tbTest', i.TestID, IFNULL(t.TestName, ''), b.BookingDate, b.BookingTime, b.BillTypeID, i.TestRate, 1,
      i.TestRate, i.TestRate, IFNULL(ChargeType, 'S'), 1, b.LoginID
      FROM tbBookingItem i INNER JOIN tbBooking b ON b.BookingID = i.BookingID LEFT JOIN tbTest t ON t.TestID = i.TestID
     WHERE i.BookingID = BookingID;
  END IF;
END $$

-- five result sets: booking, items, receipt, patient, receipt count
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetBookingByBookingID $$
CREATE PROCEDURE usp_TRANSACTIONS_GetBookingByBookingID(IN BookingID INT)
BEGIN
  SELECT b.* FROM tbBooking b WHERE b.BookingID = BookingID;
  SELECT i.BItemOrder, i.TestID, IFNULL(t.TestCode, '') AS TestCode, IFNULL(t.TestInitial, '') AS TestInitial,
         IFNULL(t.TestName, '') AS TestName, i.DeliveryDate, i.TestRate, i.OutsourceLabID, i.DeptID, IFNULL(d.DeptSNo, 0) AS DeptSNo
    FROM tbBookingItem i LEFT JOIN tbTest t ON t.TestID = i.TestID LEFT JOIN tbDepartment d ON d.DeptID = i.DeptID
   WHERE i.BookingID = BookingID ORDER BY i.BItemOrder;
  SELECT r.* FROM tbReceipt r
   WHERE r.RegID = BookingID AND r.ReceiptType = 'Diagnostic Receipt' AND r.IsCancel = 0 ORDER BY r.ReceiptID LIMIT 1;
  SELECT p.PID, IFNULL(p.RTime, IFNULL(p.Dated, NOW())) AS RTime, IFNULL(p.Dated, NOW()) AS Dated, p.PRN, p.PInitial,
         p.PatientName, p.Sex, p.RegType, p.AgeY, p.AgeM, p.AgeD, IFNULL(p.DOB, IFNULL(p.Dated, NOW())) AS DOB, p.Mobile1,
         p.Mobile2, p.Address, p.StateID, p.CityID, p.AreaID, p.EmailID, p.PanelID, p.FileNo, p.G1Initial, p.G1Name,
         p.G2Initial, p.G2Name, p.Occupation, p.ReligionId, p.IsLock, p.IsDeleted
    FROM tbPatient p INNER JOIN tbBooking b ON b.PatientID = p.PID WHERE b.BookingID = BookingID;
  SELECT COUNT(*) AS ReceiptCount FROM tbReceipt r
   WHERE r.RegID = BookingID AND r.ReceiptType = 'Diagnostic Receipt' AND r.IsCancel = 0;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetBookingIDByRegNo $$
CREATE PROCEDURE usp_TRANSACTIONS_GetBookingIDByRegNo(IN RegNo BIGINT, IN BookingDate DATETIME, IN SessionID INT)
BEGIN
  SELECT b.BookingID FROM tbBooking b
   WHERE b.RegNo = RegNo AND DATE(b.BookingDate) = DATE(BookingDate) AND b.SessionID = SessionID ORDER BY b.BookingID;
END $$

-- a barcode is unique within the financial year, so the date does not narrow it
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetBookingIDByBarcode $$
CREATE PROCEDURE usp_TRANSACTIONS_GetBookingIDByBarcode(IN Barcode BIGINT, IN BookingDate DATETIME, IN SessionID INT)
BEGIN
  SELECT b.BookingID FROM tbBooking b WHERE b.Barcode = Barcode AND b.SessionID = SessionID ORDER BY b.BookingID;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetBookingList $$
CREATE PROCEDURE usp_TRANSACTIONS_GetBookingList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
  SELECT b.BookingID, b.BookingDate, b.RegNo, b.Barcode, CONCAT(IFNULL(p.PInitial, ''), ' ', IFNULL(p.PatientName, '')) AS PatientName,
         IFNULL(p.Mobile1, '') AS Mobile1, IFNULL(d.DoctorName, '') AS DoctorName, b.BookingAmount, b.TestList
    FROM tbBooking b LEFT JOIN tbPatient p ON p.PID = b.PatientID LEFT JOIN tbDoctor d ON d.ID = b.DoctorID
   WHERE b.IsCancel = 0 AND b.SessionID = SessionID AND DATE(b.BookingDate) BETWEEN DATE(FDate) AND DATE(TDate)
   ORDER BY b.BookingID DESC;
END $$

-- cancelling a booking cancels its receipts too
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_CancelBooking $$
CREATE PROCEDURE usp_TRANSACTIONS_CancelBooking(IN BookingID INT, IN CancelRemark VARCHAR(500), IN LoginID INT)
BEGIN
  UPDATE tbBooking b SET b.IsCancel = 1, b.CancelRemark = IFNULL(CancelRemark, ''), b.CancelByID = LoginID, b.CancelDate = NOW()
   WHERE b.BookingID = BookingID;
  UPDATE tbReceipt r SET r.IsCancel = 1, r.CancelRemark = IFNULL(CancelRemark, ''), r.CancelBy = IFNULL(LoginID, 0), r.CancelDate = NOW()
   WHERE r.RegID = BookingID AND r.ReceiptType = 'Diagnostic Receipt' AND r.IsCancel = 0;
END $$

-- ================================================================ MedicineBilling
DROP PROCEDURE IF EXISTS MedicineBilling_InsertOPDProc $$
CREATE PROCEDURE MedicineBilling_InsertOPDProc(
  INOUT MedicineBillingID INT, IN MedicineBillingDate DATETIME, IN MedicineBillingTime VARCHAR(60), IN BillTypeID INT,
  IN SessionID INT, IN RegNo BIGINT, IN RecordNo VARCHAR(30), IN Barcode BIGINT, IN PatientID INT,
  IN MedicineBillingAgeY INT, IN MedicineBillingAgeM INT, IN MedicineBillingAgeD INT, IN MedicineBillingType VARCHAR(30),
  IN DoctorID INT, IN PatientType VARCHAR(30), IN SampleID INT, IN SampleFrom VARCHAR(100), IN PanelID INT, IN FileNo VARCHAR(50),
  IN AccountForID INT, IN Charges DECIMAL(18,2), IN TestList VARCHAR(2000), IN Remark VARCHAR(500),
  IN MedicineBillingAmount DECIMAL(18,2), IN DisByID INT, IN DisPer DECIMAL(18,2), IN DisAmt DECIMAL(18,2), IN ExtraByID INT,
  IN ExtraAmt DECIMAL(18,2), IN IsPaid TINYINT(1), IN Paymode VARCHAR(30), IN IsSMS TINYINT(1), IN IsEmail TINYINT(1),
  IN IsPost TINYINT(1), IN IsInsta TINYINT(1), IN IsPrint TINYINT(1), IN IsDrAcc TINYINT(1), IN DrAmt DECIMAL(18,2),
  IN RegType INT, IN RegID INT, IN LoginID INT)
BEGIN
  DECLARE vDate DATETIME;
  DECLARE vReg BIGINT;
  DECLARE vBar BIGINT;
  SET vDate = DATE(IFNULL(MedicineBillingDate, CURDATE()));
  SET vReg = IFNULL(RegNo, 0);
  SET vBar = IFNULL(Barcode, 0);
  IF vReg <= 0 OR EXISTS (SELECT 1 FROM tbMedicineBilling x WHERE x.RegNo = vReg AND DATE(x.MedicineBillingDate) = vDate
                                                          AND x.SessionID = IFNULL(SessionID, 0)) THEN
    SELECT IFNULL(MAX(x.RegNo), 0) + 1 INTO vReg FROM tbMedicineBilling x
     WHERE DATE(x.MedicineBillingDate) = vDate AND x.SessionID = IFNULL(SessionID, 0);
  END IF;
  IF vBar <= 0 OR EXISTS (SELECT 1 FROM tbMedicineBilling x WHERE x.Barcode = vBar AND x.SessionID = IFNULL(SessionID, 0)) THEN
    SELECT IFNULL(MAX(x.Barcode), 0) + 1 INTO vBar FROM tbMedicineBilling x WHERE x.SessionID = IFNULL(SessionID, 0);
  END IF;
  INSERT INTO tbMedicineBilling (MedicineBillingDate, MedicineBillingTime, BillTypeID, SessionID, RegNo, RecordNo, Barcode, PatientID,
    MedicineBillingAgeY, MedicineBillingAgeM, MedicineBillingAgeD, MedicineBillingType, DoctorID, PatientType, SampleID, SampleFrom,
    PanelID, FileNo, AccountForID, Charges, TestList, Remark, MedicineBillingAmount, DisByID, DisPer, DisAmt, ExtraByID, ExtraAmt,
    IsPaid, Paymode, IsSMS, IsEmail, IsPost, IsInsta, IsPrint, IsDrAcc, DrAmt, RegType, RegID, LoginID)
  VALUES (vDate, TIMESTAMP(vDate, fn_TextTime(MedicineBillingTime)), IFNULL(BillTypeID, 0), IFNULL(SessionID, 0), vReg,
    IFNULL(RecordNo, ''), vBar, IFNULL(PatientID, 0), IFNULL(MedicineBillingAgeY, 0), IFNULL(MedicineBillingAgeM, 0),
    IFNULL(MedicineBillingAgeD, 0), IFNULL(MedicineBillingType, ''), IFNULL(DoctorID, 0), IFNULL(PatientType, ''),
    IFNULL(SampleID, 0), IFNULL(SampleFrom, ''), IFNULL(PanelID, 0), IFNULL(FileNo, ''), IFNULL(AccountForID, 0),
    IFNULL(Charges, 0), IFNULL(TestList, ''), IFNULL(Remark, ''), IFNULL(MedicineBillingAmount, 0), IFNULL(DisByID, 0),
    IFNULL(DisPer, 0), IFNULL(DisAmt, 0), IFNULL(ExtraByID, 0), IFNULL(ExtraAmt, 0), IFNULL(IsPaid, 0), IFNULL(Paymode, ''),
    IFNULL(IsSMS, 0), IFNULL(IsEmail, 0), IFNULL(IsPost, 0), IFNULL(IsInsta, 0), IFNULL(IsPrint, 0), IFNULL(IsDrAcc, 0),
    IFNULL(DrAmt, 0), IFNULL(RegType, 0), IFNULL(RegID, 0), IFNULL(LoginID, 0));
  SET MedicineBillingID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS MedicineBilling_UpdateOPDProc $$
CREATE PROCEDURE MedicineBilling_UpdateOPDProc(
  IN MedicineBillingID INT, IN PatientID INT, IN MedicineBillingAgeY INT, IN MedicineBillingAgeM INT, IN MedicineBillingAgeD INT,
  IN MedicineBillingType VARCHAR(30), IN DoctorID INT, IN PatientType VARCHAR(30), IN SampleID INT, IN SampleFrom VARCHAR(100),
  IN PanelID INT, IN FileNo VARCHAR(50), IN AccountForID INT, IN Charges DECIMAL(18,2), IN TestList VARCHAR(2000),
  IN Remark VARCHAR(500), IN MedicineBillingAmount DECIMAL(18,2), IN DisByID INT, IN DisPer DECIMAL(18,2), IN DisAmt DECIMAL(18,2),
  IN ExtraByID INT, IN ExtraAmt DECIMAL(18,2), IN IsPaid TINYINT(1), IN Paymode VARCHAR(30), IN IsSMS TINYINT(1),
  IN IsEmail TINYINT(1), IN IsPost TINYINT(1), IN IsInsta TINYINT(1), IN IsPrint TINYINT(1), IN IsDrAcc TINYINT(1),
  IN DrAmt DECIMAL(18,2), IN RegType INT, IN RegID INT, IN LoginID INT)
BEGIN
  UPDATE tbMedicineBilling m SET
    m.PatientID = IFNULL(PatientID, m.PatientID), m.MedicineBillingAgeY = IFNULL(MedicineBillingAgeY, 0),
    m.MedicineBillingAgeM = IFNULL(MedicineBillingAgeM, 0), m.MedicineBillingAgeD = IFNULL(MedicineBillingAgeD, 0),
    m.MedicineBillingType = IFNULL(MedicineBillingType, ''), m.DoctorID = IFNULL(DoctorID, 0), m.PatientType = IFNULL(PatientType, ''),
    m.SampleID = IFNULL(SampleID, 0), m.SampleFrom = IFNULL(SampleFrom, ''), m.PanelID = IFNULL(PanelID, 0),
    m.FileNo = IFNULL(FileNo, ''), m.AccountForID = IFNULL(AccountForID, 0), m.Charges = IFNULL(Charges, 0),
    m.TestList = IFNULL(TestList, ''), m.Remark = IFNULL(Remark, ''), m.MedicineBillingAmount = IFNULL(MedicineBillingAmount, 0),
    m.DisByID = IFNULL(DisByID, 0), m.DisPer = IFNULL(DisPer, 0), m.DisAmt = IFNULL(DisAmt, 0), m.ExtraByID = IFNULL(ExtraByID, 0),
    m.ExtraAmt = IFNULL(ExtraAmt, 0), m.IsPaid = IFNULL(IsPaid, 0), m.Paymode = IFNULL(Paymode, ''), m.IsSMS = IFNULL(IsSMS, 0),
    m.IsEmail = IFNULL(IsEmail, 0), m.IsPost = IFNULL(IsPost, 0), m.IsInsta = IFNULL(IsInsta, 0), m.IsPrint = IFNULL(IsPrint, 0),
    m.IsDrAcc = IFNULL(IsDrAcc, 0), m.DrAmt = IFNULL(DrAmt, 0), m.RegType = IFNULL(RegType, 0), m.RegID = IFNULL(RegID, 0),
    m.ModifiedBy = LoginID
  WHERE m.MedicineBillingID = MedicineBillingID;
END $$

-- ExpiryDate comes as the grid's text (Add) or as a date (Update); see fn_Diag_Date
DROP PROCEDURE IF EXISTS MedicineBilling_InsertOPDProcItem $$
CREATE PROCEDURE MedicineBilling_InsertOPDProcItem(IN MedicineBillingID INT, IN PItemOrder INT, IN TestID INT, IN Qty INT,
  IN TestRate DECIMAL(18,2), IN TestAmount DECIMAL(18,2), IN ExpiryDate VARCHAR(60), IN BatchNo VARCHAR(50),
  IN OutsourceLabID INT, IN DeptID INT)
BEGIN
  INSERT INTO tbMedicineBillingItem (MedicineBillingID, PItemOrder, TestID, Qty, TestRate, TestAmount, ExpiryDate, BatchNo,
    OutsourceLabID, DeptID)
  VALUES (MedicineBillingID, IFNULL(PItemOrder, 0), TestID, IFNULL(Qty, 1), IFNULL(TestRate, 0), IFNULL(TestAmount, 0),
    fn_Diag_Date(ExpiryDate), IFNULL(BatchNo, ''), IFNULL(OutsourceLabID, 0), IFNULL(DeptID, 0));
END $$

DROP PROCEDURE IF EXISTS MedicineBilling_DeleteOPDProcItem $$
CREATE PROCEDURE MedicineBilling_DeleteOPDProcItem(IN MedicineBillingID INT)
BEGIN
  DELETE FROM tbMedicineBillingItem WHERE tbMedicineBillingItem.MedicineBillingID = MedicineBillingID;
END $$

DROP PROCEDURE IF EXISTS MedicineBilling_GetMedicineBillingByID $$
CREATE PROCEDURE MedicineBilling_GetMedicineBillingByID(IN MedicineBillingID INT)
BEGIN
  SELECT m.* FROM tbMedicineBilling m WHERE m.MedicineBillingID = MedicineBillingID;
  SELECT i.PItemOrder, i.TestID, IFNULL(t.TestCode, '') AS TestCode, IFNULL(t.TestInitial, '') AS TestInitial,
         IFNULL(t.TestName, '') AS TestName, IFNULL(i.ExpiryDate, '1900-01-01') AS ExpiryDate, i.BatchNo, i.TestRate, i.Qty,
         i.TestAmount, i.OutsourceLabID, i.DeptID, IFNULL(d.DeptSNo, 0) AS DeptSNo
    FROM tbMedicineBillingItem i LEFT JOIN tbTest t ON t.TestID = i.TestID LEFT JOIN tbDepartment d ON d.DeptID = i.DeptID
   WHERE i.MedicineBillingID = MedicineBillingID ORDER BY i.PItemOrder;
  SELECT r.* FROM tbReceipt r
   WHERE r.RegID = MedicineBillingID AND r.ReceiptType = 'Medicine Receipt' AND r.IsCancel = 0 ORDER BY r.ReceiptID LIMIT 1;
  SELECT p.PID, IFNULL(p.RTime, IFNULL(p.Dated, NOW())) AS RTime, IFNULL(p.Dated, NOW()) AS Dated, p.PRN, p.PInitial,
         p.PatientName, p.Sex, p.RegType, p.AgeY, p.AgeM, p.AgeD, IFNULL(p.DOB, IFNULL(p.Dated, NOW())) AS DOB, p.Mobile1,
         p.Mobile2, p.Address, p.StateID, p.CityID, p.AreaID, p.EmailID, p.PanelID, p.FileNo, p.G1Initial, p.G1Name,
         p.G2Initial, p.G2Name, p.Occupation, p.ReligionId, p.IsLock, p.IsDeleted
    FROM tbPatient p INNER JOIN tbMedicineBilling m ON m.PatientID = p.PID WHERE m.MedicineBillingID = MedicineBillingID;
  SELECT COUNT(*) AS ReceiptCount FROM tbReceipt r
   WHERE r.RegID = MedicineBillingID AND r.ReceiptType = 'Medicine Receipt' AND r.IsCancel = 0;
END $$

DROP PROCEDURE IF EXISTS MedicineBilling_GetMedicineBillingIDByRegNo $$
CREATE PROCEDURE MedicineBilling_GetMedicineBillingIDByRegNo(IN RegNo BIGINT, IN MedicineBillingDate DATETIME, IN SessionID INT)
BEGIN
  SELECT m.MedicineBillingID FROM tbMedicineBilling m
   WHERE m.RegNo = RegNo AND DATE(m.MedicineBillingDate) = DATE(MedicineBillingDate) AND m.SessionID = SessionID
   ORDER BY m.MedicineBillingID;
END $$

DROP PROCEDURE IF EXISTS MedicineBilling_GetMedicineBillingIDByBarcode $$
CREATE PROCEDURE MedicineBilling_GetMedicineBillingIDByBarcode(IN Barcode BIGINT, IN MedicineBillingDate DATETIME, IN SessionID INT)
BEGIN
  SELECT m.MedicineBillingID FROM tbMedicineBilling m
   WHERE m.Barcode = Barcode AND m.SessionID = SessionID ORDER BY m.MedicineBillingID;
END $$

DROP PROCEDURE IF EXISTS MedicineBilling_GetMedicineBillingList $$
CREATE PROCEDURE MedicineBilling_GetMedicineBillingList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
  SELECT m.MedicineBillingID, m.MedicineBillingDate, m.RegNo, m.Barcode,
         CONCAT(IFNULL(p.PInitial, ''), ' ', IFNULL(p.PatientName, '')) AS PatientName, IFNULL(p.Mobile1, '') AS Mobile1,
         IFNULL(d.DoctorName, '') AS DoctorName, m.MedicineBillingAmount, m.TestList
    FROM tbMedicineBilling m LEFT JOIN tbPatient p ON p.PID = m.PatientID LEFT JOIN tbDoctor d ON d.ID = m.DoctorID
   WHERE m.IsCancel = 0 AND m.SessionID = SessionID AND DATE(m.MedicineBillingDate) BETWEEN DATE(FDate) AND DATE(TDate)
   ORDER BY m.MedicineBillingID DESC;
END $$

DROP PROCEDURE IF EXISTS MedicineBilling_CancelMedicineBilling $$
CREATE PROCEDURE MedicineBilling_CancelMedicineBilling(IN MedicineBillingID INT, IN CancelRemark VARCHAR(500), IN LoginID INT)
BEGIN
  UPDATE tbMedicineBilling m SET m.IsCancel = 1, m.CancelRemark = IFNULL(CancelRemark, ''), m.CancelByID = LoginID, m.CancelDate = NOW()
   WHERE m.MedicineBillingID = MedicineBillingID;
  UPDATE tbReceipt r SET r.IsCancel = 1, r.CancelRemark = IFNULL(CancelRemark, ''), r.CancelBy = IFNULL(LoginID, 0), r.CancelDate = NOW()
   WHERE r.RegID = MedicineBillingID AND r.ReceiptType = 'Medicine Receipt' AND r.IsCancel = 0;
END $$

-- ================================================================ TestResult / ReportEntry / Workload
-- The result structure: every item of every booked test (a profile brings the items of its tests), with the saved
-- result where there is one, else the item's default. TestGroupID > 0 keeps one test group.
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetTestResultByBookingID $$
CREATE PROCEDURE usp_TRANSACTIONS_GetTestResultByBookingID(IN BookingID INT, IN TestGroupID INT)
BEGIN
  SELECT x.ProfileID, x.TestID, ti.ItemID, IFNULL(ti.ISN, '') AS ISN, ti.ItemOrder, IFNULL(ti.ItemName, '') AS ItemName,
         IFNULL(r.TestResult, IFNULL(ti.DefaultResult, '')) AS DefaultResult, IFNULL(ti.FormatResult, '') AS FormatResult,
         IFNULL(ti.Formula, '') AS Formula, IFNULL(r.IsOk, 0) AS IsOk, IFNULL(r.IsPrint, 1) AS IsPrint, ti.IsHelp,
         ti.IsDescriptive, IFNULL(r.IsFullLength, ti.IsFullLength) AS IsFullLength,
         IFNULL(NULLIF(r.TestResultDesc, ''), IFNULL(ti.DefaultResultRtf, '')) AS DefaultResultRtf, IFNULL(ti.Unit, '') AS Unit,
         IFNULL(r.NormalRange, IFNULL(ti.NormalRange, '')) AS NormalRange, IFNULL(r.IsFill, 0) AS IsFill,
         IFNULL(r.Flag, '') AS Flag, IFNULL(ti.AlarmRange, '') AS AlarmRange, IFNULL(r.IsRecheck, 0) AS IsRecheck,
         IFNULL(r.Recheck, '') AS Recheck
    FROM (SELECT 0 AS ProfileID, i.TestID, i.BItemOrder, 0 AS ProfileItemOrder
            FROM tbBookingItem i WHERE i.BookingID = BookingID
          UNION ALL
          SELECT i.TestID, pi.ProfileTestID, i.BItemOrder, pi.ProfileItemOrder
            FROM tbBookingItem i INNER JOIN tbProfileItem pi ON pi.ProfileID = i.TestID WHERE i.BookingID = BookingID) x
    INNER JOIN tbTest t ON t.TestID = x.TestID
    INNER JOIN tbTestItem ti ON ti.TestID = x.TestID AND ti.IsDeleted = 0
    LEFT JOIN tbTestResult r ON r.BookingID = BookingID AND r.TestID = x.TestID AND r.ItemID = ti.ItemID
   WHERE (IFNULL(TestGroupID, 0) = 0 OR t.TestGroupID = TestGroupID)
   ORDER BY x.BItemOrder, x.ProfileItemOrder, ti.ItemOrder;
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetPatientDetailsByBookingID $$
CREATE PROCEDURE usp_TRANSACTIONS_GetPatientDetailsByBookingID(IN BookingID INT)
BEGIN
  SELECT b.BookingID, b.BookingDate, b.BookingTime, b.RegNo, b.Barcode, b.InfID, b.RecordNo,
         CONCAT(IFNULL(p.PInitial, ''), ' ', IFNULL(p.PatientName, '')) AS Name, IFNULL(d.DoctorName, '') AS DoctorName,
         IFNULL((SELECT MAX(r.ValidateDocID) FROM tbTestResult r WHERE r.BookingID = b.BookingID), 0) AS ValidateDocID,
         b.ValidateByID AS ValidateById
    FROM tbBooking b LEFT JOIN tbPatient p ON p.PID = b.PatientID LEFT JOIN tbDoctor d ON d.ID = b.DoctorID
   WHERE b.BookingID = BookingID;
END $$

-- Save clears the booking's results (of one test group when TestGroupID > 0) before writing them again; Delete the same.
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_DeleteTestResultByBookingID $$
CREATE PROCEDURE usp_TRANSACTIONS_DeleteTestResultByBookingID(IN BookingID INT, IN TestGroupID INT, IN LoginID INT)
BEGIN
  DELETE r FROM tbTestResult r LEFT JOIN tbTest t ON t.TestID = r.TestID
   WHERE r.BookingID = BookingID AND (IFNULL(TestGroupID, 0) = 0 OR t.TestGroupID = TestGroupID);
END $$

DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_InsertTestResult $$
CREATE PROCEDURE usp_TRANSACTIONS_InsertTestResult(IN BookingID INT, IN ResultDate DATETIME, IN ResultTime VARCHAR(60),
  IN ProfileID INT, IN TestID INT, IN ItemID INT, IN TestResult TEXT, IN TestResultDesc LONGTEXT, IN Flag VARCHAR(20),
  IN IsFullLength SMALLINT, IN NormalRange VARCHAR(500), IN IsOk SMALLINT, IN IsFill SMALLINT, IN IsPrint SMALLINT,
  IN ValidateDocID INT, IN LoginID INT, IN IsRecheck SMALLINT, IN Recheck VARCHAR(500))
BEGIN
  INSERT INTO tbTestResult (BookingID, ResultDate, ResultTime, ProfileID, TestID, ItemID, TestResult, TestResultDesc, Flag,
    IsFullLength, NormalRange, IsOk, IsFill, IsPrint, ValidateDocID, IsRecheck, Recheck, LoginID)
  VALUES (BookingID, DATE(IFNULL(ResultDate, CURDATE())), TIMESTAMP(DATE(IFNULL(ResultDate, CURDATE())), fn_TextTime(ResultTime)),
    IFNULL(ProfileID, 0), TestID, ItemID, IFNULL(TestResult, ''), IFNULL(TestResultDesc, ''), IFNULL(Flag, ''),
    IFNULL(IsFullLength, 0), IFNULL(NormalRange, ''), IFNULL(IsOk, 0), IFNULL(IsFill, 0), IFNULL(IsPrint, 1),
    IFNULL(ValidateDocID, 0), IFNULL(IsRecheck, 0), IFNULL(Recheck, ''), IFNULL(LoginID, 0));
END $$

-- ValidateById 0 takes the validation back
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_ValidateBooking $$
CREATE PROCEDURE usp_TRANSACTIONS_ValidateBooking(IN BookingID INT, IN ValidateById INT)
BEGIN
  UPDATE tbBooking b SET b.ValidateByID = IFNULL(ValidateById, 0), b.ValidateDate = IF(IFNULL(ValidateById, 0) > 0, NOW(), NULL)
   WHERE b.BookingID = BookingID;
END $$

-- Workload: the bookings of a date range; whr is the screen's T-SQL filter ("where b.IsCancel=0 and b.RegNo='5' ..."
-- over b = tbBooking and p = tbPatient), so this one is dynamic SQL. TestGroup: the booking's test groups, "A,B".
DROP PROCEDURE IF EXISTS usp_MASTERS_GetBookingList $$
CREATE PROCEDURE usp_MASTERS_GetBookingList(IN FromDate DATETIME, IN ToDate DATETIME, IN whr LONGTEXT)
BEGIN
  DECLARE w LONGTEXT;
  SET w = TRIM(IFNULL(whr, ''));
  SET w = IF(w = '', 'WHERE 1 = 1', fn_TSql(w));
  SET @GetBookingList_F = FromDate, @GetBookingList_T = ToDate;
  SET @GetBookingList_q = CONCAT(
    'SELECT b.BookingID, b.RegNo, b.Barcode, DATE_FORMAT(b.BookingDate, ''%d/%m/%Y'') AS BookingDate, ',
    'CONCAT(IFNULL(p.PInitial, ''''), '' '', IFNULL(p.PatientName, '''')) AS PatientName, IFNULL(p.Mobile1, '''') AS Mobile1, ',
    'IFNULL(d.DoctorName, '''') AS DoctorName, b.TestList, b.BookingAmount, b.ValidateByID, ',
    'IF(b.ValidateByID > 0, ''Yes'', ''No'') AS Validated, ',
    'CAST(IFNULL((SELECT GROUP_CONCAT(DISTINCT g.GroupName ORDER BY g.GroupName SEPARATOR '','') FROM tbBookingItem i ',
    'INNER JOIN tbTest t ON t.TestID = i.TestID INNER JOIN tbTestGroup g ON g.GroupID = t.TestGroupID ',
    'WHERE i.BookingID = b.BookingID), '''') AS CHAR(4000)) AS TestGroup ',
    'FROM tbBooking b LEFT JOIN tbPatient p ON p.PID = b.PatientID LEFT JOIN tbDoctor d ON d.ID = b.DoctorID ',
    w, ' AND DATE(b.BookingDate) BETWEEN DATE(@GetBookingList_F) AND DATE(@GetBookingList_T) ORDER BY b.BookingID DESC');
  PREPARE stmt FROM @GetBookingList_q;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END $$

DELIMITER ;

-- ---------------------------------------------------------------- seed rows
-- running numbers: registration numbers restart every day, barcodes run through the financial year
INSERT INTO tbNoSeries (NoFor, TableName, ColumnName, DateColumn, SessionColumn)
SELECT v.n, v.t, v.c, v.d, v.s FROM (
  SELECT 'DiagnoRegNo' AS n, 'tbBooking' AS t, 'RegNo' AS c, 'BookingDate' AS d, 'SessionID' AS s
  UNION ALL SELECT 'DiagnoBarcode', 'tbBooking', 'Barcode', NULL, 'SessionID'
  UNION ALL SELECT 'MedicineBillingRegNo', 'tbMedicineBilling', 'RegNo', 'MedicineBillingDate', 'SessionID'
  UNION ALL SELECT 'MedicineBillingBarcode', 'tbMedicineBilling', 'Barcode', NULL, 'SessionID'
) v WHERE NOT EXISTS (SELECT 1 FROM tbNoSeries n WHERE n.NoFor = v.n);

-- cell counter types offered by TestResult / ReportEntry
INSERT INTO tbComboList (ComboGp, ComboItem, SortId)
SELECT x.g, x.i, x.s FROM (SELECT 'CellType' AS g, 'CBC' AS i, 1 AS s UNION ALL SELECT 'CellType', 'DLC', 2) x
 WHERE NOT EXISTS (SELECT 1 FROM tbComboList c WHERE c.ComboGp = 'CellType');

-- help list of ReportEntry (GetHelpTest)
INSERT INTO tbMasterDetail (Field, FieldValue, SNo)
SELECT x.f, x.v, x.s FROM (SELECT 'Chief Complaint' AS f, 'Fever' AS v, 1 AS s UNION ALL SELECT 'Chief Complaint', 'Headache', 2) x
 WHERE NOT EXISTS (SELECT 1 FROM tbMasterDetail m WHERE m.Field = 'Chief Complaint' AND m.FieldValue = x.v);
