using Newtonsoft.Json;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// The error answer of the site: {"api_status": 400, "errors": {"error_id": ..., "error_text": ...}}.
    /// </summary>
    public class ErrorObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("errors", NullValueHandling = NullValueHandling.Ignore)]
        public ErrorsObject Errors { get; set; }

        public class ErrorsObject
        {
            [JsonProperty("error_id", NullValueHandling = NullValueHandling.Ignore)]
            public string ErrorId { get; set; }

            [JsonProperty("error_text", NullValueHandling = NullValueHandling.Ignore)]
            public string ErrorText { get; set; }
        }
    }
}
