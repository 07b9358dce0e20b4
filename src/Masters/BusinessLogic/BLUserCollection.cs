/*
 * Passes a whr string unchanged to DLUserCollection.GetObjectList, returns the resulting DataTable
 * and rethrows any exception.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System.Data;

namespace Masters.BusinessLogic
{
   public class BLUserCollection
   {
       private DLUserCollection oDLObj = new DLUserCollection();

       public DataTable GetObjectList(string whr) {
           try {

               return oDLObj.GetObjectList(whr);
           }
           catch (Exception) {
               throw;
           }
       }

   }
}
