namespace GaldaLia
{
    internal static class StringExtensions
    {
        /// <summary>
        /// Looks up a hidden string of the library: the text is given back as it stands.
        /// </summary>
        internal static string Decrypt(this string text) => text;

        internal static string OrEmpty(this string text) => text ?? "";
    }
}
