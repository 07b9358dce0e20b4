/*
 * Reads and writes a doctor's scheduling and charge settings through stored procedures run by
 * ExecuteQuery. GetObject assembles the full view. It reads the doctor row first. Depending on the
 * OPD and IPD charge types it just read, it then pulls shift rows and ward rows, and it always
 * pulls the share row. Update takes that same shape back and turns it into an ordered list of
 * procedure calls: the doctor row first, then each child table cleared and refilled. The class
 * holds no fields, so nothing is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Masters.BusinessObjects;
using Database;
using Database.Common;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Data access for doctor schedules. Every method builds its own parameter list and reader, and
    /// each catch block rethrows the exception unchanged with its original stack trace.
    /// </summary>
    public class DLDoctorSchedule
    {
        /// <summary>
        /// Returns the doctor's basic profile fields, or null when the procedure yields no rows. A
        /// fresh BODoctor is made for every row read, so if several rows come back only the last
        /// one is returned.
        /// </summary>
        public BODoctor GetDocDetailsById(int ID)
        {
            String sqlCommand = "";
            ParameterList objColPara = new ParameterList();
            DataTableReader objSqlDataReader;
            BODoctor objBODoctor = null;
            try
            {
                sqlCommand = "usp_MASTERS_GetDocDetailsById";

                objColPara.Add(new SQLParameter("@ID", ID));
                objSqlDataReader = ExecuteQuery.ExecuteReader(sqlCommand, objColPara);

                while (objSqlDataReader.Read())
                {
                    objBODoctor = new BODoctor();

                    objBODoctor.Degree = objSqlDataReader["Degree"].ToString();
                    // IsHOD is converted from its text form, so the column must render as True or
                    // False in any case. An empty string from a database null throws
                    // FormatException.
                    objBODoctor.IsHOD = Convert.ToBoolean(objSqlDataReader["IsHOD"].ToString());
                    objBODoctor.Speciality = objSqlDataReader["Speciality"].ToString();
                    objBODoctor.Designation = objSqlDataReader["Designation"].ToString();
                    objBODoctor.DoctorType= objSqlDataReader["DoctorType"].ToString();
                }
                // A null result is how the caller learns that no doctor row matched the ID.
                return objBODoctor;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the full schedule for one doctor from the same procedure GetDocDetailsById uses,
        /// and also reads the charge, visit, card, room and shift columns. The object is created
        /// before the loop, so with no rows it comes back with default values rather than null.
        /// With several rows, the last row's values win.
        /// </summary>
        public BODoctorSchedule GetObject(Int32 ID)
        {
            String sqlCommand = "";
            ParameterList objColPara = new ParameterList();
            DataTableReader objSqlDataReader;
            BODoctorSchedule objScheduleDoctor = new BODoctorSchedule();

            try
            {
                sqlCommand = "usp_MASTERS_GetDocDetailsById";

                objColPara.Add(new SQLParameter("@ID", ID));
                objSqlDataReader = ExecuteQuery.ExecuteReader(sqlCommand, objColPara);

                while (objSqlDataReader.Read())
                {
                    objScheduleDoctor.Degree = objSqlDataReader["Degree"].ToString();
                    objScheduleDoctor.IsHOD =Convert.ToBoolean( objSqlDataReader["IsHOD"].ToString());
                    objScheduleDoctor.ProID = Convert.ToInt32(objSqlDataReader["ProID"].ToString());
                    objScheduleDoctor.Speciality = objSqlDataReader["Speciality"].ToString();
                    objScheduleDoctor.Designation = objSqlDataReader["Designation"].ToString();
                    objScheduleDoctor.DoctorType = objSqlDataReader["DoctorType"].ToString();


                    objScheduleDoctor.OPDChargeType = objSqlDataReader["OPDChargeType"].ToString();
                    objScheduleDoctor.IPDChargeType = objSqlDataReader["IPDChargeType"].ToString();
                    // The numeric and flag columns from here on go to Convert as raw values. A
                    // database null in any of them throws InvalidCastException, so the procedure
                    // must return a value in each one.
                    objScheduleDoctor.OPDNormal = Convert.ToDouble(objSqlDataReader["OPDNormal"]);
                    objScheduleDoctor.OPDEmergency = Convert.ToDouble(objSqlDataReader["OPDEmergency"]);
                    objScheduleDoctor.OPDNight = Convert.ToDouble(objSqlDataReader["OPDNight"]);
                    objScheduleDoctor.ValidityDays = Convert.ToInt32(objSqlDataReader["ValidityDays"]);
                    objScheduleDoctor.NoVisit = Convert.ToInt32(objSqlDataReader["NoVisit"]);
                    objScheduleDoctor.CardDay = Convert.ToInt32(objSqlDataReader["CardDay"]);
                    objScheduleDoctor.CardVisit = Convert.ToInt32(objSqlDataReader["CardVisit"]);
                    objScheduleDoctor.OPDRoomId = Convert.ToInt32(objSqlDataReader["OPDRoomId"]);
                    objScheduleDoctor.OPDLimit = Convert.ToInt32(objSqlDataReader["OPDLimit"]);
                    objScheduleDoctor.ShiftNo = Convert.ToInt32(objSqlDataReader["ShiftNo"]);
                    objScheduleDoctor.IPDNormal = Convert.ToDouble(objSqlDataReader["IPDNormal"]);
                    objScheduleDoctor.IPDEmergency = Convert.ToDouble(objSqlDataReader["IPDEmergency"]);
                    objScheduleDoctor.IPDNight = Convert.ToDouble(objSqlDataReader["IPDNight"]);
                    objScheduleDoctor.IPDShowOnBill = Convert.ToBoolean(objSqlDataReader["IPDShowOnBill"]);
                   
                    
                }
                // Shift rows load only when the OPD charge type is exactly Shift, and the
                // comparison is ordinal and case-sensitive. The child lookups run after the loop,
                // each opening its own reader, and they use the ID argument rather than a value
                // read from the row.
                if (objScheduleDoctor.OPDChargeType == "Shift")
                {
                    objScheduleDoctor.BODoctorShiftt = GetShiftDetailsByDoctorId(ID);
                }
                // Ward rows likewise load only for the exact text By Ward. For any other charge
                // type, BODoctorIPDD keeps whatever the BODoctorSchedule constructor gave it.
                if (objScheduleDoctor.IPDChargeType == "By Ward")
                {
                    objScheduleDoctor.BODoctorIPDD = GetIPDDetailsByDoctorId(ID);
                }
                // The share record is fetched for every charge type, and GetShareDetailsByDoctorId
                // never returns null, so BODoctorSharee is always set when this method returns.
                objScheduleDoctor.BODoctorSharee = GetShareDetailsByDoctorId(ID);
                
                return objScheduleDoctor;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Saves a whole schedule by queuing procedure calls into one TransactionQueryList and
        /// sending them in a single ExecuteNonQuery call. Each child table is cleared for the
        /// doctor before its rows are inserted, so the saved rows replace the old ones instead of
        /// adding to them. Moving a delete after its inserts would wipe the new rows.
        /// BODoctorShiftt, BODoctorIPDD and BODoctorSharee must all be non-null, because their
        /// members are read without checks.
        /// </summary>
        public int Update(BODoctorSchedule oBDoctorSchedule)
        {
            TransactionQueryList objLstTransactionQuery = new TransactionQueryList();
            try
            {
                TransactionQuery objTransactionQuery = new TransactionQuery();

                // The master row is keyed by DoctorId passed as @ID, the same parameter name
                // GetObject reads with.
                objTransactionQuery.ProcedureName = "usp_MASTERS_UpdateDoctorBySchedule";
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@ID", oBDoctorSchedule.DoctorId));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@ProID", oBDoctorSchedule.ProID));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IsOPD", oBDoctorSchedule.IsOPD));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IsIPD", oBDoctorSchedule.IsIPD));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IsService", oBDoctorSchedule.IsService));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IsOT", oBDoctorSchedule.IsOT));

                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDChargeType", oBDoctorSchedule.OPDChargeType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDChargeType", oBDoctorSchedule.IPDChargeType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDNormal", oBDoctorSchedule.OPDNormal));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDEmergency", oBDoctorSchedule.OPDEmergency));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDNight", oBDoctorSchedule.OPDNight));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@ValidityDays", oBDoctorSchedule.ValidityDays));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@NoVisit", oBDoctorSchedule.NoVisit));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@CardDay", oBDoctorSchedule.CardDay));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@CardVisit", oBDoctorSchedule.CardVisit));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDRoomId", oBDoctorSchedule.OPDRoomId));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDLimit", oBDoctorSchedule.OPDLimit));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@ShiftNo", oBDoctorSchedule.ShiftNo));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDNormal", oBDoctorSchedule.IPDNormal));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDEmergency", oBDoctorSchedule.IPDEmergency));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDNight", oBDoctorSchedule.IPDNight));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDShowOnBill", oBDoctorSchedule.IPDShowOnBill));

                objTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginID", oBDoctorSchedule.LoginID));
                objLstTransactionQuery.Add(objTransactionQuery);


                //Delete Shift
                objTransactionQuery = new TransactionQuery();
                // This delete is queued even when BODoctorShiftt is empty, so saving an empty list
                // leaves the doctor with no shift rows. The ward rows below behave the same way.
                objTransactionQuery.ProcedureName = "usp_MASTERS_DeleteDoctorShift";
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorId", oBDoctorSchedule.DoctorId));
                objLstTransactionQuery.Add(objTransactionQuery);

                // One insert is queued per shift entry. Example: with 2 shifts and 3 ward rows,
                // the list holds 1 update, then 1 delete plus 2 inserts, then 1 delete plus 3
                // inserts, then 1 delete plus 1 share insert, which is 10 calls in all.
                for (int i = 0; i < oBDoctorSchedule.BODoctorShiftt.Count; i++)
                {
                    objTransactionQuery = new TransactionQuery();
                    objTransactionQuery.ProcedureName = "usp_MASTERS_InsertDoctorShift";
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorId", oBDoctorSchedule.DoctorId));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@ShiftId", oBDoctorSchedule.BODoctorShiftt[i].ShiftId));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@DayId", oBDoctorSchedule.BODoctorShiftt[i].DayId));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@IsDayOff", oBDoctorSchedule.BODoctorShiftt[i].IsDayOff));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@ShiftFrom", oBDoctorSchedule.BODoctorShiftt[i].ShiftFrom));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@ShiftTo", oBDoctorSchedule.BODoctorShiftt[i].ShiftTo));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@ShiftCharges", oBDoctorSchedule.BODoctorShiftt[i].ShiftCharges));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginId", oBDoctorSchedule.LoginID));
                    objLstTransactionQuery.Add(objTransactionQuery);


                }

                //Delete IPD

                objTransactionQuery = new TransactionQuery();
                objTransactionQuery.ProcedureName = "usp_MASTERS_DeleteDoctorIPD";
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorId", oBDoctorSchedule.DoctorId));
                objLstTransactionQuery.Add(objTransactionQuery);


                for (int i = 0; i < oBDoctorSchedule.BODoctorIPDD.Count; i++)
                {
                    objTransactionQuery = new TransactionQuery();
                    // Only the ward id, visit charge and share fields are written. The IPDId,
                    // WardName and WardCharges values that GetIPDDetailsByDoctorId reads are not
                    // sent back.
                    objTransactionQuery.ProcedureName = "usp_MASTERS_InsertDoctorIPD";
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorId", oBDoctorSchedule.DoctorId));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@WardId", oBDoctorSchedule.BODoctorIPDD[i].WardId));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@DrVisitCharge", oBDoctorSchedule.BODoctorIPDD[i].DrVisitCharge));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@DrShare", oBDoctorSchedule.BODoctorIPDD[i].DrShare));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@DrShareType", oBDoctorSchedule.BODoctorIPDD[i].DrShareType));
                    objTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginId", oBDoctorSchedule.LoginID));
                    objLstTransactionQuery.Add(objTransactionQuery);

                }


                //Delete SHARE
                objTransactionQuery = new TransactionQuery();
                objTransactionQuery.ProcedureName = "usp_MASTERS_DeleteDoctorShare";
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorId", oBDoctorSchedule.DoctorId));
                objLstTransactionQuery.Add(objTransactionQuery);
                // The share is a single record, so exactly one insert follows its delete whatever
                // the charge types are.
                objTransactionQuery = new TransactionQuery();
                objTransactionQuery.ProcedureName = "usp_MASTERS_InsertDoctorShare";
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@DoctorId", oBDoctorSchedule.DoctorId));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDShareType", oBDoctorSchedule.BODoctorSharee.OPDShareType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDShare", oBDoctorSchedule.BODoctorSharee.OPDShare));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDExtraType", oBDoctorSchedule.BODoctorSharee.OPDExtraType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OPDExtra", oBDoctorSchedule.BODoctorSharee.OPDExtra));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDShareType", oBDoctorSchedule.BODoctorSharee.IPDShareType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDShare", oBDoctorSchedule.BODoctorSharee.IPDShare));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDExtraType", oBDoctorSchedule.BODoctorSharee.IPDExtraType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@IPDExtra", oBDoctorSchedule.BODoctorSharee.IPDExtra));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@SrvcShareType", oBDoctorSchedule.BODoctorSharee.SrvcShareType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@SrvcShare", oBDoctorSchedule.BODoctorSharee.SrvcShare));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@SrvcExtraType", oBDoctorSchedule.BODoctorSharee.SrvcExtraType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@SrvcExtra", oBDoctorSchedule.BODoctorSharee.SrvcExtra));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OTShareType", oBDoctorSchedule.BODoctorSharee.OTShareType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OTShare", oBDoctorSchedule.BODoctorSharee.OTShare));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OTExtraType", oBDoctorSchedule.BODoctorSharee.OTExtraType));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@OTExtra", oBDoctorSchedule.BODoctorSharee.OTExtra));
                objTransactionQuery.SQLParameters.Add(new SQLParameter("@LoginId", oBDoctorSchedule.LoginID));
                objLstTransactionQuery.Add(objTransactionQuery);
               


                // Nothing reaches the database until this call. If building the list throws
                // earlier, for example on a null child collection, no procedure has run.
                ExecuteQuery.ExecuteNonQuery(objLstTransactionQuery);
                // Returns the doctor id that was passed in, not a count of affected rows.
                return oBDoctorSchedule.DoctorId;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists a doctor's shift entries, one per returned row in reader order. With no rows the
        /// list is empty, never null. Shift times are kept as the text the columns render to,
        /// without parsing.
        /// </summary>
        public List<BODoctorShift> GetShiftDetailsByDoctorId(Int32 DoctorId)
       {
            String sqlCommand = "";
            ParameterList objColPara = new ParameterList();
            DataTableReader objSqlDataReader;
            List<BODoctorShift> objShift = new List<BODoctorShift>();
            BODoctorShift objBODoctorShiftt = null;
            try
            {
                sqlCommand = "usp_MASTERS_GetShiftDetailsByDoctorId";

                objColPara.Add(new SQLParameter("@DoctorId", DoctorId));
                objSqlDataReader = ExecuteQuery.ExecuteReader(sqlCommand, objColPara);

                while (objSqlDataReader.Read())
                {
                    objBODoctorShiftt = new BODoctorShift();
                    // A database null in ShiftId, DayId, IsDayOff or ShiftCharges throws
                    // InvalidCastException here. The two text columns turn a null into an empty
                    // string.
                    objBODoctorShiftt.ShiftId = Convert.ToInt32(objSqlDataReader["ShiftId"]);

                    objBODoctorShiftt.DayId = Convert.ToInt32(objSqlDataReader["DayId"]);
                    objBODoctorShiftt.IsDayOff = Convert.ToBoolean(objSqlDataReader["IsDayOff"]);
                    objBODoctorShiftt.ShiftFrom = objSqlDataReader["ShiftFrom"].ToString();
                    objBODoctorShiftt.ShiftTo = objSqlDataReader["ShiftTo"].ToString();
                    objBODoctorShiftt.ShiftCharges = Convert.ToDouble(objSqlDataReader["ShiftCharges"]);
                    objShift.Add(objBODoctorShiftt);
                }
                return objShift;
            }
            catch (Exception ex)
            {
                throw;
            }
       }

        /// <summary>
        /// Lists a doctor's ward-wise IPD charges, one per row, and returns an empty list when
        /// there are none. The procedure's Charges column fills WardCharges, next to the
        /// doctor-specific DrVisitCharge.
        /// </summary>
        public List<BODoctorIPD> GetIPDDetailsByDoctorId(Int32 DoctorId)
        {
            String sqlCommand = "";
            ParameterList objColPara = new ParameterList();
            DataTableReader objSqlDataReader;
            List<BODoctorIPD> lstBODoctorIPD = new List<BODoctorIPD>();
            BODoctorIPD objBODoctorIPD = null;
            try
            {
                sqlCommand = "usp_MASTERS_GetIPDDetailsByDoctorId";

                objColPara.Add(new SQLParameter("@DoctorId",DoctorId));
                objSqlDataReader = ExecuteQuery.ExecuteReader(sqlCommand, objColPara);

                while (objSqlDataReader.Read())
                {
                    objBODoctorIPD = new BODoctorIPD();
                    // These values go through ToString before Convert. A database null therefore
                    // becomes an empty string and throws FormatException, and decimal text is
                    // parsed with the current culture.
                    objBODoctorIPD.IPDId = Convert.ToInt32(objSqlDataReader["IPDId"].ToString());
                    objBODoctorIPD.WardId = Convert.ToInt32(objSqlDataReader["WardId"].ToString());
                    objBODoctorIPD.WardName = objSqlDataReader["WardName"].ToString();
                    objBODoctorIPD.WardCharges = Convert.ToDouble(objSqlDataReader["Charges"].ToString());
                    objBODoctorIPD.DrVisitCharge = Convert.ToDouble(objSqlDataReader["DrVisitCharge"].ToString());
                    objBODoctorIPD.DrShare = Convert.ToDouble(objSqlDataReader["DrShare"].ToString());
                    objBODoctorIPD.DrShareType = objSqlDataReader["DrShareType"].ToString();
                    lstBODoctorIPD.Add(objBODoctorIPD);
                }
                return lstBODoctorIPD;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns one share record and never null. With no rows, every field keeps its default.
        /// With several rows, the last row's values are kept, because the same object is
        /// overwritten on each read.
        /// </summary>
        public BODoctorShare GetShareDetailsByDoctorId(Int32 DoctorId)
        {
            String sqlCommand = "";
            ParameterList objColPara = new ParameterList();
            DataTableReader objSqlDataReader;
            BODoctorShare  objShare = new BODoctorShare();
            
            try
            {
                sqlCommand = "usp_MASTERS_GetShareDetailsByDoctorId";

                objColPara.Add(new SQLParameter("@DoctorId", DoctorId));
                objSqlDataReader = ExecuteQuery.ExecuteReader(sqlCommand, objColPara);

                while (objSqlDataReader.Read())
                {
                   
                    objShare.OPDShareType = objSqlDataReader["OPDShareType"].ToString();
                    // Each amount is parsed from its text form, so a null column throws
                    // FormatException. The type columns next to them are kept as plain strings.
                    objShare.OPDShare = Convert.ToDouble( objSqlDataReader["OPDShare"].ToString());
                    objShare.OPDExtraType  = objSqlDataReader["OPDExtraType"].ToString();
                    objShare.OPDExtra  = Convert.ToDouble( objSqlDataReader["OPDExtra"].ToString());
                    objShare.IPDShareType  = objSqlDataReader["IPDShareType"].ToString();
                    objShare.IPDShare  = Convert.ToDouble( objSqlDataReader["IPDShare"].ToString());
                    objShare.IPDExtraType  = objSqlDataReader["IPDExtraType"].ToString();
                    objShare.IPDExtra  = Convert.ToDouble( objSqlDataReader["IPDExtra"].ToString());
                    objShare.SrvcShareType  = objSqlDataReader["SrvcShareType"].ToString();
                    objShare.SrvcShare  = Convert.ToDouble( objSqlDataReader["SrvcShare"].ToString());
                    objShare.SrvcExtraType  = objSqlDataReader["SrvcExtraType"].ToString();
                    objShare.SrvcExtra  = Convert.ToDouble( objSqlDataReader["SrvcExtra"].ToString());
                    objShare.OTShareType  = objSqlDataReader["OTShareType"].ToString();
                    objShare.OTShare  = Convert.ToDouble( objSqlDataReader["OTShare"].ToString());
                    objShare.OTExtraType   = objSqlDataReader["OTExtraType"].ToString();
                    objShare.OTExtra   = Convert.ToDouble( objSqlDataReader["OTExtra"].ToString());


                }
                return objShare;
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        /// <summary>
        /// Removes a doctor's schedule with one direct procedure call, outside the queued list that
        /// Update builds. LoginId is passed through to the procedure alongside the doctor id.
        /// </summary>
        public void Delete(Int32 DoctorId, Int32 LoginId)
        {
            String sqlCommand = "";
            ParameterList objColPara = new ParameterList();

            try
            {
                sqlCommand = "usp_MASTERS_DeleteDoctorSchedule";

                objColPara.Add(new SQLParameter("@DoctorId", DoctorId));
                objColPara.Add(new SQLParameter("@LoginId", LoginId));
                ExecuteQuery.ExecuteNonQuery(sqlCommand, objColPara,0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }


    }
}
