using System.Collections.Generic;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// A group's custom fields: an empty list when there are none, else the values by name.
    /// </summary>
    public struct FieldsUnion
    {
        public List<object> AnythingArray;
        public Dictionary<string, string> FieldsClass;
    }
}
