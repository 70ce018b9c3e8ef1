using System.Collections.Generic;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.Pocks
{
    /// <summary>
    /// A user's data: an empty list when there is none, else the user.
    /// </summary>
    public struct UserDataUnion
    {
        public List<object> AnythingArray;
        public UserDataObject UserDataClass;
    }
}
