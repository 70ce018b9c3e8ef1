namespace GaldaLia.Helpers
{
    /// <summary>
    /// The name of the media file that the file picker last handed on.
    /// </summary>
    internal static class MediaFileName
    {
        internal static string Name { get; set; }

        internal static string ConvertToString() => Name ?? "";
    }
}
