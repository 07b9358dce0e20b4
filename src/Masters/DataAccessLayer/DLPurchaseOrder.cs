/*
 * Reads and writes purchase orders and their item lines through stored procedures. Add and Update
 * build a TransactionQueryList: the first query writes the order header and each later query
 * writes one item row. The whole list then goes to ExecuteQuery.ExecuteNonQuery in a single call.
 * Add links item rows to the header's newly generated @POID through key mappings, while Update
 * deletes the order's items and reinserts the current ones. GetObjectList and GetPurchaseObject
 * read orders back, turning database dates into dd/MM/yyyy strings.
 */
using Database.Common;
using Database.DatabaseHelper;
using System;
using System.Collections.Generic;
using Masters.BusinessObjects;
using System.Data;
using System.Globalization;

namespace Masters.DataAccessLayer
{
    public class DLPurchaseOrder
    {
        public int Add(BOPurchaseOrder oBObj)
        {
            TransactionQueryList Tcom = new TransactionQueryList();
            TransactionQuery objTQuery;
            int POListIndex = -1;
            try
            {

                objTQuery = new TransactionQuery();
                objTQuery.ProcedureName = "Pharmacy_InsertPurchaseOrder";
                // @POID starts at 0 and is registered as this query's primary key, so that item
                // queries can take its value through their foreign-key mapping.
                objTQuery.SQLParameters.Add(new SQLParameter("@POID",0));
                objTQuery.PrimaryKeyList.Add(new Key("@POID"));


                // The header query is the first entry added to Tcom, so its index is 0. Every item
                // query points at this index, so the header must stay the first query added.
                POListIndex = 0;
                objTQuery.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                objTQuery.SQLParameters.Add(new SQLParameter("@OrderNo", oBObj.OrderNo));
                objTQuery.SQLParameters.Add(new SQLParameter("@OrderKey",0));
                // PODate is turned into text and parsed with the exact pattern dd/MM/yyyy. Any
                // other layout, such as a day without a leading zero or a time part, makes
                // ParseExact throw a FormatException before anything is executed.
                objTQuery.SQLParameters.Add(new SQLParameter("@PODate", DateTime.ParseExact(oBObj.PODate.ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                objTQuery.SQLParameters.Add(new SQLParameter("@LedgerID", oBObj.LedgerId));
                objTQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                objTQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                Tcom.Add(objTQuery);
                

                // This changes the caller's list: items with ItemID zero or negative are dropped,
                // so the check inside the loop always passes. If no items are left, only the
                // header is written.
                oBObj.Item.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.Item.Count; i++)
                {
                    if (oBObj.Item[i].ItemID > 0)
                    {
                        objTQuery = new TransactionQuery();
                        objTQuery.ProcedureName = "Pharmacy_InsertPurchaseOrderItem";
                        objTQuery.SQLParameters.Add(new SQLParameter("@POItemID", 0));
                        objTQuery.SQLParameters.Add(new SQLParameter("@POID", 0));
                        // Ties this item's @POID to the @POID of the query at
                        // PrimaryKeyQueryIndex, which is the header query.
                        objTQuery.ForeignKeyList.Add(new ForeignKey("@POID", "@POID"));
                        objTQuery.PrimaryKeyQueryIndex = POListIndex;
                        objTQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.Item[i].ItemID));
                        // Business-object fields map to procedure parameters under different
                        // names: BoxQty goes to @Qty, TotalQty to @NetQty and MRP to @Rate.
                        objTQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.Item[i].BoxQty));
                        objTQuery.SQLParameters.Add(new SQLParameter("@Deal", oBObj.Item[i].Deal));
                        objTQuery.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.Item[i].TotalQty ));
                        objTQuery.SQLParameters.Add(new SQLParameter("@Rate", oBObj.Item[i].MRP));
                        objTQuery.SQLParameters.Add(new SQLParameter("@Total", oBObj.Item[i].TotalAmount));
                        Tcom.Add(objTQuery);
                    }
                }

                ExecuteQuery.ExecuteNonQuery(Tcom);
                // Despite its name, this variable holds the generated order ID taken from the
                // first query's parameter, not a row count.
                int intRowsAffected = Convert.ToInt32(Tcom[0].SQLParameters.GetParameterByName("@POID").ParameterValue);
                return intRowsAffected;
            }
            catch (Exception)
            {

                // Exceptions reach the caller unchanged; the rethrow keeps the original stack
                // trace.
                throw;
            }
        }

        /// <summary>
        /// Rewrites the header, then replaces the whole item set. The method returns the POID it
        /// was given, not a value from the database.
        /// </summary>
        public int Update(BOPurchaseOrder oBObj)
        {
            TransactionQueryList Tcom = new TransactionQueryList();
            try
            {
                TransactionQuery objTQuery = new TransactionQuery();
                objTQuery.ProcedureName = "Pharmacy_UpdatePurchaseOrder";
                objTQuery.SQLParameters.Add(new SQLParameter("@POID", oBObj.POID));
                objTQuery.SQLParameters.Add(new SQLParameter("@CompanyID", oBObj.CompanyID));
                objTQuery.SQLParameters.Add(new SQLParameter("@OrderNo", oBObj.OrderNo));
                objTQuery.SQLParameters.Add(new SQLParameter("@OrderKey", 0));
                objTQuery.SQLParameters.Add(new SQLParameter("@PODate", DateTime.ParseExact(oBObj.PODate.ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                objTQuery.SQLParameters.Add(new SQLParameter("@LedgerID", oBObj.LedgerId));
                objTQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                objTQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                Tcom.Add(objTQuery);

                // The delete is queued after the header update and before the inserts. If it ran
                // after them, it would remove the rows that had just been inserted.
                objTQuery = new TransactionQuery();
                objTQuery.ProcedureName = "Pharmacy_DeletePurchaseOrderItem";
                objTQuery.SQLParameters.Add(new SQLParameter("@POID", oBObj.POID));
                Tcom.Add(objTQuery);

                // As in Add, this drops items whose ItemID is zero or less from the caller's list.
                // An empty list leaves the order with no items once the delete has run.
                oBObj.Item.RemoveAll(li => li.ItemID <= 0);
                for (int i = 0; i < oBObj.Item.Count; i++)
                {
                    if (oBObj.Item[i].ItemID > 0)
                    {
                        objTQuery = new TransactionQuery();
                        objTQuery.ProcedureName = "Pharmacy_InsertPurchaseOrderItem";
                        // The order ID is already known here, so it is passed directly. There is
                        // no key mapping and no @POItemID parameter, unlike in Add.
                        objTQuery.SQLParameters.Add(new SQLParameter("@POID", oBObj.POID));
                        objTQuery.SQLParameters.Add(new SQLParameter("@ItemID", oBObj.Item[i].ItemID));
                        objTQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.Item[i].BoxQty));
                        objTQuery.SQLParameters.Add(new SQLParameter("@Deal", oBObj.Item[i].Deal));
                        objTQuery.SQLParameters.Add(new SQLParameter("@NetQty", oBObj.Item[i].TotalQty));
                        objTQuery.SQLParameters.Add(new SQLParameter("@Rate", oBObj.Item[i].MRP));
                        objTQuery.SQLParameters.Add(new SQLParameter("@Total", oBObj.Item[i].TotalAmount));
                        Tcom.Add(objTQuery);
                    }
                }

                ExecuteQuery.ExecuteNonQuery(Tcom);
                int intRowsAffected = oBObj.POID;
                return intRowsAffected;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// FDate and TDate must be strings in exactly dd/MM/yyyy form, or ParseExact throws before
        /// the procedure is called. Each result row becomes a summary object with ID, number, date,
        /// vendor and company text.
        /// </summary>
        public List<BOPurchaseOrder> GetObjectList(string FDate,string TDate ,int SessionID)
        {
            string strProcedure = "";
            DataTableReader dtReader;
            List<BOPurchaseOrder> oList = new List<BOPurchaseOrder>();
            BOPurchaseOrder oBObj = null;
            try
            {
                strProcedure = "Pharmacy_GetPurchaseOrderList";
                ParameterList objParmList = new ParameterList();
                objParmList.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate ,"dd/MM/yyyy", CultureInfo.InvariantCulture)));
                objParmList.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                objParmList.Add(new SQLParameter("@SessionID",SessionID));

                dtReader = ExecuteQuery.ExecuteReader(strProcedure, objParmList);
                while (dtReader.Read())
                {
                    int intRecordCount = 0;
                    oBObj = new BOPurchaseOrder();
                    oBObj.POID = Convert.ToInt32(dtReader["POID"]);
                    oBObj.OrderNo = dtReader["OrderNo"].ToString();
                    // The stored date is turned into text and parsed again with Convert.ToDateTime
                    // under the current culture. It is then stored as a dd/MM/yyyy string, the
                    // same form Add and Update expect to parse.
                    DateTime dt = Convert.ToDateTime(dtReader["PODate"].ToString());
                    oBObj.PODate = dt.ToString("dd/MM/yyyy");
                    oBObj.Vendor = dtReader["VendorName"].ToString();
                    oBObj.Company = dtReader["CompanyType"].ToString();

                    oList.Add(oBObj);
                    intRecordCount++;
                }
                dtReader.Close();
                return oList;
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Expects the procedure to return the header in the first table and its items in the
        /// second.
        /// </summary>
        public BOPurchaseOrder GetPurchaseObject(int POID)
        {
            string strProcedure = "";
            DataSet dsTemp;
            // If the first table has no rows, this default object is returned as it is. Callers
            // get an empty order rather than null, and its items are not filled.
            BOPurchaseOrder oBObj = new BOPurchaseOrder();
            ParameterList objParmList = new ParameterList();
            try
            {
                strProcedure = "Pharmacy_GetPurchaseByPOID";
                objParmList.Add(new SQLParameter("@POID", POID));
                dsTemp = ExecuteQuery.ExecuteDataSet(strProcedure, objParmList);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    oBObj = new BOPurchaseOrder();
                    // Only the first header row is read; any further rows in that table are
                    // ignored.
                    oBObj.POID = Convert.ToInt32(dsTemp.Tables[0].Rows[0]["POID"]);
                    oBObj.CompanyID = Convert.ToInt32(dsTemp.Tables[0].Rows[0]["CompanyID"]);
                    oBObj.OrderNo = dsTemp.Tables[0].Rows[0]["OrderNo"].ToString();
                    DateTime dt = Convert.ToDateTime(dsTemp.Tables[0].Rows[0]["PODate"].ToString());
                    oBObj.PODate = dt.ToString("dd/MM/yyyy");
                    oBObj.LedgerId = Convert.ToInt32(dsTemp.Tables[0].Rows[0]["LedgerId"]);
                  
                    oBObj.Item = new List<BOItem>();
                    // Every row of the second table becomes one BOItem. The column names mirror
                    // the parameters used when the items were written.
                    for (int i = 0; i < dsTemp.Tables[1].Rows.Count; i++)
                    {
                        BOItem ooBobj = new BOItem();
                        ooBobj.ItemID = Convert.ToInt32(dsTemp.Tables[1].Rows[i]["ItemID"]);
                        ooBobj.ItemName = dsTemp.Tables[1].Rows[i]["ItemName"].ToString();
                        ooBobj.ItemCode = dsTemp.Tables[1].Rows[i]["ItemCode"].ToString();
                        // BoxQty is kept as a string, while Deal and NetQty are parsed from their
                        // text into integers. A non-numeric value in either of those columns
                        // throws here.
                        ooBobj.BoxQty = dsTemp.Tables[1].Rows[i]["Qty"].ToString();
                        ooBobj.Deal = Convert.ToInt32(dsTemp.Tables[1].Rows[i]["Deal"].ToString());
                        ooBobj.TotalQty = Convert.ToInt32(dsTemp.Tables[1].Rows[i]["NetQty"].ToString());
                        ooBobj.MRP = Convert.ToDecimal(dsTemp.Tables[1].Rows[i]["Rate"].ToString());
                        // Total is converted directly from the column value, while Rate goes
                        // through ToString first.
                        ooBobj.TotalAmount = Convert.ToDecimal(dsTemp.Tables[1].Rows[i]["Total"]);
                        oBObj.Item.Add(ooBobj);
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
        /// Runs the delete procedure with the acting LoginID as a one-query batch. Success is
        /// reported with the string "Done".
        /// </summary>
        public string DeletePurchaseOrder(int POID,int LoginID)
        {
            TransactionQueryList Tcom = new TransactionQueryList();
            try
            {
                TransactionQuery objTQuery = new TransactionQuery();
                objTQuery = new TransactionQuery();
                objTQuery.ProcedureName = "Pharmacy_DeletePurchaseOrder";
                objTQuery.SQLParameters.Add(new SQLParameter("@POID", POID));
                objTQuery.SQLParameters.Add(new SQLParameter("@LoginID", LoginID));
                Tcom.Add(objTQuery);
                ExecuteQuery.ExecuteNonQuery(Tcom);
                return "Done";
            }
            catch (Exception)
            {

                // Unlike the other methods, any exception here is caught and reported as the
                // string "false" instead of being thrown. Callers must compare the returned text
                // to detect failure.
                return "false";
            }
        }
    }
}
