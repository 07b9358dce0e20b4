-- Foundation: security (users, roles, forms, rights), sessions, settings, combos, states and cities, the
-- running-number series, and the dynamic-SQL procedures every screen shares. MariaDB stands in for SQL Server.

-- ---------------------------------------------------------------- tables
CREATE TABLE mRole (
    RoleID INT AUTO_INCREMENT PRIMARY KEY,
    RoleName VARCHAR(100) NOT NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE mLogin (
    UserID INT AUTO_INCREMENT PRIMARY KEY,
    LoginName VARCHAR(50) NOT NULL,
    Password VARCHAR(100) NOT NULL,
    Username VARCHAR(100) NOT NULL,
    RoleID INT NOT NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LastLogin DATETIME NULL,
    LastLogout DATETIME NULL,
    LoginID INT NULL
);

CREATE TABLE mForms (
    FormID SMALLINT PRIMARY KEY,
    FormName VARCHAR(100) NOT NULL,
    FormLocation VARCHAR(200) NULL,
    ParentFormID SMALLINT NULL,
    ModuleID INT NOT NULL DEFAULT 0,
    FormRank INT NOT NULL DEFAULT 0,
    FormType VARCHAR(20) NOT NULL DEFAULT 'Form',
    IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE mRoleAuthority (
    RoleID INT NOT NULL,
    FormID SMALLINT NOT NULL,
    CanBrowse TINYINT(1) NOT NULL DEFAULT 0,
    CanAdd TINYINT(1) NOT NULL DEFAULT 0,
    CanDelete TINYINT(1) NOT NULL DEFAULT 0,
    CanModify TINYINT(1) NOT NULL DEFAULT 0,
    CanPrint TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (RoleID, FormID)
);

CREATE TABLE tbSession (
    SessionID INT AUTO_INCREMENT PRIMARY KEY,
    FYearTag VARCHAR(20) NOT NULL,
    FromDate DATE NOT NULL,
    ToDate DATE NOT NULL,
    IsActive INT NOT NULL DEFAULT 0
);

CREATE TABLE tbSettings (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    FormID SMALLINT NOT NULL,
    SettingCode VARCHAR(50) NOT NULL,
    SettingName VARCHAR(200) NOT NULL,
    Value TINYINT(1) NOT NULL DEFAULT 0,
    `Show` TINYINT(1) NOT NULL DEFAULT 1,
    IsDefault TINYINT(1) NOT NULL DEFAULT 0,
    DefaultValue VARCHAR(200) NOT NULL DEFAULT '',
    LoginID INT NULL
);

CREATE TABLE tbComboList (
    ComboID INT AUTO_INCREMENT PRIMARY KEY,
    ComboGp VARCHAR(50) NOT NULL,
    ComboItem VARCHAR(200) NOT NULL,
    SortId SMALLINT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0
);

CREATE TABLE tbMaster (
    MasterID INT AUTO_INCREMENT PRIMARY KEY,
    MasterName VARCHAR(100) NOT NULL,
    Field VARCHAR(100) NOT NULL
);

CREATE TABLE tbMasterDetail (
    MasterDetailID INT AUTO_INCREMENT PRIMARY KEY,
    MasterID INT NULL,
    Field VARCHAR(100) NOT NULL,
    FieldValue VARCHAR(200) NOT NULL,
    SNo INT NOT NULL DEFAULT 0,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE tbInitial (
    InitialID INT AUTO_INCREMENT PRIMARY KEY,
    InitialName VARCHAR(20) NOT NULL,
    Gender VARCHAR(10) NOT NULL
);

CREATE TABLE tbCountry (
    CountryID INT AUTO_INCREMENT PRIMARY KEY,
    CountryName VARCHAR(100) NOT NULL
);

CREATE TABLE tbState (
    StateID SMALLINT AUTO_INCREMENT PRIMARY KEY,
    StateName VARCHAR(100) NOT NULL,
    CountryID INT NOT NULL DEFAULT 1,
    StateCode VARCHAR(10) NULL
);

CREATE TABLE tbCity (
    CityID INT AUTO_INCREMENT PRIMARY KEY,
    CityName VARCHAR(100) NOT NULL,
    StateID INT NOT NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

-- The running numbers usp_TRANSACTIONS_GetMaxNo hands out: one row per NoFor, added by the area that owns the table.
CREATE TABLE tbNoSeries (
    NoFor VARCHAR(50) PRIMARY KEY,
    TableName VARCHAR(64) NOT NULL,
    ColumnName VARCHAR(64) NOT NULL,
    DateColumn VARCHAR(64) NULL,
    SessionColumn VARCHAR(64) NULL
);

DELIMITER $$

-- ---------------------------------------------------------------- the stand-in's T-SQL adaptation
-- Turns the T-SQL fragments that callers hand the dynamic-SQL procedures into MariaDB: isnull -> ifnull,
-- [name] -> `name`, top(n) -> LIMIT n, getdate() -> now(), and the dates that DateTime.ToString() writes under the
-- site's en-US culture ('12/14/2026 1:05:00 PM', '12/14/2026') -> ISO.
DROP FUNCTION IF EXISTS fn_TSql $$
CREATE FUNCTION fn_TSql(s LONGTEXT) RETURNS LONGTEXT DETERMINISTIC
BEGIN
    DECLARE d VARCHAR(60);
    DECLARE n VARCHAR(10);
    DECLARE i INT DEFAULT 0;
    IF s IS NULL THEN RETURN NULL; END IF;
    SET s = REGEXP_REPLACE(s, '(?i)\\bisnull\\s*\\(', 'ifnull(');
    SET s = REGEXP_REPLACE(s, '(?i)\\bgetdate\\s*\\(\\s*\\)', 'now()');
    SET s = REGEXP_REPLACE(s, '\\[([^\\[\\]'']+)\\]', '`\\1`');
    WHILE i < 20 AND s REGEXP '''[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}( [0-9]{1,2}:[0-9]{2}:[0-9]{2} ?[AaPp][Mm])?''' DO
        SET d = REGEXP_SUBSTR(s, '''[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}( [0-9]{1,2}:[0-9]{2}:[0-9]{2} ?[AaPp][Mm])?''');
        SET s = REPLACE(s, d, CONCAT('''', IFNULL(DATE_FORMAT(
            IF(LENGTH(d) > 12, STR_TO_DATE(TRIM(BOTH '''' FROM d), '%m/%d/%Y %h:%i:%s %p'),
                               STR_TO_DATE(TRIM(BOTH '''' FROM d), '%m/%d/%Y')), '%Y-%m-%d %H:%i:%s'), '0000-00-00'), ''''));
        SET i = i + 1;
    END WHILE;
    IF s REGEXP '(?i)\\btop\\s*\\(?\\s*[0-9]+\\s*\\)?' THEN
        SET n = REGEXP_SUBSTR(REGEXP_SUBSTR(s, '(?i)\\btop\\s*\\(?\\s*[0-9]+'), '[0-9]+');
        SET s = CONCAT(REGEXP_REPLACE(s, '(?i)\\btop\\s*\\(?\\s*[0-9]+\\s*\\)?', ''), ' LIMIT ', n);
    END IF;
    RETURN s;
END $$

DROP PROCEDURE IF EXISTS sp_RunTSql $$
CREATE PROCEDURE sp_RunTSql(IN q LONGTEXT)
BEGIN
    SET @sp_RunTSql = fn_TSql(q);
    PREPARE stmt FROM @sp_RunTSql;
    EXECUTE stmt;
    DEALLOCATE PREPARE stmt;
END $$

-- ---------------------------------------------------------------- texts the pages send for times and dates
-- A time of day from "2:05:33 PM", "14:05", "10:30 AM" or a full date-time; now when there is none.
DROP FUNCTION IF EXISTS fn_TextTime $$
CREATE FUNCTION fn_TextTime(t VARCHAR(60)) RETURNS TIME DETERMINISTIC
BEGIN
    DECLARE b VARCHAR(20);
    DECLARE h INT;
    IF t IS NULL OR TRIM(t) = '' THEN RETURN CURTIME(); END IF;
    SET b = REGEXP_SUBSTR(t, '[0-9]{1,2}:[0-9]{2}(:[0-9]{2})?');
    IF b IS NULL OR b = '' THEN RETURN CURTIME(); END IF;
    SET h = CAST(SUBSTRING_INDEX(b, ':', 1) AS UNSIGNED);
    IF UPPER(t) LIKE '%PM%' AND h < 12 THEN RETURN ADDTIME(CAST(b AS TIME), '12:00:00'); END IF;
    IF UPPER(t) LIKE '%AM%' AND h = 12 THEN RETURN SUBTIME(CAST(b AS TIME), '12:00:00'); END IF;
    RETURN CAST(b AS TIME);
END $$

-- A date from "dd/MM/yyyy" or ISO text; NULL for '' or anything else.
DROP FUNCTION IF EXISTS fn_TextDate $$
CREATE FUNCTION fn_TextDate(t VARCHAR(60)) RETURNS DATE DETERMINISTIC
BEGIN
    IF t IS NULL OR TRIM(t) = '' THEN RETURN NULL; END IF;
    IF t REGEXP '^[0-9]{4}-' THEN RETURN CAST(LEFT(t, 10) AS DATE); END IF;
    IF t REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}' THEN RETURN STR_TO_DATE(SUBSTRING_INDEX(TRIM(t), ' ', 1), '%d/%m/%Y'); END IF;
    RETURN NULL;
END $$

-- ---------------------------------------------------------------- security
DROP PROCEDURE IF EXISTS usp_SECURITY_GetUserDetails $$
CREATE PROCEDURE usp_SECURITY_GetUserDetails(IN LoginName VARCHAR(50), IN Password VARCHAR(100))
BEGIN
    DECLARE uid INT;
    SELECT l.UserID INTO uid FROM mLogin l
     WHERE l.LoginName = LoginName AND BINARY l.Password = BINARY Password AND l.IsDeleted = 0 LIMIT 1;
    IF uid IS NOT NULL THEN
        UPDATE mLogin l SET l.LastLogin = NOW() WHERE l.UserID = uid;
    END IF;
    SELECT l.UserID, l.LoginName, l.Username, l.RoleID, r.RoleName, s.FYearTag, s.SessionID, l.IsLock
      FROM mLogin l
      JOIN mRole r ON r.RoleID = l.RoleID
      JOIN tbSession s ON s.SessionID = (SELECT MAX(s2.SessionID) FROM tbSession s2 WHERE s2.IsActive = 1)
     WHERE l.UserID = uid;
END $$

DROP PROCEDURE IF EXISTS usp_SECURITY_SetLogoutDetails $$
CREATE PROCEDURE usp_SECURITY_SetLogoutDetails(IN UserID INT)
BEGIN
    UPDATE mLogin l SET l.LastLogout = NOW() WHERE l.UserID = UserID;
END $$

DROP PROCEDURE IF EXISTS usp_SECURITY_UpdatePassword $$
CREATE PROCEDURE usp_SECURITY_UpdatePassword(IN LoginID INT, IN Password VARCHAR(100))
BEGIN
    UPDATE mLogin l SET l.Password = Password WHERE l.UserID = LoginID;
END $$

-- The menu groups that hold at least one form the user's role may browse, and those forms.
DROP PROCEDURE IF EXISTS usp_SECURITY_GetMainMenuList $$
CREATE PROCEDURE usp_SECURITY_GetMainMenuList(IN UserID INT)
BEGIN
    SELECT p.FormID, p.FormName, p.FormLocation
      FROM mForms p
     WHERE p.ParentFormID IS NULL AND p.IsActive = 1
       AND EXISTS (SELECT 1 FROM mForms f
                     JOIN mRoleAuthority a ON a.FormID = f.FormID
                     JOIN mLogin l ON l.RoleID = a.RoleID
                    WHERE f.ParentFormID = p.FormID AND f.IsActive = 1 AND l.UserID = UserID AND a.CanBrowse = 1)
     ORDER BY p.FormRank, p.FormID;
END $$

DROP PROCEDURE IF EXISTS usp_SECURITY_GetSubMenuList $$
CREATE PROCEDURE usp_SECURITY_GetSubMenuList(IN UserID INT)
BEGIN
    SELECT f.FormID, f.FormName, f.FormLocation, f.ParentFormID
      FROM mForms f
      JOIN mRoleAuthority a ON a.FormID = f.FormID
      JOIN mLogin l ON l.RoleID = a.RoleID
     WHERE f.ParentFormID IS NOT NULL AND f.IsActive = 1 AND l.UserID = UserID AND a.CanBrowse = 1
     ORDER BY f.FormRank, f.FormID;
END $$

-- The user's rights on a form. Given the location of the page that asks, no more than the rights on that
-- page's own form: the form ID comes from the client, and a page may act for another form (Workload for Test Result).
DROP PROCEDURE IF EXISTS usp_SECURITY_GetFormAuthorities $$
CREATE PROCEDURE usp_SECURITY_GetFormAuthorities(IN UserID INT, IN FormID SMALLINT, IN FormLocation VARCHAR(200))
BEGIN
    SELECT a.CanAdd AND p.CanAdd AS CanAdd, a.CanDelete AND p.CanDelete AS CanDelete, a.CanModify AND p.CanModify AS CanModify,
           a.CanPrint AND p.CanPrint AS CanPrint, a.CanBrowse AND p.CanBrowse AS CanBrowse
      FROM mRoleAuthority a
      JOIN mLogin l ON l.RoleID = a.RoleID
      JOIN mRoleAuthority p ON p.RoleID = a.RoleID
     WHERE l.UserID = UserID AND a.FormID = FormID
       AND p.FormID = IF(FormLocation IS NULL, FormID, (SELECT f.FormID FROM mForms f WHERE f.FormLocation = FormLocation LIMIT 1));
END $$

-- ---------------------------------------------------------------- settings read at login
DROP PROCEDURE IF EXISTS Settings_GetSettingListByFormID $$
CREATE PROCEDURE Settings_GetSettingListByFormID(IN FormID INT, IN ShowAll INT)
BEGIN
    SELECT s.ID, s.FormID, f.FormName, s.SettingCode, s.SettingName, s.Value, s.`Show`, s.IsDefault, s.DefaultValue
      FROM tbSettings s
      LEFT JOIN mForms f ON f.FormID = s.FormID
     WHERE (FormID IS NULL OR s.FormID = FormID)
       AND (IFNULL(ShowAll, 1) = 1 OR s.`Show` = 1)
     ORDER BY s.FormID, s.ID;
END $$

-- ---------------------------------------------------------------- shared dynamic-SQL procedures
DROP PROCEDURE IF EXISTS usp_MASTERS_GetValue $$
CREATE PROCEDURE usp_MASTERS_GetValue(IN TableName VARCHAR(200), IN ColumnName VARCHAR(500), IN WhereClause LONGTEXT)
BEGIN
    CALL sp_RunTSql(CONCAT('SELECT ', ColumnName, ' FROM ', TableName,
                           IF(TRIM(IFNULL(WhereClause, '')) = '', '', CONCAT(' WHERE ', WhereClause))));
END $$

-- Rows that already hold the code; soft-deleted rows (IsDeleted <> 0) do not count.
DROP PROCEDURE IF EXISTS usp_MASTERS_CheckUniqueCode $$
CREATE PROCEDURE usp_MASTERS_CheckUniqueCode(IN `Table` VARCHAR(200), IN Whr LONGTEXT)
BEGIN
    DECLARE softDelete INT;
    SELECT COUNT(*) INTO softDelete FROM information_schema.COLUMNS c
     WHERE c.TABLE_SCHEMA = DATABASE() AND c.TABLE_NAME = `Table` AND c.COLUMN_NAME = 'IsDeleted';
    CALL sp_RunTSql(CONCAT('SELECT 1 AS Found FROM ', `Table`, ' WHERE (', Whr, ')',
                           IF(softDelete > 0, ' AND IFNULL(IsDeleted, 0) = 0', ''), ' LIMIT 1'));
END $$

-- The next serial number of a column: its largest value + 1.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetMaxSNo $$
CREATE PROCEDURE usp_MASTERS_GetMaxSNo(IN TableName VARCHAR(200), IN ColumnName VARCHAR(200), IN WhereClause LONGTEXT)
BEGIN
    CALL sp_RunTSql(CONCAT('SELECT IFNULL(MAX(', ColumnName, '), 0) + 1 AS SNo FROM ', TableName,
                           IF(TRIM(IFNULL(WhereClause, '')) = '', '', CONCAT(' WHERE ', WhereClause))));
END $$

-- The next document number of a series (tbNoSeries), as text in MaxRegNo.
DROP PROCEDURE IF EXISTS usp_TRANSACTIONS_GetMaxNo $$
CREATE PROCEDURE usp_TRANSACTIONS_GetMaxNo(IN NoFor VARCHAR(50), IN Dated DATETIME, IN SessionID INT)
BEGIN
    DECLARE t VARCHAR(64); DECLARE c VARCHAR(64); DECLARE dc VARCHAR(64); DECLARE sc VARCHAR(64);
    SELECT n.TableName, n.ColumnName, n.DateColumn, n.SessionColumn INTO t, c, dc, sc
      FROM tbNoSeries n WHERE n.NoFor = NoFor;
    IF t IS NULL THEN
        SELECT '1' AS MaxRegNo;
    ELSE
        SET @GetMaxNo_Dated = Dated, @GetMaxNo_SessionID = SessionID;
        SET @GetMaxNo_q = CONCAT('SELECT CAST(IFNULL(MAX(CAST(', c, ' AS UNSIGNED)), 0) + 1 AS CHAR) AS MaxRegNo FROM ', t,
                                 ' WHERE 1 = 1',
                                 IF(dc IS NULL, '', CONCAT(' AND DATE(', dc, ') = DATE(@GetMaxNo_Dated)')),
                                 IF(sc IS NULL, '', CONCAT(' AND ', sc, ' = @GetMaxNo_SessionID')));
        PREPARE stmt FROM @GetMaxNo_q;
        EXECUTE stmt;
        DEALLOCATE PREPARE stmt;
    END IF;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetComboListByComboGp $$
CREATE PROCEDURE usp_MASTERS_GetComboListByComboGp(IN ComboGp VARCHAR(50))
BEGIN
    SELECT c.ComboID, c.ComboItem, c.ComboGp, c.SortId
      FROM tbComboList c
     WHERE c.ComboGp = ComboGp AND c.IsDeleted = 0
     ORDER BY c.SortId, c.ComboItem;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetMasterDetailListByField $$
CREATE PROCEDURE usp_MASTERS_GetMasterDetailListByField(IN Field VARCHAR(100))
BEGIN
    SELECT d.MasterDetailID, d.FieldValue
      FROM tbMasterDetail d
     WHERE d.Field = Field AND d.IsDeleted = 0 AND d.IsLock = 0
     ORDER BY d.SNo, d.FieldValue;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetInitialList $$
CREATE PROCEDURE usp_MASTERS_GetInitialList()
BEGIN
    SELECT i.InitialID, i.InitialName, i.Gender FROM tbInitial i ORDER BY i.InitialID;
END $$

-- Back-dated entries: a date outside the user's financial year is refused with a message; '' allows it.
DROP PROCEDURE IF EXISTS Security_BackDateCheck $$
CREATE PROCEDURE Security_BackDateCheck(IN Dept VARCHAR(50), IN BillTypeID INT, IN Dt DATETIME, IN SessionID INT)
BEGIN
    SELECT IF(DATE(Dt) BETWEEN s.FromDate AND s.ToDate, '',
              CONCAT('Date is outside the financial year ', s.FYearTag)) AS Result
      FROM tbSession s WHERE s.SessionID = SessionID;
END $$

-- ---------------------------------------------------------------- states and cities (Helper.aspx)
DROP PROCEDURE IF EXISTS usp_MASTERS_GetStateList $$
CREATE PROCEDURE usp_MASTERS_GetStateList()
BEGIN
    SELECT s.StateID, s.StateName FROM tbState s ORDER BY s.StateName;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetCityList $$
CREATE PROCEDURE usp_MASTERS_GetCityList()
BEGIN
    SELECT c.CityID, c.CityName, c.IsLock FROM tbCity c WHERE c.IsDeleted = 0 ORDER BY c.CityName;
END $$

-- All = 1 lists locked cities too.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetCityByStateID $$
CREATE PROCEDURE usp_MASTERS_GetCityByStateID(IN StateID INT, IN `All` INT)
BEGIN
    SELECT c.CityID, c.CityName, c.IsLock FROM tbCity c
     WHERE c.StateID = StateID AND c.IsDeleted = 0 AND (IFNULL(`All`, 0) = 1 OR c.IsLock = 0)
     ORDER BY c.CityName;
END $$

-- ---------------------------------------------------------------- dashboard
-- Today's figures of the hospital (the tables come with the OPD, IPD and diagnostics areas).
DROP PROCEDURE IF EXISTS usp_DASHBOARD_GetDetails $$
CREATE PROCEDURE usp_DASHBOARD_GetDetails(IN LoginID INT, IN RoleID INT)
BEGIN
    SELECT 'Patients registered today' AS Title, CAST(COUNT(*) AS CHAR) AS Figure FROM tbPatient p WHERE DATE(p.Dated) = CURDATE() AND p.IsDeleted = 0
    UNION ALL
    SELECT 'OPD visits today', CAST(COUNT(*) AS CHAR) FROM tbOPD o WHERE DATE(o.OPDDate) = CURDATE() AND o.IsCancel = 0 AND o.IsDeleted = 0
    UNION ALL
    SELECT 'Patients admitted', CAST(COUNT(*) AS CHAR) FROM tbIPD i WHERE i.IsActive = 1
    UNION ALL
    SELECT 'Collection today', CAST(IFNULL(SUM(r.Paid), 0) AS CHAR) FROM tbReceipt r WHERE DATE(r.ReceiptDate) = CURDATE() AND r.IsCancel = 0;
END $$

DROP PROCEDURE IF EXISTS usp_DASHBOARD_DoughnutData $$
CREATE PROCEDURE usp_DASHBOARD_DoughnutData(IN LoginID INT)
BEGIN
    SELECT IFNULL(d.DeptName, 'Other') AS Department, SUM(r.Paid) AS Amount
      FROM tbReceipt r
      LEFT JOIN tbDepartment d ON d.DeptID = r.DeptID
     WHERE DATE(r.ReceiptDate) = CURDATE() AND r.IsCancel = 0
     GROUP BY IFNULL(d.DeptName, 'Other');
END $$

DELIMITER ;

-- ---------------------------------------------------------------- seed
-- The financial year (April to March) that holds the day the database is made.
SET @fy = YEAR(CURDATE()) - IF(MONTH(CURDATE()) < 4, 1, 0);
INSERT INTO tbSession (SessionID, FYearTag, FromDate, ToDate, IsActive)
VALUES (1, CONCAT(@fy, '-', @fy + 1), MAKEDATE(@fy, 1) + INTERVAL 3 MONTH, MAKEDATE(@fy + 1, 1) + INTERVAL 3 MONTH - INTERVAL 1 DAY, 1);
INSERT INTO mRole (RoleID, RoleName) VALUES (1, 'Administrator');
INSERT INTO mLogin (UserID, LoginName, Password, Username, RoleID) VALUES (1, 'admin', 'admin123', 'Administrator', 1);

INSERT INTO mForms (FormID, FormName, FormLocation, ParentFormID, ModuleID, FormRank, FormType) VALUES
 (1, 'Masters', NULL, NULL, 1, 1, 'Menu'),
 (2, 'Administration', NULL, NULL, 2, 2, 'Menu'),
 (3, 'Laboratory', NULL, NULL, 3, 3, 'Menu'),
 (4, 'Pharmacy', NULL, NULL, 4, 4, 'Menu'),
 (5, 'OPD', NULL, NULL, 5, 5, 'Menu'),
 (6, 'Diagnostics', NULL, NULL, 6, 6, 'Menu'),
 (7, 'IPD', NULL, NULL, 7, 7, 'Menu'),
 (8, 'Reports', NULL, NULL, 8, 8, 'Menu'),
 (101, 'City Master', 'Pages/Master/CityMaster.aspx', 1, 1, 1, 'Form'),
 (102, 'Company', 'Pages/Master/Company.aspx', 1, 1, 2, 'Form'),
 (103, 'Compliment', 'Pages/Master/Compliment.aspx', 1, 1, 3, 'Form'),
 (104, 'Bill Type', 'Pages/Master/BillType.aspx', 1, 1, 4, 'Form'),
 (105, 'HSN Master', 'Pages/Master/HSNMaster.aspx', 1, 1, 5, 'Form'),
 (106, 'Salt Master', 'Pages/Master/SaltMaster.aspx', 1, 1, 6, 'Form'),
 (107, 'Sample', 'Pages/Master/Sample.aspx', 1, 1, 7, 'Form'),
 (108, 'Panel', 'Pages/Master/Panel.aspx', 1, 1, 8, 'Form'),
 (109, 'Vendor', 'Pages/Master/Vendor.aspx', 1, 1, 9, 'Form'),
 (110, 'Email Setup', 'Pages/Master/EmailSetup.aspx', 1, 1, 10, 'Form'),
 (111, 'SMS Setting', 'Pages/Master/SMSSetting.aspx', 1, 1, 11, 'Form'),
 (112, 'SMS Setup', 'Pages/Master/SMSSetup.aspx', 1, 1, 12, 'Form'),
 (113, 'Master List', 'Pages/Master/MasterList.aspx', 1, 1, 13, 'Form'),
 (114, 'Owner', 'Pages/Master/Owner.aspx', 1, 1, 14, 'Form'),
 (115, 'Ledger Master', 'Pages/Master/LedgerMaster.aspx', 1, 1, 15, 'Form'),
 (116, 'Utility Master', 'Pages/Master/UtilityMaster.aspx', 1, 1, 16, 'Form'),
 (117, 'Department', 'Pages/Master/Department.aspx', 1, 1, 17, 'Form'),
 (118, 'Doctor', 'Pages/Master/Doctor.aspx', 1, 1, 18, 'Form'),
 (119, 'Doctor Schedule', 'Pages/Master/DoctorSchedule.aspx', 1, 1, 19, 'Form'),
 (120, 'Employee', 'Pages/Master/Employee.aspx', 1, 1, 20, 'Form'),
 (121, 'User Profile', 'Pages/Master/UserProfile.aspx', 1, 1, 21, 'Form'),
 (122, 'Ward', 'Pages/Master/Ward.aspx', 1, 1, 22, 'Form'),
 (123, 'IPD Head Setting', 'Pages/Master/IPDHeadSetting.aspx', 1, 1, 23, 'Form'),
 (201, 'Role Authority', 'Pages/Admin/RoleAuthority.aspx', 2, 2, 1, 'Form'),
 (202, 'Settings', 'Pages/Admin/Settings.aspx', 2, 2, 2, 'Form'),
 (301, 'Investigation Group', 'Pages/Master/InvestigationGroup.aspx', 3, 3, 1, 'Form'),
 (302, 'Investigation Master', 'Pages/Master/InvestigationMaster.aspx', 3, 3, 2, 'Form'),
 (303, 'Investigation Help', 'Pages/Master/InvestigationHelp.aspx', 3, 3, 3, 'Form'),
 (304, 'Investigation Help 2', 'Pages/Master/InvestigationHelp1_2.aspx', 3, 3, 4, 'Form'),
 (305, 'Investigation Profile', 'Pages/Master/InvestigationProfile.aspx', 3, 3, 5, 'Form'),
 (401, 'Medicine', 'Pages/Master/Medicine.aspx', 4, 4, 1, 'Form'),
 (402, 'Item Master', 'Pages/Master/ItemMaster.aspx', 4, 4, 2, 'Form'),
 (403, 'Opening Stock', 'Pages/Transaction/OpeningV2.aspx', 4, 4, 3, 'Form'),
 (404, 'Purchase Order', 'Pages/Transaction/PurchaseOrder.aspx', 4, 4, 4, 'Form'),
 (405, 'Purchase', 'Pages/Transaction/Purchase.aspx', 4, 4, 5, 'Form'),
 (406, 'Purchase Return', 'Pages/Transaction/PurchaseReturn.aspx', 4, 4, 6, 'Form'),
 (407, 'Sales', 'Pages/Transaction/Sales.aspx', 4, 4, 7, 'Form'),
 (408, 'Sales Return', 'Pages/Transaction/SalesReturn.aspx', 4, 4, 8, 'Form'),
 (501, 'Patient Registration', 'Pages/Transaction/PatientRegistration.aspx', 5, 5, 1, 'Form'),
 (502, 'OPD', 'Pages/Transaction/OPD.aspx', 5, 5, 2, 'Form'),
 (503, 'OPD Prescription', 'Pages/Transaction/OPDPrescription.aspx', 5, 5, 3, 'Form'),
 (504, 'OPD Procedure', 'Pages/Transaction/OPDProcedure.aspx', 5, 5, 4, 'Form'),
 (505, 'Receipt', 'Pages/Transaction/Receipt.aspx', 5, 5, 5, 'Form'),
 (506, 'Refund', 'Pages/Transaction/Refund.aspx', 5, 5, 6, 'Form'),
 (507, 'Patient Payment', 'Pages/Transaction/PatientPayment.aspx', 5, 5, 7, 'Form'),
 (601, 'Diagnostic', 'Pages/Transaction/Diagnostic.aspx', 6, 6, 1, 'Form'),
 (602, 'Medicine Billing', 'Pages/Transaction/MedicineBilling.aspx', 6, 6, 2, 'Form'),
 (603, 'Test Result', 'Pages/Transaction/TestResult.aspx', 6, 6, 3, 'Form'),
 (604, 'Report Entry', 'Pages/Transaction/ReportEntry.aspx', 6, 6, 4, 'Form'),
 (605, 'Workload', 'Pages/Transaction/Workload.aspx', 6, 6, 5, 'Form'),
 (701, 'IPD Admission', 'Pages/Transaction/IPD.aspx', 7, 7, 1, 'Form'),
 (702, 'IPD Bill', 'Pages/Transaction/IPDBill.aspx', 7, 7, 2, 'Form'),
 (703, 'Room Status', 'Pages/Transaction/RoomStatus.aspx', 7, 7, 3, 'Form'),
 (704, 'Patient Discharge', 'Pages/Transaction/PatientDischarge.aspx', 7, 7, 4, 'Form'),
 (705, 'Discharge Summary', 'Pages/Transaction/DischargeSummary.aspx', 7, 7, 5, 'Form'),
 (706, 'Bill', 'Pages/Transaction/Bill.aspx', 7, 7, 6, 'Form'),
 (707, 'Room Lookup', 'Test1.aspx', 7, 7, 7, 'Form'),
 (801, 'MIS', 'Report/MIS.aspx', 8, 8, 1, 'Form'),
 (802, 'Test Page', 'Test.aspx', 8, 8, 2, 'Form');

INSERT INTO mRoleAuthority (RoleID, FormID, CanBrowse, CanAdd, CanDelete, CanModify, CanPrint)
SELECT 1, f.FormID, 1, 1, 1, 1, 1 FROM mForms f WHERE f.ParentFormID IS NOT NULL;

INSERT INTO tbInitial (InitialName, Gender) VALUES ('Mr.', 'Male'), ('Mrs.', 'Female'), ('Ms.', 'Female'), ('Master', 'Male'), ('Baby', 'Female'), ('Dr.', 'Male');
INSERT INTO tbCountry (CountryID, CountryName) VALUES (1, 'India');
INSERT INTO tbState (StateID, StateName, CountryID, StateCode) VALUES (1, 'Uttar Pradesh', 1, '09'), (2, 'Delhi', 1, '07'), (3, 'Maharashtra', 1, '27');
INSERT INTO tbCity (CityName, StateID) VALUES ('Lucknow', 1), ('Kanpur', 1), ('New Delhi', 2), ('Mumbai', 3), ('Pune', 3);

INSERT INTO tbSettings (FormID, SettingCode, SettingName, Value, `Show`, IsDefault, DefaultValue) VALUES
 (502, 'OPD01', 'OPD PAYMODE', 0, 1, 0, ''),
 (502, 'OPD02', 'OPD DEFAULT REPORT', 0, 1, 0, ''),
 (118, 'DOC01', 'DOCTOR MOBILE MANDATORY', 0, 1, 0, ''),
 (504, 'OPP01', 'OPDPROCEDURE PAYMODE', 0, 1, 0, ''),
 (504, 'OPP02', 'OPDPROCEDURE DEFAULT REPORT', 0, 1, 0, ''),
 (504, 'OPP03', 'OPDPROCEDURE MOVE IN COLUMNS', 0, 1, 0, ''),
 (504, 'OPP04', 'OPDPROCEDURE PATIENT EMAIL MANDATORY', 0, 1, 0, ''),
 (504, 'OPP05', 'OPDPROCEDURE PATIENT MOBILE MANDATORY', 0, 1, 0, ''),
 (504, 'OPP06', 'OPDPROCEDURE REPORT TYPE', 0, 1, 0, ''),
 (601, 'DIA01', 'DIAGNOSTIC PAYMODE', 0, 1, 0, ''),
 (601, 'DIA02', 'DIAGNOSTIC DEFAULT REPORT', 0, 1, 0, ''),
 (601, 'DIA03', 'DIAGNOSTIC MOVE IN COLUMNS', 0, 1, 0, ''),
 (601, 'DIA04', 'DIAGNOSTIC PATIENT EMAIL MANDATORY', 0, 1, 0, ''),
 (601, 'DIA05', 'DIAGNOSTIC PATIENT MOBILE MANDATORY', 0, 1, 0, ''),
 (601, 'DIA06', 'DIAGNOSTIC RECORD IN PATIENT CHARGES', 0, 1, 0, ''),
 (601, 'DIA07', 'DIAGNOSTIC REPORT TYPE', 0, 1, 0, ''),
 (601, 'DIA08', 'DIAGNOSTIC SMS TO DOCTOR', 0, 0, 0, ''),
 (601, 'DIA09', 'DIAGNOSTIC SMS TO PATIENT', 0, 0, 0, '');
