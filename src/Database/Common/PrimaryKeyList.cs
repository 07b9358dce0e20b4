/*
 * A named List of Key values that adds no members.
 */
namespace Database.Common
{
    #region Using

    using System.Collections.Generic;

    #endregion

    public class PrimaryKeyList : List<Key> { }
}
