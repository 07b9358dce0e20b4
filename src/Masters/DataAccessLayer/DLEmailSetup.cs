/*
 * Reads and writes email setup records through stored procedures, and loads the centre, doctor and
 * owner lists used alongside them. Each method builds its own ParameterList and passes it with a
 * procedure name to the static ExecuteQuery helper. It then either copies reader columns into
 * business objects or returns a key. Add reads its new key back from the first parameter after
 * execution, while Update returns the key it was given. The class has no fields, so calls share no
 * state and may come in any order, and every catch block rethrows the original exception
 * unchanged.
 */
using System;
using System.Data;
using Database.Common;
using Database;
using Database.DatabaseHelper;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLEmailSetup
    {

        /// <summary>
        /// Returns one BOEmailSetup per row of EmailSetup_GetList, in reader order. An empty result
        /// gives an empty list, not null. LoginID and UpdateSignFile are never filled from the
        /// reader.
        /// </summary>
        public BOEmailSetupList GetObjectList()
        {
            string procName = "";
            DataTableReader dr;
            BOEmailSetupList oBobjList = new BOEmailSetupList();
            BOEmailSetup objEmail = null;
            try
            {
                procName = "EmailSetup_GetList";
                dr = ExecuteQuery.ExecuteReader(procName);
                while (dr.Read())
                {
                    objEmail = new BOEmailSetup();

                    // Convert.ToInt32 on the raw column throws if the value is DBNull, so every
                    // row must carry both EmailSetupID and ID.
                    objEmail.EmailSetupID = Convert.ToInt32(dr["EmailSetupID"]);
                    // ToString on a DBNull text column yields an empty string, so the string
                    // fields of the object are never null after this loop.
                    objEmail.EmailFor = dr["EmailFor"].ToString();
                    objEmail.EmailID = dr["EmailID"].ToString();
                    objEmail.Password = dr["Password"].ToString();
                    objEmail.SMTP = dr["SMTP"].ToString();
                    objEmail.Port = dr["Port"].ToString();
                    objEmail.ID = Convert.ToInt32(dr["ID"]);
                    objEmail.Signature = dr["Signature"].ToString();
                    // The direct cast needs SignatureFile to hold bytes, and a DBNull value raises
                    // InvalidCastException. The stored column therefore has to contain at least an
                    // empty array, which is what Add writes when no file is given.
                    objEmail.SignatureFile = (byte[])dr["SignatureFile"];
                    objEmail.Header = dr["Header"].ToString();
                    objEmail.Footer = dr["Footer"].ToString();
                    objEmail.Report = dr["Report"].ToString();
                    objEmail.Designation = dr["Designation"].ToString();
                    objEmail.RegNo = dr["RegNo"].ToString();
                    objEmail.Authority = dr["Authority"].ToString();
                    // The flags go through their text form before Convert.ToInt16, so each
                    // column's string must be an integer such as "0" or "1"; "1" becomes 1, and
                    // non-numeric text throws FormatException.
                    objEmail.IsLock = Convert.ToInt16(dr["IsLock"].ToString());
                    objEmail.IsDefault = Convert.ToInt16(dr["IsDefault"].ToString());
                    objEmail.PrintOnEach = Convert.ToInt16(dr["PrintOnEach"].ToString());
                    objEmail.PrintOnLast = Convert.ToInt16(dr["PrintOnLast"].ToString());
                    oBobjList.Add(objEmail);
                }
                return oBobjList;
            }
            catch (Exception)
            {
                throw;
            }
        }


        public int Add(BOEmailSetup oBEmail)
        {
            ParameterList prmList = new ParameterList();
            string procName = "";
            try
            {
                procName = "EmailSetup_Insert";

                // @EmailSetupID must stay the first parameter added, because both the InputOutput
                // flag on the next line and the return value address it by index 0.
                prmList.Add(new SQLParameter("@EmailSetupID", oBEmail.EmailSetupID));
                prmList[0].ParameterDirection = ParameterDirection.InputOutput;

                prmList.Add(new SQLParameter("@EmailFor", oBEmail.EmailFor));
                prmList.Add(new SQLParameter("@ID", oBEmail.ID));
                prmList.Add(new SQLParameter("@Signature", oBEmail.Signature));
                // The image parameter is typed as SqlDbType.Image before any value is set. A null
                // SignatureFile becomes a zero-length byte array, so the column receives empty
                // bytes instead of a null value, which the byte[] casts in the readers depend on.
                SQLParameter sqlP = new SQLParameter("@SignatureFile", SqlDbType.Image);
                if (oBEmail.SignatureFile == null)
                {
                    sqlP.ParameterValue = new byte[0];
                }
                else
                {
                    sqlP.ParameterValue = oBEmail.SignatureFile;
                }
                prmList.Add(sqlP);
                prmList.Add(new SQLParameter("@Header", oBEmail.Header));
                prmList.Add(new SQLParameter("@Footer", oBEmail.Footer));
                prmList.Add(new SQLParameter("@Report", oBEmail.Report));
                prmList.Add(new SQLParameter("@Designation", oBEmail.Designation));
                prmList.Add(new SQLParameter("@RegNo", oBEmail.RegNo));
                prmList.Add(new SQLParameter("@Authority", oBEmail.Authority));
                prmList.Add(new SQLParameter("@EmailID", oBEmail.EmailID));
                prmList.Add(new SQLParameter("@Password", oBEmail.Password));
                prmList.Add(new SQLParameter("@SMTP", oBEmail.SMTP));
                prmList.Add(new SQLParameter("@Port", oBEmail.Port));
                prmList.Add(new SQLParameter("@PrintOnEach", oBEmail.PrintOnEach));
                prmList.Add(new SQLParameter("@PrintOnLast", oBEmail.PrintOnLast));
                prmList.Add(new SQLParameter("@IsDefault", oBEmail.IsDefault));
                prmList.Add(new SQLParameter("@IsLock", oBEmail.IsLock));
                prmList.Add(new SQLParameter("@LoginID", oBEmail.LoginID));

                // After the call the first parameter's value is converted to int and returned.
                // InputOutput lets the procedure replace the value that went in, for example the 0
                // of a new object.
                ExecuteQuery.ExecuteNonQuery(procName, prmList);
                return Convert.ToInt32(prmList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int Update(BOEmailSetup oBEmail)
        {
            ParameterList prmList = new ParameterList();
            string procName = "";
            try
            {
                procName = "EmailSetup_Update";

                prmList.Add(new SQLParameter("@EmailSetupID", oBEmail.EmailSetupID));
                prmList.Add(new SQLParameter("@EmailFor", oBEmail.EmailFor));
                prmList.Add(new SQLParameter("@ID", oBEmail.ID));
                prmList.Add(new SQLParameter("@Signature", oBEmail.Signature));
                SQLParameter sqlP = null;
                // The two branches build the image parameter differently. A missing file goes
                // through the value constructor as an empty byte array, while a present file gets
                // an explicit Image type before its bytes are assigned.
                if (oBEmail.SignatureFile == null)
                {
                    sqlP = new SQLParameter("@SignatureFile", new byte[0]);
                }
                else
                {
                    sqlP = new SQLParameter("@SignatureFile", SqlDbType.Image);
                    sqlP.ParameterValue = oBEmail.SignatureFile;
                }
                prmList.Add(sqlP);
                prmList.Add(new SQLParameter("@Header", oBEmail.Header));
                prmList.Add(new SQLParameter("@Footer", oBEmail.Footer));
                prmList.Add(new SQLParameter("@Report", oBEmail.Report));
                prmList.Add(new SQLParameter("@Designation", oBEmail.Designation));
                prmList.Add(new SQLParameter("@RegNo", oBEmail.RegNo));
                prmList.Add(new SQLParameter("@Authority", oBEmail.Authority));
                prmList.Add(new SQLParameter("@EmailID", oBEmail.EmailID));
                prmList.Add(new SQLParameter("@Password", oBEmail.Password));
                prmList.Add(new SQLParameter("@SMTP", oBEmail.SMTP));
                prmList.Add(new SQLParameter("@Port", oBEmail.Port));
                prmList.Add(new SQLParameter("@PrintOnEach", oBEmail.PrintOnEach));
                prmList.Add(new SQLParameter("@PrintOnLast", oBEmail.PrintOnLast));
                prmList.Add(new SQLParameter("@IsDefault", oBEmail.IsDefault));
                prmList.Add(new SQLParameter("@IsLock", oBEmail.IsLock));
                prmList.Add(new SQLParameter("@LoginID", oBEmail.LoginID));
                prmList.Add(new SQLParameter("@UpdateSignFile", oBEmail.UpdateSignFile));

                ExecuteQuery.ExecuteNonQuery(procName, prmList);
                return (oBEmail.EmailSetupID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Loads one setup by key through EmailSetup_GetByID. Each row read replaces oBObj with a
        /// new object, so with several rows the last one wins, and with none the method returns
        /// null, which callers must check.
        /// </summary>
        public BOEmailSetup GetObject(int EmailSetupId)
        {
            string procName = "";
            DataTableReader dr;
            BOEmailSetup oBObj = null;
            ParameterList prmList = new ParameterList();
            try
            {
                procName = "EmailSetup_GetByID";
                prmList.Add(new SQLParameter("@EmailSetupId", EmailSetupId));
                dr = ExecuteQuery.ExecuteReader(procName, prmList);
                while (dr.Read())
                {
                    oBObj = new BOEmailSetup();

                    oBObj.EmailSetupID = Convert.ToInt32(dr["EmailSetupID"]);
                    oBObj.EmailFor = dr["EmailFor"].ToString();
                    oBObj.ID = Convert.ToInt32(dr["ID"]);
                    oBObj.Signature = dr["Signature"].ToString();
                    // Same rule as in the list reader: a DBNull image makes this cast throw
                    // InvalidCastException.
                    oBObj.SignatureFile = (byte[])dr["SignatureFile"];
                    oBObj.Header = dr["Header"].ToString();
                    oBObj.Footer = dr["Footer"].ToString();
                    oBObj.Report = dr["Report"].ToString();
                    oBObj.Designation = dr["Designation"].ToString();
                    oBObj.RegNo = dr["RegNo"].ToString();
                    oBObj.Authority = dr["Authority"].ToString();
                    oBObj.EmailID = dr["EmailID"].ToString();
                    oBObj.Password = dr["Password"].ToString();
                    oBObj.SMTP = dr["SMTP"].ToString();
                    oBObj.Port = dr["Port"].ToString();
                    oBObj.IsLock = Convert.ToInt16(dr["IsLock"].ToString());
                    oBObj.IsDefault = Convert.ToInt16(dr["IsDefault"].ToString());
                    oBObj.PrintOnEach = Convert.ToInt16(dr["PrintOnEach"].ToString());
                    oBObj.PrintOnLast = Convert.ToInt16(dr["PrintOnLast"].ToString());
                }
                return (oBObj);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Passes the key and the acting LoginID to EmailSetup_Delete and reads nothing back, so a
        /// key that matches no row gives no signal here.
        /// </summary>
        public void Delete(int EmailSetupId, int LoginID)
        {
            string procName = "";
            ParameterList prmList = new ParameterList();
            try
            {
                procName = "EmailSetup_Delete";
                prmList.Add(new SQLParameter("@EmailSetupID", EmailSetupId));
                prmList.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(procName, prmList);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the centre list offered during email setup, one BOCentre per row; no rows gives
        /// an empty list.
        /// </summary>
        public BOCentreList GetCentreList()
        {
            string procName = "";
            DataTableReader dr;
            BOCentreList oBobjList = new BOCentreList();
            BOCentre objCentre = null;
            try
            {
                procName = "usp_MASTERS_GetEmailSetupCentreList";
                dr = ExecuteQuery.ExecuteReader(procName);
                while (dr.Read())
                {
                    objCentre = new BOCentre();

                    objCentre.CentreID = Convert.ToInt32(dr["CentreID"]);
                    // Code holds a display string rather than the raw code: Code "C01" with
                    // CentreName "Main" becomes "C01 - Main", while CentreName keeps the bare
                    // name.
                    objCentre.Code = dr["Code"].ToString() + " - " + dr["CentreName"].ToString();
                    objCentre.CentreName = dr["CentreName"].ToString();
                    oBobjList.Add(objCentre);
                }
                return oBobjList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the doctor list offered during email setup in the same way as the centre list. An
        /// empty result gives an empty list.
        /// </summary>
        public BODoctorList GetDoctorList()
        {
            string procName = "";
            DataTableReader dr;
            BODoctorList oBobjList = new BODoctorList();
            BODoctor objEmail = null;
            try
            {
                procName = "usp_MASTERS_GetEmailSetupDoctorList";
                dr = ExecuteQuery.ExecuteReader(procName);
                while (dr.Read())
                {
                    objEmail = new BODoctor();
                    objEmail.ID = Convert.ToInt32(dr["ID"]);
                    // DoctorCode also becomes "code - name"; for example, code "D7" with name "X"
                    // gives "D7 - X".
                    objEmail.DoctorCode = dr["DoctorCode"].ToString() + " - " + dr["DoctorName"].ToString();
                    objEmail.DoctorName = dr["DoctorName"].ToString();
                    oBobjList.Add(objEmail);
                }
                return oBobjList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a single BOOwner even though it loops over every row. Each row builds a new
        /// object, so the result is the last row read, or null when the procedure returns nothing.
        /// </summary>
        public BOOwner GetOwnerList()
        {
            string procName = "";
            DataTableReader dr;
            BOOwner oBobjList = null;
            try
            {
                procName = "usp_MASTERS_GetEmailSetupOwnerList";
                dr = ExecuteQuery.ExecuteReader(procName);
                while (dr.Read())
                {
                    oBobjList = new BOOwner();

                    oBobjList.ID = Convert.ToInt32(dr["ID"]);
                    // FirmCode is built from the LabCode column and the owner name; for example,
                    // "L1" and "X" give "L1 - X".
                    oBobjList.FirmCode = dr["LabCode"].ToString() + " - " + dr["OwnerName"].ToString();
                    oBobjList.OwnerName = dr["OwnerName"].ToString();
                }
                return oBobjList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finds the setup for an EmailFor value and an ID. As in GetObject, the last matching row
        /// wins and no match returns null.
        /// </summary>
        public BOEmailSetup GetEmailSetup(string EmailFor, int ID)
        {
            string procName = "";
            DataTableReader dr;
            BOEmailSetup oBObj = null;
            ParameterList prmList = new ParameterList();
            try
            {
                // The square brackets are part of the name handed to ExecuteQuery and quote the
                // identifier for SQL Server.
                procName = "[usp_TRANSACTIONS_GetEmailSetupByEmailFor_ID]";
                prmList.Add(new SQLParameter("@EmailFor", EmailFor));
                prmList.Add(new SQLParameter("@ID", ID));
                dr = ExecuteQuery.ExecuteReader(procName, prmList);
                while (dr.Read())
                {
                    oBObj = new BOEmailSetup();

                    oBObj.EmailSetupID = Convert.ToInt32(dr["EmailSetupID"]);
                    oBObj.EmailFor = dr["EmailFor"].ToString();
                    oBObj.ID = Convert.ToInt32(dr["ID"]);
                    oBObj.Signature = dr["Signature"].ToString();
                    oBObj.SignatureFile = (byte[])dr["SignatureFile"];
                    oBObj.Header = dr["Header"].ToString();
                    oBObj.Footer = dr["Footer"].ToString();
                    oBObj.Report = dr["Report"].ToString();
                    oBObj.Designation = dr["Designation"].ToString();
                    oBObj.RegNo = dr["RegNo"].ToString();
                    oBObj.Authority = dr["Authority"].ToString();
                    oBObj.EmailID = dr["EmailID"].ToString();
                    oBObj.Password = dr["Password"].ToString();
                    oBObj.SMTP = dr["SMTP"].ToString();
                    oBObj.Port = dr["Port"].ToString();
                    oBObj.IsLock = Convert.ToInt16(dr["IsLock"].ToString());
                    oBObj.IsDefault = Convert.ToInt16(dr["IsDefault"].ToString());
                    oBObj.PrintOnEach = Convert.ToInt16(dr["PrintOnEach"].ToString());
                    oBObj.PrintOnLast = Convert.ToInt16(dr["PrintOnLast"].ToString());
                }
                return (oBObj);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
