namespace GaldaLia.Classes.Global
{
    internal class FieldsConverter : UnionConverter<FieldsUnion>
    {
    }
}
