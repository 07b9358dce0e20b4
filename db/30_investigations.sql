-- Investigations: laboratory masters. Tables, then procedures, then seed rows.

-- Tests and profiles (a profile is a tbTest row with IsProfile=1). DeptID follows the test's group.
CREATE TABLE IF NOT EXISTS tbTest (
  TestID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TestCode VARCHAR(50) NOT NULL DEFAULT '',
  TestInitial VARCHAR(50) NULL,
  TestName VARCHAR(200) NOT NULL DEFAULT '',
  TestGroupID INT NOT NULL DEFAULT 0,
  DeptID INT NOT NULL DEFAULT 0,
  CompID INT NOT NULL DEFAULT 0,
  Analyzer VARCHAR(100) NULL,
  Rate DOUBLE NOT NULL DEFAULT 0,
  RptDays INT NOT NULL DEFAULT 0,
  PrintSNo INT NOT NULL DEFAULT 0,
  Comment TEXT NULL,
  CommentRtf LONGTEXT NULL,
  PrintComment TINYINT(1) NOT NULL DEFAULT 0,
  SampleID SMALLINT NOT NULL DEFAULT 0,
  SampleDetail VARCHAR(200) NULL,
  SpecialRpt VARCHAR(100) NULL,
  PrintNewPage TINYINT(1) NOT NULL DEFAULT 0,
  ShowInList TINYINT(1) NOT NULL DEFAULT 1,
  TestWorksheet TEXT NULL,
  TestWorksheetRtf LONGTEXT NULL,
  TestFor VARCHAR(20) NULL,
  ReportType VARCHAR(50) NULL,
  DueDays INT NOT NULL DEFAULT 0,
  IsNabl TINYINT(1) NOT NULL DEFAULT 0,
  IsBlank TINYINT(1) NOT NULL DEFAULT 0,
  IsProfile TINYINT(1) NOT NULL DEFAULT 0,
  IsHideLable TINYINT(1) NOT NULL DEFAULT 0,
  IsOutsource TINYINT(1) NOT NULL DEFAULT 0,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  CreatedAt DATETIME NULL,
  CreatedById INT NULL,
  ModfiedAt DATETIME NULL,
  ModifiedById INT NULL,
  KEY ix_tbTest_Code (TestCode),
  KEY ix_tbTest_Dept (DeptID)
);

-- Result parameters of a test.
CREATE TABLE IF NOT EXISTS tbTestItem (
  TestItemID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TestID INT NOT NULL,
  ItemID INT NOT NULL DEFAULT 0,
  ItemOrder INT NOT NULL DEFAULT 0,
  ISN VARCHAR(20) NULL,
  ItemName VARCHAR(200) NULL,
  DefaultResult TEXT NULL,
  DefaultResultRtf LONGTEXT NULL,
  IsDescriptive TINYINT(1) NOT NULL DEFAULT 0,
  IsFullLength TINYINT(1) NOT NULL DEFAULT 0,
  Unit VARCHAR(50) NULL,
  NormalRange VARCHAR(500) NULL,
  NormalMale VARCHAR(500) NULL,
  NormalFemale VARCHAR(500) NULL,
  Normal1 VARCHAR(500) NULL,
  Normal6 VARCHAR(500) NULL,
  Normal12 VARCHAR(500) NULL,
  NormalQuater VARCHAR(500) NULL,
  NormalDay VARCHAR(500) NULL,
  AlarmRange VARCHAR(200) NULL,
  Formula VARCHAR(500) NULL,
  FormatResult VARCHAR(100) NULL,
  INTCode VARCHAR(50) NULL,
  IsHelp TINYINT(1) NOT NULL DEFAULT 0,
  IsBold TINYINT(1) NOT NULL DEFAULT 0,
  IsMethod TINYINT(1) NOT NULL DEFAULT 0,
  IsItalic TINYINT(1) NOT NULL DEFAULT 0,
  IsHeading TINYINT(1) NOT NULL DEFAULT 0,
  IsUnderLine TINYINT(1) NOT NULL DEFAULT 0,
  HelpCode VARCHAR(50) NULL,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  DeleteUserID INT NULL,
  KEY ix_tbTestItem_Test (TestID, ItemID)
);

-- Test groups (departments' sections).
CREATE TABLE IF NOT EXISTS tbTestGroup (
  GroupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GroupName VARCHAR(100) NOT NULL DEFAULT '',
  GroupSNo INT NOT NULL DEFAULT 0,
  DeptID INT NOT NULL DEFAULT 0,
  GroupType VARCHAR(50) NULL,
  SampleRequired INT NOT NULL DEFAULT 0,
  ResultType VARCHAR(20) NULL,
  IsLock TINYINT(1) NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy INT NULL,
  CreatedAt DATETIME NULL,
  ModifiedBy INT NULL,
  ModifiedAt DATETIME NULL
);

-- Tests of a profile (ProfileID = the profile's tbTest.TestID).
CREATE TABLE IF NOT EXISTS tbProfileItem (
  ProfileItemID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ProfileID INT NOT NULL,
  ProfileTestID INT NOT NULL,
  ProfileItemOrder INT NOT NULL DEFAULT 0,
  TestIDList VARCHAR(2000) NULL,
  TestList VARCHAR(2000) NULL,
  KEY ix_tbProfileItem (ProfileID)
);

-- Help texts of a test item (chosen while entering results).
CREATE TABLE IF NOT EXISTS tbTestHelp (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TestID INT NOT NULL DEFAULT 0,
  ItemID INT NOT NULL DEFAULT 0,
  SNo INT NOT NULL DEFAULT 0,
  HelpText VARCHAR(500) NULL,
  HelpDetail TEXT NULL,
  HelpRtf LONGTEXT NULL,
  IsHelpFullLength SMALLINT NOT NULL DEFAULT 0,
  IsLock SMALLINT NOT NULL DEFAULT 0,
  IsDeleted SMALLINT NOT NULL DEFAULT 0,
  KEY ix_tbTestHelp (TestID, ItemID)
);

DELIMITER $$

-- ================================================================ test groups
-- All=1: the groups a combo offers (unlocked); All=0: every group not deleted (the list screen).
DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestGroupList $$
CREATE PROCEDURE usp_MASTERS_GetTestGroupList(IN `All` INT)
BEGIN
    SELECT g.GroupID, g.GroupName, g.GroupSNo, g.DeptID, g.ResultType, g.IsLock
      FROM tbTestGroup g
     WHERE g.IsDeleted = 0 AND (IFNULL(`All`, 0) = 0 OR g.IsLock = 0)
     ORDER BY g.GroupSNo, g.GroupName;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestGroupByID $$
CREATE PROCEDURE usp_MASTERS_GetTestGroupByID(IN GroupID INT)
BEGIN
    SELECT g.GroupID, g.GroupName AS Groupname, g.GroupSNo, g.DeptID, g.GroupType, g.SampleRequired, g.ResultType, g.IsLock
      FROM tbTestGroup g WHERE g.GroupID = GroupID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertTestGroup $$
CREATE PROCEDURE usp_MASTERS_InsertTestGroup(INOUT GroupID INT, IN GroupName VARCHAR(100), IN GroupSNo INT, IN DeptID INT,
    IN GroupType VARCHAR(50), IN SampleRequired INT, IN ResultType VARCHAR(20), IN IsLock TINYINT(1), IN LoginId INT)
BEGIN
    INSERT INTO tbTestGroup (GroupName, GroupSNo, DeptID, GroupType, SampleRequired, ResultType, IsLock, IsDeleted, CreatedBy, CreatedAt)
    VALUES (GroupName, IFNULL(GroupSNo, 0), IFNULL(DeptID, 0), GroupType, IFNULL(SampleRequired, 0), ResultType,
            IFNULL(IsLock, 0), 0, LoginId, NOW());
    SET GroupID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateTestGroup $$
CREATE PROCEDURE usp_MASTERS_UpdateTestGroup(IN GroupID INT, IN GroupName VARCHAR(100), IN GroupSNo INT, IN DeptID INT,
    IN GroupType VARCHAR(50), IN SampleRequired INT, IN ResultType VARCHAR(20), IN IsLock TINYINT(1), IN LoginId INT)
BEGIN
    UPDATE tbTestGroup g
       SET g.GroupName = GroupName, g.GroupSNo = IFNULL(GroupSNo, 0), g.DeptID = IFNULL(DeptID, 0), g.GroupType = GroupType,
           g.SampleRequired = IFNULL(SampleRequired, 0), g.ResultType = ResultType, g.IsLock = IFNULL(IsLock, 0),
           g.ModifiedBy = LoginId, g.ModifiedAt = NOW()
     WHERE g.GroupID = GroupID;
    -- a test's department follows its group
    UPDATE tbTest t SET t.DeptID = IFNULL(DeptID, 0) WHERE t.TestGroupID = GroupID;
END $$

-- Tests (not profiles) of a group, in print order.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestByGroupId $$
CREATE PROCEDURE usp_MASTERS_GetTestByGroupId(IN GroupId INT)
BEGIN
    SELECT t.TestID, t.TestCode, t.TestInitial, t.TestName, t.Rate, t.PrintSNo, t.TestGroupID
      FROM tbTest t
     WHERE t.TestGroupID = GroupId AND t.IsDeleted = 0
     ORDER BY t.PrintSNo, t.TestID;
END $$

-- A row when another group already has the serial.
DROP PROCEDURE IF EXISTS usp_MASTERS_CheckDuplicateGroupSNoByID $$
CREATE PROCEDURE usp_MASTERS_CheckDuplicateGroupSNoByID(IN GroupID INT, IN GroupSNo INT)
BEGIN
    SELECT g.GroupSNo FROM tbTestGroup g
     WHERE g.GroupSNo = GroupSNo AND g.GroupID <> GroupID AND g.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateTestSNo $$
CREATE PROCEDURE usp_MASTERS_UpdateTestSNo(IN GroupID INT, IN TestID INT, IN PrintSNo INT, IN LoginId INT)
BEGIN
    UPDATE tbTest t SET t.PrintSNo = PrintSNo, t.ModifiedById = LoginId, t.ModfiedAt = NOW()
     WHERE t.TestID = TestID AND t.TestGroupID = GroupID;
END $$

-- A row when tests still use the group (then it is not deleted).
DROP PROCEDURE IF EXISTS usp_MASTERS_CheckGroupIDInTest $$
CREATE PROCEDURE usp_MASTERS_CheckGroupIDInTest(IN GroupID INT)
BEGIN
    SELECT t.TestID FROM tbTest t WHERE t.TestGroupID = GroupID AND t.IsDeleted = 0 LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteTestGroup $$
CREATE PROCEDURE usp_MASTERS_DeleteTestGroup(IN GroupID INT, IN LoginID INT)
BEGIN
    UPDATE tbTestGroup g SET g.IsDeleted = 1, g.ModifiedBy = LoginID, g.ModifiedAt = NOW() WHERE g.GroupID = GroupID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetSampleRequiredOrNot $$
CREATE PROCEDURE usp_MASTERS_GetSampleRequiredOrNot(IN GroupId INT)
BEGIN
    SELECT g.SampleRequired FROM tbTestGroup g WHERE g.GroupID = GroupId;
END $$

-- ================================================================ tests and profiles
-- Header in the first result; items (IsProfile=0) or profile members (IsProfile=1) in the second.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestByTestID $$
CREATE PROCEDURE usp_MASTERS_GetTestByTestID(IN TestID INT, IN IsProfile INT)
BEGIN
    SELECT t.TestID, t.TestCode, t.TestInitial, t.TestName, t.TestGroupID, t.DeptID, t.CompID, IFNULL(t.Analyzer, '') AS Analyzer,
           t.Rate, t.RptDays, t.PrintSNo, t.Comment, t.PrintComment, t.SampleID, t.SampleDetail, t.SpecialRpt, t.PrintNewPage,
           t.ShowInList, IFNULL(t.TestWorksheet, '') AS TestWorksheet, IFNULL(t.TestFor, '') AS TestFor,
           IFNULL(t.ReportType, '') AS ReportType, t.DueDays, t.IsNabl, t.IsBlank, t.IsProfile, t.IsHideLable,
           t.IsOutsource, t.IsLock
      FROM tbTest t WHERE t.TestID = TestID;
    IF IsProfile = 1 THEN
        SELECT p.ProfileID, p.ProfileTestID, p.ProfileItemOrder, p.TestIDList, p.TestList, m.TestCode, m.TestName
          FROM tbProfileItem p INNER JOIN tbTest m ON m.TestID = p.ProfileTestID
         WHERE p.ProfileID = TestID
         ORDER BY p.ProfileItemOrder;
    ELSE
        SELECT i.TestItemID, i.TestID, i.ItemID, i.ItemOrder, i.ISN, i.ItemName, i.DefaultResult, i.DefaultResultRtf,
               i.IsDescriptive, i.IsFullLength, i.Unit, i.NormalRange, i.NormalMale, i.NormalFemale, i.Normal1, i.Normal6,
               i.Normal12, i.NormalQuater, i.NormalDay, i.AlarmRange, i.Formula, i.FormatResult, i.INTCode, i.IsHelp,
               i.IsBold, i.IsMethod, i.IsItalic, i.IsHeading, i.IsUnderLine
          FROM tbTestItem i
         WHERE i.TestID = TestID AND i.IsDeleted = 0
         ORDER BY i.ItemOrder, i.TestItemID;
    END IF;
END $$

-- Tests (IsProfile=0) or profiles (IsProfile=1); All=1 leaves out locked ones.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestList $$
CREATE PROCEDURE usp_MASTERS_GetTestList(IN IsProfile INT, IN `All` INT)
BEGIN
    SELECT t.TestID AS TestId, t.TestCode, t.TestInitial, t.TestName, t.Rate, IFNULL(g.GroupName, '') AS GroupName,
           IFNULL(s.SampleName, '') AS SampleName, t.PrintSNo
      FROM tbTest t
      LEFT JOIN tbTestGroup g ON g.GroupID = t.TestGroupID
      LEFT JOIN tbSample s ON s.SampleID = t.SampleID
     WHERE t.IsDeleted = 0 AND t.IsProfile = IFNULL(IsProfile, 0) AND (IFNULL(`All`, 0) = 0 OR t.IsLock = 0)
     ORDER BY t.PrintSNo, t.TestCode;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestItemByTestCode $$
CREATE PROCEDURE usp_MASTERS_GetTestItemByTestCode(IN TestCode VARCHAR(50))
BEGIN
    SELECT i.TestItemID, i.ItemID, i.ItemOrder, i.ISN, i.ItemName, i.DefaultResult, i.Unit, i.NormalRange, i.NormalMale,
           i.NormalFemale, i.NormalDay, i.NormalQuater, i.Normal1, i.Normal6, i.Normal12, i.FormatResult, i.AlarmRange,
           i.Formula, i.IsBold, i.IsItalic, i.IsUnderLine, i.IsHeading, i.IsMethod, i.DefaultResultRtf, i.IsDescriptive,
           i.IsFullLength, i.INTCode, i.IsHelp
      FROM tbTestItem i INNER JOIN tbTest t ON t.TestID = i.TestID
     WHERE t.TestCode = TestCode AND t.IsDeleted = 0 AND i.IsDeleted = 0
     ORDER BY i.ItemOrder, i.TestItemID;
END $$

-- A row (TestCode = 1) when another test already has the code.
DROP PROCEDURE IF EXISTS usp_MASTERS_CheckDuplicateTestCodeByID $$
CREATE PROCEDURE usp_MASTERS_CheckDuplicateTestCodeByID(IN TestID INT, IN TestCode VARCHAR(50))
BEGIN
    SELECT 1 AS TestCode FROM tbTest t
     WHERE t.TestCode = TestCode AND t.TestID <> TestID AND t.IsDeleted = 0 LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertTest $$
CREATE PROCEDURE usp_MASTERS_InsertTest(INOUT TestID INT, IN TestCode VARCHAR(50), IN TestInitial VARCHAR(50),
    IN TestName VARCHAR(200), IN TestGroupID INT, IN CompID INT, IN Analyzer VARCHAR(100), IN Rate DOUBLE, IN RptDays INT,
    IN PrintSNo INT, IN PrintComment TINYINT(1), IN SampleID INT, IN SampleDetail VARCHAR(200), IN PrintNewPage TINYINT(1),
    IN ShowInList TINYINT(1), IN TestWorksheet TEXT, IN TestFor VARCHAR(20), IN ReportType VARCHAR(50), IN DueDays INT,
    IN IsNabl TINYINT(1), IN IsBlank TINYINT(1), IN IsProfile TINYINT(1), IN IsHideLable TINYINT(1),
    IN IsOutsource TINYINT(1), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
    INSERT INTO tbTest (TestCode, TestInitial, TestName, TestGroupID, DeptID, CompID, Analyzer, Rate, RptDays, PrintSNo,
        PrintComment, SampleID, SampleDetail, PrintNewPage, ShowInList, TestWorksheet, TestFor, ReportType, DueDays, IsNabl,
        IsBlank, IsProfile, IsHideLable, IsOutsource, IsLock, IsDeleted, CreatedAt, CreatedById)
    VALUES (TestCode, TestInitial, TestName, IFNULL(TestGroupID, 0),
        IFNULL((SELECT g.DeptID FROM tbTestGroup g WHERE g.GroupID = TestGroupID), 0),
        IFNULL(CompID, 0), Analyzer, IFNULL(Rate, 0), IFNULL(RptDays, 0), IFNULL(PrintSNo, 0), IFNULL(PrintComment, 0),
        IFNULL(SampleID, 0), SampleDetail, IFNULL(PrintNewPage, 0), IFNULL(ShowInList, 0), TestWorksheet, TestFor, ReportType,
        IFNULL(DueDays, 0), IFNULL(IsNabl, 0), IFNULL(IsBlank, 0), IFNULL(IsProfile, 0), IFNULL(IsHideLable, 0),
        IFNULL(IsOutsource, 0), IFNULL(IsLock, 0), 0, NOW(), LoginID);
    SET TestID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateTest $$
CREATE PROCEDURE usp_MASTERS_UpdateTest(IN TestID INT, IN TestCode VARCHAR(50), IN TestInitial VARCHAR(50),
    IN TestName VARCHAR(200), IN TestGroupID INT, IN CompID INT, IN Analyzer VARCHAR(100), IN Rate DOUBLE, IN RptDays INT,
    IN PrintSNo INT, IN PrintComment TINYINT(1), IN SampleID INT, IN SampleDetail VARCHAR(200), IN PrintNewPage TINYINT(1),
    IN ShowInList TINYINT(1), IN TestWorksheet TEXT, IN TestFor VARCHAR(20), IN ReportType VARCHAR(50), IN DueDays INT,
    IN IsNabl TINYINT(1), IN IsBlank TINYINT(1), IN IsProfile TINYINT(1), IN IsHideLable TINYINT(1),
    IN IsOutsource TINYINT(1), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
    UPDATE tbTest t
       SET t.TestCode = TestCode, t.TestInitial = TestInitial, t.TestName = TestName, t.TestGroupID = IFNULL(TestGroupID, 0),
           t.DeptID = IFNULL((SELECT g.DeptID FROM tbTestGroup g WHERE g.GroupID = TestGroupID), 0),
           t.CompID = IFNULL(CompID, 0), t.Analyzer = Analyzer, t.Rate = IFNULL(Rate, 0), t.RptDays = IFNULL(RptDays, 0),
           t.PrintSNo = IFNULL(PrintSNo, 0), t.PrintComment = IFNULL(PrintComment, 0), t.SampleID = IFNULL(SampleID, 0),
           t.SampleDetail = SampleDetail, t.PrintNewPage = IFNULL(PrintNewPage, 0), t.ShowInList = IFNULL(ShowInList, 0),
           t.TestWorksheet = TestWorksheet, t.TestFor = TestFor, t.ReportType = ReportType, t.DueDays = IFNULL(DueDays, 0),
           t.IsNabl = IFNULL(IsNabl, 0), t.IsBlank = IFNULL(IsBlank, 0), t.IsProfile = IFNULL(IsProfile, 0),
           t.IsHideLable = IFNULL(IsHideLable, 0), t.IsOutsource = IFNULL(IsOutsource, 0), t.IsLock = IFNULL(IsLock, 0),
           t.ModfiedAt = NOW(), t.ModifiedById = LoginID
     WHERE t.TestID = TestID;
END $$

-- A new item row; ItemID 0 (a row added to an existing test) takes the test's next item number.
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertTestItems $$
CREATE PROCEDURE usp_MASTERS_InsertTestItems(IN TestItemID INT, IN TestID INT, IN ItemID INT, IN ItemOrder INT,
    IN ISN VARCHAR(20), IN ItemName VARCHAR(200), IN DefaultResult TEXT, IN DefaultResultRtf LONGTEXT,
    IN IsDescriptive TINYINT(1), IN IsFullLength TINYINT(1), IN Unit VARCHAR(50), IN NormalRange VARCHAR(500),
    IN NormalMale VARCHAR(500), IN NormalFemale VARCHAR(500), IN NormalDay VARCHAR(500), IN NormalQuater VARCHAR(500),
    IN Normal1 VARCHAR(500), IN Normal6 VARCHAR(500), IN Normal12 VARCHAR(500), IN AlarmRange VARCHAR(200),
    IN Formula VARCHAR(500), IN FormatResult VARCHAR(100), IN INTCode VARCHAR(50), IN IsHelp TINYINT(1),
    IN IsBold TINYINT(1), IN IsMethod TINYINT(1), IN IsItalic TINYINT(1), IN IsHeading TINYINT(1), IN IsUnderLine TINYINT(1))
BEGIN
    DECLARE nextItem INT;
    SET nextItem = IFNULL(ItemID, 0);
    IF nextItem <= 0 THEN
        SELECT IFNULL(MAX(i.ItemID), 0) + 1 INTO nextItem FROM tbTestItem i WHERE i.TestID = TestID;
    END IF;
    INSERT INTO tbTestItem (TestID, ItemID, ItemOrder, ISN, ItemName, DefaultResult, DefaultResultRtf, IsDescriptive,
        IsFullLength, Unit, NormalRange, NormalMale, NormalFemale, NormalDay, NormalQuater, Normal1, Normal6, Normal12,
        AlarmRange, Formula, FormatResult, INTCode, IsHelp, IsBold, IsMethod, IsItalic, IsHeading, IsUnderLine, IsDeleted)
    VALUES (TestID, nextItem, IFNULL(ItemOrder, 0), ISN, ItemName, DefaultResult, DefaultResultRtf, IFNULL(IsDescriptive, 0),
        IFNULL(IsFullLength, 0), Unit, NormalRange, NormalMale, NormalFemale, NormalDay, NormalQuater, Normal1, Normal6,
        Normal12, AlarmRange, Formula, FormatResult, INTCode, IFNULL(IsHelp, 0), IFNULL(IsBold, 0), IFNULL(IsMethod, 0),
        IFNULL(IsItalic, 0), IFNULL(IsHeading, 0), IFNULL(IsUnderLine, 0), 0);
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateTestItems $$
CREATE PROCEDURE usp_MASTERS_UpdateTestItems(IN TestItemID INT, IN TestID INT, IN ItemID INT, IN ItemOrder INT,
    IN ISN VARCHAR(20), IN ItemName VARCHAR(200), IN DefaultResult TEXT, IN DefaultResultRtf LONGTEXT,
    IN IsDescriptive TINYINT(1), IN IsFullLength TINYINT(1), IN Unit VARCHAR(50), IN NormalRange VARCHAR(500),
    IN NormalMale VARCHAR(500), IN NormalFemale VARCHAR(500), IN NormalDay VARCHAR(500), IN NormalQuater VARCHAR(500),
    IN Normal1 VARCHAR(500), IN Normal6 VARCHAR(500), IN Normal12 VARCHAR(500), IN AlarmRange VARCHAR(200),
    IN Formula VARCHAR(500), IN FormatResult VARCHAR(100), IN INTCode VARCHAR(50), IN IsHelp TINYINT(1),
    IN IsBold TINYINT(1), IN IsMethod TINYINT(1), IN IsItalic TINYINT(1), IN IsHeading TINYINT(1), IN IsUnderLine TINYINT(1))
BEGIN
    UPDATE tbTestItem i
       SET i.ItemOrder = IFNULL(ItemOrder, 0), i.ISN = ISN, i.ItemName = ItemName, i.DefaultResult = DefaultResult,
           i.DefaultResultRtf = DefaultResultRtf, i.IsDescriptive = IFNULL(IsDescriptive, 0), i.IsFullLength = IFNULL(IsFullLength, 0),
           i.Unit = Unit, i.NormalRange = NormalRange, i.NormalMale = NormalMale, i.NormalFemale = NormalFemale,
           i.NormalDay = NormalDay, i.NormalQuater = NormalQuater, i.Normal1 = Normal1, i.Normal6 = Normal6, i.Normal12 = Normal12,
           i.AlarmRange = AlarmRange, i.Formula = Formula, i.FormatResult = FormatResult, i.INTCode = INTCode,
           i.IsHelp = IFNULL(IsHelp, 0), i.IsBold = IFNULL(IsBold, 0), i.IsMethod = IFNULL(IsMethod, 0),
           i.IsItalic = IFNULL(IsItalic, 0), i.IsHeading = IFNULL(IsHeading, 0), i.IsUnderLine = IFNULL(IsUnderLine, 0)
     WHERE i.TestItemID = TestItemID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteProfileItem $$
CREATE PROCEDURE usp_MASTERS_DeleteProfileItem(IN ProfileID INT)
BEGIN
    DELETE p FROM tbProfileItem p WHERE p.ProfileID = ProfileID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertProfileItems $$
CREATE PROCEDURE usp_MASTERS_InsertProfileItems(IN ProfileID INT, IN ProfileTestID INT, IN ProfileItemOrder INT,
    IN TestIDList VARCHAR(2000), IN TestList VARCHAR(2000))
BEGIN
    INSERT INTO tbProfileItem (ProfileID, ProfileTestID, ProfileItemOrder, TestIDList, TestList)
    VALUES (ProfileID, ProfileTestID, IFNULL(ProfileItemOrder, 0), TestIDList, TestList);
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteTest $$
CREATE PROCEDURE usp_MASTERS_DeleteTest(IN TestID INT, IN LoginID INT)
BEGIN
    UPDATE tbTest t SET t.IsDeleted = 1, t.ModifiedById = LoginID, t.ModfiedAt = NOW() WHERE t.TestID = TestID;
END $$

-- Work 'keep': the item has results, so it is only marked deleted; 'delete': the row goes.
DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateDeleteTestItem $$
CREATE PROCEDURE usp_MASTERS_UpdateDeleteTestItem(IN TestID INT, IN ItemID INT, IN LoginID INT, IN Work VARCHAR(20))
BEGIN
    IF Work = 'keep' THEN
        UPDATE tbTestItem i SET i.IsDeleted = 1, i.DeleteUserID = LoginID WHERE i.TestID = TestID AND i.ItemID = ItemID;
    ELSE
        DELETE i FROM tbTestItem i WHERE i.TestID = TestID AND i.ItemID = ItemID;
    END IF;
END $$

-- A result already entered for the item (tbTestResult belongs to the diagnostics area).
DROP PROCEDURE IF EXISTS usp_MASTERS_CheckTestItemExist $$
CREATE PROCEDURE usp_MASTERS_CheckTestItemExist(IN TestID INT, IN ItemID INT)
BEGIN
    SELECT r.TestResultID FROM tbTestResult r WHERE r.TestID = TestID AND r.ItemID = ItemID LIMIT 1;
END $$

-- Profile screen look-ups: ColumnName is TestCode or TestName of a test (not a profile).
DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestDetails $$
CREATE PROCEDURE usp_MASTERS_GetTestDetails(IN TableName VARCHAR(100), IN ColumnName VARCHAR(100), IN ColumnValue VARCHAR(200),
    IN whr LONGTEXT)
BEGIN
    SELECT t.TestID, t.TestCode, t.TestName, t.TestInitial, t.Rate
      FROM tbTest t
     WHERE t.IsDeleted = 0 AND t.IsProfile = 0
       AND ((ColumnName = 'TestCode' AND t.TestCode = ColumnValue) OR (ColumnName = 'TestName' AND t.TestName = ColumnValue))
     LIMIT 1;
END $$

-- The distinct values of one column of a table (autocomplete lists), optionally filtered by a T-SQL where clause.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetNameList $$
CREATE PROCEDURE usp_MASTERS_GetNameList(IN TableName VARCHAR(100), IN ColumnName VARCHAR(100), IN ColumnValue VARCHAR(200),
    IN whr LONGTEXT)
BEGIN
    SET @GetNameList_v = IFNULL(ColumnValue, '');
    SET @GetNameList_q = CONCAT('SELECT DISTINCT `', REPLACE(ColumnName, '`', ''), '` FROM `', REPLACE(TableName, '`', ''),
        '` WHERE IFNULL(IsDeleted, 0) = 0 AND `', REPLACE(ColumnName, '`', ''), '` LIKE CONCAT(?, ''%'')',
        IF(TRIM(IFNULL(whr, '')) = '', '', CONCAT(' AND (', fn_TSql(whr), ')')), ' ORDER BY 1');
    PREPARE stmt FROM @GetNameList_q;
    EXECUTE stmt USING @GetNameList_v;
    DEALLOCATE PREPARE stmt;
END $$

-- ================================================================ test help, insert, comment, worksheet
DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestHelpByTestID_ItemId $$
CREATE PROCEDURE usp_MASTERS_GetTestHelpByTestID_ItemId(IN TestID INT, IN ItemID INT)
BEGIN
    SELECT h.ID, h.ItemID, h.TestID, h.SNo, h.HelpText, h.HelpDetail, h.IsHelpFullLength, h.IsLock
      FROM tbTestHelp h
     WHERE h.TestID = TestID AND h.ItemID = ItemID AND h.IsDeleted = 0
     ORDER BY h.SNo, h.ID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestHelpByID $$
CREATE PROCEDURE usp_MASTERS_GetTestHelpByID(IN ID INT)
BEGIN
    SELECT h.ID, h.ItemID, h.TestID, h.SNo, h.HelpText, h.HelpDetail, h.IsHelpFullLength, h.IsLock
      FROM tbTestHelp h WHERE h.ID = ID;
END $$

-- A new help text of a test item; the item is then flagged IsHelp.
DROP PROCEDURE IF EXISTS usp_MASTERS_InsertTestHelp $$
CREATE PROCEDURE usp_MASTERS_InsertTestHelp(INOUT ID INT, IN ItemID INT, IN TestID INT, IN HelpText VARCHAR(500),
    IN HelpDetail TEXT, IN IsHelpFullLength SMALLINT, IN IsLock SMALLINT)
BEGIN
    DECLARE nextSNo INT;
    SELECT IFNULL(MAX(h.SNo), 0) + 1 INTO nextSNo FROM tbTestHelp h WHERE h.TestID = TestID AND h.ItemID = ItemID;
    INSERT INTO tbTestHelp (TestID, ItemID, SNo, HelpText, HelpDetail, IsHelpFullLength, IsLock, IsDeleted)
    VALUES (TestID, ItemID, nextSNo, HelpText, HelpDetail, IFNULL(IsHelpFullLength, 0), IFNULL(IsLock, 0), 0);
    SET ID = LAST_INSERT_ID();
    UPDATE tbTestItem i SET i.IsHelp = 1 WHERE i.TestID = TestID AND i.ItemID = ItemID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateTestHelp $$
CREATE PROCEDURE usp_MASTERS_UpdateTestHelp(IN ID INT, IN ItemID INT, IN TestID INT, IN HelpText VARCHAR(500),
    IN HelpDetail TEXT, IN IsHelpFullLength SMALLINT, IN IsLock SMALLINT)
BEGIN
    UPDATE tbTestHelp h
       SET h.ItemID = ItemID, h.TestID = TestID, h.HelpText = HelpText, h.HelpDetail = HelpDetail,
           h.IsHelpFullLength = IFNULL(IsHelpFullLength, 0), h.IsLock = IFNULL(IsLock, 0)
     WHERE h.ID = ID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteHelp $$
CREATE PROCEDURE usp_MASTERS_DeleteHelp(IN ID INT)
BEGIN
    DECLARE t INT; DECLARE it INT;
    SELECT h.TestID, h.ItemID INTO t, it FROM tbTestHelp h WHERE h.ID = ID;
    DELETE h FROM tbTestHelp h WHERE h.ID = ID;
    UPDATE tbTestItem i SET i.IsHelp = 0
     WHERE i.TestID = t AND i.ItemID = it
       AND NOT EXISTS (SELECT 1 FROM tbTestHelp h2 WHERE h2.TestID = t AND h2.ItemID = it);
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteTestHelpAll $$
CREATE PROCEDURE usp_MASTERS_DeleteTestHelpAll(IN TestID INT, IN ItemID INT)
BEGIN
    DELETE h FROM tbTestHelp h WHERE h.TestID = TestID AND h.ItemID = ItemID;
    UPDATE tbTestItem i SET i.IsHelp = 0 WHERE i.TestID = TestID AND i.ItemID = ItemID;
END $$

-- "Insert": a default descriptive result ({Insert} + its text) kept on the item itself.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestItemInsertByTestID_ItemID $$
CREATE PROCEDURE usp_MASTERS_GetTestItemInsertByTestID_ItemID(IN TestID INT, IN ItemID INT)
BEGIN
    SELECT i.TestItemID, i.TestID, i.ItemID, i.ItemOrder, i.ISN, i.ItemName, IFNULL(i.DefaultResult, '') AS DefaultResult,
           IFNULL(i.DefaultResultRtf, '') AS DefaultResultRtf, i.IsDescriptive, i.IsFullLength
      FROM tbTestItem i WHERE i.TestID = TestID AND i.ItemID = ItemID AND i.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateTestInsert $$
CREATE PROCEDURE usp_MASTERS_UpdateTestInsert(IN TestID INT, IN ItemID INT, IN DefaultResult TEXT, IN DefaultResultRtf LONGTEXT,
    IN IsDescriptive TINYINT(1), IN IsFullLength TINYINT(1))
BEGIN
    UPDATE tbTestItem i
       SET i.DefaultResult = DefaultResult, i.DefaultResultRtf = DefaultResultRtf, i.IsDescriptive = IFNULL(IsDescriptive, 0),
           i.IsFullLength = IFNULL(IsFullLength, 0)
     WHERE i.TestID = TestID AND i.ItemID = ItemID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteTestInsert $$
CREATE PROCEDURE usp_MASTERS_DeleteTestInsert(IN TestID INT, IN ItemID INT)
BEGIN
    UPDATE tbTestItem i SET i.DefaultResult = '', i.DefaultResultRtf = '', i.IsDescriptive = 0, i.IsFullLength = 0
     WHERE i.TestID = TestID AND i.ItemID = ItemID AND i.DefaultResult = '{Insert}';
END $$

-- "Comment": the test's comment is the item whose DefaultResult is {Comment} (the save moves it to the last item).
-- One row for every test: empty values when it has no comment yet.
DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestCommentByTestID $$
CREATE PROCEDURE usp_MASTERS_GetTestCommentByTestID(IN TestID INT)
BEGIN
    SELECT t.TestID, IFNULL(i.TestItemID, 0) AS TestItemID, IFNULL(i.ItemID, 0) AS ItemID, IFNULL(i.ItemOrder, 0) AS ItemOrder,
           i.ISN, i.ItemName, IFNULL(i.DefaultResult, '') AS DefaultResult, IFNULL(i.DefaultResultRtf, '') AS DefaultResultRtf,
           IFNULL(i.IsDescriptive, 0) AS IsDescriptive, IFNULL(i.IsFullLength, 0) AS IsFullLength
      FROM tbTest t
      LEFT JOIN tbTestItem i ON i.TestID = t.TestID AND i.DefaultResult = '{Comment}' AND i.IsDeleted = 0
     WHERE t.TestID = TestID
     LIMIT 1;
END $$

-- The comment goes on the {Comment} item, or on a new last item when the test has none.
DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateTestComment $$
CREATE PROCEDURE usp_MASTERS_UpdateTestComment(IN TestID INT, IN DefaultResult TEXT, IN DefaultResultRtf LONGTEXT,
    IN IsDescriptive TINYINT(1), IN IsFullLength TINYINT(1))
BEGIN
    IF EXISTS (SELECT 1 FROM tbTestItem i WHERE i.TestID = TestID AND i.DefaultResult = '{Comment}' AND i.IsDeleted = 0) THEN
        UPDATE tbTestItem i
           SET i.DefaultResultRtf = DefaultResultRtf, i.IsDescriptive = IFNULL(IsDescriptive, 1), i.IsFullLength = IFNULL(IsFullLength, 1)
         WHERE i.TestID = TestID AND i.DefaultResult = '{Comment}' AND i.IsDeleted = 0;
    ELSE
        INSERT INTO tbTestItem (TestID, ItemID, ItemOrder, ItemName, DefaultResult, DefaultResultRtf, IsDescriptive, IsFullLength, IsDeleted)
        SELECT TestID, IFNULL(MAX(i.ItemID), 0) + 1, IFNULL(MAX(i.ItemOrder), 0) + 1, '', '{Comment}', DefaultResultRtf,
               IFNULL(IsDescriptive, 1), IFNULL(IsFullLength, 1), 0
          FROM tbTestItem i WHERE i.TestID = TestID;
    END IF;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteTestComment $$
CREATE PROCEDURE usp_MASTERS_DeleteTestComment(IN TestID INT)
BEGIN
    -- the row that only held the comment goes; a named item just loses it
    DELETE i FROM tbTestItem i WHERE i.TestID = TestID AND i.DefaultResult = '{Comment}' AND IFNULL(i.ItemName, '') = '';
    UPDATE tbTestItem i SET i.DefaultResult = '', i.DefaultResultRtf = '', i.IsDescriptive = 0
     WHERE i.TestID = TestID AND i.DefaultResult = '{Comment}';
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetTestWorkSheetByTestID $$
CREATE PROCEDURE usp_MASTERS_GetTestWorkSheetByTestID(IN TestID INT)
BEGIN
    SELECT t.TestID, IFNULL(t.TestWorksheet, '') AS TestWorksheet FROM tbTest t WHERE t.TestID = TestID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateTestWorkSheet $$
CREATE PROCEDURE usp_MASTERS_UpdateTestWorkSheet(IN TestID INT, IN TestWorkSheet TEXT)
BEGIN
    UPDATE tbTest t SET t.TestWorksheet = TestWorkSheet WHERE t.TestID = TestID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteTestWorkSheet $$
CREATE PROCEDURE usp_MASTERS_DeleteTestWorkSheet(IN TestID INT)
BEGIN
    UPDATE tbTest t SET t.TestWorksheet = '' WHERE t.TestID = TestID;
END $$

DELIMITER ;

-- ================================================================ seed rows
INSERT INTO tbComboList (ComboGp, ComboItem, SortId)
SELECT 'Analyzer', v.ComboItem, v.SortId
  FROM (SELECT 'Manual' AS ComboItem, 1 AS SortId UNION ALL SELECT 'Semi Auto Analyzer', 2 UNION ALL SELECT 'Fully Auto Analyzer', 3) v
 WHERE NOT EXISTS (SELECT 1 FROM tbComboList c WHERE c.ComboGp = 'Analyzer' AND c.ComboItem = v.ComboItem);
