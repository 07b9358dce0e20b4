/*
 * Forwards test results, plus the cell and bio data held per INFID, to one DLTestResult owned by
 * the instance, and rethrows any exception unchanged. Results are read, saved and deleted per
 * BookingID and TestGroupID. The cell and bio methods are keyed by an INFID string, a sample date
 * string and an IsCapture flag. GetCellDataList returns BOCellData rows whose PatientCellDataID
 * can then be passed to GetCellDataDetList.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System.Data;

namespace Masters.BusinessLogic
{
   public class BLTestResult
   {

       DLTestResult oDLObj = new DLTestResult();

       public BOTestResultItemList GetTestResultItemList(int BookingID, int TestGroupID ) {
           try {
               return oDLObj.GetTestResultItemList(BookingID, TestGroupID);
           }
           catch (Exception) {
               throw;
           }
       }

       public DataTable GetPatientDetails(int BookingID) {
           try {
               return oDLObj.GetPatientDetails(BookingID);
           }
           catch (Exception) {
               throw;
           }
       }

       /// <summary>
       /// ResultDate and ResultTime arrive as strings and are not parsed or checked here before
       /// they reach the data layer.
       /// </summary>
       public int SaveData(BOTestResultItemList oBObj, string ResultDate, string ResultTime, int  LoginID, int TestGroupID ) {
           try {
               return oDLObj.Add(oBObj, ResultDate, ResultTime, LoginID, TestGroupID);
           }
           catch (Exception) {
               throw;
           }
       }

       /// <summary>
       /// LoginID is passed alongside the BookingID and TestGroupID pair. The method returns void,
       /// so a failure reaches the caller only as an exception.
       /// </summary>
       public void Delete(int BookingID, int TestGroupID, int LoginID) {
           try {
               oDLObj.Delete(BookingID, TestGroupID, LoginID);
           }
           catch (Exception) {
               throw;
           }
       }

       public int UpdateCellData(string INFID, string Dated, string CellType) {
           try {
               return oDLObj.UpdateCellData(INFID, Dated, CellType);
           }
           catch (Exception) {
               throw;
           }
       }

       public DataTable GetINTDetails(string INFID, string CellType, int IsCapture, string SampleDate) {
           try {
               return oDLObj.GetINTDetails(INFID, CellType,IsCapture,SampleDate);
           }
           catch (Exception) {
               throw;
           }
       }

       /// <summary>
       /// The argument order differs from GetINTDetails: CellType comes first and InfID last.
       /// Callers must follow each signature rather than reuse one argument list.
       /// </summary>
       public BOCellDataList GetCellDataList(string CellType, int IsCapture, string SampleDate,string InfID) {
           try {
               return oDLObj.GetCellDataList(CellType, IsCapture, SampleDate,InfID);
           }
           catch (Exception) {
               throw;
           }
       }

       public DataTable GetBIOCellData(string INFID, int IsCapture, string SampleDate) {
           try {
               return oDLObj.GetBIOCellData(INFID, IsCapture, SampleDate);
           }
           catch (Exception) {
               throw;
           }
       }

        /// <summary>
        /// The INFID position also differs between the two bio methods: it is last here but first
        /// in GetBioDataDetList.
        /// </summary>
        public BOBioDataList GetBioDataList(int IsCapture, string SampleDate,string InfID) {
           try {
               return oDLObj.GetBioDataList(IsCapture, SampleDate,InfID);
           }
           catch (Exception) {
               throw;
           }
       }

        public BOBioDataDetList GetBioDataDetList(string INFID,int IsCapture,string SampleDate) {
            try {
                return oDLObj.GetBioDataDetList(INFID,IsCapture,SampleDate);
            }
            catch (Exception) {
                throw;
            }
        }

       /// <summary>
       /// Expects a PatientCellDataID, such as one taken from a BOCellData row returned by
       /// GetCellDataList.
       /// </summary>
       public BOCellDataDetList GetCellDataDetList(int PatientCellDataID) {
           try {
               return oDLObj.GetCellDataDetList(PatientCellDataID);
           }
           catch (Exception) {
               throw;
           }
       }

        public int UpdateBioData(string INFID,string Dated)
        {
            try
            {
                return oDLObj.UpdateBioData(INFID,Dated);
            }
            catch (Exception)
            {
                throw;
            }
        }


   }
}
