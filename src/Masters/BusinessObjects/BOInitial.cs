using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    /// <summary>
    /// Name initial, with the gender it goes with.
    /// </summary>
    public class BOInitial
    {
        public int InitialID { get; set; }
        public string InitialName { get; set; }
        public string Gender { get; set; }
        public BOInitial()
        { }
    }
    public class BOInitialList : List<BOInitial>
    {
        public BOInitialList()
        { }
    }
}
