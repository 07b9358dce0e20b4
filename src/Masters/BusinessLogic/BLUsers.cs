/*
 * Forwards user and role work to one DLUsers owned by the instance and rethrows any exception
 * unchanged. SaveData alone branches, sending new users to Add and existing ones to Update. Delete
 * passes the acting LoginID along with the UserId.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;


namespace Masters.BusinessLogic
{
  public  class BLUsers
  {
      private DLUsers oDLObj = new DLUsers();
            
      /// <summary>
      /// The names do not line up here: GetRoleList calls the data layer's GetUserRoleList, while
      /// GetActiveRoleList calls the method with the same name.
      /// </summary>
      public BORoleList GetRoleList() {
          try {
              return oDLObj.GetUserRoleList();
          }
          catch (Exception) {

              throw;
          }
      }

      public BORoleList GetActiveRoleList() {
          try {
              return this.oDLObj.GetActiveRoleList();
          }
          catch (Exception) {

              throw;
          }
      }

      public BOUsersList GetObjectList() {
          try {
              return this.oDLObj.GetObjectList();
          }
          catch (Exception) {

              throw;
          }
      }

      public BOUsers GetObject(int UserId) {
          try {
              return oDLObj.GetObject(UserId);
          }
          catch (Exception) {

              throw;
          }
      }

      public void Delete(int UserId, int LoginID) {
          try {
              oDLObj.Delete(UserId, LoginID);
          }
          catch (Exception) {
              throw;
          }
      }

      public int SaveData(BOUsers oBOUser) {
          try {
              // A UserId of 0 means a new user, and every other value, including a negative one,
              // goes to Update. For example, 0 calls Add and 15 calls Update.
              if (oBOUser.UserId == 0) {
                  return oDLObj.Add(oBOUser);
              }
              else {
                  return oDLObj.Update(oBOUser);
              }
          }
          catch (Exception) {
              throw;
          }
      }

      public BOUsersList GetActiveUserList() {
          try {
              return oDLObj.GetActiveUserList();
          }
          catch (Exception) {
              throw;
          }
      }

      /// <summary>
      /// RoleID and UserID are both passed through, and how they combine is settled in the data
      /// layer.
      /// </summary>
      public BOUsersList GetObjectListByUserRole(int RoleID,int UserID)
      {
          try
          {
              return oDLObj.GetObjectListByUserRole(RoleID,UserID);
          }
          catch (Exception)
          {
              throw;
          }
      }


  }
}
