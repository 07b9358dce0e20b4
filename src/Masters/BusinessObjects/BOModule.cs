/*
 * Carries a form's two numeric identifiers and its name, with no logic.
 */
namespace Masters.BusinessObjects
{
    public class BOModule
    {
        public int FormID { get; set; }
        public int ModuleID { get; set; }
        public string FormName { get; set; }
    }
}
