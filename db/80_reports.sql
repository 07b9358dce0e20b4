-- Reports and printing: the report list (MIS and the report list/authority procedures), and the
-- usp_REPORT_* procedures that the screens' Print methods link through Report/DisplayReport.aspx
-- (?@FormID=..&@ID=..&procName=usp_REPORT_x: DisplayReport sends every query-string value but procName as a
-- parameter, without '@'; procedures declare only what they use, the rest is ignored).

-- ---------------------------------------------------------------- tables
-- One row per report: the report list (ParentReportID groups them) and, where FormID is set, the MIS report of
-- that form: ReportSQL is its SELECT (column names are the grid's headers), DateColumn the column the date range
-- filters on.
CREATE TABLE IF NOT EXISTS mReports (
    ReportID INT PRIMARY KEY,
    ReportName VARCHAR(100) NOT NULL,
    ParentReportID INT NULL,
    ReportLocation VARCHAR(200) NOT NULL DEFAULT '',
    ReportSQL TEXT NULL,
    IsProcedure TINYINT(1) NOT NULL DEFAULT 0,
    FormID SMALLINT NULL,
    DateColumn VARCHAR(64) NULL,
    ReportRank INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS mRoleReportAuthority (
    RoleID INT NOT NULL,
    ReportID INT NOT NULL,
    CanViewReport TINYINT(1) NOT NULL DEFAULT 0,
    CanPrintReport TINYINT(1) NOT NULL DEFAULT 0,
    CanExportReport TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (RoleID, ReportID)
);

-- ParameterID: 1 start date, 2 end date, 3 as-on date, 4 filter on text.
CREATE TABLE IF NOT EXISTS mReportParameter (
    ReportParameterID INT AUTO_INCREMENT PRIMARY KEY,
    ReportID INT NOT NULL,
    ParameterID INT NOT NULL,
    DefaultValue VARCHAR(100) NULL,
    DisplayParameter TINYINT(1) NOT NULL DEFAULT 1,
    DatabaseMappingField VARCHAR(100) NULL,
    DisplayParameterName VARCHAR(100) NULL
);

-- ---------------------------------------------------------------- procedures
DELIMITER $$

-- ===== report list and authorities (Security.DataAccessLayer.Reports)
-- Called as text: EXEC usp_SECURITY_GetReportList <userID>. The groups and the reports the user's role may view;
-- ParentReportID of a report is always a listed group (the caller relates ReportID -> ParentReportID).
DROP PROCEDURE IF EXISTS usp_SECURITY_GetReportList $$
CREATE PROCEDURE usp_SECURITY_GetReportList(IN UserID INT)
BEGIN
    SELECT r.ReportID, r.ReportName, r.ParentReportID, r.ReportLocation, r.IsProcedure, r.FormID
      FROM mReports r
     WHERE r.ParentReportID IS NULL
        OR EXISTS (SELECT 1 FROM mLogin l JOIN mRoleReportAuthority a ON a.RoleID = l.RoleID
                    WHERE l.UserID = UserID AND a.ReportID = r.ReportID AND a.CanViewReport = 1)
     ORDER BY r.ReportRank, r.ReportID;
END $$

DROP PROCEDURE IF EXISTS usp_SECURITY_GetReportAuthorityAndParameters $$
CREATE PROCEDURE usp_SECURITY_GetReportAuthorityAndParameters(IN UserID INT, IN ReportID INT)
BEGIN
    SELECT r.ReportName, r.ReportLocation, IFNULL(r.ReportSQL, '') AS ReportSQL, r.IsProcedure,
           IFNULL(a.CanViewReport, 0) AS CanViewReport, IFNULL(a.CanPrintReport, 0) AS CanPrintReport,
           IFNULL(a.CanExportReport, 0) AS CanExportReport
      FROM mReports r
      JOIN mLogin l ON l.UserID = UserID
      LEFT JOIN mRoleReportAuthority a ON a.RoleID = l.RoleID AND a.ReportID = r.ReportID
     WHERE r.ReportID = ReportID;
    SELECT p.ParameterID, p.DefaultValue, p.DisplayParameter, p.DatabaseMappingField, p.DisplayParameterName
      FROM mReportParameter p WHERE p.ReportID = ReportID ORDER BY p.ReportParameterID;
END $$

-- ===== MIS (Report/MIS.aspx): the MIS report of a form over a date range, optionally filtered on the clicked
-- column (ParameterName) by Operation (<, >, =, <>) and ParameterValue. Dates come as DateTime.ToString() text
-- (en-US 'M/d/yyyy h:mm:ss AM'). The column name and the report's SELECT are the contract's dynamic part; the
-- values are bound. Second result: the report's name (the page keeps it as ObjectName).
DROP PROCEDURE IF EXISTS usp_REPORT_GetFormDetails $$
CREATE PROCEDURE usp_REPORT_GetFormDetails(IN FormID INT, IN StartDate VARCHAR(40), IN EndDate VARCHAR(40),
    IN Operation VARCHAR(5), IN ParameterName VARCHAR(100), IN ParameterValue VARCHAR(200), IN IsAllColumns INT)
BEGIN
    DECLARE vSQL TEXT;
    DECLARE vDate VARCHAR(64);
    DECLARE vName VARCHAR(100);
    SELECT r.ReportSQL, r.DateColumn, r.ReportName INTO vSQL, vDate, vName
      FROM mReports r WHERE r.FormID = FormID AND r.ReportSQL IS NOT NULL ORDER BY r.ReportID LIMIT 1;
    IF vSQL IS NULL THEN
        SELECT 'No report for this form' AS Report FROM DUAL WHERE 1 = 0;
        SELECT 'MIS' AS ObjectName;
    ELSE
        SET @mis_from = COALESCE(STR_TO_DATE(StartDate, '%m/%d/%Y %h:%i:%s %p'), STR_TO_DATE(StartDate, '%m/%d/%Y'), CURDATE());
        SET @mis_to = COALESCE(STR_TO_DATE(EndDate, '%m/%d/%Y %h:%i:%s %p'), STR_TO_DATE(EndDate, '%m/%d/%Y'), CURDATE());
        SET @mis_value = ParameterValue;
        SET @mis_sql = CONCAT('SELECT * FROM (', vSQL, ') x WHERE DATE(x.`', vDate, '`) BETWEEN DATE(?) AND DATE(?)');
        IF IFNULL(ParameterName, '') <> '' AND Operation IN ('<', '>', '=', '<>') THEN
            SET @mis_sql = CONCAT(@mis_sql, ' AND x.`', REPLACE(ParameterName, '`', '``'), '` ', Operation, ' ?');
            PREPARE mis_stmt FROM @mis_sql;
            EXECUTE mis_stmt USING @mis_from, @mis_to, @mis_value;
        ELSE
            PREPARE mis_stmt FROM @mis_sql;
            EXECUTE mis_stmt USING @mis_from, @mis_to;
        END IF;
        DEALLOCATE PREPARE mis_stmt;
        SELECT vName AS ObjectName;
    END IF;
END $$

DELIMITER ;

DELIMITER $$

-- ===== master prints (Print(ID) of each master screen): the selected record, with the names its ids point to.
DROP PROCEDURE IF EXISTS usp_REPORT_Panel $$
CREATE PROCEDURE usp_REPORT_Panel(IN ID INT)
BEGIN
    SELECT p.PanelId, p.PanelCode, p.PanelName, p.Company, p.Address, p.Phone1, p.Mobile1, p.Email, p.IsLock
      FROM tbPanel p WHERE p.PanelId = ID AND p.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_Compliment $$
CREATE PROCEDURE usp_REPORT_Compliment(IN ID INT)
BEGIN
    SELECT c.ComplimentID, c.CompCategory, c.CompType, c.CompValue, c.IsLock
      FROM tbCompliment c WHERE c.ComplimentID = ID AND c.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_BillType $$
CREATE PROCEDURE usp_REPORT_BillType(IN ID INT)
BEGIN
    SELECT b.BillTypeId, b.BillName, b.BPrefix, b.BCounter, b.BFormat, b.RPrefix, b.RCounter, b.RFormat, b.IsLock
      FROM tbBillType b WHERE b.BillTypeId = ID AND b.IsDeleted = 0;
END $$

-- Named by HSNMaster's Print (and by Company's, with a company's ID).
DROP PROCEDURE IF EXISTS usp_REPORT_HSN $$
CREATE PROCEDURE usp_REPORT_HSN(IN ID INT)
BEGIN
    SELECT h.HSNID, h.HSN, h.SName, h.SGST, h.CGST, h.IGST, h.HSNType, h.IsLock
      FROM tbHSNMaster h WHERE h.HSNID = ID AND h.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_Company $$
CREATE PROCEDURE usp_REPORT_Company(IN ID INT)
BEGIN
    SELECT c.CompanyID, c.CompanyType, c.PPrefix, c.PSuffix, c.SPrefix, c.SSuffix, c.IsLock
      FROM tbCompany c WHERE c.CompanyID = ID AND c.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_Vendor $$
CREATE PROCEDURE usp_REPORT_Vendor(IN ID INT)
BEGIN
    SELECT v.VendorID, v.VendorCode, v.VendorName, v.Category, v.Address, v.Pin, IFNULL(s.StateName, '') AS StateName,
           IFNULL(c.CityName, '') AS CityName, v.Mobile, v.Email, v.GSTIN, v.PANNo, v.DLNo, v.CrLimit, v.Opening, v.PayMode
      FROM tbVendor v
      LEFT JOIN tbState s ON s.StateID = v.StateID
      LEFT JOIN tbCity c ON c.CityID = v.CityID
     WHERE v.VendorID = ID AND v.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_Salt $$
CREATE PROCEDURE usp_REPORT_Salt(IN ID INT)
BEGIN
    SELECT s.SaltID, s.Salt, s.Indication, s.Dosage, s.SideEffects, s.Precautions, s.Drug, s.ScheduleH, s.ScheduleH1,
           s.Narcotic, s.Remark
      FROM tbSaltMaster s WHERE s.SaltID = ID AND s.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_Sample $$
CREATE PROCEDURE usp_REPORT_Sample(IN ID INT)
BEGIN
    SELECT s.SampleId, s.SampleName, s.IsLock FROM tbSample s WHERE s.SampleId = ID AND s.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_Doctor $$
CREATE PROCEDURE usp_REPORT_Doctor(IN ID INT)
BEGIN
    SELECT d.ID, d.DoctorCode, d.DoctorInitial, d.DoctorName, d.Degree, IFNULL(ds.FieldValue, '') AS Designation,
           IFNULL(sp.FieldValue, '') AS Speciality, d.Address, d.Mobile1, d.Phone1, d.Email
      FROM tbDoctor d
      LEFT JOIN tbMasterDetail ds ON ds.MasterDetailID = d.DesignationId
      LEFT JOIN tbMasterDetail sp ON sp.MasterDetailID = d.SpecialityId
     WHERE d.ID = ID AND d.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_Employee $$
CREATE PROCEDURE usp_REPORT_Employee(IN ID INT)
BEGIN
    SELECT e.EmpID, e.EmpCode, e.Initial, e.EmpName, IFNULL(dp.DeptName, '') AS Department, e.Designation, e.Sex,
           e.Mobile1, e.Email, e.Address, e.DOB, e.DOJ
      FROM tbEmployee e LEFT JOIN tbDepartment dp ON dp.DeptID = e.DeptID
     WHERE e.EmpID = ID AND e.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_IPDHeadSetting $$
CREATE PROCEDURE usp_REPORT_IPDHeadSetting(IN ID INT)
BEGIN
    SELECT h.HeadSettingID, h.HeadSNO, h.HeadType, h.MainHead, h.Head, h.HeadCaption, h.Rate, h.DrSharePer,
           h.DrShareVal, h.HSharePer, h.HShareVal, h.IsShowONBill
      FROM tbHeadSetting h WHERE h.HeadSettingID = ID AND h.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_Group $$
CREATE PROCEDURE usp_REPORT_Group(IN ID INT)
BEGIN
    SELECT g.GroupID, g.GroupName, g.GroupSNo, IFNULL(dp.DeptName, '') AS Department, g.GroupType, g.ResultType
      FROM tbTestGroup g LEFT JOIN tbDepartment dp ON dp.DeptID = g.DeptID
     WHERE g.GroupID = ID AND g.IsDeleted = 0;
END $$

-- A test with its items, one row per item.
DROP PROCEDURE IF EXISTS usp_REPORT_InvestigationMaster $$
CREATE PROCEDURE usp_REPORT_InvestigationMaster(IN ID INT)
BEGIN
    SELECT t.TestCode, t.TestName, IFNULL(g.GroupName, '') AS GroupName, IFNULL(s.SampleName, '') AS SampleName,
           t.Rate, i.ItemOrder, IFNULL(i.ItemName, '') AS ItemName, IFNULL(i.Unit, '') AS Unit,
           IFNULL(i.NormalRange, '') AS NormalRange
      FROM tbTest t
      LEFT JOIN tbTestGroup g ON g.GroupID = t.TestGroupID
      LEFT JOIN tbSample s ON s.SampleId = t.SampleID
      LEFT JOIN tbTestItem i ON i.TestID = t.TestID
     WHERE t.TestID = ID
     ORDER BY i.ItemOrder, i.TestItemID;
END $$

-- A profile (a tbTest row with IsProfile=1) with its member tests.
DROP PROCEDURE IF EXISTS usp_REPORT_Profile $$
CREATE PROCEDURE usp_REPORT_Profile(IN ID INT)
BEGIN
    SELECT t.TestCode AS ProfileCode, t.TestName AS ProfileName, t.Rate, p.ProfileItemOrder,
           IFNULL(m.TestCode, '') AS TestCode, IFNULL(m.TestName, '') AS TestName
      FROM tbTest t
      LEFT JOIN tbProfileItem p ON p.ProfileID = t.TestID
      LEFT JOIN tbTest m ON m.TestID = p.ProfileTestID
     WHERE t.TestID = ID
     ORDER BY p.ProfileItemOrder, p.ProfileItemID;
END $$

-- Named by ItemMaster's Print (and by Vendor's, with a vendor's ID).
DROP PROCEDURE IF EXISTS usp_REPORT_Item $$
CREATE PROCEDURE usp_REPORT_Item(IN ID INT)
BEGIN
    SELECT i.ItemID, i.ItemCode, i.ItemName, i.PrintName, IFNULL(c.CompanyName, '') AS CompanyName,
           IFNULL(ty.TypeName, '') AS TypeName, IFNULL(h.HSN, '') AS HSN, i.GST, i.Packing, i.Unit, i.MinStock,
           i.MRP, i.PRate, i.SRate
      FROM tbItem i
      LEFT JOIN tbItemCompany c ON c.ItemCompanyID = i.ItemCompanyID
      LEFT JOIN tbItemType ty ON ty.ItemTypeID = i.TypeID
      LEFT JOIN tbHSNMaster h ON h.HSNID = i.HSNID
     WHERE i.ItemID = ID AND i.IsDeleted = 0;
END $$

DROP PROCEDURE IF EXISTS usp_REPORT_Medicine $$
CREATE PROCEDURE usp_REPORT_Medicine(IN ID INT)
BEGIN
    SELECT m.MedID, m.MedCode, m.MedName, m.GenricName, IFNULL(s.SaltName, '') AS SaltName, m.MedType, m.Dosage,
           m.DosageRemark, m.Days, IFNULL(c.FieldValue, '') AS CompanyName
      FROM tbMedicine m
      LEFT JOIN tbSalt s ON s.SaltID = m.SaltID
      LEFT JOIN tbMasterDetail c ON c.MasterDetailID = m.CompanyID
     WHERE m.MedID = ID AND m.IsDeleted = 0;
END $$

DELIMITER ;

DELIMITER $$

-- ===== OPD prints (ID = tbOPD.OPDID)
DROP PROCEDURE IF EXISTS usp_REPORT_OPDRegReceipt $$
CREATE PROCEDURE usp_REPORT_OPDRegReceipt(IN ID INT)
BEGIN
    SELECT o.OPDNo, o.OPDDate, o.OPDType, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           CONCAT(o.AgeY, 'Y / ', p.Sex) AS AgeSex, p.Mobile1, p.Address, IFNULL(d.DoctorName, '') AS Doctor,
           o.FeeType, o.Amount, o.DisAmt, o.ExtraAmt, (o.Amount - o.DisAmt + o.ExtraAmt) AS NetAmount,
           IFNULL(r.ReceiptNo, '') AS ReceiptNo, IFNULL(r.Paid, 0) AS Paid, IFNULL(r.Balance, 0) AS Balance,
           IFNULL(NULLIF(r.PayMode, ''), o.PayMode) AS PayMode
      FROM tbOPD o
      JOIN tbPatient p ON p.PID = o.PID
      LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
      LEFT JOIN tbReceipt r ON r.ReceiptID = o.ReceiptID AND r.IsCancel = 0
     WHERE o.OPDID = ID AND o.IsDeleted = 0;
END $$

-- The OPD card the doctor writes the prescription on: patient, doctor, vitals, complaint, validity.
DROP PROCEDURE IF EXISTS usp_REPORT_OPDRegPrescription $$
CREATE PROCEDURE usp_REPORT_OPDRegPrescription(IN ID INT)
BEGIN
    SELECT o.OPDNo, o.OPDDate, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           CONCAT(o.AgeY, 'Y / ', p.Sex) AS AgeSex, p.Mobile1, p.Address, IFNULL(d.DoctorName, '') AS Doctor,
           IFNULL(d.Degree, '') AS Degree, o.Weight, o.BP, o.Temprature, o.Pulse, o.ChiefComplaint, o.ValidTill
      FROM tbOPD o
      JOIN tbPatient p ON p.PID = o.PID
      LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
     WHERE o.OPDID = ID AND o.IsDeleted = 0;
END $$

DELIMITER ;

DELIMITER $$

-- A prescription (ID = tbOPDPrescription.ID) with the patient and the visit's doctor.
DROP PROCEDURE IF EXISTS usp_REPORT_OPDPrescription $$
CREATE PROCEDURE usp_REPORT_OPDPrescription(IN ID INT)
BEGIN
    SELECT pr.Dated, IFNULL(o.OPDNo, 0) AS OPDNo, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           CONCAT(p.AgeY, 'Y / ', p.Sex) AS AgeSex, IFNULL(d.DoctorName, '') AS Doctor, pr.ChiefComplaint,
           pr.PhysicalFinding, pr.PastHistory, pr.Diagnose, pr.Investigation, pr.Medicine, pr.Note, pr.PresValidTill
      FROM tbOPDPrescription pr
      JOIN tbPatient p ON p.PID = pr.PID
      LEFT JOIN tbOPD o ON o.OPDID = pr.OPDID
      LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
     WHERE pr.ID = ID AND pr.IsDeleted = 0;
END $$

-- An OPD procedure bill (ID = tbOPDProcedure.OPDProcedureID), one row per test.
DROP PROCEDURE IF EXISTS usp_REPORT_OPDProcedureReceipt $$
CREATE PROCEDURE usp_REPORT_OPDProcedureReceipt(IN ID INT)
BEGIN
    SELECT op.RecordNo, op.OPDProcedureDate, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           CONCAT(op.OPDProcedureAgeY, 'Y / ', p.Sex) AS AgeSex, IFNULL(d.DoctorName, '') AS Doctor,
           IFNULL(t.TestName, '') AS TestName, i.TestRate, i.Qty, i.TestAmount, op.OPDProcedureAmount, op.DisAmt,
           op.ExtraAmt, (op.OPDProcedureAmount - op.DisAmt + op.ExtraAmt) AS NetAmount, op.Paymode
      FROM tbOPDProcedure op
      JOIN tbPatient p ON p.PID = op.PatientID
      LEFT JOIN tbDoctor d ON d.ID = op.DoctorID
      LEFT JOIN tbOPDProcedureItem i ON i.OPDProcedureID = op.OPDProcedureID
      LEFT JOIN tbTest t ON t.TestID = i.TestID
     WHERE op.OPDProcedureID = ID
     ORDER BY i.PItemOrder, i.OPDProcedureItemID;
END $$

-- The department slips of an OPD procedure bill: one row per test with its department's registration number.
DROP PROCEDURE IF EXISTS usp_REPORT_OPDProcedureDeptSlip $$
CREATE PROCEDURE usp_REPORT_OPDProcedureDeptSlip(IN ID INT)
BEGIN
    SELECT IFNULL(dp.DeptName, '') AS Department, IFNULL(dr.DeptRegNo, 0) AS DeptRegNo, op.RecordNo, op.OPDProcedureDate,
           p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName, IFNULL(t.TestName, '') AS TestName, i.Qty
      FROM tbOPDProcedure op
      JOIN tbPatient p ON p.PID = op.PatientID
      JOIN tbOPDProcedureItem i ON i.OPDProcedureID = op.OPDProcedureID
      LEFT JOIN tbTest t ON t.TestID = i.TestID
      LEFT JOIN tbDepartment dp ON dp.DeptID = i.DeptID
      LEFT JOIN tbOPDProcedureDeptReg dr ON dr.OPDProcedureID = op.OPDProcedureID AND dr.DeptID = i.DeptID AND dr.IsDeleted = 0
     WHERE op.OPDProcedureID = ID
     ORDER BY dp.DeptName, i.PItemOrder;
END $$

-- A receipt (ID = tbReceipt.ReceiptID). The patient comes through the registration the receipt is for: RegID is
-- the OPD visit for entry modes 1 and 3 (OPD, OPD follow-up) and the admission for 2 and 4.
DROP PROCEDURE IF EXISTS usp_REPORT_Receipt $$
CREATE PROCEDURE usp_REPORT_Receipt(IN ID INT, IN EntryMode INT)
BEGIN
    IF EntryMode IN (2, 4) THEN
        SELECT r.ReceiptNo, r.ReceiptDate, r.ReceiptType, IFNULL(a.IPDNo, '') AS RegNo, IFNULL(p.PRN, '') AS UHID,
               TRIM(CONCAT(IFNULL(p.PInitial, ''), ' ', IFNULL(p.PatientName, ''))) AS PatientName,
               r.Payable, r.Paid, r.Balance, r.PayMode, r.RefNo, r.IsCancel
          FROM tbReceipt r
          LEFT JOIN tbIPD a ON a.IPDID = r.RegID
          LEFT JOIN tbPatient p ON p.PID = a.PID
         WHERE r.ReceiptID = ID;
    ELSE
        SELECT r.ReceiptNo, r.ReceiptDate, r.ReceiptType, IFNULL(o.OPDNo, '') AS RegNo, IFNULL(p.PRN, '') AS UHID,
               TRIM(CONCAT(IFNULL(p.PInitial, ''), ' ', IFNULL(p.PatientName, ''))) AS PatientName,
               r.Payable, r.Paid, r.Balance, r.PayMode, r.RefNo, r.IsCancel
          FROM tbReceipt r
          LEFT JOIN tbOPD o ON o.OPDID = r.RegID
          LEFT JOIN tbPatient p ON p.PID = o.PID
         WHERE r.ReceiptID = ID;
    END IF;
END $$

-- A refund (ID = tbRefund.RefundID), the patient as for receipts.
DROP PROCEDURE IF EXISTS usp_REPORT_Refund $$
CREATE PROCEDURE usp_REPORT_Refund(IN ID INT, IN EntryMode INT)
BEGIN
    IF EntryMode IN (2, 4) THEN
        SELECT f.RefundNo, f.RefundDate, f.RegNo, IFNULL(p.PRN, '') AS UHID,
               TRIM(CONCAT(IFNULL(p.PInitial, ''), ' ', IFNULL(p.PatientName, ''))) AS PatientName,
               f.RefundAmt, f.NetRefundable, f.PayMode, f.Reason, f.Remark, f.ApprovedBy, f.RefundBy, f.IsCancel
          FROM tbRefund f
          LEFT JOIN tbIPD a ON a.IPDID = f.RegID
          LEFT JOIN tbPatient p ON p.PID = a.PID
         WHERE f.RefundID = ID;
    ELSE
        SELECT f.RefundNo, f.RefundDate, f.RegNo, IFNULL(p.PRN, '') AS UHID,
               TRIM(CONCAT(IFNULL(p.PInitial, ''), ' ', IFNULL(p.PatientName, ''))) AS PatientName,
               f.RefundAmt, f.NetRefundable, f.PayMode, f.Reason, f.Remark, f.ApprovedBy, f.RefundBy, f.IsCancel
          FROM tbRefund f
          LEFT JOIN tbOPD o ON o.OPDID = f.RegID
          LEFT JOIN tbPatient p ON p.PID = o.PID
         WHERE f.RefundID = ID;
    END IF;
END $$

DELIMITER ;

DELIMITER $$

-- ===== IPD prints (ID = tbIPD.IPDID unless said otherwise)
-- The admission slip.
DROP PROCEDURE IF EXISTS usp_REPORT_IPD $$
CREATE PROCEDURE usp_REPORT_IPD(IN ID INT)
BEGIN
    SELECT a.IPDNo, a.IPDDate, a.IPDTime, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           CONCAT(a.AgeY, 'Y / ', p.Sex) AS AgeSex, p.Mobile1, p.Address, IFNULL(d.DoctorName, '') AS Doctor,
           IFNULL(w.WardName, '') AS Ward, a.Room, a.Panel, a.PatientType, a.RegCharges
      FROM tbIPD a
      JOIN tbPatient p ON p.PID = a.PID
      LEFT JOIN tbDoctor d ON d.ID = a.DoctorID
      LEFT JOIN tbRoom r ON r.RoomId = a.RoomID
      LEFT JOIN tbWard w ON w.WardID = r.WardID
     WHERE a.IPDID = ID AND a.IsDeleted = 0;
END $$

-- The registration form: patient, guardians, caretaker, MLC and insurance details.
DROP PROCEDURE IF EXISTS usp_REPORT_IPDReg $$
CREATE PROCEDURE usp_REPORT_IPDReg(IN ID INT)
BEGIN
    SELECT a.IPDNo, a.IPDDate, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           CONCAT(a.AgeY, 'Y / ', p.Sex) AS AgeSex, TRIM(CONCAT(p.G1Initial, ' ', p.G1Name)) AS Guardian, p.Mobile1,
           p.Address, p.Occupation, IFNULL(d.DoctorName, '') AS Doctor, a.AdmitRoomNo, IFNULL(ct.FieldValue, '') AS CaseType,
           a.CareName, a.CareContact, a.CareAddress, IFNULL(rl.FieldValue, '') AS CareRelation, a.MLCType, a.MLCNo,
           a.Panel, a.InsuranceCompany, a.PolicyNo, a.CardNo
      FROM tbIPD a
      JOIN tbPatient p ON p.PID = a.PID
      LEFT JOIN tbDoctor d ON d.ID = a.DoctorID
      LEFT JOIN tbMasterDetail ct ON ct.MasterDetailID = a.CaseType
      LEFT JOIN tbMasterDetail rl ON rl.MasterDetailID = a.CareRelation
     WHERE a.IPDID = ID AND a.IsDeleted = 0;
END $$

-- The gate pass: the admission with its discharge (the bill's date of discharge) and the bill's balance.
DROP PROCEDURE IF EXISTS usp_REPORT_IPDEntry $$
CREATE PROCEDURE usp_REPORT_IPDEntry(IN ID INT)
BEGIN
    SELECT a.IPDNo, a.IPDDate, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           CONCAT(a.AgeY, 'Y / ', p.Sex) AS AgeSex, IFNULL(d.DoctorName, '') AS Doctor, a.Room,
           IFNULL(b.BillNo, '') AS BillNo, b.DOD, IFNULL(b.TOD, '') AS TOD, IFNULL(b.DischargeStatus, '') AS DischargeStatus,
           IFNULL(b.FinalAmount, 0) AS FinalAmount
      FROM tbIPD a
      JOIN tbPatient p ON p.PID = a.PID
      LEFT JOIN tbDoctor d ON d.ID = a.DoctorID
      LEFT JOIN tbBill b ON b.BillID = (SELECT MAX(b2.BillID) FROM tbBill b2 WHERE b2.RefID = a.IPDID AND b2.IsCancel = 0)
     WHERE a.IPDID = ID AND a.IsDeleted = 0;
END $$

-- An admission's receipt (ID = tbReceipt.ReceiptID, as IPD's GetIPDReceiptID finds it; the link's Entrymode is the
-- receipt's entry mode, 1 for the admission's own receipt, and the ID alone picks the receipt).
DROP PROCEDURE IF EXISTS usp_REPORT_IPDReceipt $$
CREATE PROCEDURE usp_REPORT_IPDReceipt(IN ID INT)
BEGIN
    SELECT r.ReceiptNo, r.ReceiptDate, r.ReceiptType, a.IPDNo, a.IPDDate, p.PRN AS UHID,
           TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName, a.Room, r.Payable, r.Paid, r.Balance, r.PayMode, r.RefNo
      FROM tbReceipt r
      JOIN tbIPD a ON a.IPDID = r.RegID
      JOIN tbPatient p ON p.PID = a.PID
     WHERE r.ReceiptID = ID;
END $$

-- The provisional bill of an admission (ID = tbIPD.IPDID): its charges so far, with the advance received.
DROP PROCEDURE IF EXISTS usp_REPORT_ProvisionalBill $$
CREATE PROCEDURE usp_REPORT_ProvisionalBill(IN ID INT)
BEGIN
    SELECT a.IPDNo, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName, c.Dated, c.Head, c.HeadDetail, c.Rate,
           c.Qty, c.Amt, c.DisAmt, c.NetPay,
           (SELECT IFNULL(SUM(r.Paid), 0) FROM tbReceipt r WHERE r.RegID = a.IPDID AND r.ReceiptType = 'IPD Receipt' AND r.IsCancel = 0) AS Advance
      FROM tbIPD a
      JOIN tbPatient p ON p.PID = a.PID
      JOIN tbPatientCharges c ON c.IPDID = a.IPDID AND c.IsDeleted = 0 AND c.ShowOnBill = 1
     WHERE a.IPDID = ID
     ORDER BY c.Dated, c.PCID;
END $$

-- A final bill (ID = tbBill.BillID): its charges and totals.
DROP PROCEDURE IF EXISTS usp_REPORT_PatientBill $$
CREATE PROCEDURE usp_REPORT_PatientBill(IN ID INT)
BEGIN
    SELECT b.BillNo, b.BillDate, a.IPDNo, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName, b.DOD,
           c.Head, c.HeadDetail, c.Rate, c.Qty, c.NetPay, b.TotalAmount, b.DisAmt AS BillDisAmt, b.NetAmount,
           b.AdvAmount, b.RefundedAmount, b.FinalAmount
      FROM tbBill b
      JOIN tbIPD a ON a.IPDID = b.RefID
      JOIN tbPatient p ON p.PID = a.PID
      LEFT JOIN tbPatientCharges c ON c.IPDID = a.IPDID AND c.IsDeleted = 0 AND c.ShowOnBill = 1
     WHERE b.BillID = ID
     ORDER BY c.Dated, c.PCID;
END $$

-- The rooms with their patients (ID = RoomStatus's room type: 0 all, 1 occupied, 2 vacant).
DROP PROCEDURE IF EXISTS usp_REPORT_RoomStatus $$
CREATE PROCEDURE usp_REPORT_RoomStatus(IN ID INT)
BEGIN
    SELECT w.WardName, r.RoomNo, IF(a.IPDID IS NULL, 'Vacant', 'Occupied') AS Status, IFNULL(a.IPDNo, '') AS IPDNo,
           IFNULL(TRIM(CONCAT(p.PInitial, ' ', p.PatientName)), '') AS PatientName, a.IPDDate
      FROM tbRoom r
      JOIN tbWard w ON w.WardID = r.WardID AND w.IsDeleted = 0
      LEFT JOIN tbIPD a ON a.RoomID = r.RoomId AND a.IsActive = 1 AND a.IsCancel = 0 AND a.IsDeleted = 0
      LEFT JOIN tbPatient p ON p.PID = a.PID
     WHERE r.IsDeleted = 0 AND (IFNULL(ID, 0) = 0 OR (ID = 1 AND a.IPDID IS NOT NULL) OR (ID = 2 AND a.IPDID IS NULL))
     ORDER BY w.WardName, r.RoomNo;
END $$

DELIMITER ;

DELIMITER $$

-- ===== diagnostics prints
-- A booking's bill (ID = tbBooking.BookingID), one row per test.
DROP PROCEDURE IF EXISTS usp_REPORT_DiagnosticReceipt $$
CREATE PROCEDURE usp_REPORT_DiagnosticReceipt(IN ID INT)
BEGIN
    SELECT b.RecordNo, b.RegNo, b.BookingDate, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           CONCAT(b.BookingAgeY, 'Y / ', p.Sex) AS AgeSex, IFNULL(d.DoctorName, '') AS Doctor, IFNULL(t.TestName, '') AS TestName,
           i.TestRate, i.DeliveryDate, b.BookingAmount, b.DisAmt, b.ExtraAmt, (b.BookingAmount - b.DisAmt + b.ExtraAmt) AS NetAmount,
           b.Paymode
      FROM tbBooking b
      JOIN tbPatient p ON p.PID = b.PatientID
      LEFT JOIN tbDoctor d ON d.ID = b.DoctorID
      LEFT JOIN tbBookingItem i ON i.BookingID = b.BookingID
      LEFT JOIN tbTest t ON t.TestID = i.TestID
     WHERE b.BookingID = ID
     ORDER BY i.BItemOrder, i.BookingItemID;
END $$

-- A booking's department slips: one row per test with its department's registration number.
DROP PROCEDURE IF EXISTS usp_REPORT_DiagnosticDeptSlip $$
CREATE PROCEDURE usp_REPORT_DiagnosticDeptSlip(IN ID INT)
BEGIN
    SELECT IFNULL(dp.DeptName, '') AS Department, IFNULL(dr.DeptRegNo, 0) AS DeptRegNo, b.RecordNo, b.BookingDate,
           p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName, IFNULL(t.TestName, '') AS TestName,
           IFNULL(s.SampleName, '') AS Sample
      FROM tbBooking b
      JOIN tbPatient p ON p.PID = b.PatientID
      JOIN tbBookingItem i ON i.BookingID = b.BookingID
      LEFT JOIN tbTest t ON t.TestID = i.TestID
      LEFT JOIN tbSample s ON s.SampleId = t.SampleID
      LEFT JOIN tbDepartment dp ON dp.DeptID = i.DeptID
      LEFT JOIN tbBookingDeptReg dr ON dr.BookingID = b.BookingID AND dr.DeptID = i.DeptID AND dr.IsDeleted = 0
     WHERE b.BookingID = ID
     ORDER BY dp.DeptName, i.BItemOrder;
END $$

-- A medicine bill (ID = tbMedicineBilling.MedicineBillingID), one row per item (both of MedicineBilling's prints).
DROP PROCEDURE IF EXISTS usp_REPORT_MedicineBilling $$
CREATE PROCEDURE usp_REPORT_MedicineBilling(IN ID INT)
BEGIN
    SELECT m.RecordNo, m.MedicineBillingDate, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           IFNULL(d.DoctorName, '') AS Doctor, IFNULL(t.TestName, '') AS ItemName, i.BatchNo, i.ExpiryDate, i.Qty,
           i.TestRate AS Rate, i.TestAmount AS Amount, m.MedicineBillingAmount, m.DisAmt, m.ExtraAmt,
           (m.MedicineBillingAmount - m.DisAmt + m.ExtraAmt) AS NetAmount, m.Paymode
      FROM tbMedicineBilling m
      JOIN tbPatient p ON p.PID = m.PatientID
      LEFT JOIN tbDoctor d ON d.ID = m.DoctorID
      LEFT JOIN tbMedicineBillingItem i ON i.MedicineBillingID = m.MedicineBillingID
      LEFT JOIN tbTest t ON t.TestID = i.TestID
     WHERE m.MedicineBillingID = ID
     ORDER BY i.PItemOrder, i.MedicineBillingItemID;
END $$

-- A booking's results (ID = tbBooking.BookingID): of the test groups listed in TestGroupID (comma-separated; all when
-- empty or 0), and by Type: 'wr' the word-report groups, 'sa' the others, empty both.
DROP PROCEDURE IF EXISTS usp_REPORT_TestResult $$
CREATE PROCEDURE usp_REPORT_TestResult(IN ID INT, IN TestGroupID VARCHAR(500), IN `Type` VARCHAR(10))
BEGIN
    SELECT b.RecordNo, b.BookingDate, p.PRN AS UHID, TRIM(CONCAT(p.PInitial, ' ', p.PatientName)) AS PatientName,
           CONCAT(b.BookingAgeY, 'Y / ', p.Sex) AS AgeSex, IFNULL(d.DoctorName, '') AS Doctor, IFNULL(g.GroupName, '') AS GroupName,
           t.TestName, IFNULL(ti.ItemName, '') AS ItemName, IFNULL(IF(r.TestResult LIKE '{%}', r.TestResultDesc, r.TestResult), '') AS Result, IFNULL(ti.Unit, '') AS Unit,
           IFNULL(NULLIF(r.NormalRange, ''), IFNULL(ti.NormalRange, '')) AS NormalRange, r.Flag, r.ResultDate
      FROM tbBooking b
      JOIN tbPatient p ON p.PID = b.PatientID
      LEFT JOIN tbDoctor d ON d.ID = b.DoctorID
      JOIN tbTestResult r ON r.BookingID = b.BookingID AND r.IsPrint <> 0
      JOIN tbTest t ON t.TestID = r.TestID
      LEFT JOIN tbTestGroup g ON g.GroupID = t.TestGroupID
      LEFT JOIN tbTestItem ti ON ti.TestID = r.TestID AND ti.ItemID = r.ItemID AND ti.IsDeleted = 0
     WHERE b.BookingID = ID
       AND (IFNULL(TestGroupID, '') IN ('', '0') OR FIND_IN_SET(t.TestGroupID, REPLACE(TestGroupID, ' ', '')) > 0)
       AND (IFNULL(`Type`, '') = '' OR (`Type` = 'wr') = (IFNULL(g.ResultType, '') = 'wr'))
     ORDER BY g.GroupSNo, t.PrintSNo, t.TestID, ti.ItemOrder;
END $$

DELIMITER ;

-- ---------------------------------------------------------------- seed
-- The report list: registers by form (MIS.aspx?ID=<FormID>; the menu's MIS entry, FormID 801, shows the OPD register).
INSERT INTO mReports (ReportID, ReportName, ParentReportID, ReportLocation, ReportSQL, IsProcedure, FormID, DateColumn, ReportRank) VALUES
 (1, 'Registers', NULL, '', NULL, 0, NULL, NULL, 1),
 (11, 'OPD Register', 1, 'Report/MIS.aspx', 'SELECT o.OPDNo, o.OPDDate, p.PRN AS UHID, p.PatientName, IFNULL(d.DoctorName, '''') AS Doctor, o.OPDType, o.FeeType, o.Amount, o.DisAmt, o.PayMode FROM tbOPD o JOIN tbPatient p ON p.PID = o.PID LEFT JOIN tbDoctor d ON d.ID = o.DoctorID WHERE o.IsDeleted = 0 AND o.IsCancel = 0', 0, 801, 'OPDDate', 1),
 (12, 'Receipt Register', 1, 'Report/MIS.aspx', 'SELECT r.ReceiptNo, r.ReceiptDate, r.ReceiptType, r.RegID, r.Payable, r.Paid, r.Balance, r.PayMode FROM tbReceipt r WHERE r.IsDeleted = 0 AND r.IsCancel = 0', 0, 505, 'ReceiptDate', 2),
 (13, 'Sales Register', 1, 'Report/MIS.aspx', 'SELECT s.VoucherNo, s.SalesDate, s.SubTotal, s.DisAmt, s.GST, s.NetAmount, s.Detail FROM tbSales s WHERE s.IsDeleted = 0', 0, 407, 'SalesDate', 3),
 (14, 'Purchase Register', 1, 'Report/MIS.aspx', 'SELECT p.VoucherNo, p.PurchaseDate, p.BillNo, IFNULL(v.VendorName, '''') AS Vendor, p.SubTotal, p.DisAmt, p.GST, p.NetAmount FROM tbPurchase p LEFT JOIN tbVendor v ON v.VendorID = p.LedgerID WHERE p.IsDeleted = 0', 0, 405, 'PurchaseDate', 4),
 (15, 'IPD Register', 1, 'Report/MIS.aspx', 'SELECT a.IPDNo, a.IPDDate, p.PRN AS UHID, p.PatientName, IFNULL(d.DoctorName, '''') AS Doctor, a.Room, a.Panel, a.PatientType FROM tbIPD a JOIN tbPatient p ON p.PID = a.PID LEFT JOIN tbDoctor d ON d.ID = a.DoctorID WHERE a.IsDeleted = 0 AND a.IsCancel = 0', 0, 701, 'IPDDate', 5),
 (17, 'Diagnostic Register', 1, 'Report/MIS.aspx', 'SELECT b.RecordNo, b.BookingDate, p.PRN AS UHID, p.PatientName, IFNULL(d.DoctorName, '''') AS Doctor, b.TestList, b.BookingAmount, b.DisAmt, b.Paymode FROM tbBooking b JOIN tbPatient p ON p.PID = b.PatientID LEFT JOIN tbDoctor d ON d.ID = b.DoctorID WHERE b.IsCancel = 0', 0, 601, 'BookingDate', 7),
 (16, 'IPD Bill Register', 1, 'Report/MIS.aspx', 'SELECT b.BillNo, b.BillDate, a.IPDNo, p.PatientName, b.TotalAmount, b.DisAmt, b.NetAmount, b.AdvAmount, b.FinalAmount FROM tbBill b JOIN tbIPD a ON a.IPDID = b.RefID JOIN tbPatient p ON p.PID = a.PID WHERE b.IsCancel = 0', 0, 702, 'BillDate', 6);

INSERT INTO mRoleReportAuthority (RoleID, ReportID, CanViewReport, CanPrintReport, CanExportReport)
SELECT 1, r.ReportID, 1, 1, 1 FROM mReports r WHERE r.ParentReportID IS NOT NULL;

INSERT INTO mReportParameter (ReportID, ParameterID, DefaultValue, DisplayParameter, DatabaseMappingField, DisplayParameterName)
SELECT r.ReportID, 1, NULL, 1, r.DateColumn, 'From' FROM mReports r WHERE r.FormID IS NOT NULL
UNION ALL
SELECT r.ReportID, 2, NULL, 1, r.DateColumn, 'To' FROM mReports r WHERE r.FormID IS NOT NULL;
