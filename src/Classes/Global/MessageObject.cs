/*
 * Holds a simple API reply: an integer status and a message string, mapped by Newtonsoft.Json.
 * Null or missing keys leave 0 and null.
 */
using Newtonsoft.Json;

namespace GaldaLia.Classes.Global
{
    public class MessageObject
    {
        private int status;
        private string message;

        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }
}
