/*
 * Forwards company master operations to a data-layer object: saving, reading one company by ID,
 * deleting with the acting login's ID, and listing with an optional All flag that defaults to 0.
 * Exceptions are rethrown with their original stack trace.
 */
namespace Masters.BusinessLogic
{
    using System;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;
    

    public class BLCompanyMaster
    {
        /// <summary>
        /// One instance per business object, shared by all four methods.
        /// </summary>
        dls.DLCompanyMaster oDLCompany = new dls.DLCompanyMaster();

        #region Constructor
        public BLCompanyMaster()
        {
            //Constructor
        }
        #endregion

        public int SaveData(bos.BOCompanyMaster oBOCompanyMaster)
        {
            try
            {
                // CompanyID 0 means a new company and calls Add; any other value, negative
                // included, calls Update, so 3 updates company 3. The data layer's int is returned
                // unchanged.
                if (oBOCompanyMaster.CompanyID == 0)
                {
                    return oDLCompany.Add(oBOCompanyMaster);
                }
                else
                {
                    return oDLCompany.Update(oBOCompanyMaster);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOCompanyMaster GetObject(int CompanyID)
        {
            try
            {
                return oDLCompany.GetObject(CompanyID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int CompanyID, int LoginID)
        {
            try
            {
                oDLCompany.Delete(CompanyID, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOCompanyMasterList GetObjectList(int All = 0)
        {
            try
            {
                return oDLCompany.GetObjectList(All);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
