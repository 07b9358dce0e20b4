/*
 * Moves company records between BOCompanyMaster objects and stored procedures through the
 * ParameterList, SQLParameter and ExecuteQuery helpers. Add and Update send the prefix, suffix,
 * counter, counter start, format and custom fields of the P, PR, S and SR groups, plus IsLock and
 * LoginId. Delete sends only the ID and a login ID. GetObject and GetObjectList read the same
 * columns back row by row. Each method builds a fresh parameter list, keeps no state between calls
 * and rethrows any exception unchanged. Procedure parameter and column names are matched by
 * string, so renaming one in the database needs the same change here.
 */
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;
using System;
using System.Data;

namespace Masters.DataAccessLayer
{
    public class DLCompanyMaster
    {
        public DLCompanyMaster()
        {
        }
        public int Add(BOCompanyMaster oBCompany)
        {
            ParameterList objParameterList = new ParameterList();
            string sSQL = "";
            try
            {
                sSQL = "usp_MASTERS_InsertCompany";

                // @CompanyID must stay the first entry: the next line and the return both reach it
                // by index 0, so adding a parameter ahead of it would change the wrong direction
                // and read back the wrong value.
                objParameterList.Add(new SQLParameter("@CompanyID", oBCompany.CompanyID));
                // InputOutput sends the caller's CompanyID in and lets the procedure write a value
                // back into the same parameter.
                objParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                objParameterList.Add(new SQLParameter("@CompanyType", oBCompany.CompanyType));
                objParameterList.Add(new SQLParameter("@PPrefix", oBCompany.PPrefix));
                objParameterList.Add(new SQLParameter("@PSuffix", oBCompany.PSuffix));
                objParameterList.Add(new SQLParameter("@PCounter", oBCompany.PCounter));
                objParameterList.Add(new SQLParameter("@PCounterStart", oBCompany.PCounterStart));
                objParameterList.Add(new SQLParameter("@PFormat", oBCompany.PFormat));
                objParameterList.Add(new SQLParameter("@PCustom", oBCompany.PCustom));
                objParameterList.Add(new SQLParameter("@PRPrefix", oBCompany.PRPrefix));
                objParameterList.Add(new SQLParameter("@PRSuffix", oBCompany.PRSuffix));
                objParameterList.Add(new SQLParameter("@PRCounter", oBCompany.PRCounter));
                objParameterList.Add(new SQLParameter("@PRCounterStart", oBCompany.PRCounterStart));
                objParameterList.Add(new SQLParameter("@PRFormat", oBCompany.PRFormat));
                objParameterList.Add(new SQLParameter("@PRCustom", oBCompany.PRCustom));
                objParameterList.Add(new SQLParameter("@SPrefix", oBCompany.SPrefix));
                objParameterList.Add(new SQLParameter("@SSuffix", oBCompany.SSuffix));
                objParameterList.Add(new SQLParameter("@SCounter", oBCompany.SCounter));
                objParameterList.Add(new SQLParameter("@SCounterStart", oBCompany.SCounterStart));
                objParameterList.Add(new SQLParameter("@SFormat", oBCompany.SFormat));
                objParameterList.Add(new SQLParameter("@SCustom", oBCompany.SCustom));
                objParameterList.Add(new SQLParameter("@SRPrefix", oBCompany.SRPrefix));
                objParameterList.Add(new SQLParameter("@SRSuffix", oBCompany.SRSuffix));
                objParameterList.Add(new SQLParameter("@SRCounter", oBCompany.SRCounter));
                objParameterList.Add(new SQLParameter("@SRCounterStart", oBCompany.SRCounterStart));
                objParameterList.Add(new SQLParameter("@SRFormat", oBCompany.SRFormat));
                objParameterList.Add(new SQLParameter("@SRCustom", oBCompany.SRCustom));
                objParameterList.Add(new SQLParameter("@IsLock", oBCompany.IsLock));
                objParameterList.Add(new SQLParameter("@LoginId", oBCompany.LoginId));
                ExecuteQuery.ExecuteNonQuery(sSQL, objParameterList, 0);
                // Convert.ToInt32 turns the returned value into the ID; a value that cannot be
                // converted makes it throw, and the exception passes out through the rethrowing
                // catch.
                return Convert.ToInt32(objParameterList[0].ParameterValue);

            }
            catch (Exception e) { throw; }
        }
        public int Update(BOCompanyMaster oBCompany)
        {
            ParameterList objParameterList = new ParameterList();
            string sSQL = "";
            try
            {
                sSQL = "usp_MASTERS_UpdateCompany";
                // The parameter set mirrors Add except for the direction of @CompanyID, so a field
                // added to one must be added to the other and to both readers below.
                objParameterList.Add(new SQLParameter("@CompanyID", oBCompany.CompanyID));
                objParameterList.Add(new SQLParameter("@CompanyType", oBCompany.CompanyType));
                objParameterList.Add(new SQLParameter("@PPrefix", oBCompany.PPrefix));
                objParameterList.Add(new SQLParameter("@PSuffix", oBCompany.PSuffix));
                objParameterList.Add(new SQLParameter("@PCounter", oBCompany.PCounter));
                objParameterList.Add(new SQLParameter("@PCounterStart", oBCompany.PCounterStart));
                objParameterList.Add(new SQLParameter("@PFormat", oBCompany.PFormat));
                objParameterList.Add(new SQLParameter("@PCustom", oBCompany.PCustom));
                objParameterList.Add(new SQLParameter("@PRPrefix", oBCompany.PRPrefix));
                objParameterList.Add(new SQLParameter("@PRSuffix", oBCompany.PRSuffix));
                objParameterList.Add(new SQLParameter("@PRCounter", oBCompany.PRCounter));
                objParameterList.Add(new SQLParameter("@PRCounterStart", oBCompany.PRCounterStart));
                objParameterList.Add(new SQLParameter("@PRFormat", oBCompany.PRFormat));
                objParameterList.Add(new SQLParameter("@PRCustom", oBCompany.PRCustom));
                objParameterList.Add(new SQLParameter("@SPrefix", oBCompany.SPrefix));
                objParameterList.Add(new SQLParameter("@SSuffix", oBCompany.SSuffix));
                objParameterList.Add(new SQLParameter("@SCounter", oBCompany.SCounter));
                objParameterList.Add(new SQLParameter("@SCounterStart", oBCompany.SCounterStart));
                objParameterList.Add(new SQLParameter("@SFormat", oBCompany.SFormat));
                objParameterList.Add(new SQLParameter("@SCustom", oBCompany.SCustom));
                objParameterList.Add(new SQLParameter("@SRPrefix", oBCompany.SRPrefix));
                objParameterList.Add(new SQLParameter("@SRSuffix", oBCompany.SRSuffix));
                objParameterList.Add(new SQLParameter("@SRCounter", oBCompany.SRCounter));
                objParameterList.Add(new SQLParameter("@SRCounterStart", oBCompany.SRCounterStart));
                objParameterList.Add(new SQLParameter("@SRFormat", oBCompany.SRFormat));
                objParameterList.Add(new SQLParameter("@SRCustom", oBCompany.SRCustom));
                objParameterList.Add(new SQLParameter("@IsLock", oBCompany.IsLock));
                objParameterList.Add(new SQLParameter("@LoginId", oBCompany.LoginId));
                ExecuteQuery.ExecuteNonQuery(sSQL, objParameterList, 0);
                // For example, updating company 7 returns 7 even if the procedure changed nothing.
                return oBCompany.CompanyID;

            }
            catch (Exception e) { throw; }
        }
        /// <summary>
        /// Loads one company by ID through usp_MASTERS_GetCompanyByID and maps its columns onto a
        /// new BOCompanyMaster.
        /// </summary>
        public BOCompanyMaster GetObject(int CompanyID)
        {
            string sSQL = "";
            DataTableReader objReader;
            BOCompanyMaster oBCompany = null;

            ParameterList objParameterList = new ParameterList();
            try
            {
                sSQL = "usp_MASTERS_GetCompanyByID";
                objParameterList.Add(new SQLParameter("@CompanyID", CompanyID));
                objReader = ExecuteQuery.ExecuteReader(sSQL, objParameterList);
                // Each row read replaces oBCompany, so with several rows the last one wins; with
                // none the loop never runs and null is returned.
                while (objReader.Read())
                {
                    oBCompany = new BOCompanyMaster();
                    // CompanyID goes through Convert.ToInt32 on the raw value, so a DBNull there
                    // throws InvalidCastException.
                    oBCompany.CompanyID = Convert.ToInt32(objReader["CompanyID"]);
                    // Text columns use ToString, which turns a DBNull into an empty string rather
                    // than null.
                    oBCompany.CompanyType = objReader["CompanyType"].ToString();
                    oBCompany.PPrefix = objReader["PPrefix"].ToString();
                    oBCompany.PSuffix = objReader["PSuffix"].ToString();
                    // Counter and counter-start values are taken as text too, so a numeric value
                    // comes back in its string form, for example 100 becomes "100".
                    oBCompany.PCounter = objReader["PCounter"].ToString();
                    oBCompany.PCounterStart = objReader["PCounterStart"].ToString();
                    oBCompany.PFormat = objReader["PFormat"].ToString();
                    oBCompany.PCustom = objReader["PCustom"].ToString();
                    oBCompany.PRPrefix = objReader["PRPrefix"].ToString();
                    oBCompany.PRSuffix = objReader["PRSuffix"].ToString();
                    oBCompany.PRCounter = objReader["PRCounter"].ToString();
                    oBCompany.PRCounterStart = objReader["PRCounterStart"].ToString();
                    oBCompany.PRFormat = objReader["PRFormat"].ToString();
                    oBCompany.PRCustom = objReader["PRCustom"].ToString();
                    oBCompany.SPrefix = objReader["SPrefix"].ToString();
                    oBCompany.SSuffix = objReader["SSuffix"].ToString();
                    oBCompany.SCounter = objReader["SCounter"].ToString();
                    oBCompany.SCounterStart = objReader["SCounterStart"].ToString();
                    oBCompany.SFormat = objReader["SFormat"].ToString();
                    oBCompany.SCustom = objReader["SCustom"].ToString();
                    oBCompany.SRPrefix = objReader["SRPrefix"].ToString();
                    oBCompany.SRSuffix = objReader["SRSuffix"].ToString();
                    oBCompany.SRCounter = objReader["SRCounter"].ToString();
                    oBCompany.SRCounterStart = objReader["SRCounterStart"].ToString();
                    oBCompany.SRFormat = objReader["SRFormat"].ToString();
                    oBCompany.SRCustom = objReader["SRCustom"].ToString();
                    // IsLock is turned to text and then parsed: a stored 1 becomes "1" and then 1,
                    // while a DBNull becomes an empty string and makes Convert.ToInt16 throw
                    // FormatException.
                    oBCompany.IsLock = Convert.ToInt16(objReader["IsLock"].ToString());
                }
                // Null here means no row came back, so callers must check before using the result.
                return oBCompany;
            }
            catch (Exception e) { throw; }
        }
        /// <summary>
        /// Removes the company with this ID, passing LoginID with it; nothing is returned, so the
        /// caller cannot tell from here whether a row existed.
        /// </summary>
        public void Delete(int CompanyID, int LoginID)
        {
            string sSQL = "";
            ParameterList objParameterList = new ParameterList();
            try
            {
                sSQL = "usp_MASTERS_DeleteCompany";
                objParameterList.Add(new SQLParameter("@CompanyID", CompanyID));
                objParameterList.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQL, objParameterList, 0);

            }
            catch (Exception e) { throw; }
        }
        public BOCompanyMasterList GetObjectList(int All = 0)
        {
            string sSQL = "";

            ParameterList objParameterList = new ParameterList();
            DataTableReader objReader;
            //Class Variable Decleration
            BOCompanyMasterList oBCompanyMasterList = new BOCompanyMasterList();
            // One variable is reused, but each row gets a new BOCompanyMaster before it is added,
            // so the list entries are distinct objects.
            BOCompanyMaster oBCompany = null;
            try
            {
                sSQL = "usp_MASTERS_GetCompany";
                objParameterList.Add(new SQLParameter("@ALL", All));
                objReader = ExecuteQuery.ExecuteReader(sSQL, objParameterList);
                // The per-row mapping matches GetObject column for column, so a column change must
                // be made in both places.
                while (objReader.Read())
                {
                    oBCompany = new BOCompanyMaster();
                    oBCompany.CompanyID = Convert.ToInt32(objReader["CompanyID"]);
                    oBCompany.CompanyType = objReader["CompanyType"].ToString();
                    oBCompany.PPrefix = objReader["PPrefix"].ToString();
                    oBCompany.PSuffix = objReader["PSuffix"].ToString();
                    oBCompany.PCounter = objReader["PCounter"].ToString();
                    oBCompany.PCounterStart = objReader["PCounterStart"].ToString();
                    oBCompany.PFormat = objReader["PFormat"].ToString();
                    oBCompany.PCustom = objReader["PCustom"].ToString();
                    oBCompany.PRPrefix = objReader["PRPrefix"].ToString();
                    oBCompany.PRSuffix = objReader["PRSuffix"].ToString();
                    oBCompany.PRCounter = objReader["PRCounter"].ToString();
                    oBCompany.PRCounterStart = objReader["PRCounterStart"].ToString();
                    oBCompany.PRFormat = objReader["PRFormat"].ToString();
                    oBCompany.PRCustom = objReader["PRCustom"].ToString();
                    oBCompany.SPrefix = objReader["SPrefix"].ToString();
                    oBCompany.SSuffix = objReader["SSuffix"].ToString();
                    oBCompany.SCounter = objReader["SCounter"].ToString();
                    oBCompany.SCounterStart = objReader["SCounterStart"].ToString();
                    oBCompany.SFormat = objReader["SFormat"].ToString();
                    oBCompany.SCustom = objReader["SCustom"].ToString();
                    oBCompany.SRPrefix = objReader["SRPrefix"].ToString();
                    oBCompany.SRSuffix = objReader["SRSuffix"].ToString();
                    oBCompany.SRCounter = objReader["SRCounter"].ToString();
                    oBCompany.SRCounterStart = objReader["SRCounterStart"].ToString();
                    oBCompany.SRFormat = objReader["SRFormat"].ToString();
                    oBCompany.SRCustom = objReader["SRCustom"].ToString();
                    // Same IsLock parsing as GetObject: a DBNull in any row throws FormatException
                    // and no list is returned.
                    oBCompany.IsLock = Convert.ToInt16(objReader["IsLock"].ToString());
                    oBCompanyMasterList.Add(oBCompany);
                }
                // With no rows the result is an empty list, never null, unlike GetObject.
                return oBCompanyMasterList;
            }
            catch (Exception e) { throw; }
        }

    }
}
