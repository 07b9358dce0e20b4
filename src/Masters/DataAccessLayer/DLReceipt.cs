/*
 * Maps receipt business objects to stored procedure calls made through ExecuteQuery, and maps the
 * rows those procedures return back into BOReceipt objects. Add fills a ParameterList from one
 * BOReceipt and reads the new receipt id back from an InputOutput parameter. CancelReceipt queues
 * two procedures in a TransactionQueryList and runs them together in one call. The lookup methods
 * read each row with a DataTableReader and copy its columns into a new BOReceipt. Incoming dates
 * are dd/MM/yyyy strings parsed with the invariant culture, and dates read back are formatted as
 * strings again; EntryMode picks which columns a patient row has.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Data;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;
using System.Globalization;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Holds no fields, so no state carries from one call to the next. Every method builds its own
    /// parameter list. Each catch block only rethrows, so any exception from parsing or from the
    /// database reaches the caller unchanged.
    /// </summary>
    public class DLReceipt
    {
        #region "Con/Destructor Methods"
        /// <summary>
        /// Nothing to set up, because the class has no state.
        /// </summary>
        public DLReceipt()
        {

        }
        #endregion "Con/Destructor Methods"

        #region "Custom Methods /Function"

        #region "Add"
        /// <summary>
        /// Inserts one receipt and returns the id that the procedure writes back. ReceiptDate must
        /// be exactly two-digit day, two-digit month and four-digit year separated by slashes, or
        /// ParseExact throws a FormatException before the procedure runs. ReceiptTime is not taken
        /// from oBReceipt; it is stamped from the clock at call time.
        /// </summary>
        public int Add(BOReceipt oBReceipt)
        {
            var plParams = new ParameterList();
            string strSpName = "";
            int intReceiptID;
            try
            {
                strSpName = "usp_TRANSACTIONS_ReceiptInsertReceipt";
                // The id parameter is seeded with 0 and must stay at index 0. The next line sets
                // its direction by index, and the value is read back from index 0 after execution,
                // so inserting a parameter ahead of it would read the wrong value.
                plParams.Add(new SQLParameter("@ReceiptID", (0)));
                plParams[0].ParameterDirection = ParameterDirection.InputOutput;
                plParams.Add(new SQLParameter("@BillTypeID", oBReceipt.BillTypeID));
                plParams.Add(new SQLParameter("@ReceiptKey", oBReceipt.ReceiptKey));
                plParams.Add(new SQLParameter("@ReceiptNo", oBReceipt.ReceiptNo));
                plParams.Add(new SQLParameter("@SlipNo", oBReceipt.SlipNo));
                plParams.Add(new SQLParameter("@ReceiptDate", DateTime.ParseExact(oBReceipt.ReceiptDate, "dd/MM/yyyy",
                                              CultureInfo.InvariantCulture)));
                // DateTime.Now already has Local kind, so ToLocalTime leaves it unchanged.
                // ToLongTimeString formats the time with the current culture's long time pattern,
                // so the text sent depends on the thread culture.
                plParams.Add(new SQLParameter("@ReceiptTime", DateTime.Now.ToLocalTime().ToLongTimeString()));
                plParams.Add(new SQLParameter("@ReceiptType", oBReceipt.ReceiptType));
                plParams.Add(new SQLParameter("@EntryMode", oBReceipt.EntryMode));
                plParams.Add(new SQLParameter("@DeptID", oBReceipt.DeptID));
                plParams.Add(new SQLParameter("@RegID", oBReceipt.RegID));
                plParams.Add(new SQLParameter("@Payable", oBReceipt.Payable));
                plParams.Add(new SQLParameter("@Paid", oBReceipt.Paid));
                plParams.Add(new SQLParameter("@Balance", oBReceipt.Balance));
                plParams.Add(new SQLParameter("@PayMode", oBReceipt.PayMode));

                plParams.Add(new SQLParameter("@RefNo", oBReceipt.RefNo));
                // An empty RefDate becomes a database NULL. Any other value goes through
                // ParseExact, so a null RefDate reaches ParseExact and throws
                // ArgumentNullException rather than being sent as NULL.
                if (oBReceipt.RefDate == "")
                {
                    plParams.Add(new SQLParameter("@RefDate", DBNull.Value));
                }
                else
                {
                    plParams.Add(new SQLParameter("@RefDate", DateTime.ParseExact(oBReceipt.RefDate, "dd/MM/yyyy",
                                              CultureInfo.InvariantCulture)));
                }
               
                plParams.Add(new SQLParameter("@RefAmount", oBReceipt.RefAmount));
                plParams.Add(new SQLParameter("@BankId", oBReceipt.BankId));
                plParams.Add(new SQLParameter("@Branch", oBReceipt.Branch));
                plParams.Add(new SQLParameter("@SessionID", oBReceipt.SessionID));
                plParams.Add(new SQLParameter("@LoginID", oBReceipt.LoginID));

                // Once this returns, the procedure's output for @ReceiptID has been copied back
                // into plParams[0].
                ExecuteQuery.ExecuteNonQuery(strSpName, plParams, 0);

                // Convert.ToInt32 accepts the boxed value the procedure returned. If the procedure
                // leaves the parameter at its seed, the method returns 0.
                intReceiptID = Convert.ToInt32(plParams[0].ParameterValue);

            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace intact.
                throw;

            }
            return intReceiptID;
        }
        #endregion
        #region "CancelReceipt"
        /// <summary>
        /// Cancels a receipt by sending two procedure calls in a single ExecuteNonQuery call, in
        /// the order they are added. RegID and EntryMode go only to the first procedure. Remark,
        /// ReceiptID and LoginID go to both. Nothing is returned, so a caller learns of failure
        /// only through an exception.
        /// </summary>
        public void CancelReceipt(int ReceiptID, int RegID, string Remark, int LoginID, string EntryMode)
        {

            TransactionQueryList transList = new TransactionQueryList();
            try
            {
                //Update OPD/IPD/FU Table 
                TransactionQuery transQuery = new TransactionQuery();
                transQuery.ProcedureName = "usp_TRANSACTIONS_ReceiptCancelOPDUpdate";
                transQuery.SQLParameters.Add(new SQLParameter("@CancelRemark", Remark));
                transQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", ReceiptID));
                transQuery.SQLParameters.Add(new SQLParameter("@LoginID", LoginID));
                transQuery.SQLParameters.Add(new SQLParameter("@RegID", RegID));
                transQuery.SQLParameters.Add(new SQLParameter("@EntryMode", EntryMode));
                transList.Add(transQuery);

                //Update Receipt Table for Cancel
                transQuery = new TransactionQuery();
                transQuery.ProcedureName = "usp_TRANSACTIONS_ReceiptCancelReceipt";
                transQuery.SQLParameters.Add(new SQLParameter("@CancelRemark", Remark));
                transQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", ReceiptID));
                transQuery.SQLParameters.Add(new SQLParameter("@LoginID", LoginID));
                transList.Add(transQuery);


                ExecuteQuery.ExecuteNonQuery(transList);

            }
            catch (Exception)
            {
                throw;

            }

        }

        #endregion

        #region "To Get ReceiptNo & Key"
        /// <summary>
        /// Asks the procedure for the receipt number and key to use next for one bill type, session
        /// and date. Returns null when no row comes back. When several rows come back, it returns
        /// the object built from the last one, because each row replaces obj.
        /// </summary>
        public BOReceipt GetReceiptNo_Key(int BillTypeID, int SessionID, string RDate, string EntryMode)
        {
            string strSpname = "";
            BOReceipt objBO = new BOReceipt();
            DataTableReader objDR;
            BOReceipt obj = null;
            ParameterList parameterlistObj = new ParameterList();
            try
            {
                strSpname = "usp_TRANSACTIONS_GetReceiptNo";
                parameterlistObj.Add(new SQLParameter("@BillTypeID", BillTypeID));
                parameterlistObj.Add(new SQLParameter("@SessionID", SessionID));
                parameterlistObj.Add(new SQLParameter("@RDate", DateTime.ParseExact(RDate, "dd/MM/yyyy",
                                              CultureInfo.InvariantCulture)));
                // The receipt category is sent as the EntryMode text followed by "Receipt". For
                // example, EntryMode "2" sends "2Receipt".
                parameterlistObj.Add(new SQLParameter("@ReceiptFor", EntryMode + "Receipt"));

                objDR = ExecuteQuery.ExecuteReader(strSpname, parameterlistObj);
                while (objDR.Read())
                {
                    obj = new BOReceipt();
                    obj.ReceiptNo = objDR["ReceiptNo"].ToString();
                    // ReceiptKey goes through ToString before Convert.ToInt32. A NULL column
                    // becomes an empty string and throws FormatException instead of yielding 0.
                    obj.ReceiptKey = Convert.ToInt32(objDR["ReceiptKey"].ToString());

                }
                return obj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region "To Get Department List"
        /// <summary>
        /// Returns one BOReceipt per department row, holding only DeptID and the department code in
        /// Dept. When no rows come back the list is empty, never null.
        /// </summary>
        public BOReceiptList GetDepartmentList(string EntryMode)
        {
            string strSpname = "";
            DataTableReader objDR;
            BOReceiptList obj1 = new BOReceiptList();
            BOReceipt obj = null;
            ParameterList parameterlistObj = new ParameterList();
            try
            {
                strSpname = "[usp_TRANSACTIONS_ReceiptGetDepartmentList]";
                parameterlistObj.Add(new SQLParameter("@EntryMode", EntryMode));

                objDR = ExecuteQuery.ExecuteReader(strSpname, parameterlistObj);
                while (objDR.Read())
                {
                    obj = new BusinessObjects.BOReceipt();
                    // Convert.ToInt32 on the raw column value throws InvalidCastException when
                    // DeptID is NULL.
                    obj.DeptID = Convert.ToInt32(objDR["DeptID"]);
                    obj.Dept = objDR["DeptCode"].ToString();
                    obj1.Add(obj);


                }
                return obj1;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
        #region "To Get Patient / Receipt List"
        /// <summary>
        /// openfor chooses between the patient list and the receipt list. Any other value runs no
        /// query and returns an empty list. DeptID is passed on, as a string, only for the receipt
        /// list. FDate and TDate must both be dd/MM/yyyy strings in either branch.
        /// </summary>
        public BOReceiptList GetObjectList(string EntryMode, string FDate, string TDate, string openfor, string DeptID)
        {
            string strSpname = "";
            DataTableReader objDR;
            ParameterList parameterlistObj = new ParameterList();
            BOReceiptList objlist = new BOReceiptList();
            BOReceipt objBO = null;
            try
            {
                if (openfor == "PatientList")
                {
                    strSpname = "[usp_TRANSACTIONS_ReceiptGetPatientList]";
                    parameterlistObj.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy",
                                              CultureInfo.InvariantCulture)));
                    parameterlistObj.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy",
                                              CultureInfo.InvariantCulture)));
                    parameterlistObj.Add(new SQLParameter("@EntryMode", EntryMode));

                    // The same reader is read by whichever EntryMode block below matches. At most
                    // one block can match. If EntryMode is not "1" to "4", the query still runs
                    // but no row is read, and the list comes back empty.
                    objDR = ExecuteQuery.ExecuteReader(strSpname, parameterlistObj);


                    // OPD rows carry a Dated column and a Room column but no money columns, so
                    // Payable, Paid and Balance stay at their defaults for this mode.
                    if (EntryMode == "1")// for OPD
                    {
                        while (objDR.Read())
                        {
                            objBO = new BusinessObjects.BOReceipt();
                            objBO.RegID = Convert.ToInt32(objDR["RegID"].ToString());
                            // Dated is parsed with Convert.ToDateTime under the current culture,
                            // then reformatted with a month abbreviation. The abbreviation's text
                            // also follows the current culture.
                            objBO.Dated = Convert.ToDateTime(objDR["Dated"].ToString()).ToString("dd/MMM/yyyy");
                            objBO.OPDNo = objDR["RegNo"].ToString();
                            objBO.PRN = objDR["PRN"].ToString();
                            objBO.PatientName = objDR["PatientName"].ToString();
                            objBO.AgeSex = objDR["AgeSex"].ToString();
                            objBO.RoomNo = objDR["Room"].ToString();
                            objlist.Add(objBO);
                        }
                    }
                    if (EntryMode == "2") // for Admission
                    {
                        while (objDR.Read())
                        {
                            objBO = new BusinessObjects.BOReceipt();
                            objBO.RegID = Convert.ToInt32(objDR["RegID"].ToString());
                            objBO.OPDNo = objDR["RegNo"].ToString();
                            objBO.PRN = objDR["PRN"].ToString();
                            objBO.PatientName = objDR["PatientName"].ToString();
                            objBO.AgeSex = objDR["AgeSex"].ToString();
                            objBO.Payable = Convert.ToDouble(objDR["Net"].ToString());
                            objBO.Paid = Convert.ToDouble(objDR["Paid"].ToString());
                            objBO.Balance = Convert.ToDouble(objDR["Balance"].ToString());
                            objlist.Add(objBO);
                        }
                    }
                    // Follow-up rows map the same columns as admission rows. Only the mode value
                    // sent to the procedure differs.
                    if (EntryMode == "3") // for OPD Follow up
                    {
                        while (objDR.Read())
                        {
                            objBO = new BusinessObjects.BOReceipt();
                            objBO.RegID = Convert.ToInt32(objDR["RegID"].ToString());
                            objBO.OPDNo = objDR["RegNo"].ToString();
                            objBO.PRN = objDR["PRN"].ToString();
                            objBO.PatientName = objDR["PatientName"].ToString();
                            objBO.AgeSex = objDR["AgeSex"].ToString();
                            objBO.Payable = Convert.ToDouble(objDR["Net"].ToString());
                            objBO.Paid = Convert.ToDouble(objDR["Paid"].ToString());
                            objBO.Balance = Convert.ToDouble(objDR["Balance"].ToString());
                            objlist.Add(objBO);
                        }
                    }
                    if (EntryMode == "4") // for IP Follow up
                    {
                        while (objDR.Read())
                        {
                            objBO = new BusinessObjects.BOReceipt();
                            objBO.RegID = Convert.ToInt32(objDR["RegID"].ToString());
                            objBO.OPDNo = objDR["RegNo"].ToString();
                            objBO.PRN = objDR["PRN"].ToString();
                            objBO.PatientName = objDR["PatientName"].ToString();
                            objBO.AgeSex = objDR["AgeSex"].ToString();
                            objBO.Payable = Convert.ToDouble(objDR["Net"].ToString());
                            objBO.Paid = Convert.ToDouble(objDR["Paid"].ToString());
                            objBO.Balance = Convert.ToDouble(objDR["Balance"].ToString());
                            objlist.Add(objBO);
                        }
                    }
                }
                else if (openfor == "ReceiptList")
                {
                    // The receipt list reads one fixed column set whatever EntryMode is. EntryMode
                    // and DeptID are only passed through as filters.
                    strSpname = "[usp_TRANSACTIONS_ReceiptGetListByDate]";
                    parameterlistObj.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy",
                                              CultureInfo.InvariantCulture)));
                    parameterlistObj.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy",
                                              CultureInfo.InvariantCulture)));
                    parameterlistObj.Add(new SQLParameter("@EntryMode", EntryMode));
                    parameterlistObj.Add(new SQLParameter("@DeptID", DeptID ));
                    objDR = ExecuteQuery.ExecuteReader(strSpname, parameterlistObj);

                    while (objDR.Read())
                    {
                        objBO = new BusinessObjects.BOReceipt();
                        objBO.ReceiptID  = Convert.ToInt32(objDR["ReceiptID"]);
                        objBO.ReceiptNo = objDR["ReceiptNo"].ToString();
                        // ReceiptDate comes back with a month abbreviation. Add parses only the
                        // numeric dd/MM/yyyy form, so this string cannot be passed to Add as it
                        // is.
                        objBO.ReceiptDate = Convert.ToDateTime(objDR["ReceiptDate"]).ToString("dd/MMM/yyyy");
                        objBO.AgeSex = objDR["AgeSex"].ToString();
                        // The receipt list names its patient column Patient, while the
                        // patient-list procedures name it PatientName.
                        objBO.PatientName = objDR["Patient"].ToString();
                        objBO.DoctorName = objDR["DoctorName"].ToString();
                        objBO.Dept = objDR["DeptCode"].ToString();
                        objBO.RoomNo = objDR["RoomNo"].ToString();
                        objBO.Paid = Convert.ToDouble(objDR["Paid"].ToString());
                        objlist.Add(objBO);
                    }

                }
                return objlist;
            }
            catch (Exception)
            {

                throw;
            }

        }

        #endregion
        #region "To Get Patient"
        /// <summary>
        /// Loads one patient's registration details for the given mode. Returns null when there are
        /// no rows or EntryMode is outside "1" to "4". When several rows come back, it returns the
        /// last one read.
        /// </summary>
        public BOReceipt GetPatient(string EntryMode, int RegID)
        {
            string strSpname = "";
            DataTableReader objDR;
            ParameterList parameterlistObj = new ParameterList();
            BOReceipt objBO = new BOReceipt();
            BOReceipt obj = null;
            try
            {
                strSpname = "[usp_TRANSACTIONS_ReceiptGetPatientListByID]";
                parameterlistObj.Add(new SQLParameter("@RegID", RegID ));
                parameterlistObj.Add(new SQLParameter("@EntryMode", EntryMode));
                objDR = ExecuteQuery.ExecuteReader(strSpname, parameterlistObj);

                // Mode "1" reads a Room column and no money columns. Modes "2" to "4" read RoomNo,
                // Payable and Balance, so a change to a procedure's column names must be matched
                // in the right block.
                if (EntryMode == "1")
                {
                    while (objDR.Read())
                    {
                        obj = new BusinessObjects.BOReceipt();
                        obj.RegID = Convert.ToInt32(objDR["RegID"].ToString());
                        obj.RegNo = objDR["RegNo"].ToString();
                        obj.PRN = objDR["PRN"].ToString();
                        obj.PatientName = objDR["PatientName"].ToString();
                        obj.AgeSex = objDR["AgeSex"].ToString();
                        obj.RoomNo = objDR["Room"].ToString();
                        obj.DoctorName = objDR["DoctorName"].ToString();
                    }
                }
                else if (EntryMode =="2")
                {
                    while (objDR.Read())
                    {
                        obj = new BusinessObjects.BOReceipt();
                        obj.RegID = Convert.ToInt32(objDR["RegID"].ToString());
                        obj.RegNo = objDR["RegNo"].ToString();
                        obj.PRN = objDR["PRN"].ToString();
                        obj.PatientName = objDR["PatientName"].ToString();
                        obj.AgeSex = objDR["AgeSex"].ToString();
                        obj.Payable  = Convert.ToDouble(objDR["Payable"].ToString());
                        obj.Balance= Convert.ToDouble(objDR["Balance"].ToString());
                        obj.RoomNo = objDR["RoomNo"].ToString();
                        obj.DoctorName = objDR["DoctorName"].ToString();
                        
                    }
                }
                else if (EntryMode == "3")
                {
                    while (objDR.Read())
                    {
                        obj = new BusinessObjects.BOReceipt();
                        obj.RegID = Convert.ToInt32(objDR["RegID"].ToString());
                        obj.RegNo = objDR["RegNo"].ToString();
                        obj.PRN = objDR["PRN"].ToString();
                        obj.PatientName = objDR["PatientName"].ToString();
                        obj.AgeSex = objDR["AgeSex"].ToString();
                        obj.Payable = Convert.ToDouble(objDR["Payable"].ToString());
                        obj.Balance = Convert.ToDouble(objDR["Balance"].ToString());
                        obj.RoomNo = objDR["RoomNo"].ToString();
                        obj.DoctorName = objDR["DoctorName"].ToString();

                    }
                }
                else if (EntryMode == "4")
                {
                    while (objDR.Read())
                    {
                        obj = new BusinessObjects.BOReceipt();
                        obj.RegID = Convert.ToInt32(objDR["RegID"].ToString());
                        obj.RegNo = objDR["RegNo"].ToString();
                        obj.PRN = objDR["PRN"].ToString();
                        obj.PatientName = objDR["PatientName"].ToString();
                        obj.AgeSex = objDR["AgeSex"].ToString();
                        obj.Payable = Convert.ToDouble(objDR["Payable"].ToString());
                        obj.Balance = Convert.ToDouble(objDR["Balance"].ToString());
                        obj.RoomNo = objDR["RoomNo"].ToString();
                        obj.DoctorName = objDR["DoctorName"].ToString();

                    }
                }
             
                return obj;
            }
            catch (Exception)
            {

                throw;
            }

        }
        #endregion
        #region "To Get Receipt"
        /// <summary>
        /// Loads one receipt together with its patient details. EntryMode does not change the
        /// mapping here; it is only passed to the procedure. Returns null when the id matches no
        /// row.
        /// </summary>
        public BOReceipt GetReceipt(string EntryMode, int ReceiptID)
        {
            string strSpname = "";
            DataTableReader objDR;
            ParameterList parameterlistObj = new ParameterList();
            BOReceipt objBO = new BOReceipt();
                BOReceipt obj = null;
            try
            {
                strSpname = "[usp_TRANSACTIONS_ReceiptGetReceiptListByID]";
                parameterlistObj.Add(new SQLParameter("@ReceiptID", ReceiptID));
                parameterlistObj.Add(new SQLParameter("@EntryMode", EntryMode));
                objDR = ExecuteQuery.ExecuteReader(strSpname, parameterlistObj);
                
                    while (objDR.Read())
                    {
                        obj = new BusinessObjects.BOReceipt();
                        obj.AgeSex  = objDR["AgeSex"].ToString();
                        obj.ReceiptID = Convert.ToInt32(objDR["ReceiptID"].ToString());
                        obj.ReceiptNo = objDR["ReceiptNo"].ToString();
                        // ReceiptDate and RegDate come back in the numeric dd/MM/yyyy form that
                        // Add parses, unlike the abbreviated month used by GetObjectList.
                        obj.ReceiptDate  = Convert.ToDateTime(objDR["ReceiptDate"]).ToString("dd/MM/yyyy");
                        obj.EntryMode  = objDR["EntryMode"].ToString();
                        obj.DeptID= Convert.ToInt32(objDR["DeptID"].ToString());
                        obj.Paid  = Convert.ToDouble(objDR["Paid"].ToString());
                        obj.Balance = Convert.ToDouble(objDR["Balance"].ToString());
                        obj.PayMode = objDR["PayMode"].ToString();
                    
                        obj.RefNo = objDR["RefNo"].ToString();
                        // RefDate is copied as the column's plain ToString. A NULL becomes an
                        // empty string, which Add turns back into NULL. A real date comes out in
                        // the current culture's default date-and-time text, not in dd/MM/yyyy.
                        obj.RefDate = objDR["RefDate"].ToString();
                        // A NULL RefAmount or BankId makes the conversion throw FormatException,
                        // because the value passes through an empty string first.
                        obj.RefAmount = Convert.ToDouble(objDR["RefAmount"].ToString());
                        obj.BankId = Convert.ToInt32(objDR["BankId"].ToString());
                        obj.Branch = objDR["Branch"].ToString();
                        obj.DoctorName = objDR["DoctorName"].ToString();
                        obj.RoomNo = objDR["RoomNo"].ToString();
                        obj.Payable = Convert.ToDouble(objDR["Payable"].ToString());
                        obj.RegDate = Convert.ToDateTime(objDR["RegDate"]).ToString("dd/MM/yyyy");
                        obj.PatientName = objDR["PatientName"].ToString();
                        obj.Payable  = Convert.ToDouble(objDR["Payable"].ToString());
                        obj.PRN  = objDR["PRN"].ToString();
                        obj.RegNo = objDR["RegNo"].ToString();
                        obj.RegID  = Convert.ToInt32(objDR["RegID"].ToString());
                        
                    }
                
                return obj;
            }
            catch (Exception)
            {

                throw;
            }

        }

        #endregion


        #region "To Get SlipNo"
        /// <summary>
        /// Returns the SlipNo from the last row the procedure returns, or 0 when it returns none,
        /// because SlipNo starts as "0". EntryMode is an int here, while the other methods pass it
        /// as a string.
        /// </summary>
        public int GetSlipNo(int EntryMode, int RegID, int SessionID)
        {
            string strSpname = "";
            DataTableReader objDR;
            ParameterList parameterlistObj = new ParameterList();
            string SlipNo = "0";
            try
            {
                strSpname = "usp_TRANSACTIONS_GetSlipNo_OPD";
                parameterlistObj.Add(new SQLParameter("@EntryMode", EntryMode));
                parameterlistObj.Add(new SQLParameter("@RegID", RegID));
                parameterlistObj.Add(new SQLParameter("@SessionID", SessionID));

                objDR = ExecuteQuery.ExecuteReader(strSpname, parameterlistObj);

                while (objDR.Read())
                {
                    SlipNo = objDR["SlipNo"].ToString();
                }
              
                // A NULL SlipNo reaches this line as an empty string, and Convert.ToInt32 throws
                // FormatException for it. So does any text that is not a whole number.
                return Convert.ToInt32(SlipNo);
            }
            catch (Exception)
            {

                throw;
            }

        }

        #endregion


        #endregion
    }
}
