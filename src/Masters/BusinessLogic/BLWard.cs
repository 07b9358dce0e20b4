/*
 * Forwards ward and room work to one DLWard owned by the instance and rethrows any exception
 * unchanged. Wards are listed, fetched and saved whole, with SaveData choosing Add or Update by
 * WardID. Rooms within a ward are changed one at a time through UpdateDeleteRoom and checked
 * through CheckRoom. Room lists come in three forms: all active rooms, active available rooms for
 * a SessionID, and status rows filtered by All.
 */
using System;
using System.Collections.Generic;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
   public class BLWard
   {

       private DLWard oDLObj = new DLWard();

       public List<BOWard> GetObjectList() {
           try {
               return oDLObj.GetObjectList();
           }
           catch (Exception) {
               throw;
           }
       }

       public BOWard GetObject(int WardId) {
           try {
               return oDLObj.GetObject(WardId);
           }
           catch (Exception) {
               throw;
           }
       }

       public int SaveData(BOWard oBOWard) {
           try {
               // A WardID of 0 calls Add, and any other value calls Update.
               if (oBOWard.WardID == 0) {
                   return oDLObj.Add(oBOWard);
               }
               else {
                   return oDLObj.Update(oBOWard);
               }
           }
           catch (Exception) {
               throw;
           }
       }

       /// <summary>
       /// Work is a string that nothing here checks, so whatever value the caller passes reaches
       /// the data layer as is.
       /// </summary>
       public void UpdateDeleteRoom(int WardId, int RoomId, string Work) {
           try {
               oDLObj.UpdateDeleteRoom(WardId, RoomId, Work);
           }
           catch (Exception) {
               throw;
           }
       }

       public List<BORoom> GetActiveRoomList() {
           try {
               return oDLObj.GetActiveRoomList();
           }
           catch (Exception) {
               throw;
           }
       }

       public List<BORoom> GetActiveAvailableRoomList(int SessionID)
       {
           try
           {
               return oDLObj.GetActiveAvailableRoomList(SessionID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public int CheckRoom(int WardId, int RoomId) {
           try {
               return oDLObj.CheckRoom(WardId, RoomId);
           }
           catch (Exception) {
               throw;
           }
       }

       /// <summary>
       /// Unlike GetObjectList in BLTestGroup and BLVendor, All has no default here, so every
       /// caller must supply it.
       /// </summary>
       public List<BOWardRoomList> GetRoomStatusList(int All) {
           try {
               return oDLObj.GetRoomStatusList(All);
           }
           catch (Exception) {
               throw;
           }
       }

   }
}
