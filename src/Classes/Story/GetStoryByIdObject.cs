/*
 * Maps a JSON reply carrying an api_status code and one story object, read as a StoryDataObject.
 */
using Newtonsoft.Json;

namespace GaldaLia.Classes.Story
{
    public class GetStoryByIdObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public long Status { get; set; }

        [JsonProperty("story", NullValueHandling = NullValueHandling.Ignore)]
        public StoryDataObject Story { get; set; }
    }
}
