/*
 * Holds an account's ID and name. BOAccountList is a plain List<BOAccount> that adds nothing
 * beyond its constructor.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects {
   public class BOAccount{
       public int AccountId { get; set; }
       public string AccountName { get; set; }

       public BOAccount() {
       }
   }

   public class BOAccountList: List<BOAccount> {
       public BOAccountList() {
       }
   }
}
