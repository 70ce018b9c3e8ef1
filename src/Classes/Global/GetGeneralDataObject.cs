using Newtonsoft.Json;

namespace GaldaLia.Classes.Global
{
    /// <summary>
    /// The general data of the signed-in user.
    /// </summary>
    public class GetGeneralDataObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("user_data", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject UserData { get; set; }
    }
}
