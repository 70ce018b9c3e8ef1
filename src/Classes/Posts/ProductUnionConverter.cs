namespace GaldaLia.Classes.Posts
{
    internal class ProductUnionConverter : UnionConverter<ProductUnion>
    {
    }
}
