/*
 * Models a reply listing nearby businesses: NearbyBusinessesObject wraps an api_status and a data
 * array. Each NearbyBusinessesDataObject pairs a page id and a job id with the page's
 * PageDataObject and a job value. The job value passes through JobInfoUnionConverter into a
 * nullable JobInfoUnion, which stays null when the key is missing or null.
 */
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;

namespace GaldaLia.Classes.User
{
    public class NearbyBusinessesDataObject
    {
        [Newtonsoft.Json.JsonProperty("page_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PageId { get; set; }

        [Newtonsoft.Json.JsonProperty("job_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string JobId { get; set; }

        [Newtonsoft.Json.JsonProperty("page_data", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PageDataObject PageData { get; set; }

        [Newtonsoft.Json.JsonProperty("job", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(JobInfoUnionConverter))]
        public JobInfoUnion? Job { get; set; }
    }

    /// <summary>
    /// ApiStatus is a non-nullable long, so an absent or null api_status reads as 0.
    /// </summary>
    public class NearbyBusinessesObject
    {
        /// <summary>
        /// Status Code
        /// 200 = 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("api_status", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long ApiStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("data", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.List<NearbyBusinessesDataObject> Data { get; set; }
    }
}
