using AppCore;

namespace InitializeWoWonder
{
    internal static class InitializeMain
    {
        internal static bool WbeEnabled => CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo;
    }
}
