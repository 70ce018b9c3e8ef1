using System.Collections.Generic;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// A user's details: an empty list when there are none, else the counts by name.
    /// </summary>
    public struct DetailsUnion
    {
        public List<object> AnythingArray;
        public Dictionary<string, string> DetailsClass;
    }
}
