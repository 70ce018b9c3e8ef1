namespace GaldaLia
{
    /// <summary>
    /// Messages the request files pass through BinaryD: hidden strings we don't have, each its own name.
    /// </summary>
    internal static class Resource
    {
        internal static class String
        {
            internal const string Lbl_Login_required = nameof(Lbl_Login_required);
            internal const string Lbl_YourSessionHasExpired = nameof(Lbl_YourSessionHasExpired);
        }
    }
}
