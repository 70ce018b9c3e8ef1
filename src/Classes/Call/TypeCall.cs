namespace GaldaLia.Classes.Call
{
    public enum TypeCall
    {
        Audio,
        Video
    }
}
