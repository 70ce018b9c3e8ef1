/*
 * Defines Newtonsoft.Json shapes for chat messages: envelopes carrying api_status with a list of
 * MessageData, plus typing and recording indicators, mute settings, reaction fields and a two-way
 * union value. Properties marked NullValueHandling.Ignore keep their defaults when the JSON value
 * is null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.Message
{
    public class Mute
    {
        [JsonProperty("notify", NullValueHandling = NullValueHandling.Ignore)]
        public string Notify { get; set; }

        [JsonProperty("call_chat", NullValueHandling = NullValueHandling.Ignore)]
        public string CallChat { get; set; }

        [JsonProperty("archive", NullValueHandling = NullValueHandling.Ignore)]
        public string Archive { get; set; }

        [JsonProperty("pin", NullValueHandling = NullValueHandling.Ignore)]
        public string Pin { get; set; }
    }

    /// <summary>
    /// Holds either a boolean or a user object. Each implicit conversion fills one field and leaves
    /// the other null, so a reader checks which one has a value. Converting from a null
    /// UserDataObject leaves both fields null.
    /// </summary>
    public struct PartsUnion
    {
        public bool? Part;
        public UserDataObject PartClass;
        public static implicit operator PartsUnion(bool _)
        {
            return new PartsUnion { Part = _ };
        }

        public static implicit operator PartsUnion(UserDataObject part)
        {
            return new PartsUnion { PartClass = part };
        }
    }

    /// <summary>
    /// These properties have no JsonProperty attributes, so Newtonsoft.Json matches them by their
    /// own names, such as React_Type.
    /// </summary>
    public class ReactFody
    {
        public string React_Type { get; set; }
        public string React_Image { get; set; }
        public string React_Name { get; set; }
    }

    public class SendMessageObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("message_data", NullValueHandling = NullValueHandling.Ignore)]
        public List<MessageData> MessageData { get; set; } 
    }

    public class UserMessagesObject
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("messages", NullValueHandling = NullValueHandling.Ignore)]
        public List<MessageData> Messages { get; set; }

        /// <summary>
        /// Nullable, so null means the key was absent or null rather than a zero value.
        /// </summary>
        [JsonProperty("typing", NullValueHandling = NullValueHandling.Ignore)]
        public long? Typing { get; set; }

        [JsonProperty("is_recording", NullValueHandling = NullValueHandling.Ignore)]
        public long? IsRecording { get; set; }
    }
}
