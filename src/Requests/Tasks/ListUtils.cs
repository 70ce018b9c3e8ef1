namespace GaldaLia.Requests.Tasks
{
    /// <summary>GaldaLia.Library.ListUtils under the namespace that the group chat requests import.</summary>
    internal class ListUtils : Library.ListUtils
    {
    }
}
