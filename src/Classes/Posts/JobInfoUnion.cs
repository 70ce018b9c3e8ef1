using System.Collections.Generic;

namespace GaldaLia.Classes.Posts
{
    /// <summary>
    /// The job of a post: an empty list when there is none, else the job.
    /// </summary>
    public struct JobInfoUnion
    {
        public List<object> AnythingArray;
        public JobInfoObject JobInfoClass;
    }
}
