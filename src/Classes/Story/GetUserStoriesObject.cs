/*
 * Maps a JSON reply with an api_status code and a stories array of StoryDataObject; Stories stays
 * null if the key is absent or null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GaldaLia.Classes.Story
{
    public class GetUserStoriesObject
    {
        /// <summary>
        /// Status Code
        /// 200
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("stories", NullValueHandling = NullValueHandling.Ignore)]
        public List<StoryDataObject> Stories { get; set; }
    }
}
