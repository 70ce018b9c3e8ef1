namespace GaldaLia.Library
{
    internal static class Constant
    {
        /// <summary>
        /// The values are their own names, not display text.
        /// </summary>
        internal const string ErrorNetworkMessage = nameof(ErrorNetworkMessage);
        internal const string ErrorAccessTokenMessage = nameof(ErrorAccessTokenMessage);
    }
}
