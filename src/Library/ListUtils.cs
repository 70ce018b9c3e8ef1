using GaldaLia.Classes.Global;

namespace GaldaLia.Library
{
    internal static class ListUtils
    {
        /// <summary>The site's settings, as Current.GetSettingsAsync last read them.</summary>
        internal static GetSiteSettingsObject SettingsSiteList { get; set; }
    }
}
