namespace GaldaLia.Classes.Global
{
    internal class NotificationSettingsUnionConverter : UnionConverter<NotificationSettingsUnion>
    {
    }
}
