/*
 * Moves diagnostic bookings between business objects and stored procedures. A booking travels with
 * its patient, its ordered tests, an optional receipt, one registration per department and a log
 * entry. Add and Update each build an ordered TransactionQueryList and pass it to
 * ExecuteQuery.ExecuteNonQuery in one call. When a row does not exist yet, a later query names the
 * query that produces its key through PrimaryKeyQueryIndex plus a ForeignKey pairing, so the order
 * of the list is part of the contract. GetBookingObject reads the five result tables of one
 * procedure back into the same object shape, writing dates as "dd/MM/yyyy" strings that Add and
 * Update parse again. The other methods are single-procedure lookups, lists and a cancel call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Masters.BusinessObjects;
using Database.Common;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// The class has no fields, so each method works only on its arguments and the database, and
    /// one instance can serve any number of calls. Every catch block ends in a bare throw;, which
    /// passes the same exception object on with its original stack trace, so callers see the real
    /// failure from the helper or from a parse.
    /// </summary>
    public class DLBooking
    {

        public DataTable GetReceiptNo_Key(int BillTypeID, int SessionID, DateTime RDate)
        {
            try
            {
                string spName = "usp_TRANSACTIONS_GetReceiptNo";
                ParameterList spParams = new ParameterList();
                spParams.Add(new SQLParameter("@BillTypeID", BillTypeID));
                spParams.Add(new SQLParameter("@SessionID", SessionID));
                spParams.Add(new SQLParameter("@RDate", RDate));
                spParams.Add(new SQLParameter("@ReceiptFor", "DiagnosticReceipt"));

                DataTable dt = ExecuteQuery.ExecuteDataTable(spName, spParams);

                return dt;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts a new booking and returns its generated BookingID. Queries are queued in a fixed
        /// order: patient at index 0, booking at index 1, one query per test, a receipt when paid,
        /// one department registration per distinct department, a log event, and patient charges
        /// when requested. Nothing reaches the database until ExecuteNonQuery at the end. Later
        /// queries point back at indexes 0 and 1, so adding a query ahead of the booking would
        /// shift those indexes and break every key link and the read-back below.
        /// </summary>
        public int Add(BOBookingRegistration oBObj) // Insert
        {
            TransactionQueryList stq = new TransactionQueryList();
            TransactionQuery tq;
            // Index of the query that will produce a new key, with -1 meaning there is none yet.
            // It becomes 0 only when the patient is inserted, then 1 once the booking query is
            // queued, and child queries copy whatever value it holds when they are built.
            int primaryKeyQueryIndex = -1;

            try
            {
                
                #region Patient
                // The patient query is always queued first, whichever branch runs, so it sits at
                // index 0. The read of @PID from stq[0] after execution relies on that position.
                tq = new TransactionQuery();                
                // A positive PID means the patient already exists and is updated under that ID.
                // Zero or a negative value takes the insert branch and gets a new patient row.
                if (oBObj.Patient.PID>0)
                {
                    tq.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                    tq.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                    tq.SQLParameters.Add(new SQLParameter("@UpdateFrom", "Diagnostic"));
                }
                else
                {      
                    // In the insert branch, @PID starts at 0 and is registered as this query's
                    // key, so the value in it after execution is taken as the new patient ID.
                    // Setting primaryKeyQueryIndex to 0 lets the booking query find that key. PRN,
                    // registration date, time and session are sent only here, so the update
                    // procedure never receives them for an existing patient.
                    tq.ProcedureName = "usp_TRANSACTIONS_InsertPatient";
                    tq.SQLParameters.Add(new SQLParameter("@PID", 0));
                    tq.PrimaryKeyList.Add(new Key("@PID"));
                    primaryKeyQueryIndex = 0;
                    tq.SQLParameters.Add(new SQLParameter("@PRN", oBObj.Patient.PRN));
                    // Patient.Dated must be day, then month, then four-digit year. ParseExact with
                    // the invariant culture throws FormatException for any other layout, and
                    // because nothing has been executed yet, such a failure ends Add before any
                    // database call is made.
                    tq.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Patient.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    tq.SQLParameters.Add(new SQLParameter("@RTime", oBObj.Patient.RTime));
                    tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                }
                // These values go to the insert procedure and the update procedure alike. The age
                // comes from the booking rather than the patient object, so the patient record
                // takes the age recorded at this booking.
                tq.SQLParameters.Add(new SQLParameter("@PInitial", oBObj.Patient.PInitial));
                tq.SQLParameters.Add(new SQLParameter("@PatientName", oBObj.Patient.PatientName));
                tq.SQLParameters.Add(new SQLParameter("@Sex", oBObj.Patient.Sex));
                tq.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Patient.RegType));
                tq.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.Booking.BookingAgeY));
                tq.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.Booking.BookingAgeM));
                tq.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.Booking.BookingAgeD));
                // DOB is parsed the same way and is always required: an empty string or any non
                // dd/MM/yyyy text throws before any query runs.
                tq.SQLParameters.Add(new SQLParameter("@DOB", DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                tq.SQLParameters.Add(new SQLParameter("@Mobile1", oBObj.Patient.Mobile1));
                tq.SQLParameters.Add(new SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                tq.SQLParameters.Add(new SQLParameter("@Address", oBObj.Patient.Address));
                tq.SQLParameters.Add(new SQLParameter("@StateID", oBObj.Patient.StateID));
                tq.SQLParameters.Add(new SQLParameter("@CityID", oBObj.Patient.CityID));
                tq.SQLParameters.Add(new SQLParameter("@AreaID", oBObj.Patient.AreaID));
                tq.SQLParameters.Add(new SQLParameter("@EmailID", oBObj.Patient.EmailID));
                tq.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Patient.PanelID));
                tq.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Patient.FileNo));
                tq.SQLParameters.Add(new SQLParameter("@G1Initial", oBObj.Patient.G1Initial));
                tq.SQLParameters.Add(new SQLParameter("@G1Name", oBObj.Patient.G1Name));
                tq.SQLParameters.Add(new SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                tq.SQLParameters.Add(new SQLParameter("@G2Name", oBObj.Patient.G2Name));
                tq.SQLParameters.Add(new SQLParameter("@Occupation", oBObj.Patient.Occupation));
                tq.SQLParameters.Add(new SQLParameter("@ReligionId", oBObj.Patient.ReligionId));
                tq.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Patient.IsLock));
                tq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                stq.Add(tq);
                #endregion Patient

                #region Booking
                // The booking query is queued second, so it is index 1. Items, receipt, department
                // rows, log and charges all refer back to it through that index.
                tq = new TransactionQuery();
                tq.ProcedureName = "usp_TRANSACTIONS_InsertBooking";
                // @BookingID is first given the caller's value, but the same parameter is declared
                // as this query's key at the end of the block. The ID returned by Add is read from
                // this parameter after execution, not taken from the caller.
                tq.SQLParameters.Add(new SQLParameter("@BookingID", oBObj.Booking.BookingID));
                tq.SQLParameters.Add(new SQLParameter("@BookingDate", DateTime.ParseExact(oBObj.Booking.BookingDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                tq.SQLParameters.Add(new SQLParameter("@BookingTime", oBObj.Booking.BookingTime));
                tq.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Booking.BillTypeID));
                tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                tq.SQLParameters.Add(new SQLParameter("@InfID", oBObj.Booking.InfID));
                tq.SQLParameters.Add(new SQLParameter("@RegNo", oBObj.Booking.RegNo));
                tq.SQLParameters.Add(new SQLParameter("@RecordNo", oBObj.Booking.RecordNo));
                tq.SQLParameters.Add(new SQLParameter("@Barcode", oBObj.Booking.Barcode));
                
                // For an existing patient the ID is passed directly. For a new one, @PatientID is
                // sent as 0 and paired with the @PID key of the query at primaryKeyQueryIndex,
                // which is 0 at this point. This ties the booking to the patient inserted just
                // before it in the same call.
                if (oBObj.Patient.PID > 0)
                    tq.SQLParameters.Add(new SQLParameter("@PatientID", oBObj.Patient.PID));
                else
                {
                    tq.SQLParameters.Add(new SQLParameter("@PatientID", 0));
                    tq.ForeignKeyList.Add(new ForeignKey("@PatientID", "@PID"));                    
                    tq.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                }
                tq.SQLParameters.Add(new SQLParameter("@BookingAgeY", oBObj.Booking.BookingAgeY));
                tq.SQLParameters.Add(new SQLParameter("@BookingAgeM", oBObj.Booking.BookingAgeM));
                tq.SQLParameters.Add(new SQLParameter("@BookingAgeD", oBObj.Booking.BookingAgeD));
                tq.SQLParameters.Add(new SQLParameter("@BookingType", oBObj.Booking.BookingType));
                tq.SQLParameters.Add(new SQLParameter("@DoctorID", oBObj.Booking.DoctorID));
                tq.SQLParameters.Add(new SQLParameter("@ProID", oBObj.Booking.ProID));
                tq.SQLParameters.Add(new SQLParameter("@PatientType", oBObj.Booking.PatientType));
                tq.SQLParameters.Add(new SQLParameter("@SampleID", oBObj.Booking.SampleID));
                tq.SQLParameters.Add(new SQLParameter("@SampleFrom", oBObj.Booking.SampleFrom));
                tq.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Booking.PanelID));
                tq.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Booking.FileNo));
                tq.SQLParameters.Add(new SQLParameter("@AccountForID", oBObj.Booking.AccountForID));
                tq.SQLParameters.Add(new SQLParameter("@Charges", oBObj.Booking.Charges));
                tq.SQLParameters.Add(new SQLParameter("@TestList", oBObj.Booking.TestList));
                tq.SQLParameters.Add(new SQLParameter("@Remark", oBObj.Booking.Remark));
                tq.SQLParameters.Add(new SQLParameter("@BookingAmount", oBObj.Booking.BookingAmount));
                tq.SQLParameters.Add(new SQLParameter("@DisByID", oBObj.Booking.DisByID));
                tq.SQLParameters.Add(new SQLParameter("@DisPer", oBObj.Booking.DisPer));
                tq.SQLParameters.Add(new SQLParameter("@DisAmt", oBObj.Booking.DisAmt));
                tq.SQLParameters.Add(new SQLParameter("@ExtraByID", oBObj.Booking.ExtraByID));
                tq.SQLParameters.Add(new SQLParameter("@ExtraAmt", oBObj.Booking.ExtraAmt));
                tq.SQLParameters.Add(new SQLParameter("@IsPaid", oBObj.Booking.IsPaid));
                tq.SQLParameters.Add(new SQLParameter("@Paymode", oBObj.Booking.Paymode));
                tq.SQLParameters.Add(new SQLParameter("@IsSMS", oBObj.Booking.IsSMS));
                tq.SQLParameters.Add(new SQLParameter("@IsEmail", oBObj.Booking.IsEmail));
                tq.SQLParameters.Add(new SQLParameter("@IsPost", oBObj.Booking.IsPost));
                tq.SQLParameters.Add(new SQLParameter("@IsInsta", oBObj.Booking.IsInsta));
                tq.SQLParameters.Add(new SQLParameter("@IsPrint", oBObj.Booking.IsPrint));
                tq.SQLParameters.Add(new SQLParameter("@IsDrAcc", oBObj.Booking.IsDrAcc));
                tq.SQLParameters.Add(new SQLParameter("@DrAmt", oBObj.Booking.DrAmt));
                tq.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Booking.RegType));
                tq.SQLParameters.Add(new SQLParameter("@RegID", oBObj.Booking.RegID));
                tq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                // Declares @BookingID as the key this query yields. The child queries below pair
                // their own parameters with it by this name.
                tq.PrimaryKeyList.Add(new Key("@BookingID"));

                stq.Add(tq);
                #endregion Booking

                #region BookingItem

                // From here on every child query links to index 1, the booking query, whether or
                // not a patient was inserted.
                primaryKeyQueryIndex = 1;
                // Drops lines without a positive TestID from the caller's own list, not a copy.
                // The caller therefore sees the filtered list after Add returns, and the
                // department grouping below only ever sees real tests.
                oBObj.BookingItem.RemoveAll(li => (li.TestID <= 0));

                for (int a = 0; a < oBObj.BookingItem.Count; a++)
                {
                    if (oBObj.BookingItem[a].TestID > 0)
                    {
                        tq = new TransactionQuery();
                        tq.ProcedureName = "usp_TRANSACTIONS_InsertBookingItem";
                        // @BookingID is a placeholder 0 that the ForeignKey pairs with the
                        // @BookingID key of query 1, so each item joins the booking created in
                        // this same call.
                        tq.SQLParameters.Add(new SQLParameter("@BookingID", 0));
                        tq.ForeignKeyList.Add(new ForeignKey("@BookingID", "@BookingID"));
                        // BItemOrder is 1-based and follows the filtered order. For TestIDs [5, 0,
                        // 9] the 0 is removed first, leaving [5, 9] with orders 1 and 2, so the
                        // numbering has no gaps.
                        tq.SQLParameters.Add(new SQLParameter("@BItemOrder", a + 1));
                        tq.SQLParameters.Add(new SQLParameter("@TestID", oBObj.BookingItem[a].TestID));
                        tq.SQLParameters.Add(new SQLParameter("@TestRate", oBObj.BookingItem[a].TestRate));
                        // DeliveryDate is passed as the string the item holds, with no ParseExact,
                        // unlike the other dates sent by this method.
                        tq.SQLParameters.Add(new SQLParameter("@DeliveryDate", oBObj.BookingItem[a].DeliveryDate));
                        tq.SQLParameters.Add(new SQLParameter("@OutsourceLabID", oBObj.BookingItem[a].OutsourceLabID));
                        tq.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.BookingItem[a].DeptID));
                        tq.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                        stq.Add(tq);
                    }
                }
                #endregion BookingItem

                #region Receipt
                // A receipt is written only when the booking is marked paid. An unpaid booking
                // gets no receipt query at all, and the link through primaryKeyQueryIndex stays
                // the same either way.
                if (oBObj.Booking.IsPaid)
                {
                    tq = new TransactionQuery();
                    tq.ProcedureName = "usp_TRANSACTIONS_ReceiptInsertReceipt";
                    // @ReceiptID is sent with the caller's value and declared as this query's key
                    // below. Nothing later in Add reads it back.
                    tq.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                    tq.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                    tq.SQLParameters.Add(new SQLParameter("@ReceiptKey", oBObj.Receipt.ReceiptKey));
                    tq.SQLParameters.Add(new SQLParameter("@ReceiptNo", oBObj.Receipt.ReceiptNo));
                    tq.SQLParameters.Add(new SQLParameter("@SlipNo", oBObj.Receipt.SlipNo));
                    tq.SQLParameters.Add(new SQLParameter("@ReceiptDate", DateTime.ParseExact(oBObj.Receipt.ReceiptDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    tq.SQLParameters.Add(new SQLParameter("@ReceiptTime", oBObj.Receipt.ReceiptTime));
                    tq.SQLParameters.Add(new SQLParameter("@ReceiptType", oBObj.Receipt.ReceiptType));
                    tq.SQLParameters.Add(new SQLParameter("@EntryMode", oBObj.Receipt.EntryMode));
                    tq.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.Receipt.DeptID));
                    // The receipt's @RegID is filled from the new booking's key rather than from
                    // Booking.RegID, so the receipt belongs to this booking.
                    tq.SQLParameters.Add(new SQLParameter("@RegID", 0));
                    tq.ForeignKeyList.Add(new ForeignKey("@RegID", "@BookingID"));
                    tq.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                    tq.SQLParameters.Add(new SQLParameter("@Payable", oBObj.Receipt.Payable));
                    tq.SQLParameters.Add(new SQLParameter("@Paid", oBObj.Receipt.Paid));
                    tq.SQLParameters.Add(new SQLParameter("@Balance", oBObj.Receipt.Balance));
                    tq.SQLParameters.Add(new SQLParameter("@PayMode", oBObj.Receipt.PayMode));
                    tq.SQLParameters.Add(new SQLParameter("@RefNo", oBObj.Receipt.RefNo));
                    // An empty RefDate is stored as DBNull, and any other value must be
                    // dd/MM/yyyy. A null RefDate is not equal to "" and reaches ParseExact, which
                    // throws. GetBookingObject turns a null database value back into "", so a
                    // loaded receipt passes this check again.
                    if (oBObj.Receipt.RefDate == "")
                        tq.SQLParameters.Add(new SQLParameter("@RefDate ", System.DBNull.Value));
                    else
                        tq.SQLParameters.Add(new SQLParameter("@RefDate ", DateTime.ParseExact(oBObj.Receipt.RefDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture))); 
                    tq.SQLParameters.Add(new SQLParameter("@RefAmount", oBObj.Receipt.RefAmount));
                    tq.SQLParameters.Add(new SQLParameter("@BankId", oBObj.Receipt.BankId));
                    tq.SQLParameters.Add(new SQLParameter("@Branch", oBObj.Receipt.Branch));
                    tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                    tq.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Receipt.IsLock));
                    tq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID)); 
                    tq.PrimaryKeyList.Add(new Key("@ReceiptID"));
                    stq.Add(tq);
                }
                #endregion Receipt

                #region DeptDet

                // GroupBy keeps the order in which each DeptID first appears, and FirstOrDefault
                // takes the first item of each group, giving one item per distinct department.
                // DeptIDs [3, 3, 7, 3] give two items, for 3 and 7. Only DeptID is used from each.
                List<BOBookingItem> lstBRDeptDet = oBObj.BookingItem.GroupBy(x => x.DeptID).Select(g => g.FirstOrDefault()).ToList();

                for (int j = 0; j < lstBRDeptDet.Count; j++)
                {               
                        // One registration row per department, dated with the booking date parsed
                        // as dd/MM/yyyy. @DeptRegNo is sent as the string "0", and @BookingID is
                        // paired with the new booking's key.
                        tq = new TransactionQuery();
                        tq.ProcedureName = "usp_TRANSACTIONS_InsertDeptReg";
                        tq.SQLParameters.Add(new SQLParameter("ID", 0));
                        tq.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Booking.BookingDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        tq.SQLParameters.Add(new SQLParameter("@DeptID", lstBRDeptDet[j].DeptID));
                        tq.SQLParameters.Add(new SQLParameter("@BookingID", 0));
                        tq.ForeignKeyList.Add(new ForeignKey("@BookingID", "@BookingID"));
                        tq.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                        tq.SQLParameters.Add(new SQLParameter("@DeptRegNo", "0"));
                        tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        stq.Add(tq);
                                        
                }
                #endregion DeptDet

                #region Log
                // The log entry is queued after the data queries. It carries the new booking key
                // in @RegID, the caller's RegNo, the form and login, and the fixed @ButtonID
                // string "1".
                tq = new TransactionQuery();
                tq.ProcedureName = "usp_TRANSACTIONS_InsertLogEvent";
                tq.SQLParameters.Add(new SQLParameter("@FormID", oBObj.FormID));
                tq.SQLParameters.Add(new SQLParameter("@ButtonID", "1"));
                tq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                tq.SQLParameters.Add(new SQLParameter("@RegID", 0));
                tq.ForeignKeyList.Add(new ForeignKey("@RegID", "@BookingID"));
                tq.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                tq.SQLParameters.Add(new SQLParameter("@RegNo", oBObj.Booking.RegNo)); 
                tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID)); 
                stq.Add(tq);
                #endregion Log

                #region OPDCharges
                // Patient charges are queued last and only when ApplyPCharges is set. @IPDID takes
                // Booking.RegID, while @BookingID is linked to the new booking.
                if (oBObj.Booking.ApplyPCharges)
                {
                    tq = new TransactionQuery();

                    tq.ProcedureName = "usp_TRANSACTIONS_InsertPatientCharges";
                    tq.SQLParameters.Add(new SQLParameter("@IPDID", oBObj.Booking.RegID));
                    tq.SQLParameters.Add(new SQLParameter("@BookingID", 0));
                    tq.ForeignKeyList.Add(new ForeignKey("@BookingID", "@BookingID"));
                    tq.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                    tq.SQLParameters.Add(new SQLParameter("@ChargeType", oBObj.Booking.PChargeType));
                    stq.Add(tq);
                }
                #endregion

                // Runs every queued query in list order in one call. The key values are read
                // afterwards from the same TransactionQuery objects held in stq, so the list must
                // stay as it is between this call and the reads below.
                ExecuteQuery.ExecuteNonQuery(stq);

                int iDeptRegID = Convert.ToInt32(stq[0].SQLParameters.GetParameterByName("@PID").ParameterValue);
                // Reads the booking ID from query 1, the booking query, which is why that query
                // has to stay at index 1. This value is the method's result.
                int iRegID = Convert.ToInt32(stq[1].SQLParameters.GetParameterByName("@BookingID").ParameterValue);

                return iRegID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Saves changes to an existing booking and returns oBObj.Booking.BookingID as the caller
        /// passed it. The booking is addressed by its known ID, so only a newly inserted patient
        /// needs a key link. Test items are replaced: one delete for the booking comes before an
        /// insert per current test. Department registrations go through UpdateDeptReg with the
        /// current department list, then one InsertDeptReg per department. Unlike Add, the receipt
        /// step depends on InsertUpdateReceipt, and no patient charges are queued.
        /// </summary>
        public int Update(BOBookingRegistration oBObj)
        {
            TransactionQueryList stq = new TransactionQueryList();
            TransactionQuery tq;
            int primaryKeyQueryIndex = -1;
            try
            {

                #region Patient
                // Same patient step as in Add: a positive PID updates, and any other PID inserts
                // at index 0 with @PID as the key.
                tq = new TransactionQuery();
                if (oBObj.Patient.PID > 0)
                {
                    tq.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                    tq.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                    tq.SQLParameters.Add(new SQLParameter("@UpdateFrom", "Diagnostic"));
                }
                else
                {
                    tq.ProcedureName = "usp_TRANSACTIONS_InsertPatient";
                    tq.SQLParameters.Add(new SQLParameter("@PID", 0));
                    tq.PrimaryKeyList.Add(new Key("@PID"));
                    primaryKeyQueryIndex = 0;
                    tq.SQLParameters.Add(new SQLParameter("@PRN", oBObj.Patient.PRN));
                    tq.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Patient.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    tq.SQLParameters.Add(new SQLParameter("@RTime", oBObj.Patient.RTime));
                    tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                }
                tq.SQLParameters.Add(new SQLParameter("@PInitial", oBObj.Patient.PInitial));
                tq.SQLParameters.Add(new SQLParameter("@PatientName", oBObj.Patient.PatientName));
                tq.SQLParameters.Add(new SQLParameter("@Sex", oBObj.Patient.Sex));
                tq.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Patient.RegType));
                tq.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.Booking.BookingAgeY));
                tq.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.Booking.BookingAgeM));
                tq.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.Booking.BookingAgeD));
                tq.SQLParameters.Add(new SQLParameter("@DOB", DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                tq.SQLParameters.Add(new SQLParameter("@Mobile1", oBObj.Patient.Mobile1));
                tq.SQLParameters.Add(new SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                tq.SQLParameters.Add(new SQLParameter("@Address", oBObj.Patient.Address));
                tq.SQLParameters.Add(new SQLParameter("@StateID", oBObj.Patient.StateID));
                tq.SQLParameters.Add(new SQLParameter("@CityID", oBObj.Patient.CityID));
                tq.SQLParameters.Add(new SQLParameter("@AreaID", oBObj.Patient.AreaID));
                tq.SQLParameters.Add(new SQLParameter("@EmailID", oBObj.Patient.EmailID));
                tq.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Patient.PanelID));
                tq.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Patient.FileNo));
                tq.SQLParameters.Add(new SQLParameter("@G1Initial", oBObj.Patient.G1Initial));
                tq.SQLParameters.Add(new SQLParameter("@G1Name", oBObj.Patient.G1Name));
                tq.SQLParameters.Add(new SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                tq.SQLParameters.Add(new SQLParameter("@G2Name", oBObj.Patient.G2Name));
                tq.SQLParameters.Add(new SQLParameter("@Occupation", oBObj.Patient.Occupation));
                tq.SQLParameters.Add(new SQLParameter("@ReligionId", oBObj.Patient.ReligionId));
                tq.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Patient.IsLock));
                tq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                stq.Add(tq);
                #endregion Patient

                #region Booking
                // Only the fields below reach UpdateBooking. BookingDate, BookingTime, BillTypeID,
                // SessionID, InfID, RegNo, RecordNo and Barcode are not passed, so this query
                // cannot change them.
                tq = new TransactionQuery();
                tq.ProcedureName = "usp_TRANSACTIONS_UpdateBooking";
                tq.SQLParameters.Add(new SQLParameter("@BookingID", oBObj.Booking.BookingID));
                
                // A patient inserted in this same call is linked through its @PID key at index 0.
                // An existing patient is passed by ID.
                if (oBObj.Patient.PID > 0)
                    tq.SQLParameters.Add(new SQLParameter("@PatientID", oBObj.Patient.PID));
                else
                {
                    tq.SQLParameters.Add(new SQLParameter("@PatientID", 0));
                    tq.ForeignKeyList.Add(new ForeignKey("@PatientID", "@PID"));
                    tq.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                }
                tq.SQLParameters.Add(new SQLParameter("@BookingAgeY", oBObj.Booking.BookingAgeY));
                tq.SQLParameters.Add(new SQLParameter("@BookingAgeM", oBObj.Booking.BookingAgeM));
                tq.SQLParameters.Add(new SQLParameter("@BookingAgeD", oBObj.Booking.BookingAgeD));
                tq.SQLParameters.Add(new SQLParameter("@BookingType", oBObj.Booking.BookingType));
                tq.SQLParameters.Add(new SQLParameter("@DoctorID", oBObj.Booking.DoctorID));
                tq.SQLParameters.Add(new SQLParameter("@ProID", oBObj.Booking.ProID));
                tq.SQLParameters.Add(new SQLParameter("@PatientType", oBObj.Booking.PatientType));
                tq.SQLParameters.Add(new SQLParameter("@SampleID", oBObj.Booking.SampleID));
                tq.SQLParameters.Add(new SQLParameter("@SampleFrom", oBObj.Booking.SampleFrom));
                tq.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Booking.PanelID));
                tq.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Booking.FileNo));
                tq.SQLParameters.Add(new SQLParameter("@AccountForID", oBObj.Booking.AccountForID));
                tq.SQLParameters.Add(new SQLParameter("@Charges", oBObj.Booking.Charges));
                tq.SQLParameters.Add(new SQLParameter("@TestList", oBObj.Booking.TestList));
                tq.SQLParameters.Add(new SQLParameter("@Remark", oBObj.Booking.Remark));
                tq.SQLParameters.Add(new SQLParameter("@BookingAmount", oBObj.Booking.BookingAmount));
                tq.SQLParameters.Add(new SQLParameter("@DisByID", oBObj.Booking.DisByID));
                tq.SQLParameters.Add(new SQLParameter("@DisPer", oBObj.Booking.DisPer));
                tq.SQLParameters.Add(new SQLParameter("@DisAmt", oBObj.Booking.DisAmt));
                tq.SQLParameters.Add(new SQLParameter("@ExtraByID", oBObj.Booking.ExtraByID));
                tq.SQLParameters.Add(new SQLParameter("@ExtraAmt", oBObj.Booking.ExtraAmt));
                tq.SQLParameters.Add(new SQLParameter("@IsPaid", oBObj.Booking.IsPaid));
                tq.SQLParameters.Add(new SQLParameter("@Paymode", oBObj.Booking.Paymode));
                tq.SQLParameters.Add(new SQLParameter("@IsSMS", oBObj.Booking.IsSMS));
                tq.SQLParameters.Add(new SQLParameter("@IsEmail", oBObj.Booking.IsEmail));
                tq.SQLParameters.Add(new SQLParameter("@IsPost", oBObj.Booking.IsPost));
                tq.SQLParameters.Add(new SQLParameter("@IsInsta", oBObj.Booking.IsInsta));
                tq.SQLParameters.Add(new SQLParameter("@IsPrint", oBObj.Booking.IsPrint));
                tq.SQLParameters.Add(new SQLParameter("@IsDrAcc", oBObj.Booking.IsDrAcc));
                tq.SQLParameters.Add(new SQLParameter("@DrAmt", oBObj.Booking.DrAmt));
                tq.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Booking.RegType));
                tq.SQLParameters.Add(new SQLParameter("@RegID", oBObj.Booking.RegID));
                tq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                stq.Add(tq);
                #endregion Booking

                #region BookingItem
                // Queued ahead of the item inserts. Since the list runs in order, whatever this
                // procedure removes for the booking is gone before the current items are inserted.
                tq = new TransactionQuery();
                tq.ProcedureName = "usp_TRANSACTIONS_DeleteBookingItem";
                tq.SQLParameters.Add(new SQLParameter("@BookingID", oBObj.Booking.BookingID));
                stq.Add(tq);

                // Filters the caller's list in place, as in Add. Items are numbered from 1 in the
                // filtered order.
                oBObj.BookingItem.RemoveAll(li => (li.TestID <= 0));

                for (int a = 0; a < oBObj.BookingItem.Count; a++)
                {
                    if (oBObj.BookingItem[a].TestID > 0)
                    {
                        tq = new TransactionQuery();
                        tq.ProcedureName = "usp_TRANSACTIONS_InsertBookingItem";
                        // The booking already exists, so each item carries its ID directly and
                        // needs no ForeignKey.
                        tq.SQLParameters.Add(new SQLParameter("@BookingID", oBObj.Booking.BookingID));
                        tq.SQLParameters.Add(new SQLParameter("@BItemOrder", a + 1));
                        tq.SQLParameters.Add(new SQLParameter("@TestID", oBObj.BookingItem[a].TestID));
                        tq.SQLParameters.Add(new SQLParameter("@TestRate", oBObj.BookingItem[a].TestRate));
                        tq.SQLParameters.Add(new SQLParameter("@DeliveryDate", oBObj.BookingItem[a].DeliveryDate));
                        tq.SQLParameters.Add(new SQLParameter("@OutsourceLabID", oBObj.BookingItem[a].OutsourceLabID));
                        tq.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.BookingItem[a].DeptID));
                        tq.PrimaryKeyQueryIndex = primaryKeyQueryIndex;
                        stq.Add(tq);
                    }
                }
                #endregion BookingItem

                #region Receipt
                // The receipt step runs only when the caller sets InsertUpdateReceipt. Otherwise
                // the stored receipt is left alone, even if IsPaid has changed.
                if (oBObj.InsertUpdateReceipt)
                {
                    // When the booking is unpaid, the receipt named by Receipt.ReceiptID is
                    // cancelled with a fixed remark and the caller's login.
                    if (!oBObj.Booking.IsPaid)
                    {
                        tq = new TransactionQuery();
                        tq.ProcedureName = "usp_TRANSACTIONS_ReceiptCancelReceipt";
                        tq.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                        tq.SQLParameters.Add(new SQLParameter("@CancelRemark", "Cancel from Diagnostic"));
                        tq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        stq.Add(tq);
                    }
                    else if (oBObj.Booking.IsPaid)
                    {

                        tq = new TransactionQuery();

                        // When paid, a positive ReceiptID updates that receipt and any other value
                        // inserts a new one with @ReceiptID as its key. Bill type, key, number,
                        // slip, date, time and session are sent only on insert, so an update keeps
                        // the stored values.
                        if (oBObj.Receipt.ReceiptID > 0)
                        {
                            tq.ProcedureName = "usp_TRANSACTIONS_UpdateReceipt";
                            tq.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                        }
                        else
                        {
                            tq.ProcedureName = "usp_TRANSACTIONS_ReceiptInsertReceipt";
                            tq.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                            tq.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                            tq.PrimaryKeyList.Add(new Key("@ReceiptID"));
                            primaryKeyQueryIndex = 1;
                            tq.SQLParameters.Add(new SQLParameter("@ReceiptKey", oBObj.Receipt.ReceiptKey));
                            tq.SQLParameters.Add(new SQLParameter("@ReceiptNo", oBObj.Receipt.ReceiptNo));
                            tq.SQLParameters.Add(new SQLParameter("@SlipNo", oBObj.Receipt.SlipNo));
                            tq.SQLParameters.Add(new SQLParameter("@ReceiptDate", DateTime.ParseExact(oBObj.Receipt.ReceiptDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                            tq.SQLParameters.Add(new SQLParameter("@ReceiptTime", oBObj.Receipt.ReceiptTime));
                            tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        }
                        tq.SQLParameters.Add(new SQLParameter("@ReceiptType", oBObj.Receipt.ReceiptType));
                        tq.SQLParameters.Add(new SQLParameter("@EntryMode", oBObj.Receipt.EntryMode));
                        tq.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.Receipt.DeptID));
                        // @RegID is the existing BookingID in both branches, so no key link is
                        // needed here.
                        tq.SQLParameters.Add(new SQLParameter("@RegID", oBObj.Booking.BookingID));
                        
                        tq.SQLParameters.Add(new SQLParameter("@Payable", oBObj.Receipt.Payable));
                        tq.SQLParameters.Add(new SQLParameter("@Paid", oBObj.Receipt.Paid));
                        tq.SQLParameters.Add(new SQLParameter("@Balance", oBObj.Receipt.Balance));
                        tq.SQLParameters.Add(new SQLParameter("@PayMode", oBObj.Receipt.PayMode));
                        tq.SQLParameters.Add(new SQLParameter("@RefNo", oBObj.Receipt.RefNo));
                        // Same RefDate rule as in Add: "" becomes DBNull, and anything else must
                        // parse as dd/MM/yyyy.
                        if (oBObj.Receipt.RefDate == "")
                            tq.SQLParameters.Add(new SQLParameter("@RefDate ", System.DBNull.Value));
                        else
                            tq.SQLParameters.Add(new SQLParameter("@RefDate ", DateTime.ParseExact(oBObj.Receipt.RefDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        
                        tq.SQLParameters.Add(new SQLParameter("@RefAmount", oBObj.Receipt.RefAmount));
                        tq.SQLParameters.Add(new SQLParameter("@BankId", oBObj.Receipt.BankId));
                        tq.SQLParameters.Add(new SQLParameter("@Branch", oBObj.Receipt.Branch));                        
                        tq.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Receipt.IsLock));
                        tq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID)); 

                        stq.Add(tq);
                    }
                }
                #endregion

                #region DeptDet

                // Same grouping as in Add: one item per distinct DeptID, in order of first
                // appearance.
                List<BOBookingItem> lstBRDeptDet = oBObj.BookingItem.GroupBy(x => x.DeptID).Select(g => g.FirstOrDefault()).ToList();

                tq = new TransactionQuery();
                tq.ProcedureName = "usp_TRANSACTIONS_UpdateDeptReg";
                // Joins the distinct DeptIDs with commas, so [3, 7] gives "3,7", and sends them
                // with the booking and session to UpdateDeptReg before the per-department inserts.
                // With no items the string is empty. The Trim calls remove commas only at the two
                // ends.
                tq.SQLParameters.Add(new SQLParameter("@DeptID", (string.Join(",",(from r in lstBRDeptDet select r.DeptID))).TrimEnd(',').TrimStart(',')));                
                tq.SQLParameters.Add(new SQLParameter("@BookingID", oBObj.Booking.BookingID));
                tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                stq.Add(tq);

                // One InsertDeptReg per distinct department, using the booking's ID directly and
                // its BookingDate parsed as dd/MM/yyyy.
                for (int j = 0; j < lstBRDeptDet.Count; j++)
                {
                    tq = new TransactionQuery();
                    tq.ProcedureName = "usp_TRANSACTIONS_InsertDeptReg";
                    tq.SQLParameters.Add(new SQLParameter("ID", 0));
                    tq.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Booking.BookingDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    tq.SQLParameters.Add(new SQLParameter("@DeptID", lstBRDeptDet[j].DeptID));
                    tq.SQLParameters.Add(new SQLParameter("@BookingID", oBObj.Booking.BookingID));                  
                    tq.SQLParameters.Add(new SQLParameter("@DeptRegNo", "0"));
                    tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                    stq.Add(tq);
                }
                #endregion DeptDet

                #region Log
                // The log entry has the same shape as in Add but takes the existing BookingID
                // instead of a key link.
                tq = new TransactionQuery();
                tq.ProcedureName = "usp_TRANSACTIONS_InsertLogEvent";
                tq.SQLParameters.Add(new SQLParameter("@FormID", oBObj.FormID));
                tq.SQLParameters.Add(new SQLParameter("@ButtonID", "1"));
                tq.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                tq.SQLParameters.Add(new SQLParameter("@RegID", oBObj.Booking.BookingID));
                tq.SQLParameters.Add(new SQLParameter("@RegNo", oBObj.Booking.RegNo)); 
                tq.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID)); 
                stq.Add(tq);
                #endregion Log

                // All queued queries run here in list order. Nothing has been sent before this
                // call, so a parse error while building the list ends Update without any database
                // call from it.
                ExecuteQuery.ExecuteNonQuery(stq);

                // The result is the caller's BookingID, not a value read back from the database.
                int iRegID = oBObj.Booking.BookingID;

                return iRegID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the table from usp_MASTERS_GetTestListByDeptID_BillTypeID for one department and
        /// bill type, without reading or changing its columns.
        /// </summary>
        public DataTable GetTestListByDeptID_BillTypeID(int DeptID, int BillTypeID)
        {
            string spName = "";
            try
            {
                spName = "usp_MASTERS_GetTestListByDeptID_BillTypeID";
                ParameterList spParams = new ParameterList();
                spParams.Add(new SQLParameter("@DeptID", DeptID));
                spParams.Add(new SQLParameter("@BillTypeID", BillTypeID));
                DataTable dt = ExecuteQuery.ExecuteDataTable(spName, spParams);
                return dt;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads one booking as a BOBookingRegistration from the five tables of
        /// usp_TRANSACTIONS_GetBookingByBookingID: 0 is the booking, 1 the items, 2 the receipt, 3
        /// the patient and 4 the receipt count. If table 0 has no row, the new object is returned
        /// with no field set by this method. Dates are turned back into dd/MM/yyyy strings, the
        /// layout that Update's ParseExact calls expect.
        /// </summary>
        public BOBookingRegistration GetBookingObject(int BookingID)
        {
            string spName = "";

            try
            {
                spName = "usp_TRANSACTIONS_GetBookingByBookingID";
                ParameterList spParams = new ParameterList();
                spParams.Add(new SQLParameter("@BookingID", BookingID));                
                DataSet ds = ExecuteQuery.ExecuteDataSet(spName, spParams);

                BOBookingRegistration oBObj = new BOBookingRegistration();

                // Only table 0 is checked for rows. Tables 3 and 4 are read at row 0 with no
                // check, so whenever the booking exists they must each hold a row, or indexing
                // throws.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    oBObj.Booking = new BOBooking();
                    oBObj.Booking.BookingID = Convert.ToInt32(ds.Tables[0].Rows[0]["BookingID"]);
                    // Formatted day/month/four-digit year to match the ParseExact layout used when
                    // saving.
                    oBObj.Booking.BookingDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["BookingDate"]).ToString("dd/MM/yyyy");
                    // "HH" is the 24-hour clock. For example, 14:30 is stored
                    // as "14:30".
                    oBObj.Booking.BookingTime = Convert.ToDateTime(ds.Tables[0].Rows[0]["BookingTime"]).ToString("HH:mm");
                    oBObj.Booking.BillTypeID = Convert.ToInt32(ds.Tables[0].Rows[0]["BillTypeID"]);
                    oBObj.Booking.SessionID = Convert.ToInt32(ds.Tables[0].Rows[0]["SessionID"]);
                    oBObj.Booking.RegNo = Convert.ToInt64(ds.Tables[0].Rows[0]["RegNo"]);
                    oBObj.Booking.RecordNo = ds.Tables[0].Rows[0]["RecordNo"].ToString();
                    oBObj.Booking.InfID = ds.Tables[0].Rows[0]["InfID"].ToString();
                    // Barcode goes through ToString before Convert.ToInt64, so the column works
                    // whether it holds a number or digits as text.
                    oBObj.Booking.Barcode = Convert.ToInt64(ds.Tables[0].Rows[0]["Barcode"].ToString());
                    oBObj.Booking.PatientID = Convert.ToInt32(ds.Tables[0].Rows[0]["PatientID"]);
                    oBObj.Booking.BookingAgeY = Convert.ToInt32(ds.Tables[0].Rows[0]["BookingAgeY"]);
                    oBObj.Booking.BookingAgeM = Convert.ToInt32(ds.Tables[0].Rows[0]["BookingAgeM"]);
                    oBObj.Booking.BookingAgeD = Convert.ToInt32(ds.Tables[0].Rows[0]["BookingAgeD"]);
                    oBObj.Booking.BookingType = ds.Tables[0].Rows[0]["BookingType"].ToString();
                    oBObj.Booking.DoctorID = Convert.ToInt32(ds.Tables[0].Rows[0]["DoctorID"]);
                    oBObj.Booking.ProID = Convert.ToInt32(ds.Tables[0].Rows[0]["ProID"]);
                    oBObj.Booking.PatientType = ds.Tables[0].Rows[0]["PatientType"].ToString();
                    oBObj.Booking.SampleID = Convert.ToInt32(ds.Tables[0].Rows[0]["SampleID"]);
                    oBObj.Booking.SampleFrom = ds.Tables[0].Rows[0]["SampleFrom"].ToString();
                    oBObj.Booking.PanelID = Convert.ToInt32(ds.Tables[0].Rows[0]["PanelID"]);
                    oBObj.Booking.FileNo = ds.Tables[0].Rows[0]["FileNo"].ToString();
                    oBObj.Booking.AccountForID = Convert.ToInt32(ds.Tables[0].Rows[0]["AccountForID"]);
                    oBObj.Booking.Charges = Convert.ToDouble(ds.Tables[0].Rows[0]["Charges"]);
                    oBObj.Booking.TestList = ds.Tables[0].Rows[0]["TestList"].ToString(); 
                    oBObj.Booking.Remark = ds.Tables[0].Rows[0]["Remark"].ToString();
                    oBObj.Booking.BookingAmount = Convert.ToDouble(ds.Tables[0].Rows[0]["BookingAmount"]);
                    oBObj.Booking.DisByID = Convert.ToInt32(ds.Tables[0].Rows[0]["DisByID"]);
                    oBObj.Booking.DisPer = Convert.ToDouble(ds.Tables[0].Rows[0]["DisPer"]);
                    oBObj.Booking.DisAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["DisAmt"]);
                    oBObj.Booking.ExtraByID = Convert.ToInt32(ds.Tables[0].Rows[0]["ExtraByID"]);
                    oBObj.Booking.ExtraAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["ExtraAmt"]);
                    oBObj.Booking.IsPaid = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPaid"]);
                    oBObj.Booking.Paymode = ds.Tables[0].Rows[0]["Paymode"].ToString();
                    oBObj.Booking.IsSMS = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsSMS"]);
                    oBObj.Booking.IsEmail = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsEmail"]);
                    oBObj.Booking.IsPost = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPost"]);
                    oBObj.Booking.IsInsta = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsInsta"]);
                    oBObj.Booking.IsPrint = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPrint"]);
                    oBObj.Booking.IsCancel = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsCancel"]);
                    oBObj.Booking.CancelRemark = ds.Tables[0].Rows[0]["CancelRemark"].ToString();
                    // CancelByID, and ValidateByID below, map a database null to 0. The other
                    // numeric and boolean columns are converted directly, and Convert throws on
                    // DBNull, so those columns must not be null.
                    oBObj.Booking.CancelByID = ds.Tables[0].Rows[0]["CancelByID"]==System.DBNull.Value?0:Convert.ToInt32(ds.Tables[0].Rows[0]["CancelByID"]);
                    oBObj.Booking.IsDrAcc = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsDrAcc"]);
                    oBObj.Booking.DrAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["DrAmt"]);
                    oBObj.Booking.RegType = Convert.ToInt32(ds.Tables[0].Rows[0]["RegType"]);
                    oBObj.Booking.RegID = Convert.ToInt32(ds.Tables[0].Rows[0]["RegID"]);
                    oBObj.Booking.ValidateByID = ds.Tables[0].Rows[0]["ValidateByID"] == System.DBNull.Value ? 0 : Convert.ToInt32(ds.Tables[0].Rows[0]["ValidateByID"]);
                    
                    // Items are built in the row order of table 1. Each BookingID comes from the
                    // method's argument rather than from the row.
                    oBObj.BookingItem = new List<BOBookingItem>();

                    for (int a = 0; a < ds.Tables[1].Rows.Count; a++)
                    {
                        BOBookingItem oBOBItem = new BOBookingItem();

                        oBOBItem.BookingID = BookingID;
                        oBOBItem.BItemOrder = Convert.ToInt32(ds.Tables[1].Rows[a]["BItemOrder"]);
                        oBOBItem.TestID = Convert.ToInt32(ds.Tables[1].Rows[a]["TestID"]);
                        oBOBItem.TestCode = ds.Tables[1].Rows[a]["TestCode"].ToString();
                        oBOBItem.TestInitial = ds.Tables[1].Rows[a]["TestInitial"].ToString();
                        oBOBItem.TestName = ds.Tables[1].Rows[a]["TestName"].ToString();                    
                        // DeliveryDate is written as dd/MMM/yyyy, whose month abbreviation follows
                        // the current culture, unlike the dd/MM/yyyy dates elsewhere in this
                        // object.
                        oBOBItem.DeliveryDate = Convert.ToDateTime(ds.Tables[1].Rows[a]["DeliveryDate"].ToString()).ToString("dd/MMM/yyyy");
                        oBOBItem.TestRate = Convert.ToDouble(ds.Tables[1].Rows[a]["TestRate"]);
                        oBOBItem.OutsourceLabID = Convert.ToInt32(ds.Tables[1].Rows[a]["OutsourceLabID"]);
                        oBOBItem.DeptID = Convert.ToInt32(ds.Tables[1].Rows[a]["DeptID"]);
                        oBOBItem.DeptSNo = Convert.ToInt32(ds.Tables[1].Rows[a]["DeptSNo"]);

                        oBObj.BookingItem.Add(oBOBItem);
                    }

                    // Receipt is created even when table 2 is empty, so for an existing booking it
                    // is never null here. Its fields are filled only from the first row when one
                    // exists.
                    oBObj.Receipt = new BOReceipt();

                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        oBObj.Receipt.ReceiptID = Convert.ToInt32(ds.Tables[2].Rows[0]["ReceiptID"]);
                        oBObj.Receipt.BillTypeID = Convert.ToInt32(ds.Tables[2].Rows[0]["BillTypeID"]);
                        oBObj.Receipt.ReceiptKey = Convert.ToInt32(ds.Tables[2].Rows[0]["ReceiptKey"]);
                        oBObj.Receipt.ReceiptNo = ds.Tables[2].Rows[0]["ReceiptNo"].ToString();
                        oBObj.Receipt.ReceiptDate = Convert.ToDateTime(ds.Tables[2].Rows[0]["ReceiptDate"]).ToString("dd/MM/yyyy");
                        oBObj.Receipt.ReceiptTime = Convert.ToDateTime(ds.Tables[2].Rows[0]["ReceiptTime"]).ToString("HH:mm");
                        oBObj.Receipt.ReceiptType = ds.Tables[2].Rows[0]["ReceiptType"].ToString();
                        oBObj.Receipt.EntryMode = ds.Tables[2].Rows[0]["EntryMode"].ToString();
                        oBObj.Receipt.DeptID = Convert.ToInt32(ds.Tables[2].Rows[0]["DeptID"]);
                        oBObj.Receipt.RegID = Convert.ToInt32(ds.Tables[2].Rows[0]["RegID"]);
                        oBObj.Receipt.Payable = Convert.ToDouble(ds.Tables[2].Rows[0]["Payable"]);
                        oBObj.Receipt.Paid = Convert.ToDouble(ds.Tables[2].Rows[0]["Paid"]);
                        oBObj.Receipt.Balance = Convert.ToDouble(ds.Tables[2].Rows[0]["Balance"]);
                        oBObj.Receipt.PayMode = ds.Tables[2].Rows[0]["PayMode"].ToString();
                        oBObj.Receipt.RefNo = ds.Tables[2].Rows[0]["RefNo"].ToString();
                        // A null RefDate becomes "", the value Add and Update map back to DBNull.
                        oBObj.Receipt.RefDate = ds.Tables[2].Rows[0]["RefDate"]==System.DBNull.Value ? "" : Convert.ToDateTime(ds.Tables[2].Rows[0]["RefDate"]).ToString("dd/MM/yyyy");
                        oBObj.Receipt.RefAmount = Convert.ToDouble(ds.Tables[2].Rows[0]["RefAmount"]);
                        oBObj.Receipt.BankId = Convert.ToInt32(ds.Tables[2].Rows[0]["BankId"]);
                        oBObj.Receipt.Branch = ds.Tables[2].Rows[0]["Branch"].ToString();
                        oBObj.Receipt.IsLock = Convert.ToBoolean(ds.Tables[2].Rows[0]["IsLock"]);
                        oBObj.Receipt.IsDeleted = Convert.ToBoolean(ds.Tables[2].Rows[0]["IsDeleted"]);
                    }
                    #region Patient
                    // Patient ages are kept as strings here, while the booking has its own integer
                    // age fields. Add and Update send the booking's ages, not these, to the
                    // patient procedures.
                    oBObj.Patient = new BOPatient();
                    oBObj.Patient.PID = Convert.ToInt32(ds.Tables[3].Rows[0]["PID"]);
                    oBObj.Patient.RTime = Convert.ToDateTime(ds.Tables[3].Rows[0]["RTime"]).ToString("HH:mm");
                    oBObj.Patient.Dated = Convert.ToDateTime(ds.Tables[3].Rows[0]["Dated"]).ToString("dd/MM/yyyy");
                    oBObj.Patient.PRN = ds.Tables[3].Rows[0]["PRN"].ToString();
                    oBObj.Patient.PInitial = ds.Tables[3].Rows[0]["PInitial"].ToString();
                    oBObj.Patient.PatientName = ds.Tables[3].Rows[0]["PatientName"].ToString();
                    oBObj.Patient.Sex = ds.Tables[3].Rows[0]["Sex"].ToString();
                    oBObj.Patient.RegType = ds.Tables[3].Rows[0]["RegType"].ToString();
                    oBObj.Patient.AgeY = ds.Tables[3].Rows[0]["AgeY"].ToString();
                    oBObj.Patient.AgeM = ds.Tables[3].Rows[0]["AgeM"].ToString();
                    oBObj.Patient.AgeD = ds.Tables[3].Rows[0]["AgeD"].ToString();
                    oBObj.Patient.DOB = Convert.ToDateTime(ds.Tables[3].Rows[0]["DOB"]).ToString("dd/MM/yyyy");
                    oBObj.Patient.Mobile1 = ds.Tables[3].Rows[0]["Mobile1"].ToString();
                    oBObj.Patient.Mobile2 = ds.Tables[3].Rows[0]["Mobile2"].ToString();
                    oBObj.Patient.Address = ds.Tables[3].Rows[0]["Address"].ToString();
                    oBObj.Patient.StateID = Convert.ToInt32(ds.Tables[3].Rows[0]["StateID"]);
                    oBObj.Patient.CityID = Convert.ToInt32(ds.Tables[3].Rows[0]["CityID"]);
                    oBObj.Patient.AreaID = ds.Tables[3].Rows[0]["AreaID"].ToString();
                    oBObj.Patient.EmailID = ds.Tables[3].Rows[0]["EmailID"].ToString();
                    oBObj.Patient.PanelID = ds.Tables[3].Rows[0]["PanelID"].ToString();
                    oBObj.Patient.FileNo = ds.Tables[3].Rows[0]["FileNo"].ToString();
                    oBObj.Patient.G1Initial = ds.Tables[3].Rows[0]["G1Initial"].ToString();
                    oBObj.Patient.G1Name = ds.Tables[3].Rows[0]["G1Name"].ToString();
                    oBObj.Patient.G2Initial = ds.Tables[3].Rows[0]["G2Initial"].ToString();
                    oBObj.Patient.G2Name = ds.Tables[3].Rows[0]["G2Name"].ToString();
                    oBObj.Patient.Occupation = ds.Tables[3].Rows[0]["Occupation"].ToString();
                    oBObj.Patient.ReligionId = ds.Tables[3].Rows[0]["ReligionId"].ToString();
                    oBObj.Patient.IsLock = Convert.ToBoolean(ds.Tables[3].Rows[0]["IsLock"]);
                    oBObj.Patient.IsDeleted = Convert.ToBoolean(ds.Tables[3].Rows[0]["IsDeleted"]);
                    #endregion 
                    oBObj.ReceiptCount = Convert.ToInt32(ds.Tables[4].Rows[0]["ReceiptCount"]);
                }
                return oBObj;
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        /// <summary>
        /// Finds a booking by registration number within a date and session. The loop keeps the
        /// first column of the last row read, so with several rows the last one wins, and with none
        /// the result is 0. BookingDate must be dd/MM/yyyy or ParseExact throws before the query
        /// runs.
        /// </summary>
        public int GetBookingIDByRegNo(long RegNo, string BookingDate, int SessionID) 
        {
            string spName = "";
            try
            {
                int BidFound = 0;
                spName = "usp_TRANSACTIONS_GetBookingIDByRegNo";
                ParameterList spParams = new ParameterList();
                spParams.Add(new SQLParameter("@RegNo", RegNo));
                spParams.Add(new SQLParameter("@BookingDate", DateTime.ParseExact(BookingDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                spParams.Add(new SQLParameter("@SessionID", SessionID));                
                DataTableReader dr = ExecuteQuery.ExecuteReader(spName, spParams);

                while (dr.Read())
                {
                    BidFound = Convert.ToInt32(dr[0]);         
                }

                return BidFound;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Same lookup by barcode: the first column of the last row, or 0 when nothing matches. The
        /// date must again be dd/MM/yyyy.
        /// </summary>
        public int GetBookingIDByBarcode(long Barcode, string BookingDate, int SessionID)
        {
            string spName = "";
            try
            {
                int BidFound = 0;
                spName = "usp_TRANSACTIONS_GetBookingIDByBarcode";
                ParameterList spParams = new ParameterList();
                spParams.Add(new SQLParameter("@Barcode", Barcode));
                spParams.Add(new SQLParameter("@BookingDate", DateTime.ParseExact(BookingDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                spParams.Add(new SQLParameter("@SessionID", SessionID));
                DataTableReader dr = ExecuteQuery.ExecuteReader(spName, spParams);

                while (dr.Read())
                {
                    BidFound = Convert.ToInt32(dr[0]);
                }

                return BidFound;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists OPD entries between two dd/MM/yyyy dates for a session, one BOOPD per row in the
        /// order returned. OPDDate is copied with ToString, so its text follows the current culture
        /// rather than a fixed format. The Mobile1 column fills MobileNo.
        /// </summary>
        public List<BOOPD> GetOPDList(string FDate, string TDate, int SessionID)
        {
            string spName = "";
            try
            {
                spName = "usp_TRANSACTIONS_GetOPDList";
                ParameterList spParams = new ParameterList();
                spParams.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                spParams.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                spParams.Add(new SQLParameter("@SessionID", SessionID));
                DataTableReader dr = ExecuteQuery.ExecuteReader(spName, spParams);
                
                List<BOOPD> lstData = new List<BOOPD>();                

                BOOPD oBooking = null;
                while (dr.Read())
                {
                    oBooking = new BOOPD();
                    oBooking.OPDID = Convert.ToInt32(dr["OPDID"]);
                    oBooking.OPDNo = Convert.ToInt32(dr["OPDNo"]);
                    oBooking.PNo = Convert.ToInt32(dr["PNo"]);
                    oBooking.OPDType = dr["OPDType"].ToString();
                    oBooking.OPDDate = dr["OPDDate"].ToString();
                    oBooking.PRN = dr["PRN"].ToString();
                    oBooking.Patient = dr["Patient"].ToString();
                    oBooking.MobileNo = dr["Mobile1"].ToString();
                    oBooking.DoctorName = dr["DoctorName"].ToString();
                    oBooking.Amount = Convert.ToDouble(dr["Amount"]);                    
                    lstData.Add(oBooking);
                }
                dr.Close();
                return lstData;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists bookings between two dd/MM/yyyy dates for a session as summary BOBooking objects,
        /// with only the list columns filled. BookingDate is formatted dd/MMM/yyyy, so that string
        /// would fail the dd/MM/yyyy ParseExact in Add and Update.
        /// </summary>
        public List<BOBooking> GetObjectList(string FDate, string TDate, int SessionID)
        {
            string spName = "";
            try
            {
                spName = "usp_TRANSACTIONS_GetBookingList";
                ParameterList spParams = new ParameterList();
                spParams.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                spParams.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                spParams.Add(new SQLParameter("@SessionID", SessionID));
                DataTableReader dr = ExecuteQuery.ExecuteReader(spName, spParams);

                List<BOBooking> lstData = new List<BOBooking>();
                BOBooking oBooking = null;
                while (dr.Read())
                {
                    oBooking = new BOBooking();
                    oBooking.BookingID = Convert.ToInt32(dr["BookingID"]);
                    oBooking.BookingDate = Convert.ToDateTime(dr["BookingDate"]).ToString("dd/MMM/yyyy");
                    oBooking.RegNo = Convert.ToInt64(dr["RegNo"]);
                    oBooking.Barcode = Convert.ToInt64(dr["Barcode"].ToString());
                    oBooking.Patient = dr["PatientName"].ToString();
                    oBooking.MobileNo = dr["Mobile1"].ToString();
                    oBooking.Doctor = dr["DoctorName"].ToString();
                    oBooking.BookingAmount = Convert.ToDouble(dr["BookingAmount"]);
                    oBooking.TestList = dr["TestList"].ToString();
                    lstData.Add(oBooking);
                }
                dr.Close();
                return lstData;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void CancelBooking(int BookingID, string CancelRemark, int CancelByID)
        {
            string spName = "";
            try
            {
                spName = "[usp_TRANSACTIONS_CancelBooking]";
                ParameterList spParams = new ParameterList();
                spParams.Add(new SQLParameter("@BookingID", BookingID));
                spParams.Add(new SQLParameter("@CancelRemark", CancelRemark));
                spParams.Add(new SQLParameter("@LoginID", CancelByID));
                
                ExecuteQuery.ExecuteNonQuery(spName, spParams, 0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
