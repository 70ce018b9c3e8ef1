namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// Endpoints and messages under the container that some request files import.
    /// </summary>
    internal static class GlobalVariables
    {
        internal const string NoInternetConnection = nameof(NoInternetConnection);
        internal const string AccountDoesNotExist = nameof(AccountDoesNotExist);

        internal class WoWonder_Endpoints : InitializeWoWonder.WoWonder_Endpoints
        {
        }
    }
}
