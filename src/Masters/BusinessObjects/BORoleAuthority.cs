/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
namespace Masters.BusinessObjects
{
    public class BORoleAuthority
    {
        public BORoleAuthority()
        {
        }
    }
}
