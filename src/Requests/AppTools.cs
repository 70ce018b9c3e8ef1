namespace GaldaLia.Requests
{
    /// <summary>
    /// The error reporter under the name that the gift and friends requests use.
    /// </summary>
    internal static class AppTools
    {
        internal static bool CheckInternetConnection() => Methods.Network.IsConnected;

        internal static string GetToken() => Current.AccessToken;

        internal static string GetLanguageValue(string key) => key;

        internal class Methods : Requests.Methods
        {
        }
    }
}
