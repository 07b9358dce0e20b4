/*
 * Reads and writes barcode records and their lookup lists through named stored procedures. Each
 * call builds a fresh ParameterList and runs it through the shared ExecuteQuery helper. Reader
 * rows are walked one by one and copied field by field into business objects, with dates turned
 * into display strings. Add sends the record id as an in-out parameter and returns what the
 * procedure writes back, while Update returns the id it was given. The remaining methods return
 * centre and user lookup lists, or a single integer read from a column named Id.
 */
using System;
using Masters.BusinessObjects;
using Database.DatabaseHelper;
using System.Data;
using System.Data.SqlClient;
using Database.Common;

namespace Masters.DataAccessLayer
{
   /// <summary>
   /// Holds no fields, so each method can be called on any instance and in any order.
   /// </summary>
   public class DLBarcode
    {
        /// <summary>
        /// Each row becomes a BOBarcode carrying display names for centre, assigned centre and user
        /// rather than their ids; an empty result yields an empty list, not null.
        /// </summary>
        public BOBarcodeList GetObjectList()
        {
            string procName = "";
            DataTableReader dtReader;
            BOBarcodeList olList = new BOBarcodeList();
            BOBarcode oBarcode = null;
            
            try
            {
                procName = "usp_MASTERS_GetBarcodeList";
                dtReader = ExecuteQuery.ExecuteReader(procName);
                while (dtReader.Read())
                {
                    oBarcode = new BOBarcode();
                    // List rows always carry a BarcodeMasterId of zero; only GetObject reads the
                    // real value from the database.
                    oBarcode.BarcodeMasterId = 0;
                    oBarcode.BarcodeId = Convert.ToInt32(dtReader["BarcodeId"]);
                    // The date is kept as text with a two-digit day, a month abbreviation from the
                    // current culture and a four-digit year; a null Dated column makes
                    // Convert.ToDateTime throw InvalidCastException.
                    oBarcode.Dated = Convert.ToDateTime(dtReader["Dated"]).ToString("dd-MMM-yyyy");
                    oBarcode.BRNo = Convert.ToInt32(dtReader["BRNo"]);
                    oBarcode.Centre = dtReader["CentreName"].ToString();
                    oBarcode.AssignCentre = dtReader["AssignName"].ToString();
                    oBarcode.User = dtReader["User"].ToString();
                    olList.Add(oBarcode);    
                }
                return olList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when the procedure yields no rows; if it yields several, each row replaces
        /// the object and the last one is returned.
        /// </summary>
        public BOBarcode GetObject(int BarcodeId)
        {
            string procName = "";
            DataTableReader dtReader;
            BOBarcode oBarcode = null;
            ParameterList oPL = new ParameterList();

            try
            {
                procName = "usp_MASTERS_GetBarcodeByID";

                oPL.Add(new SQLParameter("@BarcodeId", BarcodeId));

                dtReader = ExecuteQuery.ExecuteReader(procName, oPL);
                while (dtReader.Read())
                {
                    oBarcode = new BOBarcode();
                    // Unlike the list, this reads raw ids for centre, user and assigned centre
                    // plus the MaxBRNo and MinBRNo columns, and does not set the name properties.
                    oBarcode.BarcodeMasterId = Convert.ToInt32(dtReader["BarcodeMasterId"]);
                    oBarcode.BarcodeId = Convert.ToInt32(dtReader["BarcodeId"]);
                    oBarcode.CentreId = Convert.ToInt32(dtReader["CentreId"]);
                    oBarcode.Dated = Convert.ToDateTime(dtReader["Dated"]).ToString("dd-MMM-yyyy");
                    oBarcode.BRNo = Convert.ToInt32(dtReader["BRNo"]);
                    oBarcode.UserID = Convert.ToInt32(dtReader["UserID"]);
                    oBarcode.AsignCentreId = Convert.ToInt32(dtReader["AsignCentreId"]);
                    oBarcode.MaxBRNo  = Convert.ToInt32(dtReader["MaxBRNo"]);
                    oBarcode.MinBRNo = Convert.ToInt32(dtReader["MinBRNo"]);

                }
                return oBarcode;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes by BarcodeId alone; unlike DLBillType.Delete, no login id is passed.
        /// </summary>
        public void Delete(int BarcodeId)
        {
            string procName = "";
            ParameterList oPL = new ParameterList();
            try
            {

                procName = "usp_MASTERS_DeleteBarcode";

                oPL.Add(new SQLParameter("@BarcodeId", BarcodeId));

                ExecuteQuery.ExecuteNonQuery(procName, oPL, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Add(BOBarcode oBBarcode)
        {
            ParameterList oPL = new ParameterList();
            string procName = "";
            try
            {
                procName = "usp_MASTERS_InsertBarcode";

                // The id parameter must stay first, because it is marked InputOutput through index
                // 0 and read back through index 0 after execution; adding a parameter ahead of it
                // would make Add return that other value.
                oPL.Add(new SQLParameter("@BarcodeMasterId", oBBarcode.BarcodeMasterId));
                oPL[0].ParameterDirection = ParameterDirection.InputOutput;
                oPL.Add(new SQLParameter("@BarcodeId", oBBarcode.BarcodeId));
                oPL.Add(new SQLParameter("@CentreId", oBBarcode.CentreId));
                oPL.Add(new SQLParameter("@Dated", oBBarcode.Dated));
                oPL.Add(new SQLParameter("@BRNo", oBBarcode.BRNo));
                // Barcode is sent on write, but neither read method copies a Barcode column back,
                // so it does not round-trip through GetObject.
                oPL.Add(new SQLParameter("@Barcode", oBBarcode.Barcode));
                oPL.Add(new SQLParameter("@UserID", oBBarcode.UserID));
                oPL.Add(new SQLParameter("@AsignCentreId", oBBarcode.AsignCentreId));
                oPL.Add(new SQLParameter("@LoginID", oBBarcode.LoginID));
                ExecuteQuery.ExecuteNonQuery(procName, oPL, 0);
                // Returns the id as written back by the procedure; the value sent in is only its
                // starting value.
                return Convert.ToInt32(oPL[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the same parameters as Add, but all as inputs, so the return value is the
        /// BarcodeMasterId passed in rather than anything read back from the database.
        /// </summary>
        public int Update(BOBarcode oBBarcode)
        {
            ParameterList oPL = new ParameterList();
            string procName = "";
            try
            {
                procName = "usp_MASTERS_UpdateBarcode";

                oPL.Add(new SQLParameter("@BarcodeMasterId", oBBarcode.BarcodeMasterId));
                oPL.Add(new SQLParameter("@BarcodeId", oBBarcode.BarcodeId));
                oPL.Add(new SQLParameter("@CentreId", oBBarcode.CentreId));
                oPL.Add(new SQLParameter("@Dated", oBBarcode.Dated));
                oPL.Add(new SQLParameter("@BRNo", oBBarcode.BRNo));
                oPL.Add(new SQLParameter("@Barcode", oBBarcode.Barcode));
                oPL.Add(new SQLParameter("@UserID", oBBarcode.UserID));
                oPL.Add(new SQLParameter("@AsignCentreId", oBBarcode.AsignCentreId));
                oPL.Add(new SQLParameter("@LoginID", oBBarcode.LoginID));

                ExecuteQuery.ExecuteNonQuery(procName, oPL, 0);
                
                return oBBarcode.BarcodeMasterId;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each row becomes a BOCentre with only CentreID and CentreName set; an empty result gives
        /// an empty list.
        /// </summary>
        public BOCentreList GetBarcodeCentreList()
        {
            string procName = "";
            DataTableReader dtReader;
            BOCentreList olList = new BOCentreList();
            BOCentre oBarcodeCentreList = null;
            try
            {
                procName = "usp_MASTERS_GetBarcodeCentreList";
                dtReader = ExecuteQuery.ExecuteReader(procName);
                while (dtReader.Read())
                {
                    oBarcodeCentreList = new BOCentre();
                    oBarcodeCentreList.CentreID = Convert.ToInt32(dtReader["CentreID"]);
                    oBarcodeCentreList.CentreName = dtReader["CentreName"].ToString();
                    olList.Add(oBarcodeCentreList);
                }
                return olList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each row becomes a BOUsers with only UserId and UserName set; an empty result gives an
        /// empty list.
        /// </summary>
        public BOUsersList GetBarcodeUserList()
        {
            string procName = "";
            DataTableReader dtReader;
            BOUsersList olList = new BOUsersList();
            BOUsers oBarcodeUserList = null;
            try
            {
                procName = "usp_MASTERS_GetBarcodeUserList";
                dtReader = ExecuteQuery.ExecuteReader(procName);
                while (dtReader.Read())
                {
                    oBarcodeUserList = new BOUsers();
                    oBarcodeUserList.UserId = Convert.ToInt32(dtReader["UserId"]);
                    oBarcodeUserList.UserName = dtReader["UserName"].ToString();
                    olList.Add(oBarcodeUserList);
                }
                return olList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the Id column of the first row the procedure yields for the centre. It relies on
        /// at least one row being present, because the column is read without testing the result of
        /// Read, and a null Id throws on conversion.
        /// </summary>
        public int GetBRNoByCentreId(int CentreId)
        {
            string procName = "";
            DataTableReader dtReader;
            ParameterList oPL = new ParameterList();
            try
            {
                procName = "usp_MASTERS_GetBarcodeBRNoByCentreId";
                oPL.Add(new SQLParameter("@CentreID",CentreId));
                dtReader = ExecuteQuery.ExecuteReader(procName, oPL);
                dtReader.Read();
                int oBarcode = Convert.ToInt32(dtReader["Id"]);
                return oBarcode;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Follows the same single-value pattern as GetBRNoByCentreId, but sends the ParameterList
        /// empty.
        /// </summary>
        public int GetMaxBarcodeId()
        {
            string procName = "";
            DataTableReader dtReader;
            ParameterList oPL = new ParameterList();
            try
            {
                procName = "usp_MASTERS_GetBarcodeMaxBarcodeId";
                dtReader = ExecuteQuery.ExecuteReader(procName, oPL);
                dtReader.Read();
                int oBarcode = Convert.ToInt32(dtReader["Id"]);
                return oBarcode;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
