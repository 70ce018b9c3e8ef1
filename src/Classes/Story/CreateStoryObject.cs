/*
 * Holds the api_status code and story_id from a JSON reply; a null or absent api_status leaves
 * Status at 0.
 */
using Newtonsoft.Json;

namespace GaldaLia.Classes.Story
{
    public class CreateStoryObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("story_id", NullValueHandling = NullValueHandling.Ignore)]
        public string StoryId { get; set; }
    }
}
