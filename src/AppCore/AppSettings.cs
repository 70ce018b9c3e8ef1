namespace AppCore
{
    internal static class AppSettings
    {
        internal static bool TurnSecureProtocol => CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo;
    }
}
