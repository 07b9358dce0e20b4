-- Pharmacy: items, item companies and types, medicines, opening stock, purchase orders,
-- purchases, purchase returns, sales and sales returns, and the stock they move.
-- Stock: every document writes its lines to tbStockIn / tbStockOut and adds its quantity to the
-- batch's row of tbCurrentStock (Opening, PQty, PReturnQty, SaleQty, SaleReturnQty); the batch lists
-- and the quantity checks read tbCurrentStock. Deleting a document's lines (on update) or cancelling
-- it takes its quantity back out of tbCurrentStock.
-- References other areas' tables: tbCompany, tbVendor, tbHSNMaster, tbSalt (masters1), tbDoctor
-- (masters2), tbPatient and tbOPDPrescription (opd), tbMasterDetail, tbComboList, tbSession (foundation).

CREATE TABLE IF NOT EXISTS tbItemCompany (
    ItemCompanyID INT AUTO_INCREMENT PRIMARY KEY,
    CompanyName VARCHAR(200) NOT NULL,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE IF NOT EXISTS tbItemType (
    ItemTypeID INT AUTO_INCREMENT PRIMARY KEY,
    TypeName VARCHAR(200) NOT NULL,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE IF NOT EXISTS tbItem (
    ItemID INT AUTO_INCREMENT PRIMARY KEY,
    ItemCode VARCHAR(50) NOT NULL,
    ItemName VARCHAR(200) NOT NULL,
    PrintName VARCHAR(200) NULL,
    LedgerID INT NOT NULL DEFAULT 0,
    ItemCompanyID INT NOT NULL DEFAULT 0,
    Packing VARCHAR(50) NULL,
    Conversions VARCHAR(50) NULL,
    BoxQty VARCHAR(50) NULL,
    Tax VARCHAR(50) NULL,
    HSNID INT NOT NULL DEFAULT 0,
    GST DECIMAL(10,2) NOT NULL DEFAULT 0,
    TypeID INT NOT NULL DEFAULT 0,
    Location VARCHAR(100) NULL,
    IsDecimal VARCHAR(10) NULL,
    Negative VARCHAR(10) NULL,
    Unit VARCHAR(50) NULL,
    Deal INT NOT NULL DEFAULT 0,
    Free INT NOT NULL DEFAULT 0,
    MinStock INT NOT NULL DEFAULT 0,
    SaltID INT NOT NULL DEFAULT 0,
    Narcotic VARCHAR(10) NULL,
    ScheduleH1 VARCHAR(10) NULL,
    ScheduleH VARCHAR(10) NULL,
    MRP DECIMAL(12,2) NOT NULL DEFAULT 0,
    PRate DECIMAL(12,2) NOT NULL DEFAULT 0,
    SRate DECIMAL(12,2) NOT NULL DEFAULT 0,
    ApplyBatch VARCHAR(10) NULL,
    MinExp INT NOT NULL DEFAULT 0,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE IF NOT EXISTS tbMedicine (
    MedID INT AUTO_INCREMENT PRIMARY KEY,
    MedCode VARCHAR(50) NOT NULL,
    MedName VARCHAR(200) NOT NULL,
    GenricName VARCHAR(200) NULL,
    SaltID INT NOT NULL DEFAULT 0,
    MedType VARCHAR(50) NULL,
    Dosage VARCHAR(100) NULL,
    DosageRemark VARCHAR(200) NULL,
    Days INT NOT NULL DEFAULT 0,
    CompanyID INT NOT NULL DEFAULT 0,
    IsExternal TINYINT(1) NOT NULL DEFAULT 0,
    IsLock TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE IF NOT EXISTS tbOpeningStock (
    OpeningID INT AUTO_INCREMENT PRIMARY KEY,
    Dated DATETIME NOT NULL,
    ItemID INT NOT NULL,
    CompanyID INT NOT NULL DEFAULT 0,
    SessionID INT NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    UserID INT NULL
);

-- Stock lines of the documents that bring stock in (OS opening, P purchase, SR sales return)
CREATE TABLE IF NOT EXISTS tbStockIn (
    StockInID INT AUTO_INCREMENT PRIMARY KEY,
    TransID INT NOT NULL,
    TransType VARCHAR(5) NOT NULL,
    ItemID INT NOT NULL,
    CompanyID INT NULL,
    Batch VARCHAR(50) NOT NULL DEFAULT '',
    ExpDate DATETIME NULL,
    MfgDate DATETIME NULL,
    Qty INT NOT NULL DEFAULT 0,
    Deal INT NOT NULL DEFAULT 0,
    Free INT NOT NULL DEFAULT 0,
    NetQty INT NOT NULL DEFAULT 0,
    Rate DECIMAL(12,2) NOT NULL DEFAULT 0,
    Amount DECIMAL(12,2) NOT NULL DEFAULT 0,
    SGST DECIMAL(10,2) NOT NULL DEFAULT 0,
    CGST DECIMAL(10,2) NOT NULL DEFAULT 0,
    IGST DECIMAL(10,2) NOT NULL DEFAULT 0,
    SGSTAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    CGSTAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    IGSTAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    Total DECIMAL(12,2) NOT NULL DEFAULT 0,
    IsTax INT NOT NULL DEFAULT 0,
    TaxType VARCHAR(50) NULL,
    SessionID INT NULL,
    LoginID INT NULL,
    IsDeleted INT NOT NULL DEFAULT 0,
    KEY ix_StockIn_Trans (TransType, TransID)
);

-- Stock lines of the documents that take stock out (PR purchase return, S sale)
CREATE TABLE IF NOT EXISTS tbStockOut (
    StockOutID INT AUTO_INCREMENT PRIMARY KEY,
    TransID INT NOT NULL,
    TransType VARCHAR(5) NOT NULL,
    ItemID INT NOT NULL,
    CompanyID INT NULL,
    Batch VARCHAR(50) NOT NULL DEFAULT '',
    ExpDate DATETIME NULL,
    MfgDate DATETIME NULL,
    Qty INT NOT NULL DEFAULT 0,
    Deal INT NOT NULL DEFAULT 0,
    Free INT NOT NULL DEFAULT 0,
    NetQty INT NOT NULL DEFAULT 0,
    Rate DECIMAL(12,2) NOT NULL DEFAULT 0,
    Amount DECIMAL(12,2) NOT NULL DEFAULT 0,
    SGST DECIMAL(10,2) NOT NULL DEFAULT 0,
    CGST DECIMAL(10,2) NOT NULL DEFAULT 0,
    IGST DECIMAL(10,2) NOT NULL DEFAULT 0,
    SGSTAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    CGSTAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    IGSTAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    Total DECIMAL(12,2) NOT NULL DEFAULT 0,
    IsTax INT NOT NULL DEFAULT 0,
    TaxType VARCHAR(50) NULL,
    SessionID INT NULL,
    LoginID INT NULL,
    IsDeleted INT NOT NULL DEFAULT 0,
    KEY ix_StockOut_Trans (TransType, TransID)
);

-- One row per item and batch: what each kind of document moved (integers: the readers parse them as int).
CREATE TABLE IF NOT EXISTS tbCurrentStock (
    StockID INT AUTO_INCREMENT PRIMARY KEY,
    ItemID INT NOT NULL,
    CompanyID INT NULL,
    Batch VARCHAR(50) NOT NULL DEFAULT '',
    MfgDate DATETIME NULL,
    ExpDate DATETIME NULL,
    Opening INT NOT NULL DEFAULT 0,
    PQty INT NOT NULL DEFAULT 0,
    PReturnQty INT NOT NULL DEFAULT 0,
    SaleQty INT NOT NULL DEFAULT 0,
    SaleReturnQty INT NOT NULL DEFAULT 0,
    SessionID INT NULL,
    LoginID INT NULL,
    UNIQUE KEY ux_CurrentStock (ItemID, Batch)
);

CREATE TABLE IF NOT EXISTS tbPurchaseOrder (
    POID INT AUTO_INCREMENT PRIMARY KEY,
    CompanyID INT NOT NULL DEFAULT 0,
    OrderNo VARCHAR(50) NULL,
    OrderKey INT NOT NULL DEFAULT 0,
    PODate DATETIME NOT NULL,
    LedgerID INT NOT NULL DEFAULT 0,
    SessionID INT NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE IF NOT EXISTS tbPurchaseOrderItem (
    POItemID INT AUTO_INCREMENT PRIMARY KEY,
    POID INT NOT NULL,
    ItemID INT NOT NULL,
    Qty INT NOT NULL DEFAULT 0,
    Deal INT NOT NULL DEFAULT 0,
    NetQty INT NOT NULL DEFAULT 0,
    Rate DECIMAL(12,2) NOT NULL DEFAULT 0,
    Total DECIMAL(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbPurchase (
    PurchaseID INT AUTO_INCREMENT PRIMARY KEY,
    PurchaseDate DATETIME NOT NULL,
    InvoiceDate DATETIME NULL,
    VoucherKey INT NOT NULL DEFAULT 0,
    VoucherNo VARCHAR(50) NULL,
    BillNo VARCHAR(50) NULL,
    LedgerID INT NOT NULL DEFAULT 0,
    StateID INT NOT NULL DEFAULT 0,
    SubTotal DECIMAL(12,2) NOT NULL DEFAULT 0,
    DisPer DECIMAL(10,2) NOT NULL DEFAULT 0,
    DisAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    GST DECIMAL(12,2) NOT NULL DEFAULT 0,
    Freight DECIMAL(12,2) NOT NULL DEFAULT 0,
    Total DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdjAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdjType INT NOT NULL DEFAULT 0,
    NetAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
    CompanyID INT NOT NULL DEFAULT 0,
    SessionID INT NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE IF NOT EXISTS tbPurchaseReturn (
    PRID INT AUTO_INCREMENT PRIMARY KEY,
    PRDate DATETIME NOT NULL,
    InvoiceDate DATETIME NULL,
    PurchaseID INT NOT NULL DEFAULT 0,
    VoucherKey INT NOT NULL DEFAULT 0,
    Remark VARCHAR(500) NULL,
    VoucherNo VARCHAR(50) NULL,
    BillNo VARCHAR(50) NULL,
    LedgerID INT NOT NULL DEFAULT 0,
    StateID INT NOT NULL DEFAULT 0,
    SubTotal DECIMAL(12,2) NOT NULL DEFAULT 0,
    DisPer DECIMAL(10,2) NOT NULL DEFAULT 0,
    DisAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    GST DECIMAL(12,2) NOT NULL DEFAULT 0,
    Freight DECIMAL(12,2) NOT NULL DEFAULT 0,
    Total DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdjAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdjType INT NOT NULL DEFAULT 0,
    NetAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
    CompanyID INT NOT NULL DEFAULT 0,
    SessionID INT NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE IF NOT EXISTS tbSales (
    SalesID INT AUTO_INCREMENT PRIMARY KEY,
    SalesDate DATETIME NOT NULL,
    InvoiceDate DATETIME NULL,
    VoucherKey INT NOT NULL DEFAULT 0,
    VoucherNo VARCHAR(50) NULL,
    LedgerID INT NOT NULL DEFAULT 0,
    DoctorID INT NOT NULL DEFAULT 0,
    StateID INT NOT NULL DEFAULT 0,
    SubTotal DECIMAL(12,2) NOT NULL DEFAULT 0,
    DisPer DECIMAL(10,2) NOT NULL DEFAULT 0,
    DisAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    GST DECIMAL(12,2) NOT NULL DEFAULT 0,
    Freight DECIMAL(12,2) NOT NULL DEFAULT 0,
    Total DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdjAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdjType INT NOT NULL DEFAULT 0,
    NetAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
    Detail VARCHAR(500) NULL,
    CompanyID INT NOT NULL DEFAULT 0,
    SessionID INT NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

CREATE TABLE IF NOT EXISTS tbSalesReturn (
    SRID INT AUTO_INCREMENT PRIMARY KEY,
    SRDate DATETIME NOT NULL,
    SalesID INT NOT NULL DEFAULT 0,
    InvoiceDate DATETIME NULL,
    SalesNo VARCHAR(50) NULL,
    VoucherKey INT NOT NULL DEFAULT 0,
    VoucherNo VARCHAR(50) NULL,
    LedgerID INT NOT NULL DEFAULT 0,
    StateID INT NOT NULL DEFAULT 0,
    SubTotal DECIMAL(12,2) NOT NULL DEFAULT 0,
    DisPer DECIMAL(10,2) NOT NULL DEFAULT 0,
    DisAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    GST DECIMAL(12,2) NOT NULL DEFAULT 0,
    Freight DECIMAL(12,2) NOT NULL DEFAULT 0,
    Total DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdjAmt DECIMAL(12,2) NOT NULL DEFAULT 0,
    AdjType INT NOT NULL DEFAULT 0,
    NetAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
    Detail VARCHAR(500) NULL,
    CompanyID INT NOT NULL DEFAULT 0,
    SessionID INT NULL,
    IsLock INT NOT NULL DEFAULT 0,
    IsDeleted INT NOT NULL DEFAULT 0,
    LoginID INT NULL
);

DELIMITER $$

-- ---------------------------------------------------------------- item companies and types (ItemMaster)
-- ALL = 1: the combo (unlocked only); ALL = 0: the list (locked ones too).
DROP PROCEDURE IF EXISTS usp_MASTERS_GetItemCompanyList $$
CREATE PROCEDURE usp_MASTERS_GetItemCompanyList(IN `ALL` INT)
BEGIN
    SELECT c.ItemCompanyID, c.CompanyName, c.IsLock, c.IsDeleted
      FROM tbItemCompany c
     WHERE c.IsDeleted = 0 AND (IFNULL(`ALL`, 0) = 0 OR c.IsLock = 0)
     ORDER BY c.CompanyName;
END $$

DROP PROCEDURE IF EXISTS usp_Master_ItemCompanyInsert $$
CREATE PROCEDURE usp_Master_ItemCompanyInsert(INOUT ID INT, IN Name VARCHAR(200), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
    INSERT INTO tbItemCompany (CompanyName, IsLock, LoginID) VALUES (Name, IFNULL(IsLock, 0), LoginID);
    SET ID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_Master_ItemCompanyUpdate $$
CREATE PROCEDURE usp_Master_ItemCompanyUpdate(IN ID INT, IN Name VARCHAR(200), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
    UPDATE tbItemCompany c SET c.CompanyName = Name, c.IsLock = IFNULL(IsLock, 0), c.LoginID = LoginID
     WHERE c.ItemCompanyID = ID;
END $$

DROP PROCEDURE IF EXISTS usp_Master_ItemCompanyDelete $$
CREATE PROCEDURE usp_Master_ItemCompanyDelete(IN ID INT, IN LoginID INT)
BEGIN
    UPDATE tbItemCompany c SET c.IsDeleted = 1, c.LoginID = LoginID WHERE c.ItemCompanyID = ID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetItemTypeList $$
CREATE PROCEDURE usp_MASTERS_GetItemTypeList(IN `ALL` INT)
BEGIN
    SELECT t.ItemTypeID, t.TypeName AS ItemType, t.IsLock, t.IsDeleted
      FROM tbItemType t
     WHERE t.IsDeleted = 0 AND (IFNULL(`ALL`, 0) = 0 OR t.IsLock = 0)
     ORDER BY t.TypeName;
END $$

DROP PROCEDURE IF EXISTS usp_Master_ItemTypeInsert $$
CREATE PROCEDURE usp_Master_ItemTypeInsert(INOUT ID INT, IN Name VARCHAR(200), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
    INSERT INTO tbItemType (TypeName, IsLock, LoginID) VALUES (Name, IFNULL(IsLock, 0), LoginID);
    SET ID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_Master_ItemTypeUpdate $$
CREATE PROCEDURE usp_Master_ItemTypeUpdate(IN ID INT, IN Name VARCHAR(200), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
    UPDATE tbItemType t SET t.TypeName = Name, t.IsLock = IFNULL(IsLock, 0), t.LoginID = LoginID
     WHERE t.ItemTypeID = ID;
END $$

DROP PROCEDURE IF EXISTS usp_Master_ItemTypeDelete $$
CREATE PROCEDURE usp_Master_ItemTypeDelete(IN ID INT, IN LoginID INT)
BEGIN
    UPDATE tbItemType t SET t.IsDeleted = 1, t.LoginID = LoginID WHERE t.ItemTypeID = ID;
END $$

-- ---------------------------------------------------------------- items (ItemMaster, look-ups of every pharmacy screen)
DROP PROCEDURE IF EXISTS usp_MASTERS_GetItemList $$
CREATE PROCEDURE usp_MASTERS_GetItemList(IN `ALL` INT)
BEGIN
    SELECT i.ItemID, i.ItemCode, i.ItemName, i.PrintName, i.LedgerID, i.ItemCompanyID, i.Packing, i.Conversions,
           i.BoxQty, i.Tax, i.HSNID, i.GST, i.TypeID, i.Location, i.IsDecimal, i.Negative, i.Unit, i.Deal, i.Free,
           i.MinStock, i.SaltID, i.Narcotic, i.ScheduleH1, i.ScheduleH, i.MRP, i.PRate, i.SRate, i.ApplyBatch,
           i.MinExp, i.IsLock
      FROM tbItem i
     WHERE i.IsDeleted = 0 AND (IFNULL(`ALL`, 0) = 0 OR i.IsLock = 0)
     ORDER BY i.ItemName;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_GetItemByID $$
CREATE PROCEDURE usp_MASTERS_GetItemByID(IN ItemID INT)
BEGIN
    SELECT i.ItemID, i.ItemCode, i.ItemName, i.PrintName, i.LedgerID, i.ItemCompanyID, i.Packing, i.Conversions,
           i.BoxQty, i.Tax, i.HSNID, i.GST, i.TypeID, i.Location, i.IsDecimal, i.Negative, i.Unit, i.Deal, i.Free,
           i.MinStock, i.SaltID, i.Narcotic, i.ScheduleH1, i.ScheduleH, i.MRP, i.PRate, i.SRate, i.ApplyBatch,
           i.MinExp, i.IsLock
      FROM tbItem i
     WHERE i.ItemID = ItemID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_InsertItem $$
CREATE PROCEDURE usp_MASTERS_InsertItem(INOUT ItemID INT, IN ItemCode VARCHAR(50), IN ItemName VARCHAR(200),
    IN PrintName VARCHAR(200), IN LedgerID INT, IN ItemCompanyID INT, IN Packing VARCHAR(50), IN Conversions VARCHAR(50),
    IN BoxQty VARCHAR(50), IN Tax VARCHAR(50), IN HSNID INT, IN GST DECIMAL(10,2), IN TypeID INT, IN Location VARCHAR(100),
    IN IsDecimal VARCHAR(10), IN Negative VARCHAR(10), IN Unit VARCHAR(50), IN Deal INT, IN Free INT, IN MinStock INT,
    IN SaltID INT, IN Narcotic VARCHAR(10), IN ScheduleH1 VARCHAR(10), IN ScheduleH VARCHAR(10), IN MRP DECIMAL(12,2),
    IN PRate DECIMAL(12,2), IN SRate DECIMAL(12,2), IN ApplyBatch VARCHAR(10), IN MinExp INT, IN IsLock INT, IN LoginId INT)
BEGIN
    INSERT INTO tbItem (ItemCode, ItemName, PrintName, LedgerID, ItemCompanyID, Packing, Conversions, BoxQty, Tax, HSNID,
                        GST, TypeID, Location, IsDecimal, Negative, Unit, Deal, Free, MinStock, SaltID, Narcotic,
                        ScheduleH1, ScheduleH, MRP, PRate, SRate, ApplyBatch, MinExp, IsLock, LoginID)
    VALUES (ItemCode, ItemName, PrintName, IFNULL(LedgerID, 0), IFNULL(ItemCompanyID, 0), Packing, Conversions, BoxQty, Tax,
            IFNULL(HSNID, 0), IFNULL(GST, 0), IFNULL(TypeID, 0), Location, IsDecimal, Negative, Unit, IFNULL(Deal, 0),
            IFNULL(Free, 0), IFNULL(MinStock, 0), IFNULL(SaltID, 0), Narcotic, ScheduleH1, ScheduleH, IFNULL(MRP, 0),
            IFNULL(PRate, 0), IFNULL(SRate, 0), ApplyBatch, IFNULL(MinExp, 0), IFNULL(IsLock, 0), LoginId);
    SET ItemID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_UpdateItem $$
CREATE PROCEDURE usp_MASTERS_UpdateItem(IN ItemID INT, IN ItemCode VARCHAR(50), IN ItemName VARCHAR(200),
    IN PrintName VARCHAR(200), IN LedgerID INT, IN ItemCompanyID INT, IN Packing VARCHAR(50), IN Conversions VARCHAR(50),
    IN BoxQty VARCHAR(50), IN Tax VARCHAR(50), IN HSNID INT, IN GST DECIMAL(10,2), IN TypeID INT, IN Location VARCHAR(100),
    IN IsDecimal VARCHAR(10), IN Negative VARCHAR(10), IN Unit VARCHAR(50), IN Deal INT, IN Free INT, IN MinStock INT,
    IN SaltID INT, IN Narcotic VARCHAR(10), IN ScheduleH1 VARCHAR(10), IN ScheduleH VARCHAR(10), IN MRP DECIMAL(12,2),
    IN PRate DECIMAL(12,2), IN SRate DECIMAL(12,2), IN ApplyBatch VARCHAR(10), IN MinExp INT, IN IsLock INT, IN LoginId INT)
BEGIN
    UPDATE tbItem i
       SET i.ItemCode = ItemCode, i.ItemName = ItemName, i.PrintName = PrintName, i.LedgerID = IFNULL(LedgerID, 0),
           i.ItemCompanyID = IFNULL(ItemCompanyID, 0), i.Packing = Packing, i.Conversions = Conversions, i.BoxQty = BoxQty,
           i.Tax = Tax, i.HSNID = IFNULL(HSNID, 0), i.GST = IFNULL(GST, 0), i.TypeID = IFNULL(TypeID, 0),
           i.Location = Location, i.IsDecimal = IsDecimal, i.Negative = Negative, i.Unit = Unit, i.Deal = IFNULL(Deal, 0),
           i.Free = IFNULL(Free, 0), i.MinStock = IFNULL(MinStock, 0), i.SaltID = IFNULL(SaltID, 0), i.Narcotic = Narcotic,
           i.ScheduleH1 = ScheduleH1, i.ScheduleH = ScheduleH, i.MRP = IFNULL(MRP, 0), i.PRate = IFNULL(PRate, 0),
           i.SRate = IFNULL(SRate, 0), i.ApplyBatch = ApplyBatch, i.MinExp = IFNULL(MinExp, 0), i.IsLock = IFNULL(IsLock, 0),
           i.LoginID = LoginId
     WHERE i.ItemID = ItemID;
END $$

DROP PROCEDURE IF EXISTS usp_MASTERS_DeleteItem $$
CREATE PROCEDURE usp_MASTERS_DeleteItem(IN ItemID INT, IN LoginID INT)
BEGIN
    UPDATE tbItem i SET i.IsDeleted = 1, i.LoginID = LoginID WHERE i.ItemID = ItemID;
END $$

-- ---------------------------------------------------------------- medicines (Medicine)
DROP PROCEDURE IF EXISTS Medicine_GetMedicineList $$
CREATE PROCEDURE Medicine_GetMedicineList(IN `All` INT)
BEGIN
    SELECT m.MedID, m.MedCode, m.MedName, m.GenricName, m.SaltID, m.MedType, m.Dosage, m.DosageRemark, m.Days,
           m.CompanyID, m.IsExternal, m.IsLock, IFNULL(d.FieldValue, '') AS CName, IFNULL(s.SaltName, '') AS SaltName
      FROM tbMedicine m
      LEFT JOIN tbMasterDetail d ON d.MasterDetailID = m.CompanyID
      LEFT JOIN tbSalt s ON s.SaltID = m.SaltID
     WHERE m.IsDeleted = 0 AND (IFNULL(`All`, 0) = 0 OR m.IsLock = 0)
     ORDER BY m.MedName;
END $$

DROP PROCEDURE IF EXISTS Medicine_GetMedicineByID $$
CREATE PROCEDURE Medicine_GetMedicineByID(IN MedID INT)
BEGIN
    SELECT m.MedID, m.MedCode, m.MedName, m.GenricName, m.SaltID, m.MedType, m.Dosage, m.DosageRemark, m.Days,
           m.CompanyID, m.IsExternal, m.IsLock
      FROM tbMedicine m
     WHERE m.MedID = MedID;
END $$

DROP PROCEDURE IF EXISTS Medicine_InsertMedicine $$
CREATE PROCEDURE Medicine_InsertMedicine(INOUT MedID INT, IN MedCode VARCHAR(50), IN MedName VARCHAR(200),
    IN GenricName VARCHAR(200), IN SaltID INT, IN MedType VARCHAR(50), IN Dosage VARCHAR(100), IN DosageRemark VARCHAR(200),
    IN Days INT, IN CompanyID INT, IN IsExternal TINYINT(1), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
    INSERT INTO tbMedicine (MedCode, MedName, GenricName, SaltID, MedType, Dosage, DosageRemark, Days, CompanyID,
                            IsExternal, IsLock, LoginID)
    VALUES (MedCode, MedName, GenricName, IFNULL(SaltID, 0), MedType, Dosage, DosageRemark, IFNULL(Days, 0),
            IFNULL(CompanyID, 0), IFNULL(IsExternal, 0), IFNULL(IsLock, 0), LoginID);
    SET MedID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS Medicine_UpdateMedicine $$
CREATE PROCEDURE Medicine_UpdateMedicine(IN MedID INT, IN MedCode VARCHAR(50), IN MedName VARCHAR(200),
    IN GenricName VARCHAR(200), IN SaltID INT, IN MedType VARCHAR(50), IN Dosage VARCHAR(100), IN DosageRemark VARCHAR(200),
    IN Days INT, IN CompanyID INT, IN IsExternal TINYINT(1), IN IsLock TINYINT(1), IN LoginID INT)
BEGIN
    UPDATE tbMedicine m
       SET m.MedCode = MedCode, m.MedName = MedName, m.GenricName = GenricName, m.SaltID = IFNULL(SaltID, 0),
           m.MedType = MedType, m.Dosage = Dosage, m.DosageRemark = DosageRemark, m.Days = IFNULL(Days, 0),
           m.CompanyID = IFNULL(CompanyID, 0), m.IsExternal = IFNULL(IsExternal, 0), m.IsLock = IFNULL(IsLock, 0),
           m.LoginID = LoginID
     WHERE m.MedID = MedID;
END $$

DROP PROCEDURE IF EXISTS Medicine_DeleteMedicine $$
CREATE PROCEDURE Medicine_DeleteMedicine(IN MedID INT, IN LoginID INT)
BEGIN
    UPDATE tbMedicine m SET m.IsDeleted = 1, m.LoginID = LoginID WHERE m.MedID = MedID;
END $$

-- ---------------------------------------------------------------- stock lines and current stock (every document)
DROP PROCEDURE IF EXISTS Pharmacy_InsertStockIn $$
-- StockID is IN: the opening marks it as its key, the other callers do not (an IN parameter takes both).
CREATE PROCEDURE Pharmacy_InsertStockIn(IN StockID INT, IN TransID INT, IN TransType VARCHAR(5), IN ItemID INT,
    IN CompanyID INT, IN Batch VARCHAR(50), IN ExpDate DATETIME, IN MfgDate DATETIME, IN Qty INT, IN Deal INT, IN Free INT,
    IN NetQty INT, IN Rate DECIMAL(12,2), IN Amount DECIMAL(12,2), IN SGST DECIMAL(10,2), IN CGST DECIMAL(10,2),
    IN IGST DECIMAL(10,2), IN SGSTAmt DECIMAL(12,2), IN CGSTAmt DECIMAL(12,2), IN IGSTAmt DECIMAL(12,2),
    IN Total DECIMAL(12,2), IN IsTax INT, IN TaxType VARCHAR(50), IN SessionID INT, IN LoginID INT)
BEGIN
    INSERT INTO tbStockIn (TransID, TransType, ItemID, CompanyID, Batch, ExpDate, MfgDate, Qty, Deal, Free, NetQty, Rate,
                           Amount, SGST, CGST, IGST, SGSTAmt, CGSTAmt, IGSTAmt, Total, IsTax, TaxType, SessionID, LoginID)
    VALUES (TransID, TransType, ItemID, CompanyID, IFNULL(Batch, ''), ExpDate, MfgDate, IFNULL(Qty, 0), IFNULL(Deal, 0),
            IFNULL(Free, 0), IFNULL(NetQty, 0), IFNULL(Rate, 0), IFNULL(Amount, 0), IFNULL(SGST, 0), IFNULL(CGST, 0),
            IFNULL(IGST, 0), IFNULL(SGSTAmt, 0), IFNULL(CGSTAmt, 0), IFNULL(IGSTAmt, 0), IFNULL(Total, 0),
            IFNULL(IsTax, 0), TaxType, SessionID, LoginID);
END $$

DROP PROCEDURE IF EXISTS Pharmacy_InsertStockOut $$
CREATE PROCEDURE Pharmacy_InsertStockOut(IN StockOutID INT, IN TransID INT, IN TransType VARCHAR(5), IN ItemID INT,
    IN CompanyID INT, IN Batch VARCHAR(50), IN ExpDate DATETIME, IN MfgDate DATETIME, IN Qty INT, IN Deal INT, IN Free INT,
    IN NetQty INT, IN Rate DECIMAL(12,2), IN Amount DECIMAL(12,2), IN SGST DECIMAL(10,2), IN CGST DECIMAL(10,2),
    IN IGST DECIMAL(10,2), IN SGSTAmt DECIMAL(12,2), IN CGSTAmt DECIMAL(12,2), IN IGSTAmt DECIMAL(12,2),
    IN Total DECIMAL(12,2), IN IsTax INT, IN TaxType VARCHAR(50), IN SessionID INT, IN LoginID INT)
BEGIN
    INSERT INTO tbStockOut (TransID, TransType, ItemID, CompanyID, Batch, ExpDate, MfgDate, Qty, Deal, Free, NetQty, Rate,
                            Amount, SGST, CGST, IGST, SGSTAmt, CGSTAmt, IGSTAmt, Total, IsTax, TaxType, SessionID, LoginID)
    VALUES (TransID, TransType, ItemID, CompanyID, IFNULL(Batch, ''), ExpDate, MfgDate, IFNULL(Qty, 0), IFNULL(Deal, 0),
            IFNULL(Free, 0), IFNULL(NetQty, 0), IFNULL(Rate, 0), IFNULL(Amount, 0), IFNULL(SGST, 0), IFNULL(CGST, 0),
            IFNULL(IGST, 0), IFNULL(SGSTAmt, 0), IFNULL(CGSTAmt, 0), IFNULL(IGSTAmt, 0), IFNULL(Total, 0),
            IFNULL(IsTax, 0), TaxType, SessionID, LoginID);
END $$

-- Adds the quantities to the batch's row (callers send them as numbers or text, '' for none).
DROP PROCEDURE IF EXISTS Pharmacy_AddCurrentStock $$
CREATE PROCEDURE Pharmacy_AddCurrentStock(IN ItemID INT, IN CompanyID INT, IN Batch VARCHAR(50), IN MfgDate DATETIME,
    IN ExpDate DATETIME, IN Opening VARCHAR(20), IN PQty VARCHAR(20), IN PReturnQty VARCHAR(20), IN SaleQty VARCHAR(20),
    IN SaleReturnQty VARCHAR(20), IN SessionID INT, IN LoginID INT)
BEGIN
    DECLARE o, p, pr, s, sr INT;
    SET o = CAST(IFNULL(NULLIF(TRIM(Opening), ''), '0') AS DECIMAL(12,2)),
        p = CAST(IFNULL(NULLIF(TRIM(PQty), ''), '0') AS DECIMAL(12,2)),
        pr = CAST(IFNULL(NULLIF(TRIM(PReturnQty), ''), '0') AS DECIMAL(12,2)),
        s = CAST(IFNULL(NULLIF(TRIM(SaleQty), ''), '0') AS DECIMAL(12,2)),
        sr = CAST(IFNULL(NULLIF(TRIM(SaleReturnQty), ''), '0') AS DECIMAL(12,2));
    INSERT INTO tbCurrentStock (ItemID, CompanyID, Batch, MfgDate, ExpDate, Opening, PQty, PReturnQty, SaleQty,
                                SaleReturnQty, SessionID, LoginID)
    VALUES (ItemID, NULLIF(CompanyID, 0), IFNULL(Batch, ''), MfgDate, ExpDate, o, p, pr, s, sr, SessionID, LoginID)
    ON DUPLICATE KEY UPDATE
        CompanyID = IFNULL(tbCurrentStock.CompanyID, VALUES(CompanyID)),
        MfgDate = IFNULL(tbCurrentStock.MfgDate, VALUES(MfgDate)),
        ExpDate = IFNULL(tbCurrentStock.ExpDate, VALUES(ExpDate)),
        Opening = tbCurrentStock.Opening + VALUES(Opening),
        PQty = tbCurrentStock.PQty + VALUES(PQty),
        PReturnQty = tbCurrentStock.PReturnQty + VALUES(PReturnQty),
        SaleQty = tbCurrentStock.SaleQty + VALUES(SaleQty),
        SaleReturnQty = tbCurrentStock.SaleReturnQty + VALUES(SaleReturnQty);
END $$

DROP PROCEDURE IF EXISTS Pharmacy_InsertCurrentStock $$
CREATE PROCEDURE Pharmacy_InsertCurrentStock(IN StockID INT, IN ItemID INT, IN CompanyID INT, IN Batch VARCHAR(50),
    IN ExpDate DATETIME, IN MfgDate DATETIME, IN Opening VARCHAR(20), IN PQty VARCHAR(20), IN PReturnQty VARCHAR(20),
    IN SaleQty VARCHAR(20), IN SaleReturnQty VARCHAR(20), IN SessionID INT, IN LoginID INT)
BEGIN
    CALL Pharmacy_AddCurrentStock(ItemID, CompanyID, Batch, MfgDate, ExpDate, Opening, PQty, PReturnQty, SaleQty,
                                  SaleReturnQty, SessionID, LoginID);
END $$

DROP PROCEDURE IF EXISTS Pharmacy_UpdateCurrentStock $$
CREATE PROCEDURE Pharmacy_UpdateCurrentStock(IN StockID INT, IN ItemID INT, IN CompanyID INT, IN Batch VARCHAR(50),
    IN MfgDate DATETIME, IN ExpDate DATETIME, IN Opening VARCHAR(20), IN PQty VARCHAR(20), IN PReturnQty VARCHAR(20),
    IN SaleQty VARCHAR(20), IN SaleReturnQty VARCHAR(20), IN SessionID INT, IN LoginID INT)
BEGIN
    CALL Pharmacy_AddCurrentStock(ItemID, CompanyID, Batch, MfgDate, ExpDate, Opening, PQty, PReturnQty, SaleQty,
                                  SaleReturnQty, SessionID, LoginID);
END $$

-- Takes the live lines of one document back out of the current stock (used before deleting or cancelling them).
DROP PROCEDURE IF EXISTS Pharmacy_ReverseStock $$
CREATE PROCEDURE Pharmacy_ReverseStock(IN TransType VARCHAR(5), IN TransID INT)
BEGIN
    IF TransType IN ('OS', 'P', 'SR') THEN
        UPDATE tbCurrentStock cs
          JOIN (SELECT si.ItemID, si.Batch, SUM(si.NetQty) AS q FROM tbStockIn si
                 WHERE si.TransType = TransType AND si.TransID = TransID AND si.IsDeleted = 0
                 GROUP BY si.ItemID, si.Batch) x ON x.ItemID = cs.ItemID AND x.Batch = cs.Batch
           SET cs.Opening = cs.Opening - IF(TransType = 'OS', x.q, 0),
               cs.PQty = cs.PQty - IF(TransType = 'P', x.q, 0),
               cs.SaleReturnQty = cs.SaleReturnQty - IF(TransType = 'SR', x.q, 0);
    ELSE
        UPDATE tbCurrentStock cs
          JOIN (SELECT so.ItemID, so.Batch, SUM(so.NetQty) AS q FROM tbStockOut so
                 WHERE so.TransType = TransType AND so.TransID = TransID AND so.IsDeleted = 0
                 GROUP BY so.ItemID, so.Batch) x ON x.ItemID = cs.ItemID AND x.Batch = cs.Batch
           SET cs.PReturnQty = cs.PReturnQty - IF(TransType = 'PR', x.q, 0),
               cs.SaleQty = cs.SaleQty - IF(TransType = 'S', x.q, 0);
    END IF;
END $$

-- Batches of an item with what is left (Type 'Get'), or the quantities of one batch (Type 'Check': always one row).
DROP PROCEDURE IF EXISTS Paharmacy_Btach_GetDetail $$
CREATE PROCEDURE Paharmacy_Btach_GetDetail(IN ItemID INT, IN Batch VARCHAR(50), IN `Type` VARCHAR(10))
BEGIN
    IF `Type` = 'Check' THEN
        SELECT CAST(IFNULL(SUM(cs.Opening), 0) AS SIGNED) AS Opening, CAST(IFNULL(SUM(cs.PQty), 0) AS SIGNED) AS PQty,
               CAST(IFNULL(SUM(cs.PReturnQty), 0) AS SIGNED) AS PReturnQty,
               CAST(IFNULL(SUM(cs.SaleQty), 0) AS SIGNED) AS SaleQty,
               CAST(IFNULL(SUM(cs.SaleReturnQty), 0) AS SIGNED) AS SaleReturnQty
          FROM tbCurrentStock cs
         WHERE cs.ItemID = ItemID AND cs.Batch = Batch;
    ELSE
        SELECT cs.Batch, cs.Opening, cs.PQty, cs.PReturnQty, cs.SaleQty, cs.SaleReturnQty,
               cs.Opening + cs.PQty + cs.SaleReturnQty - cs.PReturnQty - cs.SaleQty AS RemainQty
          FROM tbCurrentStock cs
         WHERE cs.ItemID = ItemID
           AND cs.Opening + cs.PQty + cs.SaleReturnQty - cs.PReturnQty - cs.SaleQty > 0
         ORDER BY cs.ExpDate, cs.Batch;
    END IF;
END $$

-- Items by batch with what is left ("name # batch # quantity" on the sales screens).
DROP PROCEDURE IF EXISTS usp_MASTERS_GetItemListinSales $$
CREATE PROCEDURE usp_MASTERS_GetItemListinSales(IN `ALL` INT, IN CompanyID INT)
BEGIN
    SELECT i.ItemID, i.ItemCode, i.ItemName, cs.Batch,
           cs.Opening + cs.PQty + cs.SaleReturnQty - cs.PReturnQty - cs.SaleQty AS RemainQty
      FROM tbCurrentStock cs
      JOIN tbItem i ON i.ItemID = cs.ItemID
     WHERE i.IsDeleted = 0 AND (IFNULL(`ALL`, 0) = 0 OR i.IsLock = 0)
       AND (IFNULL(CompanyID, 0) = 0 OR IFNULL(cs.CompanyID, 0) IN (0, CompanyID))
       AND cs.Opening + cs.PQty + cs.SaleReturnQty - cs.PReturnQty - cs.SaleQty > 0
     ORDER BY i.ItemName, cs.ExpDate, cs.Batch;
END $$

-- The next document number as 'prefix*date format*number' (the pages format the middle part with DateTime.Now).
DROP PROCEDURE IF EXISTS pharmacy_GetInvoiceNo $$
CREATE PROCEDURE pharmacy_GetInvoiceNo(IN CompanyID INT, IN SessionID INT, IN `Type` VARCHAR(5))
BEGIN
    DECLARE n INT DEFAULT 0;
    IF `Type` = 'P' THEN
        SELECT IFNULL(MAX(p.VoucherKey), 0) INTO n FROM tbPurchase p WHERE p.SessionID = SessionID;
    ELSEIF `Type` = 'PR' THEN
        SELECT IFNULL(MAX(r.VoucherKey), 0) INTO n FROM tbPurchaseReturn r WHERE r.SessionID = SessionID;
    ELSEIF `Type` = 'S' THEN
        SELECT IFNULL(MAX(s.VoucherKey), 0) INTO n FROM tbSales s WHERE s.SessionID = SessionID;
    ELSE
        SELECT IFNULL(MAX(r.VoucherKey), 0) INTO n FROM tbSalesReturn r WHERE r.SessionID = SessionID;
    END IF;
    SELECT CONCAT(`Type`, '/*yy*/', n + 1) AS InvoiceNo;
END $$

-- ---------------------------------------------------------------- opening stock (OpeningV2)
DROP PROCEDURE IF EXISTS Pharmacy_GetOpeningList $$
CREATE PROCEDURE Pharmacy_GetOpeningList(IN `ALL` INT)
BEGIN
    SELECT o.OpeningID, o.Dated, o.ItemID, i.ItemName, o.CompanyID, IFNULL(c.CompanyType, '') AS CompanyType
      FROM tbOpeningStock o
      JOIN tbItem i ON i.ItemID = o.ItemID
      LEFT JOIN tbCompany c ON c.CompanyID = o.CompanyID
     WHERE o.IsDeleted = 0
     ORDER BY o.OpeningID DESC;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_GetOpeningByID $$
CREATE PROCEDURE Pharmacy_GetOpeningByID(IN OpeningID INT)
BEGIN
    SELECT o.OpeningID, o.Dated, o.CompanyID, o.ItemID, i.ItemName, i.Packing
      FROM tbOpeningStock o
      JOIN tbItem i ON i.ItemID = o.ItemID
     WHERE o.OpeningID = OpeningID;
    SELECT si.StockInID, si.ItemID, si.Batch, si.MfgDate AS mfgDate, si.ExpDate AS expDate, si.Qty AS qty, si.Deal,
           si.NetQty, si.Rate, si.Amount, si.Total
      FROM tbStockIn si
     WHERE si.TransType = 'OS' AND si.TransID = OpeningID AND si.IsDeleted = 0
     ORDER BY si.StockInID;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_InsertOpeningStock $$
CREATE PROCEDURE Pharmacy_InsertOpeningStock(INOUT OpeningID INT, IN Dated DATETIME, IN ItemID INT, IN CompanyID INT,
    IN SessionID INT, IN IsLock INT, IN UserID INT)
BEGIN
    INSERT INTO tbOpeningStock (Dated, ItemID, CompanyID, SessionID, IsLock, UserID)
    VALUES (Dated, ItemID, IFNULL(CompanyID, 0), SessionID, IFNULL(IsLock, 0), UserID);
    SET OpeningID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS Pharmacy_UpdateOpeningStock $$
CREATE PROCEDURE Pharmacy_UpdateOpeningStock(INOUT OpeningID INT, IN Dated DATETIME, IN ItemID INT, IN CompanyID INT,
    IN SessionID INT, IN IsLock INT, IN UserID INT)
BEGIN
    UPDATE tbOpeningStock o
       SET o.Dated = Dated, o.ItemID = ItemID, o.CompanyID = IFNULL(CompanyID, 0), o.SessionID = SessionID,
           o.IsLock = IFNULL(IsLock, 0), o.UserID = UserID
     WHERE o.OpeningID = OpeningID;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_DeleteOpeningStock $$
CREATE PROCEDURE Pharmacy_DeleteOpeningStock(IN ItemID INT, IN LoginID INT)
BEGIN
    DECLARE done INT DEFAULT 0;
    DECLARE oid INT;
    DECLARE cur CURSOR FOR SELECT o.OpeningID FROM tbOpeningStock o WHERE o.ItemID = ItemID AND o.IsDeleted = 0;
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
    OPEN cur;
    l: LOOP
        FETCH cur INTO oid;
        IF done = 1 THEN LEAVE l; END IF;
        CALL Pharmacy_ReverseStock('OS', oid);
        UPDATE tbStockIn si SET si.IsDeleted = 1 WHERE si.TransType = 'OS' AND si.TransID = oid;
    END LOOP;
    CLOSE cur;
    UPDATE tbOpeningStock o SET o.IsDeleted = 1, o.UserID = LoginID WHERE o.ItemID = ItemID;
END $$

-- ---------------------------------------------------------------- purchase orders (PurchaseOrder; loaded by Purchase and Sales)
DROP PROCEDURE IF EXISTS Pharmacy_InsertPurchaseOrder $$
CREATE PROCEDURE Pharmacy_InsertPurchaseOrder(INOUT POID INT, IN CompanyID INT, IN OrderNo VARCHAR(50), IN OrderKey INT,
    IN PODate DATETIME, IN LedgerID INT, IN SessionID INT, IN LoginID INT)
BEGIN
    DECLARE k INT;
    SELECT IFNULL(MAX(po.OrderKey), 0) + 1 INTO k FROM tbPurchaseOrder po WHERE po.CompanyID = IFNULL(CompanyID, 0);
    INSERT INTO tbPurchaseOrder (CompanyID, OrderNo, OrderKey, PODate, LedgerID, SessionID, LoginID)
    VALUES (IFNULL(CompanyID, 0), OrderNo, IF(IFNULL(OrderKey, 0) > 0, OrderKey, k), PODate, IFNULL(LedgerID, 0),
            SessionID, LoginID);
    SET POID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS Pharmacy_UpdatePurchaseOrder $$
CREATE PROCEDURE Pharmacy_UpdatePurchaseOrder(IN POID INT, IN CompanyID INT, IN OrderNo VARCHAR(50), IN OrderKey INT,
    IN PODate DATETIME, IN LedgerID INT, IN SessionID INT, IN LoginID INT)
BEGIN
    UPDATE tbPurchaseOrder po
       SET po.CompanyID = IFNULL(CompanyID, 0), po.OrderNo = OrderNo, po.PODate = PODate,
           po.LedgerID = IFNULL(LedgerID, 0), po.SessionID = SessionID, po.LoginID = LoginID
     WHERE po.POID = POID;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_InsertPurchaseOrderItem $$
CREATE PROCEDURE Pharmacy_InsertPurchaseOrderItem(IN POItemID INT, IN POID INT, IN ItemID INT, IN Qty INT, IN Deal INT,
    IN NetQty INT, IN Rate DECIMAL(12,2), IN Total DECIMAL(12,2))
BEGIN
    INSERT INTO tbPurchaseOrderItem (POID, ItemID, Qty, Deal, NetQty, Rate, Total)
    VALUES (POID, ItemID, IFNULL(Qty, 0), IFNULL(Deal, 0), IFNULL(NetQty, 0), IFNULL(Rate, 0), IFNULL(Total, 0));
END $$

DROP PROCEDURE IF EXISTS Pharmacy_DeletePurchaseOrderItem $$
CREATE PROCEDURE Pharmacy_DeletePurchaseOrderItem(IN POID INT)
BEGIN
    DELETE FROM tbPurchaseOrderItem WHERE tbPurchaseOrderItem.POID = POID;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_DeletePurchaseOrder $$
CREATE PROCEDURE Pharmacy_DeletePurchaseOrder(IN POID INT, IN LoginID INT)
BEGIN
    UPDATE tbPurchaseOrder po SET po.IsDeleted = 1, po.LoginID = LoginID WHERE po.POID = POID;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_GetPurchaseOrderList $$
CREATE PROCEDURE Pharmacy_GetPurchaseOrderList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
    SELECT po.POID, po.OrderNo, po.PODate, IFNULL(v.VendorName, '') AS VendorName,
           IFNULL(c.CompanyType, '') AS CompanyType
      FROM tbPurchaseOrder po
      LEFT JOIN tbVendor v ON v.VendorID = po.LedgerID
      LEFT JOIN tbCompany c ON c.CompanyID = po.CompanyID
     WHERE po.IsDeleted = 0 AND DATE(po.PODate) BETWEEN DATE(FDate) AND DATE(TDate)
       AND (SessionID IS NULL OR po.SessionID = SessionID)
     ORDER BY po.POID DESC;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_GetPurchaseByPOID $$
CREATE PROCEDURE Pharmacy_GetPurchaseByPOID(IN POID INT)
BEGIN
    SELECT po.POID, po.CompanyID, po.OrderNo, po.OrderKey, po.PODate, po.LedgerID AS LedgerId
      FROM tbPurchaseOrder po
     WHERE po.POID = POID AND po.IsDeleted = 0;
    SELECT pi.ItemID, i.ItemName, i.ItemCode, pi.Qty, pi.Deal, pi.NetQty, pi.Rate, pi.Total
      FROM tbPurchaseOrderItem pi
      JOIN tbItem i ON i.ItemID = pi.ItemID
     WHERE pi.POID = POID
     ORDER BY pi.POItemID;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_GetSalesByPOID $$
CREATE PROCEDURE Pharmacy_GetSalesByPOID(IN POID INT)
BEGIN
    CALL Pharmacy_GetPurchaseByPOID(POID);
END $$

-- ---------------------------------------------------------------- purchases (Purchase; looked up by PurchaseReturn)
DROP PROCEDURE IF EXISTS Pharmacy_InsertPurchase $$
CREATE PROCEDURE Pharmacy_InsertPurchase(INOUT PurchaseID INT, IN PurchaseDate DATETIME, IN InvoiceDate DATETIME,
    IN VoucherKey INT, IN VoucherNo VARCHAR(50), IN BillNo VARCHAR(50), IN LedgerID INT, IN StateID INT,
    IN SubTotal DECIMAL(12,2), IN DisPer DECIMAL(10,2), IN DisAmt DECIMAL(12,2), IN GST DECIMAL(12,2),
    IN Freight DECIMAL(12,2), IN Total DECIMAL(12,2), IN AdjAmt DECIMAL(12,2), IN AdjType INT, IN NetAmount DECIMAL(12,2),
    IN CompanyID INT, IN SessionID INT, IN IsLock INT, IN LoginID INT)
BEGIN
    DECLARE k INT;
    SELECT IFNULL(MAX(p.VoucherKey), 0) + 1 INTO k FROM tbPurchase p WHERE p.SessionID = SessionID;
    INSERT INTO tbPurchase (PurchaseDate, InvoiceDate, VoucherKey, VoucherNo, BillNo, LedgerID, StateID, SubTotal, DisPer,
                            DisAmt, GST, Freight, Total, AdjAmt, AdjType, NetAmount, CompanyID, SessionID, IsLock, LoginID)
    VALUES (PurchaseDate, InvoiceDate, IF(IFNULL(VoucherKey, 0) > 0, VoucherKey, k), VoucherNo, BillNo, IFNULL(LedgerID, 0),
            IFNULL(StateID, 0), IFNULL(SubTotal, 0), IFNULL(DisPer, 0), IFNULL(DisAmt, 0), IFNULL(GST, 0),
            IFNULL(Freight, 0), IFNULL(Total, 0), IFNULL(AdjAmt, 0), IFNULL(AdjType, 0), IFNULL(NetAmount, 0),
            IFNULL(CompanyID, 0), SessionID, IFNULL(IsLock, 0), LoginID);
    SET PurchaseID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS Pharmacy_UpdatePurchase $$
CREATE PROCEDURE Pharmacy_UpdatePurchase(IN PurchaseID INT, IN PurchaseDate DATETIME, IN InvoiceDate DATETIME,
    IN BillNo VARCHAR(50), IN LedgerID INT, IN StateID INT, IN SubTotal DECIMAL(12,2), IN DisPer DECIMAL(10,2),
    IN DisAmt DECIMAL(12,2), IN GST DECIMAL(12,2), IN Freight DECIMAL(12,2), IN Total DECIMAL(12,2),
    IN AdjAmt DECIMAL(12,2), IN AdjType INT, IN NetAmount DECIMAL(12,2), IN CompanyID INT, IN SessionID INT,
    IN IsLock INT, IN LoginID INT)
BEGIN
    UPDATE tbPurchase p
       SET p.PurchaseDate = PurchaseDate, p.InvoiceDate = InvoiceDate, p.BillNo = BillNo, p.LedgerID = IFNULL(LedgerID, 0),
           p.StateID = IFNULL(StateID, 0), p.SubTotal = IFNULL(SubTotal, 0), p.DisPer = IFNULL(DisPer, 0),
           p.DisAmt = IFNULL(DisAmt, 0), p.GST = IFNULL(GST, 0), p.Freight = IFNULL(Freight, 0), p.Total = IFNULL(Total, 0),
           p.AdjAmt = IFNULL(AdjAmt, 0), p.AdjType = IFNULL(AdjType, 0), p.NetAmount = IFNULL(NetAmount, 0),
           p.CompanyID = IFNULL(CompanyID, 0), p.IsLock = IFNULL(IsLock, 0), p.LoginID = LoginID
     WHERE p.PurchaseID = PurchaseID;
END $$

-- The purchase's lines before they are written again (update): their quantity leaves the current stock.
DROP PROCEDURE IF EXISTS Pharmacy_DeleteStockIN $$
CREATE PROCEDURE Pharmacy_DeleteStockIN(IN PurchaseID INT)
BEGIN
    CALL Pharmacy_ReverseStock('P', PurchaseID);
    DELETE FROM tbStockIn WHERE tbStockIn.TransType = 'P' AND tbStockIn.TransID = PurchaseID;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_CancelPurchase $$
CREATE PROCEDURE Pharmacy_CancelPurchase(IN PurchaseID INT, IN LoginID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM tbPurchase p WHERE p.PurchaseID = PurchaseID AND p.IsDeleted = 0) THEN
        CALL Pharmacy_ReverseStock('P', PurchaseID);
        UPDATE tbStockIn si SET si.IsDeleted = 1 WHERE si.TransType = 'P' AND si.TransID = PurchaseID;
        UPDATE tbPurchase p SET p.IsDeleted = 1, p.LoginID = LoginID WHERE p.PurchaseID = PurchaseID;
    END IF;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_GetPurchaseList $$
CREATE PROCEDURE Pharmacy_GetPurchaseList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
    SELECT p.PurchaseID, p.VoucherNo, p.BillNo, p.SubTotal, p.NetAmount, p.Total,
           IFNULL(c.CompanyType, '') AS CompanyType, IFNULL(v.VendorName, '') AS VendorName
      FROM tbPurchase p
      LEFT JOIN tbVendor v ON v.VendorID = p.LedgerID
      LEFT JOIN tbCompany c ON c.CompanyID = p.CompanyID
     WHERE p.IsDeleted = 0 AND DATE(p.PurchaseDate) BETWEEN DATE(FDate) AND DATE(TDate)
       AND (SessionID IS NULL OR p.SessionID = SessionID)
     ORDER BY p.PurchaseID DESC;
END $$

-- Dates go out as dd/MM/yyyy text: the pages send them back as they came.
DROP PROCEDURE IF EXISTS Pharmacy_GetPurchaseByPurchaseID $$
CREATE PROCEDURE Pharmacy_GetPurchaseByPurchaseID(IN PurchaseID INT, IN SessionID INT)
BEGIN
    SELECT p.PurchaseID, DATE_FORMAT(p.PurchaseDate, '%d/%m/%Y') AS PurchaseDate,
           DATE_FORMAT(p.InvoiceDate, '%d/%m/%Y') AS InvoiceDate, p.VoucherKey, p.VoucherNo, p.BillNo, p.LedgerID,
           p.StateID, p.SubTotal, p.DisPer, p.DisAmt, p.GST, p.Freight, p.Total, p.AdjAmt, p.AdjType, p.NetAmount,
           p.CompanyID, IFNULL(p.SessionID, 0) AS SessionID, p.IsLock, p.IsDeleted
      FROM tbPurchase p
     WHERE p.PurchaseID = PurchaseID;
    SELECT si.StockInID, si.TransID, si.TransType, si.ItemID, si.Batch, i.ItemName, i.ItemCode, IFNULL(h.HSN, '') AS HSN, IFNULL(i.HSNID, 0) AS HSNID,
           si.ExpDate, si.MfgDate, si.Qty, si.Deal, si.Free, si.NetQty, si.Rate, si.Amount, si.SGST, si.CGST, si.IGST,
           si.SGSTAmt, si.CGSTAmt, si.IGSTAmt, si.Total, si.IsTax, si.TaxType
      FROM tbStockIn si
      JOIN tbItem i ON i.ItemID = si.ItemID
      LEFT JOIN tbHSNMaster h ON h.HSNID = i.HSNID
     WHERE si.TransType = 'P' AND si.TransID = PurchaseID AND si.IsDeleted = 0
     ORDER BY si.StockInID;
END $$

-- ---------------------------------------------------------------- purchase returns (PurchaseReturn)
DROP PROCEDURE IF EXISTS Pharmacy_InsertPurchaseReturn $$
CREATE PROCEDURE Pharmacy_InsertPurchaseReturn(INOUT PRID INT, IN PRDate DATETIME, IN InvoiceDate DATETIME,
    IN PurchaseID INT, IN VoucherKey INT, IN Remark VARCHAR(500), IN VoucherNo VARCHAR(50), IN BillNo VARCHAR(50),
    IN LedgerID INT, IN StateID INT, IN SubTotal DECIMAL(12,2), IN DisPer DECIMAL(10,2), IN DisAmt DECIMAL(12,2),
    IN GST DECIMAL(12,2), IN Freight DECIMAL(12,2), IN Total DECIMAL(12,2), IN AdjAmt DECIMAL(12,2), IN AdjType INT,
    IN NetAmount DECIMAL(12,2), IN CompanyID INT, IN SessionID INT, IN IsLock INT, IN LoginID INT)
BEGIN
    DECLARE k INT;
    SELECT IFNULL(MAX(r.VoucherKey), 0) + 1 INTO k FROM tbPurchaseReturn r WHERE r.SessionID = SessionID;
    INSERT INTO tbPurchaseReturn (PRDate, InvoiceDate, PurchaseID, VoucherKey, Remark, VoucherNo, BillNo, LedgerID, StateID,
                                  SubTotal, DisPer, DisAmt, GST, Freight, Total, AdjAmt, AdjType, NetAmount, CompanyID,
                                  SessionID, IsLock, LoginID)
    VALUES (PRDate, InvoiceDate, IFNULL(PurchaseID, 0), IF(IFNULL(VoucherKey, 0) > 0, VoucherKey, k), Remark, VoucherNo,
            BillNo, IFNULL(LedgerID, 0), IFNULL(StateID, 0), IFNULL(SubTotal, 0), IFNULL(DisPer, 0), IFNULL(DisAmt, 0),
            IFNULL(GST, 0), IFNULL(Freight, 0), IFNULL(Total, 0), IFNULL(AdjAmt, 0), IFNULL(AdjType, 0),
            IFNULL(NetAmount, 0), IFNULL(CompanyID, 0), SessionID, IFNULL(IsLock, 0), LoginID);
    SET PRID = LAST_INSERT_ID();
END $$

DROP PROCEDURE IF EXISTS Pharmacy_UpdatePurchaseReturn $$
CREATE PROCEDURE Pharmacy_UpdatePurchaseReturn(IN PRID INT, IN InvoiceDate DATETIME, IN BillNo VARCHAR(50), IN LedgerID INT,
    IN StateID INT, IN SubTotal DECIMAL(12,2), IN DisPer DECIMAL(10,2), IN DisAmt DECIMAL(12,2), IN GST DECIMAL(12,2),
    IN Freight DECIMAL(12,2), IN Total DECIMAL(12,2), IN AdjAmt DECIMAL(12,2), IN AdjType INT, IN NetAmount DECIMAL(12,2),
    IN CompanyID INT, IN SessionID INT, IN IsLock INT, IN LoginID INT)
BEGIN
    UPDATE tbPurchaseReturn r
       SET r.InvoiceDate = InvoiceDate, r.BillNo = BillNo, r.LedgerID = IFNULL(LedgerID, 0), r.StateID = IFNULL(StateID, 0),
           r.SubTotal = IFNULL(SubTotal, 0), r.DisPer = IFNULL(DisPer, 0), r.DisAmt = IFNULL(DisAmt, 0),
           r.GST = IFNULL(GST, 0), r.Freight = IFNULL(Freight, 0), r.Total = IFNULL(Total, 0),
           r.AdjAmt = IFNULL(AdjAmt, 0), r.AdjType = IFNULL(AdjType, 0), r.NetAmount = IFNULL(NetAmount, 0),
           r.CompanyID = IFNULL(CompanyID, 0), r.IsLock = IFNULL(IsLock, 0), r.LoginID = LoginID
     WHERE r.PRID = PRID;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_DeleteStockOut $$
CREATE PROCEDURE Pharmacy_DeleteStockOut(IN PRID INT)
BEGIN
    CALL Pharmacy_ReverseStock('PR', PRID);
    DELETE FROM tbStockOut WHERE tbStockOut.TransType = 'PR' AND tbStockOut.TransID = PRID;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_CancelPurchaseReturn $$
CREATE PROCEDURE Pharmacy_CancelPurchaseReturn(IN PRID INT, IN LoginID INT)
BEGIN
    IF EXISTS (SELECT 1 FROM tbPurchaseReturn r WHERE r.PRID = PRID AND r.IsDeleted = 0) THEN
        CALL Pharmacy_ReverseStock('PR', PRID);
        UPDATE tbStockOut so SET so.IsDeleted = 1 WHERE so.TransType = 'PR' AND so.TransID = PRID;
        UPDATE tbPurchaseReturn r SET r.IsDeleted = 1, r.LoginID = LoginID WHERE r.PRID = PRID;
    END IF;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_GetPurchaseReturnList $$
CREATE PROCEDURE Pharmacy_GetPurchaseReturnList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
    SELECT r.PRID, r.VoucherNo, r.BillNo, r.SubTotal, r.NetAmount, r.Total,
           IFNULL(c.CompanyType, '') AS CompanyType, IFNULL(v.VendorName, '') AS VendorName
      FROM tbPurchaseReturn r
      LEFT JOIN tbVendor v ON v.VendorID = r.LedgerID
      LEFT JOIN tbCompany c ON c.CompanyID = r.CompanyID
     WHERE r.IsDeleted = 0 AND DATE(r.PRDate) BETWEEN DATE(FDate) AND DATE(TDate)
       AND (SessionID IS NULL OR r.SessionID = SessionID)
     ORDER BY r.PRID DESC;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_GetPurchaseReturnByPRID $$
CREATE PROCEDURE Pharmacy_GetPurchaseReturnByPRID(IN PRID INT, IN SessionID INT)
BEGIN
    SELECT r.PRID, DATE_FORMAT(r.PRDate, '%d/%m/%Y') AS PRDate, DATE_FORMAT(r.InvoiceDate, '%d/%m/%Y') AS InvoiceDate,
           r.VoucherKey, r.PurchaseID, r.VoucherNo, r.BillNo, r.LedgerID, r.StateID, r.SubTotal, r.DisPer, r.DisAmt,
           r.GST, r.Freight, r.Total, r.AdjAmt, r.AdjType, r.NetAmount, r.CompanyID, IFNULL(r.SessionID, 0) AS SessionID,
           r.Remark, r.IsLock, r.IsDeleted
      FROM tbPurchaseReturn r
     WHERE r.PRID = PRID;
    SELECT so.StockOutID, so.TransID, so.TransType, so.ItemID, so.Batch, i.ItemName, i.ItemCode, IFNULL(h.HSN, '') AS HSN,
           so.ExpDate, so.MfgDate, so.Qty, so.Deal, so.Free, so.NetQty, so.Rate, so.Amount, so.SGST, so.CGST, so.IGST,
           so.SGSTAmt, so.CGSTAmt, so.IGSTAmt, so.Total, so.IsTax, so.TaxType
      FROM tbStockOut so
      JOIN tbItem i ON i.ItemID = so.ItemID
      LEFT JOIN tbHSNMaster h ON h.HSNID = i.HSNID
     WHERE so.TransType = 'PR' AND so.TransID = PRID AND so.IsDeleted = 0
     ORDER BY so.StockOutID;
END $$

-- ---------------------------------------------------------------- sales (Sales; looked up by SalesReturn)
DROP PROCEDURE IF EXISTS Pharmacy_Sales_InsertSales $$
CREATE PROCEDURE Pharmacy_Sales_InsertSales(INOUT SalesID INT, IN SalesDate DATETIME, IN InvoiceDate DATETIME,
    IN DoctorID INT, IN VoucherNo VARCHAR(50), IN LedgerID INT, IN StateID INT, IN SubTotal DECIMAL(12,2),
    IN DisPer DECIMAL(10,2), IN DisAmt DECIMAL(12,2), IN GST DECIMAL(12,2), IN Freight DECIMAL(12,2),
    IN Total DECIMAL(12,2), IN AdjAmt DECIMAL(12,2), IN AdjType INT, IN NetAmount DECIMAL(12,2), IN CompanyID INT,
    IN SessionID INT, IN IsLock INT, IN LoginID INT, IN Detail VARCHAR(500))
BEGIN
    DECLARE k INT;
    SELECT IFNULL(MAX(s.VoucherKey), 0) + 1 INTO k FROM tbSales s WHERE s.SessionID = SessionID;
    INSERT INTO tbSales (SalesDate, InvoiceDate, VoucherKey, VoucherNo, LedgerID, DoctorID, StateID, SubTotal, DisPer,
                         DisAmt, GST, Freight, Total, AdjAmt, AdjType, NetAmount, Detail, CompanyID, SessionID, IsLock,
                         LoginID)
    VALUES (SalesDate, InvoiceDate, k, VoucherNo, IFNULL(LedgerID, 0), IFNULL(DoctorID, 0), IFNULL(StateID, 0),
            IFNULL(SubTotal, 0), IFNULL(DisPer, 0), IFNULL(DisAmt, 0), IFNULL(GST, 0), IFNULL(Freight, 0),
            IFNULL(Total, 0), IFNULL(AdjAmt, 0), IFNULL(AdjType, 0), IFNULL(NetAmount, 0), Detail, IFNULL(CompanyID, 0),
            SessionID, IFNULL(IsLock, 0), LoginID);
    SET SalesID = LAST_INSERT_ID();
END $$

-- Sales sends SalesID/SalesDate; the sales-return update sends SRID/SRDate for the same row.
DROP PROCEDURE IF EXISTS Pharmacy_Sales_UpdateSales $$
CREATE PROCEDURE Pharmacy_Sales_UpdateSales(IN SalesID INT, IN SalesDate DATETIME, IN InvoiceDate DATETIME,
    IN LedgerID INT, IN DoctorID INT, IN StateID INT, IN SubTotal DECIMAL(12,2), IN DisPer DECIMAL(10,2),
    IN DisAmt DECIMAL(12,2), IN GST DECIMAL(12,2), IN Freight DECIMAL(12,2), IN Total DECIMAL(12,2),
    IN AdjAmt DECIMAL(12,2), IN AdjType INT, IN NetAmount DECIMAL(12,2), IN CompanyID INT, IN SessionID INT,
    IN IsLock INT, IN LoginID INT, IN SRID INT, IN SRDate DATETIME)
BEGIN
    UPDATE tbSales s
       SET s.SalesDate = IFNULL(IFNULL(SalesDate, SRDate), s.SalesDate), s.InvoiceDate = InvoiceDate,
           s.LedgerID = IFNULL(LedgerID, 0), s.DoctorID = IFNULL(DoctorID, s.DoctorID), s.StateID = IFNULL(StateID, 0),
           s.SubTotal = IFNULL(SubTotal, 0), s.DisPer = IFNULL(DisPer, 0), s.DisAmt = IFNULL(DisAmt, 0),
           s.GST = IFNULL(GST, 0), s.Freight = IFNULL(Freight, 0), s.Total = IFNULL(Total, 0),
           s.AdjAmt = IFNULL(AdjAmt, 0), s.AdjType = IFNULL(AdjType, 0), s.NetAmount = IFNULL(NetAmount, 0),
           s.CompanyID = IFNULL(CompanyID, 0), s.IsLock = IFNULL(IsLock, 0), s.LoginID = LoginID
     WHERE s.SalesID = IFNULL(SalesID, SRID);
END $$

DROP PROCEDURE IF EXISTS Pharmacy_Sales_DeleteStockOUT $$
CREATE PROCEDURE Pharmacy_Sales_DeleteStockOUT(IN SalesID INT)
BEGIN
    CALL Pharmacy_ReverseStock('S', SalesID);
    DELETE FROM tbStockOut WHERE tbStockOut.TransType = 'S' AND tbStockOut.TransID = SalesID;
END $$

-- Cancelling a sale puts its stock back and cancels its returns (whose stock goes out again).
DROP PROCEDURE IF EXISTS Pharmacy_Sales_CancelSales $$
CREATE PROCEDURE Pharmacy_Sales_CancelSales(IN SalesID INT, IN LoginID INT)
BEGIN
    DECLARE done INT DEFAULT 0;
    DECLARE rid INT;
    DECLARE cur CURSOR FOR SELECT r.SRID FROM tbSalesReturn r WHERE r.SalesID = SalesID AND r.IsDeleted = 0;
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
    IF EXISTS (SELECT 1 FROM tbSales s WHERE s.SalesID = SalesID AND s.IsDeleted = 0) THEN
        OPEN cur;
        l: LOOP
            FETCH cur INTO rid;
            IF done = 1 THEN LEAVE l; END IF;
            CALL Pharmacy_ReverseStock('SR', rid);
            UPDATE tbStockIn si SET si.IsDeleted = 1 WHERE si.TransType = 'SR' AND si.TransID = rid;
            UPDATE tbSalesReturn r SET r.IsDeleted = 1, r.LoginID = LoginID WHERE r.SRID = rid;
        END LOOP;
        CLOSE cur;
        CALL Pharmacy_ReverseStock('S', SalesID);
        UPDATE tbStockOut so SET so.IsDeleted = 1 WHERE so.TransType = 'S' AND so.TransID = SalesID;
        UPDATE tbSales s SET s.IsDeleted = 1, s.LoginID = LoginID WHERE s.SalesID = SalesID;
    END IF;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_Sales_GetSalesList $$
CREATE PROCEDURE Pharmacy_Sales_GetSalesList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
    SELECT s.SalesID, s.VoucherNo, s.SubTotal, s.NetAmount, s.Total, s.LedgerID
      FROM tbSales s
     WHERE s.IsDeleted = 0 AND DATE(s.SalesDate) BETWEEN DATE(FDate) AND DATE(TDate)
       AND (SessionID IS NULL OR s.SessionID = SessionID)
     ORDER BY s.SalesID DESC;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_Sales_GetSalesBySalesID $$
CREATE PROCEDURE Pharmacy_Sales_GetSalesBySalesID(IN SalesID INT, IN SessionID INT)
BEGIN
    SELECT s.SalesID, DATE_FORMAT(s.SalesDate, '%d/%m/%Y') AS SalesDate, DATE_FORMAT(s.InvoiceDate, '%d/%m/%Y') AS InvoiceDate,
           s.VoucherKey, s.VoucherNo, s.LedgerID, s.DoctorID, s.StateID, s.SubTotal, s.DisPer, s.DisAmt, s.GST, s.Freight,
           s.Total, s.AdjAmt, s.AdjType, IFNULL(s.Detail, '') AS Detail, s.NetAmount, s.CompanyID,
           IFNULL(s.SessionID, 0) AS SessionID, s.IsLock
      FROM tbSales s
     WHERE s.SalesID = SalesID;
    SELECT so.StockOutID, so.TransID, so.TransType, so.ItemID, so.Batch, i.ItemName, i.ItemCode, IFNULL(h.HSN, '') AS HSN, IFNULL(i.HSNID, 0) AS HSNID,
           so.ExpDate, so.MfgDate, so.Qty, so.Deal, so.Free, so.NetQty, so.Rate, so.Amount, so.SGST, so.CGST, so.IGST,
           so.SGSTAmt, so.CGSTAmt, so.IGSTAmt, so.Total, so.IsTax, so.TaxType
      FROM tbStockOut so
      JOIN tbItem i ON i.ItemID = so.ItemID
      LEFT JOIN tbHSNMaster h ON h.HSNID = i.HSNID
     WHERE so.TransType = 'S' AND so.TransID = SalesID AND so.IsDeleted = 0
     ORDER BY so.StockOutID;
END $$

-- Prescriptions (OPD's tbOPDPrescription) as orders for the sales screen; its medicines are free text, so the
-- items are those whose name the text names.
DROP PROCEDURE IF EXISTS Pharmacy_Sales_GetPresList $$
CREATE PROCEDURE Pharmacy_Sales_GetPresList(IN FDate DATETIME, IN TDate DATETIME, IN SessionID INT)
BEGIN
    SELECT p.ID, IFNULL(p.OPDID, 0) AS OPDID, pt.PatientName, IFNULL(d.DoctorName, '') AS DoctorName, pt.Mobile1
      FROM tbOPDPrescription p
      JOIN tbPatient pt ON pt.PID = p.PID
      LEFT JOIN tbOPD o ON o.OPDID = p.OPDID
      LEFT JOIN tbDoctor d ON d.ID = o.DoctorID
     WHERE DATE(p.Dated) BETWEEN DATE(FDate) AND DATE(TDate)
     ORDER BY p.ID DESC;
END $$

DROP PROCEDURE IF EXISTS Pharmacy_Sales_GetPresByPOID $$
CREATE PROCEDURE Pharmacy_Sales_GetPresByPOID(IN POID INT)
BEGIN
    SELECT p.Dated, p.PID, IFNULL(pt.PRN, '') AS UHID, IFNULL(o.DoctorID, 0) AS DoctorID
      FROM tbOPDPrescription p
      JOIN tbPatient pt ON pt.PID = p.PID
      LEFT JOIN tbOPD o ON o.OPDID = p.OPDID
     WHERE p.ID = POID;
    SELECT i.ItemID, 1 AS Qty, 0 AS Deal, 1 AS NetQty, i.SRate AS Rate, i.SRate AS Total
      FROM tbOPDPrescription p
      JOIN tbItem i ON i.IsDeleted = 0 AND LOCATE(i.ItemName, IFNULL(p.Medicine, '')) > 0
     WHERE p.ID = POID
     ORDER BY i.ItemName;
END $$

-- ---------------------------------------------------------------- sales returns (SalesReturn)
DROP PROCEDURE IF EXISTS Pharmacy_SalesReturn_InsertSalesReturn $$
CREATE PROCEDURE Pharmacy_SalesReturn_InsertSalesReturn(INOUT SRID INT, IN SRDate DATETIME, IN SalesID INT,
    IN InvoiceDate DATETIME, IN SalesNo VARCHAR(50), IN VoucherKey INT, IN VoucherNo VARCHAR(50), IN LedgerID INT,
    IN StateID INT, IN SubTotal DECIMAL(12,2), IN DisPer DECIMAL(10,2), IN DisAmt DECIMAL(12,2), IN GST DECIMAL(12,2),
    IN Freight DECIMAL(12,2), IN Total DECIMAL(12,2), IN AdjAmt DECIMAL(12,2), IN AdjType INT, IN NetAmount DECIMAL(12,2),
    IN CompanyID INT, IN SessionID INT, IN IsLock INT, IN LoginID INT, IN Detail VARCHAR(500))
BEGIN
    DECLARE k INT;
    SELECT IFNULL(MAX(r.VoucherKey), 0) + 1 INTO k FROM tbSalesReturn r WHERE r.SessionID = SessionID;
    INSERT INTO tbSalesReturn (SRDate, SalesID, InvoiceDate, SalesNo, VoucherKey, VoucherNo, LedgerID, StateID, SubTotal,
                               DisPer, DisAmt, GST, Freight, Total, AdjAmt, AdjType, NetAmount, Detail, CompanyID,
                               SessionID, IsLock, LoginID)
    VALUES (SRDate, IFNULL(SalesID, 0), InvoiceDate, SalesNo, IF(IFNULL(VoucherKey, 0) > 0, VoucherKey, k), VoucherNo,
            IFNULL(LedgerID, 0), IFNULL(StateID, 0), IFNULL(SubTotal, 0), IFNULL(DisPer, 0), IFNULL(DisAmt, 0),
            IFNULL(GST, 0), IFNULL(Freight, 0), IFNULL(Total, 0), IFNULL(AdjAmt, 0), IFNULL(AdjType, 0),
            IFNULL(NetAmount, 0), Detail, IFNULL(CompanyID, 0), SessionID, IFNULL(IsLock, 0), LoginID);
    SET SRID = LAST_INSERT_ID();
END $$

DELIMITER ;

-- ---------------------------------------------------------------- seed
INSERT INTO tbMasterDetail (Field, FieldValue, SNo)
SELECT x.Field, x.FieldValue, x.SNo FROM (
    SELECT 'Medicine Type' AS Field, 'Tablet' AS FieldValue, 1 AS SNo UNION ALL
    SELECT 'Medicine Type', 'Capsule', 2 UNION ALL
    SELECT 'Medicine Type', 'Syrup', 3 UNION ALL
    SELECT 'Medicine Type', 'Injection', 4 UNION ALL
    SELECT 'Medicine Company', 'Cipla', 1 UNION ALL
    SELECT 'Medicine Company', 'Sun Pharma', 2 UNION ALL
    SELECT 'Medicine Company', 'Mankind', 3) x
WHERE NOT EXISTS (SELECT 1 FROM tbMasterDetail d WHERE d.Field = x.Field AND d.FieldValue = x.FieldValue);

INSERT INTO tbComboList (ComboGp, ComboItem, SortId)
SELECT x.ComboGp, x.ComboItem, x.SortId FROM (
    SELECT 'Paymode' AS ComboGp, 'Cash' AS ComboItem, 1 AS SortId UNION ALL
    SELECT 'Paymode', 'Card', 2 UNION ALL
    SELECT 'Paymode', 'Cheque', 3) x
WHERE NOT EXISTS (SELECT 1 FROM tbComboList c WHERE c.ComboGp = x.ComboGp AND c.ComboItem = x.ComboItem);

INSERT INTO tbItemCompany (CompanyName) VALUES ('Cipla'), ('Sun Pharma');
INSERT INTO tbItemType (TypeName) VALUES ('Tablet'), ('Syrup');
