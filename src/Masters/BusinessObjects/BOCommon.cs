/*
 * A general ID and name pair, with a list type that adds nothing.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects {
  public  class BOCommon {
      public int Id { get; set; }
      public string Name { get; set; }
  }

  public class BOCommonList:List<BOCommon> {
  }
}
