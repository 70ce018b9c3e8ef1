using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Message
{
    /// <summary>
    /// A call that is coming in: its id and who calls whom.
    /// </summary>
    public class CallUserObject
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("from_id", NullValueHandling = NullValueHandling.Ignore)]
        public string FromId { get; set; }

        [JsonProperty("to_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ToId { get; set; }

        /// <summary>
        /// The call: an empty list when there is none, else the call.
        /// </summary>
        public struct CallUserUnion
        {
            public List<object> AnythingArray;
            public CallUserObject CallUserClass;
        }

        internal class CallUserUnionConverter : UnionConverter<CallUserUnion>
        {
        }
    }
}
