/*
 * Forwards test group work to one DLTestGroup owned by the instance, returns its results and
 * rethrows any exception unchanged. SaveData is the only method with a decision: it sends a new
 * group to Add and any other group to Update.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
   public class BLTestGroup
   {

       private DLTestGroup oDLObj = new DLTestGroup();

       /// <summary>
       /// All defaults to 0 and is passed through as given. Its effect on which groups are listed
       /// is decided in the data layer.
       /// </summary>
       public BOTestGroupList GetObjectList(int All=0) {
           try {
               return oDLObj.GetObjectList(All);
           }
           catch (Exception) {
               throw;
           }
       }

       public BOTestGroup GetObject(int GroupID) {
           try {
               return oDLObj.GetObject(GroupID);
           }
           catch (Exception) {
               throw;
           }
       }

       public bool Delete(int GroupID, int LoginID) {
           try {
               return oDLObj.Delete(GroupID, LoginID);
           }
           catch (Exception) {
               throw;
           }
       }

       public int SaveData(BOTestGroup oBOTestGroup) {
           try {
               // Only a GroupID of exactly 0 counts as new. Any other value, including a negative
               // one, goes to Update.
               if (oBOTestGroup.GroupID == 0) {
                   return oDLObj.Add(oBOTestGroup);
               }
               else {
                   return oDLObj.Update(oBOTestGroup);
               }
           }
           catch (Exception) {
               throw;
           }
       }

       public BOTestList GetTestListByGroupId(int GroupId) {
           try {
               return oDLObj.GetTestListByGroupId(GroupId);
           }
           catch (Exception) {
               throw;
           }
       }

       public int CheckSNoExist(int GroupID, int GroupSNo) {
           try {
               return oDLObj.CheckSNoExist(GroupID, GroupSNo);
           }
           catch (Exception) {
               throw;
           }
       }

       public void UpdateTestSNo(int GroupID, int LoginId ) {
           try {
               oDLObj.UpdateTestSNo(GroupID, LoginId);
           }
           catch (Exception) {
               throw;
           }
       }

   }
}
