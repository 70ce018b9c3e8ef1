using GaldaLia.Classes.Global;

namespace GaldaLia.Library
{
    internal class ListUtils
    {
        /// <summary>The site's settings, as Current.GetSettingsAsync last read them.</summary>
        internal static GetSiteSettingsObject SettingsSiteList { get; set; }
    }
}
