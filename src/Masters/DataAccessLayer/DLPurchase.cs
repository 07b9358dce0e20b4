/*
 * Reads and saves pharmacy purchase records through stored procedures. It can list purchases in a
 * date range, load one purchase with its stock-in lines, fetch the next voucher number, prefill a
 * purchase from a purchase order and prepare lines for a purchase return. Add and Update build a
 * TransactionQueryList in a fixed order and hand the whole list to ExecuteQuery.ExecuteNonQuery in
 * one call: first the header query, then one stock-in query per item, then one current-stock query
 * per item. Item dates travel as "MM/yy" text in the business objects and become first-of-month
 * dates only when saved. Several methods take the session from Common.GlobalProperties.UserLogin
 * rather than from a parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System.Globalization;
using Common;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Holds no instance state. Each method builds its own parameters, runs its own procedure or
    /// query and returns new business objects. The only shared values are the static predicates
    /// below and the global login session read by some loaders.
    /// </summary>
    public class DLPurchase
    {

        /// <summary>
        /// Matches lines whose ItemID is zero or less. Add and Update pass it to RemoveAll, so
        /// those lines are taken out of the caller's own list and are never saved.
        /// </summary>
        static Predicate<BOStockIN> ByItemID = delegate(BOStockIN li) { return li.ItemID <= 0; };
        /// <summary>
        /// Applies the same ItemID &lt;= 0 test. Add uses it before its current-stock pass.
        /// </summary>
        static Predicate<BOStockIN> ByItemIDD = delegate(BOStockIN li) { return li.ItemID <= 0; };

        #region "Public Methods"

        //Get Purchase List

        public List<BOPurchase> GetObjectList(string FDate, string TDate, int SessionID)
        {
            string strProcedure = "";
            DataTableReader odrReader;

            List<BOPurchase> oPurchaseCollection = new List<BOPurchase>();
            BOPurchase oPurchaseObj = null;
            try
            {
                // The procedure is expected to return one row per purchase, with the columns read
                // below.
                strProcedure = "Pharmacy_GetPurchaseList";
                ParameterList oParams = new ParameterList();
                // FDate and TDate must match "dd/MM/yyyy" exactly. A day or month written without
                // its leading zero, or any other separator, makes ParseExact throw FormatException
                // before the procedure is called.
                oParams.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParams.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                // Unlike the single-purchase loaders, the session comes from the caller here, not
                // from the global login.
                oParams.Add(new SQLParameter("@SessionID", SessionID));
                odrReader = ExecuteQuery.ExecuteReader(strProcedure, oParams);

                // Builds one BOPurchase per row. When the date range matches nothing, the method
                // returns an empty list rather than null.
                while (odrReader.Read())
                {
                    oPurchaseObj = new BOPurchase();
                    oPurchaseObj.purchaseID = Convert.ToInt32(odrReader["PurchaseID"]);
                    oPurchaseObj.VoucherNo = odrReader["VoucherNo"].ToString();
                    // A NULL BillNo reads as DBNull, whose ToString is the empty string, so a
                    // missing bill number and an empty one both come back as the text "0".
                    oPurchaseObj.BillNo = odrReader["BillNo"].ToString() == "" ? "0" : odrReader["BillNo"].ToString();
                    // Amounts go through ToString and then Convert.ToDecimal, both in the current
                    // culture, so the round trip is consistent. A NULL amount becomes "" and
                    // throws FormatException, so the procedure must return non-null SubTotal,
                    // NetAmount and Total.
                    oPurchaseObj.SubTotal = Convert.ToDecimal(odrReader["SubTotal"].ToString());
                    oPurchaseObj.NetAmount = Convert.ToDecimal(odrReader["NetAmount"].ToString());
                    oPurchaseObj.Total = Convert.ToDecimal(odrReader["Total"].ToString());
                    // The CompanyType column is stored in CName.
                    oPurchaseObj.CName = odrReader["CompanyType"].ToString();
                    oPurchaseObj.VendorName = odrReader["VendorName"].ToString();
                    oPurchaseCollection.Add(oPurchaseObj);
                }
                // The reader is closed only after every row has been copied into the list.
                odrReader.Close();
                return oPurchaseCollection;
            }
            catch (Exception)
            {
                // Rethrows unchanged with the original stack trace, so callers see the database or
                // parse exception itself.
                throw;
            }

        }



        //Get Purchase By ID
        public BOPurchase GetObjectPurchaseByID(int PurchaseID)
        {
            string strProcedure = "";
            DataSet ds;
            // Starts with a fresh object, so a PurchaseID with no header row returns a BOPurchase
            // with default fields rather than null.
            BOPurchase oPurchaseObj = new BOPurchase();
            ParameterList oParams = new ParameterList();
            try
            {
                strProcedure = "Pharmacy_GetPurchaseByPurchaseID";
                oParams.Add(new SQLParameter("@PurchaseID", PurchaseID));
                // The session comes from the global login, so a user must be logged in before this
                // is called.
                oParams.Add(new SQLParameter("@SessionID", Common.GlobalProperties.UserLogin.SessionID));
                // Expects two result tables: table 0 holds the purchase header in its first row
                // and table 1 holds its item lines.
                ds = ExecuteQuery.ExecuteDataSet(strProcedure, oParams);


                // Only the first header row is read. Item lines are loaded only when a header
                // exists.
                if (ds.Tables[0].Rows.Count > 0)
                {

                    oPurchaseObj = new BOPurchase();
                    oPurchaseObj.purchaseID = Convert.ToInt32(ds.Tables[0].Rows[0]["PurchaseID"].ToString());
                    // Both dates are kept as the column value's ToString text, which follows the
                    // current culture's date format. Add and Update parse these fields strictly as
                    // dd/MM/yyyy.
                    oPurchaseObj.purchaseDate = ds.Tables[0].Rows[0]["PurchaseDate"].ToString();
                    oPurchaseObj.InvoiceDate = ds.Tables[0].Rows[0]["InvoiceDate"].ToString();
                    // Every numeric header field is converted from text, so a NULL in any of these
                    // columns throws FormatException and aborts the whole load.
                    oPurchaseObj.VoucherKey = Convert.ToInt32(ds.Tables[0].Rows[0]["VoucherKey"].ToString());
                    oPurchaseObj.VoucherNo = ds.Tables[0].Rows[0]["VoucherNo"].ToString();
                    oPurchaseObj.BillNo = ds.Tables[0].Rows[0]["BillNo"].ToString();
                    oPurchaseObj.LedgerID = Convert.ToInt32(ds.Tables[0].Rows[0]["LedgerID"].ToString());
                    oPurchaseObj.StateID = Convert.ToInt32(ds.Tables[0].Rows[0]["StateID"].ToString());
                    oPurchaseObj.SubTotal = Convert.ToDecimal(ds.Tables[0].Rows[0]["SubTotal"].ToString());
                    oPurchaseObj.Disper = Convert.ToDecimal(ds.Tables[0].Rows[0]["DisPer"].ToString());
                    oPurchaseObj.DisAmt = Convert.ToDecimal(ds.Tables[0].Rows[0]["DisAmt"].ToString());
                    oPurchaseObj.GST = Convert.ToDecimal(ds.Tables[0].Rows[0]["GST"].ToString());
                    oPurchaseObj.Freight = Convert.ToDecimal(ds.Tables[0].Rows[0]["Freight"].ToString());
                    oPurchaseObj.Total = Convert.ToDecimal(ds.Tables[0].Rows[0]["Total"].ToString());
                    oPurchaseObj.AdjAmt = Convert.ToDecimal(ds.Tables[0].Rows[0]["AdjAmt"].ToString());

                    oPurchaseObj.AdjType = Convert.ToInt32(ds.Tables[0].Rows[0]["AdjType"].ToString());
                    oPurchaseObj.NetAmount = Convert.ToDecimal(ds.Tables[0].Rows[0]["NetAmount"].ToString());
                    oPurchaseObj.CompanyID = Convert.ToInt32(ds.Tables[0].Rows[0]["CompanyID"].ToString());
                    oPurchaseObj.SessionID = Convert.ToInt32(ds.Tables[0].Rows[0]["SessionID"].ToString());
                    oPurchaseObj.IsLock = Convert.ToInt32(ds.Tables[0].Rows[0]["IsLock"].ToString());
                    oPurchaseObj.IsDeleted = Convert.ToInt32(ds.Tables[0].Rows[0]["IsDeleted"].ToString());

                    // Replaces any item list on the object with lines built only from table 1.
                    oPurchaseObj.PurchaseItemList = new BOStockINList();
                    for (int k = 0; k < ds.Tables[1].Rows.Count; k++)
                    {
                        BOStockIN oitem = new BOStockIN();
                        oitem.TransID = PurchaseID;
                        oitem.StockInID = Convert.ToInt32(ds.Tables[1].Rows[k]["StockInID"]);
                        oitem.TransID = Convert.ToInt32(ds.Tables[1].Rows[k]["TransID"]);
                        oitem.TransType = ds.Tables[1].Rows[k]["TransType"].ToString();
                        oitem.ItemID = Convert.ToInt32(ds.Tables[1].Rows[k]["ItemID"]);
                        oitem.Batch = ds.Tables[1].Rows[k]["Batch"].ToString();
                        oitem.ItemName = ds.Tables[1].Rows[k]["ItemName"].ToString();
                        oitem.ItemCode = ds.Tables[1].Rows[k]["ItemCode"].ToString();
                        oitem.HSN = ds.Tables[1].Rows[k]["HSN"].ToString();
                        oitem.HSNID = Convert.ToInt32(ds.Tables[1].Rows[k]["HSNID"]);
                        // Expiry and manufacturing dates are cut down to "MM/yy", the form Add and
                        // Update split on '/'. For example, a stored expiry in August 2029 becomes
                        // "08/29", and the day of the month is lost.
                        DateTime exp = Convert.ToDateTime(ds.Tables[1].Rows[k]["ExpDate"].ToString());
                        var exp1 = exp.ToString("MM/yy");
                        oitem.ExpDate = exp1;
                        DateTime mfg = Convert.ToDateTime(ds.Tables[1].Rows[k]["MfgDate"].ToString());
                        var mfg1 = mfg.ToString("MM/yy");
                        oitem.MfgDate = mfg1;
                        // Quantities are whole numbers, while Rate, Amount, the tax rates and tax
                        // amounts stay decimal.
                        oitem.Qty = Convert.ToInt32(ds.Tables[1].Rows[k]["Qty"]);
                        oitem.Deal = Convert.ToInt32(ds.Tables[1].Rows[k]["Deal"]);
                        oitem.Free = Convert.ToInt32(ds.Tables[1].Rows[k]["Free"]);
                        oitem.NetQty = Convert.ToInt32(ds.Tables[1].Rows[k]["NetQty"]);
                        oitem.Rate = Convert.ToDecimal(ds.Tables[1].Rows[k]["Rate"]);
                        oitem.Amount = Convert.ToDecimal(ds.Tables[1].Rows[k]["Amount"]);
                        oitem.SGST = Convert.ToDecimal(ds.Tables[1].Rows[k]["SGST"]);
                        oitem.CGST = Convert.ToDecimal(ds.Tables[1].Rows[k]["CGST"]);
                        oitem.IGST = Convert.ToDecimal(ds.Tables[1].Rows[k]["IGST"]);
                        oitem.SGSTAmt = Convert.ToDecimal(ds.Tables[1].Rows[k]["SGSTAmt"]);
                        oitem.CGSTAmt = Convert.ToDecimal(ds.Tables[1].Rows[k]["CGSTAmt"]);
                        oitem.IGSTAmt = Convert.ToDecimal(ds.Tables[1].Rows[k]["IGSTAmt"]);
                        oitem.Total = Convert.ToDecimal(ds.Tables[1].Rows[k]["Total"]);

                        // IsTax and TaxType are copied as stored, so a later Update sees the
                        // values written by the last save.
                        oitem.IsTax = Convert.ToInt32(ds.Tables[1].Rows[k]["IsTax"]);
                        oitem.TaxType = ds.Tables[1].Rows[k]["TaxType"].ToString();
                        oPurchaseObj.PurchaseItemList.Add(oitem);
                    }
                }
                return oPurchaseObj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first column of the last row the procedure produces, or "" when it returns
        /// no rows. The company and type come from the caller; the session comes from the global
        /// login.
        /// </summary>
        public string getPurchaseNo(int CompanyID, string Type)
        {
            DataTableReader odrReader;
            ParameterList oParams = new ParameterList();
            try
            {
                string strInvoiceNo = "";
                string strProcedure = "pharmacy_GetInvoiceNo";
                oParams.Add(new SQLParameter("@CompanyID", CompanyID));
                oParams.Add(new SQLParameter("@SessionID", Common.GlobalProperties.UserLogin.SessionID));
                // Type is passed straight through as @Type, and the procedure decides which number
                // series it selects.
                oParams.Add(new SQLParameter("@Type", Type));
                odrReader = ExecuteQuery.ExecuteReader(strProcedure, oParams);
                // If several rows come back, each overwrites strInvoiceNo, so only the last row's
                // value is returned.
                while (odrReader.Read())
                {
                    strInvoiceNo = odrReader[0].ToString();
                }
                return strInvoiceNo;


            }
            catch (Exception)
            {
                throw;
            }
        }


        //Add Purchase
        public int Add(BOPurchase oBObj)
        {
            // The position of each query in this list matters: the stock-in queries refer back to
            // the header by index 0, and the new id is read from element 0 after execution.
            TransactionQueryList oTransactionQueryList = new TransactionQueryList();
            TransactionQuery oTransQuery;
            int intPrimaryKeyQueryIndex = -1;
            try
            {


                //Insert Purchase Master
                oTransQuery = new TransactionQuery();
                // This is the header insert. Registering @PurchaseID in PrimaryKeyList marks it as
                // the key that the later stock-in queries link to, and the method reads it back
                // from this same query once the list has run.
                oTransQuery = new TransactionQuery();
                oTransQuery.ProcedureName = "Pharmacy_InsertPurchase";
                oTransQuery.SQLParameters.Add(new SQLParameter("@PurchaseID", oBObj.purchaseID));
                oTransQuery.PrimaryKeyList.Add(new Key("@PurchaseID"));
                // Index 0 is where the header query sits in the list once it is added below.
                intPrimaryKeyQueryIndex = 0;

                // Both header dates must be "dd/MM/yyyy" text. A bad value throws FormatException
                // here, while the queries are still only being built, so nothing has been sent to
                // the database yet.
                oTransQuery.SQLParameters.Add(new SQLParameter("@PurchaseDate ", DateTime.ParseExact(oBObj.purchaseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransQuery.SQLParameters.Add(new SQLParameter("@InvoiceDate ", DateTime.ParseExact(oBObj.InvoiceDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransQuery.SQLParameters.Add(new SQLParameter("@VoucherKey ", oBObj.VoucherKey));
                oTransQuery.SQLParameters.Add(new SQLParameter("@VoucherNo ", oBObj.VoucherNo));
                oTransQuery.SQLParameters.Add(new SQLParameter("@BillNo ", oBObj.BillNo));
                oTransQuery.SQLParameters.Add(new SQLParameter("@LedgerID ", oBObj.LedgerID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@StateID ", oBObj.StateID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@SubTotal ", oBObj.SubTotal));
                oTransQuery.SQLParameters.Add(new SQLParameter("@DisPer ", oBObj.Disper));
                oTransQuery.SQLParameters.Add(new SQLParameter("@DisAmt ", oBObj.DisAmt));
                oTransQuery.SQLParameters.Add(new SQLParameter("@GST ", oBObj.GST));
                oTransQuery.SQLParameters.Add(new SQLParameter("@Freight ", oBObj.Freight));
                oTransQuery.SQLParameters.Add(new SQLParameter("@Total ", oBObj.Total));
                oTransQuery.SQLParameters.Add(new SQLParameter("@AdjAmt ", oBObj.AdjAmt));
                oTransQuery.SQLParameters.Add(new SQLParameter("@AdjType ", oBObj.AdjType));
                oTransQuery.SQLParameters.Add(new SQLParameter("@NetAmount ", oBObj.NetAmount));
                oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID ", oBObj.SessionID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@IsLock ", oBObj.IsLock));
                oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID ", oBObj.LoginID));




                // Adding the header first is what makes it element 0, the index the line queries
                // and the final read depend on.
                oTransactionQueryList.Add(oTransQuery);




                // This changes the caller's BOPurchase. After the call, its item list no longer
                // holds lines with ItemID zero or less.
                oBObj.PurchaseItemList.RemoveAll(ByItemID);
                //Insert Purchase Detail
                for (int i = 0; i < oBObj.PurchaseItemList.Count; i++)
                {
                    // The test is on the header's purchaseID, not the line. A negative purchaseID
                    // queues no stock-in rows, while zero or more queues one row per remaining
                    // line.
                    if (oBObj.purchaseID >= 0)
                    {
                        oTransQuery = new TransactionQuery();
                        oTransQuery.ProcedureName = "Pharmacy_InsertStockIn";

                        //Add data in stock
                        oTransQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        // TransID is sent as 0 and paired through ForeignKeyList with the header's
                        // @PurchaseID. PrimaryKeyQueryIndex then points at the header query, which
                        // is how each line is tied to the new purchase.
                        oTransQuery.SQLParameters.Add(new SQLParameter("@TransID", 0));
                        oTransQuery.ForeignKeyList.Add(new ForeignKey("@TransID", "@PurchaseID"));
                        oTransQuery.PrimaryKeyQueryIndex = intPrimaryKeyQueryIndex;
                        // "P" marks purchase stock-in rows. PRExist counts against rows of this
                        // type and subtracts returns stored as "PR".
                        oTransQuery.SQLParameters.Add(new SQLParameter("@TransType", "P"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.PurchaseItemList[i].ItemID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Batch", oBObj.PurchaseItemList[i].Batch));
                        // Expects "MM/yy" or "MM/yyyy". A two-digit year gets the first two digits
                        // of the current year prefixed. For example, "08/29" run in the 2000s
                        // becomes "01/08/2029" and parses to the first of that month. Text without
                        // '/' throws IndexOutOfRangeException at Exp[1]. A one-digit month such as
                        // "8/29" produces "01/8/2029", which fails ParseExact because MM needs two
                        // digits.
                        string[] Exp = oBObj.PurchaseItemList[i].ExpDate.Split('/');
                        if (Exp[1].ToString().Length == 2)
                        {
                            // The century comes from the clock when the save runs, not from the
                            // stored data.
                            Exp[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Exp[1];
                        }
                        var exp = "01" + "/" + Exp[0] + "/" + Exp[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(exp, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        //Mfg Date
                        string[] Mfg = oBObj.PurchaseItemList[i].MfgDate.Split('/');
                        if (Mfg[1].ToString().Length == 2)
                        {
                            Mfg[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mfg[1];
                        }
                        var mfg = "01" + "/" + Mfg[0] + "/" + Mfg[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(mfg, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        // Quantities and amounts are sent exactly as the line holds them. NetQty,
                        // Amount and the tax amounts are not recomputed here.
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.PurchaseItemList[i].Qty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Deal", oBObj.PurchaseItemList[i].Deal));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Free", oBObj.PurchaseItemList[i].Free));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.PurchaseItemList[i].NetQty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Rate", oBObj.PurchaseItemList[i].Rate));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Amount", oBObj.PurchaseItemList[i].Amount));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SGST", oBObj.PurchaseItemList[i].SGST));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CGST", oBObj.PurchaseItemList[i].CGST));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@IGST", oBObj.PurchaseItemList[i].IGST));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SGSTAmt", oBObj.PurchaseItemList[i].SGSTAmt));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CGSTAmt", oBObj.PurchaseItemList[i].CGSTAmt));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@IGSTAmt", oBObj.PurchaseItemList[i].IGSTAmt));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Total", oBObj.PurchaseItemList[i].Total));
                        // IsTax is decided by the header, not the line: it is 1 for every line
                        // when the purchase GST is above zero, and 0 otherwise.
                        int IsTax = 0;
                        if (oBObj.GST > 0)
                        {
                            IsTax = 1;
                        }
                        else
                            IsTax = 0;
                        oTransQuery.SQLParameters.Add(new SQLParameter("@IsTax", IsTax));
                        // A null TaxType is sent as the empty string.
                        oTransQuery.SQLParameters.Add(new SQLParameter("@TaxType", oBObj.PurchaseItemList[i].TaxType == null ? "" : oBObj.PurchaseItemList[i].TaxType));

                        oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransactionQueryList.Add(oTransQuery);




                    }
                }
                // The current-stock queries below record PrimaryKeyQueryIndex 1, which is the list
                // position of the first stock-in query when at least one line was queued.
                intPrimaryKeyQueryIndex = 1;
                // Applies the same ItemID test again, so the current-stock pass works over the
                // same lines as the stock-in pass.
                oBObj.PurchaseItemList.RemoveAll(ByItemIDD);
                for (int k = 0; k < oBObj.PurchaseItemList.Count; k++)
                {
                    if (oBObj.PurchaseItemList[k].ItemID > 0)
                    {
                        oTransQuery = new TransactionQuery();
                        // Queues one current-stock row per line, keyed by item, company, batch and
                        // the two dates. NetQty goes in as the purchased quantity.
                        oTransQuery.ProcedureName = "Pharmacy_InsertCurrentStock";
                        oTransQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.PurchaseItemList[k].ItemID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Batch  ", oBObj.PurchaseItemList[k].Batch));
                        string[] Mfg = oBObj.PurchaseItemList[k].MfgDate.Split('/');
                        if (Mfg[1].ToString().Length == 2)
                        {
                            Mfg[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mfg[1];
                        }
                        var mfg = "01" + "/" + Mfg[0] + "/" + Mfg[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(mfg, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        string[] Exp = oBObj.PurchaseItemList[k].ExpDate.Split('/');
                        if (Exp[1].ToString().Length == 2)
                        {
                            Exp[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Exp[1];
                        }
                        var exp = "01" + "/" + Exp[0] + "/" + Exp[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(exp, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        // The opening, return and sale counters are sent as the text "0", so only
                        // @PQty carries this purchase's quantity.
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Opening  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@PQty  ", oBObj.PurchaseItemList[k].NetQty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@PReturnQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SaleQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SaleReturnQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransQuery.PrimaryKeyQueryIndex = intPrimaryKeyQueryIndex;
                        oTransactionQueryList.Add(oTransQuery);
                    }

                }


                intPrimaryKeyQueryIndex = 1;
                //Execute querries
                ExecuteQuery.ExecuteNonQuery(oTransactionQueryList);

                // This runs only after ExecuteNonQuery has sent every queued query in list order,
                // header first. The return value is whatever @PurchaseID holds on the header query
                // afterwards.
                int i1 = Convert.ToInt32(oTransactionQueryList[0].SQLParameters.GetParameterByName("@PurchaseID").ParameterValue);
                int iRes = i1;
                return iRes;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //Update Purchase
        public int Update(BOPurchase oBObj)
        {
            // Update replaces the purchase's stock-in lines rather than editing them one by one.
            // The query order is: header update, delete of the old lines, inserts for the current
            // lines, then current-stock updates.
            TransactionQueryList oTransactionQueryList = new TransactionQueryList();
            TransactionQuery oTransQuery;
            int intPrimaryKeyQueryIndex = -1;
            try
            {
                //Update Purchase Master

                oTransQuery = new TransactionQuery();
                // The header is updated by its existing purchaseID. VoucherKey and VoucherNo are
                // not sent, so this save does not pass new voucher values.
                oTransQuery.ProcedureName = "Pharmacy_UpdatePurchase";
                oTransQuery.SQLParameters.Add(new SQLParameter("@PurchaseID", oBObj.purchaseID));
                // The same strict dd/MM/yyyy parsing as Add applies. A header date in any other
                // form throws here, before any query runs.
                oTransQuery.SQLParameters.Add(new SQLParameter("@PurchaseDate ", DateTime.ParseExact(oBObj.purchaseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransQuery.SQLParameters.Add(new SQLParameter("@InvoiceDate ", DateTime.ParseExact(oBObj.InvoiceDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransQuery.SQLParameters.Add(new SQLParameter("@BillNo ", oBObj.BillNo));
                oTransQuery.SQLParameters.Add(new SQLParameter("@LedgerID ", oBObj.LedgerID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@StateID ", oBObj.StateID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@SubTotal ", oBObj.SubTotal));
                oTransQuery.SQLParameters.Add(new SQLParameter("@DisPer ", oBObj.Disper));
                oTransQuery.SQLParameters.Add(new SQLParameter("@DisAmt ", oBObj.DisAmt));
                oTransQuery.SQLParameters.Add(new SQLParameter("@GST ", oBObj.GST));
                oTransQuery.SQLParameters.Add(new SQLParameter("@Freight ", oBObj.Freight));
                oTransQuery.SQLParameters.Add(new SQLParameter("@Total ", oBObj.Total));
                oTransQuery.SQLParameters.Add(new SQLParameter("@AdjAmt ", oBObj.AdjAmt));
                oTransQuery.SQLParameters.Add(new SQLParameter("@AdjType ", oBObj.AdjType));
                oTransQuery.SQLParameters.Add(new SQLParameter("@NetAmount ", oBObj.NetAmount));
                oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID ", oBObj.SessionID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@IsLock ", oBObj.IsLock));
                oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID ", oBObj.LoginID));
                oTransactionQueryList.Add(oTransQuery);



                //Delete stock in detail
                oTransQuery = new TransactionQuery();
                // All existing stock-in rows for this purchase are deleted before the current
                // lines are inserted. The item list must therefore hold every line to keep; a line
                // left out of it disappears from the purchase.
                oTransQuery.ProcedureName = "Pharmacy_DeleteStockIN";
                oTransQuery.SQLParameters.Add(new SQLParameter("@PurchaseID", oBObj.purchaseID));
                oTransactionQueryList.Add(oTransQuery);


                //Insert Purchase Detail
                oBObj.PurchaseItemList.RemoveAll(ByItemID);
                for (int i = 0; i < oBObj.PurchaseItemList.Count; i++)
                {

                    // As in Add, lines are queued only when the header purchaseID is zero or more.
                    if (oBObj.purchaseID >= 0)
                    {
                        oTransQuery = new TransactionQuery();
                        oTransQuery.ProcedureName = "Pharmacy_InsertStockIn";

                        //Add data in stock
                        oTransQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        // The purchase already exists, so TransID is set directly to its id, with
                        // no foreign-key link to another query.
                        oTransQuery.SQLParameters.Add(new SQLParameter("@TransID", oBObj.purchaseID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@TransType", "P"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.PurchaseItemList[i].ItemID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Batch", oBObj.PurchaseItemList[i].Batch));
                        //Exp Date
                        string[] Exp = oBObj.PurchaseItemList[i].ExpDate.Split('/');
                        if (Exp[1].ToString().Length == 2)
                        {
                            Exp[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Exp[1];
                        }
                        var exp = "01" + "/" + Exp[0] + "/" + Exp[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(exp, "dd/MM/yyyy", CultureInfo.InvariantCulture)));

                        //Mfg Date
                        string[] Mfg = oBObj.PurchaseItemList[i].MfgDate.Split('/');
                        if (Mfg[1].ToString().Length == 2)
                        {
                            Mfg[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mfg[1];
                        }
                        var mfg = "01" + "/" + Mfg[0] + "/" + Mfg[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(mfg, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.PurchaseItemList[i].Qty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Deal", oBObj.PurchaseItemList[i].Deal));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Free", oBObj.PurchaseItemList[i].Free));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.PurchaseItemList[i].NetQty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Rate", oBObj.PurchaseItemList[i].Rate));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Amount", oBObj.PurchaseItemList[i].Amount));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SGST", oBObj.PurchaseItemList[i].SGST));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CGST", oBObj.PurchaseItemList[i].CGST));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@IGST", oBObj.PurchaseItemList[i].IGST));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SGSTAmt", oBObj.PurchaseItemList[i].SGSTAmt));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CGSTAmt", oBObj.PurchaseItemList[i].CGSTAmt));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@IGSTAmt", oBObj.PurchaseItemList[i].IGSTAmt));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Total", oBObj.PurchaseItemList[i].Total));

                        // IsTax again follows the header GST: 1 for every line when GST is above
                        // zero.
                        int IsTax = 0;
                        if (oBObj.GST > 0)
                        {
                            IsTax = 1;
                        }
                        else
                            IsTax = 0;
                        oTransQuery.SQLParameters.Add(new SQLParameter("@IsTax", IsTax));
                        // TaxType is the header GST formatted as text, so GST 18.5 is sent as
                        // "18.5". Add sends the line's own TaxType instead.
                        oTransQuery.SQLParameters.Add(new SQLParameter("@TaxType", oBObj.GST.ToString()));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransactionQueryList.Add(oTransQuery);


                    }
                }
                intPrimaryKeyQueryIndex = 1;
                // Removes any lines with ItemID zero or less again before the current-stock pass.
                oBObj.PurchaseItemList.RemoveAll(ByItemID);
                for (int k = 0; k < oBObj.PurchaseItemList.Count; k++)
                {
                    if (oBObj.PurchaseItemList[k].ItemID > 0)
                    {
                        oTransQuery = new TransactionQuery();
                        // Queues one current-stock update per line, carrying the line's NetQty as
                        // @PQty and zero for the other counters.
                        oTransQuery.ProcedureName = "Pharmacy_UpdateCurrentStock";
                        oTransQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.PurchaseItemList[k].ItemID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Batch  ", oBObj.PurchaseItemList[k].Batch));
                        // The manufacturing and expiry dates need the same "MM/yy" or "MM/yyyy"
                        // input as the stock-in rows above.
                        string[] Mfg = oBObj.PurchaseItemList[k].MfgDate.Split('/');
                        if (Mfg[1].ToString().Length == 2)
                        {
                            Mfg[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mfg[1];
                        }
                        var mfg = "01" + "/" + Mfg[0] + "/" + Mfg[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(mfg, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        string[] Exp = oBObj.PurchaseItemList[k].ExpDate.Split('/');
                        if (Exp[1].ToString().Length == 2)
                        {
                            Exp[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Exp[1];
                        }
                        var exp = "01" + "/" + Exp[0] + "/" + Exp[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(exp, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Opening  ", "0"));

                        oTransQuery.SQLParameters.Add(new SQLParameter("@PQty  ", oBObj.PurchaseItemList[k].NetQty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@PReturnQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SaleQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SaleReturnQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransQuery.PrimaryKeyQueryIndex = intPrimaryKeyQueryIndex;
                        oTransactionQueryList.Add(oTransQuery);
                    }
                }
                intPrimaryKeyQueryIndex = 1;


                //Execute querries
                ExecuteQuery.ExecuteNonQuery(oTransactionQueryList);


                // Reads @PurchaseID from the header query after the whole list has run and returns
                // it to the caller.
                int i1 = Convert.ToInt32(oTransactionQueryList[0].SQLParameters.GetParameterByName("@PurchaseID").ParameterValue);
                int iRes = i1;
                return iRes;
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// Builds an unsaved purchase from a purchase order: the company, vendor ledger and date
        /// from the order header, and one line per order item with tax rates looked up from the
        /// item's HSN record.
        /// </summary>
        public BOPurchase GetPurchaseObject(int POID)
        {
            string strProcedure = "";
            DataSet ds;
            BOPurchase oPurchaseObj = new BOPurchase();
            ParameterList oParams = new ParameterList();
            try
            {
                strProcedure = "Pharmacy_GetPurchaseByPOID";
                oParams.Add(new SQLParameter("@POID", POID));
                // Expects table 0 to hold the order header and table 1 to hold the order lines.
                // With no header row, a default BOPurchase is returned.
                ds = ExecuteQuery.ExecuteDataSet(strProcedure, oParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    oPurchaseObj = new BOPurchase();
                    oPurchaseObj.CompanyID = Convert.ToInt32(ds.Tables[0].Rows[0]["CompanyID"]);
                    DateTime billDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["PODate"].ToString());
                    // The order date is rewritten as dd/MM/yyyy, the form Add parses when this
                    // purchase is saved.
                    oPurchaseObj.purchaseDate = billDate.ToString("dd/MM/yyyy");
                    // The LedgerId read here is used below as the VendorID in the vendor state
                    // lookup.
                    oPurchaseObj.LedgerID = Convert.ToInt32(ds.Tables[0].Rows[0]["LedgerId"]);
                    oPurchaseObj.PurchaseItemList = new BOStockINList();
                    for (int k = 0; k < ds.Tables[1].Rows.Count; k++)
                    {
                        BOStockIN oitem = new BOStockIN();
                        oitem.ItemID = Convert.ToInt32(ds.Tables[1].Rows[k]["ItemID"]);
                        // Each line runs separate lookups: the item row by ItemID, then its HSN
                        // row by HSNID. The query text is built by joining the integer ids into
                        // the SQL.
                        string sql = "SELECT * from tbitem where ItemID=" + oitem.ItemID;
                        DataTable dre = Common.GlobalMethods.GetDataTableByQuery(sql);
                        // When the item is not found, the line keeps default name, code, tax rates
                        // and dates, but still receives the quantities and amounts below.
                        if (dre.Rows.Count > 0)
                        {
                            oitem.HSNID = Convert.ToInt32(dre.Rows[0]["HSNID"].ToString());
                            sql = "SELECT * from tbhsnMaster where HSNID='" + oitem.HSNID + "'";
                            DataTable dre1 = Common.GlobalMethods.GetDataTableByQuery(sql);
                            if (dre1.Rows.Count > 0)
                            {
                                // Chooses the tax split by comparing the owner's State with the
                                // vendor's StateID as integers. Different states, for example 27
                                // against 29, take only the HSN IGST rate; the same state takes
                                // CGST plus SGST. If either lookup returns text that is not an
                                // integer, Convert.ToInt32 throws.
                                string OwnerCity = Common.GlobalMethods.GetColumnValue("tbOwner", "State", "");
                                string VenCity = Common.GlobalMethods.GetColumnValue("tbVendor", "StateID", "VendorID=" + oPurchaseObj.LedgerID);
                                oitem.HSN = dre1.Rows[0]["HSN"].ToString();
                                if (Convert.ToInt32(OwnerCity) != Convert.ToInt32(VenCity))
                                    oitem.IGST = Convert.ToDecimal(dre1.Rows[0]["IGST"].ToString());
                                else
                                {
                                    oitem.CGST = Convert.ToDecimal(dre1.Rows[0]["CGST"].ToString());
                                    oitem.SGST = Convert.ToDecimal(dre1.Rows[0]["SGST"].ToString());
                                }
                            }
                            // Index records the line's position among the order lines.
                            oitem.Index = k;
                            oitem.ItemID = Convert.ToInt32(dre.Rows[0]["ItemID"]);
                            oitem.ItemCode = dre.Rows[0]["ItemCode"].ToString();
                            oitem.ItemName = dre.Rows[0]["ItemName"].ToString();

                            // Manufacturing and expiry dates start as the current month in
                            // "MM/yy", and Batch starts empty, since the order carries none of
                            // these.
                            oitem.MfgDate = DateTime.Now.ToString("MM/yy");

                            oitem.ExpDate = DateTime.Now.ToString("MM/yy");

                            oitem.Batch = "";
                        }
                        // Quantities and rate come from the order line whatever the item lookups
                        // found.
                        oitem.Qty = Convert.ToInt32(ds.Tables[1].Rows[k]["Qty"].ToString());
                        oitem.Deal = Convert.ToInt32(ds.Tables[1].Rows[k]["Deal"].ToString());
                        oitem.NetQty = Convert.ToInt32(ds.Tables[1].Rows[k]["NetQty"].ToString());
                        oitem.Rate = Convert.ToDecimal(ds.Tables[1].Rows[k]["Rate"].ToString());
                        // Amount takes the order line's Total column.
                        oitem.Amount = Convert.ToDecimal(ds.Tables[1].Rows[k]["Total"]);
                        // Each tax amount is Amount times its rate divided by 100. For example,
                        // Amount 1000 with CGST 6 and SGST 6 gives 60 and 60, with IGST 0. Total
                        // is the sum of the three tax amounts, 120 here.
                        decimal CGSTAmt = (oitem.Amount * oitem.CGST) / 100;
                        oitem.CGSTAmt = CGSTAmt;
                        decimal SGSTAmt = (oitem.Amount * oitem.SGST) / 100;
                        oitem.SGSTAmt = SGSTAmt;
                        decimal IGSTAmt = (oitem.Amount * oitem.IGST) / 100;
                        oitem.IGSTAmt = IGSTAmt;
                        oitem.Total = CGSTAmt + SGSTAmt + IGSTAmt;
                        oPurchaseObj.PurchaseItemList.Add(oitem);
                    }
                }
                return oPurchaseObj;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Loads a purchase through the same procedure as GetObjectPurchaseByID and maps the header
        /// the same way. It prepares the lines as a starting point for a return: item identity,
        /// batch, dates and rates are kept, while quantities and amounts start at zero.
        /// </summary>
        public BOPurchase GetObjectPurchaseReturnByID(int PurchaseID)
        {
            string strProcedure = "";
            DataSet ds;
            BOPurchase oPurchaseObj = new BOPurchase();
            ParameterList oParams = new ParameterList();
            try
            {
                strProcedure = "Pharmacy_GetPurchaseByPurchaseID";
                oParams.Add(new SQLParameter("@PurchaseID", PurchaseID));
                // The session comes from the global login, as in GetObjectPurchaseByID.
                oParams.Add(new SQLParameter("@SessionID", Common.GlobalProperties.UserLogin.SessionID));
                ds = ExecuteQuery.ExecuteDataSet(strProcedure, oParams);

                // Only the first header row is used. With no header, a fresh BOPurchase is
                // returned.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow drMaster = ds.Tables[0].Rows[0];
                    oPurchaseObj = new BOPurchase();
                    oPurchaseObj.purchaseID = Convert.ToInt32(drMaster["PurchaseID"].ToString());
                    oPurchaseObj.purchaseDate = drMaster["PurchaseDate"].ToString();
                    oPurchaseObj.InvoiceDate = drMaster["InvoiceDate"].ToString();
                    oPurchaseObj.VoucherKey = Convert.ToInt32(drMaster["VoucherKey"].ToString());
                    oPurchaseObj.VoucherNo = drMaster["VoucherNo"].ToString();
                    oPurchaseObj.BillNo = drMaster["BillNo"].ToString();
                    oPurchaseObj.LedgerID = Convert.ToInt32(drMaster["LedgerID"].ToString());
                    oPurchaseObj.StateID = Convert.ToInt32(drMaster["StateID"].ToString());
                    oPurchaseObj.SubTotal = Convert.ToDecimal(drMaster["SubTotal"].ToString());
                    oPurchaseObj.Disper = Convert.ToDecimal(drMaster["DisPer"].ToString());
                    oPurchaseObj.DisAmt = Convert.ToDecimal(drMaster["DisAmt"].ToString());
                    oPurchaseObj.GST = Convert.ToDecimal(drMaster["GST"].ToString());
                    oPurchaseObj.Freight = Convert.ToDecimal(drMaster["Freight"].ToString());
                    oPurchaseObj.Total = Convert.ToDecimal(drMaster["Total"].ToString());
                    oPurchaseObj.AdjAmt = Convert.ToDecimal(drMaster["AdjAmt"].ToString());

                    oPurchaseObj.AdjType = Convert.ToInt32(drMaster["AdjType"].ToString());
                    oPurchaseObj.NetAmount = Convert.ToDecimal(drMaster["NetAmount"].ToString());
                    oPurchaseObj.CompanyID = Convert.ToInt32(drMaster["CompanyID"].ToString());
                    oPurchaseObj.SessionID = Convert.ToInt32(drMaster["SessionID"].ToString());
                    oPurchaseObj.IsLock = Convert.ToInt32(drMaster["IsLock"].ToString());
                    oPurchaseObj.IsDeleted = Convert.ToInt32(drMaster["IsDeleted"].ToString());

                    oPurchaseObj.PurchaseItemList = new BOStockINList();
                    foreach (DataRow drItem in ds.Tables[1].Rows)
                    {
                        BOStockIN oitem = new BOStockIN();
                        oitem.TransID = PurchaseID;
                        oitem.StockInID = Convert.ToInt32(drItem["StockInID"]);
                        oitem.TransID = Convert.ToInt32(drItem["TransID"]);
                        oitem.TransType = drItem["TransType"].ToString();
                        oitem.ItemID = Convert.ToInt32(drItem["ItemID"]);
                        oitem.Batch = drItem["Batch"].ToString();
                        oitem.ItemName = drItem["ItemName"].ToString();
                        oitem.ItemCode = drItem["ItemCode"].ToString();
                        oitem.HSN = drItem["HSN"].ToString();
                        // Dates are cut to "MM/yy" so the lines carry them in the form the save
                        // paths split.
                        oitem.ExpDate = Convert.ToDateTime(drItem["ExpDate"].ToString()).ToString("MM/yy");
                        oitem.MfgDate = Convert.ToDateTime(drItem["MfgDate"].ToString()).ToString("MM/yy");
                        PRExist(oPurchaseObj.purchaseID, oitem.ItemID, oitem.Batch, "");

                        //Return quantities and amounts start empty
                        oitem.Qty = 0;
                        oitem.Deal = 0;
                        // Free is the only quantity copied from the purchase line instead of being
                        // zeroed.
                        oitem.Free = Convert.ToInt32(drItem["Free"]);
                        oitem.NetQty = 0;
                        // The rate and the three tax rates are kept from the purchase line, while
                        // every amount field stays at zero.
                        oitem.Rate = Convert.ToDecimal(drItem["Rate"]);
                        oitem.Amount = 0;
                        oitem.SGST = Convert.ToDecimal(drItem["SGST"]);
                        oitem.CGST = Convert.ToDecimal(drItem["CGST"]);
                        oitem.IGST = Convert.ToDecimal(drItem["IGST"]);
                        oitem.SGSTAmt = 0;
                        oitem.CGSTAmt = 0;
                        oitem.IGSTAmt = 0;
                        oitem.Total = 0;

                        oitem.IsTax = Convert.ToInt32(drItem["IsTax"]);
                        oitem.TaxType = drItem["TaxType"].ToString();
                        oPurchaseObj.PurchaseItemList.Add(oitem);
                    }
                }
                return oPurchaseObj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns, as text, how much of one purchased item batch is left after earlier purchase
        /// returns. It takes the purchase's "P" stock-in NetQty for that item and batch and
        /// subtracts the summed NetQty of "PR" stock-out rows that belong to returns of the same
        /// purchase. For example, 100 bought with returns of 30 and 20 gives "50".
        /// </summary>
        public string PRExist(int PurchaseID, int itemid, string batch, string Qty)
        {
            // A null batch becomes "", and single quotes are doubled, so a batch such as O'1 stays
            // inside the quoted SQL literal.
            string safeBatch = (batch ?? "").Replace("'", "''");
            // isnull(sum(NetQty),0) makes a purchase with no returns yield "0" rather than an
            // empty value.
            string retQty = GlobalMethods.GetColumnValue("tbstockout", "isnull(sum(NetQty),0)", " transid IN (select PRID from tbpurchasereturn where PurchaseID=" + PurchaseID + ") and transtype='PR' and itemid=" + itemid + " and batch='" + safeBatch + "'");
            // Reads the netqty column of the matching stock-in row; the filter picks rows of the
            // given purchase with type "P", this item and this batch.
            string QtyAvlb = GlobalMethods.GetColumnValue("tbstockin", "netqty", "  transid IN (select PurchaseID from tbpurchase where PurchaseID=" + PurchaseID + ") and transtype='P' and itemid=" + itemid + " and batch='" + safeBatch + "'");
            // Both values are converted with Convert.ToInt32, so a non-numeric result from either
            // lookup throws FormatException.
            Qty = (Convert.ToInt32(QtyAvlb) - Convert.ToInt32(retQty)).ToString();
            return Qty;
        }
        #endregion
    }
}
