/*
 * A cell data header row shaped like BOBioData: a PatientCellDataID, the INFID, and string date
 * and time. BOCellDataList holds these rows.
 */
using System.Web;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
   public class BOCellData {
       public int PatientCellDataID { get; set; }
       public string INFID { get; set; }
       public string Dated { get; set; }
       public string Times { get; set; }
   }

   public class BOCellDataList : List<BOCellData> {
       public BOCellDataList() { }
   }
}
