/*
 * Reads and writes pharmacy purchase-return records through stored procedures, mapping result rows
 * into BOPurchaseReturn and BOStockIN objects and back. Reads go through
 * ExecuteQuery.ExecuteReader or ExecuteDataSet. Writes build an ordered TransactionQueryList
 * (header first, then one stock-out query per item line, then one current-stock query per line)
 * and pass the whole list to ExecuteQuery.ExecuteNonQuery in a single call. Dates cross this
 * boundary as strings: header dates use "dd/MM/yyyy", and item expiry and manufacture dates use
 * the short "MM/yy" form, which the write paths widen back into full dates. GetPurchaseObject
 * loads a purchase order and prefills return lines with tax rates looked up per item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;
namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Has no fields, so instances keep no state between calls; each method builds its own
    /// parameter list or query list and discards it when it returns.
    /// </summary>
    public class DLPurchaseReturn
    {        
        /// <summary>
        /// Returns the purchase-return summaries for one session between two dates, one
        /// BOPurchaseReturn per reader row, in the order the procedure yields them. FDate and TDate
        /// must be a two-digit day, a two-digit month and a four-digit year separated by slashes;
        /// otherwise ParseExact throws FormatException before any database call is made. A query
        /// with no matching rows gives an empty list, not null.
        /// </summary>
        public List<BOPurchaseReturn> GetObjectList(string FDate, string TDate, int SessionID)
        {
            string sqlCommandText = "";

            DataTableReader dtr = null;

            List<BOPurchaseReturn> objList = new List<BOPurchaseReturn>();
            BOPurchaseReturn Obj = null;

            try
            {
                sqlCommandText = "Pharmacy_GetPurchaseReturnList";

                ParameterList oParameters = new ParameterList();
                // Parsing with the invariant culture keeps the accepted date shape the same on
                // every machine, whatever its regional settings.
                oParameters.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParameters.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParameters.Add(new SQLParameter("@SessionID", SessionID));
                // The DataTableReader is read forward once, and each Read call advances to the
                // next row until it returns false.
                dtr = ExecuteQuery.ExecuteReader(sqlCommandText, oParameters);

                while (dtr.Read())
                {
                    int RID = 0;
                    Obj = new BOPurchaseReturn();
                    Obj.PRID = Convert.ToInt32(dtr["PRID"]);
                    Obj.VoucherNo = dtr["VoucherNo"].ToString();
                    // A database NULL becomes an empty string through ToString, so both NULL and
                    // empty bill numbers reach the caller as "0".
                    Obj.BillNo = dtr["BillNo"].ToString()==""? "0":dtr["BillNo"].ToString();
                    // These decimals are read through their text and parsed by Convert.ToDecimal
                    // with the current culture; a NULL column becomes an empty string, and the
                    // conversion then throws FormatException.
                    Obj.SubTotal = Convert.ToDecimal(dtr["SubTotal"].ToString());
                    Obj.NetAmount = Convert.ToDecimal(dtr["NetAmount"].ToString());
                    Obj.Total = Convert.ToDecimal(dtr["Total"].ToString());
                    // CName is filled from the CompanyType column, not from a column with the same
                    // name as the property.
                    Obj.CName = dtr["CompanyType"].ToString();
                    Obj.VendorName = dtr["VendorName"].ToString();
                    objList.Add(Obj);
                    RID++;
                }
                dtr.Close();
                return objList;
            }
            catch (Exception)
            {
                // The bare throw rethrows with the original stack trace, so callers see the
                // underlying database or parse exception unchanged; the other catch blocks in this
                // class do the same.
                throw;
            }
        }
        /// <summary>
        /// Loads one purchase return and its item lines. Table 0 of the returned DataSet holds the
        /// header row, and table 1 holds the items. The session comes from
        /// Common.GlobalProperties.UserLogin rather than from a parameter, so a login session must
        /// be set before this is called. If table 0 has no rows, the object built at the start is
        /// returned with whatever defaults BOPurchaseReturn gives it, never null.
        /// </summary>
        public BOPurchaseReturn GetObjectPurchaseByID(int PRID)
        {
            string sqlCommandText = "";

            DataSet oDataSet = new DataSet();

            BOPurchaseReturn Obj = new BOPurchaseReturn();

            ParameterList oParameters = new ParameterList();

            try
            {
                sqlCommandText = "Pharmacy_GetPurchaseReturnByPRID";

                oParameters.Add(new SQLParameter("@PRID", PRID));
                oParameters.Add(new SQLParameter("@SessionID", Common.GlobalProperties.UserLogin.SessionID));
                // When a header row exists, table 1 is read without a check on the table count, so
                // the procedure must return both tables.
                oDataSet = ExecuteQuery.ExecuteDataSet(sqlCommandText, oParameters);

                // Only the first header row is used; any further rows in table 0 are ignored.
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    Obj = new BOPurchaseReturn();
                    Obj.PRID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["PRID"].ToString());
                    Obj.PRDate = oDataSet.Tables[0].Rows[0]["PRDate"].ToString();
                    Obj.InvoiceDate = oDataSet.Tables[0].Rows[0]["InvoiceDate"].ToString();
                    Obj.VoucherKey = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["VoucherKey"].ToString());
                    Obj.purchaseID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["PurchaseID"].ToString());
                    Obj.VoucherNo = oDataSet.Tables[0].Rows[0]["VoucherNo"].ToString();
                    Obj.BillNo = oDataSet.Tables[0].Rows[0]["BillNo"].ToString();
                    Obj.LedgerID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["LedgerID"].ToString());
                    Obj.StateID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["StateID"].ToString());
                    Obj.SubTotal = Convert.ToDecimal(oDataSet.Tables[0].Rows[0]["SubTotal"].ToString());
                    Obj.Disper = Convert.ToDecimal(oDataSet.Tables[0].Rows[0]["DisPer"].ToString());
                    Obj.DisAmt = Convert.ToDecimal(oDataSet.Tables[0].Rows[0]["DisAmt"].ToString());
                    Obj.GST = Convert.ToDecimal(oDataSet.Tables[0].Rows[0]["GST"].ToString());
                    Obj.Freight = Convert.ToDecimal(oDataSet.Tables[0].Rows[0]["Freight"].ToString());
                    Obj.Total = Convert.ToDecimal(oDataSet.Tables[0].Rows[0]["Total"].ToString());
                    Obj.AdjAmt = Convert.ToDecimal(oDataSet.Tables[0].Rows[0]["AdjAmt"].ToString());
                    Obj.AdjType = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["AdjType"].ToString());
                    Obj.NetAmount = Convert.ToDecimal(oDataSet.Tables[0].Rows[0]["NetAmount"].ToString());
                    Obj.CompanyID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["CompanyID"].ToString());
                    Obj.SessionID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["SessionID"].ToString());
                    Obj.Remark = oDataSet.Tables[0].Rows[0]["Remark"].ToString();
                    Obj.IsLock = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["IsLock"].ToString());
                    Obj.IsDeleted = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["IsDeleted"].ToString());
                    // Item lines are read only when a header row was found; without a header,
                    // PurchaseItemList keeps its constructor value.
                    Obj.PurchaseItemList = new BOStockINList();
                    for (int i = 0; i < oDataSet.Tables[1].Rows.Count; i++)
                    {
                        BOStockIN oitem = new BOStockIN();

                        oitem.TransID = PRID;
                        // Return lines are stored as stock-out rows (Add and Update write them
                        // through Pharmacy_InsertStockOut with TransType "PR"), so the StockOutID
                        // column fills the StockInID property here.
                        oitem.StockInID = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["StockOutID"]);
                        oitem.TransID = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["TransID"]);
                        oitem.TransType = oDataSet.Tables[1].Rows[i]["TransType"].ToString();
                        oitem.ItemID = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["ItemID"]);
                        oitem.Batch = oDataSet.Tables[1].Rows[i]["Batch"].ToString();
                        oitem.ItemName = oDataSet.Tables[1].Rows[i]["ItemName"].ToString();
                        oitem.ItemCode = oDataSet.Tables[1].Rows[i]["ItemCode"].ToString();
                        oitem.HSN = oDataSet.Tables[1].Rows[i]["HSN"].ToString();
                        // The stored expiry is parsed with Convert.ToDateTime under the current
                        // culture, then cut down to "MM/yy". An expiry in March of year 27 becomes
                        // "03/27" and the day is dropped. This is the short form that Add and
                        // Update split apart again.
                        DateTime dtTo = Convert.ToDateTime(oDataSet.Tables[1].Rows[i]["ExpDate"].ToString());

                        string ToDate1 = dtTo.ToString("MM/yy");
                        oitem.ExpDate = ToDate1;

                        // The manufacture date goes through the same steps, so it also comes back
                        // as month and two-digit year only.
                        DateTime dtTo1 = Convert.ToDateTime(oDataSet.Tables[1].Rows[i]["MfgDate"].ToString());

                        string ToDate2 = dtTo1.ToString("MM/yy");
                        oitem.MfgDate = ToDate2;
                        // Integer columns are converted straight from the cell object, so a DBNull
                        // cell makes Convert.ToInt32 throw InvalidCastException.
                        oitem.Qty = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["Qty"]);
                        oitem.Deal = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["Deal"]);
                        oitem.Free = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["Free"]);
                        oitem.NetQty = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["NetQty"]);
                        oitem.Rate = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["Rate"]);
                        oitem.Amount = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["Amount"]);
                        oitem.SGST = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["SGST"]);
                        oitem.CGST = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["CGST"]);
                        oitem.IGST = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["IGST"]);
                        oitem.SGSTAmt = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["SGSTAmt"]);
                        oitem.CGSTAmt = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["CGSTAmt"]);
                        oitem.IGSTAmt = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["IGSTAmt"]);
                        oitem.Total = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["Total"]);
                        oitem.IsTax = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["IsTax"]);
                        oitem.TaxType = oDataSet.Tables[1].Rows[i]["TaxType"].ToString();

                        Obj.PurchaseItemList.Add(oitem);
                    }
                }
                return Obj;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int Add(BOPurchaseReturn oBObj)
        {            
            TransactionQueryList oTransactionQueryList = new TransactionQueryList();

            TransactionQuery oTransactionQuery;

            // index holds the position of the header query in oTransactionQueryList. It is 0 while
            // the stock-out inserts are built because the header is the first query added.
            int index = -1;

            try
            {
                #region Insert PurchaseReturn
                oTransactionQuery = new TransactionQuery();
                oTransactionQuery = new TransactionQuery();
                oTransactionQuery.ProcedureName = "Pharmacy_InsertPurchaseReturn";

                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PRID", oBObj.PRID));
                // Registering @PRID as the primary key marks it as the value the header insert
                // produces; the Execute region reads the result back from this same parameter.
                oTransactionQuery.PrimaryKeyList.Add(new Key("@PRID"));
                index = 0;
                // A null PRDate falls back to a fixed date string, and any other value must match
                // "dd/MM/yyyy". InvoiceDate has no fallback, so a null there makes ParseExact
                // throw ArgumentNullException.
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PRDate ", DateTime.ParseExact(oBObj.PRDate==null? "01/01/2018" :oBObj.PRDate , "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@InvoiceDate ", DateTime.ParseExact(oBObj.InvoiceDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PurchaseID ", oBObj.purchaseID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@VoucherKey ", oBObj.VoucherKey));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Remark ", oBObj.Remark));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@VoucherNo ", oBObj.VoucherNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@BillNo ", oBObj.BillNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LedgerID ", oBObj.LedgerID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@StateID ", oBObj.StateID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SubTotal ", oBObj.SubTotal));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisPer ", oBObj.Disper));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisAmt ", oBObj.DisAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@GST ", oBObj.GST));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Freight ", oBObj.Freight));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Total ", oBObj.Total));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AdjAmt ", oBObj.AdjAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AdjType ", oBObj.AdjType));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@NetAmount ", oBObj.NetAmount));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID ", oBObj.SessionID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock ", oBObj.IsLock));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID ", oBObj.LoginID));

                oTransactionQueryList.Add(oTransactionQuery);
                #endregion
                #region  Insert Item
                int ItemCount = oBObj.PurchaseItemList.Count;
                // Lines with no item (ItemID zero or negative) or with no positive net quantity
                // are removed from the caller's own list before any query is built. For example,
                // three lines where one has NetQty 0 produce two stock-out queries and two
                // current-stock queries.
                oBObj.PurchaseItemList.RemoveAll(li => li.ItemID <= 0 || !(li.NetQty > 0)
                );
                for (int i = 0; i < oBObj.PurchaseItemList.Count; i++)
                {
                    // This test does not depend on i, so it admits either every remaining line or
                    // none. A negative purchaseID gives a header with no stock-out rows, while the
                    // current-stock section below still queues a query for each line.
                    if (oBObj.purchaseID >= 0)
                    {
                        oTransactionQuery = new TransactionQuery();
                        oTransactionQuery.ProcedureName = "Pharmacy_InsertStockOut";

                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@StockOutID", 0));
                        // @TransID starts at 0 and is linked through ForeignKeyList to @PRID of
                        // the query at PrimaryKeyQueryIndex, the header, because the new PRID is
                        // not known until that query has run.
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TransID", 0));
                        oTransactionQuery.ForeignKeyList.Add(new ForeignKey("@TransID", "@PRID"));
                        oTransactionQuery.PrimaryKeyQueryIndex = index;
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TransType", "PR"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.PurchaseItemList[i].ItemID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Batch", oBObj.PurchaseItemList[i].Batch));
                        // ExpDate arrives as "MM/yy" or "MM/yyyy", and splitting on '/' gives the
                        // month and then the year. A two-digit year is prefixed with the first two
                        // digits of the current year, so while the current year starts with 20,
                        // "03/27" becomes "01/03/2027", always the first day of the month. A value
                        // with no slash makes the aString[1] access throw
                        // IndexOutOfRangeException.
                        string[] aString = oBObj.PurchaseItemList[i].ExpDate.Split('/');
                        if(aString[1].ToString().Length==2)
                        {
                            aString[1] = DateTime.Now.Date.ToString("yyyy").Substring(0,2) + aString[1];
                        }
                        string ExpDate = "01/" + aString[0] + "/" + aString[1];
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(ExpDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        // The manufacture date is widened the same way from its own string; for
                        // example, "11/24" becomes "01/11/2024".
                        string[] aString1 = oBObj.PurchaseItemList[i].MfgDate.Split('/');
                        if (aString1[1].ToString().Length == 2)
                        {
                            aString1[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + aString1[1];
                        }
                        string MfgDate = "01/" + aString1[0] + "/" + aString1[1];
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(MfgDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.PurchaseItemList[i].Qty));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Deal", oBObj.PurchaseItemList[i].Deal));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Free", oBObj.PurchaseItemList[i].Free));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.PurchaseItemList[i].NetQty));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Rate", oBObj.PurchaseItemList[i].Rate));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Amount", oBObj.PurchaseItemList[i].Amount));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SGST", oBObj.PurchaseItemList[i].SGST));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@CGST", oBObj.PurchaseItemList[i].CGST));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@IGST", oBObj.PurchaseItemList[i].IGST));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SGSTAmt", oBObj.PurchaseItemList[i].SGSTAmt));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@CGSTAmt", oBObj.PurchaseItemList[i].CGSTAmt));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@IGSTAmt", oBObj.PurchaseItemList[i].IGSTAmt));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Total", oBObj.PurchaseItemList[i].Total));
                        int iTax;
                        // IsTax comes from the header GST total, not from the line. Every line
                        // gets 1 when GST is above zero and 0 otherwise, so a zero-rated line on a
                        // taxed return is still sent with 1.
                        if (oBObj.GST > 0){ iTax = 1; }else{ iTax = 0; }
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsTax", iTax));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TaxType", oBObj.PurchaseItemList[i].TaxType));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransactionQueryList.Add(oTransactionQuery);

                    }
                }

                #endregion
                #region Insert Current Stock
                // index becomes 1 and is given to each current-stock query as
                // PrimaryKeyQueryIndex. These queries add no foreign key, so each of their values
                // comes from the item line itself.
                index = 1;
                oBObj.PurchaseItemList.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.PurchaseItemList.Count; i++)
                {
                    if (oBObj.PurchaseItemList[i].ItemID > 0)
                    {
                        oTransactionQuery = new TransactionQuery();
                        oTransactionQuery.ProcedureName = "Pharmacy_InsertCurrentStock";

                        // @StockID is always sent as 0 from this section, and this code never
                        // reads it back.
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.PurchaseItemList[i].ItemID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Batch  ", oBObj.PurchaseItemList[i].Batch));
                        string[] aString = oBObj.PurchaseItemList[i].ExpDate.Split('/');
                        if (aString[1].ToString().Length == 2)
                        {
                            aString[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + aString[1];
                        }
                        string sMfgDate = "01/" + aString[0] + "/" + aString[1];
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(sMfgDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        string[] aString1 = oBObj.PurchaseItemList[i].MfgDate.Split('/');
                        if (aString[1].ToString().Length == 2)
                        {
                            aString[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + aString[1];
                        }
                        string sExpDate = "01/" + aString[0] + "/" + aString[1];
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(sExpDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Opening  ", "0"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@PQty  ", ""));
                        // Each current-stock row records the line's NetQty as the purchase-return
                        // quantity. Opening, sale and sale-return quantities are sent as the
                        // string "0", and @PQty is sent as an empty string.
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@PReturnQty  ", oBObj.PurchaseItemList[i].NetQty));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SaleQty  ", "0"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SaleReturnQty  ", "0"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransactionQuery.PrimaryKeyQueryIndex = index;
                        oTransactionQueryList.Add(oTransactionQuery);
                    }
                }
                #endregion

                #region Execute
                index = 1;
                // A single ExecuteNonQuery call receives every queued query in list order: the
                // header, then the stock-out lines, then the current-stock lines.
                ExecuteQuery.ExecuteNonQuery(oTransactionQueryList);
                // The result is looked up by the exact name "@PRID", which the header query
                // registers without the trailing space that most of its other parameter names
                // carry.
                int returnvalue = Convert.ToInt32(oTransactionQueryList[0].SQLParameters.GetParameterByName("@PRID").ParameterValue);
                return returnvalue;
                #endregion
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int Update(BOPurchaseReturn oBObj)
        {            
            TransactionQueryList oTransactionQueryList = new TransactionQueryList();

            TransactionQuery oTransactionQuery;

            int index = -1;

            try
            {
                #region Update PurchaseReturn
                oTransactionQuery = new TransactionQuery();
                oTransactionQuery.ProcedureName = "Pharmacy_UpdatePurchaseReturn";

                // This header query passes no PRDate, PurchaseID, VoucherKey, VoucherNo or Remark
                // parameter; only the fields listed here are sent.
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PRID", oBObj.PRID)); 
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@InvoiceDate ", DateTime.ParseExact(oBObj.InvoiceDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@BillNo ", oBObj.BillNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LedgerID ", oBObj.LedgerID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@StateID ", oBObj.StateID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SubTotal ", oBObj.SubTotal));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisPer ", oBObj.Disper));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisAmt ", oBObj.DisAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@GST ", oBObj.GST));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Freight ", oBObj.Freight));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Total ", oBObj.Total));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AdjAmt ", oBObj.AdjAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AdjType ", oBObj.AdjType));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@NetAmount ", oBObj.NetAmount));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID ", oBObj.SessionID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock ", oBObj.IsLock));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID ", oBObj.LoginID));

                oTransactionQueryList.Add(oTransactionQuery);
                #endregion
                #region  Delete Item
                oTransactionQuery = new TransactionQuery();
                // The delete is keyed only by @PRID and sits ahead of the inserts in the list, so
                // in list order it runs before any new stock-out row for this return is written.
                oTransactionQuery.ProcedureName = "Pharmacy_DeleteStockOut";
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PRID", oBObj.PRID));
                oTransactionQueryList.Add(oTransactionQuery);
                #endregion
                #region  Insert Item

                int ItemCount = oBObj.PurchaseItemList.Count;
                oBObj.PurchaseItemList.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.PurchaseItemList.Count; i++)
                {
                    // The PRID test does not change with i. A negative PRID skips every stock-out
                    // insert, while the current-stock updates below are still queued.
                    if (oBObj.PRID >= 0)
                    {
                        oTransactionQuery = new TransactionQuery();
                        oTransactionQuery.ProcedureName = "Pharmacy_InsertStockOut";

                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@StockOutID", 0));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TransID", oBObj.PRID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TransType", "PR"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.PurchaseItemList[i].ItemID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Batch", oBObj.PurchaseItemList[i].Batch));
                        // Expiry and manufacture strings are widened from a two-digit year to a
                        // four-digit year exactly as in Add, and a string with no slash throws
                        // here too.
                        string[] aString = oBObj.PurchaseItemList[i].ExpDate.Split('/');
                        if (aString[1].ToString().Length == 2)
                        {
                            aString[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + aString[1];
                        }
                        string ExpDate = "01/" + aString[0] + "/" + aString[1];
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(ExpDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        string[] aString1 = oBObj.PurchaseItemList[i].MfgDate.Split('/');
                        if (aString1[1].ToString().Length == 2)
                        {
                            aString1[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + aString1[1];
                        }
                        string MfgDate = "01/" + aString1[0] + "/" + aString1[1];
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(MfgDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.PurchaseItemList[i].Qty));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Deal", oBObj.PurchaseItemList[i].Deal));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Free", oBObj.PurchaseItemList[i].Free));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.PurchaseItemList[i].NetQty));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Rate", oBObj.PurchaseItemList[i].Rate));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Amount", oBObj.PurchaseItemList[i].Amount));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SGST", oBObj.PurchaseItemList[i].SGST));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@CGST", oBObj.PurchaseItemList[i].CGST));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@IGST", oBObj.PurchaseItemList[i].IGST));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SGSTAmt", oBObj.PurchaseItemList[i].SGSTAmt));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@CGSTAmt", oBObj.PurchaseItemList[i].CGSTAmt));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@IGSTAmt", oBObj.PurchaseItemList[i].IGSTAmt));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Total", oBObj.PurchaseItemList[i].Total));
                        int iTax;
                        // As in Add, IsTax follows the header GST total and is the same for every
                        // line.
                        if (oBObj.GST > 0) { iTax = 1; } else { iTax = 0; }
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsTax", iTax));
                        // Here @TaxType carries the header GST total as text in the current
                        // culture's format; for example, GST 36.50 is sent as "36.50". Add sends
                        // each line's own TaxType instead.
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TaxType", oBObj.GST.ToString()));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransactionQueryList.Add(oTransactionQuery);
                    }
                }

                #endregion
                #region Insert Current Stock
                index = 1;
                oBObj.PurchaseItemList.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.PurchaseItemList.Count; i++)
                {
                    if (oBObj.PurchaseItemList[i].ItemID > 0)
                    {
                        oTransactionQuery = new TransactionQuery();
                        // Stock is adjusted through Pharmacy_UpdateCurrentStock rather than
                        // inserted, and @PQty is sent as "0" rather than the empty string Add
                        // uses.
                        oTransactionQuery.ProcedureName = "Pharmacy_UpdateCurrentStock";

                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.PurchaseItemList[i].ItemID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Batch  ", oBObj.PurchaseItemList[i].Batch));
                        string[] aString = oBObj.PurchaseItemList[i].ExpDate.Split('/');
                        if (aString[1].ToString().Length == 2)
                        {
                            aString[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + aString[1];
                        }
                        string sMfgDate = "01/" + aString[0] + "/" + aString[1];
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(sMfgDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        string[] aString1 = oBObj.PurchaseItemList[i].MfgDate.Split('/');
                        if (aString[1].ToString().Length == 2)
                        {
                            aString[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + aString[1];
                        }
                        string sExpDate = "01/" + aString[0] + "/" + aString[1];
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(sExpDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Opening  ", "0"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@PQty  ", "0"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@PReturnQty  ", oBObj.PurchaseItemList[i].NetQty));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SaleQty  ", "0"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SaleReturnQty  ", "0"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransactionQuery.PrimaryKeyQueryIndex = index;
                        oTransactionQueryList.Add(oTransactionQuery);
                    }
                }
                #endregion

                #region Execute
                index = 1;
                // All queries queued above, from the header update to the last stock update, run
                // in one ExecuteNonQuery call in list order.
                ExecuteQuery.ExecuteNonQuery(oTransactionQueryList);
                int returnvalue = Convert.ToInt32(oTransactionQueryList[0].SQLParameters.GetParameterByName("@PRID").ParameterValue);
                return returnvalue;
                #endregion
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds a BOPurchase from a purchase order so that its lines can seed a return: table 0
        /// gives the company, date and ledger, and table 1 gives the lines. For each line, the item
        /// row and then its HSN row are fetched with separate queries to fill the code, name and
        /// GST rates, so an order with n lines costs up to 2n extra round trips. If table 0 is
        /// empty, a default BOPurchase is returned, never null.
        /// </summary>
        public BOPurchase GetPurchaseObject(int POID)
        {
            string sqlCommandText = "";

            DataSet oDataSet = new DataSet();

            BOPurchase Obj = new BOPurchase();

            ParameterList oParameters = new ParameterList();

            try
            {
                sqlCommandText = "Pharmacy_GetPurchaseByPOID";

                oParameters.Add(new SQLParameter("@POID", POID));
                oDataSet = ExecuteQuery.ExecuteDataSet(sqlCommandText, oParameters);

                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    Obj = new BOPurchase();
                    Obj.CompanyID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["CompanyID"]);
                    DateTime dtGetdate = Convert.ToDateTime(oDataSet.Tables[0].Rows[0]["PODate"].ToString());
                    // purchaseDate is written as "dd/MM/yyyy", the form Add and Update parse for
                    // header dates.
                    Obj.purchaseDate = dtGetdate.ToString("dd/MM/yyyy");
                    Obj.LedgerID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["LedgerId"]);
                    Obj.PurchaseItemList = new BOStockINList();
                    for (int i = 0; i < oDataSet.Tables[1].Rows.Count; i++)
                    {
                        BOStockIN oitem = new BOStockIN();

                        oitem.ItemID = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["ItemID"]);
                        string itmsql = "SELECT * from tbitem where ItemID=" + oitem.ItemID;

                        DataTable dtItem = Common.GlobalMethods.GetDataTableByQuery(itmsql);
                        // When no item row is found, HSN, rates, code, name, dates and batch keep
                        // BOStockIN's defaults; the quantity, rate and tax arithmetic below still
                        // runs on those values.
                        if (dtItem.Rows.Count > 0)
                        {
                            oitem.HSNID = Convert.ToInt32(dtItem.Rows[0]["HSNID"].ToString());
                            // HSNID is quoted as a string literal in this lookup. When no HSN row
                            // matches, the three rates keep their defaults.
                            itmsql = "SELECT * from tbhsnMaster where HSNID='" + oitem.HSNID + "'";

                            DataTable dtHSN = Common.GlobalMethods.GetDataTableByQuery(itmsql);
                            if (dtHSN.Rows.Count > 0)
                            {
                                oitem.HSN = dtHSN.Rows[0]["HSN"].ToString();
                                oitem.CGST = Convert.ToDecimal(dtHSN.Rows[0]["CGST"].ToString());
                                oitem.IGST = Convert.ToDecimal(dtHSN.Rows[0]["IGST"].ToString());
                                oitem.SGST = Convert.ToDecimal(dtHSN.Rows[0]["SGST"].ToString());
                            }
                            // Index records the line's position in table 1, counting from 0.
                            oitem.Index = i;
                            oitem.ItemID = Convert.ToInt32(dtItem.Rows[0]["ItemID"]);
                            oitem.ItemCode = dtItem.Rows[0]["ItemCode"].ToString();
                            oitem.ItemName = dtItem.Rows[0]["ItemName"].ToString();
                            // Both dates default to the current month in "MM/yy" form and the
                            // batch to an empty string. This is the short date form Add splits
                            // when the return is saved.
                            oitem.MfgDate = DateTime.Now.ToString("MM/yy");
                            oitem.ExpDate = DateTime.Now.ToString("MM/yy");
                            oitem.Batch = "";
                        }
                        // Quantity, deal, net quantity and rate are copied from the order line
                        // whether or not the item lookup succeeded; Free is not set here.
                        oitem.Qty = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["Qty"].ToString());
                        oitem.Deal = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["Deal"].ToString());
                        oitem.NetQty = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["NetQty"].ToString());
                        oitem.Rate = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["Rate"].ToString());
                        // Amount is taken from the order line's Total column, not computed from
                        // quantity and rate.
                        oitem.Amount = Convert.ToDecimal(oDataSet.Tables[1].Rows[i]["Total"]);
                        // Each tax amount is Amount times its percentage divided by 100. Total is
                        // the sum of the three tax amounts only, not Amount plus tax. For example,
                        // Amount 200 with CGST 6, SGST 6 and IGST 0 gives 12, 12 and 0, so Total
                        // is 24.
                        decimal CGSTAmount = oitem.Amount * oitem.CGST / 100; oitem.CGSTAmt = CGSTAmount;
                        decimal SGSTAmount = oitem.Amount * oitem.SGST / 100; oitem.SGSTAmt = SGSTAmount;
                        decimal IGSTAmount = oitem.Amount * oitem.IGST / 100; oitem.IGSTAmt = IGSTAmount;
                        oitem.Total = (CGSTAmount + SGSTAmount + IGSTAmount);

                        Obj.PurchaseItemList.Add(oitem);
                    }
                }
                return Obj;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
