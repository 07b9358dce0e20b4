/*
 * Passes email-setup requests to one DLEmailSetup instance and returns whatever it returns. The
 * lookups for centres, doctors and the owner share that same data-layer object. Each method wraps
 * its single call in a try block whose catch uses a bare throw, so any exception reaches the
 * caller with its original stack trace. SaveData chooses between inserting and updating by the
 * record's ID, so callers should leave EmailSetupID at 0 for a new entry.
 */
using System;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLEmailSetup
    {
        /// <summary>
        /// Created along with each BLEmailSetup instance and used by every method below, so all
        /// calls from one instance go through the same data-layer object.
        /// </summary>
        private DLEmailSetup oDLObj = new DLEmailSetup();

        public BOCentreList GetCentreList()
        {
            try
            {
                return oDLObj.GetCentreList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BODoctorList GetDoctorList()
        {
            try
            {
                return oDLObj.GetDoctorList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOOwner GetOwnerList()
        {
            try
            {
                return oDLObj.GetOwnerList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOEmailSetupList GetObjectList()
        {
            try
            {
                return oDLObj.GetObjectList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOEmailSetup GetObject(int EmailSetupId)
        {
            try
            {
                return oDLObj.GetObject(EmailSetupId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOEmailSetup oBOEmail)
        {
            try
            {
                // An ID of 0 marks a record not yet stored and goes to Add; any other value,
                // including a negative one, goes to Update. A null oBOEmail throws
                // NullReferenceException here, before the data layer is reached.
                if (oBOEmail.EmailSetupID == 0)
                {
                    return oDLObj.Add(oBOEmail);
                }
                else
                {
                    return oDLObj.Update(oBOEmail);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(int EmailSetupId, int LoginID)
        {
            try
            {
                oDLObj.Delete(EmailSetupId, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Both arguments are handed on unchanged; how EmailFor and ID pick a setup is decided in
        /// DLEmailSetup.GetEmailSetup.
        /// </summary>
        public BOEmailSetup GetEmailSetup(string EmailFor, int ID)
        {
            try
            {
                return oDLObj.GetEmailSetup(EmailFor, ID);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
