namespace AppCore
{
    /// <summary>
    /// Looks up a hidden string of the library: the text is given back as it stands.
    /// </summary>
    internal static class c00025d
    {
        internal static string m000011(string text, int key) => text;
    }
}
