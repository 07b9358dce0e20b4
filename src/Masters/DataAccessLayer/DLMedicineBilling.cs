/*
 * Writes and reads pharmacy medicine bills by calling stored procedures through DatabaseHelper.
 * Add and Update each build an ordered TransactionQueryList and hand it to a single
 * ExecuteNonQuery call. The list holds a patient query, a bill query, one query per item, an
 * optional receipt query and a log event. A key generated by an earlier query reaches a later one
 * through a foreign-key link that names the earlier query's position in the list.
 * GetMedicineBillingObject reads a five-table DataSet back into the same
 * BOMedicineBillingRegistration shape, with dates as dd/MM/yyyy and expiry as MMM/yyyy, which are
 * the forms Add and Update parse. The other methods are single-procedure lookups, a date-range
 * list and a cancel call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Globalization;
using Database;
using Database.Common;
using Masters.BusinessObjects;
using Masters.BusinessLogic;

namespace Masters.DataAccessLayer
{
    // Medicine Billing Registration

    public class DLMedicineBilling
    {


        /// <summary>
        /// Returns the result table of usp_TRANSACTIONS_GetReceiptNo for a bill type, session and
        /// date, passed through unchanged. Its columns are whatever the procedure returns. The date
        /// is passed as a DateTime, so no string parsing can fail here, unlike in Add and Update.
        /// </summary>
        public DataTable GetReceiptNo_Key(int BillTypeID, int SessionID, DateTime RDate)
        {
            DataTable oDataTable;
  
            // A fresh parameter list is built on every call, so nothing carries over between calls
            // on the same instance.
            ParameterList oParameterList = new ParameterList();
            try
            {
                string strProcedureName = "usp_TRANSACTIONS_GetReceiptNo";

                oParameterList.Add(new SQLParameter("@BillTypeID", BillTypeID));
                oParameterList.Add(new SQLParameter("@SessionID", SessionID));
                oParameterList.Add(new SQLParameter("@RDate", RDate));
                // @ReceiptFor is fixed to PharmacyReceipt, so every call from this class asks for
                // numbering in that receipt category; callers cannot choose another.
                oParameterList.Add(new SQLParameter("@ReceiptFor", "PharmacyReceipt"));


                // The table comes back as the procedure produced it; no rows are filtered and an
                // empty result is returned as an empty table.
                oDataTable = DatabaseHelper.ExecuteQuery.ExecuteDataTable(strProcedureName, oParameterList);
                return oDataTable;
            }
            catch (Exception)
            {
                // throw; rethrows the original exception with its stack trace intact, so callers
                // see the database or parsing error as it was raised. Nothing is logged or wrapped
                // here or in the other methods' identical catch blocks.
                throw;
            }
        }

        /// <summary>
        /// Saves a new bill and returns the MedicineBillingID the insert generated. Query positions
        /// are fixed: patient at index 0, bill at index 1, then one query per item, then a receipt
        /// when IsPaid, then a log event. Later queries find generated keys by those positions, so
        /// adding a query ahead of index 1 would leave every PrimaryKeyQueryIndex below pointing at
        /// the wrong query. The caller's MedicineBillingItem list is filtered in place.
        /// </summary>
        public int Add(BOMedicineBillingRegistration oBObj)
        {
            // Queries run in the order they are added to this list, which is what lets a later
            // query use a key produced by an earlier one.
            TransactionQueryList oTransactionQueryList = new TransactionQueryList();
            TransactionQuery oTransactionQuery;
            // Stays -1 while the patient already exists. It becomes 0 when a patient insert is
            // queued, which is the list position of the query that declares @PID as its generated
            // key.
            int PrimaryKeyQueryIndex = -1;
            try
            {
                // The patient query is always created first, whichever branch follows, so it
                // always occupies index 0.
                oTransactionQuery = new TransactionQuery();
                //Insert or Update Patient

                if (oBObj.Patient.PID > 0)
                {
                    // A PID above 0 means the patient record exists, so it is updated in place and
                    // the bill can use that PID directly. The string Pharmacy is sent as the
                    // update source.
                    oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@UpdateFrom", "Pharmacy"));
                }
                else
                {
                    // A PID of 0 or less means a new patient. @PID starts at 0 and is declared a
                    // primary key, so the value the insert produces can feed the bill's @PatientID
                    // and can be read back after execution. Only this branch sends PRN,
                    // registration date, time and session.
                    oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_InsertPatient";
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", 0));
                    oTransactionQuery.PrimaryKeyList.Add(new Key("@PID"));
                    PrimaryKeyQueryIndex = 0;

                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PRN", oBObj.Patient.PRN));
                    // ParseExact with the invariant culture accepts exactly two-digit day,
                    // two-digit month and four-digit year, for example 07/03/2024. Any other
                    // shape, an empty string or null throws before any query has been run.
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@Dated", System.DateTime.ParseExact(oBObj.Patient.Dated, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@RTime", oBObj.Patient.RTime));

                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                }

                // The parameters from here down are sent to both the update and the insert
                // procedure, so the two branches share these names.
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PInitial", oBObj.Patient.PInitial));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientName", oBObj.Patient.PatientName));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Sex", oBObj.Patient.Sex));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Patient.RegType));

                // The patient's age parameters take the bill's MedicineAgeY/M/D, not the Patient
                // object's own AgeY/M/D. The patient record is therefore saved with the age
                // entered on this bill.
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.MedicineBilling.MedicineAgeY));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.MedicineBilling.MedicineAgeM));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.MedicineBilling.MedicineAgeD));
                
                // DOB is parsed the same strict way as Dated. A patient whose DOB is not in
                // dd/MM/yyyy form makes the whole save throw while the list is still being built.
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DOB", System.DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Mobile1", oBObj.Patient.Mobile1));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Address", oBObj.Patient.Address));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@StateID", oBObj.Patient.StateID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@CityID", oBObj.Patient.CityID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AreaID", oBObj.Patient.AreaID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@EmailID", oBObj.Patient.EmailID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Patient.PanelID));

                oTransactionQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Patient.FileNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@G1Initial", oBObj.Patient.G1Initial));

                oTransactionQuery.SQLParameters.Add(new SQLParameter("@G1Name", oBObj.Patient.G1Name));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@G2Name", oBObj.Patient.G2Name));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Occupation", oBObj.Patient.Occupation));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReligionId", oBObj.Patient.ReligionId));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Patient.IsLock));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                // The patient query is added here, before any other, which fixes it at index 0.
                oTransactionQueryList.Add(oTransactionQuery);

                //Insert MedicineBilling
                oTransactionQuery = new TransactionQuery();
                // The bill query always lands at index 1 because exactly one patient query
                // precedes it. @MedicineBillingID is sent with the caller's value and declared a
                // primary key at the end of this block. The item, receipt and log queries are then
                // linked to the value the insert produces, not to the one sent.
                oTransactionQuery.ProcedureName = "MedicineBilling_InsertOPDProc";
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingID", oBObj.MedicineBilling.MedicineID));
                // The date must be dd/MM/yyyy and is parsed here. The time is passed as the
                // caller's string without any parsing.
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingDate", System.DateTime.ParseExact(oBObj.MedicineBilling.MedicineDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingTime", oBObj.MedicineBilling.MedicineTime));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.MedicineBilling.BillTypeID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegNo", oBObj.MedicineBilling.RegNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RecordNo", oBObj.MedicineBilling.RecordNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Barcode", oBObj.MedicineBilling.Barcode));
                
                if (oBObj.Patient.PID > 0)
                {
                    // For an existing patient the known PID goes straight in, and no link to query
                    // 0 is declared.
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientID", oBObj.Patient.PID));
                    
                }
                else
                {
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientID", 0));
                    // For a new patient @PatientID is sent as 0 and linked to @PID.
                    // PrimaryKeyQueryIndex 0 names the patient insert, so the bill receives the
                    // PID that insert generated.
                    oTransactionQuery.ForeignKeyList.Add(new ForeignKey("@PatientID", "@PID"));
                    oTransactionQuery.PrimaryKeyQueryIndex = PrimaryKeyQueryIndex;
                }

                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingAgeY", oBObj.MedicineBilling.MedicineAgeY));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingAgeM", oBObj.MedicineBilling.MedicineAgeM));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingAgeD", oBObj.MedicineBilling.MedicineAgeD));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingType", oBObj.MedicineBilling.MedicineType));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorID", oBObj.MedicineBilling.DoctorID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientType", oBObj.MedicineBilling.PatientType));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SampleID", oBObj.MedicineBilling.SampleID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SampleFrom", oBObj.MedicineBilling.SampleFrom));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.MedicineBilling.PanelID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.MedicineBilling.FileNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AccountForID", oBObj.MedicineBilling.AccountForID));
                
                // Charges, TestList and the amount, discount and extra fields are stored exactly
                // as supplied. No total is computed or cross-checked against the items in this
                // method.
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Charges", oBObj.MedicineBilling.Charges));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@TestList", oBObj.MedicineBilling.TestList));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Remark", oBObj.MedicineBilling.Remark));

                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingAmount", oBObj.MedicineBilling.MedicineAmount));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisByID", oBObj.MedicineBilling.DisByID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisPer", oBObj.MedicineBilling.DisPer));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisAmt", oBObj.MedicineBilling.DisAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExtraByID", oBObj.MedicineBilling.ExtraByID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExtraAmt", oBObj.MedicineBilling.ExtraAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsPaid", oBObj.MedicineBilling.IsPaid));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Paymode", oBObj.MedicineBilling.Paymode));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsSMS", oBObj.MedicineBilling.IsSMS));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsEmail", oBObj.MedicineBilling.IsEmail));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsPost", oBObj.MedicineBilling.IsPost));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsInsta", oBObj.MedicineBilling.IsInsta));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsPrint", oBObj.MedicineBilling.IsPrint));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsDrAcc", oBObj.MedicineBilling.IsDrAcc));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DrAmt", oBObj.MedicineBilling.DrAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.MedicineBilling.RegType));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegID", oBObj.MedicineBilling.RegID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                // Declaring @MedicineBillingID as this query's key is what lets the later foreign
                // keys on @MedicineBillingID and @RegID be filled from the new bill.
                oTransactionQuery.PrimaryKeyList.Add(new Key("@MedicineBillingID"));
                oTransactionQueryList.Add(oTransactionQuery);

                // From here on every dependent query points at index 1, the bill insert, whether
                // or not a patient key was generated at index 0.
                PrimaryKeyQueryIndex = 1;

                // Drops items whose TestID is 0 or negative from the caller's own list, so the
                // object no longer holds them after Add returns. Doing this before the loop keeps
                // order numbers free of gaps: TestIDs [12, 0, 40] become [12, 40] and get
                // PItemOrder 1 and 2.
                oBObj.MedicineBillingItem.RemoveAll(li => li.TestID <= 0);
                
                for (int i = 0; i < oBObj.MedicineBillingItem.Count; i++)
                {
                  
                    if (oBObj.MedicineBillingItem[i].TestID > 0)
                    {
                        // Each remaining item gets its own insert query, placed after the bill
                        // query so its link to index 1 can be resolved.
                        oTransactionQuery = new TransactionQuery();
                        oTransactionQuery.ProcedureName = "MedicineBilling_InsertOPDProcItem";
                        // Items are sent with bill ID 0 and linked to the bill's generated
                        // @MedicineBillingID through the foreign key, because the real ID only
                        // exists once the bill insert has run.
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingID",0));
                        oTransactionQuery.ForeignKeyList.Add(new ForeignKey("@MedicineBillingID", "@MedicineBillingID"));

                        // Order numbers are 1-based positions in the filtered list, not positions
                        // in the list the caller first built.
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@PItemOrder", i + 1));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TestID", oBObj.MedicineBillingItem[i].TestID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.MedicineBillingItem[i].Qty));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TestRate", oBObj.MedicineBillingItem[i].TestRate));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TestAmount", oBObj.MedicineBillingItem[i].TestAmount));
                        // ExpiryDate is passed as the item's string unchanged. Update converts the
                        // same field to a DateTime before sending it.
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExpiryDate", oBObj.MedicineBillingItem[i].ExpiryDate));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@BatchNo", oBObj.MedicineBillingItem[i].BatchNo));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@OutsourceLabID", oBObj.MedicineBillingItem[i].OutsourceLabID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.MedicineBillingItem[i].DeptID));
                        //Select Query index as Primary Key Query Index
                        oTransactionQuery.PrimaryKeyQueryIndex = PrimaryKeyQueryIndex;
                        // Item queries are appended in list order, so they run in the same order
                        // as their PItemOrder values.
                        oTransactionQueryList.Add(oTransactionQuery);
                    }
                }


                //Insert Receipt
                if (oBObj.MedicineBilling.IsPaid)
                {
                    // A receipt is written only when the bill is marked paid. An unpaid new bill
                    // gets no receipt query at all.
                    oTransactionQuery = new TransactionQuery();
                    oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_ReceiptInsertReceipt";

                    // ReceiptID, ReceiptKey, ReceiptNo and SlipNo are taken from the caller as
                    // given; this method does not fetch them. ReceiptID is declared this query's
                    // key at the end of the block.
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptKey", oBObj.Receipt.ReceiptKey));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptNo", oBObj.Receipt.ReceiptNo));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@SlipNo", oBObj.Receipt.SlipNo));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptDate", System.DateTime.ParseExact(oBObj.Receipt.ReceiptDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptTime", oBObj.Receipt.ReceiptTime));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptType", oBObj.Receipt.ReceiptType));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@EntryMode", oBObj.Receipt.EntryMode));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.Receipt.DeptID));

                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegID", 0));
                    // The receipt's @RegID is filled from the new bill's ID through query index 1,
                    // which ties this receipt to the bill just inserted.
                    oTransactionQuery.ForeignKeyList.Add(new ForeignKey("@RegID", "@MedicineBillingID"));
                    oTransactionQuery.PrimaryKeyQueryIndex = PrimaryKeyQueryIndex;

                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@Payable", oBObj.Receipt.Payable));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@Paid", oBObj.Receipt.Paid));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@Balance", oBObj.Receipt.Balance));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PayMode", oBObj.Receipt.PayMode));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@RefNo", oBObj.Receipt.RefNo));
                    // An empty RefDate means there is no reference date and is sent as DBNull. Any
                    // other value must be dd/MM/yyyy or ParseExact throws, and a null RefDate also
                    // reaches ParseExact and throws. GetMedicineBillingObject turns a NULL RefDate
                    // into an empty string, so a loaded bill saved again keeps sending DBNull.
                    if(oBObj.Receipt.RefDate=="")
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@RefDate ", DBNull.Value));
                    else
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@RefDate ", System.DateTime.ParseExact(oBObj.Receipt.RefDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));

                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@RefAmount", oBObj.Receipt.RefAmount));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@BankId", oBObj.Receipt.BankId));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@Branch", oBObj.Receipt.Branch));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Receipt.IsLock));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));


                    oTransactionQuery.PrimaryKeyList.Add(new Key("@ReceiptID"));
                    // This is the last query that declares a key. The log query below only
                    // consumes a key.
                    oTransactionQueryList.Add(oTransactionQuery);
                }
                //Insert Log Event
                oTransactionQuery = new TransactionQuery();
                // Every save ends with a log row. ButtonID is the fixed string 1 in both Add and
                // Update, and @RegID is linked to the new bill ID through index 1, as the
                // receipt's is.
                oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_InsertLogEvent";
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@FormID", oBObj.FormID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@ButtonID", "1"));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegID", 0));
                oTransactionQuery.ForeignKeyList.Add(new ForeignKey("@RegID", "@MedicineBillingID"));
                oTransactionQuery.PrimaryKeyQueryIndex = PrimaryKeyQueryIndex;
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegNo", oBObj.MedicineBilling.RegNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                oTransactionQueryList.Add(oTransactionQuery);
               

                // All queued queries are handed over in list order in one call. An exception from
                // any of them leaves this method without a return value.
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(oTransactionQueryList);

                // After execution the generated keys are read back from the parameter objects
                // themselves, which depends on ExecuteNonQuery writing output values into them.
                // For an existing patient this reads back the PID that was sent.
                int PID = Convert.ToInt32(oTransactionQueryList[0].SQLParameters.GetParameterByName("@PID").ParameterValue); 
                // Index 1 holds the bill query on every path through this method, so this always
                // reads the bill's generated ID, which is the method's result.
                int MedicineBillingID = Convert.ToInt32(oTransactionQueryList[1].SQLParameters.GetParameterByName("@MedicineBillingID").ParameterValue);                
                return MedicineBillingID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Saves changes to an existing bill identified by MedicineBilling.MedicineID and returns
        /// that same ID. The bill ID is already known, so the item, receipt and log queries take it
        /// directly; only a new patient still needs a generated-key link. Items are replaced
        /// wholesale: one delete of all the bill's items is queued ahead of fresh inserts, and the
        /// list runs in that order.
        /// </summary>
        public int Update(BOMedicineBillingRegistration oBObj)
        {
            // As in Add, queries run in list order, and the patient query is placed at index 0.
            TransactionQueryList oTransactionQueryList = new TransactionQueryList();
            TransactionQuery oTransactionQuery;
            int PrimaryKeyQueryIndex = -1;
            try
            {

                oTransactionQuery = new TransactionQuery();
                //Insert or Update Patient

                if (oBObj.Patient.PID > 0)
                {
                    oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@UpdateFrom", "Pharmacy"));
                }
                else
                {
                    // A new patient can be created during an edit. It is inserted at index 0 with
                    // @PID declared as its generated key, exactly as in Add.
                    oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_InsertPatient";
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", 0));
                    oTransactionQuery.PrimaryKeyList.Add(new Key("@PID"));
                    PrimaryKeyQueryIndex = 0;

                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PRN", oBObj.Patient.PRN));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@Dated", System.DateTime.ParseExact(oBObj.Patient.Dated, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@RTime", oBObj.Patient.RTime));

                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                }

                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PInitial", oBObj.Patient.PInitial));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientName", oBObj.Patient.PatientName));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Sex", oBObj.Patient.Sex));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Patient.RegType));
                // The patient again receives the bill's ages rather than the patient object's own
                // age strings.
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.MedicineBilling.MedicineAgeY));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.MedicineBilling.MedicineAgeM));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.MedicineBilling.MedicineAgeD));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DOB", System.DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Mobile1", oBObj.Patient.Mobile1));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Address", oBObj.Patient.Address));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@StateID", oBObj.Patient.StateID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@CityID", oBObj.Patient.CityID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AreaID", oBObj.Patient.AreaID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@EmailID", oBObj.Patient.EmailID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Patient.PanelID));

                oTransactionQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Patient.FileNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@G1Initial", oBObj.Patient.G1Initial));

                oTransactionQuery.SQLParameters.Add(new SQLParameter("@G1Name", oBObj.Patient.G1Name));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@G2Name", oBObj.Patient.G2Name));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Occupation", oBObj.Patient.Occupation));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReligionId", oBObj.Patient.ReligionId));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Patient.IsLock));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                // The patient query is added first, so index 0 is the only position a link in this
                // method can refer to.
                oTransactionQueryList.Add(oTransactionQuery);

                //Update MedicineBilling
                oTransactionQuery = new TransactionQuery();
                // This call sends no bill date, time, bill type, session, RegNo, RecordNo or
                // Barcode, so Update cannot change those values. They keep whatever the insert
                // stored.
                oTransactionQuery.ProcedureName = "MedicineBilling_UpdateOPDProc";
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingID", oBObj.MedicineBilling.MedicineID));

                if (oBObj.Patient.PID > 0)
                {
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientID", oBObj.Patient.PID));

                }
                else
                {
                    oTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientID", 0));
                    // When a patient was created in this same save, the bill's @PatientID is
                    // filled from the PID generated at index 0.
                    oTransactionQuery.ForeignKeyList.Add(new ForeignKey("@PatientID", "@PID"));
                    oTransactionQuery.PrimaryKeyQueryIndex = PrimaryKeyQueryIndex;
                }
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingAgeY", oBObj.MedicineBilling.MedicineAgeY));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingAgeM", oBObj.MedicineBilling.MedicineAgeM));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingAgeD", oBObj.MedicineBilling.MedicineAgeD));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingType", oBObj.MedicineBilling.MedicineType));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorID", oBObj.MedicineBilling.DoctorID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientType", oBObj.MedicineBilling.PatientType));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SampleID", oBObj.MedicineBilling.SampleID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SampleFrom", oBObj.MedicineBilling.SampleFrom));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.MedicineBilling.PanelID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.MedicineBilling.FileNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@AccountForID", oBObj.MedicineBilling.AccountForID));
             
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Charges", oBObj.MedicineBilling.Charges));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@TestList", oBObj.MedicineBilling.TestList));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Remark", oBObj.MedicineBilling.Remark));

                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingAmount", oBObj.MedicineBilling.MedicineAmount));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisByID", oBObj.MedicineBilling.DisByID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisPer", oBObj.MedicineBilling.DisPer));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DisAmt", oBObj.MedicineBilling.DisAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExtraByID", oBObj.MedicineBilling.ExtraByID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExtraAmt", oBObj.MedicineBilling.ExtraAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsPaid", oBObj.MedicineBilling.IsPaid));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@Paymode", oBObj.MedicineBilling.Paymode));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsSMS", oBObj.MedicineBilling.IsSMS));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsEmail", oBObj.MedicineBilling.IsEmail));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsPost", oBObj.MedicineBilling.IsPost));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsInsta", oBObj.MedicineBilling.IsInsta));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsPrint", oBObj.MedicineBilling.IsPrint));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsDrAcc", oBObj.MedicineBilling.IsDrAcc));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@DrAmt", oBObj.MedicineBilling.DrAmt));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.MedicineBilling.RegType));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegID", oBObj.MedicineBilling.RegID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                // The bill query is at index 1, but nothing below links to it, because the bill ID
                // is passed directly.
                oTransactionQueryList.Add(oTransactionQuery);


                //Delete MedicineBillingItem
                oTransactionQuery = new TransactionQuery();
                // Removes every existing item row for this bill. Because it is queued before the
                // inserts, items missing from the caller's list are gone after the save, and the
                // rest are written again with new order numbers.
                oTransactionQuery.ProcedureName = "MedicineBilling_DeleteOPDProcItem";
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingID", oBObj.MedicineBilling.MedicineID));
                oTransactionQueryList.Add(oTransactionQuery);

                // The same in-place filter as in Add: items with TestID 0 or less are removed from
                // the caller's list and are neither reinserted nor kept, since the delete above
                // has already cleared them.
                oBObj.MedicineBillingItem.RemoveAll(li => li.TestID <= 0);
               
                for (int i = 0; i < oBObj.MedicineBillingItem.Count; i++)
                {
                  
                    if (oBObj.MedicineBillingItem[i].TestID > 0)
                    {
                        oTransactionQuery = new TransactionQuery();
                        oTransactionQuery.ProcedureName = "MedicineBilling_InsertOPDProcItem";
                        // The existing bill ID is passed directly, and no foreign key is declared
                        // on item queries in Update.
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@MedicineBillingID",oBObj.MedicineBilling.MedicineID));
                      
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@PItemOrder", i + 1));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TestID", oBObj.MedicineBillingItem[i].TestID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TestRate", oBObj.MedicineBillingItem[i].TestRate));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Qty", oBObj.MedicineBillingItem[i].Qty));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@TestAmount", oBObj.MedicineBillingItem[i].TestAmount));

                        // ExpiryDate is a string, either in month/year form such as Mar/2025,
                        // which GetMedicineBillingObject produces, or a full date. Splitting on
                        // '/' tells the two apart by the number of parts.
                        string tempExpDate = oBObj.MedicineBillingItem[i].ExpiryDate.ToString();
                        
                        string[] Exparr = tempExpDate.Split('/');
                        int Exppos = Convert.ToInt32(Exparr.Length.ToString());
                        // Fewer than three parts is treated as month/year. For March/2025 the
                        // split gives [March, 2025], the first three letters give Mar, and
                        // 01/Mar/2025 is converted, so the expiry is stored as the first day of
                        // that month. A numeric month such as 3/2025 is shorter than three
                        // characters and makes Substring throw. A value with no '/' has one part,
                        // and Exparr[1] throws.
                        if(Exppos <3)
                        {
                            string Mnth = Exparr[0].ToString();
                            string Yer = Exparr[1].ToString();

                            string MM = Mnth.Substring(0, 3);
                            string tempDate = "01/"+ MM + "/" + Yer;
                            
                            // Convert.ToDateTime parses with the current thread culture, so the
                            // month abbreviation must be one that culture recognises.
                            DateTime modexp = Convert.ToDateTime(tempDate.ToString());
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExpiryDate", modexp));

                        }
                        else
                        {
                            
                            
                            // Three or more parts, for example 15/03/2025, go to
                            // Convert.ToDateTime whole, again under the current culture's day and
                            // month order.
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@ExpiryDate", Convert.ToDateTime(tempExpDate)));
                        }

                        
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@BatchNo", oBObj.MedicineBillingItem[i].BatchNo));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@OutsourceLabID", oBObj.MedicineBillingItem[i].OutsourceLabID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.MedicineBillingItem[i].DeptID));
                        //Select Query index as Primary Key Query Index
                        oTransactionQuery.PrimaryKeyQueryIndex = PrimaryKeyQueryIndex;
                        // Item inserts are appended after the delete, which is the order that
                        // keeps the newly written rows from being removed.
                        oTransactionQueryList.Add(oTransactionQuery);
                    }
                }


                //Insert, Update or Cancel Receipt
                if (oBObj.InsertUpdateReceipt)
                {
                    // The receipt is only touched when the caller sets InsertUpdateReceipt. If the
                    // bill is now unpaid, the receipt named by Receipt.ReceiptID is cancelled with
                    // the fixed remark Cancel from Pharmacy, not deleted.
                    if (!oBObj.MedicineBilling.IsPaid)
                    {
                        oTransactionQuery = new TransactionQuery();
                        oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_ReceiptCancelReceipt";
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@CancelRemark", "Cancel from Pharmacy"));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));                      
                        oTransactionQueryList.Add(oTransactionQuery);
                    }
                    else if (oBObj.MedicineBilling.IsPaid)
                    {
                        oTransactionQuery = new TransactionQuery();
                        // For a paid bill, a ReceiptID above 0 updates that receipt in place.
                        // Otherwise a new receipt is inserted, and only that insert path sends
                        // bill type, key, number, slip number, date, time and session.
                        if (oBObj.Receipt.ReceiptID > 0)
                        {
                            oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_UpdateReceipt";
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                        }
                        else
                        {
                            oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_ReceiptInsertReceipt";
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                            oTransactionQuery.PrimaryKeyList.Add(new Key("@ReceiptID"));
                            PrimaryKeyQueryIndex = 1;
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptKey", oBObj.Receipt.ReceiptKey));
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptNo", oBObj.Receipt.ReceiptNo));
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@SlipNo", oBObj.Receipt.SlipNo));
                            // The receipt date must be dd/MM/yyyy here too. It is only parsed on
                            // the insert path, because the update path does not send it.
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptDate", System.DateTime.ParseExact(oBObj.Receipt.ReceiptDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptTime", oBObj.Receipt.ReceiptTime));
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                        }

                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptType", oBObj.Receipt.ReceiptType));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@EntryMode", oBObj.Receipt.EntryMode));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.Receipt.DeptID));

                        // The bill ID is known in Update, so the receipt's @RegID is set directly
                        // rather than through a foreign key.
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegID", oBObj.MedicineBilling.MedicineID)); //Foreign Key

                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Payable", oBObj.Receipt.Payable));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Paid", oBObj.Receipt.Paid));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Balance", oBObj.Receipt.Balance));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@PayMode", oBObj.Receipt.PayMode));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@RefNo", oBObj.Receipt.RefNo));
                        // The same RefDate rule as in Add applies: an empty string becomes DBNull,
                        // and anything else must be dd/MM/yyyy.
                        if (oBObj.Receipt.RefDate == "")
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@RefDate ", DBNull.Value));
                        else
                            oTransactionQuery.SQLParameters.Add(new SQLParameter("@RefDate ", System.DateTime.ParseExact(oBObj.Receipt.RefDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@RefAmount", oBObj.Receipt.RefAmount));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@BankId", oBObj.Receipt.BankId));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@Branch", oBObj.Receipt.Branch));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Receipt.IsLock));
                        oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                        oTransactionQueryList.Add(oTransactionQuery);
                    }
                }
                //Insert Log Event
                oTransactionQuery = new TransactionQuery();
                // The log row uses the same fixed ButtonID as Add, with the known bill ID as
                // @RegID.
                oTransactionQuery.ProcedureName = "usp_TRANSACTIONS_InsertLogEvent";
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@FormID", oBObj.FormID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@ButtonID", "1"));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegID", oBObj.MedicineBilling.MedicineID));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@RegNo", oBObj.MedicineBilling.RegNo));
                oTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                oTransactionQueryList.Add(oTransactionQuery);

                // The whole list, from the patient step through the log row, is handed over in one
                // call, so the item delete and the reinserts are submitted together.
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(oTransactionQueryList);

                // Nothing is read back, because no new bill key is generated. The ID returned is
                // the one the caller supplied.
                int MedicineBillingID = oBObj.MedicineBilling.MedicineID;
                return MedicineBillingID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the procedure's table of tests for one department and bill type. Both IDs are
        /// passed through without any range check.
        /// </summary>
        public DataTable GetTestListByDeptID_BillTypeID(int DeptID, int BillTypeID)
        {
            
            string strProcedureName = "";
            DataTable oDataTable;            
            ParameterList oParameterList = new ParameterList();
            try
            {
                strProcedureName = "usp_MASTERS_GetTestListByDeptID_BillTypeID";

                oParameterList.Add(new SQLParameter("@DeptID", DeptID));
                oParameterList.Add(new SQLParameter("@BillTypeID", BillTypeID));
                oDataTable = DatabaseHelper.ExecuteQuery.ExecuteDataTable(strProcedureName, oParameterList);
                return oDataTable;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads one bill with everything Update needs to save it again. The procedure must return
        /// five result sets in fixed positions: 0 bill header, 1 items, 2 receipt, 3 patient, 4
        /// receipt count. If table 0 has no row, a freshly constructed object with none of these
        /// sections filled is returned. Tables 3 and 4 are read at row 0 without a count check, so
        /// an empty patient or count set throws.
        /// </summary>
        public BOMedicineBillingRegistration GetMedicineBillingObject(int MedicineBillingID)
        {
            string strProcedureName = "";
            DataSet oDataSet;
            BOMedicineBillingRegistration oBObj = new BOMedicineBillingRegistration(); ;
            ParameterList oParameterList = new ParameterList();
            try
            {
                strProcedureName = "MedicineBilling_GetMedicineBillingByID";
                oParameterList.Add(new SQLParameter("@MedicineBillingID", MedicineBillingID));
                // Table positions in this DataSet are what the mapping below depends on.
                // Reordering the procedure's SELECTs would put the wrong columns under the wrong
                // names.
                oDataSet = DatabaseHelper.ExecuteQuery.ExecuteDataSet(strProcedureName, oParameterList);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    oBObj.MedicineBilling = new BOMedicineBilling();
                    oBObj.MedicineBilling.MedicineID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["MedicineBillingID"]);
                    // Dates are turned back into dd/MM/yyyy strings, the pattern Add and Update
                    // later pass to ParseExact.
                    oBObj.MedicineBilling.MedicineDate = Convert.ToDateTime(oDataSet.Tables[0].Rows[0]["MedicineBillingDate"]).ToString("dd/MM/yyyy");
                    // "HH" is the 24-hour clock, so 14:30 is read back as "14:30".
                    oBObj.MedicineBilling.MedicineTime = Convert.ToDateTime(oDataSet.Tables[0].Rows[0]["MedicineBillingTime"]).ToString("HH:mm");
                    oBObj.MedicineBilling.BillTypeID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["BillTypeID"]);
                    oBObj.MedicineBilling.SessionID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["SessionID"]);
                    oBObj.MedicineBilling.RegNo = Convert.ToInt64(oDataSet.Tables[0].Rows[0]["RegNo"]);
                    oBObj.MedicineBilling.RecordNo = oDataSet.Tables[0].Rows[0]["RecordNo"].ToString();
                    // Barcode is converted through its string form to a long. A NULL column gives
                    // an empty string, and Convert.ToInt64 then throws FormatException.
                    oBObj.MedicineBilling.Barcode = Convert.ToInt64(oDataSet.Tables[0].Rows[0]["Barcode"].ToString());
                    // Numeric, date and boolean columns other than CancelByID and ValidateByID are
                    // converted without a DBNull check, so a NULL in any of them throws
                    // InvalidCastException. String columns map NULL to an empty string.
                    oBObj.MedicineBilling.PatientID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["PatientID"]);
                    oBObj.MedicineBilling.MedicineAgeY = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["MedicineBillingAgeY"]);
                    oBObj.MedicineBilling.MedicineAgeM = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["MedicineBillingAgeM"]);
                    oBObj.MedicineBilling.MedicineAgeD = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["MedicineBillingAgeD"]);
                    oBObj.MedicineBilling.MedicineType = oDataSet.Tables[0].Rows[0]["MedicineBillingType"].ToString();
                    oBObj.MedicineBilling.DoctorID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["DoctorID"]);
                    oBObj.MedicineBilling.PatientType = oDataSet.Tables[0].Rows[0]["PatientType"].ToString();
                    oBObj.MedicineBilling.SampleID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["SampleID"]);
                    oBObj.MedicineBilling.SampleFrom = oDataSet.Tables[0].Rows[0]["SampleFrom"].ToString();
                    oBObj.MedicineBilling.PanelID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["PanelID"]);
                    oBObj.MedicineBilling.FileNo = oDataSet.Tables[0].Rows[0]["FileNo"].ToString();
                    oBObj.MedicineBilling.AccountForID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["AccountForID"]);
                    
                    oBObj.MedicineBilling.Charges = Convert.ToDouble(oDataSet.Tables[0].Rows[0]["Charges"]);
                    oBObj.MedicineBilling.TestList = oDataSet.Tables[0].Rows[0]["TestList"].ToString();
                    oBObj.MedicineBilling.Remark = oDataSet.Tables[0].Rows[0]["Remark"].ToString();
                    oBObj.MedicineBilling.MedicineAmount= Convert.ToDouble(oDataSet.Tables[0].Rows[0]["MedicineBillingAmount"]);
                    oBObj.MedicineBilling.DisByID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["DisByID"]);
                    oBObj.MedicineBilling.DisPer = Convert.ToDouble(oDataSet.Tables[0].Rows[0]["DisPer"]);
                    oBObj.MedicineBilling.DisAmt = Convert.ToDouble(oDataSet.Tables[0].Rows[0]["DisAmt"]);
                    oBObj.MedicineBilling.ExtraByID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["ExtraByID"]);
                    oBObj.MedicineBilling.ExtraAmt = Convert.ToDouble(oDataSet.Tables[0].Rows[0]["ExtraAmt"]);
                    // IsPaid loaded here drives Update's receipt branch: false cancels the
                    // receipt, true updates or inserts it.
                    oBObj.MedicineBilling.IsPaid = Convert.ToBoolean(oDataSet.Tables[0].Rows[0]["IsPaid"]);
                    oBObj.MedicineBilling.Paymode = oDataSet.Tables[0].Rows[0]["Paymode"].ToString();
                    oBObj.MedicineBilling.IsSMS = Convert.ToBoolean(oDataSet.Tables[0].Rows[0]["IsSMS"]);
                    oBObj.MedicineBilling.IsEmail = Convert.ToBoolean(oDataSet.Tables[0].Rows[0]["IsEmail"]);
                    oBObj.MedicineBilling.IsPost = Convert.ToBoolean(oDataSet.Tables[0].Rows[0]["IsPost"]);
                    oBObj.MedicineBilling.IsInsta = Convert.ToBoolean(oDataSet.Tables[0].Rows[0]["IsInsta"]);
                    oBObj.MedicineBilling.IsPrint = Convert.ToBoolean(oDataSet.Tables[0].Rows[0]["IsPrint"]);
                    oBObj.MedicineBilling.IsCancel = Convert.ToBoolean(oDataSet.Tables[0].Rows[0]["IsCancel"]);
                    oBObj.MedicineBilling.CancelRemark = oDataSet.Tables[0].Rows[0]["CancelRemark"].ToString();
                    // CancelByID and ValidateByID may be NULL, and either one becomes 0 in that
                    // case.
                    oBObj.MedicineBilling.CancelByID = oDataSet.Tables[0].Rows[0]["CancelByID"] == DBNull.Value ? 0 : Convert.ToInt32(oDataSet.Tables[0].Rows[0]["CancelByID"]);
                    oBObj.MedicineBilling.IsDrAcc = Convert.ToBoolean(oDataSet.Tables[0].Rows[0]["IsDrAcc"]);
                    oBObj.MedicineBilling.DrAmt = Convert.ToDouble(oDataSet.Tables[0].Rows[0]["DrAmt"]);
                    oBObj.MedicineBilling.RegType = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["RegType"]);
                    oBObj.MedicineBilling.RegID = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["RegID"]);
                    oBObj.MedicineBilling.ValidateByID = oDataSet.Tables[0].Rows[0]["ValidateByID"] == DBNull.Value ? 0 : Convert.ToInt32(oDataSet.Tables[0].Rows[0]["ValidateByID"]);

                    // Items are rebuilt in the order the second result set returns them. Each item
                    // carries the requested bill ID rather than an ID read from the row.
                    oBObj.MedicineBillingItem = new List<BOMedicineBillingItem>();
                    for (int i = 0; i < oDataSet.Tables[1].Rows.Count; i++)
                    {
                        BOMedicineBillingItem bObj = new BOMedicineBillingItem();
                        bObj.MedicineID = MedicineBillingID;
                        bObj.PItemOrder = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["PItemOrder"]);
                        bObj.TestID = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["TestID"]);
                        bObj.TestCode = oDataSet.Tables[1].Rows[i]["TestCode"].ToString();
                        bObj.TestInitial = oDataSet.Tables[1].Rows[i]["TestInitial"].ToString();
                        bObj.TestName = oDataSet.Tables[1].Rows[i]["TestName"].ToString();
                        
                        // Expiry becomes MMM/yyyy, for example Mar/2025, under the current
                        // culture. That two-part form is what Update parses into the first day of
                        // the month. A date stored as 15/03/2025 therefore comes back as
                        // 01/03/2025 after one load and save through Update.
                        bObj.ExpiryDate = Convert.ToDateTime(oDataSet.Tables[1].Rows[i]["ExpiryDate"].ToString()).ToString("MMM/yyyy"); 
                        bObj.BatchNo = oDataSet.Tables[1].Rows[i]["BatchNo"].ToString();
                        bObj.TestRate = Convert.ToDouble(oDataSet.Tables[1].Rows[i]["TestRate"]);
                        bObj.Qty = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["Qty"]);
                        bObj.TestAmount = Convert.ToDouble(oDataSet.Tables[1].Rows[i]["TestAmount"]);
                        bObj.OutsourceLabID = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["OutsourceLabID"]);
                        bObj.DeptID = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["DeptID"]);
                        bObj.DeptSNo = Convert.ToInt32(oDataSet.Tables[1].Rows[i]["DeptSNo"]);
                        oBObj.MedicineBillingItem.Add(bObj);
                    }
                    // Receipt is never null after this line. With no row in table 2, it keeps
                    // whatever defaults BOReceipt sets.
                    oBObj.Receipt = new BOReceipt();
                    if (oDataSet.Tables[2].Rows.Count > 0)
                    {
                        oBObj.Receipt.ReceiptID = Convert.ToInt32(oDataSet.Tables[2].Rows[0]["ReceiptID"]);
                        oBObj.Receipt.BillTypeID = Convert.ToInt32(oDataSet.Tables[2].Rows[0]["BillTypeID"]);
                        oBObj.Receipt.ReceiptKey = Convert.ToInt32(oDataSet.Tables[2].Rows[0]["ReceiptKey"]);
                        oBObj.Receipt.ReceiptNo = oDataSet.Tables[2].Rows[0]["ReceiptNo"].ToString();
                        oBObj.Receipt.ReceiptDate = Convert.ToDateTime(oDataSet.Tables[2].Rows[0]["ReceiptDate"]).ToString("dd/MM/yyyy");
                        oBObj.Receipt.ReceiptTime = Convert.ToDateTime(oDataSet.Tables[2].Rows[0]["ReceiptTime"]).ToString("HH:mm");
                        oBObj.Receipt.ReceiptType = oDataSet.Tables[2].Rows[0]["ReceiptType"].ToString();
                        oBObj.Receipt.EntryMode = oDataSet.Tables[2].Rows[0]["EntryMode"].ToString();
                        oBObj.Receipt.DeptID = Convert.ToInt32(oDataSet.Tables[2].Rows[0]["DeptID"]);
                        oBObj.Receipt.RegID = Convert.ToInt32(oDataSet.Tables[2].Rows[0]["RegID"]);
                        oBObj.Receipt.Payable = Convert.ToDouble(oDataSet.Tables[2].Rows[0]["Payable"]);
                        oBObj.Receipt.Paid = Convert.ToDouble(oDataSet.Tables[2].Rows[0]["Paid"]);
                        oBObj.Receipt.Balance = Convert.ToDouble(oDataSet.Tables[2].Rows[0]["Balance"]);
                        oBObj.Receipt.PayMode = oDataSet.Tables[2].Rows[0]["PayMode"].ToString();
                        oBObj.Receipt.RefNo = oDataSet.Tables[2].Rows[0]["RefNo"].ToString();
                        // A NULL RefDate becomes an empty string, the value Add and Update turn
                        // back into DBNull.
                        oBObj.Receipt.RefDate = oDataSet.Tables[2].Rows[0]["RefDate"] == DBNull.Value ? "" : Convert.ToDateTime(oDataSet.Tables[2].Rows[0]["RefDate"]).ToString("dd/MM/yyyy");
                        oBObj.Receipt.RefAmount = Convert.ToDouble(oDataSet.Tables[2].Rows[0]["RefAmount"]);
                        oBObj.Receipt.BankId = Convert.ToInt32(oDataSet.Tables[2].Rows[0]["BankId"]);
                        oBObj.Receipt.Branch = oDataSet.Tables[2].Rows[0]["Branch"].ToString();
                        oBObj.Receipt.IsLock = Convert.ToBoolean(oDataSet.Tables[2].Rows[0]["IsLock"]);
                        oBObj.Receipt.IsDeleted = Convert.ToBoolean(oDataSet.Tables[2].Rows[0]["IsDeleted"]);
                    }
                    oBObj.Patient = new BOPatient();
                    // Patient details come from table 3. A loaded PID above 0 sends a later save
                    // down the update-patient branch instead of inserting a duplicate.
                    oBObj.Patient.PID = Convert.ToInt32(oDataSet.Tables[3].Rows[0]["PID"]);
                    oBObj.Patient.RTime = Convert.ToDateTime(oDataSet.Tables[3].Rows[0]["RTime"]).ToString("HH:mm");
                    oBObj.Patient.Dated = Convert.ToDateTime(oDataSet.Tables[3].Rows[0]["Dated"]).ToString("dd/MM/yyyy");
                    oBObj.Patient.PRN = oDataSet.Tables[3].Rows[0]["PRN"].ToString();
                    oBObj.Patient.PInitial = oDataSet.Tables[3].Rows[0]["PInitial"].ToString();
                    oBObj.Patient.PatientName = oDataSet.Tables[3].Rows[0]["PatientName"].ToString();
                    oBObj.Patient.Sex = oDataSet.Tables[3].Rows[0]["Sex"].ToString();
                    oBObj.Patient.RegType = oDataSet.Tables[3].Rows[0]["RegType"].ToString();
                    // The patient's own ages are kept as strings and are separate from the integer
                    // bill ages that Add and Update send for the patient.
                    oBObj.Patient.AgeY = oDataSet.Tables[3].Rows[0]["AgeY"].ToString();
                    oBObj.Patient.AgeM = oDataSet.Tables[3].Rows[0]["AgeM"].ToString();
                    oBObj.Patient.AgeD = oDataSet.Tables[3].Rows[0]["AgeD"].ToString();
                    oBObj.Patient.DOB = Convert.ToDateTime(oDataSet.Tables[3].Rows[0]["DOB"]).ToString("dd/MM/yyyy");
                    oBObj.Patient.Mobile1 = oDataSet.Tables[3].Rows[0]["Mobile1"].ToString();
                    oBObj.Patient.Mobile2 = oDataSet.Tables[3].Rows[0]["Mobile2"].ToString();
                    oBObj.Patient.Address = oDataSet.Tables[3].Rows[0]["Address"].ToString();
                    oBObj.Patient.StateID = Convert.ToInt32(oDataSet.Tables[3].Rows[0]["StateID"]);
                    oBObj.Patient.CityID = Convert.ToInt32(oDataSet.Tables[3].Rows[0]["CityID"]);
                    oBObj.Patient.AreaID = oDataSet.Tables[3].Rows[0]["AreaID"].ToString();
                    oBObj.Patient.EmailID = oDataSet.Tables[3].Rows[0]["EmailID"].ToString();
                    oBObj.Patient.PanelID = oDataSet.Tables[3].Rows[0]["PanelID"].ToString();
                    oBObj.Patient.FileNo = oDataSet.Tables[3].Rows[0]["FileNo"].ToString();
                    oBObj.Patient.G1Initial = oDataSet.Tables[3].Rows[0]["G1Initial"].ToString();
                    oBObj.Patient.G1Name = oDataSet.Tables[3].Rows[0]["G1Name"].ToString();
                    oBObj.Patient.G2Initial = oDataSet.Tables[3].Rows[0]["G2Initial"].ToString();
                    oBObj.Patient.G2Name = oDataSet.Tables[3].Rows[0]["G2Name"].ToString();
                    oBObj.Patient.Occupation = oDataSet.Tables[3].Rows[0]["Occupation"].ToString();
                    oBObj.Patient.ReligionId = oDataSet.Tables[3].Rows[0]["ReligionId"].ToString();
                    oBObj.Patient.IsLock = Convert.ToBoolean(oDataSet.Tables[3].Rows[0]["IsLock"]);
                    oBObj.Patient.IsDeleted = Convert.ToBoolean(oDataSet.Tables[3].Rows[0]["IsDeleted"]);

                    // ReceiptCount is taken from the first row of the fifth result set.
                    oBObj.ReceiptCount = Convert.ToInt32(oDataSet.Tables[4].Rows[0]["ReceiptCount"]);
                }
                return oBObj;
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finds the bill for a registration number on a given day and session, and the date must
        /// be dd/MM/yyyy. Every row is read and each one overwrites the result, so with several
        /// matches the first column of the last row wins. With no match the result is 0.
        /// </summary>
        public int GetMedicineBillingIDByRegNo(long RegNo, string MedicineBillingDate, int SessionID)
        {
            string strProcedureName = "";
            DataTableReader oDataTableReader;
            ParameterList oParameterList = new ParameterList();
            try
            {
                int MedicineBillingID = 0;
                strProcedureName = "MedicineBilling_GetMedicineBillingIDByRegNo";
                oParameterList.Add(new SQLParameter("@RegNo", RegNo));
                // A date string in any other shape throws FormatException before the procedure is
                // called.
                oParameterList.Add(new SQLParameter("@MedicineBillingDate", System.DateTime.ParseExact(MedicineBillingDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@SessionID", SessionID));
                oDataTableReader = DatabaseHelper.ExecuteQuery.ExecuteReader(strProcedureName, oParameterList);
                while (oDataTableReader.Read())
                {
                    // Column 0 is read by position, so the procedure must return the bill ID as
                    // its first column.
                    MedicineBillingID = Convert.ToInt32(oDataTableReader[0]);
                }
                return MedicineBillingID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The same lookup as GetMedicineBillingIDByRegNo, keyed by barcode instead of RegNo. It
        /// has the same last-row-wins result and returns 0 when nothing matches.
        /// </summary>
        public int GetMedicineBillingIDByBarcode(long Barcode, string MedicineBillingDate, int SessionID)
        {
            string strProcedureName = "";
            DataTableReader oDataTableReader;
            ParameterList oParameterList = new ParameterList();
            try
            {
                int MedicineBillingID = 0;
                strProcedureName = "MedicineBilling_GetMedicineBillingIDByBarcode";
                oParameterList.Add(new SQLParameter("@Barcode", Barcode));
                oParameterList.Add(new SQLParameter("@MedicineBillingDate", System.DateTime.ParseExact(MedicineBillingDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@SessionID", SessionID));
                oDataTableReader = DatabaseHelper.ExecuteQuery.ExecuteReader(strProcedureName, oParameterList);
                while (oDataTableReader.Read())
                {
                    MedicineBillingID = Convert.ToInt32(oDataTableReader[0]);
                }
                return MedicineBillingID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public List<BOOPD> GetOPDList(string FDate, string TDate, int SessionID)
        {
            List<BOOPD> oBOList = new List<BOOPD>();
            try
            {
                
                return oBOList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns summary rows for bills between two dd/MM/yyyy dates in one session, one
        /// BOMedicineBilling per reader row in the procedure's order. Only the display fields below
        /// are filled; the rest keep their defaults, so these objects do not carry enough to save a
        /// bill again.
        /// </summary>
        public List<BOMedicineBilling> GetObjectList(string FDate, string TDate,int SessionID)
        {
            string strProcedureName = "";
            DataTableReader oDataTableReader;
            List<BOMedicineBilling> oBOList = new List<BOMedicineBilling>();
            BOMedicineBilling oBObj = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                strProcedureName = "MedicineBilling_GetMedicineBillingList";
                oParameterList = new ParameterList();
                oParameterList.Add(new SQLParameter("@FDate", System.DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@TDate", System.DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParameterList.Add(new SQLParameter("@SessionID", SessionID));

                oDataTableReader = DatabaseHelper.ExecuteQuery.ExecuteReader(strProcedureName, oParameterList);
                while (oDataTableReader.Read())
                {
                    oBObj = new BOMedicineBilling();
                    oBObj.MedicineID = Convert.ToInt32(oDataTableReader["MedicineBillingID"]);
                    // The list shows dates as dd/MMM/yyyy, for example 05/Mar/2025, unlike the
                    // dd/MM/yyyy strings GetMedicineBillingObject produces.
                    oBObj.MedicineDate = Convert.ToDateTime(oDataTableReader["MedicineBillingDate"]).ToString("dd/MMM/yyyy");
                    oBObj.RegNo = Convert.ToInt64(oDataTableReader["RegNo"]);
                    // As in GetMedicineBillingObject, a NULL barcode becomes an empty string, and
                    // the conversion then throws.
                    oBObj.Barcode= Convert.ToInt64(oDataTableReader["Barcode"].ToString());
                    // Patient, MobileNo and Doctor hold display strings here: the patient name,
                    // the first mobile number and the doctor name, not IDs.
                    oBObj.Patient = oDataTableReader["PatientName"].ToString();
                    oBObj.MobileNo = oDataTableReader["Mobile1"].ToString();
                    oBObj.Doctor = oDataTableReader["DoctorName"].ToString();
                    oBObj.MedicineAmount = Convert.ToDouble(oDataTableReader["MedicineBillingAmount"]);
                    oBObj.TestList = oDataTableReader["TestList"].ToString();
                    oBOList.Add(oBObj);
                }
                // The reader is closed once every row has been consumed, before the list is
                // returned.
                oDataTableReader.Close();

                return oBOList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void CancelMedicineBilling(int MedicineBillingID, string CancelRemark, int CancelByID)
        {
            string strProcedureName = "";
            ParameterList oParameterList = new ParameterList();
            try
            {
                strProcedureName = "[MedicineBilling_CancelMedicineBilling]";
                oParameterList.Add(new SQLParameter("@MedicineBillingID", MedicineBillingID));
                oParameterList.Add(new SQLParameter("@CancelRemark", CancelRemark));
                oParameterList.Add(new SQLParameter("@LoginID", CancelByID));

                // This overload takes a procedure name and a parameter list rather than a
                // TransactionQueryList, so the cancel runs as one standalone call.
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(strProcedureName, oParameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
