/*
 * Reads and writes sales-return data for the pharmacy screens through stored procedures and a few
 * direct table lookups. The read methods return either a raw DataTable, a list of summary objects,
 * or one BOSalesReturn with its item lines in SalesItemList. Add and Update do not run their
 * statements one by one: they build a TransactionQueryList made of a header query followed by one
 * or more queries per item line, then hand the whole list to a single ExecuteNonQuery call.
 * Document dates travel as "dd/MM/yyyy" strings and item expiry and manufacture dates as "MM/yy"
 * strings, which the write methods turn back into DateTime values. Both write methods remove lines
 * from the caller's SalesItemList before building queries, so the caller's object changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Database.Common;
using Masters.BusinessObjects;
using System.Data;
using System.Globalization;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Has no instance fields, so every method builds its own parameter list and can be called on
    /// any instance; the static checkExpiry predicate is the only shared member.
    /// </summary>
    public class DLSalesReturn
    {
        public DataTable GetItemList(int CompanyID,int All=0)
        {
            string commandText = "";
            var returnTable = new DataTable();
            var parameterList = new Database.Common.ParameterList();
            try
            {
                commandText = "usp_MASTERS_GetItemListinSales";
                parameterList.Add(new Database.Common.SQLParameter("@ALL", All));
                parameterList.Add(new Database.Common.SQLParameter("@CompanyID", CompanyID));
                returnTable = Database.DatabaseHelper.ExecuteQuery.ExecuteDataTable(commandText, parameterList);
                return returnTable;
            }
            catch (Exception thrownException)
            { throw; }
        }

        /// <summary>
        /// Returns one result set from Paharmacy_Btach_GetDetail for an item, asking the procedure
        /// either to check a given batch or to list batches.
        /// </summary>
        public DataTable GetBatchList(int ItemId,string Batch)
        {
            string commandText = "";
            var returnTable = new DataTable();
            var parameterList = new Database.Common.ParameterList();
            try
            {
                commandText = "Paharmacy_Btach_GetDetail";  
                parameterList.Add(new Database.Common.SQLParameter("@ItemID", ItemId));
                parameterList.Add(new Database.Common.SQLParameter("@Batch", Batch));
                // A non-empty Batch selects "Check" and an empty string selects "Get"; a null
                // Batch is also unequal to "" and so selects "Check".
                if (Batch != "")
                {
                    parameterList.Add(new Database.Common.SQLParameter("@Type", "Check"));
                }
                else
                {
                    parameterList.Add(new Database.Common.SQLParameter("@Type", "Get"));
                }
                returnTable = Database.DatabaseHelper.ExecuteQuery.ExecuteDataTable(commandText, parameterList);
                return returnTable;
            }
            catch (Exception thrownException)
            { throw; }
        }
        /// <summary>
        /// Lists sales for one session between two dates, mapping each reader row to a
        /// BOSalesReturn that carries only the ID, voucher number and the three amount fields.
        /// </summary>
        public List<BOSalesReturn> GetObjectList(string FDate,string TDate,int SessionID)
        {
            string commandText = "";
            var returnList = new List<BOSalesReturn>();
            BOSalesReturn ObjSR = null;
            try
            {
                commandText = "Pharmacy_Sales_GetSalesList";
                var parameterList = new Database.Common.ParameterList();
                // Both dates must be exactly "dd/MM/yyyy", for example "05/04/2024" gives the
                // fifth of April; any other shape throws FormatException before the database is
                // called.
                parameterList.Add(new Database.Common.SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy",CultureInfo.InvariantCulture)));
                parameterList.Add(new Database.Common.SQLParameter("@TDate", DateTime.ParseExact(TDate,"dd/MM/yyyy",CultureInfo.InvariantCulture)));
                parameterList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                
                // The reader stays open while the loop runs and is closed once every row has been
                // read.
                IDataReader objSqlDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(commandText, parameterList);
                while (objSqlDataReader.Read())
                {
                    int index = 0;
                    ObjSR = new BOSalesReturn();
                    ObjSR.SalesID = Convert.ToInt32(objSqlDataReader["SalesID"]);
                    ObjSR.VoucherNo = (objSqlDataReader["VoucherNo"].ToString());
                    // Amounts are converted from their text form; a database null becomes an empty
                    // string, which Convert.ToDecimal rejects with a FormatException.
                    ObjSR.SubTotal = Convert.ToDecimal(objSqlDataReader["SubTotal"].ToString());
                    ObjSR.NetAmount = Convert.ToDecimal(objSqlDataReader["NetAmount"].ToString());
                    ObjSR.Total = Convert.ToDecimal(objSqlDataReader["Total"].ToString());

                    returnList.Add(ObjSR);
                    index++;
                }
                objSqlDataReader.Close();
                return returnList;
            }
            catch (Exception thrownException)
            { throw; }
        }
        /// <summary>
        /// Loads one sale with its item lines from a two-table DataSet: table 0 holds the header
        /// row and table 1 the lines.
        /// </summary>
        public BOSalesReturn GetObjectSalesByID(int SalesID)
        {
            String commandText = "";
            var returnList = new BOSalesReturn();
            var parameterList = new Database.Common.ParameterList();
            try
            {
                commandText = "Pharmacy_Sales_GetSalesBySalesID";
                parameterList.Add(new Database.Common.SQLParameter("@SalesID", SalesID));
                // The session comes from the global login, not from a parameter, so results depend
                // on who is logged in.
                parameterList.Add(new Database.Common.SQLParameter("@SessionID", Common.GlobalProperties.UserLogin.SessionID));
                var dsPO = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(commandText, parameterList);
                // With no header row the method returns the empty BOSalesReturn created above
                // rather than null, and table 1 is never read.
                if (dsPO.Tables[0].Rows.Count > 0)
                {
                    returnList = new BOSalesReturn();
                    // The sale's SalesID column is stored in SRID.
                    returnList.SRID = Convert.ToInt32(dsPO.Tables[0].Rows[0]["SalesID"].ToString());
                    returnList.SRDate = (dsPO.Tables[0].Rows[0]["SalesDate"].ToString());
                    returnList.InvoiceDate = (dsPO.Tables[0].Rows[0]["InvoiceDate"].ToString());
                    returnList.VoucherKey = Convert.ToInt32(dsPO.Tables[0].Rows[0]["VoucherKey"].ToString());
                    returnList.VoucherNo = (dsPO.Tables[0].Rows[0]["VoucherNo"].ToString());
                    returnList.LedgerID = Convert.ToInt32(dsPO.Tables[0].Rows[0]["LedgerID"].ToString());
                    returnList.StateID = Convert.ToInt32(dsPO.Tables[0].Rows[0]["StateID"].ToString());
                    returnList.SubTotal = Convert.ToDecimal(dsPO.Tables[0].Rows[0]["SubTotal"].ToString());
                    returnList.DisPer = Convert.ToDecimal(dsPO.Tables[0].Rows[0]["DisPer"].ToString());
                    returnList.DisAmt = Convert.ToDecimal(dsPO.Tables[0].Rows[0]["DisAmt"].ToString());
                    returnList.GST = Convert.ToDecimal(dsPO.Tables[0].Rows[0]["GST"].ToString());
                    returnList.Freight = Convert.ToDecimal(dsPO.Tables[0].Rows[0]["Freight"].ToString());
                    returnList.Total = Convert.ToDecimal(dsPO.Tables[0].Rows[0]["Total"].ToString());
                    returnList.AdjAmt = Convert.ToDecimal(dsPO.Tables[0].Rows[0]["AdjAmt"].ToString());
                    returnList.AdjType = Convert.ToInt32(dsPO.Tables[0].Rows[0]["AdjType"].ToString());
                    returnList.Detail = (dsPO.Tables[0].Rows[0]["Detail"].ToString());
                    returnList.NetAmount = Convert.ToDecimal(dsPO.Tables[0].Rows[0]["NetAmount"].ToString());
                    returnList.CompanyID = Convert.ToInt32(dsPO.Tables[0].Rows[0]["CompanyID"].ToString());
                    returnList.SessionID = Convert.ToInt32(dsPO.Tables[0].Rows[0]["SessionID"].ToString());
                    returnList.IsLock = Convert.ToInt32(dsPO.Tables[0].Rows[0]["IsLock"].ToString());


                    // A new list replaces any existing one, so the result holds only the lines
                    // from table 1, in row order.
                    returnList.SalesItemList = new Masters.BusinessObjects.BOStockINList();
                    for (int i = 0; i < dsPO.Tables[1].Rows.Count; i++)
                    {
                        BOStockIN objBOSales = new BOStockIN();
                        objBOSales.TransID = SalesID;
                        // The StockOutID column is stored in StockInID.
                        objBOSales.StockInID=Convert.ToInt32(dsPO.Tables[1].Rows[i]["StockOutID"]);
                        // The row's TransID replaces the SalesID assigned two lines above, so the
                        // value kept is the one from the row.
                        objBOSales.TransID = Convert.ToInt32(dsPO.Tables[1].Rows[i]["TransID"]);
                        objBOSales.TransType = dsPO.Tables[1].Rows[i]["TransType"].ToString();
                        objBOSales.ItemID = Convert.ToInt32(dsPO.Tables[1].Rows[i]["ItemID"]);
                        objBOSales.Batch = dsPO.Tables[1].Rows[i]["Batch"].ToString();
                        objBOSales.ItemName = (dsPO.Tables[1].Rows[i]["ItemName"].ToString());
                        objBOSales.ItemCode = (dsPO.Tables[1].Rows[i]["ItemCode"].ToString());
                        objBOSales.HSN = (dsPO.Tables[1].Rows[i]["HSN"].ToString());
                        // Expiry and manufacture dates are reduced to "MM/yy", for example a
                        // stored expiry in March 2027 becomes "03/27"; Add and Update split this
                        // same format on '/' to rebuild a full date.
                        DateTime dt = Convert.ToDateTime(dsPO.Tables[1].Rows[i]["ExpDate"].ToString());
                        var Date = dt.ToString("MM/yy");
                        objBOSales.ExpDate = Date;
                        DateTime dt1 = Convert.ToDateTime(dsPO.Tables[1].Rows[i]["MfgDate"].ToString());
                        var Date1 = dt1.ToString("MM/yy");
                        objBOSales.MfgDate =Date1;
                        objBOSales.Qty = Convert.ToInt32(dsPO.Tables[1].Rows[i]["Qty"]);
                        objBOSales.Deal = Convert.ToInt32(dsPO.Tables[1].Rows[i]["Deal"]);
                        objBOSales.Free = Convert.ToInt32(dsPO.Tables[1].Rows[i]["Free"]);
                        objBOSales.NetQty = Convert.ToInt32(dsPO.Tables[1].Rows[i]["NetQty"]);
                        objBOSales.Rate = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["Rate"]);
                        objBOSales.Amount = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["Amount"]);
                        objBOSales.SGST = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["SGST"]);
                        objBOSales.CGST = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["CGST"]);
                        objBOSales.IGST = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["IGST"]);
                        objBOSales.SGSTAmt = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["SGSTAmt"]);
                        objBOSales.CGSTAmt = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["CGSTAmt"]);
                        objBOSales.IGSTAmt = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["IGSTAmt"]);
                        objBOSales.Total = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["Total"]);
                        objBOSales.IsTax = Convert.ToInt32(dsPO.Tables[1].Rows[i]["IsTax"]);
                        objBOSales.TaxType = dsPO.Tables[1].Rows[i]["TaxType"].ToString();
                        
                        returnList.SalesItemList.Add(objBOSales);
                    }
                }

                return returnList;
            }
            catch (Exception thrownException)
            { throw; }
        }


        /// <summary>
        /// Returns the number produced by pharmacy_GetInvoiceNo for a company, the logged-in
        /// session and a Type code.
        /// </summary>
        public string getSalesNo(int CompanyID,string Type)
        {
            Database.Common.ParameterList parameterList = new Database.Common.ParameterList();
            try
            {
                string SalesNo = "";
                string spName = "pharmacy_GetInvoiceNo";
                parameterList.Add(new Database.Common.SQLParameter("@CompanyID", CompanyID));
                parameterList.Add(new Database.Common.SQLParameter("@SessionID", Common.GlobalProperties.UserLogin.SessionID));
                parameterList.Add(new Database.Common.SQLParameter("@Type", Type));
                IDataReader objSqlDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(spName, parameterList);
                // Only column 0 is read; if several rows come back the last one wins, and with no
                // rows the method returns an empty string.
                while (objSqlDataReader.Read())
                {
                    SalesNo = objSqlDataReader[0].ToString();
                }
                objSqlDataReader.Close();
                return SalesNo;
            }
            catch
            {
                // Rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Matches lines that Add drops before writing stock: any line whose ItemID is zero or
        /// negative, or whose NetQty is zero or negative. For example ItemID 12 with NetQty 0 is
        /// removed, and ItemID 12 with NetQty 3 is kept.
        /// </summary>
        private static Predicate<BOStockIN> checkExpiry = delegate(BOStockIN li)
        {
            return li.ItemID <= 0 || !(li.NetQty > 0);
        };

        public int Add(BOSalesReturn oBObj)
        {
            Database.Common.TransactionQueryList transactionQueryList = new Database.Common.TransactionQueryList();
            Database.Common.TransactionQuery transactionQuery;
            int primaryKeyIndex = -1;
            try
            {
                transactionQuery = new Database.Common.TransactionQuery();

                #region Insert Sales
                // Position 0 in the list must be this header query, because the stock queries
                // point to index 0 and the return statement reads @SRID from
                // transactionQueryList[0].
                transactionQuery = new Database.Common.TransactionQuery();
                transactionQuery.ProcedureName = "Pharmacy_SalesReturn_InsertSalesReturn";
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SRID", oBObj.SRID));
                // Marks @SRID in this query's PrimaryKeyList; the stock-in queries below name
                // @SRID in their ForeignKeyList.
                transactionQuery.PrimaryKeyList.Add(new Database.Common.Key("@SRID"));
                primaryKeyIndex = 0;

                // SRDate and InvoiceDate must be "dd/MM/yyyy" strings, matching how GetSalesObject
                // formats SRDate; another format throws FormatException before anything is
                // executed.
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SRDate ", DateTime.ParseExact(oBObj.SRDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SalesID", oBObj.SalesID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@InvoiceDate ", DateTime.ParseExact(oBObj.InvoiceDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SalesNo", (oBObj.SalesNo)));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@VoucherKey ", (oBObj.VoucherKey)));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@VoucherNo ", (oBObj.VoucherNo)));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@LedgerID ", oBObj.LedgerID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@StateID ", oBObj.StateID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SubTotal ", oBObj.SubTotal));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@DisPer ", oBObj.DisPer));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@DisAmt ", oBObj.DisAmt));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@GST ", oBObj.GST));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Freight ", oBObj.Freight));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Total ", oBObj.Total));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@AdjAmt ", oBObj.AdjAmt));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@AdjType ", oBObj.AdjType));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@NetAmount ", oBObj.NetAmount));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CompanyID ", oBObj.CompanyID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID ", oBObj.SessionID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@IsLock ", oBObj.IsLock));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID ", oBObj.LoginID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Detail ", oBObj.Detail));
                
                transactionQueryList.Add(transactionQuery);
                #endregion

                #region Stokin

                // RemoveAll works on the caller's list, so after Add returns the object no longer
                // holds lines whose ItemID or NetQty is zero or negative.
                int stockInCount = oBObj.SalesItemList.Count;
                oBObj.SalesItemList.RemoveAll(checkExpiry);

                for (int i = 0; i < oBObj.SalesItemList.Count; i++)
                {
                    // The test depends only on the header's SalesID, so either every remaining
                    // line gets a stock-in query or none does when SalesID is negative.
                    if (oBObj.SalesID >= 0)
                    {
                        transactionQuery = new Database.Common.TransactionQuery();
                        transactionQuery.ProcedureName = "Pharmacy_InsertStockIn";
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@StockID", 0));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@TransID", 0));
                        // Links this query's @TransID to @SRID, and PrimaryKeyQueryIndex points to
                        // list position 0, which is the header query.
                        transactionQuery.ForeignKeyList.Add(new Database.Common.ForeignKey("@TransID", "@SRID"));
                        transactionQuery.PrimaryKeyQueryIndex = primaryKeyIndex;
                        // Lines written here are tagged "SR"; Update writes stock-out lines tagged
                        // "S".
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@TransType", "SR"));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@ItemID", oBObj.SalesItemList[i].ItemID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CompanyID", oBObj.CompanyID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Batch", oBObj.SalesItemList[i].Batch));

                        // Turns an "MM/yy" string into a full date. For "03/27" the parts are "03"
                        // and "27"; a two-character year gets the first two digits of the current
                        // year, giving "2027" in the 2000s, and the string "01/03/2027" parses to
                        // the first of March 2027. A four-digit year such as "03/2027" is used as
                        // it stands.
                        string[] Edate = oBObj.SalesItemList[i].ExpDate.Split('/');
                        if (Edate[1].ToString().Length == 2)
                        {
                            Edate[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Edate[1];
                        }
                        string ExpDate = "01" + '/' + Edate[0] + '/' + Edate[1];
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@ExpDate", DateTime.ParseExact(ExpDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));

                        // The manufacture date goes through the same "MM/yy" to first-of-month
                        // conversion as the expiry date above.
                        string[] Mdate = oBObj.SalesItemList[i].MfgDate.Split('/');
                        if (Mdate[1].ToString().Length == 2)
                        {
                            Mdate[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mdate[1];
                        }
                        string MfgDate = "01" + '/' + Mdate[0] + '/' + Mdate[1];
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@MfgDate", DateTime.ParseExact(MfgDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));

                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Qty", oBObj.SalesItemList[i].Qty));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Deal", oBObj.SalesItemList[i].Deal));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Free", oBObj.SalesItemList[i].Free));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@NetQty", oBObj.SalesItemList[i].NetQty));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Rate", oBObj.SalesItemList[i].Rate));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Amount", oBObj.SalesItemList[i].Amount));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SGST", oBObj.SalesItemList[i].SGST));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CGST", oBObj.SalesItemList[i].CGST));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@IGST", oBObj.SalesItemList[i].IGST));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SGSTAmt", oBObj.SalesItemList[i].SGSTAmt));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CGSTAmt", oBObj.SalesItemList[i].CGSTAmt));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@IGSTAmt", oBObj.SalesItemList[i].IGSTAmt));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Total", oBObj.SalesItemList[i].Total));
                        // IsTax follows the header GST, not the line: any header GST above zero
                        // sets 1 on every line, and a GST of 0 sets 0 on every line.
                        int IsTax = 0;
                        if (oBObj.GST > 0)
                        {
                            IsTax = 1;
                        }
                        else
                        {
                            IsTax = 0;
                        }
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@IsTax", IsTax));
                        // A null TaxType is sent as an empty string.
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@TaxType", oBObj.SalesItemList[i].TaxType == null ? "" : oBObj.SalesItemList[i].TaxType));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID", oBObj.SessionID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                        transactionQueryList.Add(transactionQuery);
                    }
                }
                #endregion
                // The current-stock queries point to list position 1, which is the first stock-in
                // query when at least one line passed the filter.
                primaryKeyIndex = 1;

                // The list already went through checkExpiry, so every remaining line has a
                // positive ItemID and each one gets a current-stock query.
                oBObj.SalesItemList.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.SalesItemList.Count; i++)
                {
                    if (oBObj.SalesItemList[i].ItemID > 0)
                    {
                        transactionQuery = new Database.Common.TransactionQuery();
                        transactionQuery.ProcedureName = "Pharmacy_InsertCurrentStock";
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@StockID", 0));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@ItemID", oBObj.SalesItemList[i].ItemID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CompanyID ", oBObj.CompanyID));
                        // Only the batch, dates and quantities identify the stock row here;
                        // StockID is sent as 0.
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Batch  ", oBObj.SalesItemList[i].Batch));

                        // Same "MM/yy" to first-of-month conversion as in the stock-in loop, done
                        // here for the manufacture date first and then for the expiry date.
                        string[] Mdate = oBObj.SalesItemList[i].MfgDate.Split('/');
                        if (Mdate[1].ToString().Length == 2)
                        {
                            Mdate[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mdate[1];
                        }
                        string MfgDate = "01" + '/' + Mdate[0] + '/' + Mdate[1];
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@MfgDate", DateTime.ParseExact(MfgDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        Mdate = oBObj.SalesItemList[i].ExpDate.Split('/');
                        if (Mdate[1].ToString().Length == 2)
                        {
                            Mdate[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mdate[1];
                        }
                        string Edate = "01" + '/' + Mdate[0] + '/' + Mdate[1];
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@ExpDate", DateTime.ParseExact(Edate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));

                        // Only the sale-return quantity carries a value; the opening, purchase,
                        // purchase-return and sale quantities are sent as the text "0".
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Opening  ", "0"));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@PQty  ", "0"));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@PReturnQty  ", "0"));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SaleQty  ", "0"));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SaleReturnQty  ", oBObj.SalesItemList[i].NetQty));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID", oBObj.SessionID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                        transactionQuery.PrimaryKeyQueryIndex = primaryKeyIndex;
                        transactionQueryList.Add(transactionQuery);
                    }
                }


                primaryKeyIndex = 1;
                // Every query built above, header and lines alike, is passed to this single call
                // in list order.
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(transactionQueryList);

                // Reads @SRID from the header query's parameters after execution, so the returned
                // value is whatever the parameter holds once the call completes.
                return Convert.ToInt32(transactionQueryList[0].SQLParameters.GetParameterByName("@SRID").ParameterValue);

            }
            catch (Exception thrownException)
            {
                // Rethrows the original exception with its stack trace intact.
                throw;
            }
        }

      /// <summary>
      /// Rewrites an existing sale in one list of queries: the header update first, then a delete
      /// keyed by SalesID, then one stock-out insert and one current-stock update per line with a
      /// positive ItemID.
      /// </summary>
      public int Update(BOSalesReturn oBObj)
        {
            Database.Common.TransactionQueryList transactionQueryList = new Database.Common.TransactionQueryList();
            Database.Common.TransactionQuery transactionQuery;
            int primaryKeyIndex = -1;
            try
            {
                #region UpdateSales
                transactionQuery = new Database.Common.TransactionQuery();
                transactionQuery.ProcedureName = "Pharmacy_Sales_UpdateSales";
                // Unlike Add, @SRID is not marked in a PrimaryKeyList here, and no later query
                // links to it.
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SRID", (oBObj.SRID)));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SRDate ", DateTime.ParseExact(oBObj.SRDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@InvoiceDate ", DateTime.ParseExact(oBObj.InvoiceDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@LedgerID ", oBObj.LedgerID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@StateID ", oBObj.StateID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SubTotal ", oBObj.SubTotal));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@DisPer ", oBObj.DisPer));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@DisAmt ", oBObj.DisAmt));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@GST ", oBObj.GST));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Freight ", oBObj.Freight));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Total ", oBObj.Total));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@AdjAmt ", oBObj.AdjAmt));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@AdjType ", oBObj.AdjType));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@NetAmount ", oBObj.NetAmount));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CompanyID ", oBObj.CompanyID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID ", oBObj.SessionID));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@IsLock ", oBObj.IsLock));
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID ", oBObj.LoginID));
                transactionQueryList.Add(transactionQuery);
                #endregion

                #region DeletestockIN
                transactionQuery = new Database.Common.TransactionQuery();
                //To Delete Existing Items
                transactionQuery.ProcedureName = "Pharmacy_Sales_DeleteStockOUT";
                // The delete is placed before the inserts, so when the list runs in order the
                // existing stock-out rows for this SalesID are removed before the current lines
                // are written.
                transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SalesID", oBObj.SalesID));
                transactionQueryList.Add(transactionQuery);
                #endregion

                #region Stokin
                int stockInCount = oBObj.SalesItemList.Count;
                // Drops lines with ItemID zero or negative from the caller's list; unlike Add,
                // lines with zero NetQty are kept.
                oBObj.SalesItemList.RemoveAll(li => li.ItemID <= 0);

                for (int i = 0; i < oBObj.SalesItemList.Count; i++)
                {
                    #region InsertStockin
                    // As in Add, this depends only on the header's SalesID: a negative SalesID
                    // means no stock-out query for any line.
                    if (oBObj.SalesID >= 0)
                    {
                        transactionQuery = new Database.Common.TransactionQuery();
                        transactionQuery.ProcedureName = "Pharmacy_InsertStockOut";
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@StockOutID", 0));
                        // The stock-out row is tied to the sale directly by passing SalesID as
                        // @TransID, with type "S".
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@TransID", oBObj.SalesID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@TransType", "S"));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@ItemID", oBObj.SalesItemList[i].ItemID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CompanyID", oBObj.CompanyID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Batch", oBObj.SalesItemList[i].Batch));

                        // Same "MM/yy" to first-of-month conversion as in Add; for "11/26" the
                        // query gets the first of November 2026 when the current year is in the
                        // 2000s.
                        string[] Edate = oBObj.SalesItemList[i].ExpDate.Split('/');
                        if (Edate[1].ToString().Length == 2)
                        {
                            Edate[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Edate[1];
                        }
                        string ExpDate = "01" + '/' + Edate[0] + '/' + Edate[1];
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@ExpDate", DateTime.ParseExact(ExpDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));

                        string[] Mdate = oBObj.SalesItemList[i].MfgDate.Split('/');
                        if (Mdate[1].ToString().Length == 2)
                        {
                            Mdate[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mdate[1];
                        }
                        string MfgDate = "01" + '/' + Mdate[0] + '/' + Mdate[1];
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@MfgDate", DateTime.ParseExact(MfgDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));

                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Qty", oBObj.SalesItemList[i].Qty));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Deal", oBObj.SalesItemList[i].Deal));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Free", oBObj.SalesItemList[i].Free));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@NetQty", oBObj.SalesItemList[i].NetQty));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Rate", oBObj.SalesItemList[i].Rate));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Amount", oBObj.SalesItemList[i].Amount));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SGST", oBObj.SalesItemList[i].SGST));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CGST", oBObj.SalesItemList[i].CGST));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@IGST", oBObj.SalesItemList[i].IGST));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SGSTAmt", oBObj.SalesItemList[i].SGSTAmt));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CGSTAmt", oBObj.SalesItemList[i].CGSTAmt));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@IGSTAmt", oBObj.SalesItemList[i].IGSTAmt));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Total", oBObj.SalesItemList[i].Total));
                        // IsTax again follows the header GST: any GST above zero gives 1 on every
                        // line.
                        int IsTax = 0;
                        if (oBObj.GST > 0)
                        {
                            IsTax = 1;
                        }
                        else
                        {
                            IsTax = 0;
                        }
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@IsTax", IsTax));
                        // TaxType is sent as the text form of the header GST, not the line's own
                        // TaxType.
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@TaxType", oBObj.GST.ToString()));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID", oBObj.SessionID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                        transactionQueryList.Add(transactionQuery);
                    }

                    #endregion
                }
                #endregion
                // The current-stock queries point to list position 1, which in Update is the
                // delete query.
                primaryKeyIndex = 1;

                // The list was already filtered on ItemID above, so this pass removes nothing
                // further and every remaining line gets an update.
                oBObj.SalesItemList.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.SalesItemList.Count; i++) 
                {
                    if (oBObj.SalesItemList[i].ItemID > 0)
                    {
                        transactionQuery = new Database.Common.TransactionQuery();
                        transactionQuery.ProcedureName = "Pharmacy_UpdateCurrentStock";
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@StockID", 0));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@ItemID", oBObj.SalesItemList[i].ItemID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@CompanyID ", oBObj.CompanyID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Batch  ", oBObj.SalesItemList[i].Batch));

                        // Same "MM/yy" to first-of-month conversion for both dates, manufacture
                        // first and then expiry.
                        string[] Mdate = oBObj.SalesItemList[i].MfgDate.Split('/');
                        if (Mdate[1].ToString().Length == 2)
                        {
                            Mdate[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mdate[1];
                        }
                        string MfgDate = "01" + '/' + Mdate[0] + '/' + Mdate[1];
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@MfgDate", DateTime.ParseExact(MfgDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        Mdate = oBObj.SalesItemList[i].ExpDate.Split('/');
                        if (Mdate[1].ToString().Length == 2)
                        {
                            Mdate[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + Mdate[1];
                        }
                        string Edate = "01" + '/' + Mdate[0] + '/' + Mdate[1];
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@ExpDate", DateTime.ParseExact(Edate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));

                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@Opening  ", "0"));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@PQty  ", "0"));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@PReturnQty  ", "0"));
                        // The line's NetQty goes into the sale quantity, with every other quantity
                        // sent as the text "0"; Add instead puts NetQty into the sale-return
                        // quantity.
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SaleQty  ", oBObj.SalesItemList[i].NetQty));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SaleReturnQty  ", "0"));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID", oBObj.SessionID));
                        transactionQuery.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                        transactionQuery.PrimaryKeyQueryIndex = primaryKeyIndex;
                        transactionQueryList.Add(transactionQuery);
                    }
                } 
                primaryKeyIndex = 1;
                // Executes the whole list, header, delete and line queries, in one call.
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(transactionQueryList);

                // Returns the @SRID value of the header query, which is the SRID the caller passed
                // in.
                return Convert.ToInt32(transactionQueryList[0].SQLParameters.GetParameterByName("@SRID").ParameterValue);

            }
            catch (Exception thrownException)
            {
                throw;
            }
        }

      /// <summary>
      /// Builds a new return from a stored record selected by POID: table 0 supplies the company,
      /// date and ledger, and table 1 supplies item lines whose tax rates are looked up per item.
      /// </summary>
      public BOSalesReturn GetSalesObject(int POID)
      {
          String commandText = "";
          var returnList = new BOSalesReturn();
          var parameterList = new Database.Common.ParameterList();
          try
          {
              commandText = "Pharmacy_GetSalesByPOID";
              parameterList.Add(new Database.Common.SQLParameter("@POID", POID));
              var dsPO = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(commandText, parameterList);
              if (dsPO.Tables[0].Rows.Count > 0)
              {
                  returnList = new BOSalesReturn();
                  returnList.CompanyID = Convert.ToInt32(dsPO.Tables[0].Rows[0]["CompanyID"]);
                  // The stored date is rewritten as "dd/MM/yyyy" so that Add can parse SRDate back
                  // with the same format.
                  DateTime dt = Convert.ToDateTime(dsPO.Tables[0].Rows[0]["PODate"].ToString());
                  var Date = dt.ToString("dd/MM/yyyy");
                  returnList.SRDate = Date;
                  returnList.LedgerID = Convert.ToInt32(dsPO.Tables[0].Rows[0]["LedgerId"]);

                  // Each row in table 1 becomes one line, with Index set to its row position,
                  // starting at 0.
                  returnList.SalesItemList = new Masters.BusinessObjects.BOStockINList();
                  for (int i = 0; i < dsPO.Tables[1].Rows.Count; i++)
                  {
                      BOStockIN objBOSales = new BOStockIN();
                      objBOSales.ItemID = Convert.ToInt32(dsPO.Tables[1].Rows[i]["ItemID"]);

                    // Looks up the item row by ItemID to get its HSNID, code and name; if no row
                    // is found, the line keeps only the ItemID and the quantities read below.
                    String Sqlquery1 = "SELECT * from tbitem where ItemID=" + objBOSales.ItemID;
                    var dt1 = Common.GlobalMethods.GetDataTableByQuery(Sqlquery1);
          
                    if (dt1.Rows.Count > 0)
                    {
                        objBOSales.HSNID = Convert.ToInt32(dt1.Rows[0]["HSNID"].ToString());
                       
                        // The HSN row supplies the tax rates; if it is missing, HSN and the rates
                        // stay as a new BOStockIN holds them.
                        Sqlquery1 = "SELECT * from tbhsnMaster where HSNID='" + objBOSales.HSNID + "'";
                        
                        DataTable dattax = Common.GlobalMethods.GetDataTableByQuery(Sqlquery1);

                        if (dattax.Rows.Count > 0)
                        {
                            // Reads the owner's state and the state of the vendor whose VendorID
                            // equals the header LedgerID.
                            var OwnerStateID = Common.GlobalMethods.GetColumnValue("tbOwner", "State", "");
                            var LedStateID = Common.GlobalMethods.GetColumnValue("tbVendor", "StateID", "VendorID=" + returnList.LedgerID);

                            objBOSales.HSN = dattax.Rows[0]["HSN"].ToString();

                            // Different states give IGST only, and equal states give CGST and
                            // SGST. For example, owner state 27 with vendor state 29 sets IGST,
                            // while owner 27 with vendor 27 sets CGST and SGST.
                            if (Convert.ToInt32(OwnerStateID) != Convert.ToInt32(LedStateID))
                            {
                                objBOSales.IGST = Convert.ToDecimal(dattax.Rows[0]["IGST"].ToString());
                            }
                            else
                            {
                                objBOSales.CGST = Convert.ToDecimal(dattax.Rows[0]["CGST"].ToString());
                                objBOSales.SGST = Convert.ToDecimal(dattax.Rows[0]["SGST"].ToString());
                            }
                        }

                      objBOSales.Index = i;
                      objBOSales.ItemID = Convert.ToInt32(dt1.Rows[0]["ItemID"]);
                      objBOSales.ItemCode = (dt1.Rows[0]["ItemCode"].ToString());
                      objBOSales.ItemName = (dt1.Rows[0]["ItemName"].ToString());
                      // Both dates default to the current month in "MM/yy" and the batch is left
                      // empty, to be filled in before saving; Add parses these strings back to the
                      // first day of that month.
                      objBOSales.MfgDate = DateTime.Now.ToString("MM/yy");
                      objBOSales.ExpDate = DateTime.Now.ToString("MM/yy");
                      objBOSales.Batch ="";

                    }
                    objBOSales.Qty = Convert.ToInt32(dsPO.Tables[1].Rows[i]["Qty"].ToString());
                    objBOSales.Deal = Convert.ToInt32(dsPO.Tables[1].Rows[i]["Deal"].ToString());
                    objBOSales.NetQty = Convert.ToInt32(dsPO.Tables[1].Rows[i]["NetQty"].ToString());
                    objBOSales.Rate = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["Rate"].ToString());
                    // Amount is taken from the line's Total column.
                    objBOSales.Amount = Convert.ToDecimal(dsPO.Tables[1].Rows[i]["Total"]);
                    // Each tax amount is Amount times its rate divided by 100. With Amount 1000,
                    // CGST 6 and SGST 6 the amounts are 60 and 60, IGST stays at its rate times
                    // 1000 divided by 100, and Total becomes the sum of the three tax amounts, 120
                    // when IGST is 0, not Amount plus tax.
                    decimal CgstAmt= ((objBOSales.Amount) * objBOSales.CGST / 100);
                    objBOSales.CGSTAmt = CgstAmt;
                    decimal SgstAmt = ((objBOSales.Amount) * objBOSales.SGST / 100);
                    objBOSales.SGSTAmt = SgstAmt;
                    decimal IgstAmt = ((objBOSales.Amount) * objBOSales.IGST / 100);
                    objBOSales.IGSTAmt = IgstAmt;
                    objBOSales.Total = CgstAmt + SgstAmt + IgstAmt;
                      returnList.SalesItemList.Add(objBOSales);
                  }
              }

              return returnList;
          }
          catch (Exception thrownException)
          { throw; }
      }




        
    }
}
