namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// Endpoints and messages under the container that some request files import.
    /// </summary>
    internal static class GlobalVariables
    {
        internal class WoWonder_Endpoints : InitializeWoWonder.WoWonder_Endpoints
        {
        }
    }
}
