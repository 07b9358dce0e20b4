/*
 * A test and value string pair for one bio data detail line. BOBioDataDetList holds these lines.
 */
using System.Web;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
  public  class BOBioDataDet {
      public string Test { get; set; }
      public string Values { get; set; }      
  }


  public class BOBioDataDetList : List<BOBioDataDet> {
      public BOBioDataDetList() { }
  }

}
