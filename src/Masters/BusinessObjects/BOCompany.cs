/*
 * A company's ID, name, lock and delete flags and login ID. BOCompanyList is a plain list of
 * companies.
 */
using System.Data.OleDb;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
  public class BOCompany {
        public BOCompany() { }

        public int CID { get; set; }
        public string CName { get; set; }       
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginId { get; set; }


  
  }

  public class BOCompanyList : List<BOCompany> {
      public BOCompanyList() {
      }
  }

}
