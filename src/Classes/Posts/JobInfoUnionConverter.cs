namespace GaldaLia.Classes.Posts
{
    internal class JobInfoUnionConverter : UnionConverter<JobInfoUnion>
    {
    }
}
