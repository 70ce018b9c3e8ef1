using System.Collections.Generic;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// A user's notification settings: an empty list when there are none, else the settings by name.
    /// </summary>
    public struct NotificationSettingsUnion
    {
        public List<object> AnythingArray;
        public Dictionary<string, string> NotificationSettingsClass;
    }
}
