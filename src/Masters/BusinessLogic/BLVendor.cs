/*
 * Forwards the list, fetch, save and delete calls for vendors to one DLVendor owned by the
 * instance, and rethrows any exception unchanged. GetObjectList's All parameter defaults to 0 and
 * is passed on as given.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
   public class BLVendor
   {
       private DLVendor oDLVendor = new DLVendor();

       public BOVendorList GetObjectList(int All=0) {
           try {
               return this.oDLVendor.GetObjectList( All);
           }
           catch (Exception) {
               throw;
           }
       }

       public BOVendor GetObject(int VendorID) {
           try {
               return oDLVendor.GetObject(VendorID);
           }
           catch (Exception) {
               throw;
           }
       }

       public int SaveData(BOVendor oBOVendorMaster) {
           try {
               // A VendorID of 0 sends the vendor to Add, and any other value goes to Update.
               if (oBOVendorMaster.VendorID == 0) {
                   return oDLVendor.Add(oBOVendorMaster);
               }
               else {
                   return oDLVendor.Update(oBOVendorMaster);
               }
           }
           catch (Exception) {
               throw;
           }
       }

       public void Delete(int VendorID,int LoginID) {
           try {
               oDLVendor.Delete(VendorID,LoginID);
           }
           catch (Exception) {
               throw;
           }
       }
   }
}
