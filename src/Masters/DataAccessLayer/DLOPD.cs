/*
 * Reads and writes OPD visit records, with the patient and payment receipt tied to each visit,
 * through named stored procedures. Add and Update build an ordered list of transaction queries and
 * send it in one ExecuteNonQuery call; a later query in that list refers to an earlier one by its
 * position to take an id that the earlier query generates. After its batch, Add reads the new ids
 * back from the parameter objects and makes a separate call to UpdateOPDReceiptID to link a paid
 * visit to its receipt. The other methods each run one procedure and map result rows, or the first
 * row's values, into business objects, mostly falling back to 0 or today's date when a value is
 * empty. Date strings coming in are parsed as dd/MM/yyyy, and the dates GetObject returns use that
 * same form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Globalization;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Has no fields, and every method builds its own parameter list, so an instance carries
    /// nothing from one call to the next. Methods can be called in any order; the one dependency
    /// between them is that Add calls UpdateOPDReceiptID itself.
    /// </summary>
    public class DLOPD
    {
        /// <summary>
        /// Saves a visit for a new or existing patient and returns the OPDID read back after
        /// execution. Queries go into the list at fixed positions: patient at 0, OPD at 1, and
        /// receipt at 2 when the visit is paid. Both the links between queries and the reads after
        /// execution depend on these positions, so adding a query in front of them, or changing
        /// their order, breaks the id lookups.
        /// </summary>
        public int Add(BusinessObjects.BOOPDRegistration oBObj)
        {
            Database.Common.TransactionQueryList queryList = new Database.Common.TransactionQueryList();
            Database.Common.TransactionQuery query;
            // Holds the list position of the query whose generated key a later query links to. It
            // stays -1 for an existing patient, because in that case no key has to be generated.
            int iTQueryIndex = -1;
            try
            {
                query = new Database.Common.TransactionQuery();
                // A PID above zero means the patient already exists, so only the patient's details
                // are updated and the id is sent as it is. Zero or below inserts a new patient,
                // and that patient's id comes back in @PID.
                if (oBObj.Patient.PID>0)
                {
                    //Update Patient in Patient
                    query.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@PID", oBObj.Patient.PID));
                }
                else
                {
                    //Insert into Patient
                    query.ProcedureName = "usp_TRANSACTIONS_InsertPatient";
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@PID", 0));
                    // @PID is sent as 0 and declared as this query's key; after execution Add
                    // reads the new id from this same parameter object.
                    query.PrimaryKeyList.Add(new Database.Common.Key("@PID"));
                    // Position 0, because the patient query is the first one added; the OPD query
                    // below uses this index to link to it.
                    iTQueryIndex = 0;
                    // PRN, registration date, registration time and SessionID are sent only on
                    // insert; the update procedure receives none of them.
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@PRN", oBObj.Patient.PRN));
                    // ParseExact accepts only two-digit day, two-digit month and four-digit year
                    // separated by slashes. A day typed without its leading zero, or an empty
                    // string, throws FormatException before any query has run, so nothing is
                    // written.
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@Dated", DateTime.ParseExact(oBObj.Patient.Dated, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@RTime", oBObj.Patient.RTime));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID", oBObj.SessionID));
                }

                // The fields from here on are sent by both branches, so the insert and update
                // procedures receive the same patient details.
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PInitial", oBObj.Patient.PInitial));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PatientName", oBObj.Patient.PatientName));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Sex", oBObj.Patient.Sex));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@RegType", oBObj.Patient.RegType));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeY", oBObj.Patient.AgeY));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeM", oBObj.Patient.AgeM));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeD", oBObj.Patient.AgeD));
                // DOB is parsed in every case, so a blank DOB stops the whole save before
                // execution.
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DOB", DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Mobile1", oBObj.Patient.Mobile1));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Address", oBObj.Patient.Address));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@StateID", oBObj.Patient.StateID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@CityID", oBObj.Patient.CityID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AreaID", oBObj.Patient.AreaID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@EmailID", oBObj.Patient.EmailID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PanelID", oBObj.Patient.PanelID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@FileNo", oBObj.Patient.FileNo));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@G1Initial", oBObj.Patient.G1Initial));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@G1Name", oBObj.Patient.G1Name));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@G2Name", oBObj.Patient.G2Name));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Occupation", oBObj.Patient.Occupation));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ReligionId", oBObj.Patient.ReligionId));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@IsLock", oBObj.Patient.IsLock));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                // Added first so that it runs before the OPD query that needs the patient's id.
                queryList.Add(query);
                //Insert into OPD
                query = new Database.Common.TransactionQuery();
                query.ProcedureName = "usp_TRANSACTIONS_InsertOPD";
                // @OPDID sends the incoming value, and it is also declared as this query's key
                // below; the stored id is read back from it after execution.
                query.SQLParameters.Add(new Database.Common.SQLParameter("@OPDID", oBObj.OPD.OPDID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@OPDType", oBObj.OPD.OPDType));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@OPDNo", oBObj.OPD.OPDNo));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@OPDDate", DateTime.ParseExact(oBObj.OPD.OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                // Uses the same test as the patient query, so both branches agree: an existing PID
                // is sent directly, and a new one is linked to the patient insert.
                if (oBObj.Patient.PID>0)
                {
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@PID", oBObj.Patient.PID));
                }
                else
                {
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@PID", 0));
                    // Maps this query's @PID to the @PID of the query at PrimaryKeyQueryIndex,
                    // which is position 0, the patient insert.
                    query.ForeignKeyList.Add(new Database.Common.ForeignKey("@PID", "@PID"));
                    query.PrimaryKeyQueryIndex = iTQueryIndex;
                }

                query.SQLParameters.Add(new Database.Common.SQLParameter("@PNo", oBObj.OPD.PNo));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeY", oBObj.OPD.AgeY));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeM", oBObj.OPD.AgeM));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeD", oBObj.OPD.AgeD));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DiseaseID", oBObj.OPD.DiseaseID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DoctorID", oBObj.OPD.DoctorID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ProID", oBObj.OPD.ProID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@RefID", oBObj.OPD.RefID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Weight", oBObj.OPD.Weight));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@BP", oBObj.OPD.BP));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Temprature", oBObj.OPD.Temprature));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Pulse", oBObj.OPD.Pulse));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@IsPrint", oBObj.OPD.IsPrint));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ChiefComplaint", oBObj.OPD.ChiefComplaint));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@FeeType", oBObj.OPD.FeeType));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Amount", oBObj.OPD.Amount));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DisBy", oBObj.OPD.DisBy));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DisPer", oBObj.OPD.DisPer));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DisAmt", oBObj.OPD.DisAmt));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ExtraByID", oBObj.OPD.ExtraByID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ExtraAmt", oBObj.OPD.ExtraAmt));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@IsPaid", oBObj.OPD.IsPaid));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PayMode", oBObj.OPD.PayMode));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID", oBObj.SessionID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@IsLock", oBObj.OPD.IsLock));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ValidTill", oBObj.OPD.ValidTill));
                // An empty ValidDate falls back to today's date at midnight. Any other value has
                // to be in dd/MM/yyyy form, or ParseExact throws.
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ValidDate", oBObj.OPD.ValidDate == "" ? DateTime.Today.Date : DateTime.ParseExact(oBObj.OPD.ValidDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DrCounter", oBObj.OPD.DrCounter));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@BillTypeID", oBObj.OPD.BillTypeID));
                // Declared as the key so that the new OPDID can be read after execution and linked
                // to from the receipt query.
                query.PrimaryKeyList.Add(new Database.Common.Key("@OPDID"));
                queryList.Add(query);
                // The OPD query is the second one added, so it sits at position 1 whether or not
                // the patient was new.
                iTQueryIndex = 1;
                // A receipt is inserted only for a paid visit; an unpaid visit leaves the list
                // with two queries.
                if (oBObj.OPD.IsPaid)
                {
                    //Insert to Receipt
                    query = new Database.Common.TransactionQuery();
                    query.ProcedureName = "usp_TRANSACTIONS_ReceiptInsertReceipt";
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptKey", oBObj.Receipt.ReceiptKey));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptNo", oBObj.Receipt.ReceiptNo));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@SlipNo", oBObj.Receipt.SlipNo));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptDate", DateTime.ParseExact(oBObj.Receipt.ReceiptDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptTime", oBObj.Receipt.ReceiptTime));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptType", oBObj.Receipt.ReceiptType));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@EntryMode", oBObj.Receipt.EntryMode));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@DeptID", oBObj.Receipt.DeptID));
                    // RegID is sent as 0 and linked to @OPDID of the query at position 1, so the
                    // receipt refers to the OPD row created in the same batch.
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@RegID", 0));
                    query.ForeignKeyList.Add(new Database.Common.ForeignKey("@RegID", "@OPDID"));
                    query.PrimaryKeyQueryIndex = iTQueryIndex;
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@Payable", oBObj.Receipt.Payable));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@Paid", oBObj.Receipt.Paid));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@Balance", oBObj.Receipt.Balance));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@PayMode", oBObj.Receipt.PayMode));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@RefNo", oBObj.Receipt.RefNo));
                    // An empty RefDate is sent as a database null; GetObject turns a null back
                    // into an empty string, so the value survives being loaded and saved again.
                    if (oBObj.Receipt.RefDate == "")
                    {
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@RefDate ", DBNull.Value));
                    }
                    else
                    {
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@RefDate ", DateTime.ParseExact(oBObj.Receipt.RefDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                    }

                    query.SQLParameters.Add(new Database.Common.SQLParameter("@RefAmount", oBObj.Receipt.RefAmount));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@BankId", oBObj.Receipt.BankId));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@Branch", oBObj.Receipt.Branch));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID", oBObj.SessionID));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@IsLock", oBObj.Receipt.IsLock));
                    query.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                    // Keyed so that the new ReceiptID can be read from this query after execution.
                    query.PrimaryKeyList.Add(new Database.Common.Key("@ReceiptID"));
                    queryList.Add(query);

                }


                // All queries are sent in one call in list order: patient, OPD, then receipt when
                // there is one.
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(queryList);

                // The ids are read from the parameter objects once the batch has run, relying on
                // positions 0 and 1. For an existing patient, @PID simply holds the PID that was
                // sent.
                int iPID = Convert.ToInt32(queryList[0].SQLParameters.GetParameterByName("@PID").ParameterValue);
                int iOPDID = Convert.ToInt32(queryList[1].SQLParameters.GetParameterByName("@OPDID").ParameterValue);
                int iReceiptID = 0;
                // When the visit is unpaid, position 2 holds no receipt query and this read fails;
                // the empty catch then leaves iReceiptID at 0.
                try
                {
                    iReceiptID = Convert.ToInt32(queryList[2].SQLParameters.GetParameterByName("@ReceiptID").ParameterValue);
                }
                catch { }

                // Only a paid visit whose receipt came back with an id above zero gets its OPD row
                // pointed at that receipt. This runs as a separate call after the batch, once both
                // ids are known.
                if (oBObj.OPD.IsPaid && iReceiptID > 0)
                {
                    UpdateOPDReceiptID(iOPDID, iReceiptID);
                }
                // Returns the stored OPDID, not the value that came in on oBObj.OPD.OPDID.
                return iOPDID;
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so the caller sees the exact failure;
                // every method in this class ends with the same pattern.
                throw;
            }
        }

        /// <summary>
        /// Writes ReceiptID onto the OPD row given by OPDID in one procedure call. Add calls it
        /// after its batch, while Update reaches the same procedure inside its own batch through a
        /// linked query.
        /// </summary>
        public void UpdateOPDReceiptID(int OPDID, int ReceiptID)
        {
            Database.Common.ParameterList paraList = new Database.Common.ParameterList();
            string sProcedureName = "";
            try
            {
                sProcedureName = "usp_TRANSACTIONS_UpdateOPD_ReceiptID";
                paraList.Add(new Database.Common.SQLParameter("@OPDID", OPDID));
                paraList.Add(new Database.Common.SQLParameter("@ReceiptID", ReceiptID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(sProcedureName, paraList);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Rewrites the patient and OPD rows of an existing visit and, when InsertUpdateReceipt is
        /// set, cancels, updates or inserts its receipt. Patient.PID and OPD.OPDID must already
        /// hold stored ids, because both are sent as they are and no patient or OPD key is read
        /// back. The OPDID that came in is the value returned.
        /// </summary>
        public int Update(BusinessObjects.BOOPDRegistration oBObj)
        {
            Database.Common.TransactionQueryList queryList = new Database.Common.TransactionQueryList();
            Database.Common.TransactionQuery query;
            // Stays -1 unless a new receipt is inserted; in that case it holds the position of the
            // receipt query.
            int iTQueryIndex = -1;
            try
            {
                // Unlike Add, the patient is always updated here and never inserted, and PRN,
                // registration date, registration time and SessionID are left out.
                query = new Database.Common.TransactionQuery();
                //Update Patient in Patient
                query.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PID", oBObj.Patient.PID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PInitial", oBObj.Patient.PInitial));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PatientName", oBObj.Patient.PatientName));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Sex", oBObj.Patient.Sex));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@RegType", oBObj.Patient.RegType));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeY", oBObj.Patient.AgeY));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeM", oBObj.Patient.AgeM));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeD", oBObj.Patient.AgeD));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DOB", DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Mobile1", oBObj.Patient.Mobile1));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Address", oBObj.Patient.Address));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@StateID", oBObj.Patient.StateID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@CityID", oBObj.Patient.CityID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AreaID", oBObj.Patient.AreaID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@EmailID", oBObj.Patient.EmailID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PanelID", oBObj.Patient.PanelID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@FileNo", oBObj.Patient.FileNo));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@G1Initial", oBObj.Patient.G1Initial));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@G1Name", oBObj.Patient.G1Name));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@G2Name", oBObj.Patient.G2Name));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Occupation", oBObj.Patient.Occupation));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ReligionId", oBObj.Patient.ReligionId));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@IsLock", oBObj.Patient.IsLock));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                queryList.Add(query);
                //Update OPD
                query = new Database.Common.TransactionQuery();
                // OPDNo, SessionID, ValidTill, ValidDate and DrCounter are not sent, so the update
                // procedure receives only the fields below.
                query.ProcedureName = "usp_TRANSACTIONS_UpdateOPD";
                query.SQLParameters.Add(new Database.Common.SQLParameter("@OPDID", oBObj.OPD.OPDID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@OPDType", oBObj.OPD.OPDType));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@OPDDate", DateTime.ParseExact(oBObj.OPD.OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PID", oBObj.Patient.PID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PNo", oBObj.OPD.PNo));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeY", oBObj.OPD.AgeY));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeM", oBObj.OPD.AgeM));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@AgeD", oBObj.OPD.AgeD));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DiseaseID", oBObj.OPD.DiseaseID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DoctorID", oBObj.OPD.DoctorID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ProID", oBObj.OPD.ProID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@RefID", oBObj.OPD.RefID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Weight", oBObj.OPD.Weight));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@BP", oBObj.OPD.BP));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Temprature", oBObj.OPD.Temprature));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Pulse", oBObj.OPD.Pulse));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@IsPrint", oBObj.OPD.IsPrint));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ChiefComplaint", oBObj.OPD.ChiefComplaint));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@FeeType", oBObj.OPD.FeeType));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@Amount", oBObj.OPD.Amount));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DisBy", oBObj.OPD.DisBy));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DisPer", oBObj.OPD.DisPer));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@DisAmt", oBObj.OPD.DisAmt));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ExtraByID", oBObj.OPD.ExtraByID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@ExtraAmt", oBObj.OPD.ExtraAmt));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@IsPaid", oBObj.OPD.IsPaid));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@PayMode", oBObj.OPD.PayMode));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@IsLock", oBObj.OPD.IsLock));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                query.SQLParameters.Add(new Database.Common.SQLParameter("@BillTypeID", oBObj.OPD.BillTypeID));
                // The patient query is at position 0 and the OPD query at position 1, so any
                // receipt query added below lands at position 2.
                queryList.Add(query);
                
                // When InsertUpdateReceipt is false the receipt is left untouched, whatever IsPaid
                // says.
                if (oBObj.InsertUpdateReceipt)
                {
                    // A visit now marked unpaid cancels the receipt identified by
                    // Receipt.ReceiptID, with a fixed remark and the current LoginID.
                    if (!oBObj.OPD.IsPaid)
                    {
                        //Cancel Receipt
                        query = new Database.Common.TransactionQuery();
                        query.ProcedureName = "usp_TRANSACTIONS_ReceiptCancelReceipt";
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@CancelRemark", "Cancel from OPD"));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                        queryList.Add(query);
                    }
                    else if (oBObj.OPD.IsPaid)
                    {
                        //Update/Insert Receipt
                        query = new Database.Common.TransactionQuery();
                        // A ReceiptID above zero updates that receipt, and any other value inserts
                        // a new one. For an update, BillTypeID, ReceiptKey, ReceiptNo, SlipNo,
                        // ReceiptDate, ReceiptTime and SessionID are not sent; only the insert
                        // receives them.
                        if (oBObj.Receipt.ReceiptID > 0)
                        {
                            query.ProcedureName = "usp_TRANSACTIONS_UpdateReceipt";
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                             
                        }
                        else
                        {
                            query.ProcedureName = "usp_TRANSACTIONS_ReceiptInsertReceipt";
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                            // Declared as the key so that the follow-up query below can take the
                            // new receipt's id.
                            query.PrimaryKeyList.Add(new Database.Common.Key("@ReceiptID"));
                            // Position 2: patient at 0, OPD at 1, and this receipt query is the
                            // third one added.
                            iTQueryIndex = 2;
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptKey", oBObj.Receipt.ReceiptKey));
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptNo", oBObj.Receipt.ReceiptNo));
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@SlipNo", oBObj.Receipt.SlipNo));
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptDate", DateTime.ParseExact(oBObj.Receipt.ReceiptDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptTime", oBObj.Receipt.ReceiptTime));
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@SessionID", oBObj.SessionID));
                        }
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptType", oBObj.Receipt.ReceiptType));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@EntryMode", oBObj.Receipt.EntryMode));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@DeptID", oBObj.Receipt.DeptID));
                        // The OPD row already exists here, so RegID takes OPD.OPDID directly
                        // instead of linking to another query's key as Add does.
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@RegID", oBObj.OPD.OPDID));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@Payable", oBObj.Receipt.Payable));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@Paid", oBObj.Receipt.Paid));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@Balance", oBObj.Receipt.Balance));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@PayMode", oBObj.Receipt.PayMode));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@RefNo", oBObj.Receipt.RefNo));
                        // An empty RefDate is again sent as a database null, matching Add and
                        // GetObject.
                        if (oBObj.Receipt.RefDate == "")
                        {
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@RefDate ", DBNull.Value));
                        }
                        else
                        {
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@RefDate ", DateTime.ParseExact(oBObj.Receipt.RefDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                        }
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@RefAmount", oBObj.Receipt.RefAmount));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@BankId", oBObj.Receipt.BankId));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@Branch", oBObj.Receipt.Branch));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@IsLock", oBObj.Receipt.IsLock));
                        query.SQLParameters.Add(new Database.Common.SQLParameter("@LoginID", oBObj.LoginID));
                        queryList.Add(query);
                        // Only for a newly inserted receipt: a fourth query in the same batch
                        // writes the receipt's id onto the OPD row by linking its @ReceiptID to
                        // the @ReceiptID of the query at position 2. Because this happens inside
                        // the batch, Update has no separate UpdateOPDReceiptID call like Add's.
                        if (oBObj.Receipt.ReceiptID == 0)
                        {
                            query = new Database.Common.TransactionQuery();
                            query.ProcedureName = "usp_TRANSACTIONS_UpdateOPD_ReceiptID";
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@OPDID", oBObj.OPD.OPDID));
                            // Sent as 0, with the link on the next line pointing this parameter at
                            // the receipt query's key.
                            query.SQLParameters.Add(new Database.Common.SQLParameter("@ReceiptID", 0));
                            query.ForeignKeyList.Add(new Database.Common.ForeignKey("@ReceiptID", "@ReceiptID"));
                            query.PrimaryKeyQueryIndex = iTQueryIndex;
                            queryList.Add(query);
                        }


                    }
                }
                
               


                // Runs all queries in list order in one call. For example, an unpaid visit with
                // InsertUpdateReceipt set sends patient, OPD and cancel; a paid visit with a new
                // receipt sends patient, OPD, receipt insert and the receipt link.
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(queryList);

                int PID = oBObj.Patient.PID;
                // Returns the id that came in, because the OPD row is updated here rather than
                // inserted.
                int iOPDID = oBObj.OPD.OPDID;
                return iOPDID;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists the visits between two dd/MM/yyyy dates for a session. Each row becomes a BOOPD,
        /// with OPDDate copied through Convert.ToString and not reformatted. When no rows come back
        /// the result is an empty list, not null.
        /// </summary>
        public List<BusinessObjects.BOOPD> GetObjectList(string FDate, string TDate, int SessionID)
        {
            string sProcedureName = "";
            DataTableReader dataReader;
            List<BusinessObjects.BOOPD> oList = new List<BusinessObjects.BOOPD>();
            BusinessObjects.BOOPD oBOOPD = null;
            try
            {
                sProcedureName = "usp_TRANSACTIONS_GetOPDList";
                Database.Common.ParameterList paraList = new Database.Common.ParameterList();
                // Both bounds are parsed before the procedure runs, so a badly formed date throws
                // before any database call.
                paraList.Add(new Database.Common.SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                paraList.Add(new Database.Common.SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                paraList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                dataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(sProcedureName, paraList);
                while (dataReader.Read())
                {
                    oBOOPD = new BusinessObjects.BOOPD();
                    oBOOPD.OPDID = Convert.ToInt32(dataReader["OPDID"]);
                    oBOOPD.OPDNo = Convert.ToInt32(dataReader["OPDNo"]);
                    oBOOPD.PNo = Convert.ToInt32(dataReader["PNo"]);
                    oBOOPD.OPDType = Convert.ToString(dataReader["OPDType"]);
                    oBOOPD.OPDDate = Convert.ToString(dataReader["OPDDate"]);
                    oBOOPD.PRN = Convert.ToString(dataReader["PRN"]);
                    oBOOPD.Patient = Convert.ToString(dataReader["Patient"]);
                    // MobileNo is filled from the Mobile1 column.
                    oBOOPD.MobileNo = Convert.ToString(dataReader["Mobile1"]);
                    oBOOPD.DoctorName = Convert.ToString(dataReader["DoctorName"]);
                    oBOOPD.Amount = Convert.ToDouble(dataReader["Amount"]);
                    oList.Add(oBOOPD);
                }
                // The reader is closed once every row has been mapped, before the list is
                // returned.
                dataReader.Close();
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a different procedure with the same parameters as GetObjectList and a similar row
        /// mapping, but Amount is not read, and two fields hold other columns: ChiefComplaint holds
        /// Address, and PayMode holds the OPD date as dd/MM/yyyy text.
        /// </summary>
        public List<BusinessObjects.BOOPD> GetPNoList(string FDate, string TDate, int SessionID)
        {
            string sProcedureName = "";
            DataTableReader dataReader;
            List<BusinessObjects.BOOPD> oList = new List<BusinessObjects.BOOPD>();
            BusinessObjects.BOOPD oBOOPD = null;
            try
            {
                sProcedureName = "usp_TRANSACTIONS_GetPNoList";
                Database.Common.ParameterList paraList = new Database.Common.ParameterList();
                paraList.Add(new Database.Common.SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                paraList.Add(new Database.Common.SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                paraList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                dataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(sProcedureName, paraList);
                while (dataReader.Read())
                {
                    oBOOPD = new BusinessObjects.BOOPD();
                    oBOOPD.OPDID = Convert.ToInt32(dataReader["OPDID"]);
                    oBOOPD.OPDNo = Convert.ToInt32(dataReader["OPDNo"]);
                    oBOOPD.PNo = Convert.ToInt32(dataReader["PNo"]);
                    oBOOPD.OPDType = Convert.ToString(dataReader["OPDType"]);
                    oBOOPD.OPDDate = Convert.ToString(dataReader["OPDDate"]);
                    oBOOPD.PRN = Convert.ToString(dataReader["PRN"]);
                    oBOOPD.Patient = Convert.ToString(dataReader["Patient"]);
                    oBOOPD.MobileNo = Convert.ToString(dataReader["Mobile1"]);
                    oBOOPD.DoctorName = Convert.ToString(dataReader["DoctorName"]);
                    // The Address column is stored in ChiefComplaint, so callers of this method
                    // read the address from that property.
                    oBOOPD.ChiefComplaint = Convert.ToString(dataReader["Address"]);
                    // The column is turned into text, parsed back with the current culture and
                    // written as dd/MM/yyyy. A value at 14:30 on some day keeps only its day,
                    // month and year.
                    oBOOPD.PayMode = Convert.ToDateTime(dataReader["OPDDate"].ToString()).ToString("dd/MM/yyyy");
                    oList.Add(oBOOPD);
                }
                dataReader.Close();
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads one visit for editing from three result tables: table 0 holds the OPD row, table 1
        /// the patient, and table 2 the receipt. Dates and times come back as dd/MM/yyyy and HH:mm
        /// strings, the same forms Add and Update parse. When table 0 has no row, the new
        /// BOOPDRegistration is returned without its OPD, Patient or Receipt being set here.
        /// </summary>
        public BusinessObjects.BOOPDRegistration GetObject(int OPDID)
        {
            string sProcedureName = "";
            DataSet oDS;
            BusinessObjects.BOOPDRegistration oBObj = new BusinessObjects.BOOPDRegistration();
            Database.Common.ParameterList paraList = new Database.Common.ParameterList();
            try
            {
                sProcedureName = "usp_TRANSACTIONS_GetOPDByID";
                paraList.Add(new Database.Common.SQLParameter("@OPDID", OPDID));
                oDS = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(sProcedureName, paraList);
                // Only row 0 of each table is read, so any extra rows are ignored.
                if (oDS.Tables[0].Rows.Count > 0)
                {
                    oBObj.OPD = new BusinessObjects.BOOPD();
                    oBObj.OPD.OPDID = Convert.ToInt32(oDS.Tables[0].Rows[0]["OPDID"]);
                    oBObj.OPD.OPDType = Convert.ToString(oDS.Tables[0].Rows[0]["OPDType"]);
                    oBObj.OPD.OPDNo = Convert.ToInt32(oDS.Tables[0].Rows[0]["OPDNo"]);
                    // Formatted as dd/MM/yyyy so that a later Update can pass this value straight
                    // to ParseExact.
                    oBObj.OPD.OPDDate = Convert.ToDateTime(oDS.Tables[0].Rows[0]["OPDDate"]).ToString("dd/MM/yyyy");
                    oBObj.OPD.PID = Convert.ToInt32(oDS.Tables[0].Rows[0]["PID"]);
                    oBObj.OPD.PNo = Convert.ToInt32(oDS.Tables[0].Rows[0]["PNo"]);
                    oBObj.OPD.AgeY = Convert.ToInt32(oDS.Tables[0].Rows[0]["AgeY"]);
                    oBObj.OPD.AgeM = Convert.ToInt32(oDS.Tables[0].Rows[0]["AgeM"]);
                    oBObj.OPD.AgeD = Convert.ToInt32(oDS.Tables[0].Rows[0]["AgeD"]);
                    oBObj.OPD.DiseaseID = Convert.ToInt32(oDS.Tables[0].Rows[0]["DiseaseID"]);
                    oBObj.OPD.DoctorID = Convert.ToInt32(oDS.Tables[0].Rows[0]["DoctorID"]);
                    oBObj.OPD.ProID = Convert.ToInt32(oDS.Tables[0].Rows[0]["ProID"]);
                    oBObj.OPD.DrCounter = Convert.ToInt32(oDS.Tables[0].Rows[0]["DrCounter"]);
                    oBObj.OPD.RefID = Convert.ToInt32(oDS.Tables[0].Rows[0]["RefID"]);
                    oBObj.OPD.Weight = Convert.ToString(oDS.Tables[0].Rows[0]["Weight"]);
                    oBObj.OPD.BP = Convert.ToString(oDS.Tables[0].Rows[0]["BP"]);
                    oBObj.OPD.Temprature = Convert.ToString(oDS.Tables[0].Rows[0]["Temprature"]);
                    oBObj.OPD.Pulse = Convert.ToString(oDS.Tables[0].Rows[0]["Pulse"]);
                    oBObj.OPD.ChiefComplaint = Convert.ToString(oDS.Tables[0].Rows[0]["ChiefComplaint"]);
                    oBObj.OPD.FeeType = Convert.ToString(oDS.Tables[0].Rows[0]["FeeType"]);
                    oBObj.OPD.Amount = Convert.ToDouble(oDS.Tables[0].Rows[0]["Amount"]);
                    oBObj.OPD.DisBy = Convert.ToInt32(oDS.Tables[0].Rows[0]["DisBy"].ToString());
                    oBObj.OPD.DisPer = Convert.ToDouble(oDS.Tables[0].Rows[0]["DisPer"].ToString());
                    oBObj.OPD.DisAmt = Convert.ToDouble(oDS.Tables[0].Rows[0]["DisAmt"].ToString());
                    oBObj.OPD.ExtraByID = Convert.ToInt32(oDS.Tables[0].Rows[0]["ExtraByID"].ToString());
                    oBObj.OPD.ExtraAmt = Convert.ToDouble(oDS.Tables[0].Rows[0]["ExtraAmt"].ToString());
                    oBObj.OPD.PayMode = Convert.ToString(oDS.Tables[0].Rows[0]["PayMode"]);
                    oBObj.OPD.IsPaid = Convert.ToBoolean(oDS.Tables[0].Rows[0]["IsPaid"]);
                    oBObj.OPD.IsLock = Convert.ToBoolean(oDS.Tables[0].Rows[0]["IsLock"]);
                    oBObj.OPD.IsDeleted = Convert.ToBoolean(oDS.Tables[0].Rows[0]["IsDeleted"]);

                    // Table 1 is read at row 0 without a row count check, so the procedure has to
                    // return a patient row whenever it returns an OPD row.
                    oBObj.Patient = new BusinessObjects.BOPatient();
                    oBObj.Patient.PID = Convert.ToInt32(oDS.Tables[1].Rows[0]["PID"]);
                    // "HH" is a 24-hour clock, so 14:30 is shown as "14:30".
                    oBObj.Patient.RTime = Convert.ToDateTime(oDS.Tables[1].Rows[0]["RTime"]).ToString("HH:mm");
                    // The registration date is returned as dd/MM/yyyy, though Update does not send
                    // it back.
                    oBObj.Patient.Dated = Convert.ToDateTime(oDS.Tables[1].Rows[0]["Dated"]).ToString("dd/MM/yyyy");
                    oBObj.Patient.PRN = Convert.ToString(oDS.Tables[1].Rows[0]["PRN"]);
                    oBObj.Patient.PInitial = Convert.ToString(oDS.Tables[1].Rows[0]["PInitial"]);
                    oBObj.Patient.PatientName = Convert.ToString(oDS.Tables[1].Rows[0]["PatientName"]);
                    oBObj.Patient.Sex = Convert.ToString(oDS.Tables[1].Rows[0]["Sex"]);
                    oBObj.Patient.RegType = Convert.ToString(oDS.Tables[1].Rows[0]["RegType"]);
                    // The patient's age parts are kept as strings here, while the OPD's age parts
                    // above are integers.
                    oBObj.Patient.AgeY = Convert.ToString(oDS.Tables[1].Rows[0]["AgeY"]);
                    oBObj.Patient.AgeM = Convert.ToString(oDS.Tables[1].Rows[0]["AgeM"]);
                    oBObj.Patient.AgeD = Convert.ToString(oDS.Tables[1].Rows[0]["AgeD"]);
                    oBObj.Patient.DOB = Convert.ToDateTime(oDS.Tables[1].Rows[0]["DOB"]).ToString("dd/MM/yyyy");
                    oBObj.Patient.Mobile1 = Convert.ToString(oDS.Tables[1].Rows[0]["Mobile1"]);
                    oBObj.Patient.Mobile2 = Convert.ToString(oDS.Tables[1].Rows[0]["Mobile2"]);
                    oBObj.Patient.Address = Convert.ToString(oDS.Tables[1].Rows[0]["Address"]);
                    oBObj.Patient.StateID = Convert.ToInt32(oDS.Tables[1].Rows[0]["StateID"]);
                    oBObj.Patient.CityID = Convert.ToInt32(oDS.Tables[1].Rows[0]["CityID"]);
                    // AreaID, PanelID and ReligionId are strings on the patient, unlike StateID
                    // and CityID.
                    oBObj.Patient.AreaID = Convert.ToString(oDS.Tables[1].Rows[0]["AreaID"]);
                    oBObj.Patient.EmailID = Convert.ToString(oDS.Tables[1].Rows[0]["EmailID"]);
                    oBObj.Patient.PanelID = Convert.ToString(oDS.Tables[1].Rows[0]["PanelID"]);
                    oBObj.Patient.FileNo = Convert.ToString(oDS.Tables[1].Rows[0]["FileNo"]);
                    oBObj.Patient.G1Initial = Convert.ToString(oDS.Tables[1].Rows[0]["G1Initial"]);
                    oBObj.Patient.G1Name = Convert.ToString(oDS.Tables[1].Rows[0]["G1Name"]);
                    oBObj.Patient.G2Initial = Convert.ToString(oDS.Tables[1].Rows[0]["G2Initial"]);
                    oBObj.Patient.G2Name = Convert.ToString(oDS.Tables[1].Rows[0]["G2Name"]);
                    oBObj.Patient.Occupation = Convert.ToString(oDS.Tables[1].Rows[0]["Occupation"]);
                    oBObj.Patient.ReligionId = Convert.ToString(oDS.Tables[1].Rows[0]["ReligionId"]);
                    oBObj.Patient.IsLock = Convert.ToBoolean(oDS.Tables[1].Rows[0]["IsLock"]);
                    oBObj.Patient.IsDeleted = Convert.ToBoolean(oDS.Tables[1].Rows[0]["IsDeleted"]);

                    // A receipt object is always created, but it is filled only when table 2 has a
                    // row; Update later chooses between updating and inserting from its ReceiptID.
                    oBObj.Receipt = new BusinessObjects.BOReceipt();
                    if (oDS.Tables[2].Rows.Count > 0)
                    {
                        oBObj.Receipt.ReceiptID = Convert.ToInt32(oDS.Tables[2].Rows[0]["ReceiptID"]);
                        oBObj.Receipt.BillTypeID = Convert.ToInt32(oDS.Tables[2].Rows[0]["BillTypeID"]);
                        oBObj.Receipt.ReceiptKey = Convert.ToInt32(oDS.Tables[2].Rows[0]["ReceiptKey"]);
                        oBObj.Receipt.ReceiptNo = Convert.ToString(oDS.Tables[2].Rows[0]["ReceiptNo"]);

                        // Date and time use the same dd/MM/yyyy and HH:mm forms as the patient
                        // fields, so Update can parse the date back unchanged.
                        oBObj.Receipt.ReceiptDate =Convert.ToDateTime(oDS.Tables[2].Rows[0]["ReceiptDate"]).ToString("dd/MM/yyyy");
                        oBObj.Receipt.ReceiptTime = Convert.ToDateTime(oDS.Tables[2].Rows[0]["ReceiptTime"]).ToString("HH:mm");
                        oBObj.Receipt.ReceiptType = Convert.ToString(oDS.Tables[2].Rows[0]["ReceiptType"]);
                        oBObj.Receipt.EntryMode = Convert.ToString(oDS.Tables[2].Rows[0]["EntryMode"]);
                        oBObj.Receipt.DeptID = Convert.ToInt32(oDS.Tables[2].Rows[0]["DeptID"]);
                        oBObj.Receipt.RegID = Convert.ToInt32(oDS.Tables[2].Rows[0]["RegID"]);
                        oBObj.Receipt.Payable = Convert.ToDouble(oDS.Tables[2].Rows[0]["Payable"]);
                        oBObj.Receipt.Paid = Convert.ToDouble(oDS.Tables[2].Rows[0]["Paid"]);
                        oBObj.Receipt.Balance = Convert.ToDouble(oDS.Tables[2].Rows[0]["Balance"]);
                        oBObj.Receipt.PayMode = Convert.ToString(oDS.Tables[2].Rows[0]["PayMode"]);
                        oBObj.Receipt.RefNo = Convert.ToString(oDS.Tables[2].Rows[0]["RefNo"]);
                        // A null RefDate becomes an empty string, the same value that Add and
                        // Update send back to the database as null.
                        oBObj.Receipt.RefDate = oDS.Tables[2].Rows[0]["RefDate"] == DBNull.Value ?"": Convert.ToDateTime(oDS.Tables[2].Rows[0]["RefDate"]).ToString("dd/MM/yyyy");
                        oBObj.Receipt.RefAmount = Convert.ToDouble(oDS.Tables[2].Rows[0]["RefAmount"]);
                        oBObj.Receipt.BankId = Convert.ToInt32(oDS.Tables[2].Rows[0]["BankId"]);
                        oBObj.Receipt.Branch = Convert.ToString(oDS.Tables[2].Rows[0]["Branch"]);
                        oBObj.Receipt.IsLock = Convert.ToBoolean(oDS.Tables[2].Rows[0]["IsLock"]);
                        oBObj.Receipt.IsDeleted = Convert.ToBoolean(oDS.Tables[2].Rows[0]["IsDeleted"]);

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
        /// Asks the procedure for receipt numbering data for a bill type, session and date, with
        /// ReceiptFor fixed to OPDReceipt, and returns the table unchanged; callers read its
        /// columns themselves. RDate is already a DateTime, so no string parsing happens here.
        /// </summary>
        public DataTable GetReceiptNo_Key(int BillTypeID, int SessionID, DateTime RDate)
        {
            DataTable oDataTable;
            Database.Common.ParameterList paraList = new Database.Common.ParameterList();
            try
            {
                string sProcedureName = "usp_TRANSACTIONS_GetReceiptNo";
                paraList.Add(new Database.Common.SQLParameter("@BillTypeID", BillTypeID));
                paraList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                paraList.Add(new Database.Common.SQLParameter("@RDate", RDate));
                paraList.Add(new Database.Common.SQLParameter("@ReceiptFor", "OPDReceipt"));
                oDataTable = Database.DatabaseHelper.ExecuteQuery.ExecuteDataTable(sProcedureName, paraList);
                return oDataTable;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends OPDID and LoginID to the delete procedure in one call. Unlike CancelOPD, it takes
        /// no remark.
        /// </summary>
        public void Delete(int OPDID,int LoginID)
        {
            string sProcedureName = "";
            Database.Common.ParameterList paraList = new Database.Common.ParameterList();
            try
            {
                sProcedureName = "usp_MASTERS_DeleteOPD";
                paraList.Add(new Database.Common.SQLParameter("@OPDID", OPDID));
                paraList.Add(new Database.Common.SQLParameter("@LoginID", LoginID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(sProcedureName, paraList);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Looks up visit and patient data by PNo and a dd/MM/yyyy date. Each row read replaces the
        /// object, so with several rows the last one wins, and with no rows the method returns
        /// null, which callers must check.
        /// </summary>
        public BusinessObjects.BOOPDVisit GetVisitDetails(int PNo, string OPDDate)
        {
            string sProcedureName = "";
            DataTableReader dataReader;
            BusinessObjects.BOOPDVisit oBOOPDVisit = null;
            Database.Common.ParameterList paraList = new Database.Common.ParameterList();
            try
            {
                sProcedureName = "usp_TRANSACTIONS_OPDGetVisitDetailsByPNo_Date";
                paraList.Add(new Database.Common.SQLParameter("@PNo", PNo));
                paraList.Add(new Database.Common.SQLParameter("@OPDDate", DateTime.ParseExact(OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));

                dataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(sProcedureName, paraList);
                while (dataReader.Read())
                {
                    oBOOPDVisit = new BusinessObjects.BOOPDVisit();
                    oBOOPDVisit.PID = Convert.ToInt32(dataReader["PID"]);
                    oBOOPDVisit.PNo = Convert.ToInt32(dataReader["PNo"]);
                    oBOOPDVisit.PRN = Convert.ToString(dataReader["PRN"]);
                    oBOOPDVisit.PInitial = Convert.ToString(dataReader["PInitial"]);
                    oBOOPDVisit.PatientName = Convert.ToString(dataReader["PatientName"]);
                    oBOOPDVisit.AgeY = Convert.ToInt32(dataReader["AgeY"]);
                    oBOOPDVisit.AgeM = Convert.ToInt32(dataReader["AgeM"]);
                    oBOOPDVisit.AgeD = Convert.ToInt32(dataReader["AgeD"]);
                    // DOB is returned as dd/MM/yyyy, the form Add expects for Patient.DOB.
                    oBOOPDVisit.DOB = Convert.ToDateTime(dataReader["DOB"]).ToString("dd/MM/yyyy");
                    oBOOPDVisit.Sex = Convert.ToString(dataReader["Sex"]);
                    oBOOPDVisit.DiseaseID = Convert.ToInt32(dataReader["DiseaseID"]);
                    oBOOPDVisit.DoctorID = Convert.ToInt32(dataReader["DoctorID"]);
                    oBOOPDVisit.ProID = Convert.ToInt32(dataReader["ProID"]);
                    // AreaID and PanelID are integers here, while GetObject keeps them as strings
                    // on the patient.
                    oBOOPDVisit.AreaID = Convert.ToInt32(dataReader["AreaID"]);
                    oBOOPDVisit.EmailID = Convert.ToString(dataReader["EmailID"]);
                    oBOOPDVisit.Address = Convert.ToString(dataReader["Address"]);
                    oBOOPDVisit.Mobile1 = Convert.ToString(dataReader["Mobile1"]);
                    oBOOPDVisit.Mobile2 = Convert.ToString(dataReader["Mobile2"]);
                    oBOOPDVisit.PanelID = Convert.ToInt32(dataReader["PanelID"]);
                    oBOOPDVisit.FileNo = Convert.ToString(dataReader["FileNo"]);
                    oBOOPDVisit.G1Initial = Convert.ToString(dataReader["G1Initial"]);
                    oBOOPDVisit.G1Name = Convert.ToString(dataReader["G1Name"]);
                    oBOOPDVisit.DocDepartment = Convert.ToString(dataReader["DocDepartment"]);
                    oBOOPDVisit.DocRoomNo = Convert.ToString(dataReader["DocRoomNo"]);
                    oBOOPDVisit.RefID = Convert.ToInt32(dataReader["RefID"]);
                    oBOOPDVisit.FeeType = Convert.ToString(dataReader["FeeType"]);
                }
                // Closed after the loop, once the last row has been mapped.
                dataReader.Close();
                return oBOOPDVisit;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends OPDID, a free-text remark and LoginID to the cancel procedure in one call.
        /// </summary>
        public void CancelOPD(int OPDID, string CancelRemark, int LoginID)
        {
            string sProcedureName = "";
            Database.Common.ParameterList paraList = new Database.Common.ParameterList();
            try
            {
                sProcedureName = "usp_TRANSACTIONS_CancelOPD";
                paraList.Add(new Database.Common.SQLParameter("@OPDID", OPDID));
                paraList.Add(new Database.Common.SQLParameter("@CancelRemark", CancelRemark));
                paraList.Add(new Database.Common.SQLParameter("@LoginID", LoginID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(sProcedureName, paraList);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns ValidityDays from the first row for the given ID, or 0 when no row comes back or
        /// the value is null or empty. For example, a stored 15 is read as the text "15" and
        /// returned as 15.
        /// </summary>
        public int GetDrVisit(int ID)
        {
            string oProcName = "";
            int ValidityDays = 0;
            DataSet oDataSet;
            Database.Common.ParameterList oParamList = new Database.Common.ParameterList();
            try
            {
                oProcName = "usp_TRANSACTIONS_GetOPDDocVisits";
                oParamList.Add(new Database.Common.SQLParameter("@ID", ID));
                oDataSet = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(oProcName, oParamList);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    // A null column becomes an empty string through ToString, and that is what the
                    // empty test catches. Text that is not a whole number still throws
                    // FormatException.
                    ValidityDays = Convert.ToInt32((oDataSet.Tables[0].Rows[0]["ValidityDays"].ToString() == "" ? 0 : Convert.ToInt32(oDataSet.Tables[0].Rows[0]["ValidityDays"].ToString())));
                }
                return ValidityDays;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the Visit value from the first row for a PNo in a session, with the same
        /// fallback to 0 as GetDrVisit for a missing row or an empty value.
        /// </summary>
        public int GetPtVisit(int pNo, int SessionID)
        {
            string oProcName = "";
            int Visit = 0;
            DataSet oDataSet;
            Database.Common.ParameterList oParamList = new Database.Common.ParameterList();
            try
            {
                oProcName = "usp_TRANSACTIONS_GetPatientVisits";
                oParamList.Add(new Database.Common.SQLParameter("@PNo", pNo));
                oParamList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                oDataSet = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(oProcName, oParamList);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    Visit = Convert.ToInt32((oDataSet.Tables[0].Rows[0]["Visit"].ToString() == "" ? 0 : Convert.ToInt32(oDataSet.Tables[0].Rows[0]["Visit"].ToString())));
                }
                return Visit;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns validity data for a PNo on a dd/MM/yyyy date in a session: ValidTill plus four
        /// counters. An empty value falls back to today for the date and to 0 for a number, and a
        /// missing row gives those defaults for all six fields, so the result is never null.
        /// </summary>
        public BusinessObjects.BOOPDPtVisit CheckPatientVisit(int pNo, string OPDDate, int SessionID)
        {
            string oProcName = "";
            BusinessObjects.BOOPDPtVisit oBOOPDPtVisit = new BusinessObjects.BOOPDPtVisit();
            DataSet oDataSet;
            Database.Common.ParameterList oParamList = new Database.Common.ParameterList();
            try
            {
                oProcName = "usp_TRANSACTIONS_CheckPatientVisits";
                oParamList.Add(new Database.Common.SQLParameter("@PNo", pNo));
                oParamList.Add(new Database.Common.SQLParameter("@Dated", DateTime.ParseExact(OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParamList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                oDataSet = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(oProcName, oParamList);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    // The ValidTill text is parsed with Convert.ToDateTime, which follows the
                    // current culture, unlike the fixed dd/MM/yyyy form used for the input date.
                    oBOOPDPtVisit.ValidTill = Convert.ToDateTime((oDataSet.Tables[0].Rows[0]["ValidTill"].ToString() == "" ? 
                                                DateTime.Today.Date : Convert.ToDateTime(oDataSet.Tables[0].Rows[0]["ValidTill"].ToString())));
                    oBOOPDPtVisit.VisitCount = Convert.ToInt32((oDataSet.Tables[0].Rows[0]["VisitCount"].ToString() == "" ? 0 : Convert.ToInt32(oDataSet.Tables[0].Rows[0]["VisitCount"].ToString())));
                    oBOOPDPtVisit.ValidityDays = Convert.ToInt32((oDataSet.Tables[0].Rows[0]["ValidityDays"].ToString() == "" ? 0 : Convert.ToInt32(oDataSet.Tables[0].Rows[0]["ValidityDays"].ToString())));
                    oBOOPDPtVisit.NoVisit = Convert.ToInt32((oDataSet.Tables[0].Rows[0]["NoVisit"].ToString() == "" ? 0 : Convert.ToInt32(oDataSet.Tables[0].Rows[0]["NoVisit"].ToString())));
                    oBOOPDPtVisit.CardDay = Convert.ToInt32((oDataSet.Tables[0].Rows[0]["CardDay"].ToString() == "" ? 0 : Convert.ToInt32(oDataSet.Tables[0].Rows[0]["CardDay"].ToString())));
                    oBOOPDPtVisit.CardVisit = Convert.ToInt32((oDataSet.Tables[0].Rows[0]["CardVisit"].ToString() == "" ? 0 : Convert.ToInt32(oDataSet.Tables[0].Rows[0]["CardVisit"].ToString())));

                }
                else
                {
                    // Same defaults as the empty-value fallbacks above, so callers cannot tell a
                    // missing row from a row of empty values.
                    oBOOPDPtVisit.ValidTill = DateTime.Today.Date;
                    oBOOPDPtVisit.VisitCount = 0;
                    oBOOPDPtVisit.ValidityDays = 0;
                    oBOOPDPtVisit.NoVisit = 0;
                    oBOOPDPtVisit.CardDay = 0;
                    oBOOPDPtVisit.CardVisit = 0;
                }
                return oBOOPDPtVisit;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same lookup pattern as CheckPatientVisit against another procedure, but only ValidTill
        /// is filled, with today as the fallback; the object's other fields stay as constructed.
        /// </summary>
        public BusinessObjects.BOOPDPtVisit GetPatientValidTill(int pNo, string OPDDate, int SessionID)
        {
            string oProcName = "";
            BusinessObjects.BOOPDPtVisit oBOOPDPtVisit = new BusinessObjects.BOOPDPtVisit();
            DataSet oDataSet;
            Database.Common.ParameterList oParamList = new Database.Common.ParameterList();
            try
            {
                oProcName = "usp_TRANSACTIONS_GetPatientValidTill";
                oParamList.Add(new Database.Common.SQLParameter("@PNo", pNo));
                oParamList.Add(new Database.Common.SQLParameter("@Dated", DateTime.ParseExact(OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParamList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                oDataSet = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(oProcName, oParamList);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    oBOOPDPtVisit.ValidTill = Convert.ToDateTime((oDataSet.Tables[0].Rows[0]["ValidTill"].ToString() == "" ?
                                                DateTime.Today.Date : Convert.ToDateTime(oDataSet.Tables[0].Rows[0]["ValidTill"].ToString())));

                }
                else
                {
                    oBOOPDPtVisit.ValidTill = DateTime.Today.Date;

                }
                return oBOOPDPtVisit;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns ValidTill for the given id as the text ToString produces, not reformatted, or an
        /// empty string when no row comes back or the value is null.
        /// </summary>
        public string GetPtValidDate(int id)
        {
            string oProcName = "";
            string ValidDate = "";
            DataSet oDataSet;
            Database.Common.ParameterList oParamList = new Database.Common.ParameterList();
            try
            {
                oProcName = "usp_TRANSACTIONS_GetPtValidDate";
                oParamList.Add(new Database.Common.SQLParameter("@ID", id));
                oDataSet = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(oProcName, oParamList);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    ValidDate = (oDataSet.Tables[0].Rows[0]["ValidTill"].ToString() == "" ? "" : oDataSet.Tables[0].Rows[0]["ValidTill"].ToString());
                }
                return ValidDate;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns MaxDrCounter from the first row for an ID, a dd/MM/yyyy date and a session, or 0
        /// when no row comes back. This method has no empty-value fallback, so a null MaxDrCounter
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public int GetMaxDrCounter(int ID, string OPDDate, int SessionID)
        {
            string oProcName = "";
            int MaxDrCounter = 0;
            DataSet oDataSet;
            Database.Common.ParameterList oParamList = new Database.Common.ParameterList();
            try
            {
                oProcName = "usp_TRANSACTIONS_GetMaxDrCounter";
                oParamList.Add(new Database.Common.SQLParameter("@ID", ID));
                oParamList.Add(new Database.Common.SQLParameter("@Dated", DateTime.ParseExact(OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParamList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                oDataSet = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(oProcName, oParamList);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    MaxDrCounter =Convert.ToInt32(oDataSet.Tables[0].Rows[0]["MaxDrCounter"].ToString());
                }
                return MaxDrCounter;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finds the PNo for a UHID, passed as a long, on a dd/MM/yyyy date in a session, and
        /// returns 0 when no row comes back. A null PNo throws, as in GetMaxDrCounter.
        /// </summary>
        public int GetPNoByUHID(long UHID, string OPDDate, int SessionID)
        {
            string oProcName = "";
            int PNo = 0;
            DataSet oDataSet;
            Database.Common.ParameterList oParamList = new Database.Common.ParameterList();
            try
            {
                oProcName = "usp_TRANSACTIONS_GetPNoByUHID";
                oParamList.Add(new Database.Common.SQLParameter("@UHID", UHID));
                oParamList.Add(new Database.Common.SQLParameter("@Dated", DateTime.ParseExact(OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oParamList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                oDataSet = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(oProcName, oParamList);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    PNo = Convert.ToInt32(oDataSet.Tables[0].Rows[0]["PNo"].ToString());
                }
                return PNo;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same row mapping as GetPNoList, including Address in ChiefComplaint and the
        /// formatted date in PayMode, but selects rows by mobile number instead of by date range
        /// and session.
        /// </summary>
        public List<BusinessObjects.BOOPD> GetPNoListByMobile(string Mobile)
        {
            string sProcedureName = "";
            DataTableReader dataReader;
            List<BusinessObjects.BOOPD> oList = new List<BusinessObjects.BOOPD>();
            BusinessObjects.BOOPD oBOOPD = null;
            try
            {
                sProcedureName = "usp_TRANSACTIONS_GetOPDListByMobile";
                Database.Common.ParameterList paraList = new Database.Common.ParameterList();
                paraList.Add(new Database.Common.SQLParameter("@Mobile", Mobile));
                dataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(sProcedureName, paraList);
                while (dataReader.Read())
                {
                    oBOOPD = new BusinessObjects.BOOPD();
                    oBOOPD.OPDID = Convert.ToInt32(dataReader["OPDID"]);
                    oBOOPD.OPDNo = Convert.ToInt32(dataReader["OPDNo"]);
                    oBOOPD.PNo = Convert.ToInt32(dataReader["PNo"]);
                    oBOOPD.OPDType = Convert.ToString(dataReader["OPDType"]);
                    oBOOPD.OPDDate = Convert.ToString(dataReader["OPDDate"]);
                    oBOOPD.PRN = Convert.ToString(dataReader["PRN"]);
                    oBOOPD.Patient = Convert.ToString(dataReader["Patient"]);
                    oBOOPD.MobileNo = Convert.ToString(dataReader["Mobile1"]);
                    oBOOPD.DoctorName = Convert.ToString(dataReader["DoctorName"]);
                    oBOOPD.ChiefComplaint = Convert.ToString(dataReader["Address"]);
                    // PayMode holds the OPD date as dd/MM/yyyy text, as in GetPNoList.
                    oBOOPD.PayMode = Convert.ToDateTime(dataReader["OPDDate"].ToString()).ToString("dd/MM/yyyy");
                    oList.Add(oBOOPD);
                }
                dataReader.Close();
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists patient rows between two dd/MM/yyyy dates for a session, storing their columns in
        /// BOOPD fields of other names: Dated in OPDDate, Age in BP, Sex in Weight, Area in
        /// Temprature, G1Name in Pulse, Occupation in DoctorName, Address in ChiefComplaint,
        /// CityName in PayMode and StateName in OPDType. OPDID, OPDNo and PNo are not set, so
        /// callers have to read each value from its slot here.
        /// </summary>
        public List<BusinessObjects.BOOPD> GetUHIDListByDate(string FDate, string TDate, int SessionID)
        {
            string sProcedureName = "";
            DataTableReader dataReader;
            List<BusinessObjects.BOOPD> oList = new List<BusinessObjects.BOOPD>();
            BusinessObjects.BOOPD oBOOPD = null;
            try
            {
                sProcedureName = "usp_TRANSACTIONS_GetUHIDListByDate";
                Database.Common.ParameterList paraList = new Database.Common.ParameterList();
                paraList.Add(new Database.Common.SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                paraList.Add(new Database.Common.SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                paraList.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                dataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(sProcedureName, paraList);
                while (dataReader.Read())
                {
                    oBOOPD = new BusinessObjects.BOOPD();
                    oBOOPD.PID = Convert.ToInt32(dataReader["PID"]);
                    // Dated is copied through Convert.ToString and not reformatted, unlike the
                    // dd/MM/yyyy text that GetPNoList builds.
                    oBOOPD.OPDDate = Convert.ToString(dataReader["Dated"]);
                    oBOOPD.PRN = Convert.ToString(dataReader["PRN"]);
                    oBOOPD.Patient = Convert.ToString(dataReader["Patient"]);
                    oBOOPD.BP = Convert.ToString(dataReader["Age"]);
                    oBOOPD.Weight = Convert.ToString(dataReader["Sex"]);
                    oBOOPD.MobileNo = Convert.ToString(dataReader["Mobile1"]);
                    oBOOPD.Temprature = Convert.ToString(dataReader["Area"]);
                    oBOOPD.Pulse = Convert.ToString(dataReader["G1Name"]);
                    oBOOPD.DoctorName = Convert.ToString(dataReader["Occupation"]);
                    oBOOPD.ChiefComplaint = Convert.ToString(dataReader["Address"]);
                    oBOOPD.PayMode = Convert.ToString(dataReader["CityName"]);
                    oBOOPD.OPDType = Convert.ToString(dataReader["StateName"]);
                    
                    oList.Add(oBOOPD);
                }
                // Closed after the loop; an empty result gives an empty list.
                dataReader.Close();
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
