/*
 * Moves outpatient prescription data between business objects and stored procedures through the
 * ExecuteQuery helper. Each method builds its own ParameterList, runs one named procedure, and for
 * reads copies every row's columns into a new business object, so no state is shared between
 * calls. Dates go in as "dd/MM/yyyy" text parsed with the invariant culture and come back as
 * formatted text. Several column names differ from the property they fill, such as PRN into UHID
 * and PNo into RegNo.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Stateless data-access class, so one instance can serve any number of calls.
    /// </summary>
    public class DLOPDPrescription
    {
        public int Add(BOOPDPrescription oBObj)
        {

            ParameterList oPL = new ParameterList();
            string ProcedureName = "";
            try
            {
                ProcedureName = "OPDPres_InsertOPDPres";
                oPL.Add(new SQLParameter("@ID", oBObj.ID));
                // Index 0 is @ID only because it is added first; adding any parameter before it
                // would mark and read back the wrong one.
                oPL[0].ParameterDirection = ParameterDirection.InputOutput;
                oPL.Add(new SQLParameter("@PID", oBObj.PID));
                oPL.Add(new SQLParameter("@UHID", oBObj.UHID));
                oPL.Add(new SQLParameter("@OPDID", oBObj.OPDID));
                // ParseExact throws FormatException unless Dated matches the pattern exactly, and
                // ArgumentNullException when Dated is null, so a bad date stops the insert before
                // the procedure runs.
                oPL.Add(new SQLParameter("@Dated", System.DateTime.ParseExact(oBObj.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oPL.Add(new SQLParameter("@ChiefComplaint", oBObj.ChiefComplaint));
                oPL.Add(new SQLParameter("@PhysicalFinding", oBObj.PhysicalFinding));
                oPL.Add(new SQLParameter("@PastHistory", oBObj.PastHistory));
                oPL.Add(new SQLParameter("@Diagnose", oBObj.Diagnose));
                oPL.Add(new SQLParameter("@Investigation", oBObj.Investigation));
                oPL.Add(new SQLParameter("@Medicine", oBObj.Medicine));
                oPL.Add(new SQLParameter("@Note", oBObj.Note));
                oPL.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                // PresValidTill is sent as the raw string, unlike @Dated, so its format is not
                // checked here.
                oPL.Add(new SQLParameter("@PresValidTill", oBObj.PresValidTill));
                ExecuteQuery.ExecuteNonQuery(ProcedureName, oPL);
                // Reads the output value after the call; Convert.ToInt32 throws if the procedure
                // left it in a form that is not a number.
                return Convert.ToInt32(oPL[0].ParameterValue);
            }
            catch (Exception)
            {
                // The bare throw passes the exception on unchanged with its original stack trace;
                // every catch block in this class does the same.
                throw;
            }
        }

        /// <summary>
        /// Updates an existing prescription and returns the ID it was given, not a value read from
        /// the database.
        /// </summary>
        public int Update(BOOPDPrescription oBObj)
        {
            ParameterList oPL = new ParameterList();
            string ProcedureName = "";
            try
            {
                ProcedureName = "OPDPres_UpdateOPDPres";
                // PID, UHID, OPDID and PresValidTill are not sent, so this call gives the
                // procedure no way to change them.
                oPL.Add(new SQLParameter("@ID", oBObj.ID));
                oPL.Add(new SQLParameter("@Dated", System.DateTime.ParseExact(oBObj.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oPL.Add(new SQLParameter("@ChiefComplaint", oBObj.ChiefComplaint));
                oPL.Add(new SQLParameter("@PhysicalFinding", oBObj.PhysicalFinding));
                oPL.Add(new SQLParameter("@PastHistory", oBObj.PastHistory));
                oPL.Add(new SQLParameter("@Diagnose", oBObj.Diagnose));
                oPL.Add(new SQLParameter("@Investigation", oBObj.Investigation));
                oPL.Add(new SQLParameter("@Medicine", oBObj.Medicine));
                oPL.Add(new SQLParameter("@Note", oBObj.Note));
                oPL.Add(new SQLParameter("@IsActive", oBObj.IsActive));
                oPL.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                ExecuteQuery.ExecuteNonQuery(ProcedureName, oPL);
                return oBObj.ID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the patient and visit header for a PID, or null when the procedure returns no
        /// rows.
        /// </summary>
        public BOOPDPrescriptionPatient GetPatientByPID(int PID)
        {
            string ProcedureName = "";
            DataTableReader oDt;
            BOOPDPrescriptionPatient oBObj = null;
            ParameterList oPL = new ParameterList();
            try
            {
                ProcedureName = "OPDPres_GetPatientDetailsByID";
                oPL.Add(new SQLParameter("@PID", PID));
                oDt = ExecuteQuery.ExecuteReader(ProcedureName, oPL);
                // Each row replaces the previous object, so with several rows only the last one is
                // returned.
                while (oDt.Read())
                {
                    oBObj = new BOOPDPrescriptionPatient();
                    // PID is copied from the argument rather than read from a column.
                    oBObj.PID = PID; ;
                    oBObj.RegNo = oDt["RegNo"].ToString();
                    // A null OPDID column turns into text that Convert.ToInt32 cannot parse, so it
                    // throws FormatException instead of returning a default.
                    oBObj.OPDID = Convert.ToInt32(oDt["OPDID"].ToString());
                    oBObj.UHID = oDt["PRN"].ToString();
                    oBObj.PatientName = oDt["PatientName"].ToString();
                    oBObj.AgeSex = oDt["AgeSex"].ToString();
                    oBObj.Address = oDt["Address"].ToString();
                    oBObj.Mobile = oDt["Mobile1"].ToString();
                    oBObj.Doctor = oDt["Doctor"].ToString();
                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads one prescription with its patient details; returns null when no row matches, and
        /// the last row when several do.
        /// </summary>
        public BOOPDPrescription GetObject(int ID)
        {
            string ProcedureName = "";
            DataTableReader oDt;
            BOOPDPrescription oBObj = null;
            ParameterList oPL = new ParameterList();
            try
            {
                ProcedureName = "OPDPres_GetOPDPresByID";
                oPL.Add(new SQLParameter("@ID", ID));
                oDt = ExecuteQuery.ExecuteReader(ProcedureName, oPL);
                while (oDt.Read())
                {
                    oBObj = new BOOPDPrescription();
                    oBObj.ID = Convert.ToInt32(oDt["ID"].ToString());
                    oBObj.PID = Convert.ToInt32(oDt["PID"].ToString());
                    oBObj.UHID = oDt["UHID"].ToString();
                    oBObj.OPDID = Convert.ToInt32(oDt["OPDID"].ToString());
                    // Uses the same "dd/MM/yyyy" pattern that Add and Update parse, so this Dated
                    // value can be passed back into Update.
                    oBObj.Dated = Convert.ToDateTime(oDt["Dated"].ToString()).ToString("dd/MM/yyyy");
                    oBObj.ChiefComplaint = oDt["ChiefComplaint"].ToString();
                    oBObj.PhysicalFinding = oDt["PhysicalFinding"].ToString();
                    oBObj.PastHistory = oDt["PastHistory"].ToString();
                    oBObj.Diagnose = oDt["Diagnose"].ToString();
                    oBObj.Investigation = oDt["Investigation"].ToString();
                    oBObj.Medicine = oDt["Medicine"].ToString();
                    oBObj.Note = oDt["Note"].ToString();
                    oBObj.RegNo = oDt["RegNo"].ToString();
                    oBObj.PatientName = oDt["PatientName"].ToString();
                    oBObj.AgeSex = oDt["AgeSex"].ToString();
                    oBObj.Address = oDt["Address"].ToString();
                    oBObj.Mobile = oDt["Mobile1"].ToString();
                    // The doctor comes from the DoctorName column here, whereas GetPatientByPID
                    // reads a column named Doctor.
                    oBObj.Doctor = oDt["DoctorName"].ToString();
                    // Convert.ToBoolean parses the text form of the column, so a null value throws
                    // rather than reading as false.
                    oBObj.IsActive = Convert.ToBoolean(oDt["IsActive"].ToString());
                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }


        public List<BOOPDPrescription> GetPresListByPID(int PID, bool IsALL)
        {
            string ProcedureName = "";
            DataTableReader oDt;
            BOOPDPrescription oBObj = null;
            List<BOOPDPrescription> oBObjList = new List<BOOPDPrescription>();
            ParameterList oPL = new ParameterList();
            try
            {
                ProcedureName = "OPDPres_GetOPDPresByPID";
                oPL.Add(new SQLParameter("@PID", PID));
                oPL.Add(new SQLParameter("@ALL", IsALL));
                oDt = ExecuteQuery.ExecuteReader(ProcedureName, oPL);
                while (oDt.Read())
                {
                    oBObj = new BOOPDPrescription();
                    oBObj.ID = Convert.ToInt32(oDt["ID"].ToString());
                    oBObj.PID = Convert.ToInt32(oDt["PID"].ToString());
                    oBObj.UHID = oDt["UHID"].ToString();
                    oBObj.OPDID = Convert.ToInt32(oDt["OPDID"].ToString());
                    // Formats Dated as "dd/MMM/yyyy" with a month abbreviation, which the
                    // "dd/MM/yyyy" parse in Add and Update would reject, so these objects should
                    // not be sent back to Update as they are.
                    oBObj.Dated = Convert.ToDateTime(oDt["Dated"].ToString()).ToString("dd/MMM/yyyy");
                    oBObj.ChiefComplaint = oDt["ChiefComplaint"].ToString();
                    oBObj.PhysicalFinding = oDt["PhysicalFinding"].ToString();
                    oBObj.PastHistory = oDt["PastHistory"].ToString();
                    oBObj.Diagnose = oDt["Diagnose"].ToString();
                    oBObj.Investigation = oDt["Investigation"].ToString();
                    oBObj.Medicine = oDt["Medicine"].ToString();
                    oBObj.Note = oDt["Note"].ToString();
                    oBObj.RegNo = oDt["RegNo"].ToString();
                    oBObj.PatientName = oDt["PatientName"].ToString();
                    oBObj.AgeSex = oDt["AgeSex"].ToString();
                    oBObj.Address = oDt["Address"].ToString();
                    oBObj.Mobile = oDt["Mobile1"].ToString();
                    oBObj.Doctor = oDt["DoctorName"].ToString();
                    // IsActive is not read here, so every object in this list keeps the property's
                    // default value.
                    oBObjList.Add(oBObj);
                }
                return oBObjList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists patient visits that match the SearchBy text, which is passed through to the
        /// procedure unchanged.
        /// </summary>
        public List<BOOPDPrescriptionPatient> GetOPDList(string SearchBy)
        {
            string ProcedureName = "";
            DataTableReader oDt;
            BOOPDPrescriptionPatient oBObj = null;
            List<BOOPDPrescriptionPatient> oBObjList = new List<BOOPDPrescriptionPatient>();
            ParameterList oPL = new ParameterList();
            try
            {
                ProcedureName = "OPDPres_GetOPDList";
                oPL.Add(new SQLParameter("@SearchBy", SearchBy));
                oDt = ExecuteQuery.ExecuteReader(ProcedureName, oPL);
                while (oDt.Read())
                {
                    oBObj = new BOOPDPrescriptionPatient();
                    oBObj.PID = Convert.ToInt32(oDt["PID"].ToString());
                    oBObj.UHID = oDt["PRN"].ToString();
                    oBObj.OPDID = Convert.ToInt32(oDt["OPDID"].ToString());
                    // The visit date comes from the OPDDate column, and RegNo comes from PNo
                    // below.
                    oBObj.Dated = Convert.ToDateTime(oDt["OPDDate"].ToString()).ToString("dd/MMM/yyyy");
                    oBObj.RegNo = oDt["PNo"].ToString();
                    oBObj.PatientName = oDt["PatientName"].ToString();
                    oBObj.AgeSex = oDt["AgeSex"].ToString();
                    oBObj.Address = oDt["Address"].ToString();
                    oBObj.Mobile = oDt["Mobile1"].ToString();
                    oBObj.Doctor = oDt["DoctorName"].ToString();
                    // Convert.ToDateTime throws if ValidTill is null for any row, which makes the
                    // whole list fail.
                    oBObj.ValidTill = Convert.ToDateTime(oDt["ValidTill"].ToString()).ToString("dd/MMM/yyyy");
                    // Disease is filled from a column named Name.
                    oBObj.Disease = oDt["Name"].ToString();
                    oBObjList.Add(oBObj);
                }
                return oBObjList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the department and test catalogue; it calls the ExecuteReader overload that
        /// takes no parameter list because the procedure needs no input.
        /// </summary>
        public List<BOOPDPresTestList> GetTestList()
        {
            string ProcedureName = "";
            DataTableReader oDt;
            BOOPDPresTestList oBObj = null;
            List<BOOPDPresTestList> oBObjList = new List<BOOPDPresTestList>();
            try
            {
                ProcedureName = "OPDPres_GetTestList";
                // Each row becomes one entry; the list is empty when the catalogue returns no
                // rows.
                oDt = ExecuteQuery.ExecuteReader(ProcedureName);
                while (oDt.Read())
                {
                    oBObj = new BOOPDPresTestList();
                    oBObj.DeptID = Convert.ToInt32(oDt["DeptID"].ToString());
                    oBObj.TestID = Convert.ToInt32(oDt["TestID"].ToString());
                    oBObj.DeptName = oDt["DeptName"].ToString();
                    oBObj.TestCode = oDt["TestCode"].ToString();
                    oBObj.TestName = oDt["TestName"].ToString();
                    oBObjList.Add(oBObj);
                }
                return oBObjList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists prescriptions dated between FDate and TDate, both given as "dd/MM/yyyy".
        /// </summary>
        public List<BOOPDPrescription> GetOPDPresList(string FDate, string TDate)
        {
            string ProcedureName = "";
            DataTableReader oDt;
            BOOPDPrescription oBObj = null;
            List<BOOPDPrescription> oBObjList = new List<BOOPDPrescription>();
            ParameterList oPL = new ParameterList();
            try
            {
                ProcedureName = "OPDPres_GetOPDPresList";
                // Both bounds are parsed before the procedure runs, so a malformed date in either
                // one throws FormatException and nothing is queried.
                oPL.Add(new SQLParameter("@FDate", System.DateTime.ParseExact(FDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oPL.Add(new SQLParameter("@TDate", System.DateTime.ParseExact(TDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oDt = ExecuteQuery.ExecuteReader(ProcedureName, oPL);
                while (oDt.Read())
                {
                    // Only the summary fields below are filled; the clinical text fields keep
                    // their defaults.
                    oBObj = new BOOPDPrescription();
                    oBObj.OPDID = Convert.ToInt32(oDt["OPDID"].ToString());
                    oBObj.PID = Convert.ToInt32(oDt["PID"].ToString());
                    oBObj.UHID = oDt["UHID"].ToString();
                    oBObj.RegNo = oDt["RegNo"].ToString();
                    oBObj.Dated = Convert.ToDateTime(oDt["Dated"].ToString()).ToString("dd/MMM/yyyy");
                    oBObj.PatientName = oDt["PatientName"].ToString();
                    oBObj.Doctor = oDt["DoctorName"].ToString();
                    oBObj.Mobile = oDt["Mobile1"].ToString();
                    // PresValidTill is formatted as "dd/MMM/yyyy", so a null value in that column
                    // throws instead of giving an empty string.
                    oBObj.PresValidTill = Convert.ToDateTime(oDt["PresValidTill"].ToString()).ToString("dd/MMM/yyyy");
                    oBObjList.Add(oBObj);
                }
                return oBObjList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is for Deleting 
        /// </summary>
        public bool Delete(int ID, int LoginID)
        {
            // Returns true whenever the procedure runs without an exception; a failure reaches the
            // caller as an exception and never as false.
            string ProcedureName = "";
            ParameterList oPL = new ParameterList();
            try
            {
                ProcedureName = "OPDPres_DeleteOPDPres";
                oPL.Add(new SQLParameter("@ID", ID));
                // LoginID goes to the procedure along with the ID, just as Add and Update send it.
                oPL.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(ProcedureName, oPL);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }


    }
}
