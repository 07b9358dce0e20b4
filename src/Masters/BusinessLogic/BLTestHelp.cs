/*
 * Forwards work on test help entries, inserts, comments and worksheets to one DLTestHelp owned by
 * the instance, and rethrows any exception unchanged. Help entries are listed and bulk-deleted by
 * a TestID and ItemID pair, but fetched and deleted singly by their own ID. Inserts take the
 * TestID and ItemID pair, while comments and worksheets are fetched and deleted by TestID alone.
 * SaveHelp is the only method that decides anything, choosing between adding and updating a help
 * entry.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
   public class BLTestHelp
    {

       private DLTestHelp oDLObj = new DLTestHelp();

       public BOTestHelpList GetObjectList(int TestID, int ItemID)
       {
           try
           {
               return oDLObj.GetObjectList(TestID, ItemID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       /// <summary>
       /// Inserts, comments and worksheets have no add method in this class. They are read through
       /// these getters, written through the Update methods below, and removed through the matching
       /// Delete methods.
       /// </summary>
       public BOTestItem GetTestItemInsertByTestID_ItemID(int TestID, int ItemID)
       {
           try
           {
               return oDLObj.GetTestItemInsertByTestID_ItemID(TestID, ItemID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public BOTestItem GetTestCommentByTestID(int TestID)
       {
           try
           {
               return oDLObj.GetTestCommentByTestID(TestID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public BOTest GetTestWorkSheetByTestID(int TestID)
       {
           try
           {
               return oDLObj.GetTestWorkSheetByTestID(TestID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public int SaveHelp(BOTestHelp oBOTestHelp)
       {
           try
           {
               // An ID of 0 marks a new help entry for AddHelp, and any other ID, negatives
               // included, goes to UpdateHelp. For example, ID 0 calls AddHelp and ID 7 calls
               // UpdateHelp.
               if (oBOTestHelp.ID == 0)
               {
                   return oDLObj.AddHelp(oBOTestHelp);
               }
               else
               {
                   return oDLObj.UpdateHelp(oBOTestHelp);
               }
           }
           catch (Exception)
           {

               throw;
           }
       }

       public int UpdateTestInsert(BOTestItem oBOTestItem )
       {
           try
           {
               return oDLObj.UpdateTestInsert(oBOTestItem);
           }
           catch (Exception)
           {

               throw;
           }
       }

       public int UpdateTestComment(BOTestItem oBOTestItem)
       {
           try
           {
               return oDLObj.UpdateTestComment(oBOTestItem);
           }
           catch (Exception)
           {

               throw;
           }
       }

       public int UpdateTestWorkSheet(BOTest oBOTest)
       {
           try
           {
               return oDLObj.UpdateTestWorkSheet(oBOTest);
           }
           catch (Exception)
           {

               throw;
           }
       }

       public BOTestHelp GetTestHelpByID(int ID)
       {
           try
           {
               return oDLObj.GetTestHelpByID(ID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public void DeleteTestHelp(int ID)
       {
           try
           {
              oDLObj.DeleteTestHelp(ID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       /// <summary>
       /// Unlike DeleteTestHelp, which takes one entry's ID, this method takes the TestID and
       /// ItemID pair. Which rows that pair covers is left to the data layer.
       /// </summary>
       public void DeleteTestHelpAll(int TestID, int ItemID)
       {
           try
           {
               oDLObj.DeleteTestHelpAll(TestID, ItemID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public void DeleteTestInsert(int TestID, int ItemID)
       {
           try
           {
               oDLObj.DeleteTestInsert(TestID, ItemID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public void DeleteTestComment(int TestID)
       {
           try
           {
               oDLObj.DeleteTestComment(TestID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public void DeleteTestWorksheet(int TestID)
       {
           try
           {
               oDLObj.DeleteTestWorksheet(TestID);
           }
           catch (Exception)
           {
               throw;
           }
       }

   }
}
