/*
 * Loads, lists, inserts, updates and deletes medicine records through five stored procedures,
 * mapping columns by name onto BOMedicine and BOMedicineList. GetObject and GetObjectList read the
 * same core columns, but only the list also fills CName and SaltName, so objects from GetObject
 * keep their defaults for those two. Add, Update and Delete send the key or the medicine's fields
 * plus LoginID. Add reads the new MedID back from an output parameter, while Update returns the
 * MedID it was given. No state is shared between calls, and every exception is rethrown to the
 * caller unchanged.
 */
using System;
using System.Data;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLMedicine
    {
        #region "READ"
        /// <summary>
        /// Returns null when no row matches MedID; if several rows come back, the last one read is
        /// kept. The reader is closed before the object is returned.
        /// </summary>
        public BOMedicine GetObject(int MedID)
        {
            string spName = "";
            DataTableReader oReader;
            BOMedicine oBOMedicine = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                spName = "Medicine_GetMedicineByID";
                oParameterList.Add(new SQLParameter("@MedID", MedID));
                oReader = ExecuteQuery.ExecuteReader(spName, oParameterList);
                while (oReader.Read())
                {
                    oBOMedicine = new BOMedicine();
                    oBOMedicine.MedID = Convert.ToInt32(oReader["MedID"]);
                    oBOMedicine.MedCode = oReader["MedCode"].ToString();
                    oBOMedicine.MedName = oReader["MedName"].ToString();
                    oBOMedicine.GenricName = oReader["GenricName"].ToString();
                    // Numeric columns go through Convert.ToInt32, so a DBNull in SaltID, Days or
                    // CompanyID throws InvalidCastException instead of yielding zero, whereas text
                    // columns turn DBNull into an empty string.
                    oBOMedicine.SaltID = Convert.ToInt32(oReader["SaltID"]);
                    oBOMedicine.MedType = oReader["MedType"].ToString();
                    oBOMedicine.Dosage = oReader["Dosage"].ToString();
                    oBOMedicine.DosageRemark = oReader["DosageRemark"].ToString();
                    oBOMedicine.Days = Convert.ToInt32(oReader["Days"]);
                    oBOMedicine.CompanyID = Convert.ToInt32(oReader["CompanyID"]);
                    // Both flags are parsed from their text form, which accepts only "True" or
                    // "False" in any case; a DBNull column becomes an empty string and throws
                    // FormatException.
                    oBOMedicine.IsExternal = Convert.ToBoolean(oReader["IsExternal"].ToString());
                    oBOMedicine.IsLock = Convert.ToBoolean(oReader["IsLock"].ToString());
                }

                oReader.Close();
                return oBOMedicine;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region "CRUD"
        public int Add(BOMedicine oBMed)
        {
            ParameterList spParameterList = new ParameterList();
            string spName = "";
            
            try
            {
                spName = "Medicine_InsertMedicine";
                // @MedID is added first and made InputOutput so that, after the call, index 0
                // holds whatever MedID the procedure writes back; reordering the parameters would
                // make the return value read the wrong one. For example, an input MedID of 0 that
                // the procedure sets to 17 makes Add return 17.
                spParameterList.Add(new SQLParameter("@MedID", oBMed.MedID));
                spParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                spParameterList.Add(new SQLParameter("@MedCode", oBMed.MedCode));
                spParameterList.Add(new SQLParameter("@MedName", oBMed.MedName));
                spParameterList.Add(new SQLParameter("@GenricName",oBMed.GenricName));
                spParameterList.Add(new SQLParameter("@SaltID", oBMed.SaltID));
                spParameterList.Add(new SQLParameter("@MedType", oBMed.MedType));
                spParameterList.Add(new SQLParameter("@Dosage", oBMed.Dosage));
                spParameterList.Add(new SQLParameter("@DosageRemark", oBMed.DosageRemark));
                spParameterList.Add(new SQLParameter("@Days", oBMed.Days));
                spParameterList.Add(new SQLParameter("@CompanyID", oBMed.CompanyID));
                spParameterList.Add(new SQLParameter("@IsExternal", oBMed.IsExternal));
                spParameterList.Add(new SQLParameter("@IsLock", oBMed.IsLock));
                spParameterList.Add(new SQLParameter("@LoginID", oBMed.LoginID));

                ExecuteQuery.ExecuteNonQuery(spName, spParameterList, 0);
                return Convert.ToInt32(spParameterList[0].ParameterValue);
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        public int Update(BOMedicine oBMed)
        {
            ParameterList spParameterList = new ParameterList();
            string spName = "";


            try
            {
                spName = "Medicine_UpdateMedicine";
                // Sends the same thirteen parameters as Add, but all as input only, so no value
                // comes back from the database and the method returns the MedID it was given.
                spParameterList.Add(new SQLParameter("@MedID", oBMed.MedID));
                spParameterList.Add(new SQLParameter("@MedCode", oBMed.MedCode));
                spParameterList.Add(new SQLParameter("@MedName", oBMed.MedName));
                spParameterList.Add(new SQLParameter("@GenricName", oBMed.GenricName));
                spParameterList.Add(new SQLParameter("@SaltID", oBMed.SaltID));
                spParameterList.Add(new SQLParameter("@MedType", oBMed.MedType));
                spParameterList.Add(new SQLParameter("@Dosage", oBMed.Dosage));
                spParameterList.Add(new SQLParameter("@DosageRemark", oBMed.DosageRemark));
                spParameterList.Add(new SQLParameter("@Days", oBMed.Days));
                spParameterList.Add(new SQLParameter("@CompanyID", oBMed.CompanyID));
                spParameterList.Add(new SQLParameter("@IsExternal", oBMed.IsExternal));
                spParameterList.Add(new SQLParameter("@IsLock", oBMed.IsLock));
                spParameterList.Add(new SQLParameter("@LoginID", oBMed.LoginID));
                
                ExecuteQuery.ExecuteNonQuery(spName, spParameterList, 0);
                return oBMed.MedID;
            }
            catch (Exception)
            {                
                throw;
            }           
        }
        #endregion

        public BOMedicineList GetObjectList(int All = 0)
        {
            string spName = "";
            DataTableReader oReader;
            BOMedicineList oBOMedicineList = new BOMedicineList();
            BOMedicine oBOMedicine = null;
            ParameterList oParameterList = new ParameterList();

            try
            {
                spName = "Medicine_GetMedicineList";
                oParameterList.Add(new SQLParameter("@All", All));
                oReader = ExecuteQuery.ExecuteReader(spName, oParameterList);
                while (oReader.Read())
                {
                    oBOMedicine = new BOMedicine();
                    oBOMedicine.MedID = Convert.ToInt32(oReader["MedID"]);
                    oBOMedicine.MedCode = oReader["MedCode"].ToString();
                    oBOMedicine.MedName = oReader["MedName"].ToString();
                    oBOMedicine.GenricName = oReader["GenricName"].ToString();
                    oBOMedicine.SaltID = Convert.ToInt32(oReader["SaltID"]);
                    oBOMedicine.MedType = oReader["MedType"].ToString();
                    oBOMedicine.Dosage = oReader["Dosage"].ToString();
                    // CName and SaltName are read only in this method, so the list procedure must
                    // return these two extra columns; otherwise looking them up by name on the
                    // DataTableReader throws.
                    oBOMedicine.CName = oReader["CName"].ToString();
                    oBOMedicine.SaltName = oReader["SaltName"].ToString();
                    oBOMedicine.DosageRemark = oReader["DosageRemark"].ToString();
                    oBOMedicine.Days = Convert.ToInt32(oReader["Days"]);
                    oBOMedicine.CompanyID = Convert.ToInt32(oReader["CompanyID"]);
                    oBOMedicine.IsExternal = Convert.ToBoolean(oReader["IsExternal"].ToString());
                    oBOMedicine.IsLock = Convert.ToBoolean(oReader["IsLock"].ToString());
                    oBOMedicineList.Add(oBOMedicine);
                }

                return oBOMedicineList;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns true whenever the procedure call completes without an exception. It does not
        /// check whether a row with that MedID existed, so it never returns false.
        /// </summary>
        public bool Delete(int MedID, int LoginID)
        {
            string spName = "";
            ParameterList oParameterList = new ParameterList();
            try
            {
                spName = "Medicine_DeleteMedicine";
                oParameterList.Add(new SQLParameter("@MedID", MedID));
                oParameterList.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(spName, oParameterList, 0);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
