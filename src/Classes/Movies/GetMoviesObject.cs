using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Movies
{
    public class GetMoviesObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("movies", NullValueHandling = NullValueHandling.Ignore)]
        public List<MovieDataObject> Movies { get; set; }
    }
}
