-- ObneLix, Masters II: departments, doctors (+ shifts, IPD rates, shares), employees,
-- wards, rooms, ward charges, IPD head settings; procedures of those screens and of RoleAuthority,
-- Settings (other than the login's list), UserProfile; seed rows.

-- ---------------------------------------------------------------- tables
CREATE TABLE IF NOT EXISTS tbDepartment (
  DeptID INT AUTO_INCREMENT PRIMARY KEY,
  DeptSNo INT NOT NULL DEFAULT 0,
  DeptCode VARCHAR(50) NOT NULL,
  DeptName VARCHAR(150) NOT NULL DEFAULT '',
  MainHeadId INT NOT NULL DEFAULT 0,
  AccountId INT NOT NULL DEFAULT 0,
  BillTypeID INT NOT NULL DEFAULT 0,
  StartCounter INT NOT NULL DEFAULT 0,
  CounterType VARCHAR(50) NULL,
  CounterShift VARCHAR(50) NULL,
  Prefix VARCHAR(50) NULL,
  Suffix VARCHAR(50) NULL,
  CustomId INT NOT NULL DEFAULT 0,
  DeptType VARCHAR(50) NULL,
  Header TEXT NULL,
  Footer TEXT NULL,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy INT NULL, CreatedAt DATETIME NULL, ModifiedBy INT NULL, ModifiedAt DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbDoctor (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  DoctorCode VARCHAR(50) NOT NULL,
  DoctorInitial VARCHAR(20) NULL,
  DoctorName VARCHAR(150) NOT NULL DEFAULT '',
  PrintName VARCHAR(150) NULL,
  IsPrintName TINYINT(1) NOT NULL DEFAULT 0,
  Degree VARCHAR(250) NULL,
  DesignationId INT NOT NULL DEFAULT 0,
  SpecialityId INT NOT NULL DEFAULT 0,
  ReligionId INT NOT NULL DEFAULT 0,
  Compliment VARCHAR(100) NULL,
  DoctorTypeId INT NOT NULL DEFAULT 0,
  AreaId INT NOT NULL DEFAULT 0,
  Address VARCHAR(500) NULL,
  Address1 VARCHAR(500) NULL,
  Email VARCHAR(150) NULL,
  Mobile1 VARCHAR(30) NULL,
  Mobile2 VARCHAR(30) NULL,
  Phone1 VARCHAR(30) NULL,
  Phone2 VARCHAR(30) NULL,
  BookingSMS VARCHAR(30) NULL,
  ResultSMS VARCHAR(30) NULL,
  DayReminder VARCHAR(30) NULL,
  Birthday DATETIME NOT NULL DEFAULT '1900-01-01',
  Anniversary DATETIME NOT NULL DEFAULT '1900-01-01',
  IsBookingSMS TINYINT(1) NOT NULL DEFAULT 0,
  IsResultSMS TINYINT(1) NOT NULL DEFAULT 0,
  IsDayReminder TINYINT(1) NOT NULL DEFAULT 0,
  IsBirthday TINYINT(1) NOT NULL DEFAULT 0,
  IsAnniversary TINYINT(1) NOT NULL DEFAULT 0,
  UserId VARCHAR(50) NULL,
  Password VARCHAR(100) NULL,
  IsRateList TINYINT(1) NOT NULL DEFAULT 0,
  IsHOD TINYINT(1) NOT NULL DEFAULT 0,
  -- set by DoctorSchedule
  ProID INT NOT NULL DEFAULT 0,
  IsOPD TINYINT(1) NOT NULL DEFAULT 0,
  IsIPD TINYINT(1) NOT NULL DEFAULT 0,
  IsService TINYINT(1) NOT NULL DEFAULT 0,
  IsOT TINYINT(1) NOT NULL DEFAULT 0,
  OPDChargeType VARCHAR(20) NULL,
  IPDChargeType VARCHAR(20) NULL,
  OPDNormal DECIMAL(18,2) NOT NULL DEFAULT 0,
  OPDEmergency DECIMAL(18,2) NOT NULL DEFAULT 0,
  OPDNight DECIMAL(18,2) NOT NULL DEFAULT 0,
  ValidityDays INT NOT NULL DEFAULT 0,
  NoVisit INT NOT NULL DEFAULT 0,
  CardDay INT NOT NULL DEFAULT 0,
  CardVisit INT NOT NULL DEFAULT 0,
  OPDRoomID INT NOT NULL DEFAULT 0,
  OPDLimit INT NOT NULL DEFAULT 0,
  ShiftNo INT NOT NULL DEFAULT 0,
  IPDNormal DECIMAL(18,2) NOT NULL DEFAULT 0,
  IPDEmergency DECIMAL(18,2) NOT NULL DEFAULT 0,
  IPDNight DECIMAL(18,2) NOT NULL DEFAULT 0,
  IPDShowOnBill TINYINT(1) NOT NULL DEFAULT 0,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy INT NULL, CreatedAt DATETIME NULL, ModifiedBy INT NULL, ModifiedAt DATETIME NULL
);

-- OPD shifts of a doctor (DoctorSchedule)
CREATE TABLE IF NOT EXISTS tbDoctorShift (
  DoctorShiftId INT AUTO_INCREMENT PRIMARY KEY,
  DoctorId INT NOT NULL,
  ShiftId INT NOT NULL DEFAULT 0,
  DayId INT NOT NULL DEFAULT 0,
  IsDayOff TINYINT(1) NOT NULL DEFAULT 0,
  ShiftFrom VARCHAR(10) NULL,
  ShiftTo VARCHAR(10) NULL,
  ShiftCharges DECIMAL(18,2) NOT NULL DEFAULT 0,
  CreatedBy INT NULL, CreatedAt DATETIME NULL
);

-- IPD visit rates of a doctor per ward (DoctorSchedule)
CREATE TABLE IF NOT EXISTS tbDoctorIPD (
  IPDId INT AUTO_INCREMENT PRIMARY KEY,
  DoctorId INT NOT NULL,
  WardId INT NOT NULL DEFAULT 0,
  DrVisitCharge DECIMAL(18,2) NOT NULL DEFAULT 0,
  DrShare DECIMAL(18,2) NOT NULL DEFAULT 0,
  DrShareType VARCHAR(20) NULL,
  CreatedBy INT NULL, CreatedAt DATETIME NULL
);

-- shares of a doctor (DoctorSchedule)
CREATE TABLE IF NOT EXISTS tbDoctorShare (
  ShareId INT AUTO_INCREMENT PRIMARY KEY,
  DoctorId INT NOT NULL,
  OPDShareType VARCHAR(20) NULL, OPDShare DECIMAL(18,2) NOT NULL DEFAULT 0,
  OPDExtraType VARCHAR(20) NULL, OPDExtra DECIMAL(18,2) NOT NULL DEFAULT 0,
  IPDShareType VARCHAR(20) NULL, IPDShare DECIMAL(18,2) NOT NULL DEFAULT 0,
  IPDExtraType VARCHAR(20) NULL, IPDExtra DECIMAL(18,2) NOT NULL DEFAULT 0,
  SrvcShareType VARCHAR(20) NULL, SrvcShare DECIMAL(18,2) NOT NULL DEFAULT 0,
  SrvcExtraType VARCHAR(20) NULL, SrvcExtra DECIMAL(18,2) NOT NULL DEFAULT 0,
  OTShareType VARCHAR(20) NULL, OTShare DECIMAL(18,2) NOT NULL DEFAULT 0,
  OTExtraType VARCHAR(20) NULL, OTExtra DECIMAL(18,2) NOT NULL DEFAULT 0,
  CreatedBy INT NULL, CreatedAt DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbEmployee (
  EmpID INT AUTO_INCREMENT PRIMARY KEY,
  EmpCode VARCHAR(50) NOT NULL,
  EmpName VARCHAR(150) NOT NULL DEFAULT '',
  DeptID INT NOT NULL DEFAULT 0,
  EmpTypeId INT NOT NULL DEFAULT 0,
  Initial VARCHAR(20) NULL,
  Sex VARCHAR(10) NULL,
  Designation VARCHAR(100) NULL,
  Mobile1 VARCHAR(30) NULL,
  Mobile2 VARCHAR(30) NULL,
  Email VARCHAR(150) NULL,
  Address VARCHAR(500) NULL,
  Charge VARCHAR(50) NULL,
  AreaId INT NOT NULL DEFAULT 0,
  DOB DATETIME NOT NULL DEFAULT '1900-01-01',
  DOJ DATETIME NOT NULL DEFAULT '1900-01-01',
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy INT NULL, CreatedAt DATETIME NULL, ModifiedBy INT NULL, ModifiedAt DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbWard (
  WardID INT AUTO_INCREMENT PRIMARY KEY,
  WardName VARCHAR(150) NOT NULL DEFAULT '',
  Charges DECIMAL(18,2) NOT NULL DEFAULT 0,
  CheckoutTime VARCHAR(20) NULL,
  HourBasis TINYINT(1) NOT NULL DEFAULT 0,
  ICURoom TINYINT(1) NOT NULL DEFAULT 0,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy INT NULL, CreatedAt DATETIME NULL, ModifiedBy INT NULL, ModifiedAt DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbRoom (
  RoomId INT AUTO_INCREMENT PRIMARY KEY,
  WardID INT NOT NULL DEFAULT 0,
  RoomNo VARCHAR(50) NOT NULL DEFAULT '',
  Rate DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbWardCharges (
  WardChargeId INT AUTO_INCREMENT PRIMARY KEY,
  HeadSettingID INT NOT NULL DEFAULT 0,
  WardID INT NOT NULL DEFAULT 0,
  ChargeAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsLock TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbHeadSetting (
  HeadSettingID INT AUTO_INCREMENT PRIMARY KEY,
  HeadSNO INT NOT NULL DEFAULT 0,
  HeadType VARCHAR(50) NULL,
  MainHead VARCHAR(100) NULL,
  Head VARCHAR(150) NOT NULL DEFAULT '',
  HeadCaption VARCHAR(150) NULL,
  Rate DECIMAL(18,2) NOT NULL DEFAULT 0,
  DrSharePer DECIMAL(18,2) NOT NULL DEFAULT 0,
  DrShareVal DECIMAL(18,2) NOT NULL DEFAULT 0,
  HSharePer DECIMAL(18,2) NOT NULL DEFAULT 0,
  HShareVal DECIMAL(18,2) NOT NULL DEFAULT 0,
  HeadTable VARCHAR(100) NULL,
  AutoTime TIME NULL,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsShowONBill TINYINT(1) NOT NULL DEFAULT 0,
  IsShowOnWard TINYINT(1) NOT NULL DEFAULT 0,
  IsMain TINYINT(1) NOT NULL DEFAULT 0,
  IsAutoApply TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy INT NULL, CreatedAt DATETIME NULL, ModifiedBy INT NULL, ModifiedAt DATETIME NULL
);

-- department combos (Department screen only)
CREATE TABLE IF NOT EXISTS tbMainHead (
  HeadId INT AUTO_INCREMENT PRIMARY KEY, HeadName VARCHAR(150) NOT NULL,
  IsLock TINYINT(1) NOT NULL DEFAULT 0, IsDeleted TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS tbAccount (
  AccountId INT AUTO_INCREMENT PRIMARY KEY, AccountName VARCHAR(150) NOT NULL,
  IsLock TINYINT(1) NOT NULL DEFAULT 0, IsDeleted TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS tbCustom (
  CustomId INT AUTO_INCREMENT PRIMARY KEY, CustomName VARCHAR(150) NOT NULL,
  IsLock TINYINT(1) NOT NULL DEFAULT 0, IsDeleted TINYINT(1) NOT NULL DEFAULT 0);

-- ---------------------------------------------------------------- procedures
DELIMITER $$

-- ===== Department
DROP PROCEDURE IF EXISTS usp_MASTERS_GetMainHeadList$$
CREATE PROCEDURE usp_MASTERS_GetMainHeadList(IN `ALL` INT)
BEGIN
  SELECT h.HeadId, h.HeadName FROM tbMainHead h WHERE h.IsDeleted=0 ORDER BY h.HeadName;
END$$
DROP PROCEDURE IF EXISTS usp_MASTERS_GetAccountList$$
CREATE PROCEDURE usp_MASTERS_GetAccountList(IN `ALL` INT)
BEGIN
  SELECT a.AccountId, a.AccountName FROM tbAccount a WHERE a.IsDeleted=0 ORDER BY a.AccountName;
END$$
DROP PROCEDURE IF EXISTS usp_MASTERS_GetCustomList$$
CREATE PROCEDURE usp_MASTERS_GetCustomList(IN `ALL` INT)
BEGIN
  SELECT c.CustomId, c.CustomName FROM tbCustom c WHERE c.IsDeleted=0 ORDER BY c.CustomName;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertDepartment$$
CREATE PROCEDURE usp_MASTERS_InsertDepartment(IN DeptId INT, IN DeptSNo INT, IN DeptCode VARCHAR(50),
  IN DeptName VARCHAR(150), IN MainHeadId INT, IN AccountId INT, IN BillTypeId INT, IN StartCounter INT,
  IN CounterType VARCHAR(50), IN CounterShift VARCHAR(50), IN Prefix VARCHAR(50), IN Suffix VARCHAR(50),
  IN CustomId INT, IN DeptType VARCHAR(50), IN Header TEXT, IN Footer TEXT, IN IsLock TINYINT(1), IN LoginId INT)
BEGIN
  INSERT INTO tbDepartment (DeptSNo, DeptCode, DeptName, MainHeadId, AccountId, BillTypeID, StartCounter,
    CounterType, CounterShift, Prefix, Suffix, CustomId, DeptType, Header, Footer, IsLock, IsDeleted, CreatedBy, CreatedAt)
  VALUES (IFNULL(DeptSNo,0), DeptCode, IFNULL(DeptName,''), IFNULL(MainHeadId,0), IFNULL(AccountId,0), IFNULL(BillTypeId,0),
    IFNULL(StartCounter,0), CounterType, CounterShift, Prefix, Suffix, IFNULL(CustomId,0), DeptType, Header, Footer,
    IFNULL(IsLock,0), 0, LoginId, NOW());
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateDepartment$$
CREATE PROCEDURE usp_MASTERS_UpdateDepartment(IN DeptId INT, IN DeptSNo INT, IN DeptCode VARCHAR(50),
  IN DeptName VARCHAR(150), IN MainHeadId INT, IN AccountId INT, IN BillTypeId INT, IN StartCounter INT,
  IN CounterType VARCHAR(50), IN CounterShift VARCHAR(50), IN Prefix VARCHAR(50), IN Suffix VARCHAR(50),
  IN CustomId INT, IN DeptType VARCHAR(50), IN Header TEXT, IN Footer TEXT, IN IsLock TINYINT(1), IN LoginId INT)
BEGIN
  UPDATE tbDepartment d SET d.DeptSNo=IFNULL(DeptSNo,0), d.DeptCode=DeptCode, d.DeptName=IFNULL(DeptName,''),
    d.MainHeadId=IFNULL(MainHeadId,0), d.AccountId=IFNULL(AccountId,0), d.BillTypeID=IFNULL(BillTypeId,0),
    d.StartCounter=IFNULL(StartCounter,0), d.CounterType=CounterType, d.CounterShift=CounterShift, d.Prefix=Prefix,
    d.Suffix=Suffix, d.CustomId=IFNULL(CustomId,0), d.DeptType=DeptType, d.Header=Header, d.Footer=Footer,
    d.IsLock=IFNULL(IsLock,0), d.ModifiedBy=LoginId, d.ModifiedAt=NOW()
  WHERE d.DeptID=DeptId;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteDepartment$$
CREATE PROCEDURE usp_MASTERS_DeleteDepartment(IN DeptId INT, IN LoginID INT)
BEGIN
  UPDATE tbDepartment d SET d.IsDeleted=1, d.ModifiedBy=LoginID, d.ModifiedAt=NOW() WHERE d.DeptID=DeptId;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetDepartmentList$$
CREATE PROCEDURE usp_MASTERS_GetDepartmentList(IN `ALL` INT)
BEGIN
  SELECT d.DeptID AS DeptId, d.DeptSNo, d.DeptCode, d.DeptName, IFNULL(d.Prefix,'') AS Prefix,
    IFNULL(d.Suffix,'') AS Suffix, IFNULL(d.CounterShift,'') AS CounterShift
  FROM tbDepartment d WHERE d.IsDeleted=0 AND (IFNULL(`ALL`,0)=0 OR d.IsLock=0) ORDER BY d.DeptSNo;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetDeptListByBillTypeID$$
CREATE PROCEDURE usp_MASTERS_GetDeptListByBillTypeID(IN BillTypeID INT, IN FormName VARCHAR(50))
BEGIN
  -- OPDProcedure screens list the OPD-procedure departments; the others every department of the bill type
  -- except the OPD-procedure ones.
  SELECT d.DeptID AS DeptId, d.DeptSNo, d.DeptCode, d.DeptName, IFNULL(d.Prefix,'') AS Prefix,
    IFNULL(d.Suffix,'') AS Suffix, IFNULL(d.CounterShift,'') AS CounterShift
  FROM tbDepartment d
  WHERE d.IsDeleted=0 AND d.IsLock=0 AND d.BillTypeID=BillTypeID
    AND ((UPPER(IFNULL(FormName,''))='OPDPROCEDURE' AND UPPER(IFNULL(d.DeptType,''))='OPDPROCEDURE')
      OR (UPPER(IFNULL(FormName,''))<>'OPDPROCEDURE' AND UPPER(IFNULL(d.DeptType,''))<>'OPDPROCEDURE'))
  ORDER BY d.DeptSNo;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetDepartmentByID$$
CREATE PROCEDURE usp_MASTERS_GetDepartmentByID(IN DeptId INT)
BEGIN
  SELECT d.DeptID AS DeptId, d.DeptSNo, d.DeptCode, d.DeptName, d.MainHeadId, d.AccountId, d.BillTypeID AS BillTypeId,
    d.StartCounter, IFNULL(d.CounterType,'') AS CounterType, IFNULL(d.CounterShift,'') AS CounterShift,
    IFNULL(d.Prefix,'') AS Prefix, IFNULL(d.Suffix,'') AS Suffix, d.CustomId, d.IsLock,
    IFNULL(d.DeptType,'') AS DeptType, IFNULL(d.Header,'') AS Header, IFNULL(d.Footer,'') AS Footer
  FROM tbDepartment d WHERE d.DeptID=DeptId;
END$$


-- ===== Doctor
-- Birthday / Anniversary come as text 'dd-MM-yyyy' or 'dd/MM/yyyy' (empty: none, kept as 1900-01-01).
DROP FUNCTION IF EXISTS fn_M2_Date$$
CREATE FUNCTION fn_M2_Date(v VARCHAR(30)) RETURNS DATETIME DETERMINISTIC
BEGIN
  IF v IS NULL OR TRIM(v)='' THEN RETURN '1900-01-01'; END IF;
  RETURN IFNULL(STR_TO_DATE(REPLACE(TRIM(v),'/','-'),'%d-%m-%Y'), '1900-01-01');
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertDoctor$$
CREATE PROCEDURE usp_MASTERS_InsertDoctor(INOUT ID INT, IN DoctorCode VARCHAR(50), IN DoctorInitial VARCHAR(20), IN DoctorName VARCHAR(150), IN PrintName VARCHAR(150), IN IsPrintName TINYINT(1), IN Degree VARCHAR(250), IN DesignationId INT, IN SpecialityId INT, IN ReligionId INT, IN Compliment VARCHAR(100), IN DoctorTypeId INT, IN AreaId INT, IN Address VARCHAR(500), IN Address1 VARCHAR(500), IN Email VARCHAR(150), IN Mobile1 VARCHAR(30), IN Mobile2 VARCHAR(30), IN Phone1 VARCHAR(30), IN Phone2 VARCHAR(30), IN BookingSMS VARCHAR(30), IN ResultSMS VARCHAR(30), IN DayReminder VARCHAR(30), IN Birthday VARCHAR(30), IN Anniversary VARCHAR(30), IN IsBookingSMS TINYINT(1), IN IsResultSMS TINYINT(1), IN IsDayReminder TINYINT(1), IN IsBirthday TINYINT(1), IN IsAnniversary TINYINT(1), IN UserId VARCHAR(50), IN Password VARCHAR(100), IN IsRateList TINYINT(1), IN IsHOD TINYINT(1), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  INSERT INTO tbDoctor (DoctorCode, DoctorInitial, DoctorName, PrintName, IsPrintName, Degree, DesignationId, SpecialityId,
    ReligionId, Compliment, DoctorTypeId, AreaId, Address, Address1, Email, Mobile1, Mobile2, Phone1, Phone2, BookingSMS,
    ResultSMS, DayReminder, Birthday, Anniversary, IsBookingSMS, IsResultSMS, IsDayReminder, IsBirthday, IsAnniversary,
    UserId, Password, IsRateList, IsHOD, IsLock, IsDeleted, CreatedBy, CreatedAt)
  VALUES (DoctorCode, DoctorInitial, IFNULL(DoctorName,''), PrintName, IFNULL(IsPrintName,0), Degree, IFNULL(DesignationId,0),
    IFNULL(SpecialityId,0), IFNULL(ReligionId,0), Compliment, IFNULL(DoctorTypeId,0), IFNULL(AreaId,0), Address, Address1, Email,
    Mobile1, Mobile2, Phone1, Phone2, BookingSMS, ResultSMS, DayReminder, fn_M2_Date(Birthday), fn_M2_Date(Anniversary),
    IFNULL(IsBookingSMS,0), IFNULL(IsResultSMS,0), IFNULL(IsDayReminder,0), IFNULL(IsBirthday,0), IFNULL(IsAnniversary,0),
    UserId, Password, IFNULL(IsRateList,0), IFNULL(IsHOD,0), IFNULL(IsLock,0), 0, LoginID, NOW());
  SET ID = LAST_INSERT_ID();
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateDoctor$$
CREATE PROCEDURE usp_MASTERS_UpdateDoctor(IN ID INT, IN DoctorCode VARCHAR(50), IN DoctorInitial VARCHAR(20), IN DoctorName VARCHAR(150), IN PrintName VARCHAR(150), IN IsPrintName TINYINT(1), IN Degree VARCHAR(250), IN DesignationId INT, IN SpecialityId INT, IN ReligionId INT, IN Compliment VARCHAR(100), IN DoctorTypeId INT, IN AreaId INT, IN Address VARCHAR(500), IN Address1 VARCHAR(500), IN Email VARCHAR(150), IN Mobile1 VARCHAR(30), IN Mobile2 VARCHAR(30), IN Phone1 VARCHAR(30), IN Phone2 VARCHAR(30), IN BookingSMS VARCHAR(30), IN ResultSMS VARCHAR(30), IN DayReminder VARCHAR(30), IN Birthday VARCHAR(30), IN Anniversary VARCHAR(30), IN IsBookingSMS TINYINT(1), IN IsResultSMS TINYINT(1), IN IsDayReminder TINYINT(1), IN IsBirthday TINYINT(1), IN IsAnniversary TINYINT(1), IN UserId VARCHAR(50), IN Password VARCHAR(100), IN IsRateList TINYINT(1), IN IsHOD TINYINT(1), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  UPDATE tbDoctor d SET d.DoctorCode=DoctorCode, d.DoctorInitial=DoctorInitial, d.DoctorName=IFNULL(DoctorName,''),
    d.PrintName=PrintName, d.IsPrintName=IFNULL(IsPrintName,0), d.Degree=Degree, d.DesignationId=IFNULL(DesignationId,0),
    d.SpecialityId=IFNULL(SpecialityId,0), d.ReligionId=IFNULL(ReligionId,0), d.Compliment=Compliment,
    d.DoctorTypeId=IFNULL(DoctorTypeId,0), d.AreaId=IFNULL(AreaId,0), d.Address=Address, d.Address1=Address1, d.Email=Email,
    d.Mobile1=Mobile1, d.Mobile2=Mobile2, d.Phone1=Phone1, d.Phone2=Phone2, d.BookingSMS=BookingSMS, d.ResultSMS=ResultSMS,
    d.DayReminder=DayReminder, d.Birthday=fn_M2_Date(Birthday), d.Anniversary=fn_M2_Date(Anniversary),
    d.IsBookingSMS=IFNULL(IsBookingSMS,0), d.IsResultSMS=IFNULL(IsResultSMS,0), d.IsDayReminder=IFNULL(IsDayReminder,0),
    d.IsBirthday=IFNULL(IsBirthday,0), d.IsAnniversary=IFNULL(IsAnniversary,0), d.UserId=UserId, d.Password=Password,
    d.IsRateList=IFNULL(IsRateList,0), d.IsHOD=IFNULL(IsHOD,0), d.IsLock=IFNULL(IsLock,0), d.ModifiedBy=LoginID, d.ModifiedAt=NOW()
  WHERE d.ID=ID;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetDoctorByID$$
CREATE PROCEDURE usp_MASTERS_GetDoctorByID(IN ID INT)
BEGIN
  SELECT d.ID, d.DoctorCode, IFNULL(d.DoctorInitial,'') AS DoctorInitial, d.DoctorName, IFNULL(d.PrintName,'') AS PrintName,
    d.IsPrintName, IFNULL(d.Degree,'') AS Degree, d.DesignationId, d.SpecialityId, d.ReligionId, IFNULL(d.Compliment,'') AS Compliment,
    d.DoctorTypeId, d.AreaId, IFNULL(d.Address,'') AS Address, IFNULL(d.Address1,'') AS Address1, IFNULL(d.Email,'') AS Email,
    IFNULL(d.Mobile1,'') AS Mobile1, IFNULL(d.Mobile2,'') AS Mobile2, IFNULL(d.Phone1,'') AS Phone1, IFNULL(d.Phone2,'') AS Phone2,
    IFNULL(d.BookingSMS,'') AS BookingSMS, d.IsBookingSMS, IFNULL(d.ResultSMS,'') AS ResultSMS, d.IsResultSMS,
    IFNULL(d.DayReminder,'') AS DayReminder, d.IsDayReminder, d.Birthday, d.IsBirthday, d.Anniversary, d.IsAnniversary,
    IFNULL(d.UserId,'') AS UserId, IFNULL(d.Password,'') AS Password, d.IsRateList, d.IsHOD, d.IsLock
  FROM tbDoctor d WHERE d.ID=ID AND d.IsDeleted=0;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteDoctor$$
CREATE PROCEDURE usp_MASTERS_DeleteDoctor(IN DoctorID INT, IN LoginID INT)
BEGIN
  UPDATE tbDoctor d SET d.IsDeleted=1, d.ModifiedBy=LoginID, d.ModifiedAt=NOW() WHERE d.ID=DoctorID;
END$$

-- ALL=0: every doctor not deleted (the master's list); otherwise the unlocked ones (combos).
DROP PROCEDURE IF EXISTS usp_MASTERS_GetDoctorList$$
CREATE PROCEDURE usp_MASTERS_GetDoctorList(IN `ALL` INT)
BEGIN
  SELECT d.ID, d.DoctorCode, d.DoctorName, IFNULL(d.PrintName,'') AS PrintName, IFNULL(d.Mobile1,'') AS Mobile1,
    IFNULL(d.Mobile2,'') AS Mobile2, IFNULL(d.Phone1,'') AS Phone1, IFNULL(d.Phone2,'') AS Phone2,
    CASE WHEN d.IPDShowOnBill=1 THEN 'True' ELSE 'False' END AS IPDShowOnBill
  FROM tbDoctor d WHERE d.IsDeleted=0 AND (IFNULL(`ALL`,0)=0 OR d.IsLock=0) ORDER BY d.DoctorName;
END$$


-- ===== Employee
-- DOB / DOJ come as a DateTime (sent as text 'yyyy-MM-dd HH:mm:ss') or '' (none: 1900-01-01).
DROP FUNCTION IF EXISTS fn_M2_DateTime$$
CREATE FUNCTION fn_M2_DateTime(v VARCHAR(40)) RETURNS DATETIME DETERMINISTIC
BEGIN
  IF v IS NULL OR TRIM(v)='' THEN RETURN '1900-01-01'; END IF;
  IF v REGEXP '^[0-9]{1,2}[-/][0-9]{1,2}[-/][0-9]{4}$' THEN RETURN fn_M2_Date(v); END IF;
  RETURN IFNULL(CAST(v AS DATETIME), '1900-01-01');
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertEmployee$$
CREATE PROCEDURE usp_MASTERS_InsertEmployee(INOUT EmpId INT, IN EmpName VARCHAR(150), IN EmpCode VARCHAR(50), IN DeptID INT, IN EmpTypeId INT, IN Initial VARCHAR(20), IN Sex VARCHAR(10), IN Designation VARCHAR(100), IN Mobile1 VARCHAR(30), IN Mobile2 VARCHAR(30), IN Email VARCHAR(150), IN Address VARCHAR(500), IN Charge VARCHAR(50), IN AreaId INT, IN DOB VARCHAR(40), IN DOJ VARCHAR(40), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  INSERT INTO tbEmployee (EmpName, EmpCode, DeptID, EmpTypeId, Initial, Sex, Designation, Mobile1, Mobile2, Email, Address,
    Charge, AreaId, DOB, DOJ, IsLock, IsDeleted, CreatedBy, CreatedAt)
  VALUES (IFNULL(EmpName,''), EmpCode, IFNULL(DeptID,0), IFNULL(EmpTypeId,0), Initial, Sex, Designation, Mobile1, Mobile2, Email,
    Address, Charge, IFNULL(AreaId,0), fn_M2_DateTime(DOB), fn_M2_DateTime(DOJ), IFNULL(IsLock,0), 0, LoginID, NOW());
  SET EmpId = LAST_INSERT_ID();
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateEmployee$$
CREATE PROCEDURE usp_MASTERS_UpdateEmployee(IN EmpId INT, IN EmpName VARCHAR(150), IN EmpCode VARCHAR(50), IN DeptID INT, IN EmpTypeId INT, IN Initial VARCHAR(20), IN Sex VARCHAR(10), IN Designation VARCHAR(100), IN Mobile1 VARCHAR(30), IN Mobile2 VARCHAR(30), IN Email VARCHAR(150), IN Address VARCHAR(500), IN Charge VARCHAR(50), IN AreaId INT, IN DOB VARCHAR(40), IN DOJ VARCHAR(40), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  UPDATE tbEmployee e SET e.EmpName=IFNULL(EmpName,''), e.EmpCode=EmpCode, e.DeptID=IFNULL(DeptID,0), e.EmpTypeId=IFNULL(EmpTypeId,0),
    e.Initial=Initial, e.Sex=Sex, e.Designation=Designation, e.Mobile1=Mobile1, e.Mobile2=Mobile2, e.Email=Email, e.Address=Address,
    e.Charge=Charge, e.AreaId=IFNULL(AreaId,0), e.DOB=fn_M2_DateTime(DOB), e.DOJ=fn_M2_DateTime(DOJ), e.IsLock=IFNULL(IsLock,0),
    e.ModifiedBy=LoginID, e.ModifiedAt=NOW()
  WHERE e.EmpID=EmpId;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteEmployee$$
CREATE PROCEDURE usp_MASTERS_DeleteEmployee(IN EmployeeID INT, IN LoginID INT)
BEGIN
  UPDATE tbEmployee e SET e.IsDeleted=1, e.ModifiedBy=LoginID, e.ModifiedAt=NOW() WHERE e.EmpID=EmployeeID;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetEmployeeByID$$
CREATE PROCEDURE usp_MASTERS_GetEmployeeByID(IN EmployeeID INT)
BEGIN
  SELECT e.EmpID AS EmpId, e.DeptID AS DeptId, e.EmpName, e.EmpCode, e.EmpTypeId, IFNULL(e.Initial,'') AS Initial,
    IFNULL(e.Sex,'') AS Sex, IFNULL(e.Designation,'') AS Designation, IFNULL(e.Mobile1,'') AS Mobile1, IFNULL(e.Mobile2,'') AS Mobile2,
    IFNULL(e.Email,'') AS Email, IFNULL(e.Address,'') AS Address, IFNULL(e.Charge,'') AS Charge, e.AreaId, e.DOB, e.DOJ, e.IsLock
  FROM tbEmployee e WHERE e.EmpID=EmployeeID AND e.IsDeleted=0;
END$$

-- ALL=0: every employee not deleted; otherwise the unlocked ones. eType: the 'Employee Type' value ('' = any).
DROP PROCEDURE IF EXISTS usp_MASTERS_GetEmployeeList$$
CREATE PROCEDURE usp_MASTERS_GetEmployeeList(IN `ALL` INT, IN eType VARCHAR(100))
BEGIN
  SELECT e.EmpID AS EmpId, e.EmpCode, e.EmpName, IFNULL(e.Designation,'') AS Designation, IFNULL(e.Mobile1,'') AS Mobile1,
    IFNULL(e.Mobile2,'') AS Mobile2, IFNULL(e.Email,'') AS Email, IFNULL(e.Address,'') AS Address, IFNULL(e.Charge,'') AS Charge, e.IsLock
  FROM tbEmployee e LEFT JOIN tbMasterDetail m ON m.MasterDetailID=e.EmpTypeId
  WHERE e.IsDeleted=0 AND (IFNULL(`ALL`,0)=0 OR e.IsLock=0)
    AND (IFNULL(eType,'')='' OR m.FieldValue=eType)
  ORDER BY e.EmpName;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetSampleBoyList$$
CREATE PROCEDURE usp_MASTERS_GetSampleBoyList()
BEGIN
  SELECT e.EmpID AS EmpId, e.EmpCode, e.EmpName, IFNULL(e.Designation,'') AS Designation, IFNULL(e.Mobile1,'') AS Mobile1,
    IFNULL(e.Mobile2,'') AS Mobile2, IFNULL(e.Email,'') AS Email, IFNULL(e.Address,'') AS Address, IFNULL(e.Charge,'') AS Charge, e.IsLock
  FROM tbEmployee e JOIN tbMasterDetail m ON m.MasterDetailID=e.EmpTypeId
  WHERE e.IsDeleted=0 AND e.IsLock=0 AND m.FieldValue='Sample Boy'
  ORDER BY e.EmpName;
END$$


-- ===== IPD head setting (AutoTime comes as 'HH:mm' text and goes back as a DATETIME on 1900-01-01)
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertIPDHeadSetting$$
CREATE PROCEDURE usp_MASTERS_InsertIPDHeadSetting(INOUT HeadSettingID INT, IN HeadSNO INT, IN HeadType VARCHAR(50), IN MainHead VARCHAR(100), IN Head VARCHAR(150), IN HeadCaption VARCHAR(150), IN Rate DECIMAL(18,2), IN DrSharePer DECIMAL(18,2), IN DrShareVal DECIMAL(18,2), IN HSharePer DECIMAL(18,2), IN HShareVal DECIMAL(18,2), IN HeadTable VARCHAR(100), IN AutoTime VARCHAR(20), IN IsLock TINYINT(1), IN IsShowONBill TINYINT(1), IN IsShowOnWard TINYINT(1), IN IsMain TINYINT(1), IN IsAutoApply TINYINT(1), IN LoginID INT)
BEGIN
  INSERT INTO tbHeadSetting (HeadSNO, HeadType, MainHead, Head, HeadCaption, Rate, DrSharePer, DrShareVal, HSharePer, HShareVal,
    HeadTable, AutoTime, IsLock, IsShowONBill, IsShowOnWard, IsMain, IsAutoApply, IsDeleted, CreatedBy, CreatedAt)
  VALUES (IFNULL(HeadSNO,0), HeadType, MainHead, IFNULL(Head,''), HeadCaption, IFNULL(Rate,0), IFNULL(DrSharePer,0), IFNULL(DrShareVal,0),
    IFNULL(HSharePer,0), IFNULL(HShareVal,0), HeadTable, CAST(NULLIF(TRIM(AutoTime),'') AS TIME), IFNULL(IsLock,0), IFNULL(IsShowONBill,0),
    IFNULL(IsShowOnWard,0), IFNULL(IsMain,0), IFNULL(IsAutoApply,0), 0, LoginID, NOW());
  SET HeadSettingID = LAST_INSERT_ID();
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateIPDHeadSetting$$
CREATE PROCEDURE usp_MASTERS_UpdateIPDHeadSetting(IN HeadSettingID INT, IN HeadSNO INT, IN HeadType VARCHAR(50), IN MainHead VARCHAR(100), IN Head VARCHAR(150), IN HeadCaption VARCHAR(150), IN Rate DECIMAL(18,2), IN DrSharePer DECIMAL(18,2), IN DrShareVal DECIMAL(18,2), IN HSharePer DECIMAL(18,2), IN HShareVal DECIMAL(18,2), IN HeadTable VARCHAR(100), IN AutoTime VARCHAR(20), IN IsLock TINYINT(1), IN IsShowONBill TINYINT(1), IN IsShowOnWard TINYINT(1), IN IsMain TINYINT(1), IN IsAutoApply TINYINT(1), IN LoginID INT)
BEGIN
  UPDATE tbHeadSetting h SET h.HeadSNO=IFNULL(HeadSNO,0), h.HeadType=HeadType, h.MainHead=MainHead, h.Head=IFNULL(Head,''),
    h.HeadCaption=HeadCaption, h.Rate=IFNULL(Rate,0), h.DrSharePer=IFNULL(DrSharePer,0), h.DrShareVal=IFNULL(DrShareVal,0),
    h.HSharePer=IFNULL(HSharePer,0), h.HShareVal=IFNULL(HShareVal,0), h.HeadTable=HeadTable,
    h.AutoTime=CAST(NULLIF(TRIM(AutoTime),'') AS TIME), h.IsLock=IFNULL(IsLock,0), h.IsShowONBill=IFNULL(IsShowONBill,0),
    h.IsShowOnWard=IFNULL(IsShowOnWard,0), h.IsMain=IFNULL(IsMain,0), h.IsAutoApply=IFNULL(IsAutoApply,0),
    h.ModifiedBy=LoginID, h.ModifiedAt=NOW()
  WHERE h.HeadSettingID=HeadSettingID;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteIPDHeadSetting$$
CREATE PROCEDURE usp_MASTERS_DeleteIPDHeadSetting(IN HeadSettingID INT, IN LoginID INT)
BEGIN
  UPDATE tbHeadSetting h SET h.IsDeleted=1, h.ModifiedBy=LoginID, h.ModifiedAt=NOW() WHERE h.HeadSettingID=HeadSettingID;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetIPDHeadSettingList$$
CREATE PROCEDURE usp_MASTERS_GetIPDHeadSettingList(IN `All` INT)
BEGIN
  SELECT h.HeadSettingID, h.HeadSNO, IFNULL(h.HeadType,'') AS HeadType, IFNULL(h.MainHead,'') AS MainHead, h.Head,
    IFNULL(h.HeadCaption,'') AS HeadCaption, h.Rate, h.DrSharePer, h.DrShareVal, h.HSharePer, h.HShareVal,
    IFNULL(h.HeadTable,'') AS HeadTable, CAST(CONCAT('1900-01-01 ', IFNULL(h.AutoTime,'00:00:00')) AS DATETIME) AS AutoTime,
    h.IsLock, h.IsShowONBill, h.IsShowOnWard, h.IsMain, h.IsAutoApply
  FROM tbHeadSetting h WHERE h.IsDeleted=0 AND (IFNULL(`All`,0)=0 OR h.IsLock=0) ORDER BY h.HeadSNO;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetIPDHeadSettingByID$$
CREATE PROCEDURE usp_MASTERS_GetIPDHeadSettingByID(IN HeadSettingID INT)
BEGIN
  SELECT h.HeadSettingID, h.HeadSNO, IFNULL(h.HeadType,'') AS HeadType, IFNULL(h.MainHead,'') AS MainHead, h.Head,
    IFNULL(h.HeadCaption,'') AS HeadCaption, h.Rate, h.DrSharePer, h.DrShareVal, h.HSharePer, h.HShareVal,
    IFNULL(h.HeadTable,'') AS HeadTable, CAST(CONCAT('1900-01-01 ', IFNULL(h.AutoTime,'00:00:00')) AS DATETIME) AS AutoTime,
    h.IsLock, h.IsShowONBill, h.IsShowOnWard, h.IsMain, h.IsAutoApply
  FROM tbHeadSetting h WHERE h.HeadSettingID=HeadSettingID AND h.IsDeleted=0;
END$$


-- ===== Ward, rooms and ward charges
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertWard$$
CREATE PROCEDURE usp_MASTERS_InsertWard(INOUT WardID INT, IN WardName VARCHAR(150), IN Charges DECIMAL(18,2),
  IN CheckoutTime VARCHAR(20), IN HourBasis TINYINT(1), IN ICURoom TINYINT(1), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  INSERT INTO tbWard (WardName, Charges, CheckoutTime, HourBasis, ICURoom, IsLock, IsDeleted, CreatedBy, CreatedAt)
  VALUES (IFNULL(WardName,''), IFNULL(Charges,0), CheckoutTime, IFNULL(HourBasis,0), IFNULL(ICURoom,0), IFNULL(IsLock,0), 0, LoginID, NOW());
  SET WardID = LAST_INSERT_ID();
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateWard$$
CREATE PROCEDURE usp_MASTERS_UpdateWard(IN WardID INT, IN WardName VARCHAR(150), IN Charges DECIMAL(18,2),
  IN CheckoutTime VARCHAR(20), IN HourBasis TINYINT(1), IN ICURoom TINYINT(1), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  UPDATE tbWard w SET w.WardName=IFNULL(WardName,''), w.Charges=IFNULL(Charges,0), w.CheckoutTime=CheckoutTime,
    w.HourBasis=IFNULL(HourBasis,0), w.ICURoom=IFNULL(ICURoom,0), w.IsLock=IFNULL(IsLock,0), w.ModifiedBy=LoginID, w.ModifiedAt=NOW()
  WHERE w.WardID=WardID;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertRoom$$
CREATE PROCEDURE usp_MASTERS_InsertRoom(IN RoomId INT, IN WardId INT, IN RoomNo VARCHAR(50), IN Rate DECIMAL(18,2), IN IsLock TINYINT(1))
BEGIN
  INSERT INTO tbRoom (WardID, RoomNo, Rate, IsLock, IsDeleted) VALUES (WardId, IFNULL(RoomNo,''), IFNULL(Rate,0), IFNULL(IsLock,0), 0);
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateRoom$$
CREATE PROCEDURE usp_MASTERS_UpdateRoom(IN RoomId INT, IN WardId INT, IN RoomNo VARCHAR(50), IN Rate DECIMAL(18,2), IN IsLock TINYINT(1))
BEGIN
  UPDATE tbRoom r SET r.WardID=WardId, r.RoomNo=IFNULL(RoomNo,''), r.Rate=IFNULL(Rate,0), r.IsLock=IFNULL(IsLock,0) WHERE r.RoomId=RoomId;
END$$

-- A room an admission used is kept (locked); an unused one is deleted.
DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateDeleteRoom$$
CREATE PROCEDURE usp_MASTERS_UpdateDeleteRoom(IN WardId INT, IN RoomId INT, IN Work VARCHAR(20))
BEGIN
  IF Work='keep' THEN
    UPDATE tbRoom r SET r.IsLock=1 WHERE r.RoomId=RoomId;
  ELSE
    UPDATE tbRoom r SET r.IsDeleted=1 WHERE r.RoomId=RoomId;
  END IF;
END$$

-- How many admissions (IPD's tbIPD, RoomID) used the room; 0 while that table is not there.
DROP PROCEDURE IF EXISTS usp_MASTERS_CheckRoom$$
CREATE PROCEDURE usp_MASTERS_CheckRoom(IN WardId INT, IN RoomId INT)
BEGIN
  DECLARE n INT DEFAULT 0;
  BEGIN
    DECLARE CONTINUE HANDLER FOR 1146, 1054 SET n = 0;
    SELECT COUNT(*) INTO n FROM tbIPD i WHERE i.RoomID=RoomId;
  END;
  SELECT IFNULL(n,0) AS CheckRoom;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertWardCharges$$
CREATE PROCEDURE usp_MASTERS_InsertWardCharges(IN WardChargeId INT, IN HeadSettingID INT, IN WardId INT, IN ChargeAmount DECIMAL(18,2), IN IsLock TINYINT(1))
BEGIN
  INSERT INTO tbWardCharges (HeadSettingID, WardID, ChargeAmount, IsLock) VALUES (HeadSettingID, WardId, IFNULL(ChargeAmount,0), IFNULL(IsLock,0));
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteWardCharges$$
CREATE PROCEDURE usp_MASTERS_DeleteWardCharges(IN WardId INT)
BEGIN
  DELETE c FROM tbWardCharges c WHERE c.WardID=WardId;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetWardList$$
CREATE PROCEDURE usp_MASTERS_GetWardList()
BEGIN
  SELECT w.WardID, w.WardName, w.Charges, IFNULL(w.CheckoutTime,'') AS CheckoutTime, w.HourBasis, w.ICURoom, w.IsLock, w.IsDeleted
  FROM tbWard w WHERE w.IsDeleted=0 ORDER BY w.WardName;
END$$

-- Three result sets: the ward, its rooms, its charges.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetWardById$$
CREATE PROCEDURE usp_MASTERS_GetWardById(IN WardId INT)
BEGIN
  SELECT w.WardID, w.WardName, w.Charges, IFNULL(w.CheckoutTime,'') AS CheckoutTime, w.HourBasis, w.ICURoom, w.IsLock, w.IsDeleted
  FROM tbWard w WHERE w.WardID=WardId;
  SELECT r.RoomId, r.WardID, r.RoomNo, r.Rate, r.IsLock FROM tbRoom r WHERE r.WardID=WardId AND r.IsDeleted=0 ORDER BY r.RoomId;
  SELECT c.WardChargeId, c.HeadSettingID, c.WardID, c.ChargeAmount, c.IsLock, IFNULL(h.Head,'') AS Head
  FROM tbWardCharges c LEFT JOIN tbHeadSetting h ON h.HeadSettingID=c.HeadSettingID WHERE c.WardID=WardId ORDER BY c.WardChargeId;
END$$

-- ALL=0: every room not deleted; otherwise the unlocked rooms of unlocked wards.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetRoomList$$
CREATE PROCEDURE usp_MASTERS_GetRoomList(IN `ALL` INT)
BEGIN
  SELECT r.RoomId, r.WardID, r.RoomNo, r.Rate, r.IsLock
  FROM tbRoom r JOIN tbWard w ON w.WardID=r.WardID
  WHERE r.IsDeleted=0 AND w.IsDeleted=0 AND (IFNULL(`ALL`,0)=0 OR (r.IsLock=0 AND w.IsLock=0))
  ORDER BY w.WardName, r.RoomNo;
END$$


-- ===== Doctor schedule (OPD charges/shifts, IPD rates, shares: on tbDoctor and its shift/IPD/share tables)
DROP PROCEDURE IF EXISTS usp_MASTERS_GetDocDetailsById$$
CREATE PROCEDURE usp_MASTERS_GetDocDetailsById(IN ID INT)
BEGIN
  SELECT IFNULL(d.Degree,'') AS Degree, d.IsHOD, d.ProID,
    IFNULL(sp.FieldValue,'') AS Speciality, IFNULL(dg.FieldValue,'') AS Designation, IFNULL(dt.FieldValue,'') AS DoctorType,
    IFNULL(d.OPDChargeType,'') AS OPDChargeType, IFNULL(d.IPDChargeType,'') AS IPDChargeType, d.OPDNormal, d.OPDEmergency, d.OPDNight,
    d.ValidityDays, d.NoVisit, d.CardDay, d.CardVisit, d.OPDRoomID AS OPDRoomId, d.OPDLimit, d.ShiftNo,
    d.IPDNormal, d.IPDEmergency, d.IPDNight, d.IPDShowOnBill
  FROM tbDoctor d
  LEFT JOIN tbMasterDetail sp ON sp.MasterDetailID=d.SpecialityId
  LEFT JOIN tbMasterDetail dg ON dg.MasterDetailID=d.DesignationId
  LEFT JOIN tbMasterDetail dt ON dt.MasterDetailID=d.DoctorTypeId
  WHERE d.ID=ID;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateDoctorBySchedule$$
CREATE PROCEDURE usp_MASTERS_UpdateDoctorBySchedule(IN ID INT, IN ProID INT, IN IsOPD TINYINT(1), IN IsIPD TINYINT(1),
  IN IsService TINYINT(1), IN IsOT TINYINT(1), IN OPDChargeType VARCHAR(20), IN IPDChargeType VARCHAR(20),
  IN OPDNormal DECIMAL(18,2), IN OPDEmergency DECIMAL(18,2), IN OPDNight DECIMAL(18,2), IN ValidityDays INT, IN NoVisit INT,
  IN CardDay INT, IN CardVisit INT, IN OPDRoomId INT, IN OPDLimit INT, IN ShiftNo INT, IN IPDNormal DECIMAL(18,2),
  IN IPDEmergency DECIMAL(18,2), IN IPDNight DECIMAL(18,2), IN IPDShowOnBill TINYINT(1), IN LoginID INT)
BEGIN
  UPDATE tbDoctor d SET d.ProID=IFNULL(ProID,0), d.IsOPD=IFNULL(IsOPD,0), d.IsIPD=IFNULL(IsIPD,0), d.IsService=IFNULL(IsService,0),
    d.IsOT=IFNULL(IsOT,0), d.OPDChargeType=OPDChargeType, d.IPDChargeType=IPDChargeType, d.OPDNormal=IFNULL(OPDNormal,0),
    d.OPDEmergency=IFNULL(OPDEmergency,0), d.OPDNight=IFNULL(OPDNight,0), d.ValidityDays=IFNULL(ValidityDays,0),
    d.NoVisit=IFNULL(NoVisit,0), d.CardDay=IFNULL(CardDay,0), d.CardVisit=IFNULL(CardVisit,0), d.OPDRoomID=IFNULL(OPDRoomId,0),
    d.OPDLimit=IFNULL(OPDLimit,0), d.ShiftNo=IFNULL(ShiftNo,0), d.IPDNormal=IFNULL(IPDNormal,0), d.IPDEmergency=IFNULL(IPDEmergency,0),
    d.IPDNight=IFNULL(IPDNight,0), d.IPDShowOnBill=IFNULL(IPDShowOnBill,0), d.ModifiedBy=LoginID, d.ModifiedAt=NOW()
  WHERE d.ID=ID;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteDoctorShift$$
CREATE PROCEDURE usp_MASTERS_DeleteDoctorShift(IN DoctorId INT)
BEGIN
  DELETE s FROM tbDoctorShift s WHERE s.DoctorId=DoctorId;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertDoctorShift$$
CREATE PROCEDURE usp_MASTERS_InsertDoctorShift(IN DoctorId INT, IN ShiftId INT, IN DayId INT, IN IsDayOff TINYINT(1),
  IN ShiftFrom VARCHAR(10), IN ShiftTo VARCHAR(10), IN ShiftCharges DECIMAL(18,2), IN LoginId INT)
BEGIN
  INSERT INTO tbDoctorShift (DoctorId, ShiftId, DayId, IsDayOff, ShiftFrom, ShiftTo, ShiftCharges, CreatedBy, CreatedAt)
  VALUES (DoctorId, IFNULL(ShiftId,0), IFNULL(DayId,0), IFNULL(IsDayOff,0), ShiftFrom, ShiftTo, IFNULL(ShiftCharges,0), LoginId, NOW());
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteDoctorIPD$$
CREATE PROCEDURE usp_MASTERS_DeleteDoctorIPD(IN DoctorId INT)
BEGIN
  DELETE i FROM tbDoctorIPD i WHERE i.DoctorId=DoctorId;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertDoctorIPD$$
CREATE PROCEDURE usp_MASTERS_InsertDoctorIPD(IN DoctorId INT, IN WardId INT, IN DrVisitCharge DECIMAL(18,2), IN DrShare DECIMAL(18,2),
  IN DrShareType VARCHAR(20), IN LoginId INT)
BEGIN
  INSERT INTO tbDoctorIPD (DoctorId, WardId, DrVisitCharge, DrShare, DrShareType, CreatedBy, CreatedAt)
  VALUES (DoctorId, IFNULL(WardId,0), IFNULL(DrVisitCharge,0), IFNULL(DrShare,0), DrShareType, LoginId, NOW());
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteDoctorShare$$
CREATE PROCEDURE usp_MASTERS_DeleteDoctorShare(IN DoctorId INT)
BEGIN
  DELETE s FROM tbDoctorShare s WHERE s.DoctorId=DoctorId;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertDoctorShare$$
CREATE PROCEDURE usp_MASTERS_InsertDoctorShare(IN DoctorId INT, IN OPDShareType VARCHAR(20), IN OPDShare DECIMAL(18,2),
  IN OPDExtraType VARCHAR(20), IN OPDExtra DECIMAL(18,2), IN IPDShareType VARCHAR(20), IN IPDShare DECIMAL(18,2),
  IN IPDExtraType VARCHAR(20), IN IPDExtra DECIMAL(18,2), IN SrvcShareType VARCHAR(20), IN SrvcShare DECIMAL(18,2),
  IN SrvcExtraType VARCHAR(20), IN SrvcExtra DECIMAL(18,2), IN OTShareType VARCHAR(20), IN OTShare DECIMAL(18,2),
  IN OTExtraType VARCHAR(20), IN OTExtra DECIMAL(18,2), IN LoginId INT)
BEGIN
  INSERT INTO tbDoctorShare (DoctorId, OPDShareType, OPDShare, OPDExtraType, OPDExtra, IPDShareType, IPDShare, IPDExtraType, IPDExtra,
    SrvcShareType, SrvcShare, SrvcExtraType, SrvcExtra, OTShareType, OTShare, OTExtraType, OTExtra, CreatedBy, CreatedAt)
  VALUES (DoctorId, OPDShareType, IFNULL(OPDShare,0), OPDExtraType, IFNULL(OPDExtra,0), IPDShareType, IFNULL(IPDShare,0), IPDExtraType,
    IFNULL(IPDExtra,0), SrvcShareType, IFNULL(SrvcShare,0), SrvcExtraType, IFNULL(SrvcExtra,0), OTShareType, IFNULL(OTShare,0),
    OTExtraType, IFNULL(OTExtra,0), LoginId, NOW());
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetShiftDetailsByDoctorId$$
CREATE PROCEDURE usp_MASTERS_GetShiftDetailsByDoctorId(IN DoctorId INT)
BEGIN
  SELECT s.ShiftId, s.DayId, s.IsDayOff, IFNULL(s.ShiftFrom,'') AS ShiftFrom, IFNULL(s.ShiftTo,'') AS ShiftTo, s.ShiftCharges
  FROM tbDoctorShift s WHERE s.DoctorId=DoctorId ORDER BY s.ShiftId, s.DayId;
END$$

-- Every active ward, with the doctor's visit rate and share where set.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetIPDDetailsByDoctorId$$
CREATE PROCEDURE usp_MASTERS_GetIPDDetailsByDoctorId(IN DoctorId INT)
BEGIN
  SELECT IFNULL(i.IPDId,0) AS IPDId, w.WardID AS WardId, w.WardName, w.Charges, IFNULL(i.DrVisitCharge,0) AS DrVisitCharge,
    IFNULL(i.DrShare,0) AS DrShare, IFNULL(NULLIF(i.DrShareType,''),'%') AS DrShareType
  FROM tbWard w LEFT JOIN tbDoctorIPD i ON i.WardId=w.WardID AND i.DoctorId=DoctorId
  WHERE w.IsDeleted=0 AND (w.IsLock=0 OR i.IPDId IS NOT NULL)
  ORDER BY w.WardName;
END$$

-- The doctor's shares; a doctor without any gets one row of zero shares.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetShareDetailsByDoctorId$$
CREATE PROCEDURE usp_MASTERS_GetShareDetailsByDoctorId(IN DoctorId INT)
BEGIN
  SELECT IFNULL(s.OPDShareType,'%') AS OPDShareType, IFNULL(s.OPDShare,0) AS OPDShare, IFNULL(s.OPDExtraType,'%') AS OPDExtraType,
    IFNULL(s.OPDExtra,0) AS OPDExtra, IFNULL(s.IPDShareType,'%') AS IPDShareType, IFNULL(s.IPDShare,0) AS IPDShare,
    IFNULL(s.IPDExtraType,'%') AS IPDExtraType, IFNULL(s.IPDExtra,0) AS IPDExtra, IFNULL(s.SrvcShareType,'%') AS SrvcShareType,
    IFNULL(s.SrvcShare,0) AS SrvcShare, IFNULL(s.SrvcExtraType,'%') AS SrvcExtraType, IFNULL(s.SrvcExtra,0) AS SrvcExtra,
    IFNULL(s.OTShareType,'%') AS OTShareType, IFNULL(s.OTShare,0) AS OTShare, IFNULL(s.OTExtraType,'%') AS OTExtraType,
    IFNULL(s.OTExtra,0) AS OTExtra
  FROM (SELECT 1 AS one) x LEFT JOIN tbDoctorShare s ON s.DoctorId=DoctorId
  ORDER BY s.ShareId DESC LIMIT 1;
END$$

-- Clears the doctor's schedule: charges, shifts, IPD rates and shares.
DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteDoctorSchedule$$
CREATE PROCEDURE usp_MASTERS_DeleteDoctorSchedule(IN DoctorId INT, IN LoginId INT)
BEGIN
  DELETE s FROM tbDoctorShift s WHERE s.DoctorId=DoctorId;
  DELETE i FROM tbDoctorIPD i WHERE i.DoctorId=DoctorId;
  DELETE h FROM tbDoctorShare h WHERE h.DoctorId=DoctorId;
  UPDATE tbDoctor d SET d.ProID=0, d.OPDChargeType=NULL, d.IPDChargeType=NULL, d.OPDNormal=0, d.OPDEmergency=0, d.OPDNight=0,
    d.ValidityDays=0, d.NoVisit=0, d.CardDay=0, d.CardVisit=0, d.OPDRoomID=0, d.OPDLimit=0, d.ShiftNo=0, d.IPDNormal=0,
    d.IPDEmergency=0, d.IPDNight=0, d.IPDShowOnBill=0, d.ModifiedBy=LoginId, d.ModifiedAt=NOW()
  WHERE d.ID=DoctorId;
END$$


-- ===== Users (foundation's mLogin / mRole; Email, Mobile, Remark added by 90_masters2_extend.sql)
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertUser$$
CREATE PROCEDURE usp_MASTERS_InsertUser(INOUT UserID INT, IN UserName VARCHAR(100), IN LoginName VARCHAR(50), IN Password VARCHAR(100), IN Email VARCHAR(150), IN Mobile VARCHAR(30), IN RoleID INT, IN Remark VARCHAR(500), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  INSERT INTO mLogin (LoginName, Password, Username, RoleID, IsLock, IsDeleted, Email, Mobile, Remark, LoginID)
  VALUES (LoginName, Password, IFNULL(UserName,''), RoleID, IFNULL(IsLock,0), 0, Email, Mobile, Remark, LoginID);
  SET UserID = LAST_INSERT_ID();
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateUser$$
CREATE PROCEDURE usp_MASTERS_UpdateUser(IN UserID INT, IN UserName VARCHAR(100), IN LoginName VARCHAR(50), IN Password VARCHAR(100), IN Email VARCHAR(150), IN Mobile VARCHAR(30), IN RoleID INT, IN Remark VARCHAR(500), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
  UPDATE mLogin l SET l.LoginName=LoginName, l.Password=Password, l.Username=IFNULL(UserName,''), l.RoleID=RoleID,
    l.IsLock=IFNULL(IsLock,0), l.Email=Email, l.Mobile=Mobile, l.Remark=Remark, l.LoginID=LoginID
  WHERE l.UserID=UserID;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteUser$$
CREATE PROCEDURE usp_MASTERS_DeleteUser(IN UserID INT, IN LoginID INT)
BEGIN
  UPDATE mLogin l SET l.IsDeleted=1, l.LoginID=LoginID WHERE l.UserID=UserID;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetUserByID$$
CREATE PROCEDURE usp_MASTERS_GetUserByID(IN UserId INT)
BEGIN
  SELECT l.UserID, l.Username AS UserName, l.LoginName, l.Password, IFNULL(l.Email,'') AS Email, IFNULL(l.Mobile,'') AS Mobile,
    l.RoleID, IFNULL(l.Remark,'') AS Remark, l.IsLock
  FROM mLogin l WHERE l.UserID=UserId AND l.IsDeleted=0;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetUserList$$
CREATE PROCEDURE usp_MASTERS_GetUserList()
BEGIN
  SELECT l.UserID, l.Username AS UserName, l.LoginName, IFNULL(l.Mobile,'') AS Mobile, IFNULL(l.Email,'') AS Email, r.RoleName AS Role
  FROM mLogin l LEFT JOIN mRole r ON r.RoleID=l.RoleID WHERE l.IsDeleted=0 ORDER BY l.Username;
END$$

-- An administrator (role 1) sees every user; anyone else only himself.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetUserListByUserRole$$
CREATE PROCEDURE usp_MASTERS_GetUserListByUserRole(IN RoleID INT, IN UserID INT)
BEGIN
  SELECT l.UserID, l.Username AS UserName, l.LoginName, IFNULL(l.Mobile,'') AS Mobile, IFNULL(l.Email,'') AS Email, r.RoleName AS Role
  FROM mLogin l LEFT JOIN mRole r ON r.RoleID=l.RoleID
  WHERE l.IsDeleted=0 AND (RoleID=1 OR l.UserID=UserID) ORDER BY l.Username;
END$$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetActiveUserList$$
CREATE PROCEDURE usp_MASTERS_GetActiveUserList()
BEGIN
  SELECT l.UserID AS UserId, l.Username AS UserName FROM mLogin l WHERE l.IsDeleted=0 AND l.IsLock=0 ORDER BY l.Username;
END$$

-- ALL=1: the unlocked roles; otherwise every role not deleted.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetUsersRoleList$$
CREATE PROCEDURE usp_MASTERS_GetUsersRoleList(IN `ALL` INT)
BEGIN
  SELECT r.RoleID, r.RoleName FROM mRole r WHERE r.IsDeleted=0 AND (IFNULL(`ALL`,0)=0 OR r.IsLock=0) ORDER BY r.RoleID;
END$$


-- ===== Role authority (foundation's mForms / mRoleAuthority: what is saved here drives the menu and form rights)
-- The modules: the menu groups (forms without a parent).
DROP PROCEDURE IF EXISTS usp_ADMIN_GetModuleList$$
CREATE PROCEDURE usp_ADMIN_GetModuleList()
BEGIN
  SELECT f.FormID, f.ModuleID, f.FormName FROM mForms f
  WHERE f.ParentFormID IS NULL AND f.IsActive=1 ORDER BY f.FormRank, f.FormID;
END$$

-- Every active form (menu groups with ParentFormID 0) with the role's rights (none where not granted).
DROP PROCEDURE IF EXISTS usp_ADMIN_GetFormListByParentFormID_RoleID$$
CREATE PROCEDURE usp_ADMIN_GetFormListByParentFormID_RoleID(IN RoleID INT)
BEGIN
  SELECT f.FormID, f.ModuleID, f.FormName, IFNULL(f.FormLocation,'') AS FormLocation, IFNULL(f.ParentFormID,0) AS ParentFormID,
    f.FormRank, f.FormType, IFNULL(a.CanBrowse,0) AS CanBrowse, IFNULL(a.CanAdd,0) AS CanAdd, IFNULL(a.CanDelete,0) AS CanDelete,
    IFNULL(a.CanModify,0) AS CanModify, IFNULL(a.CanPrint,0) AS CanPrint
  FROM mForms f LEFT JOIN mRoleAuthority a ON a.FormID=f.FormID AND a.RoleID=RoleID
  WHERE f.IsActive=1 ORDER BY f.ModuleID, f.FormRank, f.FormID;
END$$

DROP PROCEDURE IF EXISTS usp_ADMIN_DeleteRoleForms$$
CREATE PROCEDURE usp_ADMIN_DeleteRoleForms(IN RoleID INT)
BEGIN
  DELETE a FROM mRoleAuthority a WHERE a.RoleID=RoleID;
END$$

DROP PROCEDURE IF EXISTS usp_ADMIN_InsertRoleForms$$
CREATE PROCEDURE usp_ADMIN_InsertRoleForms(IN RoleID INT, IN FormID INT, IN CanBrowse TINYINT(1), IN CanAdd TINYINT(1),
  IN CanDelete TINYINT(1), IN CanModify TINYINT(1), IN CanPrint TINYINT(1))
BEGIN
  INSERT INTO mRoleAuthority (RoleID, FormID, CanBrowse, CanAdd, CanDelete, CanModify, CanPrint)
  VALUES (RoleID, FormID, IFNULL(CanBrowse,0), IFNULL(CanAdd,0), IFNULL(CanDelete,0), IFNULL(CanModify,0), IFNULL(CanPrint,0))
  ON DUPLICATE KEY UPDATE CanBrowse=VALUES(CanBrowse), CanAdd=VALUES(CanAdd), CanDelete=VALUES(CanDelete),
    CanModify=VALUES(CanModify), CanPrint=VALUES(CanPrint);
END$$

DROP PROCEDURE IF EXISTS usp_ADMIN_CheckRoleID$$
CREATE PROCEDURE usp_ADMIN_CheckRoleID(IN RoleID INT)
BEGIN
  SELECT a.RoleID FROM mRoleAuthority a WHERE a.RoleID=RoleID LIMIT 1;
END$$

-- ===== Settings screen (the login's list, Settings_GetSettingListByFormID, is the foundation's)
DROP PROCEDURE IF EXISTS Settings_GetFormList$$
CREATE PROCEDURE Settings_GetFormList()
BEGIN
  SELECT f.FormID, f.FormName FROM mForms f
  WHERE EXISTS (SELECT 1 FROM tbSettings s WHERE s.FormID=f.FormID) ORDER BY f.FormName;
END$$

DROP PROCEDURE IF EXISTS Settings_UpdateSetting$$
CREATE PROCEDURE Settings_UpdateSetting(IN ID INT, IN Value TINYINT(1), IN `Show` TINYINT(1), IN IsDefault TINYINT(1),
  IN DefaultValue VARCHAR(200), IN LoginID INT)
BEGIN
  UPDATE tbSettings s SET s.Value=IFNULL(Value,0), s.`Show`=IFNULL(`Show`,0), s.IsDefault=IFNULL(IsDefault,0),
    s.DefaultValue=IFNULL(DefaultValue,''), s.LoginID=LoginID
  WHERE s.ID=ID;
END$$

-- New financial year: adds the year after the latest one (1 April - 31 March). It is added inactive, so the
-- logins keep the current year (usp_SECURITY_GetUserDetails takes the latest active one) until it is switched on.
DROP PROCEDURE IF EXISTS Security_MakeNewFY$$
CREATE PROCEDURE Security_MakeNewFY()
BEGIN
  DECLARE f DATE;
  SELECT DATE_ADD(MAX(s.ToDate), INTERVAL 1 DAY) INTO f FROM tbSession s;
  IF f IS NULL THEN SET f = MAKEDATE(YEAR(CURDATE()) - IF(MONTH(CURDATE()) < 4, 1, 0), 1) + INTERVAL 3 MONTH; END IF;
  INSERT INTO tbSession (FYearTag, FromDate, ToDate, IsActive)
  VALUES (CONCAT(YEAR(f), '-', YEAR(f) + 1), f, DATE_SUB(DATE_ADD(f, INTERVAL 1 YEAR), INTERVAL 1 DAY), 0);
END$$


DELIMITER ;

-- ---------------------------------------------------------------- seed
INSERT INTO tbDepartment (DeptID, DeptSNo, DeptCode, DeptName, BillTypeID, DeptType)
SELECT 1, 1, 'OPD', 'OPD', 1, 'Consultancy' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbDepartment WHERE DeptCode='OPD');
INSERT INTO tbDepartment (DeptID, DeptSNo, DeptCode, DeptName, BillTypeID, DeptType)
SELECT 2, 2, 'IPD', 'IPD', 1, 'Procedure' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbDepartment WHERE DeptCode='IPD');
INSERT INTO tbDepartment (DeptID, DeptSNo, DeptCode, DeptName, BillTypeID, DeptType)
SELECT 3, 3, 'DIAGNOSTIC', 'DIAGNOSTIC', 1, 'Procedure' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbDepartment WHERE DeptCode='DIAGNOSTIC');
INSERT INTO tbDepartment (DeptID, DeptSNo, DeptCode, DeptName, BillTypeID, DeptType)
SELECT 4, 4, 'MEDICINE', 'MEDICINE', 1, 'Procedure' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbDepartment WHERE DeptCode='MEDICINE');
INSERT INTO tbDepartment (DeptID, DeptSNo, DeptCode, DeptName, BillTypeID, DeptType)
SELECT 5, 5, 'OPDPROCEDURE', 'OPD PROCEDURE', 1, 'OPDProcedure' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbDepartment WHERE DeptCode='OPDPROCEDURE');

-- department combos, combo lists and master-detail lists of these screens
INSERT INTO tbMainHead (HeadName) SELECT 'General' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbMainHead);
INSERT INTO tbAccount (AccountName) SELECT 'Cash' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbAccount);
INSERT INTO tbCustom (CustomName) SELECT 'Default' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbCustom);
INSERT INTO tbComboList (ComboGp, ComboItem, SortId)
SELECT v.g, v.i, v.s FROM (
  SELECT 'Dept. Shift' g, 'Morning' i, 1 s UNION ALL SELECT 'Dept. Shift', 'Evening', 2
  UNION ALL SELECT 'HeadSettingMainHead', 'Room', 1 UNION ALL SELECT 'HeadSettingMainHead', 'Doctor', 2
  UNION ALL SELECT 'HeadSettingMainHead', 'Service', 3
  UNION ALL SELECT 'HeadSettingHeadType', 'IPD', 1 UNION ALL SELECT 'HeadSettingHeadType', 'OT', 2
  UNION ALL SELECT 'HeadTable', 'tbRoom', 1 UNION ALL SELECT 'HeadTable', 'tbDoctor', 2 UNION ALL SELECT 'HeadTable', 'tbHeadSetting', 3
) v WHERE NOT EXISTS (SELECT 1 FROM tbComboList c WHERE c.ComboGp=v.g AND c.ComboItem=v.i);
INSERT INTO tbMasterDetail (Field, FieldValue, SNo)
SELECT v.f, v.v, v.s FROM (
  SELECT 'Doctor Designation' f, 'Consultant' v, 1 s UNION ALL SELECT 'Doctor Designation', 'Surgeon', 2
  UNION ALL SELECT 'Doctor Speciality', 'General Medicine', 1 UNION ALL SELECT 'Doctor Speciality', 'Orthopaedics', 2
  UNION ALL SELECT 'Religion', 'Hindu', 1 UNION ALL SELECT 'Religion', 'Muslim', 2 UNION ALL SELECT 'Religion', 'Christian', 3
  UNION ALL SELECT 'Doctor Type', 'Internal', 1 UNION ALL SELECT 'Doctor Type', 'Referring', 2
  UNION ALL SELECT 'Area', 'City', 1 UNION ALL SELECT 'Area', 'Rural', 2
  UNION ALL SELECT 'Employee Type', 'Staff', 1 UNION ALL SELECT 'Employee Type', 'PRO', 2 UNION ALL SELECT 'Employee Type', 'Sample Boy', 3
) v WHERE NOT EXISTS (SELECT 1 FROM tbMasterDetail m WHERE m.Field=v.f AND m.FieldValue=v.v);
-- IPD heads the ward charges and IPD bills start from
INSERT INTO tbHeadSetting (HeadSNO, HeadType, MainHead, Head, HeadCaption, HeadTable, IsShowONBill, IsShowOnWard, IsMain)
SELECT v.s, 'IPD', v.m, v.h, v.h, v.t, 1, v.w, v.im FROM (
  SELECT 1 s, 'Room' m, 'Room Rent' h, 'tbRoom' t, 0 w, 1 im UNION ALL SELECT 2, 'Doctor', 'Doctor Visit', 'tbDoctor', 0, 1
  UNION ALL SELECT 3, 'Service', 'Nursing Charges', 'tbHeadSetting', 1, 0
) v WHERE NOT EXISTS (SELECT 1 FROM tbHeadSetting h WHERE h.Head=v.h AND h.HeadType='IPD');
-- one ward with two rooms (the doctor schedule's ward rates and IPD admissions start from it)
INSERT INTO tbWard (WardName, Charges, CheckoutTime) SELECT 'General Ward', 500, '12:00' FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM tbWard w WHERE w.WardName='General Ward');
INSERT INTO tbRoom (WardID, RoomNo, Rate)
SELECT w.WardID, v.r, 500 FROM tbWard w JOIN (SELECT 'GW1' r UNION ALL SELECT 'GW2') v
WHERE w.WardName='General Ward' AND NOT EXISTS (SELECT 1 FROM tbRoom r WHERE r.RoomNo=v.r);
