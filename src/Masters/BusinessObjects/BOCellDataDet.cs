/*
 * A test and value string pair for one cell data detail line. BOCellDataDetList holds these lines.
 */
using System.Web;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
  public  class BOCellDataDet {
      public string Test { get; set; }
      public string Values { get; set; }      
  }


  public class BOCellDataDetList : List<BOCellDataDet> {
      public BOCellDataDetList() { }
  }

}
