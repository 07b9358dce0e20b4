/*
 * Passes medicine master fetch, save, list and delete calls to one DLMedicine instance and
 * rethrows any failure unchanged. SaveData chooses insert or update by MedID, and Delete returns
 * the data layer's bool rather than void.
 */
using System;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;
namespace Masters.BusinessLogic
{
    public class BLMedicine
    {
        private DLMedicine oDLObj = new DLMedicine();

         public BOMedicine GetObject(int MedID)
        {
            try
            {
                return oDLObj.GetObject(MedID);
            }
            catch (Exception)
            {
                throw;
            }
        }

         public int SaveData(BOMedicine oBOMed)
         {
             try
             {
                 // MedID 0 calls Add; any other MedID calls Update.
                 if (oBOMed.MedID == 0)
                 {
                     return oDLObj.Add(oBOMed);
                 }
                 else
                 {
                     return oDLObj.Update(oBOMed);
                 }
             }
             catch (Exception)
             {
                 throw;
             }
         }

         /// <summary>
         /// All defaults to 0 and is passed straight to DLMedicine.GetObjectList.
         /// </summary>
         public BOMedicineList GetObjectList(int All = 0)
         {
             try
             {
                 return oDLObj.GetObjectList(All);
             }
             catch (Exception)
             {
                 throw;
             }
         }

         /// <summary>
         /// The bool comes directly from DLMedicine.Delete.
         /// </summary>
         public bool Delete(int MedID, int LoginID)
         {
             try
             {
                 return oDLObj.Delete(MedID, LoginID);
             }
             catch (Exception)
             {
                 throw;
             }
         }

    }
}
