namespace GaldaLia.Library
{
    internal static class API_Request
    {
        internal const string API_Not_Connected = "No connection to the internet";
        /// <summary>
        /// Names Current.GetSettingsAsync as the call that fills ListUtils.SettingsSiteList.
        /// </summary>
        internal const string API_Not_Connected_Text = "The site's settings are not loaded: call Current.GetSettingsAsync first";
    }
}
