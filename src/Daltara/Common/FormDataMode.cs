/*
 * Names three form states, numbered from one, so zero matches no member.
 */
namespace Daltara.Common
{
    public enum FormDataMode
    {
        AddNew = 1,
        Modify = 2,
        Cancelled = 3
    }
}
