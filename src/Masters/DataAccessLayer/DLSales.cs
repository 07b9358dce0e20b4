/*
 * Reads and writes pharmacy sales through stored procedures and a few inline SQL lookups, and maps
 * result rows onto BOSales headers that carry BOStockOut line lists. The read methods return a
 * DataTable, a list filled from a reader, or a DataSet in which table 0 is the header and table 1
 * holds the lines. Add and Update build an ordered TransactionQueryList and send it in one
 * ExecuteNonQuery call: the header query comes first, then one stock-out query per line, then one
 * current-stock query per line. After that call they read @SalesID back from the header query.
 * Header dates travel as "dd/MM/yyyy" strings and line expiry and manufacture dates as "MM/yy"
 * strings, which the read methods produce and the write methods parse. GetSalesObject and
 * GetPresObject prefill a new sale from another record and choose IGST, or CGST plus SGST, for
 * each line by comparing two state IDs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Holds no fields, so each call builds its own parameter lists and one instance can serve any
    /// number of calls. Every catch block only rethrows with a bare throw, so database and
    /// conversion exceptions reach the caller with their original stack trace.
    /// </summary>
    public class DLSales
    {
        /// <summary>
        /// Passes CompanyID and the All flag, which defaults to 0, to
        /// usp_MASTERS_GetItemListinSales. The DataTable comes back exactly as the procedure shapes
        /// it, with no column mapping, so callers depend on the procedure's column names.
        /// </summary>
        public DataTable GetItemList(int CompanyID, int All = 0)
        {
            string ProcedureName = "";
            DataTable dataTable = null;
            ParameterList parameterList = new ParameterList();
            try
            {
                ProcedureName = "usp_MASTERS_GetItemListinSales";
                parameterList.Add(new SQLParameter("@ALL", All));
                parameterList.Add(new SQLParameter("@CompanyID", CompanyID));
                dataTable = ExecuteQuery.ExecuteDataTable(ProcedureName, parameterList);
                return dataTable;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataTable GetBatchList(int ItemId, string Batch)
        {
            string ProcedureName = "";
            DataTable dataTable = null;
            ParameterList parameterList = new ParameterList();
            try
            {
                ProcedureName = "Paharmacy_Btach_GetDetail";
                parameterList.Add(new SQLParameter("@ItemID", ItemId));
                parameterList.Add(new SQLParameter("@Batch", Batch));
                // Any Batch other than the empty string sends "Check", and that includes null,
                // because null != "" is true. Only "" sends "Get", so callers that want every
                // batch must pass an empty string, not null.
                if(Batch!="")
                {
                    parameterList.Add(new SQLParameter("@Type", "Check"));
                }
                else
                {
                    parameterList.Add(new SQLParameter("@Type", "Get"));
                }
                dataTable = ExecuteQuery.ExecuteDataTable(ProcedureName, parameterList);
                return dataTable;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists sales between two dates for one session. FDate and TDate must match "dd/MM/yyyy"
        /// exactly under the invariant culture. Any other shape throws FormatException before the
        /// procedure is called.
        /// </summary>
        public List<BOSales> GetObjectList(String FDate,String TDate,int SessionID)
        {
            string ProcedureName = "";
            List<BOSales> ObjectList = new List<BOSales>();
            BOSales oBObj = null;
            try
            {
                DataTableReader dtr;
                ProcedureName = "Pharmacy_Sales_GetSalesList";
                ParameterList parameterList = new ParameterList();
                parameterList.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                parameterList.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                parameterList.Add(new SQLParameter("@SessionID", SessionID));
                dtr = ExecuteQuery.ExecuteReader(ProcedureName,parameterList);
                // Each reader row becomes one BOSales with just five summary fields set; every
                // other property keeps its default, so use GetObjectSalesByID when a full sale
                // with lines is needed.
                while (dtr.Read())
                {
                    int count = 0;
                    oBObj = new BOSales();
                    oBObj.SalesID = Convert.ToInt32(dtr["SalesID"]);
                    oBObj.VoucherNo = dtr["VoucherNo"].ToString();
                    // The decimal columns go through ToString before conversion, so a NULL value
                    // becomes "" and Convert.ToDecimal throws FormatException for the whole list.
                    oBObj.SubTotal = Convert.ToDecimal(dtr["SubTotal"].ToString());
                    oBObj.NetAmount = Convert.ToDecimal(dtr["NetAmount"].ToString());
                    oBObj.Total = Convert.ToDecimal(dtr["Total"].ToString());
                    ObjectList.Add(oBObj);
                    count++;
                }
                dtr.Close();
                return ObjectList;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public BOSales GetObjectSalesByID(int SalesID)
        {
            string ProcedureName = "";
            DataSet ds;
            // If table 0 has no rows, this freshly built BOSales is returned as it is, and this
            // method never assigns its SalesItemList.
            BOSales oBObj = new BOSales();
            ParameterList parameterList = new ParameterList();
            try
            {
                ProcedureName = "Pharmacy_Sales_GetSalesBySalesID";
                parameterList.Add(new SQLParameter("@SalesID", SalesID));
                parameterList.Add(new SQLParameter("@SessionID", Common.GlobalProperties.UserLogin.SessionID));
                ds = ExecuteQuery.ExecuteDataSet(ProcedureName, parameterList);
                // Only the first header row is read. Any further rows in table 0 are ignored.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    oBObj = new BOSales();
                    // The header integers and decimals are converted from their string form, so a
                    // NULL in any of these columns yields "" and throws FormatException. No
                    // partial object is returned.
                    oBObj.SalesID = Convert.ToInt32(ds.Tables[0].Rows[0]["SalesID"].ToString());
                    oBObj.SalesDate = ds.Tables[0].Rows[0]["SalesDate"].ToString();
                    oBObj.InvoiceDate = ds.Tables[0].Rows[0]["InvoiceDate"].ToString();
                    oBObj.VoucherKey = Convert.ToInt32(ds.Tables[0].Rows[0]["VoucherKey"].ToString());
                    oBObj.VoucherNo = ds.Tables[0].Rows[0]["VoucherNo"].ToString();
                    oBObj.LedgerID = Convert.ToInt32(ds.Tables[0].Rows[0]["LedgerID"].ToString());
                    oBObj.DoctorID = Convert.ToInt32(ds.Tables[0].Rows[0]["DoctorID"].ToString());
                    oBObj.StateID = Convert.ToInt32(ds.Tables[0].Rows[0]["StateID"].ToString());
                    oBObj.SubTotal = Convert.ToDecimal(ds.Tables[0].Rows[0]["SubTotal"].ToString());
                    oBObj.DisPer = Convert.ToDecimal(ds.Tables[0].Rows[0]["DisPer"].ToString());
                    oBObj.DisAmt = Convert.ToDecimal(ds.Tables[0].Rows[0]["DisAmt"].ToString());
                    oBObj.GST = Convert.ToDecimal(ds.Tables[0].Rows[0]["GST"].ToString());
                    oBObj.Freight = Convert.ToDecimal(ds.Tables[0].Rows[0]["Freight"].ToString());
                    oBObj.Total = Convert.ToDecimal(ds.Tables[0].Rows[0]["Total"].ToString());
                    oBObj.AdjAmt = Convert.ToDecimal(ds.Tables[0].Rows[0]["AdjAmt"].ToString());
                    oBObj.AdjType = Convert.ToInt32(ds.Tables[0].Rows[0]["AdjType"].ToString());
                    oBObj.Detail = ds.Tables[0].Rows[0]["Detail"].ToString();
                    oBObj.NetAmount = Convert.ToDecimal(ds.Tables[0].Rows[0]["NetAmount"].ToString());
                    oBObj.CompanyID = Convert.ToInt32(ds.Tables[0].Rows[0]["CompanyID"].ToString());
                    oBObj.SessionID = Convert.ToInt32(ds.Tables[0].Rows[0]["SessionID"].ToString());
                    oBObj.IsLock = Convert.ToInt32(ds.Tables[0].Rows[0]["IsLock"].ToString());

                    // The line list is created only after a header row was found, so table 1 is
                    // read only in that case.
                    oBObj.SalesItemList = new BOStockOutList();

                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        BOStockOut oBObjD = new BOStockOut();
                        oBObjD.TransID = SalesID;
                        // For the lines, integers and decimals are converted from the raw cell
                        // value instead of its string; a DBNull cell throws InvalidCastException.
                        oBObjD.StockOutID = Convert.ToInt32(ds.Tables[1].Rows[i]["StockOutID"]);
                        oBObjD.TransID = Convert.ToInt32(ds.Tables[1].Rows[i]["TransID"]);
                        oBObjD.TransType = ds.Tables[1].Rows[i]["TransType"].ToString();
                        oBObjD.ItemID = Convert.ToInt32(ds.Tables[1].Rows[i]["ItemID"]);
                        oBObjD.Batch = ds.Tables[1].Rows[i]["Batch"].ToString();
                        oBObjD.ItemName = ds.Tables[1].Rows[i]["ItemName"].ToString();
                        oBObjD.ItemCode = ds.Tables[1].Rows[i]["ItemCode"].ToString();
                        oBObjD.HSN = ds.Tables[1].Rows[i]["HSN"].ToString();
                        oBObjD.HSNID = Convert.ToInt32(ds.Tables[1].Rows[i]["HSNID"]);
                        // The stored expiry date is cut down to "MM/yy", which drops the day and
                        // the first two digits of the year. Add and Update split this string on
                        // '/' and rebuild the first day of that month, so a line loaded here can
                        // be saved back without reformatting.
                        DateTime dblExpDate = Convert.ToDateTime(ds.Tables[1].Rows[i]["ExpDate"].ToString());
                        string ExpDate = (dblExpDate.ToString("MM/yy"));
                        oBObjD.ExpDate = ExpDate;
                        // The manufacture date is cut down to "MM/yy" the same way, so it
                        // round-trips through Add and Update just like ExpDate.
                        DateTime dblMfgrDate = Convert.ToDateTime(ds.Tables[1].Rows[i]["MfgDate"].ToString());
                        string MfgrDate = (dblMfgrDate.ToString("MM/yy"));
                        oBObjD.MfgDate = MfgrDate;
                        oBObjD.Qty = Convert.ToInt32(ds.Tables[1].Rows[i]["Qty"]);
                        oBObjD.Deal = Convert.ToInt32(ds.Tables[1].Rows[i]["Deal"]);
                        oBObjD.Free = Convert.ToInt32(ds.Tables[1].Rows[i]["Free"]);
                        oBObjD.NetQty = Convert.ToInt32(ds.Tables[1].Rows[i]["NetQty"]);
                        oBObjD.Rate = Convert.ToDecimal(ds.Tables[1].Rows[i]["Rate"]);
                        oBObjD.Amount = Convert.ToDecimal(ds.Tables[1].Rows[i]["Amount"]);
                        oBObjD.SGST = Convert.ToDecimal(ds.Tables[1].Rows[i]["SGST"]);
                        oBObjD.CGST = Convert.ToDecimal(ds.Tables[1].Rows[i]["CGST"]);
                        oBObjD.IGST = Convert.ToDecimal(ds.Tables[1].Rows[i]["IGST"]);
                        oBObjD.SGSTAmt = Convert.ToDecimal(ds.Tables[1].Rows[i]["SGSTAmt"]);
                        oBObjD.CGSTAmt = Convert.ToDecimal(ds.Tables[1].Rows[i]["CGSTAmt"]);
                        oBObjD.IGSTAmt = Convert.ToDecimal(ds.Tables[1].Rows[i]["IGSTAmt"]);
                        oBObjD.Total = Convert.ToDecimal(ds.Tables[1].Rows[i]["Total"]);
                        oBObjD.IsTax = Convert.ToInt32(ds.Tables[1].Rows[i]["IsTax"]);
                        oBObjD.TaxType = ds.Tables[1].Rows[i]["TaxType"].ToString();
                        oBObj.SalesItemList.Add(oBObjD);
                    }
                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends the company, the global session and Type to pharmacy_GetInvoiceNo and returns the
        /// first column as text. If the procedure returns no rows, the result is "".
        /// </summary>
        public String getSalesNo(int CompanyID,String Type)
        {
            string DataValue="";
            ParameterList parameterList = new ParameterList();
            try
            {
                DataTableReader dtr;
                string ProcedureName = "pharmacy_GetInvoiceNo";
                parameterList.Add(new SQLParameter("@CompanyID", CompanyID));
                parameterList.Add(new SQLParameter("@SessionID", Common.GlobalProperties.UserLogin.SessionID));
                parameterList.Add(new SQLParameter("@Type", Type));
                 dtr = ExecuteQuery.ExecuteReader(ProcedureName, parameterList);
                // Each row overwrites DataValue, so when several rows come back only the last
                // row's first column is returned.
                while (dtr.Read())
                {
                    DataValue= dtr[0].ToString();
                }
                return DataValue;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public Int32 Add(BOSales oBObj)
        {
            TransactionQueryList oTraqList = new TransactionQueryList();
            TransactionQuery oTraq;
            // JINO holds the list position that later queries point at through
            // PrimaryKeyQueryIndex. It is 0 while the stock-out queries are built, because the
            // header sits at index 0, and 1 for the current-stock queries.
            int JINO = -1;
            string Name;
            try
            {
                oTraq = new TransactionQuery();
                oTraq = new TransactionQuery();
                oTraq.ProcedureName = "Pharmacy_Sales_InsertSales";
                oTraq.SQLParameters.Add(new SQLParameter("@SalesID", oBObj.SalesID));
                oTraq.PrimaryKeyList.Add(new Key("@SalesID"));
                JINO = 0;
                
                // SalesDate and InvoiceDate must be exact "dd/MM/yyyy" strings; GetSalesObject
                // writes SalesDate in this format. A mismatch throws here, before any query is
                // sent.
                oTraq.SQLParameters.Add(new SQLParameter("@SalesDate ",DateTime.ParseExact(oBObj.SalesDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oTraq.SQLParameters.Add(new SQLParameter("@InvoiceDate ", DateTime.ParseExact(oBObj.InvoiceDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                // @DoctorID is filled from VoucherKey, the same field GetPresObject fills from the
                // prescription's DoctorID column. oBObj.DoctorID itself is not sent.
                oTraq.SQLParameters.Add(new SQLParameter("@DoctorID", oBObj.VoucherKey));
                oTraq.SQLParameters.Add(new SQLParameter("@VoucherNo ", oBObj.VoucherNo));
                oTraq.SQLParameters.Add(new SQLParameter("@LedgerID ", oBObj.LedgerID));
                oTraq.SQLParameters.Add(new SQLParameter("@StateID ", oBObj.StateID));
                oTraq.SQLParameters.Add(new SQLParameter("@SubTotal ", oBObj.SubTotal));
                oTraq.SQLParameters.Add(new SQLParameter("@DisPer ", oBObj.DisPer));
                oTraq.SQLParameters.Add(new SQLParameter("@DisAmt ", oBObj.DisAmt));
                oTraq.SQLParameters.Add(new SQLParameter("@GST ", oBObj.GST));
                oTraq.SQLParameters.Add(new SQLParameter("@Freight ", oBObj.Freight));
                oTraq.SQLParameters.Add(new SQLParameter("@Total ", oBObj.Total));
                oTraq.SQLParameters.Add(new SQLParameter("@AdjAmt ", oBObj.AdjAmt));
                oTraq.SQLParameters.Add(new SQLParameter("@AdjType ", oBObj.AdjType));
                oTraq.SQLParameters.Add(new SQLParameter("@NetAmount ", oBObj.NetAmount));
                 oTraq.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                oTraq.SQLParameters.Add(new SQLParameter("@SessionID ", oBObj.SessionID));
                oTraq.SQLParameters.Add(new SQLParameter("@IsLock ", oBObj.IsLock));
                oTraq.SQLParameters.Add(new SQLParameter("@LoginID ", oBObj.LoginID));
                oTraq.SQLParameters.Add(new SQLParameter("@Detail ", oBObj.Detail));
                // The header is added before any line query, which keeps it at index 0, the
                // position JINO and the later oTraqList[0] lookup depend on.
                oTraqList.Add(oTraq);
                int ChildItemsCount = oBObj.SalesItemList.Count;
                // Lines whose ItemID is 0 or negative are removed from the caller's own list, so
                // after Add returns, oBObj.SalesItemList holds only the lines that were saved.
                // Example: 5 lines, 2 of them with ItemID 0, produce 3 stock-out queries and 3
                // current-stock queries.
                oBObj.SalesItemList.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.SalesItemList.Count; i++)
                {
                    // This test does not depend on i. With a negative SalesID, no stock-out query
                    // is added for any line, but the current-stock loop below still adds one query
                    // per line.
                    if (oBObj.SalesID >= 0)
                    {
                        oTraq = new TransactionQuery();
                        oTraq.ProcedureName = "Pharmacy_InsertStockOut";
                        oTraq.SQLParameters.Add(new SQLParameter("@StockOutID", 0));
                        // @TransID starts as 0. The ForeignKey pairs it with the header's
                        // @SalesID, and PrimaryKeyQueryIndex = 0 points at the header query, which
                        // is how each line is tied to the new sale's key inside the batch.
                        oTraq.SQLParameters.Add(new SQLParameter("@TransID", 0));
                        oTraq.ForeignKeyList.Add(new ForeignKey("@TransID", "@SalesID"));
                        oTraq.PrimaryKeyQueryIndex = JINO;
                        // Every line of a sale is written with TransType "S".
                        oTraq.SQLParameters.Add(new SQLParameter("@TransType", "S"));
                        oTraq.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.SalesItemList[i].ItemID));
                        oTraq.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                        oTraq.SQLParameters.Add(new SQLParameter("@Batch", oBObj.SalesItemList[i].Batch));
                        // ExpDate must be "month/year" text. A value with no '/' leaves date[1]
                        // missing and throws IndexOutOfRangeException, so an empty or malformed
                        // expiry stops the whole Add.
                        String[] date = oBObj.SalesItemList[i].ExpDate.Split('/');
                        // A two-digit year is widened with the first two digits of the current
                        // year, so "yy" becomes a four-digit year in the current century. A year
                        // that is already four digits long is used as it is.
                        if (date[1].ToString().Length == 2)
                        {
                            date[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + date[1];
                        }
                        // The day is fixed at "01", so the stored date is the first of the month.
                        // The rebuilt "01/MM/yyyy" text must then match "dd/MM/yyyy" exactly, or
                        // ParseExact throws FormatException.
                        Name = "01/" + date[0] + "/" + date[1];
                        oTraq.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(Name,"dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        // MfgDate goes through the same split, century widening and first-of-month
                        // rebuild as ExpDate, with the same failure on a value that has no slash.
                        String[] date1 = oBObj.SalesItemList[i].MfgDate.Split('/');
                        if (date1[1].ToString().Length == 2)
                        {
                            date1[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + date1[1];
                        }
                        Name = "01/" + date1[0] + "/" + date1[1];
                        oTraq.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(Name, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        oTraq.SQLParameters.Add(new SQLParameter("@Qty", oBObj.SalesItemList[i].Qty));
                        oTraq.SQLParameters.Add(new SQLParameter("@Deal", oBObj.SalesItemList[i].Deal));
                        oTraq.SQLParameters.Add(new SQLParameter("@Free", oBObj.SalesItemList[i].Free));
                        oTraq.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.SalesItemList[i].NetQty));
                        oTraq.SQLParameters.Add(new SQLParameter("@Rate", oBObj.SalesItemList[i].Rate));
                        oTraq.SQLParameters.Add(new SQLParameter("@Amount", oBObj.SalesItemList[i].Amount));
                        oTraq.SQLParameters.Add(new SQLParameter("@SGST", oBObj.SalesItemList[i].SGST));
                        oTraq.SQLParameters.Add(new SQLParameter("@CGST", oBObj.SalesItemList[i].CGST));
                        oTraq.SQLParameters.Add(new SQLParameter("@IGST", oBObj.SalesItemList[i].IGST));
                        oTraq.SQLParameters.Add(new SQLParameter("@SGSTAmt", oBObj.SalesItemList[i].SGSTAmt));
                        oTraq.SQLParameters.Add(new SQLParameter("@CGSTAmt", oBObj.SalesItemList[i].CGSTAmt));
                        oTraq.SQLParameters.Add(new SQLParameter("@IGSTAmt", oBObj.SalesItemList[i].IGSTAmt));
                        oTraq.SQLParameters.Add(new SQLParameter("@Total", oBObj.SalesItemList[i].Total));
                        int IsTax;
                        // IsTax comes from the header, not from the line. Every line gets 1 when
                        // the sale's GST is above 0 and 0 otherwise, whatever its own SGST, CGST
                        // or IGST rates are. Example: GST 0 with a line at CGST 6 still sends
                        // IsTax 0.
                        if (oBObj.GST> 0)
                        {
                            IsTax = 1;
                        }
                        else
                        {
                            IsTax = 0;
                        }
                        oTraq.SQLParameters.Add(new SQLParameter("@IsTax", IsTax));
                        // A null TaxType is sent as an empty string, so the parameter always
                        // carries a non-null value.
                        oTraq.SQLParameters.Add(new SQLParameter("@TaxType", oBObj.SalesItemList[i].TaxType!=null? oBObj.SalesItemList[i].TaxType:""));
                        oTraq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTraq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTraqList.Add(oTraq);
                    }
                }
                // The current-stock queries get PrimaryKeyQueryIndex 1, the list position right
                // after the header. That position holds the first stock-out query when at least
                // one line was kept.
                JINO = 1;
                // The earlier RemoveAll already dropped every line with ItemID <= 0 and nothing
                // has changed the list since. This pass and the ItemID > 0 test below therefore
                // keep every line, so each line gets exactly one current-stock query.
                oBObj.SalesItemList.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.SalesItemList.Count; i++)
                {
                    if (oBObj.SalesItemList[i].ItemID>0)
                    {
                        oTraq = new TransactionQuery();
                        // Each line adds a current-stock query that carries the line's NetQty as
                        // @SaleQty. Opening and purchase-return quantities are sent as "0", and
                        // @PQty is sent as an empty string.
                        oTraq.ProcedureName = "Pharmacy_InsertCurrentStock";
                        oTraq.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        oTraq.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.SalesItemList[i].ItemID));
                        oTraq.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                        oTraq.SQLParameters.Add(new SQLParameter("@Batch  ", oBObj.SalesItemList[i].Batch));
                        // Here MfgDate is rebuilt before ExpDate, the reverse of the stock-out
                        // loop. The same first-of-month rule applies, so the dates match those
                        // sent with the stock-out line.
                        String[] date = oBObj.SalesItemList[i].MfgDate.Split('/');
                        if (date[1].ToString().Length == 2)
                        {
                            date[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + date[1];
                        }
                        Name = "01/" + date[0] + "/" + date[1];
                        oTraq.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(Name, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        String[] date1 = oBObj.SalesItemList[i].ExpDate.Split('/');
                        if (date1[1].ToString().Length == 2)
                        {
                            date1[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + date1[1];
                        }
                        Name = "01/" + date1[0] + "/" + date1[1];
                        oTraq.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(Name, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        oTraq.SQLParameters.Add(new SQLParameter("@Opening  ", "0"));
                        oTraq.SQLParameters.Add(new SQLParameter("@PQty  ", ""));
                        oTraq.SQLParameters.Add(new SQLParameter("@PReturnQty  ", "0"));
                        oTraq.SQLParameters.Add(new SQLParameter("@SaleQty  ", oBObj.SalesItemList[i].NetQty));
                        oTraq.SQLParameters.Add(new SQLParameter("@SaleReturnQty  ", "0"));
                        oTraq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTraq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTraq.PrimaryKeyQueryIndex = JINO;
                        oTraqList.Add(oTraq);
                    }
                }
                JINO = 1;
                // Every query is sent in this one ExecuteNonQuery call, in list order. Nothing
                // reaches the database before this line, so a date-parse error in any line throws
                // with no part of the sale written.
                ExecuteQuery.ExecuteNonQuery(oTraqList);
                // Reads the header query's @SalesID parameter after execution. For Add this is the
                // key registered in PrimaryKeyList, not the SalesID the caller passed in.
                Int32 KeyID = Convert.ToInt32(oTraqList[0].SQLParameters.GetParameterByName("@SalesID").ParameterValue);
                int TypeID = KeyID;
                return TypeID;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Rewrites an existing sale with one batch: the header update, a
        /// Pharmacy_Sales_DeleteStockOUT query for this SalesID, then fresh stock-out and
        /// Pharmacy_UpdateCurrentStock queries for each kept line. The delete query is placed
        /// before the inserts, so it runs before the new lines are written.
        /// </summary>
        public Int32 Update(BOSales oBObj)
        {
            TransactionQueryList oTraqList = new TransactionQueryList();
            TransactionQuery oTraq;
            int JINO = -1;
            string Name;
            try
            {
                oTraq = new TransactionQuery();
                oTraq.ProcedureName = "Pharmacy_Sales_UpdateSales";
                // SalesID is a plain input here with no key registration. It must be the existing
                // sale's ID, and it is also the value that Update reads back and returns.
                oTraq.SQLParameters.Add(new SQLParameter("@SalesID", oBObj.SalesID));
                oTraq.SQLParameters.Add(new SQLParameter("@SalesDate ", DateTime.ParseExact(oBObj.SalesDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oTraq.SQLParameters.Add(new SQLParameter("@InvoiceDate ", DateTime.ParseExact(oBObj.InvoiceDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oTraq.SQLParameters.Add(new SQLParameter("@LedgerID ", oBObj.LedgerID));
                // As in Add, @DoctorID carries VoucherKey.
                oTraq.SQLParameters.Add(new SQLParameter("@DoctorID ", oBObj.VoucherKey));
                oTraq.SQLParameters.Add(new SQLParameter("@StateID ", oBObj.StateID));
                oTraq.SQLParameters.Add(new SQLParameter("@SubTotal ", oBObj.SubTotal));
                oTraq.SQLParameters.Add(new SQLParameter("@DisPer ", oBObj.DisPer));
                oTraq.SQLParameters.Add(new SQLParameter("@DisAmt ", oBObj.DisAmt));
                oTraq.SQLParameters.Add(new SQLParameter("@GST ", oBObj.GST));
                oTraq.SQLParameters.Add(new SQLParameter("@Freight ", oBObj.Freight));
                oTraq.SQLParameters.Add(new SQLParameter("@Total ", oBObj.Total));
                oTraq.SQLParameters.Add(new SQLParameter("@AdjAmt ", oBObj.AdjAmt));
                oTraq.SQLParameters.Add(new SQLParameter("@AdjType ", oBObj.AdjType));
                oTraq.SQLParameters.Add(new SQLParameter("@NetAmount ", oBObj.NetAmount));
                oTraq.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                oTraq.SQLParameters.Add(new SQLParameter("@SessionID ", oBObj.SessionID));
                oTraq.SQLParameters.Add(new SQLParameter("@IsLock ", oBObj.IsLock));
                oTraq.SQLParameters.Add(new SQLParameter("@LoginID ", oBObj.LoginID));

                oTraqList.Add(oTraq);
                oTraq = new TransactionQuery();
                // Because this query runs before the insert queries below, the sale's stock-out
                // rows are rebuilt entirely from oBObj.SalesItemList.
                oTraq.ProcedureName = "Pharmacy_Sales_DeleteStockOUT";
                oTraq.SQLParameters.Add(new SQLParameter("@SalesID", oBObj.SalesID));
                oTraqList.Add(oTraq);

                int ChildItemsCount = oBObj.SalesItemList.Count;
                // As in Add, lines with ItemID <= 0 are removed from the caller's list before any
                // query is built for them.
                oBObj.SalesItemList.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.SalesItemList.Count; i++)
                {
                    // This test does not depend on i. With a negative SalesID, no stock-out query
                    // is added for any line, while the current-stock loop still runs for every
                    // line.
                    if (oBObj.SalesID >= 0)
                    {
                        oTraq = new TransactionQuery();
                        oTraq.ProcedureName = "Pharmacy_InsertStockOut";
                        oTraq.SQLParameters.Add(new SQLParameter("@StockOutID", 0));
                        // The sale already exists, so @TransID is set straight to its SalesID. No
                        // ForeignKey or PrimaryKeyQueryIndex is needed to link the line.
                        oTraq.SQLParameters.Add(new SQLParameter("@TransID", oBObj.SalesID));
                        oTraq.SQLParameters.Add(new SQLParameter("@TransType", "S"));
                        oTraq.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.SalesItemList[i].ItemID));
                        oTraq.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                        oTraq.SQLParameters.Add(new SQLParameter("@Batch", oBObj.SalesItemList[i].Batch));

                        // The same "month/year" rebuild as in Add. Two-digit years get the current
                        // century, the day is fixed at "01", and text without a slash throws.
                        String[] date = oBObj.SalesItemList[i].ExpDate.Split('/');
                        if (date[1].ToString().Length == 2)
                        {
                            date[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + date[1];
                        }
                        Name = "01/" + date[0] + "/" + date[1];
                        oTraq.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(Name, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        String[] date1 = oBObj.SalesItemList[i].MfgDate.Split('/');
                        if (date1[1].ToString().Length == 2)
                        {
                            date1[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + date1[1];
                        }
                        Name = "01/" + date1[0] + "/" + date1[1];
                        oTraq.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(Name, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        oTraq.SQLParameters.Add(new SQLParameter("@Qty", oBObj.SalesItemList[i].Qty));
                        oTraq.SQLParameters.Add(new SQLParameter("@Deal", oBObj.SalesItemList[i].Deal));
                        oTraq.SQLParameters.Add(new SQLParameter("@Free", oBObj.SalesItemList[i].Free));
                        oTraq.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.SalesItemList[i].NetQty));
                        oTraq.SQLParameters.Add(new SQLParameter("@Rate", oBObj.SalesItemList[i].Rate));
                        oTraq.SQLParameters.Add(new SQLParameter("@Amount", oBObj.SalesItemList[i].Amount));
                        oTraq.SQLParameters.Add(new SQLParameter("@SGST", oBObj.SalesItemList[i].SGST));
                        oTraq.SQLParameters.Add(new SQLParameter("@CGST", oBObj.SalesItemList[i].CGST));
                        oTraq.SQLParameters.Add(new SQLParameter("@IGST", oBObj.SalesItemList[i].IGST));
                        oTraq.SQLParameters.Add(new SQLParameter("@SGSTAmt", oBObj.SalesItemList[i].SGSTAmt));
                        oTraq.SQLParameters.Add(new SQLParameter("@CGSTAmt", oBObj.SalesItemList[i].CGSTAmt));
                        oTraq.SQLParameters.Add(new SQLParameter("@IGSTAmt", oBObj.SalesItemList[i].IGSTAmt));
                        oTraq.SQLParameters.Add(new SQLParameter("@Total", oBObj.SalesItemList[i].Total));
                        int IsTax;
                        // IsTax follows the header GST, exactly as in Add: every line gets 1 when
                        // GST > 0 and 0 otherwise.
                        if (oBObj.GST >0)
                        {
                            IsTax = 1;
                        }
                        else
                        {
                            IsTax = 0;
                        }
                        oTraq.SQLParameters.Add(new SQLParameter("@IsTax", IsTax));
                        // TaxType here is the line's own TaxType, as in Add.
                        oTraq.SQLParameters.Add(new SQLParameter("@TaxType", oBObj.SalesItemList[i].TaxType!=null? oBObj.SalesItemList[i].TaxType:""));
                    
                        oTraq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTraq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                       
                        oTraqList.Add(oTraq);
                    }
                }
                JINO = 1;
                // Nothing is left for this RemoveAll to drop, so every remaining line gets one
                // current-stock query.
                oBObj.SalesItemList.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.SalesItemList.Count; i++)
                {
                    if (oBObj.SalesItemList[i].ItemID > 0)
                    {
                        oTraq = new TransactionQuery();
                        // Update calls Pharmacy_UpdateCurrentStock where Add calls
                        // Pharmacy_InsertCurrentStock. @PQty is sent as "0" here, while Add sends
                        // an empty string.
                        oTraq.ProcedureName = "Pharmacy_UpdateCurrentStock";
                        oTraq.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        oTraq.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.SalesItemList[i].ItemID));
                        oTraq.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                        oTraq.SQLParameters.Add(new SQLParameter("@Batch  ", oBObj.SalesItemList[i].Batch));
                        String[] date = oBObj.SalesItemList[i].MfgDate.Split('/');
                        if (date[1].ToString().Length == 2)
                        {
                            date[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + date[1];
                        }
                        Name = "01/" + date[0] + "/" + date[1];
                        oTraq.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(Name, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        String[] date1 = oBObj.SalesItemList[i].ExpDate.Split('/');
                        if (date1[1].ToString().Length == 2)
                        {
                            date1[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + date1[1];
                        }
                        Name = "01/" + date1[0] + "/" + date1[1];
                        oTraq.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(Name, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));

                        oTraq.SQLParameters.Add(new SQLParameter("@Opening  ", "0"));
                        oTraq.SQLParameters.Add(new SQLParameter("@PQty  ", "0"));
                        oTraq.SQLParameters.Add(new SQLParameter("@PReturnQty  ", "0"));
                        oTraq.SQLParameters.Add(new SQLParameter("@SaleQty  ", oBObj.SalesItemList[i].NetQty));
                        oTraq.SQLParameters.Add(new SQLParameter("@SaleReturnQty  ", "0"));
                        oTraq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTraq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTraq.PrimaryKeyQueryIndex = JINO;
                        oTraqList.Add(oTraq);
                    }
                }
                JINO = 1;
                // One call sends the header, the delete, the stock-out inserts and the stock
                // updates, in that order. Any parse failure above throws before this line, and
                // then nothing is sent.
                ExecuteQuery.ExecuteNonQuery(oTraqList);
                Int32 KeyID = Convert.ToInt32(oTraqList[0].SQLParameters.GetParameterByName("@SalesID").ParameterValue);
                int TypeID = KeyID;
                return TypeID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds an unsaved sale from the record selected by POID. The header takes CompanyID, a
        /// date and a ledger, and each detail row becomes a line with tax rates looked up per item.
        /// The caller can edit the result and pass it to Add.
        /// </summary>
        public BOSales GetSalesObject(int POID)
        {
            string ProcedureName = "";
            DataSet ds;
            BOSales oBObj = new BOSales();
            ParameterList parameterList = new ParameterList();
            try
            {
                ProcedureName = "Pharmacy_GetSalesByPOID";
                parameterList.Add(new SQLParameter("@POID", POID));
                ds = ExecuteQuery.ExecuteDataSet(ProcedureName, parameterList);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    oBObj = new BOSales();
                    oBObj.CompanyID = Convert.ToInt32(ds.Tables[0].Rows[0]["CompanyID"]);
                    DateTime dt = Convert.ToDateTime(ds.Tables[0].Rows[0]["PODate"].ToString());
                    // PODate is rewritten as "dd/MM/yyyy", the exact format Add parses from
                    // SalesDate.
                    oBObj.SalesDate = dt.ToString("dd/MM/yyyy");
                    oBObj.LedgerID = Convert.ToInt32(ds.Tables[0].Rows[0]["LedgerId"]);
                    oBObj.SalesItemList = new BOStockOutList();
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        BOStockOut oBObjD = new BOStockOut();
                        oBObjD.ItemID = Convert.ToInt32(ds.Tables[1].Rows[i]["ItemID"]);
                        // For each detail row, the matching tbitem row supplies HSNID, code and
                        // name. When no item row is found, those fields, Index, Batch and both
                        // dates stay at their defaults, but the quantities and amounts below are
                        // still copied and the line is still added.
                        string Query = "SELECT * from tbitem where ItemID=" + oBObjD.ItemID;
                        DataTable table1 = Common.GlobalMethods.GetDataTableByQuery(Query);
                        if (table1.Rows.Count > 0)
                        {
                            oBObjD.HSNID = Convert.ToInt32(table1.Rows[0]["HSNID"].ToString());
                            Query = "SELECT * from tbhsnMaster where HSNID='" + oBObjD.HSNID + "'";
                            DataTable tablehsn = Common.GlobalMethods.GetDataTableByQuery(Query);
                            if (tablehsn.Rows.Count > 0)
                            {
                                // The owner's state from tbOwner and the ledger vendor's StateID
                                // are queried again for every line that has an HSN row. Both are
                                // converted to int, so text that is not numeric throws
                                // FormatException.
                                String OwenerID = Common.GlobalMethods.GetColumnValue("tbOwner", "State", "");
                                String AgentID = Common.GlobalMethods.GetColumnValue("tbVendor", "StateID", "VendorID=" + oBObj.LedgerID);
                                oBObjD.HSN = tablehsn.Rows[0]["HSN"].ToString();

                                // Different states set only IGST from the HSN row, and equal
                                // states set only CGST and SGST. The rates that are not set stay
                                // at their defaults, and the tax amounts below are computed from
                                // them.
                                if (Convert.ToInt32(OwenerID) != Convert.ToInt32(AgentID))
                                {
                                    oBObjD.IGST = Convert.ToDecimal(tablehsn.Rows[0]["IGST"].ToString());
                                }
                                else
                                {
                                    oBObjD.CGST = Convert.ToDecimal(tablehsn.Rows[0]["CGST"].ToString());
                                    oBObjD.SGST = Convert.ToDecimal(tablehsn.Rows[0]["SGST"].ToString());
                                }
                            }
                            oBObjD.Index = i;
                            oBObjD.ItemID = Convert.ToInt32(table1.Rows[0]["ItemID"]);
                            oBObjD.ItemCode = table1.Rows[0]["ItemCode"].ToString();
                            oBObjD.ItemName = table1.Rows[0]["ItemName"].ToString();
                            // Both dates default to the current month in "MM/yy" and Batch to "".
                            // If left unchanged, Add can still split and parse them, rebuilding
                            // the first day of this month.
                            oBObjD.MfgDate = System.DateTime.Now.ToString("MM/yy");
                            oBObjD.ExpDate = System.DateTime.Now.ToString("MM/yy");
                            oBObjD.Batch = "";
                        }
                        oBObjD.Qty = Convert.ToInt32(ds.Tables[1].Rows[i]["Qty"].ToString());
                        oBObjD.Deal = Convert.ToInt32(ds.Tables[1].Rows[i]["Deal"].ToString());
                        oBObjD.NetQty = Convert.ToInt32(ds.Tables[1].Rows[i]["NetQty"].ToString());
                        oBObjD.Rate = Convert.ToDecimal(ds.Tables[1].Rows[i]["Rate"].ToString());

                        // The line Amount comes from the source row's Total column, not from Qty ×
                        // Rate.
                        oBObjD.Amount = Convert.ToDecimal(ds.Tables[1].Rows[i]["Total"]);

                        // Each tax amount is Amount × rate / 100 in decimal arithmetic with no
                        // rounding. Example: Amount 500 with CGST 6 and SGST 6 gives 30 and 30.
                        // With IGST 12 instead, it gives an IGSTAmt of 60.
                        decimal CGSTAmt = (oBObjD.Amount * oBObjD.CGST) / 100;
                        oBObjD.CGSTAmt = CGSTAmt;
                        decimal SGSTAmt = (oBObjD.Amount * oBObjD.SGST) / 100;
                        oBObjD.SGSTAmt = SGSTAmt;
                        decimal IGSTAmt = (oBObjD.Amount * oBObjD.IGST) / 100;
                        oBObjD.IGSTAmt = IGSTAmt;
                        // The line Total is only the sum of the three tax amounts; Amount is not
                        // included. In the example above it is 60, whichever state case applied.
                        oBObjD.Total = CGSTAmt + SGSTAmt + IGSTAmt;

                        oBObj.SalesItemList.Add(oBObjD);
                    }
                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// Lists prescriptions between two dates for one session. FDate and TDate must be exact
        /// "dd/MM/yyyy" strings, or ParseExact throws before the procedure runs.
        /// </summary>
        public List<BOOPDPrescription> GetOPDList(String FDate, String TDate, int SessionID)
        {
            string ProcedureName = "";
            List<BOOPDPrescription> ObjectList = new List<BOOPDPrescription>();
            BOOPDPrescription oBObj = null;
            try
            {
                DataTableReader dtr;
                ProcedureName = "Pharmacy_Sales_GetPresList";
                ParameterList parameterList = new ParameterList();
                parameterList.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                parameterList.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                parameterList.Add(new SQLParameter("@SessionID", SessionID));
                dtr = ExecuteQuery.ExecuteReader(ProcedureName, parameterList);
                while (dtr.Read())
                {
                    int count = 0;
                    oBObj = new BOOPDPrescription();
                    // ID is converted from the raw value and OPDID from its text, so a NULL throws
                    // InvalidCastException for ID and FormatException for OPDID.
                    oBObj.ID = Convert.ToInt32(dtr["ID"]);
                    oBObj.OPDID = Convert.ToInt32(dtr["OPDID"].ToString());
                    oBObj.PatientName = dtr["PatientName"].ToString();
                    oBObj.Email = dtr["PatientName"].ToString();
                    oBObj.Doctor = dtr["DoctorName"].ToString();
                    // The Mobile property comes from the Mobile1 column.
                    oBObj.Mobile = dtr["Mobile1"].ToString();
                    ObjectList.Add(oBObj);
                    count++;
                }
                dtr.Close();
                return ObjectList;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public BOSales GetPresObject(int POID)
        {
            string ProcedureName = "";
            DataSet ds;
            BOSales oBObj = new BOSales();
            ParameterList parameterList = new ParameterList();
            try
            {
                ProcedureName = "Pharmacy_Sales_GetPresByPOID";
                parameterList.Add(new SQLParameter("@POID", POID));
                ds = ExecuteQuery.ExecuteDataSet(ProcedureName, parameterList);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    oBObj = new BOSales();
                    DateTime dt = Convert.ToDateTime(ds.Tables[0].Rows[0]["Dated"].ToString());
                    oBObj.LedgerID= Convert.ToInt32(ds.Tables[0].Rows[0]["PID"]);
                    // UHID is copied as text. It is set only on this path, not by GetSalesObject.
                    oBObj.UHID = ds.Tables[0].Rows[0]["UHID"].ToString();
                    oBObj.VoucherKey = Convert.ToInt32(ds.Tables[0].Rows[0]["DoctorID"].ToString());
                    oBObj.SalesItemList = new BOStockOutList();
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        BOStockOut oBObjD = new BOStockOut();
                        oBObjD.ItemID = Convert.ToInt32(ds.Tables[1].Rows[i]["ItemID"]);
                        // Item and HSN lookups work as in GetSalesObject. A missing item row
                        // leaves code, name, Index, Batch and the dates at their defaults, while
                        // quantities are still copied.
                        string Query = "SELECT * from tbitem where ItemID=" + oBObjD.ItemID;
                        DataTable table1 = Common.GlobalMethods.GetDataTableByQuery(Query);
                        if (table1.Rows.Count > 0)
                        {
                            oBObjD.HSNID = Convert.ToInt32(table1.Rows[0]["HSNID"].ToString());
                            Query = "SELECT * from tbhsnMaster where HSNID='" + oBObjD.HSNID + "'";
                            DataTable tablehsn = Common.GlobalMethods.GetDataTableByQuery(Query);
                            if (tablehsn.Rows.Count > 0)
                            {
                                // The tax split compares the owner's state with the patient's
                                // StateID from tbPatient, found by PID, instead of a vendor's.
                                // Different states give IGST, and equal states give CGST plus
                                // SGST.
                                String OwenerID = Common.GlobalMethods.GetColumnValue("tbOwner", "State", "");
                                String AgentID = Common.GlobalMethods.GetColumnValue("tbPatient", "StateID", "PID=" + oBObj.LedgerID);
                                oBObjD.HSN = tablehsn.Rows[0]["HSN"].ToString();

                                if (Convert.ToInt32(OwenerID) != Convert.ToInt32(AgentID))
                                {
                                    oBObjD.IGST = Convert.ToDecimal(tablehsn.Rows[0]["IGST"].ToString());
                                }
                                else
                                {
                                    oBObjD.CGST = Convert.ToDecimal(tablehsn.Rows[0]["CGST"].ToString());
                                    oBObjD.SGST = Convert.ToDecimal(tablehsn.Rows[0]["SGST"].ToString());
                                }
                            }
                            oBObjD.Index = i;
                            oBObjD.ItemID = Convert.ToInt32(table1.Rows[0]["ItemID"]);
                            oBObjD.ItemCode = table1.Rows[0]["ItemCode"].ToString();
                            oBObjD.ItemName = table1.Rows[0]["ItemName"].ToString();
                            // The placeholder dates are the current month in "MM/yy", with an
                            // empty Batch, the same defaults GetSalesObject uses.
                            oBObjD.MfgDate = System.DateTime.Now.ToString("MM/yy");
                            oBObjD.ExpDate = System.DateTime.Now.ToString("MM/yy");
                            oBObjD.Batch = "";
                        }
                        oBObjD.Qty = Convert.ToInt32(ds.Tables[1].Rows[i]["Qty"].ToString());
                        oBObjD.Deal = Convert.ToInt32(ds.Tables[1].Rows[i]["Deal"].ToString());
                        oBObjD.NetQty = Convert.ToInt32(ds.Tables[1].Rows[i]["NetQty"].ToString());
                        oBObjD.Rate = Convert.ToDecimal(ds.Tables[1].Rows[i]["Rate"].ToString());

                        // Amount comes from the prescription row's Total column.
                        oBObjD.Amount = Convert.ToDecimal(ds.Tables[1].Rows[i]["Total"]);

                        // The tax amounts use the same Amount × rate / 100 rule as GetSalesObject,
                        // with no rounding. Example: Amount 200 at IGST 12 gives 24.
                        decimal CGSTAmt = (oBObjD.Amount * oBObjD.CGST) / 100;
                        oBObjD.CGSTAmt = CGSTAmt;
                        decimal SGSTAmt = (oBObjD.Amount * oBObjD.SGST) / 100;
                        oBObjD.SGSTAmt = SGSTAmt;
                        decimal IGSTAmt = (oBObjD.Amount * oBObjD.IGST) / 100;
                        oBObjD.IGSTAmt = IGSTAmt;
                        // The line Total holds only the sum of the tax amounts, so the 200 at IGST
                        // 12 example gives a Total of 24.
                        oBObjD.Total = CGSTAmt + SGSTAmt + IGSTAmt;

                        oBObj.SalesItemList.Add(oBObjD);
                    }
                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
