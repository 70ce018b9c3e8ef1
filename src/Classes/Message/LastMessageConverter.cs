namespace GaldaLia.Classes.Message
{
    internal class LastMessageConverter : UnionConverter<LastMessageUnion>
    {
    }
}
