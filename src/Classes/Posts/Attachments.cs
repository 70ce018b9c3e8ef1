namespace GaldaLia.Classes.Posts
{
    /// <summary>
    /// A file to send with a post: its path on this machine, the form field it goes under, and its thumbnail.
    /// </summary>
    public class Attachments
    {
        public string FileUrl { get; set; }
        public string TypeAttachment { get; set; }
        public Attachments Thumb { get; set; }
    }
}
