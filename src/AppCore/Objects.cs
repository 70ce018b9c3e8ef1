namespace AppCore
{
    /// <summary>
    /// Looks up a hidden string of the library: the text is given back as it stands.
    /// </summary>
    internal static class Objects
    {
        internal static string GetString(string text, int key) => text;
    }
}
