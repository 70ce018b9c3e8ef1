namespace AppCore
{
    /// <summary>
    /// The set-up flag under the name that the gift and friends requests use.
    /// </summary>
    internal static class InitializeSdk
    {
        internal static bool IsLogin => CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo;
    }
}
