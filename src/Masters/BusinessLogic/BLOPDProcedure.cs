/*
 * Forwards OPD procedure work from the business layer to one DLOPDProcedure, which is created with
 * each BLOPDProcedure object and used by all of its methods. SaveData is the only method that
 * makes a choice: it picks the data layer's Update or Add from the procedure's ID. The other
 * methods pass their arguments through unchanged and return whatever the data layer returns. Each
 * call sits in a catch that rethrows the same exception, so failures reach the caller with the
 * data layer's original stack trace.
 */
using System;
using System.Collections.Generic;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System.Data;

namespace Masters.BusinessLogic
{
   public class BLOPDProcedure
   {

       /// <summary>
       /// Each BLOPDProcedure builds its own data-layer object here, so two business objects never
       /// share one DLOPDProcedure instance.
       /// </summary>
       DLOPDProcedure oDLObj = new DLOPDProcedure();

       public int SaveData(BOOPDProcedureRegistration oBObj)
       {
           try
           {
               // Any positive ID counts as an existing record and is updated, while zero or a
               // negative ID is added. For example, ID 12 calls Update, and ID 0 or -1 calls Add.
               if (oBObj.OPDProcedure.OPDProcedureID > 0)
               {
                   return oDLObj.Update(oBObj);
               }
               else
               {
                   return oDLObj.Add(oBObj);
               }
           }
           catch (Exception)
           {
               // A bare throw rethrows the caught exception with its stack trace intact, so this
               // catch and the identical ones below change nothing for the caller.
               throw;
           }
       }

       public DataTable GetReceiptNo_Key(int BillTypeID,int SessionID,DateTime RDate)
       {
           try
           {                
               return oDLObj.GetReceiptNo_Key(BillTypeID,SessionID,RDate);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public BOOPDProcedureRegistration GetOPDProcedureObject(int OPDProcedureID)
       {
           try
           {
               return oDLObj.GetOPDProcedureObject(OPDProcedureID);
           }
           catch (Exception)
           {
               throw;
           }
       }


       /// <summary>
       /// This method and GetOPDProcedureIDByBarcode do the same lookup, one keyed by RegNo and one
       /// by Barcode. Both take the date as an unparsed string, so its format is set by the caller
       /// and the data layer.
       /// </summary>
       public int GetOPDProcedureIDByRegNo(long RegNo,string OPDProcedureDate,int SessionID )
       {
           try
           {
               return oDLObj.GetOPDProcedureIDByRegNo(RegNo,OPDProcedureDate,SessionID);
           }
           catch (Exception)
           {
               throw;
           }
       }
       public int GetOPDProcedureIDByBarcode(long Barcode, string OPDProcedureDate, int SessionID)
       {
           try
           {
               return oDLObj.GetOPDProcedureIDByBarcode(Barcode, OPDProcedureDate, SessionID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public void CancelOPDProcedure(int OPDProcedureID, string CancelRemark, int CancelByID)
       {
           try
           {
               oDLObj.CancelOPDProcedure(OPDProcedureID, CancelRemark, CancelByID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public List<BOOPDProcedure> GetObjectList(string FDate, string TDate,int SessionID)
       {
           try
           {
               return oDLObj.GetObjectList(FDate,TDate,SessionID);
           }
           catch (Exception)
           {
               throw;
           }
       }


       public DataTable GetTestListByDeptID_BillTypeID(int DeptID, int BillTypeID)
       {
           try
           {
               return oDLObj.GetTestListByDeptID_BillTypeID(DeptID, BillTypeID);
           }
           catch (Exception)
           {
               throw;
           }
       }

       public List<BOOPD> GetOPDList(string FDate, string TDate, int SessionID)
       {
           try
           {
               return oDLObj.GetOPDList(FDate, TDate, SessionID);
           }
           catch (Exception)
           {
               throw;
           }
       }



   }
}
