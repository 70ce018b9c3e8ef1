namespace GaldaLia.Classes.Posts
{
    /// <summary>
    /// A file to send with a post: its path on this machine, the form field it goes under, and its thumbnail.
    /// </summary>
    public class Attachments
    {
        public string FileUrl { get; set; }

        /// <summary>The file's path under the name that the album requests read.</summary>
        public string PostFilePath { get => FileUrl; set => FileUrl = value; }
        public string TypeAttachment { get; set; }
        public Attachments Thumb { get; set; }
    }
}
