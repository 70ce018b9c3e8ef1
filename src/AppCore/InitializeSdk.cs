namespace AppCore
{
    /// <summary>
    /// The set-up flag and the site data under the names that the gift and friends requests use.
    /// </summary>
    internal static class InitializeSdk
    {
        internal static bool IsLogin => CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo;
        internal static DE Instance => GaldaLia.InitializeWoWonder.DServer;
    }
}
