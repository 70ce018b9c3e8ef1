namespace GaldaLia.Classes.Global
{
    internal class DetailsUnionConverter : UnionConverter<DetailsUnion>
    {
    }
}
