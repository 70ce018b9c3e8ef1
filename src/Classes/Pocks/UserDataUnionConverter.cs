namespace GaldaLia.Classes.Pocks
{
    internal class UserDataUnionConverter : UnionConverter<UserDataUnion>
    {
    }
}
