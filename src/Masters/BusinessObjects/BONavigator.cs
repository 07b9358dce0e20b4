/*
 * Empty class whose only member is a public parameterless constructor.
 */
namespace Masters.BusinessObjects
{
    public class BONavigator
    {
        public BONavigator()
        {
        }
    }
}
