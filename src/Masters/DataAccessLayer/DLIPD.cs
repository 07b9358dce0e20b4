/*
 * Persists and reads inpatient admissions through stored procedures, using the static
 * DatabaseHelper.ExecuteQuery runner with parameter lists built from the business objects.
 * Registration builds an ordered list of transaction queries and runs them in one ExecuteNonQuery
 * call: a patient insert or update, an admission insert, a room charge line, and a receipt when
 * the admission is marked paid. Later queries take generated keys from earlier ones by pointing at
 * their list index. Editing sends only the patient and admission updates. The list and lookup
 * methods map reader rows or data set tables into BOIPD, BOPatient and BOReceipt objects, with
 * dates as dd/MM/yyyy text and times as HH:mm. Every method rethrows exceptions unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Masters.BusinessObjects;
using Database.Common;
using Database.DatabaseHelper;
using System.Globalization;

/// <summary>
/// IPD Data Layer
/// </summary>
namespace Masters.DataAccessLayer
{
    /// <summary>
    /// The class has no fields. Each call builds its own parameter lists and goes through the
    /// static DatabaseHelper.ExecuteQuery, so an instance carries no state from one call to the
    /// next.
    /// </summary>
    public class DLIPD
    {
        /// <summary>
        /// Register IPD Patient
        /// </summary>
        public Int32 Add(BOIPDRegistration oBObj)
        {
            var queryName = "";
            BOIPD oBObj_Headsetting = new BOIPD();

            #region Fetch room head setting
            DataTableReader dataTableReader;
            ParameterList oSQLParameterList = new ParameterList();
            // Stays null when the lookup yields no rows. The room charge step later reads HeadID
            // and Head from it, so an empty lookup result ends in a NullReferenceException there,
            // before any write is sent.
            BOIPD oBOIPD_headsetting = null;
            try
            {
                queryName = "[IPD_GetHeadIDByRoom]";
                // The lookup names its head table "Room", while the charge row written later tags
                // itself with "R". The two literals are separate values and nothing in this class
                // compares them.
                oSQLParameterList.Add(new SQLParameter("@HeadTable", "Room"));
                dataTableReader = DatabaseHelper.ExecuteQuery.ExecuteReader(queryName, oSQLParameterList);
                // Each row replaces the previous object, so when several rows come back only the
                // last one's HeadSettingID and Head are used.
                while (dataTableReader.Read())
                {
                    oBOIPD_headsetting = new BOIPD();
                    // HeadSettingID goes through ToString before conversion, so a DBNull value
                    // becomes an empty string and Convert.ToInt32 throws FormatException.
                    oBOIPD_headsetting.HeadID = Convert.ToInt32(dataTableReader["HeadSettingID"].ToString());
                    oBOIPD_headsetting.Head = dataTableReader["Head"].ToString();

                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack trace intact. The
                // same pattern closes every try block in this class, so callers always see the
                // underlying database or parsing exception.
                throw;
            }
            #endregion
            // Queries are appended in a fixed order. Positions in this list are what the
            // PrimaryKeyQueryIndex values below refer to, so inserting or reordering a query
            // shifts every link that follows it.
            TransactionQueryList oSQLTransactionQueryList = new TransactionQueryList();
            TransactionQuery oSQLTransactionQuery;

            // Holds the list position of the query whose generated key a later query needs, and -1
            // means no link. It becomes 0 only when a new patient row is inserted. It is set to 1
            // before the charge and receipt queries, which both take the admission id from index
            // 1.
            int ReceiptIndex = -1;
            #region Patient
            try
            {
                oSQLTransactionQuery = new TransactionQuery();

                #region Create SQL Transaction Query Object

                // A positive PID marks an already registered patient, whose details are updated in
                // place. Zero or a negative value sends the patient through the insert procedure
                // first.
                if (oBObj.Patient.PID > 0)
                {
                    // The update path omits PRN, Dated, RTime and SessionID, matching the patient
                    // query in Update, so those registration details are never changed from here.
                    oSQLTransactionQuery.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                }
                else
                {
                    oSQLTransactionQuery.ProcedureName = "usp_TRANSACTIONS_InsertPatient";
                    // @PID is sent as 0 and declared a primary key, so the insert can hand the new
                    // patient id to the admission query that follows.
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", 0));
                    oSQLTransactionQuery.PrimaryKeyList.Add(new Key("@PID"));
                    // The patient insert will be the first query in the list, and the admission
                    // query uses this index to find the new PID.
                    ReceiptIndex = 0;
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PRN", oBObj.Patient.PRN));
                    // Dated, and DOB below, must be exact dd/MM/yyyy strings: two-digit day and
                    // month, slashes, and a four-digit year. A one-digit day or another separator
                    // throws FormatException, and null throws ArgumentNullException, before
                    // anything is sent to the database.
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Patient.Dated, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RTime", oBObj.Patient.RTime));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                }

                // From here on the parameters are the same for the insert and the update
                // procedure.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PInitial", oBObj.Patient.PInitial));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientName", oBObj.Patient.PatientName));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Sex", oBObj.Patient.Sex));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Patient.RegType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.Patient.AgeY));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.Patient.AgeM));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.Patient.AgeD));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@DOB", DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Mobile1", oBObj.Patient.Mobile1));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Address", oBObj.Patient.Address));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@StateID", oBObj.Patient.StateID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CityID", oBObj.Patient.CityID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AreaID", oBObj.Patient.AreaID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@EmailID", oBObj.Patient.EmailID));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Patient.PanelID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Patient.FileNo));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@G1Initial", oBObj.Patient.G1Initial));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@G1Name", oBObj.Patient.G1Name));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@G2Name", oBObj.Patient.G2Name));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Occupation", oBObj.Patient.Occupation));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ReligionId", oBObj.Patient.ReligionId));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Patient.IsLock));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                #endregion
                // The patient query always lands at list index 0, whichever branch ran.
                oSQLTransactionQueryList.Add(oSQLTransactionQuery);

            }
            catch (Exception)
            {
                throw;
            }

            #endregion

            #region IPD

            try
            {
                oSQLTransactionQuery = new TransactionQuery();
                #region Create SQL Transaction Query Object
                oSQLTransactionQuery.ProcedureName = "usp_TRANSACTIONS_InsertIPD";

                // The caller's IPDID is sent as the starting value. The parameter is also
                // registered below as this query's primary key, so the assigned id can be read
                // back from index 1 once the whole list has run.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDID", oBObj.IPD.IPDID));
                // BillTypeID comes from the receipt object even for unpaid admissions, so Receipt
                // must be non-null on every call.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDNo", oBObj.IPD.IPDNo));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDDate", DateTime.ParseExact(oBObj.IPD.IPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDTime", oBObj.IPD.IPDTime));
                // For an existing patient the known PID is sent directly. For a new one the value
                // is 0 plus a foreign key that maps this @PID to the @PID of the query at
                // PrimaryKeyQueryIndex. That index is 0, the patient insert.
                if (oBObj.Patient.PID > 0)
                {
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                }
                else
                {
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", 0));
                    oSQLTransactionQuery.ForeignKeyList.Add(new ForeignKey("@PID", "@PID"));
                    oSQLTransactionQuery.PrimaryKeyQueryIndex = ReceiptIndex;
                }
                // These age values come from oBObj.IPD, not oBObj.Patient. The two sets are passed
                // independently and may differ.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.IPD.AgeY));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.IPD.AgeM));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.IPD.AgeD));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorID", oBObj.IPD.DoctorID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ProID", oBObj.IPD.ProID));
                // Room details go out in two pairs, AdmitRoomNo/AdmitRoomID and RoomID/Room.
                // RoomID and Room are reused below as the charge line's HeadDetailID and
                // HeadDetail.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AdmitRoomNo", oBObj.IPD.AdmitRoomNo));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AdmitRoomID", oBObj.IPD.AdmitRoomID));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RoomID", oBObj.IPD.RoomID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Room", oBObj.IPD.Room));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CaseType", oBObj.IPD.CaseType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RefByID", oBObj.IPD.RefByID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.IPD.PanelID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Panel", oBObj.IPD.Panel));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CareName", oBObj.IPD.CareName));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CareContact", oBObj.IPD.CareContact));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CareAddress", oBObj.IPD.CareAddress));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientType", oBObj.IPD.PatientType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@FileNumber", oBObj.IPD.FileNumber));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientBillType", oBObj.IPD.PatientBillType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CareRelation", oBObj.IPD.CareRelation));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@MLCType", oBObj.IPD.MLCType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@MLCNo", oBObj.IPD.MLCNo));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AccidentPalace", oBObj.IPD.AccidentPalace));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PoliceStation", oBObj.IPD.PoliceStation));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Identification", oBObj.IPD.Identification));
                // RegCharges is written only at registration. Update does not pass it to
                // IPD_UpdateIPD.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RegCharges", oBObj.IPD.RegCharges));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@InsuranceCompany", oBObj.IPD.InsuranceCompany));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PolicyNo", oBObj.IPD.PolicyNo));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CardNo", oBObj.IPD.CardNo));
                // A null or empty ValidUpto is stored as database NULL. Any other text must parse
                // as dd/MM/yyyy, or FormatException is thrown.
                if (oBObj.IPD.ValidUpto == "" || oBObj.IPD.ValidUpto == null)
                {
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ValidUpto", DBNull.Value));
                }
                else
                {
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ValidUpto", DateTime.ParseExact(oBObj.IPD.ValidUpto, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                }
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CCNANo", oBObj.IPD.CCNANo));
                // IsPaid is stored on the admission and also decides below whether a receipt query
                // is appended.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IsPaid", oBObj.IPD.IsPaid));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                oSQLTransactionQuery.PrimaryKeyList.Add(new Key("@IPDID"));
                #endregion

                // The admission query sits at index 1. The return value and the foreign keys of
                // the charge and receipt queries depend on that position.
                oSQLTransactionQueryList.Add(oSQLTransactionQuery);

                #region Room Charges
                // From here ReceiptIndex points at the admission query, so both the charge line
                // and the receipt take @IPDID from it.
                ReceiptIndex = 1;
                oSQLTransactionQuery = new TransactionQuery();
                oSQLTransactionQuery.ProcedureName = "IPDBILL_InsertPatientCharges";
                // HeadID and Head come from the room head lookup at the start of the method, which
                // ties the charge line to that head setting.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@HeadID", oBOIPD_headsetting.HeadID));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Head", oBOIPD_headsetting.Head));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@HeadDetailID", oBObj.IPD.RoomID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@HeadDetail", oBObj.IPD.Room));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@HeadTable", "R"));

                // The charge reuses IPDDate and IPDTime, so it carries the admission's own date
                // and time rather than the receipt's.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.IPD.IPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Timed", oBObj.IPD.IPDTime));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));


                // @IPDID starts at 0. The foreign key maps it to the @IPDID of query 1, so the
                // charge row points at the admission inserted in the same call.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDID", 0));
                oSQLTransactionQuery.ForeignKeyList.Add(new ForeignKey("@IPDID", "@IPDID"));
                oSQLTransactionQuery.PrimaryKeyQueryIndex = ReceiptIndex;

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.IPD.PanelID));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Rate", oBObj.IPD.Rate));
                // One unit is billed at the room rate. Qty is 1, and Amt and NetPay both equal
                // Rate, so a Rate of 1500 gives Amt 1500 and NetPay 1500 with nothing deducted.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Qty", 1));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Amt", oBObj.IPD.Rate));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@NetPay", oBObj.IPD.Rate));
                // ModeType "IPD" and IsActive true are fixed for every charge that registration
                // creates.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ModeType", "IPD"));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IsActive", true));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                // The charge query is at index 2.
                oSQLTransactionQueryList.Add(oSQLTransactionQuery);
                #endregion

                #region Receipt

                // The receipt query is appended only for paid admissions. For unpaid ones the list
                // ends with the charge line and holds three queries instead of four.
                if (oBObj.IPD.IsPaid)
                {
                    oSQLTransactionQuery = new TransactionQuery();

                    oSQLTransactionQuery.ProcedureName = "usp_TRANSACTIONS_ReceiptInsertReceipt";

                    // @ReceiptID is declared this query's primary key further down, so the receipt
                    // id assigned by the database can be written back into this parameter.
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptID", oBObj.Receipt.ReceiptID));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@BillTypeID", oBObj.Receipt.BillTypeID));
                    // ReceiptKey and ReceiptNo are passed as the caller supplied them; nothing in
                    // this method generates them.
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptKey", oBObj.Receipt.ReceiptKey));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptNo", oBObj.Receipt.ReceiptNo));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@SlipNo", oBObj.Receipt.SlipNo));
                    // The receipt date must also be dd/MM/yyyy, while the receipt time is passed
                    // through as given.
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptDate", DateTime.ParseExact(oBObj.Receipt.ReceiptDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptTime", oBObj.Receipt.ReceiptTime));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ReceiptType", oBObj.Receipt.ReceiptType));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@EntryMode", oBObj.Receipt.EntryMode));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@DeptID", oBObj.Receipt.DeptID));
                    // @RegID is linked to the admission. The foreign key copies the @IPDID of
                    // query 1 into it, so the receipt records the new admission id as its
                    // registration reference.
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RegID", 0));
                    oSQLTransactionQuery.ForeignKeyList.Add(new ForeignKey("@RegID", "@IPDID"));
                    oSQLTransactionQuery.PrimaryKeyQueryIndex = ReceiptIndex;
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Paid", oBObj.Receipt.Paid));

                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PayMode", oBObj.Receipt.PayMode));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RefNo", oBObj.Receipt.RefNo));
                    // Only an empty RefDate is stored as NULL. Any other value, including null,
                    // goes to ParseExact, where null throws ArgumentNullException and malformed
                    // text throws FormatException.
                    if (oBObj.Receipt.RefDate == "")
                    {
                        oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RefDate ", DBNull.Value));
                    }
                    else
                    {
                        oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RefDate ", DateTime.ParseExact(oBObj.Receipt.RefDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                    }

                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RefAmount", oBObj.Receipt.RefAmount));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@BankId", oBObj.Receipt.BankId));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Branch", oBObj.Receipt.Branch));

                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Receipt.IsLock));
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                    oSQLTransactionQuery.PrimaryKeyList.Add(new Key("@ReceiptID"));
                    oSQLTransactionQueryList.Add(oSQLTransactionQuery);
                }

                #endregion

                // All queries run in list order in a single ExecuteNonQuery call. Each key mapping
                // above works only because its source query comes earlier in the list.
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(oSQLTransactionQueryList);
                Int32 PID = Convert.ToInt32(oSQLTransactionQueryList[0].SQLParameters.GetParameterByName("@PID").ParameterValue);
                // The admission id is read from the @IPDID parameter of query 1, which was
                // registered as that query's primary key, and becomes the method's result.
                Int32 ID = Convert.ToInt32(oSQLTransactionQueryList[1].SQLParameters.GetParameterByName("@IPDID").ParameterValue);
                try
                {
                    Int32 ReceiptID = Convert.ToInt32(oSQLTransactionQueryList[2].SQLParameters.GetParameterByName("@ReceiptID").ParameterValue);
                }
                catch { }


                return ID;

            }
            catch (Exception)
            {
                throw;
            }

            #endregion
        }

        /// <summary>
        /// Update Patient
        /// </summary>
        public Int32 Update(BOIPDRegistration oBObj)
        {
            TransactionQueryList oSQLTransactionQueryList = new TransactionQueryList();
            TransactionQuery oSQLTransactionQuery;
            int ReceiptIndex = -1;
            #region Patient
            try
            {
                oSQLTransactionQuery = new TransactionQuery();

                #region Create SQL Transaction Query Object
                // The patient is always sent to the update procedure here, with the same parameter
                // set as the update branch of Add.
                oSQLTransactionQuery.ProcedureName = "usp_TRANSACTIONS_UpdatePatient";
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PInitial", oBObj.Patient.PInitial));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientName", oBObj.Patient.PatientName));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Sex", oBObj.Patient.Sex));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RegType", oBObj.Patient.RegType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.Patient.AgeY));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.Patient.AgeM));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.Patient.AgeD));
                // DOB must be dd/MM/yyyy. Any other form throws before the update runs, so neither
                // query is executed.
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@DOB", DateTime.ParseExact(oBObj.Patient.DOB, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Mobile1", oBObj.Patient.Mobile1));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Mobile2", oBObj.Patient.Mobile2));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Address", oBObj.Patient.Address));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@StateID", oBObj.Patient.StateID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CityID", oBObj.Patient.CityID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AreaID", oBObj.Patient.AreaID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@EmailID", oBObj.Patient.EmailID));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.Patient.PanelID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@FileNo", oBObj.Patient.FileNo));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@G1Initial", oBObj.Patient.G1Initial));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@G1Name", oBObj.Patient.G1Name));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@G2Initial", oBObj.Patient.G2Initial));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@G2Name", oBObj.Patient.G2Name));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Occupation", oBObj.Patient.Occupation));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ReligionId", oBObj.Patient.ReligionId));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IsLock", oBObj.Patient.IsLock));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                #endregion

                oSQLTransactionQueryList.Add(oSQLTransactionQuery);

            }
            catch (Exception)
            {
                throw;
            }

            #endregion

            #region IPD
            try
            {
                oSQLTransactionQuery = new TransactionQuery();

                #region Create SQL Transaction Query Object

                oSQLTransactionQuery.ProcedureName = "IPD_UpdateIPD";
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDID", oBObj.IPD.IPDID));
                if (oBObj.Patient.PID > 0)
                {
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", oBObj.Patient.PID));
                }
                else
                {
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PID", 0));
                    oSQLTransactionQuery.ForeignKeyList.Add(new ForeignKey("@PID", "@PID"));
                    oSQLTransactionQuery.PrimaryKeyQueryIndex = ReceiptIndex;
                }
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeY", oBObj.IPD.AgeY));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeM", oBObj.IPD.AgeM));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AgeD", oBObj.IPD.AgeD));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorID", oBObj.IPD.DoctorID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ProID", oBObj.IPD.ProID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CaseType", oBObj.IPD.CaseType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@RefByID", oBObj.IPD.RefByID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PanelID", oBObj.IPD.PanelID));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Panel", oBObj.IPD.Panel));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));

                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CareName", oBObj.IPD.CareName));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CareContact", oBObj.IPD.CareContact));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CareAddress", oBObj.IPD.CareAddress));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientType", oBObj.IPD.PatientType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@FileNumber", oBObj.IPD.FileNumber));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PatientBillType", oBObj.IPD.PatientBillType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CareRelation", oBObj.IPD.CareRelation));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@MLCType", oBObj.IPD.MLCType));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@MLCNo", oBObj.IPD.MLCNo));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@AccidentPalace", oBObj.IPD.AccidentPalace));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PoliceStation", oBObj.IPD.PoliceStation));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@Identification", oBObj.IPD.Identification));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@InsuranceCompany", oBObj.IPD.InsuranceCompany));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@PolicyNo", oBObj.IPD.PolicyNo));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CardNo", oBObj.IPD.CardNo));
                // ValidUpto follows the same rule as in Add: null or empty becomes NULL, and other
                // text must be dd/MM/yyyy.
                if (oBObj.IPD.ValidUpto == "" || oBObj.IPD.ValidUpto == null)
                {
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ValidUpto", DBNull.Value));
                }
                else
                {
                    oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@ValidUpto", DateTime.ParseExact(oBObj.IPD.ValidUpto, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                }
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@CCNANo", oBObj.IPD.CCNANo));
                oSQLTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                #endregion

                // The list now holds two queries: the patient update at index 0 and the admission
                // update at index 1.
                oSQLTransactionQueryList.Add(oSQLTransactionQuery);

                ReceiptIndex = 1;

                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(oSQLTransactionQueryList);
                Int32 PID = Convert.ToInt32(oBObj.Patient.PID);
                // The returned id is the one the caller supplied, not a value produced by the
                // database.
                Int32 ID = Convert.ToInt32(oBObj.IPD.IPDID);
                return ID;

            }
            catch (Exception)
            {
                throw;
            }

            #endregion
        }

        /// <summary>
        /// Get Patient list by Fromdate, Todate & Sessionid
        /// </summary>
        public List<BOIPD> GetPList(string FDate, string TDate, Int32 SessionID)
        {
            var queryName = "";
            DataTableReader dataTableReader;
            List<BOIPD> List = new List<BOIPD>();
            BOIPD oBObj = null;
            try
            {
                queryName = "IPD_GetPatientList";
                ParameterList oSQLParameterList = new ParameterList();
                oSQLParameterList.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oSQLParameterList.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oSQLParameterList.Add(new SQLParameter("@SessionID", SessionID));
                dataTableReader = DatabaseHelper.ExecuteQuery.ExecuteReader(queryName, oSQLParameterList);
                while (dataTableReader.Read())
                {
                    oBObj = new BOIPD();
                    // PID is converted via ToString, so a NULL PID column throws FormatException
                    // and the whole call fails rather than skipping the row.
                    oBObj.PID = Convert.ToInt32(dataTableReader["PID"].ToString());
                    oBObj.PRN = dataTableReader["PRN"].ToString();
                    // Column names differ from property names: PInitial fills Initial, Patient
                    // fills Patient, G1Initial fills GInitial and G1Name fills Guardian. StateID,
                    // CityID and AreaID stay as text.
                    oBObj.Initial = dataTableReader["PInitial"].ToString();
                    oBObj.Patient = dataTableReader["Patient"].ToString();
                    oBObj.Mobile1 = dataTableReader["Mobile1"].ToString();
                    oBObj.Mobile2 = dataTableReader["Mobile2"].ToString();
                    oBObj.StateID = dataTableReader["StateID"].ToString();
                    oBObj.CityID = dataTableReader["CityID"].ToString();
                    oBObj.AreaID = dataTableReader["AreaID"].ToString();
                    oBObj.Occupation = dataTableReader["Occupation"].ToString();
                    oBObj.GInitial = dataTableReader["G1Initial"].ToString();
                    oBObj.Guardian = dataTableReader["G1Name"].ToString();
                    // AgeSex arrives as a single column from the procedure and is copied
                    // unchanged.
                    oBObj.AgeSex = dataTableReader["AgeSex"].ToString();
                    List.Add(oBObj);
                }
                dataTableReader.Close();
            }
            catch (Exception)
            {
                throw;
            }
            return List;
        }

        /// <summary>
        /// Get Patient By Patient ID
        /// </summary>

        public BOIPD GetPatientByPID(Int32 PID)
        {
            var queryName = "";
            DataTableReader dataTableReader;
            ParameterList oSQLParameterList = new ParameterList();
            BOIPD oBObj_IPD = new BOIPD();
            BOIPD oBOIPD = null;
            try
            {
                queryName = "IPD_GetPatientByUHID";
                oSQLParameterList.Add(new SQLParameter("@PID", PID));
                dataTableReader = DatabaseHelper.ExecuteQuery.ExecuteReader(queryName, oSQLParameterList);
                while (dataTableReader.Read())
                {
                    oBOIPD = new BOIPD();
                    oBOIPD.PID = Convert.ToInt32(dataTableReader["PID"].ToString());
                    oBOIPD.PRN = dataTableReader["PRN"].ToString();
                    oBOIPD.Initial = dataTableReader["PInitial"].ToString();
                    // The name column here is PatientName, whereas GetPList reads a column named
                    // Patient, so the two procedures return differently shaped rows.
                    oBOIPD.Patient = dataTableReader["PatientName"].ToString();
                    oBOIPD.Mobile1 = dataTableReader["Mobile1"].ToString();
                    oBOIPD.Mobile2 = dataTableReader["Mobile2"].ToString();
                    oBOIPD.StateID = dataTableReader["StateID"].ToString();
                    oBOIPD.CityID = dataTableReader["CityID"].ToString();
                    oBOIPD.AreaID = dataTableReader["AreaID"].ToString();
                    oBOIPD.Occupation = dataTableReader["Occupation"].ToString();
                    oBOIPD.GInitial = dataTableReader["G1Initial"].ToString();
                    oBOIPD.Guardian = dataTableReader["G1Name"].ToString();
                    // Age parts are parsed as integers through ToString, so a NULL age column
                    // throws FormatException.
                    oBOIPD.AgeY = Convert.ToInt32(dataTableReader["AgeY"].ToString());
                    oBOIPD.AgeM = Convert.ToInt32(dataTableReader["AgeM"].ToString());
                    oBOIPD.AgeD = Convert.ToInt32(dataTableReader["AgeD"].ToString());
                    // DOB comes back as dd/MM/yyyy text, the same form Add and Update parse. A
                    // NULL DOB throws InvalidCastException.
                    oBOIPD.DOB = System.Convert.ToDateTime(dataTableReader["DOB"]).ToString("dd/MM/yyyy");
                    oBOIPD.Sex = dataTableReader["Sex"].ToString();
                }
                return oBOIPD;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Get Receipt Key & Running Receipt No
        /// </summary>
        public DataTable GetReceiptNo_Key(Int32 BillTypeID, Int32 SessionID, DateTime RDate)
        {
            DataTable dataTable;
            ParameterList oSQLParameterList = new ParameterList();
            try
            {
                string query = "usp_TRANSACTIONS_GetReceiptNo";
                oSQLParameterList.Add(new SQLParameter("@BillTypeID", BillTypeID));
                oSQLParameterList.Add(new SQLParameter("@SessionID", SessionID));
                oSQLParameterList.Add(new SQLParameter("@RDate", RDate));
                oSQLParameterList.Add(new SQLParameter("@ReceiptFor", "IPDReceipt"));
                dataTable = DatabaseHelper.ExecuteQuery.ExecuteDataTable(query, oSQLParameterList);
                return dataTable;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists admissions in a date range for one session, with both dates in dd/MM/yyyy. Each
        /// BOIPD has only its id, number, date, PRN, patient name, first mobile and DoctorID set.
        /// An empty result gives an empty list.
        /// </summary>
        public List<BOIPD> GetObjectList(string FDate, string TDate, Int32 SessionID)
        {
            var queryName = "";
            DataTableReader dataTableReader;
            List<BOIPD> List = new List<BOIPD>();
            BOIPD oBObj = null;
            try
            {
                queryName = "IPD_GetIPDList";
                ParameterList oSQLParameterList = new ParameterList();
                oSQLParameterList.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oSQLParameterList.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                oSQLParameterList.Add(new SQLParameter("@SessionID", SessionID));
                dataTableReader = DatabaseHelper.ExecuteQuery.ExecuteReader(queryName, oSQLParameterList);
                while (dataTableReader.Read())
                {
                    oBObj = new BOIPD();
                    // IPDID is converted from the column object directly, so a NULL throws
                    // InvalidCastException. DoctorID goes through ToString, so a NULL there throws
                    // FormatException instead.
                    oBObj.IPDID = Convert.ToInt32(dataTableReader["IPDID"]);
                    oBObj.IPDNo = dataTableReader["IPDNo"].ToString();
                    // IPDDate is reformatted to dd/MM/yyyy, so the day and month always have two
                    // digits.
                    oBObj.IPDDate = System.Convert.ToDateTime(dataTableReader["IPDDate"]).ToString("dd/MM/yyyy");
                    oBObj.PRN = dataTableReader["PRN"].ToString();
                    oBObj.Patient = dataTableReader["PatientName"].ToString();
                    oBObj.Mobile1 = dataTableReader["Mobile1"].ToString();
                    oBObj.DoctorID = Convert.ToInt32(dataTableReader["DoctorID"].ToString());
                    List.Add(oBObj);
                }
                dataTableReader.Close();
                return List;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Loads one admission with its patient and, for paid admissions, its receipt. The data set
        /// is read by position: table 0 is the admission, table 1 the patient, table 2 the receipt.
        /// Only row 0 of each table is used. When table 0 is empty, the object comes back as
        /// constructed, with nothing filled from the database.
        /// </summary>
        public BOIPDRegistration GetObject(Int32 IPDID)
        {
            var queryName = "";
            DataSet ds;
            BOIPDRegistration list = new BOIPDRegistration();
            ParameterList oSQLParameterList = new ParameterList();
            try
            {
                queryName = "IPD_GetIPDByID";
                oSQLParameterList.Add(new SQLParameter("@IPDID", IPDID));
                ds = DatabaseHelper.ExecuteQuery.ExecuteDataSet(queryName, oSQLParameterList);
                // Only the admission table's row count is checked. Table 1 must then have a row,
                // or Rows[0] throws IndexOutOfRangeException.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    list.IPD = new BOIPD();
                    list.IPD.IPDID = Convert.ToInt32(ds.Tables[0].Rows[0]["IPDID"]);
                    list.IPD.IPDNo = ds.Tables[0].Rows[0]["IPDNo"].ToString();
                    list.IPD.IPDDate = System.Convert.ToDateTime(ds.Tables[0].Rows[0]["IPDDate"]).ToString("dd/MM/yyyy");
                    // "HH" is a 24-hour clock, so 14:30 comes back as "14:30".
                    list.IPD.IPDTime = System.Convert.ToDateTime(ds.Tables[0].Rows[0]["IPDTime"]).ToString("HH:mm");
                    list.IPD.PID = Convert.ToInt32(ds.Tables[0].Rows[0]["PID"]);
                    list.IPD.AgeY = Convert.ToInt32(ds.Tables[0].Rows[0]["AgeY"]);
                    list.IPD.AgeM = Convert.ToInt32(ds.Tables[0].Rows[0]["AgeM"]);
                    list.IPD.AgeD = Convert.ToInt32(ds.Tables[0].Rows[0]["AgeD"]);
                    list.IPD.DoctorID = Convert.ToInt32(ds.Tables[0].Rows[0]["DoctorID"]);
                    list.IPD.ProID = Convert.ToInt32(ds.Tables[0].Rows[0]["ProID"]);
                    list.IPD.RefByID = Convert.ToInt32(ds.Tables[0].Rows[0]["RefByID"]);
                    list.IPD.IsPaid = System.Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPaid"]);

                    // Room text and AdmitRoomID are loaded, but RoomID, AdmitRoomNo, Rate and
                    // Panel are not read back by this method.
                    list.IPD.Room = ds.Tables[0].Rows[0]["Room"].ToString();
                    list.IPD.AdmitRoomID = Convert.ToInt32(ds.Tables[0].Rows[0]["AdmitRoomID"]);
                    // CaseType, CareRelation and PoliceStation are converted to integers. A NULL
                    // in any of them throws InvalidCastException.
                    list.IPD.CaseType = Convert.ToInt32(ds.Tables[0].Rows[0]["CaseType"]);
                    list.IPD.PanelID = Convert.ToInt32(ds.Tables[0].Rows[0]["PanelID"]);
                    list.IPD.CareName = ds.Tables[0].Rows[0]["CareName"].ToString();
                    list.IPD.CareContact = ds.Tables[0].Rows[0]["CareContact"].ToString();
                    list.IPD.CareAddress = ds.Tables[0].Rows[0]["CareAddress"].ToString();
                    list.IPD.CareRelation = Convert.ToInt32(ds.Tables[0].Rows[0]["CareRelation"]);
                    list.IPD.MLCType = ds.Tables[0].Rows[0]["MLCType"].ToString();
                    list.IPD.MLCNo = ds.Tables[0].Rows[0]["MLCNo"].ToString();
                    list.IPD.AccidentPalace = ds.Tables[0].Rows[0]["AccidentPalace"].ToString();
                    list.IPD.PoliceStation = Convert.ToInt32(ds.Tables[0].Rows[0]["PoliceStation"]);
                    list.IPD.Identification = ds.Tables[0].Rows[0]["Identification"].ToString();
                    // RegCharges is read as a 64-bit integer. Convert.ToInt64 rounds a fractional
                    // value to the nearest even number, so 250.5 becomes 250 and 251.5 becomes
                    // 252.
                    list.IPD.RegCharges = Convert.ToInt64(ds.Tables[0].Rows[0]["RegCharges"]);

                    list.IPD.FileNumber = ds.Tables[0].Rows[0]["FileNumber"].ToString();
                    list.IPD.PatientType = ds.Tables[0].Rows[0]["PatientType"].ToString();

                    list.IPD.InsuranceCompany = ds.Tables[0].Rows[0]["InsuranceCompany"].ToString();
                    list.IPD.PolicyNo = ds.Tables[0].Rows[0]["PolicyNo"].ToString();
                    list.IPD.CardNo = ds.Tables[0].Rows[0]["CardNo"].ToString();
                    // ValidUpto is copied with plain ToString rather than formatted as dd/MM/yyyy.
                    // A date value therefore comes out in the current culture's default format,
                    // and a NULL as an empty string.
                    list.IPD.ValidUpto = ds.Tables[0].Rows[0]["ValidUpto"].ToString();
                    list.IPD.CCNANo = ds.Tables[0].Rows[0]["CCNANo"].ToString();
                    list.IPD.PatientBillType = ds.Tables[0].Rows[0]["PatientBillType"].ToString();

                    // Patient fields come from row 0 of table 1. Ages, AreaID, PanelID and
                    // ReligionId stay as strings on BOPatient, while StateID and CityID are
                    // converted to integers.
                    list.Patient = new BOPatient();
                    list.Patient.PID = Convert.ToInt32(ds.Tables[1].Rows[0]["PID"]);

                    list.Patient.RTime = System.Convert.ToDateTime(ds.Tables[1].Rows[0]["RTime"]).ToString("HH:mm");
                    // Dated, and DOB below, are turned back into the dd/MM/yyyy form that the
                    // write methods parse.
                    list.Patient.Dated = System.Convert.ToDateTime(ds.Tables[1].Rows[0]["Dated"]).ToString("dd/MM/yyyy");
                    list.Patient.PRN = ds.Tables[1].Rows[0]["PRN"].ToString();
                    list.Patient.PInitial = ds.Tables[1].Rows[0]["PInitial"].ToString();
                    list.Patient.PatientName = ds.Tables[1].Rows[0]["PatientName"].ToString();
                    list.Patient.Sex = ds.Tables[1].Rows[0]["Sex"].ToString();
                    list.Patient.RegType = ds.Tables[1].Rows[0]["RegType"].ToString();
                    list.Patient.AgeY = ds.Tables[1].Rows[0]["AgeY"].ToString();
                    list.Patient.AgeM = ds.Tables[1].Rows[0]["AgeM"].ToString();
                    list.Patient.AgeD = ds.Tables[1].Rows[0]["AgeD"].ToString();
                    list.Patient.DOB = System.Convert.ToDateTime(ds.Tables[1].Rows[0]["DOB"]).ToString("dd/MM/yyyy");
                    list.Patient.Mobile1 = ds.Tables[1].Rows[0]["Mobile1"].ToString();
                    list.Patient.Mobile2 = ds.Tables[1].Rows[0]["Mobile2"].ToString();
                    list.Patient.Address = ds.Tables[1].Rows[0]["Address"].ToString();
                    list.Patient.StateID = Convert.ToInt32(ds.Tables[1].Rows[0]["StateID"]);
                    list.Patient.CityID = Convert.ToInt32(ds.Tables[1].Rows[0]["CityID"]);
                    list.Patient.AreaID = ds.Tables[1].Rows[0]["AreaID"].ToString();
                    list.Patient.EmailID = ds.Tables[1].Rows[0]["EmailID"].ToString();

                    list.Patient.PanelID = ds.Tables[1].Rows[0]["PanelID"].ToString();
                    list.Patient.FileNo = ds.Tables[1].Rows[0]["FileNo"].ToString();
                    list.Patient.G1Initial = ds.Tables[1].Rows[0]["G1Initial"].ToString();
                    list.Patient.G1Name = ds.Tables[1].Rows[0]["G1Name"].ToString();
                    list.Patient.G2Initial = ds.Tables[1].Rows[0]["G2Initial"].ToString();
                    list.Patient.G2Name = ds.Tables[1].Rows[0]["G2Name"].ToString();
                    list.Patient.Occupation = ds.Tables[1].Rows[0]["Occupation"].ToString();
                    list.Patient.ReligionId = ds.Tables[1].Rows[0]["ReligionId"].ToString();
                    // IsLock and IsDeleted go through Convert.ToBoolean, which accepts bit and
                    // boolean values. A NULL throws InvalidCastException.
                    list.Patient.IsLock = Convert.ToBoolean(ds.Tables[1].Rows[0]["IsLock"]);
                    list.Patient.IsDeleted = Convert.ToBoolean(ds.Tables[1].Rows[0]["IsDeleted"]);

                    // A receipt object is created only for paid admissions. For unpaid ones,
                    // Receipt keeps whatever the BOIPDRegistration constructor gave it.
                    if (list.IPD.IsPaid)
                    {
                        list.Receipt = new BOReceipt();
                        // If the admission is paid but table 2 is empty, Receipt is a new
                        // BOReceipt with default values rather than null.
                        if (ds.Tables[2].Rows.Count > 0)
                        {
                            list.Receipt.ReceiptID = System.Convert.ToInt32(ds.Tables[2].Rows[0]["ReceiptID"]);
                            list.Receipt.BillTypeID = System.Convert.ToInt32(ds.Tables[2].Rows[0]["BillTypeID"]);
                            list.Receipt.ReceiptKey = System.Convert.ToInt32(ds.Tables[2].Rows[0]["ReceiptKey"]);
                            list.Receipt.ReceiptNo = ds.Tables[2].Rows[0]["ReceiptNo"].ToString();
                            list.Receipt.ReceiptDate = System.Convert.ToDateTime(ds.Tables[2].Rows[0]["ReceiptDate"]).ToString("dd/MM/yyyy");
                            list.Receipt.ReceiptTime = System.Convert.ToDateTime(ds.Tables[2].Rows[0]["ReceiptTime"]).ToString("HH:mm");
                            list.Receipt.ReceiptType = ds.Tables[2].Rows[0]["ReceiptType"].ToString();
                            list.Receipt.EntryMode = ds.Tables[2].Rows[0]["EntryMode"].ToString();
                            list.Receipt.DeptID = Convert.ToInt32(ds.Tables[2].Rows[0]["DeptID"]);
                            list.Receipt.RegID = Convert.ToInt32(ds.Tables[2].Rows[0]["RegID"]);
                            // Payable, Paid and Balance are read as stored. Nothing here
                            // recomputes Balance from the other two.
                            list.Receipt.Payable = Convert.ToDouble(ds.Tables[2].Rows[0]["Payable"]);
                            list.Receipt.Paid = Convert.ToDouble(ds.Tables[2].Rows[0]["Paid"]);
                            list.Receipt.Balance = Convert.ToDouble(ds.Tables[2].Rows[0]["Balance"]);
                            list.Receipt.PayMode = ds.Tables[2].Rows[0]["PayMode"].ToString();
                            list.Receipt.RefNo = ds.Tables[2].Rows[0]["RefNo"].ToString();
                            // RefDate is the only receipt date checked for NULL. A NULL becomes an
                            // empty string, which is the value Add treats as having no reference
                            // date.
                            list.Receipt.RefDate = ds.Tables[2].Rows[0]["RefDate"] == DBNull.Value ? "" : Convert.ToDateTime(ds.Tables[2].Rows[0]["RefDate"]).ToString("dd/MM/yyyy");
                            list.Receipt.RefAmount = Convert.ToDouble(ds.Tables[2].Rows[0]["RefAmount"]);
                            list.Receipt.BankId = Convert.ToInt32(ds.Tables[2].Rows[0]["BankId"]);
                            list.Receipt.Branch = ds.Tables[2].Rows[0]["Branch"].ToString();
                            list.Receipt.IsLock = Convert.ToBoolean(ds.Tables[2].Rows[0]["IsLock"]);
                            list.Receipt.IsDeleted = Convert.ToBoolean(ds.Tables[2].Rows[0]["IsDeleted"]);
                        }
                    }

                }
                return list;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends an admission id, a remark and the acting login to IPD_CancelIPD. Nothing is
        /// returned, and the third ExecuteNonQuery argument is passed as 0.
        /// </summary>
        public void CancelIPD(Int32 IPDID, string CancelRemark, Int32 LoginID)
        {
            var queryName = "";
            ParameterList oSQLParameterList = new ParameterList();
            try
            {
                queryName = "IPD_CancelIPD";
                oSQLParameterList.Add(new SQLParameter("@IPDID", IPDID));
                oSQLParameterList.Add(new SQLParameter("@CancelRemark", CancelRemark));
                oSQLParameterList.Add(new SQLParameter("@LoginID", LoginID));

                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(queryName, oSQLParameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends only the insurance and billing fields of an admission to IPD_UpdateTPA. Unlike Add
        /// and Update, ValidUpto is passed as the raw string, with no dd/MM/yyyy parsing and no
        /// empty-to-NULL conversion.
        /// </summary>
        public void UpdateTPA(BOIPD oBObj)
        {
            var queryName = "";
            ParameterList oSQLParameterList = new ParameterList();
            try
            {
                queryName = "IPD_UpdateTPA";

                oSQLParameterList.Add(new SQLParameter("@IPDID", oBObj.IPDID));
                oSQLParameterList.Add(new SQLParameter("@InsuranceCompany", oBObj.InsuranceCompany));
                oSQLParameterList.Add(new SQLParameter("@PolicyNo", oBObj.PolicyNo));
                oSQLParameterList.Add(new SQLParameter("@CardNo", oBObj.CardNo));
                oSQLParameterList.Add(new SQLParameter("@ValidUpto", oBObj.ValidUpto));
                oSQLParameterList.Add(new SQLParameter("@CCNANo", oBObj.CCNANo));
                oSQLParameterList.Add(new SQLParameter("@FileNumber", oBObj.FileNumber));
                oSQLParameterList.Add(new SQLParameter("@PatientBillType", oBObj.PatientBillType));
                oSQLParameterList.Add(new SQLParameter("@PanelID", oBObj.PanelID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(queryName, oSQLParameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Looks up a receipt id for the given id through IPD_GetIPDReceiptID. The last row read
        /// wins, and 0 is returned when there are no rows.
        /// </summary>
        public Int32 GetIPDReceiptID(Int32 ID)
        {
            var queryName = "";
            DataTableReader iReader;
            Int32 ReceiptID = 0;
            try
            {
                queryName = "IPD_GetIPDReceiptID";
                ParameterList oSQLParameterList = new ParameterList();
                oSQLParameterList.Add(new SQLParameter("@ID", ID));
                iReader = DatabaseHelper.ExecuteQuery.ExecuteReader(queryName, oSQLParameterList);
                while (iReader.Read())
                {
                    // Column 0 is read by position, so the procedure's first column must hold the
                    // id. A NULL there throws InvalidCastException.
                    ReceiptID = Convert.ToInt32(iReader[0]);
                }
                iReader.Close();
                return ReceiptID;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
