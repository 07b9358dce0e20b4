/*
 * A category ID and name pair. BOCategoryList is a plain list of categories.
 */
using System.Data.OleDb;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
  public class BOCategory {
      public BOCategory() { }
      public int CategoryId { get; set; }
      public string CategoryName { get; set; }  
  }

    public class BOCategoryList : List<BOCategory> {
        public BOCategoryList() { }
    }
}
