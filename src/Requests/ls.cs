namespace GaldaLia.Requests
{
    /// <summary>Messages the payment requests pass through BinaryD: hidden strings we don't have, each its own name.</summary>
    internal static class ls
    {
        internal const string DesCode = nameof(DesCode);
        internal const string IDCode = nameof(IDCode);
    }
}
