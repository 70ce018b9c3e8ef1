/*
 * Wraps a message details response made of an api_status code and a list of MessageData items,
 * both bound by Newtonsoft.Json.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Message
{
    public class DetailsMessagesObject
    {
        private long _status;

        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public long Status
        {
            get => _status;
            // Returns without assigning when the new value equals the current one.
            set
            {
                if (value == _status) return;
                _status = value;
            }
        }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<MessageData> Data { get; set; }
    }
}
