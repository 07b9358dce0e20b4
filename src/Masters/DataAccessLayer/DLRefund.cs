using System;
using System.Data.SqlClient;
using System.Data;
using Database.Common;
using System.Globalization;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Maps refund records between BORefund objects and stored procedures called through
    /// Database.DatabaseHelper.ExecuteQuery. Add and CancelRefund only send values, while the four
    /// reader methods copy result columns into BORefund objects. Dates are held on the objects as
    /// day-first "dd/MM/yyyy" strings: they are parsed on the way in and reformatted on the way
    /// out. The string EntryMode ("1", "2" or "3") decides which column set the reader methods
    /// expect. The class has no fields, so calls share no state.
    /// </summary>
    public class DLRefund
    {
        #region Constructor

        public DLRefund()
        {

        }

        #endregion Constructor

        #region Method
        /// <summary>
        /// Inserts one refund through Refund_InsertRefund and returns the RefundID already set on
        /// the passed object. The value returned from the database call is not kept and does not
        /// feed the result.
        /// </summary>
        public int Add(BORefund oBRefund)
        {
            ParameterList oParameterList = new ParameterList();
            string ssql = "";
            int result;
            try
            {
                ssql = "Refund_InsertRefund";
                // The refund time comes from this machine's clock at the moment of the call, not
                // from the business object. Two calls with the same object therefore record
                // different times.
                oParameterList.Add(new SQLParameter("@RefundTime", System.DateTime.Now.ToLocalTime()));
                // ParseExact with the invariant culture accepts only a two-digit day and month and
                // a four-digit year, separated by slashes. A single-digit day, a dash separator or
                // an empty string throws FormatException, and null throws ArgumentNullException.
                // Either way this happens before the procedure runs, so nothing is written.
                oParameterList.Add(new SQLParameter("@RefundDate", DateTime.ParseExact(oBRefund.RefundDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@BillTypeID", oBRefund.BillTypeID));
                oParameterList.Add(new SQLParameter("@EntryMode", oBRefund.EntryMode));
                oParameterList.Add(new SQLParameter("@RegNo", oBRefund.RegNo));
                oParameterList.Add(new SQLParameter("@DeptID", oBRefund.DeptID));
                oParameterList.Add(new SQLParameter("@RegID", oBRefund.RegID));
                oParameterList.Add(new SQLParameter("@RefundAmt", oBRefund.RefundAmt));
                oParameterList.Add(new SQLParameter("@NetRefundable", oBRefund.NetRefundableAmt));
                oParameterList.Add(new SQLParameter("@Paymode", oBRefund.Paymode));
                oParameterList.Add(new SQLParameter("@Reason", oBRefund.Reason));
                oParameterList.Add(new SQLParameter("@Detail", oBRefund.Detail));
                oParameterList.Add(new SQLParameter("@Remark", oBRefund.Remark));
                oParameterList.Add(new SQLParameter("@ApprovedBy", oBRefund.ApprovedBy));
                oParameterList.Add(new SQLParameter("@RefundBy", oBRefund.RefundBy));
                oParameterList.Add(new SQLParameter("@SessionID", oBRefund.SessionID));
                oParameterList.Add(new SQLParameter("@RefNo", oBRefund.RefNo));
                // RefDate has the same exact-layout rule as RefundDate. A refund with no reference
                // date still needs a parseable string here, or the whole insert fails.
                oParameterList.Add(new SQLParameter("@RefDate", DateTime.ParseExact(oBRefund.RefDate, "dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@Branch", oBRefund.Branch));
                oParameterList.Add(new SQLParameter("@RefID", oBRefund.RefID));
                oParameterList.Add(new SQLParameter("@LoginID", oBRefund.LoginID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(ssql, oParameterList, 0);

                // The result is the caller's own RefundID converted to int. The call above cannot
                // change it, because oBRefund itself is not passed to the database helper.
                result = Convert.ToInt32(oBRefund.RefundID);
            }
            catch (Exception ex)
            {
                // Using a bare throw rather than throw ex keeps the original stack trace for the
                // caller. The catch adds no handling of its own.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns patient rows with their refundable amounts for the FDate to TDate range, both
        /// given as "dd/MM/yyyy" strings. EntryMode is sent to the procedure and also selects which
        /// column layout is read. Any EntryMode other than "1", "2" or "3" still runs the procedure
        /// but returns an empty list.
        /// </summary>
        public BORefundList GetPatientList(string EntryMode, string FDate, string TDate)
        {
            string ssql = "";
            DataTableReader dr;
            ParameterList oParameterList = new ParameterList();
            BORefundList list = new BORefundList();
            BORefund ob = null;
            try
            {
                ssql = "[Refund_GetPatientList]";
                // Both bounds are parsed before the query, so a malformed date throws before the
                // database is reached. The method does not check that FDate falls before TDate.
                oParameterList.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@EntryMode", EntryMode));
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(ssql, oParameterList);
                // Mode "1" reads the room from a column named Room and mode "2" reads it from
                // RoomNo. Mode "3" reads no room column and stores an empty string. The
                // procedure's result shape must match the mode passed in, or the reader's indexer
                // throws on the missing column.
                if (EntryMode == "1")
                {
                    while (dr.Read())
                    {
                        ob = new BORefund();
                        // RegID goes through ToString before Convert.ToInt32, so a NULL column
                        // becomes an empty string and throws FormatException rather than mapping
                        // to zero.
                        ob.RegID = Convert.ToInt32(dr["RegID"].ToString());
                        ob.RegNo = dr["RegNo"].ToString();
                        ob.PRN = dr["PRN"].ToString();
                        ob.PatientName = dr["PatientName"].ToString();
                        ob.AgeSex = dr["AgeSex"].ToString();
                        ob.RoomNo = dr["Room"].ToString();
                        ob.DoctorName = dr["DoctorName"].ToString();
                        // The refundable amount keeps its fractional part in every mode.
                        ob.NetRefundableAmt =Convert.ToDouble(dr["NetRefundable"]);
                        // RegDate is turned back into the same day-first string layout that the
                        // inputs use. Convert.ToDateTime on a NULL column throws
                        // InvalidCastException, so every row must carry a date.
                        ob.RegDate = Convert.ToDateTime(dr["RegDate"]).ToString("dd/MM/yyyy");
                        list.Add(ob);
                    }
                }
                else if (EntryMode == "2")
                {
                    while (dr.Read())
                    {
                        ob = new BORefund();
                        ob.RegID = Convert.ToInt32(dr["RegID"].ToString());
                        ob.RegNo = dr["RegNo"].ToString();
                        ob.PRN = dr["PRN"].ToString();
                        ob.PatientName = dr["PatientName"].ToString();
                        ob.AgeSex = dr["AgeSex"].ToString();
                        ob.RoomNo = dr["RoomNo"].ToString();
                        ob.DoctorName = dr["DoctorName"].ToString();
                        ob.NetRefundableAmt = Convert.ToDouble(dr["NetRefundable"]);
                        ob.RegDate = Convert.ToDateTime(dr["RegDate"]).ToString("dd/MM/yyyy");
                        list.Add(ob);
                    }
                }
                else if (EntryMode == "3")
                {
                    while (dr.Read())
                    {
                        ob = new BORefund();
                        ob.RegID = Convert.ToInt32(dr["RegID"].ToString());
                        ob.RegNo = dr["RegNo"].ToString();
                        ob.PRN = dr["PRN"].ToString();
                        ob.PatientName = dr["PatientName"].ToString();
                        ob.AgeSex = dr["AgeSex"].ToString();
                        ob.DoctorName = dr["DoctorName"].ToString();
                        ob.NetRefundableAmt = Convert.ToDouble(dr["NetRefundable"]);
                        ob.RegDate = Convert.ToDateTime(dr["RegDate"]).ToString("dd/MM/yyyy");
                        // Mode "3" rows carry no room, so RoomNo is set explicitly to an empty
                        // string.
                        ob.RoomNo = "";
                        list.Add(ob);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            // The list is returned even when no rows were read, so callers get an empty list
            // rather than null.
            return list;
        }

        /// <summary>
        /// Loads one patient by RegID, with the same mode-dependent columns as GetPatientList. Each
        /// row read replaces ob, so if the procedure returns several rows only the last one is
        /// kept. The result is null when no row comes back or when EntryMode is not "1", "2" or
        /// "3", so callers must check for null.
        /// </summary>
        public BORefund GetPatient(string EntryMode,int  RegID)
        {
            string ssql = "";
            DataTableReader dr;
            ParameterList oParameterList = new ParameterList();
            BORefund ob = null;
            
            try
            {
                ssql = "Refund_GetPatientListByID";
                oParameterList.Add(new SQLParameter("@RegID",RegID));
                oParameterList.Add(new SQLParameter("@EntryMode", EntryMode));                
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(ssql, oParameterList);
                // The three branches differ only in the room column: Room for "1", RoomNo for "2",
                // and none for "3". In mode "3", RoomNo keeps whatever a new BORefund holds.
                if (EntryMode == "1")
                {
                    while (dr.Read())
                    {
                        ob = new BORefund();
                        ob.RegID = Convert.ToInt32(dr["RegID"].ToString());
                        ob.RegNo = dr["RegNo"].ToString();
                        ob.PRN = dr["PRN"].ToString();
                        ob.PatientName = dr["PatientName"].ToString();
                        ob.AgeSex = dr["AgeSex"].ToString();
                        ob.RoomNo = dr["Room"].ToString();
                        ob.DoctorName = dr["DoctorName"].ToString();
                        // As in the list method, every mode keeps decimals here.
                        ob.NetRefundableAmt = Convert.ToDouble(dr["NetRefundable"]);
                        ob.RegDate = Convert.ToDateTime(dr["RegDate"]).ToString("dd/MM/yyyy");
                    }
                }
                else if(EntryMode=="2")
                {
                    while (dr.Read())
                    {
                        ob = new BORefund();
                        ob.RegID = Convert.ToInt32(dr["RegID"].ToString());
                        ob.RegNo = dr["RegNo"].ToString();
                        ob.PRN = dr["PRN"].ToString();
                        ob.PatientName = dr["PatientName"].ToString();
                        ob.AgeSex = dr["AgeSex"].ToString();
                        ob.RoomNo = dr["RoomNo"].ToString();
                        ob.DoctorName = dr["DoctorName"].ToString();
                        ob.NetRefundableAmt = Convert.ToDouble(dr["NetRefundable"]);
                        ob.RegDate = Convert.ToDateTime(dr["RegDate"]).ToString("dd/MM/yyyy");
                    }
                }
                else if (EntryMode == "3")
                {
                    while (dr.Read())
                    {
                        ob = new BORefund();
                        ob.RegID = Convert.ToInt32(dr["RegID"].ToString());
                        ob.RegNo = dr["RegNo"].ToString();
                        ob.PRN = dr["PRN"].ToString();
                        ob.PatientName = dr["PatientName"].ToString();
                        ob.AgeSex = dr["AgeSex"].ToString();
                        ob.DoctorName = dr["DoctorName"].ToString();
                        ob.NetRefundableAmt =Convert.ToDouble(dr["NetRefundable"]);
                        ob.RegDate = Convert.ToDateTime(dr["RegDate"]).ToString("dd/MM/yyyy");
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            // ob stays null unless a recognised mode read at least one row.
            return ob;
        }

        /// <summary>
        /// Lists refunds in the date range for one department. Unlike the patient readers, it reads
        /// a single column set whatever the mode, so the procedure must return the same columns for
        /// each EntryMode. RegID, RoomNo and RegDate are not read, so those properties stay as a
        /// new BORefund leaves them.
        /// </summary>
        public BORefundList GetRefundList(string EntryMode, string FDate, string TDate,int DeptID)
        {
            string ssql = "";
            DataTableReader dr;
            ParameterList oParameterList = new ParameterList();
            BORefundList list = new BORefundList();
            BORefund ob = null;

            try
            {
                ssql = "Refund_GetRefundList";
                oParameterList.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@EntryMode", EntryMode));
                oParameterList.Add(new SQLParameter("@DeptID", DeptID));
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(ssql, oParameterList);

                // There is no EntryMode branch here. The loop runs for any mode value and maps
                // whatever rows the procedure returns, possibly none.
                while (dr.Read())
                {
                    ob = new BORefund();
                    ob.RefundID = Convert.ToInt32(dr["RefundID"].ToString());
                    // RefundDate is reformatted to the "dd/MM/yyyy" layout that Add parses, so the
                    // string keeps the same shape in both directions.
                    ob.RefundDate =Convert.ToDateTime(dr["RefundDate"]).ToString("dd/MM/yyyy");
                    ob.RefundNo = dr["RefundNo"].ToString();
                    ob.Remark = dr["Remark"].ToString();
                    ob.Reason = dr["Reason"].ToString();
                    ob.RefundBy = dr["RefundBy"].ToString();
                    ob.ApprovedBy = dr["ApprovedBy"].ToString();
                    ob.RegNo = dr["RegNo"].ToString();
                    ob.PRN = dr["PRN"].ToString();
                    ob.PatientName = dr["PatientName"].ToString();
                    ob.AgeSex = dr["AgeSex"].ToString();
                    ob.NetRefundableAmt = Convert.ToDouble(dr["NetRefundable"]);
                    ob.Detail = dr["Detail"].ToString();
                    ob.DoctorName = dr["DoctorName"].ToString();
                    // RefundAmt, like NetRefundable, is converted straight from the column object.
                    // A NULL value throws InvalidCastException instead of becoming 0.
                    ob.RefundAmt = Convert.ToDouble(dr["RefundAmt"]);
                    list.Add(ob);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Loads one refund together with its patient, payment and reference fields. As in
        /// GetPatient, each row overwrites obj, so the last row wins. Null is returned when there
        /// are no rows or the EntryMode is not recognised.
        /// </summary>
        public BORefund GetRefundById(string EntryMode, int RefundID)
        {
            string ssql = "";
            DataTableReader dr;
            ParameterList oParameterList = new ParameterList();
            BORefund ob = new BORefund();
            BORefund obj=null;

            try
            {
                ssql = "Refund_GetRefundListByID";
                oParameterList.Add(new SQLParameter("@RefundID",RefundID));
                oParameterList.Add(new SQLParameter("@EntryMode",EntryMode));
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(ssql, oParameterList);

                // Modes "1" and "2" read identical columns, including RoomNo. Mode "3" differs
                // only in leaving RoomNo out.
                if (EntryMode == "1")
                {
                    while (dr.Read())
                    {
                        obj = new BORefund();
                        obj.RefundID = Convert.ToInt32(dr["RefundID"].ToString());
                        obj.RefundDate = Convert.ToDateTime(dr["RefundDate"]).ToString("dd/MM/yyyy");
                        obj.RefundNo = dr["RefundNo"].ToString();
                        obj.RegID =  Convert.ToInt32(dr["RegID"].ToString());
                        obj.RegNo = dr["RegNo"].ToString();
                        obj.PRN = dr["PRN"].ToString();
                        obj.PatientName = dr["PatientName"].ToString();
                        obj.AgeSex = dr["AgeSex"].ToString();
                        obj.RoomNo = dr["RoomNo"].ToString();
                        obj.DoctorName = dr["DoctorName"].ToString();
                        // The refundable amount and RefundAmt keep their decimals in every mode.
                        obj.NetRefundableAmt = Convert.ToDouble(dr["NetRefundable"]);
                        obj.RegDate = Convert.ToDateTime(dr["RegDate"]).ToString("dd/MM/yyyy");
                        obj.Remark = dr["Remark"].ToString();
                        obj.Reason = dr["Reason"].ToString();
                        obj.RefundBy = dr["RefundBy"].ToString();
                        obj.ApprovedBy = dr["ApprovedBy"].ToString();
                        obj.RefundAmt = Convert.ToDouble(dr["RefundAmt"]);
                        obj.Detail = dr["Detail"].ToString();
                        obj.Paymode = dr["PayMode"].ToString();
                        obj.RefNo = dr["RefNo"].ToString();
                        obj.Branch = dr["Branch"].ToString();
                        // RefID is converted from the column object directly rather than through
                        // ToString. A NULL here therefore throws InvalidCastException, where the
                        // ToString path would throw FormatException.
                        obj.RefID =  Convert.ToInt32(dr["RefID"]);
                        // RefDate and RefundDate are both written in the layout that Add parses,
                        // so their date strings are already in the shape Add expects.
                        obj.RefDate = Convert.ToDateTime(dr["RefDate"]).ToString("dd/MM/yyyy");
                    }
                }
                else if (EntryMode == "2")
                {
                    while (dr.Read())
                    {
                        obj = new BORefund();
                        obj.RefundID =  Convert.ToInt32(dr["RefundID"].ToString());
                        obj.RefundDate = Convert.ToDateTime(dr["RefundDate"]).ToString("dd/MM/yyyy");
                        obj.RefundNo = dr["RefundNo"].ToString();
                        obj.RegID =  Convert.ToInt32(dr["RegID"].ToString());
                        obj.RegNo = dr["RegNo"].ToString();
                        obj.PRN = dr["PRN"].ToString();
                        obj.PatientName = dr["PatientName"].ToString();
                        obj.AgeSex = dr["AgeSex"].ToString();
                        obj.RoomNo = dr["RoomNo"].ToString();
                        obj.DoctorName = dr["DoctorName"].ToString();
                        obj.NetRefundableAmt = Convert.ToDouble(dr["NetRefundable"]);
                        obj.RegDate = Convert.ToDateTime(dr["RegDate"]).ToString("dd/MM/yyyy");
                        obj.Remark = dr["Remark"].ToString();
                        obj.Reason = dr["Reason"].ToString();
                        obj.RefundBy = dr["RefundBy"].ToString();
                        obj.ApprovedBy = dr["ApprovedBy"].ToString();
                        obj.RefundAmt = Convert.ToDouble(dr["RefundAmt"]);
                        obj.Detail = dr["Detail"].ToString();
                        obj.Paymode = dr["PayMode"].ToString();
                        obj.RefNo = dr["RefNo"].ToString();
                        obj.Branch = dr["Branch"].ToString();
                        obj.RefID = Convert.ToInt32(dr["RefID"]);
                        obj.RefDate = Convert.ToDateTime(dr["RefDate"]).ToString("dd/MM/yyyy");
                    }
                }
                else if (EntryMode == "3")
                {
                    while (dr.Read())
                    {
                        obj = new BORefund();
                        obj.RefundID =  Convert.ToInt32(dr["RefundID"].ToString());
                        obj.RefundDate = Convert.ToDateTime(dr["RefundDate"]).ToString("dd/MM/yyyy");
                        obj.RefundNo = dr["RefundNo"].ToString();
                        obj.RegID =  Convert.ToInt32(dr["RegID"].ToString());
                        obj.RegNo = dr["RegNo"].ToString();
                        obj.PRN = dr["PRN"].ToString();
                        obj.PatientName = dr["PatientName"].ToString();
                        obj.AgeSex = dr["AgeSex"].ToString();
                        obj.DoctorName = dr["DoctorName"].ToString();
                        obj.NetRefundableAmt = Convert.ToDouble(dr["NetRefundable"]);
                        obj.RegDate = Convert.ToDateTime(dr["RegDate"]).ToString("dd/MM/yyyy");
                        obj.Remark = dr["Remark"].ToString();
                        obj.Reason = dr["Reason"].ToString();
                        obj.RefundBy = dr["RefundBy"].ToString();
                        obj.ApprovedBy = dr["ApprovedBy"].ToString();
                        obj.RefundAmt = Convert.ToDouble(dr["RefundAmt"]);
                        obj.Detail = dr["Detail"].ToString();
                        obj.Paymode = dr["PayMode"].ToString();
                        obj.RefNo = dr["RefNo"].ToString();
                        obj.Branch = dr["Branch"].ToString();
                        obj.RefID =  Convert.ToInt32(dr["RefID"]);
                        obj.RefDate = Convert.ToDateTime(dr["RefDate"]).ToString("dd/MM/yyyy");
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            // obj stays null unless a recognised mode read at least one row. The unused ob created
            // above is never returned.
            return obj;
        }

        public void CancelRefund(int RefundID,string Remark,int LoginID)
        {
            string ssql = "";
            ParameterList oParameterList = new ParameterList();

            try
            {
                ssql = "Refund_CancelRefund";
                oParameterList.Add(new SQLParameter("@RefundID",RefundID));
                oParameterList.Add(new SQLParameter("@CancelRemark", Remark));
                oParameterList.Add(new SQLParameter("@LoginID", LoginID));

                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(ssql, oParameterList, 0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion Method
    }
}
