/*
 * Wraps DLPatientCharges for charge lines and room records, both keyed by IPDID. Charge rows are
 * listed, summarised by a view type, fetched, deleted and saved, and the save chooses insert or
 * update by PCID. Room methods list available rooms, read and update room details, undo them for a
 * head and list room charges. No method adds logic beyond the save branch, and each catch rethrows
 * the original exception.
 */
using System;
using System.Collections.Generic;
using Masters.DataAccessLayer;
using Masters.BusinessObjects;

namespace Masters.BusinessLogic
{
    public class BLPatientCharges
    {
        DLPatientCharges oDLObj = new DLPatientCharges();
        
        public List<BOPatientCharges> GetObjectList(int IPDID)
        {
            try 
	        {	        
                return oDLObj.GetObjectList(IPDID);
	        }
	        catch (Exception)
	        {		
		        throw;
	        }
        }

        /// <summary>
        /// ViewType goes to the data layer unchanged, and the data layer decides which summary it
        /// selects.
        /// </summary>
        public List<BOPatientCharges> GetObjectListSummary(int IPDID,string ViewType)
        {
            try
            {
                return oDLObj.GetObjectListSummary(IPDID,ViewType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOPatientCharges GetObject(int PCID)
        {
            try
            {
                return oDLObj.GetObject(PCID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Forwards the bill and IPD ids together with the charge id, and hands back the data
        /// layer's bool as it is.
        /// </summary>
        public bool Delete(int PCID,int BillID,int IPDID,int LoginID)
        {
            try
            {
                return oDLObj.Delete(PCID,BillID,IPDID,LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOPatientCharges oBObj)
        {
            try
            {
                // A PCID of 0 inserts a new charge. A PCID such as 42 updates the existing row.
                if (oBObj.PCID == 0)
                    return oDLObj.Add(oBObj);
                else
                    return oDLObj.Update(oBObj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// BindFor and SessionID are forwarded unchanged, and the room list is built entirely by
        /// the data layer.
        /// </summary>
        public List<BORoom> GetActiveAvailableRoomsByIPDID(int IPDID, string BindFor, int SessionID)
        {
            try
            {
                return oDLObj.GetActiveAvailableRoomsByIPDID(IPDID, BindFor, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOIPDRoomDetails GetRoomDetailsByIPDID(int IPDID)
        {
            try
            {
                return oDLObj.GetRoomDetailsByIPDID(IPDID);

            }
            catch (Exception)
            {
                throw;
            }
        }

        public int UpdateRoomDetails(BOIPDRoomDetails oBObj)
        {
            try
            {
                return oDLObj.UpdateRoomDetails(oBObj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the data layer's string unchanged; its meaning is set there.
        /// </summary>
        public string UndoRoomDetails(int IPDID, int HeadID, int LoginID)
        {
            try
            {
                return oDLObj.UndoRoomDetails(IPDID, HeadID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public List<BOIPDRoomShifting> GetRoomChargesList(int IPDID, int HeadID)
        {
            try
            {
                return oDLObj.GetRoomChargesList(IPDID, HeadID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
