/*
 * Reads and writes opening-stock records for pharmacy items through stored procedures. Each record
 * is a header keyed by an opening id, with batch lines beneath it. The two read methods map result
 * rows into BOOpeningStock objects and turn database dates into display text. Add and Update turn
 * that text back into dates and queue a header query, one stock-in query per batch line and one
 * current-stock query per line into a single TransactionQueryList, which one ExecuteNonQuery call
 * runs. The queue order matters: the header must sit at index 0, because the stock-in queries take
 * their @TransID from that query's @OpeningID key.
 */
using System;
using Database.Common;
using System.Data;
using Masters.BusinessObjects;
using System.Collections.Generic;
using Database.DatabaseHelper;
namespace Masters.DataAccessLayer
{

    /// <summary>
    /// Holds no fields; every method builds its own parameter list or query list, so one instance
    /// can serve any number of calls and nothing carries over between them.
    /// </summary>
    public class DLOpeningstock
    {
        public BOOpeningStockList GetObjectList(int All=0)
        {
            string procedureName = "";
            ParameterList oParamList = new ParameterList();
            try
            {
                procedureName = "Pharmacy_GetOpeningList";
                oParamList.Add(new SQLParameter("@ALL", All));
                // The reader is read forward-only in the loop below. A column missing from the
                // result makes the indexer throw, and a DBNull in a numeric or date column makes
                // the Convert call throw.
                DataTableReader oDataReader = ExecuteQuery.ExecuteReader(procedureName, oParamList);
                BOOpeningStockList oBOList = new BOOpeningStockList();
                BOOpeningStock oBObj = null;
                while (oDataReader.Read())
                {
                    oBObj = new BOOpeningStock();
                    oBObj.OpeningID = Convert.ToInt32(oDataReader["OpeningID"]);
                    // Dated is kept as dd/MM/yyyy text. No culture is passed here, so the '/' in
                    // the pattern becomes the current culture's date separator. GetObject instead
                    // formats with the invariant culture, and Add and Update parse with it.
                    oBObj.Dated = Convert.ToDateTime(oDataReader["Dated"]).ToString("dd/MM/yyyy");
                    oBObj.ItemID = Convert.ToInt32(oDataReader["ItemID"]);
                    oBObj.ItemName = oDataReader["ItemName"].ToString();
                    oBObj.CompanyID = Convert.ToInt32(oDataReader["CompanyID"].ToString());
                    // Company is filled from the CompanyType column.
                    oBObj.Company = oDataReader["CompanyType"].ToString();
                    oBOList.Add(oBObj);
                }
                return oBOList;
            }
            catch (Exception)
            {
                // Rethrows the exception unchanged with its stack trace, so callers see the
                // original exception; the same pattern closes every method below.
                throw;
            }
        }

        /// <summary>
        /// Loads one opening record by id from Pharmacy_GetOpeningByID, with the header in table 0
        /// and its batch lines in table 1; table 1 must exist whenever a header row comes back. If
        /// table 0 has no rows, the object constructed at the start of the method is returned as
        /// is, so callers get an object rather than null and must check its fields to detect a
        /// miss.
        /// </summary>
        public BOOpeningStock GetObject(int OpeningID)
        {
            string procedureName = "";
            DataSet oDs = new DataSet();
            BOOpeningStock oBObj = new BOOpeningStock();
            ParameterList oParamList = new ParameterList();
            try
            {
                procedureName = "Pharmacy_GetOpeningByID";
                oParamList.Add(new SQLParameter("@OpeningID", OpeningID));
                oDs = ExecuteQuery.ExecuteDataSet(procedureName, oParamList);
                // Only the first header row is read; any further rows in table 0 are ignored.
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    oBObj = new BOOpeningStock();
                    oBObj.OpeningID = Convert.ToInt32(oDs.Tables[0].Rows[0]["OpeningID"]);
                    // The invariant culture keeps '/' as the separator, matching the dd/MM/yyyy
                    // pattern that Add and Update parse.
                    oBObj.Dated = Convert.ToDateTime(oDs.Tables[0].Rows[0]["Dated"]).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    oBObj.CompanyID = Convert.ToInt32(oDs.Tables[0].Rows[0]["CompanyID"]);
                    oBObj.ItemID = Convert.ToInt32(oDs.Tables[0].Rows[0]["ItemID"]);
                    oBObj.ItemName = oDs.Tables[0].Rows[0]["ItemName"].ToString();
                    oBObj.Size = oDs.Tables[0].Rows[0]["Packing"].ToString();
                    // Item is replaced by a new list here, so lines come only from table 1. With
                    // zero rows in table 1, the object carries an empty list.
                    oBObj.Item = new List<BOItem>();
                    for (int i = 0; i < oDs.Tables[1].Rows.Count; i++)
                    {
                        BOItem oBO = new BOItem();
                        // SaltID carries the StockInID of the stored line. Update drops every line
                        // whose SaltID is above 0, so lines loaded here are not inserted again
                        // when the object is saved back.
                        oBO.SaltID = Convert.ToInt32(oDs.Tables[1].Rows[i]["StockInID"]);
                        oBO.ItemID = Convert.ToInt32(oDs.Tables[1].Rows[i]["ItemID"]);
                        oBO.ApplyBatch = oDs.Tables[1].Rows[i]["Batch"].ToString();
                        DateTime da = Convert.ToDateTime(oDs.Tables[1].Rows[i]["mfgDate"]);
                        // Dates are cut to month and two-digit year, e.g. "03/27". Add and Update
                        // split this text on '/' and rebuild the first day of that month, so the
                        // day part is lost on a round trip.
                        string mfgText = da.ToString("MM/yy");
                        oBO.mfgDate = mfgText;
                        da = Convert.ToDateTime(oDs.Tables[1].Rows[i]["expDate"]);
                        string expText = da.ToString("MM/yy");
                        oBO.expDate = expText;
                        oBO.qty = Convert.ToInt32(oDs.Tables[1].Rows[i]["qty"]);
                        oBO.Deal = Convert.ToInt32(oDs.Tables[1].Rows[i]["Deal"]);
                        // NetQty feeds both MinStock and TotalQty, and Rate feeds PRate. When
                        // saving, Add and Update send TotalQty as @NetQty and MRP as @Rate.
                        oBO.MinStock = Convert.ToInt32(oDs.Tables[1].Rows[i]["NetQty"]);
                        oBO.PRate = Convert.ToDecimal(oDs.Tables[1].Rows[i]["Rate"]);
                        oBO.TotalAmount = Convert.ToDecimal(oDs.Tables[1].Rows[i]["Amount"]);
                        oBO.TotalQty = Convert.ToDecimal(oDs.Tables[1].Rows[i]["NetQty"]);
                        oBObj.Item.Add(oBO);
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
        /// Inserts a new opening record with its batch lines through one call to the executor and
        /// returns the new OpeningID. Query 0 is the header, then one Pharmacy_InsertStockIn query
        /// per remaining line, then one Pharmacy_InsertCurrentStock query per line, so three valid
        /// lines queue seven queries. Lines with ItemID &lt;= 0 are removed from the caller's own
        /// Item list, and the caller sees that after the call.
        /// </summary>
        public int Add(BOOpeningStock oBObj)
        {
            TransactionQueryList oQueryList = new TransactionQueryList();
            TransactionQuery oTransQuery;
            int primaryKeyQueryIndex = -1;
            try
            {
                oTransQuery = new TransactionQuery();

                #region Opening Stock

                oTransQuery.ProcedureName = "Pharmacy_InsertOpeningStock";
                // @OpeningID starts at 0 and is declared as this query's primary key. The stock-in
                // queries below map their @TransID to it, and the new id is read from this same
                // parameter after execution.
                oTransQuery.SQLParameters.Add(new SQLParameter("@OpeningID", 0));
                oTransQuery.PrimaryKeyList.Add(new Key("@OpeningID"));
                // Dated must be exactly two-digit day, two-digit month and four-digit year joined
                // by '/'. Any other shape makes ParseExact throw FormatException before any query
                // is sent.
                oTransQuery.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.ItemID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.IsLock));
                oTransQuery.SQLParameters.Add(new SQLParameter("@UserID", oBObj.LoginID));
                oQueryList.Add(oTransQuery);

                if (oBObj != null)
                {
                    // 0 is the position of the header query in oQueryList, which each stock-in
                    // query names as the source of its @TransID.
                    primaryKeyQueryIndex = 0;
                    // Removing before the loop keeps the indices i valid, so only lines with a
                    // positive ItemID are queued.
                    oBObj.Item.RemoveAll(li => li.ItemID <= 0);
                    for (int i = 0; i < oBObj.Item.Count; i++)
                    {
                        // The test reads the header's ItemID, not the line's, so it gives the same
                        // answer on every pass: either all remaining lines are queued or none are.
                        // Each line is stored under the header's ItemID and CompanyID; only batch,
                        // dates, quantities and amounts come from the line.
                        if (oBObj.ItemID > 0)
                        {
                            oTransQuery = new TransactionQuery();
                            oTransQuery.ProcedureName = "Pharmacy_InsertStockIn";
                            oTransQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                            oTransQuery.PrimaryKeyList.Add(new Key("@StockID"));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@TransID", 0));
                            oTransQuery.ForeignKeyList.Add(new ForeignKey("@TransID", "@OpeningID"));
                            oTransQuery.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                            // Every line of an opening record is sent with @TransType "OS". All
                            // tax rates and tax amounts are sent as "0", and @Total repeats
                            // @Amount.
                            oTransQuery.SQLParameters.Add(new SQLParameter("@TransType", "OS"));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.ItemID));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@Batch", oBObj.Item[i].ApplyBatch));
                            // expDate must hold a month and a year separated by '/', or exp[1]
                            // throws IndexOutOfRangeException. A two-digit year gets the first two
                            // digits of the current year, so "11/30" becomes "01/11/2030" when the
                            // current year starts with 20, while "11/2030" passes unchanged. Each
                            // date is saved as the first day of its month.
                            string[] exp = oBObj.Item[i].expDate.Split('/');
                            if (exp[1].ToString().Length == 2)
                            {
                                exp[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + exp[1];
                            }
                            string dateEx = "01/" + exp[0] + "/" + exp[1];
                            oTransQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(dateEx, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                            // The manufacture date follows the same splitting and century rule as
                            // the expiry date above.
                            string[] mfg = oBObj.Item[i].mfgDate.Split('/');
                            if (mfg[1].ToString().Length == 2)
                            {
                                mfg[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + mfg[1];
                            }
                            string datemfg = "01/" + mfg[0] + "/" + mfg[1];
                            oTransQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(datemfg, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.Item[i].qty));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@Deal", oBObj.Item[i].Deal));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@Free", oBObj.Item[i].Free));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.Item[i].TotalQty));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@Rate", oBObj.Item[i].MRP));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@Amount", oBObj.Item[i].TotalAmount));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@SGST", "0"));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@CGST", "0"));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@IGST", "0"));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@SGSTAmt", "0"));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@CGSTAmt", "0"));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@IGSTAmt","0"));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@Total", oBObj.Item[i].TotalAmount));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@IsTax", "0"));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@TaxType", ""));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                            oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                            oQueryList.Add(oTransQuery);
                              
                        }
                    }
                }
                // From here on, current-stock queries point at index 1, which is the first
                // stock-in query when at least one line exists. These queries declare no primary
                // or foreign keys of their own.
                primaryKeyQueryIndex = 1;
                #endregion
                #region StockIN
                oBObj.Item.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.Item.Count; i++)
                {
                    if (oBObj.ItemID > 0)
                    {
                        oTransQuery = new TransactionQuery();
                        // One current-stock row is queued per line, with @Opening set to the
                        // line's TotalQty and the purchase, purchase-return, sale and sale-return
                        // quantities sent as "0".
                        oTransQuery.ProcedureName = "Pharmacy_InsertCurrentStock";
                        oTransQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID  ", oBObj.ItemID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Batch  ", oBObj.Item[i].ApplyBatch));
                        string[] exp = oBObj.Item[i].expDate.Split('/');
                        if (exp[1].ToString().Length == 2)
                        {
                            exp[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + exp[1];
                        }
                        string dateEx = "01/" + exp[0] + "/" + exp[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(dateEx, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        string[] mfg = oBObj.Item[i].mfgDate.Split('/');
                        if (mfg[1].ToString().Length == 2)
                        {
                            mfg[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + mfg[1];
                        }
                        string datemfg = "01/" + mfg[0] + "/" + mfg[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(datemfg, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Opening  ", oBObj.Item[i].TotalQty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@PQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@PReturnQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SaleQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SaleReturnQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransQuery.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                        oQueryList.Add(oTransQuery);
                    }
                }

                #endregion
                // All queued queries go to the executor in one call, header first. The result is
                // read back from query 0's @OpeningID, which started at 0, so it is the new key
                // only when the executor writes the key into that parameter.
                ExecuteQuery.ExecuteNonQuery(oQueryList);
                var OpeningID = Convert.ToInt32(oQueryList[0].SQLParameters.GetParameterByName("@OpeningID").ParameterValue);
                return OpeningID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Saves changes to an existing opening record. The header is updated in place, and only
        /// new lines, those with a positive ItemID and a SaltID of 0 or less, are inserted as
        /// stock-in and current-stock rows. Both removals act on the caller's Item list. The
        /// returned OpeningID is read back from the header query, where it starts as the id passed
        /// in.
        /// </summary>
        public int Update(BOOpeningStock oBObj)
        {
            TransactionQueryList oQueryList = new TransactionQueryList();
            TransactionQuery oTransQuery;
            int primaryKeyQueryIndex = -1;
            try
            {
                oTransQuery = new TransactionQuery();
                oTransQuery = new TransactionQuery();
                oTransQuery.ProcedureName = "Pharmacy_UpdateOpeningStock";
                // Unlike in Add, @OpeningID carries the existing id. It is still declared as the
                // primary key, so the stock-in queries below are linked to this record through
                // their ForeignKey on @TransID.
                oTransQuery.SQLParameters.Add(new SQLParameter("@OpeningID", oBObj.OpeningID));
                oTransQuery.PrimaryKeyList.Add(new Key("@OpeningID"));
                primaryKeyQueryIndex = 0;
                oTransQuery.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.ItemID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                oTransQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.IsLock));
                oTransQuery.SQLParameters.Add(new SQLParameter("@UserID", oBObj.LoginID));
                oQueryList.Add(oTransQuery);

                // For three lines whose SaltID values are 14, 15 and 0, only the third stays. If
                // every line is a stored one, the list becomes empty and only the header update is
                // queued.
                oBObj.Item.RemoveAll(li => li.ItemID <= 0 || li.SaltID>0);
                for (int i = 0; i < oBObj.Item.Count; i++)
                {
                    // The check holds for any non-negative OpeningID and gives the same answer on
                    // every pass, so lines are skipped only when the id is negative.
                    if (oBObj.OpeningID >= 0)
                    {
                        oTransQuery = new TransactionQuery();
                        oTransQuery.ProcedureName = "Pharmacy_InsertStockIn";
                        oTransQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        oTransQuery.PrimaryKeyList.Add(new Key("@StockID"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@TransID", 0));
                        oTransQuery.ForeignKeyList.Add(new ForeignKey("@TransID", "@OpeningID"));
                        oTransQuery.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                        oTransQuery.SQLParameters.Add(new SQLParameter("@TransType", "OS"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.ItemID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Batch", oBObj.Item[i].ApplyBatch));
                        string[] exp = oBObj.Item[i].expDate.Split('/');
                        if (exp[1].ToString().Length == 2)
                        {
                            exp[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + exp[1];
                        }
                        string dateEx = "01/" + exp[0] + "/" + exp[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(dateEx, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        string[] mfg = oBObj.Item[i].mfgDate.Split('/');
                        if (mfg[1].ToString().Length == 2)
                        {
                            mfg[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + mfg[1];
                        }
                        string datemfg = "01/" + mfg[0] + "/" + mfg[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(datemfg, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.Item[i].qty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Deal", oBObj.Item[i].Deal));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Free", oBObj.Item[i].Free));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.Item[i].TotalQty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Rate", oBObj.Item[i].MRP));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Amount", oBObj.Item[i].TotalAmount));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SGST", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CGST", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@IGST", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SGSTAmt", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CGSTAmt", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@IGSTAmt", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Total", oBObj.Item[i].TotalAmount));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@IsTax", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@TaxType", ""));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oQueryList.Add(oTransQuery);
                    }
                }

                #region
                primaryKeyQueryIndex = 1;
                // The lines removed above stay removed, so no current-stock query is queued for
                // lines loaded from the database.
                oBObj.Item.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.Item.Count; i++)
                {
                    if (oBObj.ItemID > 0)
                    {
                        oTransQuery = new TransactionQuery();
                        oTransQuery.ProcedureName = "Pharmacy_InsertCurrentStock";
                        oTransQuery.SQLParameters.Add(new SQLParameter("@StockID", 0));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ItemID  ", oBObj.ItemID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@CompanyID ", oBObj.CompanyID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Batch  ", oBObj.Item[i].ApplyBatch));
                        string[] exp = oBObj.Item[i].expDate.Split('/');
                        if (exp[1].ToString().Length == 2)
                        {
                            exp[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + exp[1];
                        }
                        string dateEx = "01/" + exp[0] + "/" + exp[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@ExpDate", DateTime.ParseExact(dateEx, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        string[] mfg = oBObj.Item[i].mfgDate.Split('/');
                        if (mfg[1].ToString().Length == 2)
                        {
                            mfg[1] = DateTime.Now.Date.ToString("yyyy").Substring(0, 2) + mfg[1];
                        }
                        string datemfg = "01/" + mfg[0] + "/" + mfg[1];
                        oTransQuery.SQLParameters.Add(new SQLParameter("@MfgDate", DateTime.ParseExact(datemfg, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@Opening  ", oBObj.Item[i].TotalQty));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@PQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@PReturnQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SaleQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SaleReturnQty  ", "0"));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        oTransQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oTransQuery.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                        oQueryList.Add(oTransQuery);
                    }
                }
                #endregion
                primaryKeyQueryIndex = 1;
                // Runs the header update and all inserts in one executor call. A malformed line
                // date throws while the queue is being built, so in that case nothing is sent.
                ExecuteQuery.ExecuteNonQuery(oQueryList);
                var OpeningID = Convert.ToInt32(oQueryList[0].SQLParameters.GetParameterByName("@OpeningID").ParameterValue);
                return OpeningID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes opening stock through Pharmacy_DeleteOpeningStock. The record is identified by
        /// ItemID rather than by OpeningID, and LoginID is passed along with it.
        /// </summary>
        public void Delete(int ItemID,int LoginID)
        {
            string procedureName = "";
            ParameterList oParamList = new ParameterList();
            try
            {
                procedureName = "Pharmacy_DeleteOpeningStock";
                oParamList.Add(new SQLParameter("@ItemID", ItemID));
                oParamList.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(procedureName, oParamList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
