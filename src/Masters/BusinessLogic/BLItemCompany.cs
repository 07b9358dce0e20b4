/*
 * Handles two related lookups, item companies and item types, through one DLItemCompany instance.
 * Each lookup has an active-list method, a combo-list method, a save that picks insert or update
 * by ID, and a delete that returns the data layer's bool. Every call is wrapped in a try block
 * that rethrows unchanged.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
namespace Masters.BusinessLogic
{
    public class BLItemCompany
    {
        /// <summary>
        /// Shared by the company and type methods alike.
        /// </summary>
        private DLItemCompany oDLObj = new DLItemCompany();
        public BOItemCompanyList GetActiveObjectList()
        {
            try
            {
                return oDLObj.GetActiveObjectList();
            }
            catch (Exception)
            {
                throw;
            }
        }
        public BOItemTypeList GetActiveObjectTypeList()
        {
            try
            {
                return oDLObj.GetActiveObjectTypeList();
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int SaveCompany(BOItemCompany oBOobj)
        {
            try
            {
                // ID 0 inserts through SaveCompany; any other ID updates through UpdateCompany.
                if (oBOobj.ID == 0)
                {
                    return oDLObj.SaveCompany(oBOobj);
                }
                else
                {
                    return oDLObj.UpdateCompany(oBOobj);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the bool from DLItemCompany.Delete as is.
        /// </summary>
        public bool Delete(int CompanyID, int LoginID)
        {
            try
            {
                return oDLObj.Delete(CompanyID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Uses the same routing as SaveCompany but for types: ID 0 calls SaveType and anything
        /// else calls UpdateType.
        /// </summary>
        public int SaveType(BOItemType oBOobj)
        {
            try
            {
                if (oBOobj.ID == 0)
                {
                    return oDLObj.SaveType(oBOobj);
                }
                else
                {
                    return oDLObj.UpdateType(oBOobj);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public bool DeleteType(int TypeID, int LoginID)
        {
            try
            {
                return oDLObj.DeleteType(TypeID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// This is separate from GetActiveObjectTypeList; the data layer decides which rows each
        /// one returns.
        /// </summary>
        public BOItemTypeList GetActiveObjectTypeListcombo()
        {
            try
            {
                return oDLObj.GetActiveObjectTypeListcombo();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The public name ends in Combo while the data-layer method it calls is
        /// GetActiveObjectListcombo, so renaming either one needs this call updated.
        /// </summary>
        public BOItemCompanyList GetActiveObjectListCombo()
        {
            try
            {
                return oDLObj.GetActiveObjectListcombo();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
