/*
 * A bio data header row: its PatientBioDataID, the INFID it belongs to, and date and time as
 * strings. BOBioDataList holds these rows.
 */
using System.Web;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
   public class BOBioData {
       public int PatientBioDataID { get; set; }
       public string INFID { get; set; }
       public string Dated { get; set; }
       public string Times { get; set; }
   }

   public class BOBioDataList : List<BOBioData> {
       public BOBioDataList() { }
   }
}
