/*
 * Holds five permission flags for a form (add, delete, modify, print and browse), all false until
 * set.
 */
namespace Security.BusinessObjects
{
    public class FormAuthority
    {
        #region Constructors

        public FormAuthority()
        {
        }
        #endregion

        #region Properties

        public bool CanAdd { get; set; }
        public bool CanDelete { get; set; }
        public bool CanModify { get; set; }
        public bool CanPrint { get; set; }
        public bool CanBrowse { get; set; }

        #endregion
    }
}
