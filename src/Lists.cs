namespace GaldaLia
{
    /// <summary>
    /// Endpoints of the site's API that Initialize makes ready.
    /// </summary>
    internal class Lists
    {
        internal string API_Get_Settings => InitializeWoWonder.Endpoint("get-settings");
    }
}
