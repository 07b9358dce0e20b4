/*
 * Reads and writes OPD procedure registrations, with their patient, test items, receipt,
 * department registrations and log entries, by calling stored procedures through ExecuteQuery. Add
 * and Update build an ordered TransactionQueryList and submit it in one ExecuteNonQuery call. A
 * query that inserts a new row declares a primary key, and later queries receive that generated
 * value through ForeignKey entries plus the list position set in PrimaryKeyQueryIndex.
 * GetOPDProcedureObject rebuilds the registration from a multi-table DataSet and formats dates as
 * dd/MM/yyyy text, the pattern that Add and Update parse with ParseExact. The remaining methods
 * are single-procedure lookups, lists and a cancel call, and no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Database.Common;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Declares no fields, so every call starts from fresh parameter and query lists and an
    /// instance carries nothing from one call to the next. Every method wraps its body in a try
    /// whose catch rethrows, so failures reach the caller as raised.
    /// </summary>
    public class DLOPDProcedure
    {
        /// <summary>
        /// Returns the rows produced by the receipt-number procedure for one bill type, session and
        /// date. Nothing here inspects the table, so the caller decides which columns it reads.
        /// </summary>
        public DataTable GetReceiptNo_Key(int BillTypeID, int SessionID, DateTime RDate)
        {
            DataTable dt;
            ParameterList pl = new ParameterList();
            try
            {
                string ProcedureName = "usp_TRANSACTIONS_GetReceiptNo";
                pl.Add(new SQLParameter("@BillTypeID", BillTypeID));
                pl.Add(new SQLParameter("@SessionID", SessionID));
                pl.Add(new SQLParameter("@RDate", RDate));
                // The receipt category is a fixed value, so every call from this method sends the
                // same category whatever BillTypeID is passed.
                pl.Add(new SQLParameter("@ReceiptFor", "DiagnosticReceipt"));
                dt = ExecuteQuery.ExecuteDataTable(ProcedureName, pl);
                return dt;
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the caught exception with its original stack trace, so
                // this handler behaves as if no try/catch were present.
                throw;
            }
        }

        /// <summary>
        /// Creates a registration and returns the generated procedure ID. Queries are queued in a
        /// fixed order: patient (position 0), procedure (position 1), one per kept item, an
        /// optional receipt, one per distinct department, and a log entry. All of them go to
        /// ExecuteNonQuery together. Every date string is parsed while the list is being built, so
        /// text that does not match dd/MM/yyyy throws FormatException before any query is
        /// submitted.
        /// </summary>
        public int Add(Masters.BusinessObjects.BOOPDProcedureRegistration oBObj)
        {
            TransactionQueryList oQList = new TransactionQueryList();
            TransactionQuery oQuery;
            // Holds the list position of the query whose generated key later queries need. -1
            // means no such query has been queued yet. It becomes 0 only when a new patient is
            // inserted, and 1 once the procedure insert is queued.
            int FKIndex = -1;
            try
            {
                oQuery = new TransactionQuery();
                // A positive PID means the patient already exists and is updated in place. Zero or
                // a negative value leads to an insert whose PID is produced by the database.
                if (oBObj.Patient.PID > 0)
                {
                    oQuery.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                    oQuery.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                    oQuery.SQLParameters.Add(new SQLParameter("@UpdateFrom", "Diagnostic"));
                }
                else
                {
                    oQuery.ProcedureName = "usp_TRANSACTIONS_InsertPatient";
                    oQuery.SQLParameters.Add(new SQLParameter("@PID", 0));
                    // Declaring @PID as this query's key lets the procedure query's ForeignKey
                    // pick up the generated patient ID. It also lets the value be read back from
                    // this parameter after execution.
                    oQuery.PrimaryKeyList.Add(new Key("@PID"));
                    // The patient insert sits at position 0, so foreign keys on @PID point at list
                    // index 0.
                    FKIndex = 0;
                    oQuery.SQLParameters.Add(new SQLParameter("@PRN", oBObj.Patient.PRN));
                    // The registration date text must match dd/MM/yyyy exactly, or ParseExact
                    // throws and nothing is submitted.
                    oQuery.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Patient.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    oQuery.SQLParameters.Add(new SQLParameter("@RTime", oBObj.Patient.RTime));
                    oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                }
                // These fields are shared by both branches, so the patient row receives them
                // whether it is updated or inserted.
                oQuery.SQLParameters.Add(new SQLParameter("@PInitial", oBObj.Patient.PInitial));
                oQuery.SQLParameters.Add(new SQLParameter("@PatientName", oBObj.Patient.PatientName));
                oQuery.SQLParameters.Add(new SQLParameter("@Sex", oBObj.Patient.Sex));
                oQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Patient.RegType));
                // The patient's ages come from the procedure's age fields rather than from the
                // patient object, so the patient row gets the age recorded for this visit.
                oQuery.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.OPDProcedure.OPDProcedureAgeY));
                oQuery.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.OPDProcedure.OPDProcedureAgeM));
                oQuery.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.OPDProcedure.OPDProcedureAgeD));

                // DOB is parsed in both the update and the insert branch. An empty or malformed
                // DOB string therefore makes the whole registration throw before anything is
                // executed.
                oQuery.SQLParameters.Add(new SQLParameter("@DOB", DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oQuery.SQLParameters.Add(new SQLParameter("@Mobile1", oBObj.Patient.Mobile1));

                oQuery.SQLParameters.Add(new SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                oQuery.SQLParameters.Add(new SQLParameter("@Address", oBObj.Patient.Address));

                oQuery.SQLParameters.Add(new SQLParameter("@StateID", oBObj.Patient.StateID));
                oQuery.SQLParameters.Add(new SQLParameter("@CityID", oBObj.Patient.CityID));
                oQuery.SQLParameters.Add(new SQLParameter("@AreaID", oBObj.Patient.AreaID));

                oQuery.SQLParameters.Add(new SQLParameter("@EmailID", oBObj.Patient.EmailID));

                oQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Patient.PanelID));
                oQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Patient.FileNo));

                oQuery.SQLParameters.Add(new SQLParameter("@G1Initial", oBObj.Patient.G1Initial));
                oQuery.SQLParameters.Add(new SQLParameter("@G1Name", oBObj.Patient.G1Name));

                oQuery.SQLParameters.Add(new SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                oQuery.SQLParameters.Add(new SQLParameter("@G2Name", oBObj.Patient.G2Name));

                oQuery.SQLParameters.Add(new SQLParameter("@Occupation", oBObj.Patient.Occupation));

                oQuery.SQLParameters.Add(new SQLParameter("@ReligionId", oBObj.Patient.ReligionId));

                oQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Patient.IsLock));

                // The same LoginID from the registration object is sent on the patient, procedure,
                // receipt and log queries.
                oQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                // This query must stay first: the read-back after execution takes @PID from
                // oQList[0].
                oQList.Add(oQuery);

                oQuery = new TransactionQuery();
                // Position 1 is the procedure insert. Its @OPDProcedureID key feeds the item,
                // receipt, department and log queries as well as the returned value.
                oQuery.ProcedureName = "OPDProcedure_InsertOPDProc";
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureID", oBObj.OPDProcedure.OPDProcedureID));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureDate", DateTime.ParseExact(oBObj.OPDProcedure.OPDProcedureDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                // The time is passed as given, without parsing, unlike the date on the line above.
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureTime", oBObj.OPDProcedure.OPDProcedureTime));

                oQuery.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.OPDProcedure.BillTypeID));
                // SessionID comes from the registration object, not from OPDProcedure. It is sent
                // on the patient insert, procedure, receipt, department and log queries alike.
                oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));

                oQuery.SQLParameters.Add(new SQLParameter("@RegNo", oBObj.OPDProcedure.RegNo));
                oQuery.SQLParameters.Add(new SQLParameter("@RecordNo", oBObj.OPDProcedure.RecordNo));
                oQuery.SQLParameters.Add(new SQLParameter("@Barcode", oBObj.OPDProcedure.Barcode));
                // For an existing patient the known PID is sent directly. For a new one,
                // @PatientID is linked to @PID so it receives the patient ID generated in the same
                // submission.
                if (oBObj.Patient.PID > 0)
                {
                    oQuery.SQLParameters.Add(new SQLParameter("@PatientID", oBObj.Patient.PID));
                }
                else
                {
                    oQuery.SQLParameters.Add(new SQLParameter("@PatientID", 0));
                    oQuery.ForeignKeyList.Add(new ForeignKey("@PatientID", "@PID"));
                    // PrimaryKeyQueryIndex names the list position whose declared key supplies
                    // this foreign key. Here FKIndex is 0, the patient insert, because this branch
                    // runs only when the patient was inserted above.
                    oQuery.PrimaryKeyQueryIndex = FKIndex;
                }

                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureAgeY", oBObj.OPDProcedure.OPDProcedureAgeY));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureAgeM", oBObj.OPDProcedure.OPDProcedureAgeM));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureAgeD", oBObj.OPDProcedure.OPDProcedureAgeD));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureType", oBObj.OPDProcedure.OPDProcedureType));

                oQuery.SQLParameters.Add(new SQLParameter("@DoctorID", oBObj.OPDProcedure.DoctorID));
                oQuery.SQLParameters.Add(new SQLParameter("@ProID", oBObj.OPDProcedure.ProID));

                oQuery.SQLParameters.Add(new SQLParameter("@PatientType", oBObj.OPDProcedure.PatientType));
                oQuery.SQLParameters.Add(new SQLParameter("@SampleID", oBObj.OPDProcedure.SampleID));
                oQuery.SQLParameters.Add(new SQLParameter("@SampleFrom", oBObj.OPDProcedure.SampleFrom));

                oQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.OPDProcedure.PanelID));
                oQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.OPDProcedure.FileNo));

                oQuery.SQLParameters.Add(new SQLParameter("@AccountForID", oBObj.OPDProcedure.AccountForID));
                // Charges, amount, discount, extra and doctor amounts are sent exactly as the
                // caller computed them. Nothing in this method recalculates or cross-checks them.
                oQuery.SQLParameters.Add(new SQLParameter("@Charges", oBObj.OPDProcedure.Charges));

                oQuery.SQLParameters.Add(new SQLParameter("@TestList", oBObj.OPDProcedure.TestList));
                oQuery.SQLParameters.Add(new SQLParameter("@Remark", oBObj.OPDProcedure.Remark));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureAmount", oBObj.OPDProcedure.OPDProcedureAmount));

                oQuery.SQLParameters.Add(new SQLParameter("@DisByID", oBObj.OPDProcedure.DisByID));
                oQuery.SQLParameters.Add(new SQLParameter("@DisPer", oBObj.OPDProcedure.DisPer));
                oQuery.SQLParameters.Add(new SQLParameter("@DisAmt", oBObj.OPDProcedure.DisAmt));

                oQuery.SQLParameters.Add(new SQLParameter("@ExtraByID", oBObj.OPDProcedure.ExtraByID));
                oQuery.SQLParameters.Add(new SQLParameter("@ExtraAmt", oBObj.OPDProcedure.ExtraAmt));

                // IsPaid is stored on the procedure row and also decides below whether a receipt
                // row is inserted.
                oQuery.SQLParameters.Add(new SQLParameter("@IsPaid", oBObj.OPDProcedure.IsPaid));
                oQuery.SQLParameters.Add(new SQLParameter("@Paymode", oBObj.OPDProcedure.Paymode));

                oQuery.SQLParameters.Add(new SQLParameter("@IsSMS", oBObj.OPDProcedure.IsSMS));
                oQuery.SQLParameters.Add(new SQLParameter("@IsEmail", oBObj.OPDProcedure.IsEmail));
                oQuery.SQLParameters.Add(new SQLParameter("@IsPost", oBObj.OPDProcedure.IsPost));
                oQuery.SQLParameters.Add(new SQLParameter("@IsInsta", oBObj.OPDProcedure.IsInsta));
                oQuery.SQLParameters.Add(new SQLParameter("@IsPrint", oBObj.OPDProcedure.IsPrint));

                oQuery.SQLParameters.Add(new SQLParameter("@IsDrAcc", oBObj.OPDProcedure.IsDrAcc));
                oQuery.SQLParameters.Add(new SQLParameter("@DrAmt", oBObj.OPDProcedure.DrAmt));

                oQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.OPDProcedure.RegType));
                oQuery.SQLParameters.Add(new SQLParameter("@RegID", oBObj.OPDProcedure.RegID));

                oQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                // Marking @OPDProcedureID as the key is what lets the item, receipt, department
                // and log queries, and the return value, obtain the generated procedure ID.
                oQuery.PrimaryKeyList.Add(new Key("@OPDProcedureID"));
                oQList.Add(oQuery);
                // From here on every dependent query takes its key from position 1, the procedure
                // insert, whichever patient branch was taken.
                FKIndex = 1;


                // Drops items with no chosen test (TestID zero or negative) from the caller's own
                // list, so the object passed in is changed. It also means the department grouping
                // further down only sees the kept items.
                oBObj.OPDProcedureItem.RemoveAll(li => li.TestID <= 0);

                for (int i = 0; i < oBObj.OPDProcedureItem.Count; i++)
                {
                    if (oBObj.OPDProcedureItem[i].TestID > 0)
                    {
                        oQuery = new TransactionQuery();
                        oQuery.ProcedureName = "OPDProcedure_InsertOPDProcItem";
                        oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureID", 0));
                        // The item's @OPDProcedureID is filled from the key declared by the
                        // procedure insert, so the value 0 sent here is not what links the rows.
                        oQuery.ForeignKeyList.Add(new ForeignKey("@OPDProcedureID", "@OPDProcedureID"));
                        // Order numbers are assigned after the filter, so they run 1..n without
                        // gaps. For example, items with TestIDs 5, 0 and 7 become two rows ordered
                        // 1 and 2.
                        oQuery.SQLParameters.Add(new SQLParameter("@PItemOrder", i + 1));
                        oQuery.SQLParameters.Add(new SQLParameter("@TestID", oBObj.OPDProcedureItem[i].TestID));
                        oQuery.SQLParameters.Add(new SQLParameter("@TestRate", oBObj.OPDProcedureItem[i].TestRate));
                        oQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.OPDProcedureItem[i].Qty));
                        oQuery.SQLParameters.Add(new SQLParameter("@TestAmount", oBObj.OPDProcedureItem[i].TestAmount));
                        oQuery.SQLParameters.Add(new SQLParameter("@DeliveryDate", oBObj.OPDProcedureItem[i].DeliveryDate));
                        oQuery.SQLParameters.Add(new SQLParameter("@OutsourceLabID", oBObj.OPDProcedureItem[i].OutsourceLabID));
                        oQuery.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.OPDProcedureItem[i].DeptID));
                        // Every item points at position 1, the procedure insert.
                        oQuery.PrimaryKeyQueryIndex = FKIndex;
                        oQList.Add(oQuery);
                    }
                }
                // A receipt is inserted only for a paid registration; an unpaid one gets no
                // receipt row from this method.
                if (oBObj.OPDProcedure.IsPaid)
                {
                    oQuery = new TransactionQuery();
                    oQuery.ProcedureName = "usp_TRANSACTIONS_ReceiptInsertReceipt";
                    oQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                    oQuery.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                    oQuery.SQLParameters.Add(new SQLParameter("@ReceiptKey", oBObj.Receipt.ReceiptKey));
                    oQuery.SQLParameters.Add(new SQLParameter("@ReceiptNo", oBObj.Receipt.ReceiptNo));
                    oQuery.SQLParameters.Add(new SQLParameter("@SlipNo", oBObj.Receipt.SlipNo));
                    oQuery.SQLParameters.Add(new SQLParameter("@ReceiptDate", DateTime.ParseExact(oBObj.Receipt.ReceiptDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    oQuery.SQLParameters.Add(new SQLParameter("@ReceiptTime", oBObj.Receipt.ReceiptTime));
                    oQuery.SQLParameters.Add(new SQLParameter("@ReceiptType", oBObj.Receipt.ReceiptType));
                    oQuery.SQLParameters.Add(new SQLParameter("@EntryMode", oBObj.Receipt.EntryMode));
                    oQuery.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.Receipt.DeptID));
                    oQuery.SQLParameters.Add(new SQLParameter("@RegID", 0));
                    // The receipt's @RegID is linked to the newly generated procedure ID, tying
                    // the receipt to this registration.
                    oQuery.ForeignKeyList.Add(new ForeignKey("@RegID", "@OPDProcedureID"));
                    oQuery.PrimaryKeyQueryIndex = FKIndex;
                    oQuery.SQLParameters.Add(new SQLParameter("@Payable", oBObj.Receipt.Payable));
                    oQuery.SQLParameters.Add(new SQLParameter("@Paid", oBObj.Receipt.Paid));
                    oQuery.SQLParameters.Add(new SQLParameter("@Balance", oBObj.Receipt.Balance));
                    oQuery.SQLParameters.Add(new SQLParameter("@PayMode", oBObj.Receipt.PayMode));
                    oQuery.SQLParameters.Add(new SQLParameter("@RefNo", oBObj.Receipt.RefNo));
                    // An empty RefDate is sent as database NULL, and any other value must match
                    // dd/MM/yyyy. GetOPDProcedureObject maps a NULL RefDate back to an empty
                    // string, so the value round-trips.
                    if (oBObj.Receipt.RefDate == "")
                    {
                        oQuery.SQLParameters.Add(new SQLParameter("@RefDate ",DBNull.Value));
                    }
                    else
                    {
                        oQuery.SQLParameters.Add(new SQLParameter("@RefDate ", DateTime.ParseExact(oBObj.Receipt.RefDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    }
                    oQuery.SQLParameters.Add(new SQLParameter("@RefAmount", oBObj.Receipt.RefAmount));
                    oQuery.SQLParameters.Add(new SQLParameter("@BankId", oBObj.Receipt.BankId));
                    oQuery.SQLParameters.Add(new SQLParameter("@Branch", oBObj.Receipt.Branch));
                    oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                    oQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Receipt.IsLock));
                    oQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                    // Declaring @ReceiptID as the key exposes the generated receipt ID after
                    // execution, although this method does not read it back.
                    oQuery.PrimaryKeyList.Add(new Key("@ReceiptID"));
                    oQList.Add(oQuery);
                }

                // Keeps one item per distinct DeptID, in first-seen order, so each department is
                // registered once. For example, DeptIDs 3, 3 and 5 give two entries, for
                // departments 3 and 5. An empty item list gives no department queries.
                var lst = oBObj.OPDProcedureItem.GroupBy(x => x.DeptID).Select(g => g.FirstOrDefault()).ToList();

                for (int i = 0; i < lst.Count; i++)
                {
                    oQuery = new TransactionQuery();
                    oQuery.ProcedureName = "OPDProcedure_InsertDeptReg";
                    oQuery.SQLParameters.Add(new SQLParameter("ID", 0));
                    oQuery.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.OPDProcedure.OPDProcedureDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    oQuery.SQLParameters.Add(new SQLParameter("@DeptID", lst[i].DeptID));
                    oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureID", 0));
                    // Each department registration takes the generated procedure ID through this
                    // foreign key, read from position 1.
                    oQuery.ForeignKeyList.Add(new ForeignKey("@OPDProcedureID", "@OPDProcedureID"));
                    oQuery.PrimaryKeyQueryIndex = FKIndex;
                    oQuery.SQLParameters.Add(new SQLParameter("@DeptRegNo", "0"));
                    oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                    oQList.Add(oQuery);
                }

                // The log event is queued last. It links @RegID to the new procedure ID and
                // records the form, the button value "1", the user, the registration number and
                // the session.
                oQuery = new TransactionQuery();
                oQuery.ProcedureName = "usp_TRANSACTIONS_InsertLogEvent";
                oQuery.SQLParameters.Add(new SQLParameter("@FormID", oBObj.FormID));
                oQuery.SQLParameters.Add(new SQLParameter("@ButtonID", "1"));
                oQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                oQuery.SQLParameters.Add(new SQLParameter("@RegID", 0));
                oQuery.ForeignKeyList.Add(new ForeignKey("@RegID", "@OPDProcedureID"));
                oQuery.PrimaryKeyQueryIndex = FKIndex;
                oQuery.SQLParameters.Add(new SQLParameter("@RegNo", oBObj.OPDProcedure.RegNo));
                oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                oQList.Add(oQuery);

                // Everything queued above is handed over in this one call; no query in this method
                // touches the database before it.
                ExecuteQuery.ExecuteNonQuery(oQList);

                // After execution the code reads the key values back from the parameter objects,
                // @PID from position 0 and @OPDProcedureID from position 1. Both queries must
                // therefore keep their positions in the list.
                int PID = Convert.ToInt32(oQList[0].SQLParameters.GetParameterByName("@PID").ParameterValue);
                int OPDProcID = Convert.ToInt32(oQList[1].SQLParameters.GetParameterByName("@OPDProcedureID").ParameterValue);

                // Returns the procedure ID read back from the procedure query, which
                // GetOPDProcedureObject accepts to reload the registration.
                return OPDProcID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Rewrites an existing registration identified by OPDProcedure.OPDProcedureID and returns
        /// that same ID. The queue holds the patient update or insert, the procedure update,
        /// deletion of the stored items, re-insertion of the kept ones, an optional receipt cancel,
        /// update or insert, a department refresh and inserts, and a log entry. All of them are
        /// submitted in one ExecuteNonQuery call.
        /// </summary>
        public int Update(Masters.BusinessObjects.BOOPDProcedureRegistration oBObj)
        {
            TransactionQueryList oQList = new TransactionQueryList();
            TransactionQuery oQuery;
            // As in Add, the value stays -1 until a patient insert sets it to 0.
            int FKIndex = -1;
            try
            {
                oQuery = new TransactionQuery();
                // Uses the same patient branch as Add: an existing PID is updated, otherwise a new
                // patient is inserted and its generated @PID becomes the key of position 0.
                if (oBObj.Patient.PID > 0)
                {
                    oQuery.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                    oQuery.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                    oQuery.SQLParameters.Add(new SQLParameter("@UpdateFrom", "Diagnostic"));
                }
                else
                {
                    oQuery.ProcedureName = "usp_TRANSACTIONS_InsertPatient";
                    oQuery.SQLParameters.Add(new SQLParameter("@PID", 0));
                    oQuery.PrimaryKeyList.Add(new Key("@PID"));
                    FKIndex = 0;
                    oQuery.SQLParameters.Add(new SQLParameter("@PRN", oBObj.Patient.PRN));
                    oQuery.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Patient.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    oQuery.SQLParameters.Add(new SQLParameter("@RTime", oBObj.Patient.RTime));
                    oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                }
                oQuery.SQLParameters.Add(new SQLParameter("@PInitial", oBObj.Patient.PInitial));
                oQuery.SQLParameters.Add(new SQLParameter("@PatientName", oBObj.Patient.PatientName));
                oQuery.SQLParameters.Add(new SQLParameter("@Sex", oBObj.Patient.Sex));
                oQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Patient.RegType));
                // As in Add, the patient's ages are taken from the procedure's age fields.
                oQuery.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.OPDProcedure.OPDProcedureAgeY));
                oQuery.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.OPDProcedure.OPDProcedureAgeM));
                oQuery.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.OPDProcedure.OPDProcedureAgeD));

                oQuery.SQLParameters.Add(new SQLParameter("@DOB", DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oQuery.SQLParameters.Add(new SQLParameter("@Mobile1", oBObj.Patient.Mobile1));

                oQuery.SQLParameters.Add(new SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                oQuery.SQLParameters.Add(new SQLParameter("@Address", oBObj.Patient.Address));

                oQuery.SQLParameters.Add(new SQLParameter("@StateID", oBObj.Patient.StateID));
                oQuery.SQLParameters.Add(new SQLParameter("@CityID", oBObj.Patient.CityID));
                oQuery.SQLParameters.Add(new SQLParameter("@AreaID", oBObj.Patient.AreaID));

                oQuery.SQLParameters.Add(new SQLParameter("@EmailID", oBObj.Patient.EmailID));

                oQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Patient.PanelID));
                oQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Patient.FileNo));

                oQuery.SQLParameters.Add(new SQLParameter("@G1Initial", oBObj.Patient.G1Initial));
                oQuery.SQLParameters.Add(new SQLParameter("@G1Name", oBObj.Patient.G1Name));

                oQuery.SQLParameters.Add(new SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                oQuery.SQLParameters.Add(new SQLParameter("@G2Name", oBObj.Patient.G2Name));

                oQuery.SQLParameters.Add(new SQLParameter("@Occupation", oBObj.Patient.Occupation));

                oQuery.SQLParameters.Add(new SQLParameter("@ReligionId", oBObj.Patient.ReligionId));

                oQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Patient.IsLock));

                oQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                // The patient query sits at position 0, but Update never reads any value back from
                // it after execution.
                oQList.Add(oQuery);

                oQuery = new TransactionQuery();
                // Updates the existing procedure row keyed by the caller's OPDProcedureID. Unlike
                // Add, it sends no date, time, bill type, session, RegNo, RecordNo or Barcode, so
                // those values are not sent by this method.
                oQuery.ProcedureName = "OPDProcedure_UpdateOPDProc";
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureID", oBObj.OPDProcedure.OPDProcedureID));
                // Only a newly inserted patient needs the foreign key; the procedure then points
                // to the patient created earlier in this same submission.
                if (oBObj.Patient.PID > 0)
                {
                    oQuery.SQLParameters.Add(new SQLParameter("@PatientID", oBObj.Patient.PID));
                }
                else
                {
                    oQuery.SQLParameters.Add(new SQLParameter("@PatientID", 0));
                    oQuery.ForeignKeyList.Add(new ForeignKey("@PatientID", "@PID"));
                    oQuery.PrimaryKeyQueryIndex = FKIndex;
                }

                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureAgeY", oBObj.OPDProcedure.OPDProcedureAgeY));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureAgeM", oBObj.OPDProcedure.OPDProcedureAgeM));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureAgeD", oBObj.OPDProcedure.OPDProcedureAgeD));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureType", oBObj.OPDProcedure.OPDProcedureType));

                oQuery.SQLParameters.Add(new SQLParameter("@DoctorID", oBObj.OPDProcedure.DoctorID));
                oQuery.SQLParameters.Add(new SQLParameter("@ProID", oBObj.OPDProcedure.ProID));

                oQuery.SQLParameters.Add(new SQLParameter("@PatientType", oBObj.OPDProcedure.PatientType));
                oQuery.SQLParameters.Add(new SQLParameter("@SampleID", oBObj.OPDProcedure.SampleID));
                oQuery.SQLParameters.Add(new SQLParameter("@SampleFrom", oBObj.OPDProcedure.SampleFrom));

                oQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.OPDProcedure.PanelID));
                oQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.OPDProcedure.FileNo));

                oQuery.SQLParameters.Add(new SQLParameter("@AccountForID", oBObj.OPDProcedure.AccountForID));
                oQuery.SQLParameters.Add(new SQLParameter("@Charges", oBObj.OPDProcedure.Charges));

                oQuery.SQLParameters.Add(new SQLParameter("@TestList", oBObj.OPDProcedure.TestList));
                oQuery.SQLParameters.Add(new SQLParameter("@Remark", oBObj.OPDProcedure.Remark));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureAmount", oBObj.OPDProcedure.OPDProcedureAmount));

                oQuery.SQLParameters.Add(new SQLParameter("@DisByID", oBObj.OPDProcedure.DisByID));
                oQuery.SQLParameters.Add(new SQLParameter("@DisPer", oBObj.OPDProcedure.DisPer));
                oQuery.SQLParameters.Add(new SQLParameter("@DisAmt", oBObj.OPDProcedure.DisAmt));

                oQuery.SQLParameters.Add(new SQLParameter("@ExtraByID", oBObj.OPDProcedure.ExtraByID));
                oQuery.SQLParameters.Add(new SQLParameter("@ExtraAmt", oBObj.OPDProcedure.ExtraAmt));

                oQuery.SQLParameters.Add(new SQLParameter("@IsPaid", oBObj.OPDProcedure.IsPaid));
                oQuery.SQLParameters.Add(new SQLParameter("@Paymode", oBObj.OPDProcedure.Paymode));

                oQuery.SQLParameters.Add(new SQLParameter("@IsSMS", oBObj.OPDProcedure.IsSMS));
                oQuery.SQLParameters.Add(new SQLParameter("@IsEmail", oBObj.OPDProcedure.IsEmail));
                oQuery.SQLParameters.Add(new SQLParameter("@IsPost", oBObj.OPDProcedure.IsPost));
                oQuery.SQLParameters.Add(new SQLParameter("@IsInsta", oBObj.OPDProcedure.IsInsta));
                oQuery.SQLParameters.Add(new SQLParameter("@IsPrint", oBObj.OPDProcedure.IsPrint));

                oQuery.SQLParameters.Add(new SQLParameter("@IsDrAcc", oBObj.OPDProcedure.IsDrAcc));
                oQuery.SQLParameters.Add(new SQLParameter("@DrAmt", oBObj.OPDProcedure.DrAmt));

                oQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.OPDProcedure.RegType));
                oQuery.SQLParameters.Add(new SQLParameter("@RegID", oBObj.OPDProcedure.RegID));

                oQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                oQList.Add(oQuery);

                //Delete previous OPDProcedure items.
                oQuery = new TransactionQuery();
                // This delete is queued before the item inserts below. Reversed, it would follow
                // the new rows, which carry the same OPDProcedureID.
                oQuery.ProcedureName = "OPDProcedure_DeleteOPDProcItem";
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureID", oBObj.OPDProcedure.OPDProcedureID));
                oQList.Add(oQuery);


                // Applies the same filter as Add and also mutates the caller's list. The surviving
                // items are renumbered 1..n, so removed or reordered rows leave no gaps in
                // PItemOrder.
                oBObj.OPDProcedureItem.RemoveAll(li => li.TestID <= 0);

                for (int i = 0; i < oBObj.OPDProcedureItem.Count; i++)
                {
                    if (oBObj.OPDProcedureItem[i].TestID > 0)
                    {
                        oQuery = new TransactionQuery();
                        oQuery.ProcedureName = "OPDProcedure_InsertOPDProcItem";
                        // The procedure already exists, so its ID is sent directly instead of
                        // through a foreign key.
                        oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureID", oBObj.OPDProcedure.OPDProcedureID));
                        oQuery.SQLParameters.Add(new SQLParameter("@PItemOrder", i + 1));
                        oQuery.SQLParameters.Add(new SQLParameter("@TestID", oBObj.OPDProcedureItem[i].TestID));
                        oQuery.SQLParameters.Add(new SQLParameter("@TestRate", oBObj.OPDProcedureItem[i].TestRate));
                        oQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.OPDProcedureItem[i].Qty));
                        oQuery.SQLParameters.Add(new SQLParameter("@TestAmount", oBObj.OPDProcedureItem[i].TestAmount));
                        oQuery.SQLParameters.Add(new SQLParameter("@DeliveryDate", oBObj.OPDProcedureItem[i].DeliveryDate));
                        oQuery.SQLParameters.Add(new SQLParameter("@OutsourceLabID", oBObj.OPDProcedureItem[i].OutsourceLabID));
                        oQuery.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.OPDProcedureItem[i].DeptID));
                        oQuery.PrimaryKeyQueryIndex = FKIndex;
                        oQList.Add(oQuery);
                    }
                }


                // Receipt handling runs only when the caller sets InsertUpdateReceipt; otherwise
                // no receipt query is queued.
                if (oBObj.InsertUpdateReceipt)
                {
                    // An unpaid registration cancels the receipt identified by Receipt.ReceiptID,
                    // with a fixed cancel remark and the current LoginID.
                    if (!oBObj.OPDProcedure.IsPaid)
                    {
                        oQuery = new TransactionQuery();
                        oQuery.ProcedureName = "usp_TRANSACTIONS_ReceiptCancelReceipt";
                        oQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                        oQuery.SQLParameters.Add(new SQLParameter("@CancelRemark", "Cancel from OPDProcedure"));
                        oQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oQList.Add(oQuery);
                    }
                    else if (oBObj.OPDProcedure.IsPaid)
                    {
                        oQuery = new TransactionQuery();
                        // A positive ReceiptID updates that receipt, while zero or a negative
                        // value inserts a new one. Only the insert sends bill type, key, number,
                        // slip, date, time and session.
                        if (oBObj.Receipt.ReceiptID > 0)
                        {
                            oQuery.ProcedureName = "usp_TRANSACTIONS_UpdateReceipt";
                            oQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                        }
                        else
                        {
                            oQuery.ProcedureName = "usp_TRANSACTIONS_ReceiptInsertReceipt";
                            oQuery.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                            oQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                            oQuery.PrimaryKeyList.Add(new Key("@ReceiptID"));
                            FKIndex = 1;
                            oQuery.SQLParameters.Add(new SQLParameter("@ReceiptKey", oBObj.Receipt.ReceiptKey));
                            oQuery.SQLParameters.Add(new SQLParameter("@ReceiptNo", oBObj.Receipt.ReceiptNo));
                            oQuery.SQLParameters.Add(new SQLParameter("@SlipNo", oBObj.Receipt.SlipNo));
                            // Receipt date text must match dd/MM/yyyy here, as in Add, or the
                            // whole update throws before submission.
                            oQuery.SQLParameters.Add(new SQLParameter("@ReceiptDate", DateTime.ParseExact(oBObj.Receipt.ReceiptDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                            oQuery.SQLParameters.Add(new SQLParameter("@ReceiptTime", oBObj.Receipt.ReceiptTime));
                            oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        }
                        oQuery.SQLParameters.Add(new SQLParameter("@ReceiptType", oBObj.Receipt.ReceiptType));
                        oQuery.SQLParameters.Add(new SQLParameter("@EntryMode", oBObj.Receipt.EntryMode));
                        oQuery.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.Receipt.DeptID));
                        // RegID is the procedure's existing ID, sent directly in both the update
                        // and the insert branch.
                        oQuery.SQLParameters.Add(new SQLParameter("@RegID", oBObj.OPDProcedure.OPDProcedureID));
                        oQuery.SQLParameters.Add(new SQLParameter("@Payable", oBObj.Receipt.Payable));
                        oQuery.SQLParameters.Add(new SQLParameter("@Paid", oBObj.Receipt.Paid));
                        oQuery.SQLParameters.Add(new SQLParameter("@Balance", oBObj.Receipt.Balance));
                        oQuery.SQLParameters.Add(new SQLParameter("@PayMode", oBObj.Receipt.PayMode));
                        oQuery.SQLParameters.Add(new SQLParameter("@RefNo", oBObj.Receipt.RefNo));
                        // Applies the same RefDate rule as Add: an empty string becomes NULL, and
                        // anything else is parsed as dd/MM/yyyy.
                        if (oBObj.Receipt.RefDate == "")
                        {
                            oQuery.SQLParameters.Add(new SQLParameter("@RefDate ", DBNull.Value));
                        }
                        else
                        {
                            oQuery.SQLParameters.Add(new SQLParameter("@RefDate ", DateTime.ParseExact(oBObj.Receipt.RefDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        }
                        oQuery.SQLParameters.Add(new SQLParameter("@RefAmount", oBObj.Receipt.RefAmount));
                        oQuery.SQLParameters.Add(new SQLParameter("@BankId", oBObj.Receipt.BankId));
                        oQuery.SQLParameters.Add(new SQLParameter("@Branch", oBObj.Receipt.Branch));
                        oQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Receipt.IsLock));
                        oQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                        oQList.Add(oQuery);
                    }
                }
                // Lists the distinct departments of the kept items in first-seen order. It is
                // computed after the filter, so dropped items add no department.
                var lst = oBObj.OPDProcedureItem.GroupBy(x => x.DeptID).Select(g => g.FirstOrDefault()).ToList();

                oQuery = new TransactionQuery();
                oQuery.ProcedureName = "OPDProcedure_UpdateDeptReg";
                // Joins the distinct DeptIDs into one comma-separated string. For example,
                // departments 3 and 5 give "3,5", and a list with no kept items gives an empty
                // string.
                oQuery.SQLParameters.Add(new SQLParameter("@DeptID", string.Join(",", lst.Select(r => r.DeptID).ToList()).TrimEnd(',').TrimStart(',')));
                oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureID", oBObj.OPDProcedure.OPDProcedureID));
                oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                // The department refresh is queued before the per-department inserts that follow,
                // so it receives this update's full department set first.
                oQList.Add(oQuery);

                // Each distinct department gets one registration query, with the existing
                // procedure ID sent directly and DeptRegNo "0".
                for (int i = 0; i < lst.Count; i++)
                {
                    oQuery = new TransactionQuery();
                    oQuery.ProcedureName = "OPDProcedure_InsertDeptReg";
                    oQuery.SQLParameters.Add(new SQLParameter("ID", 0));
                    oQuery.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.OPDProcedure.OPDProcedureDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    oQuery.SQLParameters.Add(new SQLParameter("@DeptID", lst[i].DeptID));
                    oQuery.SQLParameters.Add(new SQLParameter("@OPDProcedureID", oBObj.OPDProcedure.OPDProcedureID));
                    oQuery.SQLParameters.Add(new SQLParameter("@DeptRegNo", "0"));
                    oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                    oQList.Add(oQuery);
                }

                // The log entry uses the same button value as Add, with RegID taken directly from
                // the existing procedure ID.
                oQuery = new TransactionQuery();
                oQuery.ProcedureName = "usp_TRANSACTIONS_InsertLogEvent";
                oQuery.SQLParameters.Add(new SQLParameter("@FormID", oBObj.FormID));
                oQuery.SQLParameters.Add(new SQLParameter("@ButtonID", "1"));
                oQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                oQuery.SQLParameters.Add(new SQLParameter("@RegID", oBObj.OPDProcedure.OPDProcedureID));
                oQuery.SQLParameters.Add(new SQLParameter("@RegNo", oBObj.OPDProcedure.RegNo));
                oQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                oQList.Add(oQuery);
                // The whole update is submitted here as one call; a date that failed to parse
                // above has already thrown before this line.
                ExecuteQuery.ExecuteNonQuery(oQList);

                // Returns the caller's ID unchanged. Nothing generated by the submission is read
                // back, even when a new patient or receipt was inserted.
                int PID = oBObj.OPDProcedure.OPDProcedureID;
                return PID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the department and bill type to the test-list procedure and returns its rows as
        /// produced.
        /// </summary>
        public DataTable GetTestListByDeptID_BillTypeID(int DeptID, int BillTypeID)
        {
            string proc = "";
            ParameterList prmList = new ParameterList();
            try
            {
                proc = "usp_MASTERS_GetTestListByDeptID_BillTypeID";
                prmList.Add(new SQLParameter("@DeptID", DeptID));
                prmList.Add(new SQLParameter("@BillTypeID", BillTypeID));
                DataTable dt = ExecuteQuery.ExecuteDataTable(proc, prmList);
                return dt;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds a full registration from the result tables of one procedure call: 0 header, 1
        /// items, 2 receipt, 3 patient, 4 receipt count. If table 0 has no row, the newly
        /// constructed object is returned with none of its parts assigned here. Dates come back as
        /// dd/MM/yyyy text, the pattern Add and Update parse.
        /// </summary>
        public Masters.BusinessObjects.BOOPDProcedureRegistration GetOPDProcedureObject(int OPDProcedureID)
        {
            string proc = "";
            DataSet ds;
            Masters.BusinessObjects.BOOPDProcedureRegistration OPDProcObject = new Masters.BusinessObjects.BOOPDProcedureRegistration();
            ParameterList prmList = new ParameterList();
            try
            {
                proc = "OPDProcedure_GetOPDProcedureByID";
                prmList.Add(new SQLParameter("@OPDProcedureID", OPDProcedureID));
                // The code below reads the returned tables by position, so it depends on the
                // procedure returning them in the order listed above.
                ds = ExecuteQuery.ExecuteDataSet(proc, prmList);
                // Tables 1 to 4 are read only inside this check. Tables 3 and 4 must then hold at
                // least one row, because their Rows[0] is read without a count check.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    OPDProcObject.OPDProcedure = new Masters.BusinessObjects.BOOPDProcedure();
                    OPDProcObject.OPDProcedure.OPDProcedureID = Convert.ToInt32(ds.Tables[0].Rows[0]["OPDProcedureID"]);
                    // Kept as dd/MM/yyyy text so that passing the object back to Update parses it
                    // with the same pattern.
                    OPDProcObject.OPDProcedure.OPDProcedureDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["OPDProcedureDate"]).ToString("dd/MM/yyyy");
                    // The "HH" pattern gives a 24-hour clock, so 14:30 is
                    // read back as "14:30".
                    OPDProcObject.OPDProcedure.OPDProcedureTime = Convert.ToDateTime(ds.Tables[0].Rows[0]["OPDProcedureTime"]).ToString("HH:mm");
                    OPDProcObject.OPDProcedure.BillTypeID = Convert.ToInt32(ds.Tables[0].Rows[0]["BillTypeID"]);
                    OPDProcObject.OPDProcedure.SessionID = Convert.ToInt32(ds.Tables[0].Rows[0]["SessionID"]);
                    // RegNo and Barcode are 64-bit values, the same types GetOPDProcedureIDByRegNo
                    // and GetOPDProcedureIDByBarcode take.
                    OPDProcObject.OPDProcedure.RegNo = Convert.ToInt64(ds.Tables[0].Rows[0]["RegNo"]);
                    OPDProcObject.OPDProcedure.RecordNo = ds.Tables[0].Rows[0]["RecordNo"].ToString();
                    OPDProcObject.OPDProcedure.Barcode = Convert.ToInt64(ds.Tables[0].Rows[0]["Barcode"].ToString());
                    // PatientID is stored on the procedure itself; Patient.PID below is read
                    // separately from table 3.
                    OPDProcObject.OPDProcedure.PatientID = Convert.ToInt32(ds.Tables[0].Rows[0]["PatientID"]);
                    OPDProcObject.OPDProcedure.OPDProcedureAgeY = Convert.ToInt32(ds.Tables[0].Rows[0]["OPDProcedureAgeY"]);
                    OPDProcObject.OPDProcedure.OPDProcedureAgeM = Convert.ToInt32(ds.Tables[0].Rows[0]["OPDProcedureAgeM"]);
                    OPDProcObject.OPDProcedure.OPDProcedureAgeD = Convert.ToInt32(ds.Tables[0].Rows[0]["OPDProcedureAgeD"]);
                    OPDProcObject.OPDProcedure.OPDProcedureType = ds.Tables[0].Rows[0]["OPDProcedureType"].ToString();
                    OPDProcObject.OPDProcedure.DoctorID = Convert.ToInt32(ds.Tables[0].Rows[0]["DoctorID"]);
                    OPDProcObject.OPDProcedure.ProID = Convert.ToInt32(ds.Tables[0].Rows[0]["ProID"]);
                    OPDProcObject.OPDProcedure.PatientType = ds.Tables[0].Rows[0]["PatientType"].ToString();
                    OPDProcObject.OPDProcedure.SampleID = Convert.ToInt32(ds.Tables[0].Rows[0]["SampleID"]);
                    OPDProcObject.OPDProcedure.SampleFrom = ds.Tables[0].Rows[0]["SampleFrom"].ToString();

                    OPDProcObject.OPDProcedure.PanelID = Convert.ToInt32(ds.Tables[0].Rows[0]["PanelID"]);
                    OPDProcObject.OPDProcedure.FileNo = ds.Tables[0].Rows[0]["FileNo"].ToString();

                    OPDProcObject.OPDProcedure.AccountForID = Convert.ToInt32(ds.Tables[0].Rows[0]["AccountForID"]);
                    OPDProcObject.OPDProcedure.Charges = Convert.ToDouble(ds.Tables[0].Rows[0]["Charges"]);

                    OPDProcObject.OPDProcedure.TestList = ds.Tables[0].Rows[0]["TestList"].ToString();
                    OPDProcObject.OPDProcedure.Remark = ds.Tables[0].Rows[0]["Remark"].ToString();
                    OPDProcObject.OPDProcedure.OPDProcedureAmount = Convert.ToDouble(ds.Tables[0].Rows[0]["OPDProcedureAmount"]);

                    OPDProcObject.OPDProcedure.DisByID = Convert.ToInt32(ds.Tables[0].Rows[0]["DisByID"]);
                    OPDProcObject.OPDProcedure.DisPer = Convert.ToDouble(ds.Tables[0].Rows[0]["DisPer"]);
                    OPDProcObject.OPDProcedure.DisAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["DisAmt"]);

                    OPDProcObject.OPDProcedure.ExtraByID = Convert.ToInt32(ds.Tables[0].Rows[0]["ExtraByID"]);
                    OPDProcObject.OPDProcedure.ExtraAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["ExtraAmt"]);

                    // IsPaid read back here is what Update uses, when InsertUpdateReceipt is set,
                    // to choose between cancelling and keeping a receipt.
                    OPDProcObject.OPDProcedure.IsPaid = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPaid"]);
                    OPDProcObject.OPDProcedure.Paymode = ds.Tables[0].Rows[0]["Paymode"].ToString();

                    OPDProcObject.OPDProcedure.IsSMS = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsSMS"]);
                    OPDProcObject.OPDProcedure.IsEmail = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsEmail"]);
                    OPDProcObject.OPDProcedure.IsPost = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPost"]);
                    OPDProcObject.OPDProcedure.IsInsta = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsInsta"]);
                    OPDProcObject.OPDProcedure.IsPrint = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPrint"]);

                    OPDProcObject.OPDProcedure.IsCancel = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsCancel"]);
                    OPDProcObject.OPDProcedure.CancelRemark = ds.Tables[0].Rows[0]["CancelRemark"].ToString();
                    // CancelByID and ValidateByID may be NULL. NULL becomes 0 instead of reaching
                    // Convert.ToInt32, which throws on DBNull.
                    OPDProcObject.OPDProcedure.CancelByID = ds.Tables[0].Rows[0]["CancelByID"] == DBNull.Value ? 0 : Convert.ToInt32(ds.Tables[0].Rows[0]["CancelByID"]);
                    OPDProcObject.OPDProcedure.IsDrAcc = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsDrAcc"]);
                    OPDProcObject.OPDProcedure.DrAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["DrAmt"]);

                    OPDProcObject.OPDProcedure.RegType = Convert.ToInt32(ds.Tables[0].Rows[0]["RegType"]);
                    OPDProcObject.OPDProcedure.RegID = Convert.ToInt32(ds.Tables[0].Rows[0]["RegID"]);
                    OPDProcObject.OPDProcedure.ValidateByID = ds.Tables[0].Rows[0]["ValidateByID"] == DBNull.Value ? 0 : Convert.ToInt32(ds.Tables[0].Rows[0]["ValidateByID"]);

                    // Items are rebuilt in the row order of table 1, and PItemOrder is copied as
                    // stored rather than recomputed.
                    OPDProcObject.OPDProcedureItem = new List<Masters.BusinessObjects.BOOPDProcedureItem>();
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        Masters.BusinessObjects.BOOPDProcedureItem OPDProcItem = new Masters.BusinessObjects.BOOPDProcedureItem();
                        // Each item is stamped with the requested ID rather than with a column
                        // value.
                        OPDProcItem.OPDProcedureID = OPDProcedureID;
                        OPDProcItem.PItemOrder = Convert.ToInt32(ds.Tables[1].Rows[i]["PItemOrder"]);
                        OPDProcItem.TestID = Convert.ToInt32(ds.Tables[1].Rows[i]["TestID"]);
                        OPDProcItem.TestCode = ds.Tables[1].Rows[i]["TestCode"].ToString();
                        OPDProcItem.TestInitial = ds.Tables[1].Rows[i]["TestInitial"].ToString();
                        OPDProcItem.TestName = ds.Tables[1].Rows[i]["TestName"].ToString();
                        // DeliveryDate uses the abbreviated month name (dd/MMM/yyyy), unlike the
                        // dd/MM/yyyy used for the other dates in this method.
                        OPDProcItem.DeliveryDate = Convert.ToDateTime(ds.Tables[1].Rows[i]["DeliveryDate"].ToString()).ToString("dd/MMM/yyyy");
                        OPDProcItem.TestRate = Convert.ToDouble(ds.Tables[1].Rows[i]["TestRate"]);
                        OPDProcItem.Qty = Convert.ToInt32(ds.Tables[1].Rows[i]["Qty"]);
                        OPDProcItem.TestAmount = Convert.ToDouble(ds.Tables[1].Rows[i]["TestAmount"]);
                        OPDProcItem.OutsourceLabID = Convert.ToInt32(ds.Tables[1].Rows[i]["OutsourceLabID"]);
                        OPDProcItem.DeptID = Convert.ToInt32(ds.Tables[1].Rows[i]["DeptID"]);
                        OPDProcItem.DeptSNo = Convert.ToInt32(ds.Tables[1].Rows[i]["DeptSNo"]);

                        OPDProcObject.OPDProcedureItem.Add(OPDProcItem);
                    }

                    // The Receipt object is always created. With no row in table 2 it stays as
                    // constructed, and its ReceiptID then drives Update's choice between updating
                    // and inserting.
                    OPDProcObject.Receipt = new Masters.BusinessObjects.BOReceipt();
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        // This ReceiptID is the value Update compares with 0 to decide between
                        // updating this receipt and inserting a new one.
                        OPDProcObject.Receipt.ReceiptID = Convert.ToInt32(ds.Tables[2].Rows[0]["ReceiptID"]);
                        OPDProcObject.Receipt.BillTypeID = Convert.ToInt32(ds.Tables[2].Rows[0]["BillTypeID"]);
                        OPDProcObject.Receipt.ReceiptKey = Convert.ToInt32(ds.Tables[2].Rows[0]["ReceiptKey"]);
                        OPDProcObject.Receipt.ReceiptNo = ds.Tables[2].Rows[0]["ReceiptNo"].ToString();
                        OPDProcObject.Receipt.ReceiptDate = Convert.ToDateTime(ds.Tables[2].Rows[0]["ReceiptDate"]).ToString("dd/MM/yyyy");
                        // Receipt date and time use the same dd/MM/yyyy and HH:mm shapes as the
                        // procedure header.
                        OPDProcObject.Receipt.ReceiptTime = Convert.ToDateTime(ds.Tables[2].Rows[0]["ReceiptTime"]).ToString("HH:mm");
                        OPDProcObject.Receipt.ReceiptType = ds.Tables[2].Rows[0]["ReceiptType"].ToString();
                        OPDProcObject.Receipt.EntryMode = ds.Tables[2].Rows[0]["EntryMode"].ToString();
                        OPDProcObject.Receipt.DeptID = Convert.ToInt32(ds.Tables[2].Rows[0]["DeptID"]);
                        OPDProcObject.Receipt.RegID = Convert.ToInt32(ds.Tables[2].Rows[0]["RegID"]);
                        OPDProcObject.Receipt.Payable = Convert.ToDouble(ds.Tables[2].Rows[0]["Payable"]);
                        OPDProcObject.Receipt.Paid = Convert.ToDouble(ds.Tables[2].Rows[0]["Paid"]);
                        OPDProcObject.Receipt.Balance = Convert.ToDouble(ds.Tables[2].Rows[0]["Balance"]);
                        OPDProcObject.Receipt.PayMode = ds.Tables[2].Rows[0]["PayMode"].ToString();
                        OPDProcObject.Receipt.RefNo = ds.Tables[2].Rows[0]["RefNo"].ToString();
                        // A NULL RefDate becomes an empty string, which Add and Update turn back
                        // into NULL.
                        OPDProcObject.Receipt.RefDate = ds.Tables[2].Rows[0]["RefDate"] == DBNull.Value ? "" : Convert.ToDateTime(ds.Tables[2].Rows[0]["RefDate"]).ToString("dd/MM/yyyy");
                        OPDProcObject.Receipt.RefAmount = Convert.ToDouble(ds.Tables[2].Rows[0]["RefAmount"]);
                        OPDProcObject.Receipt.BankId = Convert.ToInt32(ds.Tables[2].Rows[0]["BankId"]);
                        OPDProcObject.Receipt.Branch = ds.Tables[2].Rows[0]["Branch"].ToString();
                        OPDProcObject.Receipt.IsLock = Convert.ToBoolean(ds.Tables[2].Rows[0]["IsLock"]);
                        OPDProcObject.Receipt.IsDeleted = Convert.ToBoolean(ds.Tables[2].Rows[0]["IsDeleted"]);
                    }

                    OPDProcObject.Patient = new Masters.BusinessObjects.BOPatient();
                    // Patient fields come from the first row of table 3.
                    OPDProcObject.Patient.PID = Convert.ToInt32(ds.Tables[3].Rows[0]["PID"]);
                    OPDProcObject.Patient.RTime = Convert.ToDateTime(ds.Tables[3].Rows[0]["RTime"]).ToString("HH:mm");
                    // Patient.Dated uses dd/MM/yyyy, the pattern Add and Update parse for a new
                    // patient's Dated.
                    OPDProcObject.Patient.Dated = Convert.ToDateTime(ds.Tables[3].Rows[0]["Dated"]).ToString("dd/MM/yyyy");
                    OPDProcObject.Patient.PRN = ds.Tables[3].Rows[0]["PRN"].ToString();
                    OPDProcObject.Patient.PInitial = ds.Tables[3].Rows[0]["PInitial"].ToString();
                    OPDProcObject.Patient.PatientName = ds.Tables[3].Rows[0]["PatientName"].ToString();
                    OPDProcObject.Patient.Sex = ds.Tables[3].Rows[0]["Sex"].ToString();
                    OPDProcObject.Patient.RegType = ds.Tables[3].Rows[0]["RegType"].ToString();
                    // The patient object keeps ages as strings, while the procedure holds its own
                    // integer age fields read above.
                    OPDProcObject.Patient.AgeY = ds.Tables[3].Rows[0]["AgeY"].ToString();
                    OPDProcObject.Patient.AgeM = ds.Tables[3].Rows[0]["AgeM"].ToString();
                    OPDProcObject.Patient.AgeD = ds.Tables[3].Rows[0]["AgeD"].ToString();

                    // DOB is read without a NULL check, so a NULL DOB makes this method throw. The
                    // formatted text is what Add and Update parse back.
                    OPDProcObject.Patient.DOB = Convert.ToDateTime(ds.Tables[3].Rows[0]["DOB"]).ToString("dd/MM/yyyy");
                    OPDProcObject.Patient.Mobile1 = ds.Tables[3].Rows[0]["Mobile1"].ToString();

                    OPDProcObject.Patient.Mobile2 = ds.Tables[3].Rows[0]["Mobile2"].ToString();
                    OPDProcObject.Patient.Address = ds.Tables[3].Rows[0]["Address"].ToString();

                    OPDProcObject.Patient.StateID = Convert.ToInt32(ds.Tables[3].Rows[0]["StateID"]);
                    OPDProcObject.Patient.CityID = Convert.ToInt32(ds.Tables[3].Rows[0]["CityID"]);
                    // AreaID, PanelID and ReligionId are strings on the patient object, while
                    // StateID and CityID are converted to integers.
                    OPDProcObject.Patient.AreaID = ds.Tables[3].Rows[0]["AreaID"].ToString();

                    OPDProcObject.Patient.EmailID = ds.Tables[3].Rows[0]["EmailID"].ToString();

                    OPDProcObject.Patient.PanelID = ds.Tables[3].Rows[0]["PanelID"].ToString();
                    OPDProcObject.Patient.FileNo = ds.Tables[3].Rows[0]["FileNo"].ToString();

                    OPDProcObject.Patient.G1Initial = ds.Tables[3].Rows[0]["G1Initial"].ToString();
                    OPDProcObject.Patient.G1Name = ds.Tables[3].Rows[0]["G1Name"].ToString();

                    OPDProcObject.Patient.G2Initial = ds.Tables[3].Rows[0]["G2Initial"].ToString();
                    OPDProcObject.Patient.G2Name = ds.Tables[3].Rows[0]["G2Name"].ToString();

                    OPDProcObject.Patient.Occupation = ds.Tables[3].Rows[0]["Occupation"].ToString();

                    OPDProcObject.Patient.ReligionId = ds.Tables[3].Rows[0]["ReligionId"].ToString();

                    OPDProcObject.Patient.IsLock = Convert.ToBoolean(ds.Tables[3].Rows[0]["IsLock"]);
                    OPDProcObject.Patient.IsDeleted = Convert.ToBoolean(ds.Tables[3].Rows[0]["IsDeleted"]);
                    // The receipt count is the single value in the first row of table 4.
                    OPDProcObject.ReceiptCount = Convert.ToInt32(ds.Tables[4].Rows[0]["ReceiptCount"]);
                    
                }
                // The object is returned even when table 0 was empty, in which case none of the
                // parts above were assigned.
                return OPDProcObject;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Looks up a procedure ID by registration number within one date and session. Each row
        /// read replaces the previous value, and the method returns 0 when the reader yields no
        /// rows.
        /// </summary>
        public int GetOPDProcedureIDByRegNo(Int64 RegNo, string OPDProcedureDate, int SessionID)
        {
            string proc = "";
            DataTableReader dtr;
            ParameterList prmList = new ParameterList();
            try
            {
                int OPDProcID = 0;
                proc = "OPDProcedure_GetOPDProcedureIDByRegNo";
                prmList.Add(new SQLParameter("@RegNo", RegNo));
                // The date must be dd/MM/yyyy text; anything else throws FormatException before
                // the procedure is called.
                prmList.Add(new SQLParameter("@OPDProcedureDate", DateTime.ParseExact(OPDProcedureDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                prmList.Add(new SQLParameter("@SessionID", SessionID));
                dtr = ExecuteQuery.ExecuteReader(proc, prmList);
                while (dtr.Read())
                {
                    // The first column of the current row overwrites the result. For example, rows
                    // holding 12 and then 15 return 15.
                    OPDProcID = Convert.ToInt32(dtr[0]);
                }

                return OPDProcID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Performs the same lookup by barcode: it returns the first column of the last row read,
        /// or 0 when no row matches.
        /// </summary>
        public int GetOPDProcedureIDByBarcode(Int64 Barcode, string OPDProcedureDate, int SessionID)
        {
            string proc = "";
            DataTableReader dtr;
            ParameterList prmList = new ParameterList();
            try
            {
                int OPDProcID = 0;
                proc = "OPDProcedure_GetOPDProcedureIDByBarcode";
                prmList.Add(new SQLParameter("@Barcode", Barcode));
                prmList.Add(new SQLParameter("@OPDProcedureDate", DateTime.ParseExact(OPDProcedureDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                prmList.Add(new SQLParameter("@SessionID", SessionID));
                dtr = ExecuteQuery.ExecuteReader(proc, prmList);
                while (dtr.Read())
                {
                    // Overwritten on each row, so with several matches only the last one is
                    // returned.
                    OPDProcID = Convert.ToInt32(dtr[0]);
                }

                return OPDProcID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists OPD records between two dd/MM/yyyy dates for one session, producing one BOOPD per
        /// reader row in the order the procedure returns them.
        /// </summary>
        public List<Masters.BusinessObjects.BOOPD> GetOPDList(string FDate, string TDate, int SessionID)
        {
            string proc = "";
            DataTableReader dtr;
            List<Masters.BusinessObjects.BOOPD> boList = new List<Masters.BusinessObjects.BOOPD>();
            Masters.BusinessObjects.BOOPD bo = null;

            try
            {
                proc = "usp_TRANSACTIONS_GetOPDList";
                ParameterList prmList = new ParameterList();
                prmList.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                prmList.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                prmList.Add(new SQLParameter("@SessionID", SessionID));
                dtr = ExecuteQuery.ExecuteReader(proc, prmList);
                while (dtr.Read())
                {
                    bo = new Masters.BusinessObjects.BOOPD();
                    bo.OPDID = Convert.ToInt32(dtr["OPDID"]);
                    bo.OPDNo = Convert.ToInt32(dtr["OPDNo"]);
                    bo.PNo = Convert.ToInt32(dtr["PNo"]);
                    bo.OPDType = dtr["OPDType"].ToString();
                    // OPDDate keeps the column's default string form, with no date pattern
                    // applied, unlike the procedure lists in this class.
                    bo.OPDDate = dtr["OPDDate"].ToString();
                    bo.PRN = dtr["PRN"].ToString();
                    bo.Patient = dtr["Patient"].ToString();
                    // The Mobile1 column fills MobileNo.
                    bo.MobileNo = dtr["Mobile1"].ToString();
                    bo.DoctorName = dtr["DoctorName"].ToString();
                    bo.Amount = Convert.ToDouble(dtr["Amount"]);

                    boList.Add(bo);
                }
                // The reader is closed after every row has been read, just before the list is
                // returned.
                dtr.Close();
                return boList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists procedure registrations in a date range for one session as summary objects, one
        /// per reader row. Only the header fields shown below are filled.
        /// </summary>
        public List<Masters.BusinessObjects.BOOPDProcedure> GetObjectList(string FDate, string TDate, int SessionID)
        {
            string proc = "";
            DataTableReader dtr;
            List<Masters.BusinessObjects.BOOPDProcedure> boList = new List<Masters.BusinessObjects.BOOPDProcedure>();
            Masters.BusinessObjects.BOOPDProcedure bo = null;

            try
            {
                proc = "OPDProcedure_GetOPDProcedureList";
                ParameterList prmList = new ParameterList();
                prmList.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                prmList.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                prmList.Add(new SQLParameter("@SessionID", SessionID));
                dtr = ExecuteQuery.ExecuteReader(proc, prmList);
                while (dtr.Read())
                {
                    bo = new Masters.BusinessObjects.BOOPDProcedure();

                    bo.OPDProcedureID = Convert.ToInt32(dtr["OPDProcedureID"]);
                    // The display date uses the abbreviated month name, which does not match the
                    // dd/MM/yyyy pattern that ParseExact expects elsewhere in this class.
                    bo.OPDProcedureDate = Convert.ToDateTime(dtr["OPDProcedureDate"]).ToString("dd/MMM/yyyy");
                    bo.RegNo = Convert.ToInt64(dtr["RegNo"]);
                    // The barcode is converted through its string form into a 64-bit value.
                    bo.Barcode = Convert.ToInt64(dtr["Barcode"].ToString());
                    // The PatientName, Mobile1 and DoctorName columns fill the summary fields
                    // Patient, MobileNo and Doctor.
                    bo.Patient = dtr["PatientName"].ToString();
                    bo.MobileNo = dtr["Mobile1"].ToString();
                    bo.Doctor = dtr["DoctorName"].ToString();
                    bo.OPDProcedureAmount = Convert.ToDouble(dtr["OPDProcedureAmount"]);
                    bo.TestList = dtr["TestList"].ToString();
                    boList.Add(bo);
                }
                dtr.Close();
                return boList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void CancelOPDProcedure(int OPDProcedureID, string CancelRemark, int CancelByID)
        {
            string proc = "";
            ParameterList prmList = new ParameterList();
            try
            {
                proc = "[OPDProcedure_CancelOPDProcedure]";
                prmList.Add(new SQLParameter("@OPDProcedureID", OPDProcedureID));
                prmList.Add(new SQLParameter("@CancelRemark", CancelRemark));
                prmList.Add(new SQLParameter("@LoginID", CancelByID));
                ExecuteQuery.ExecuteNonQuery(proc, prmList, 0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
