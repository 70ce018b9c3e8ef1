using System.Collections.Generic;
using GaldaLia.Classes.Global;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Movies
{
    public class GetCommentsMoviesObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<CommentDataObject> Data { get; set; }
    }
}
