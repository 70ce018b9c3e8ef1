/*
 * Holds a deserialized last-chat response with Newtonsoft.Json attributes mapping api_status, data
 * and three call groups onto properties that are plain pass-throughs to private fields, with no
 * checks. Video, audio and agora calls each pair a nullable bool flag with a nullable
 * CallUserUnion read and written by CallUserUnionConverter. Every property uses
 * NullValueHandling.Ignore, so a JSON null leaves the field at its default null, and null fields
 * are left out when serializing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GaldaLia.Classes.Message
{
    public class LastChatObject
    {
        /// <summary>
        /// Kept as the raw string from api_status, with no parsing or comparison here.
        /// </summary>
        private string status;

        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }
        /// <summary>
        /// Stays null, not an empty list, when the "data" key is missing or null.
        /// </summary>
        private List<ChatObject> data;
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<ChatObject> Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }
        /// <summary>
        /// Nullable so that a missing key (null) can be told apart from an explicit false.
        /// </summary>
        private bool? videoCall;

        [JsonProperty("video_call", NullValueHandling = NullValueHandling.Ignore)]
        public bool? VideoCall
        {
            get
            {
                return this.videoCall;
            }
            set
            {
                this.videoCall = value;
            }
        }
        /// <summary>
        /// Nullable struct: null means the key was absent or null; when it is present, the
        /// converter named on the property decides which union member is filled.
        /// </summary>
        private Classes.Message.CallUserObject.CallUserUnion? videoCallUser;
        
        [JsonConverter(typeof(Message.CallUserObject.CallUserUnionConverter))]
        [JsonProperty("video_call_user", NullValueHandling = NullValueHandling.Ignore)]
        public Classes.Message.CallUserObject.CallUserUnion? VideoCallUser
        {
            get
            {
                return this.videoCallUser;
            }
            set
            {
                this.videoCallUser = value;
            }
        }
        private bool? audioCall;
        
        [JsonProperty("audio_call", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AudioCall
        {
            get
            {
                return this.audioCall;
            }
            set
            {
                this.audioCall = value;
            }
        }
        private Message.CallUserObject.CallUserUnion? audioCallUser;
        
        [JsonConverter(typeof(Message.CallUserObject.CallUserUnionConverter))]
        [JsonProperty("audio_call_user", NullValueHandling = NullValueHandling.Ignore)]
        public Message.CallUserObject.CallUserUnion? AudioCallUser
        {
            get
            {
                return this.audioCallUser;
            }
            set
            {
                this.audioCallUser = value;
            }
        }
        /// <summary>
        /// Follows the same flag-plus-union pattern as the video and audio pairs.
        /// </summary>
        private bool? agoraCall;
        
        [JsonProperty("agora_call", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AgoraCall
        {
            get
            {
                return this.agoraCall;
            }
            set
            {
                this.agoraCall = value;
            }
        }
        /// <summary>
        /// Uses the same union type and converter as the two call-user fields, though its JSON key
        /// names call data.
        /// </summary>
        private Message.CallUserObject.CallUserUnion? agoraCallData;

        [JsonConverter(typeof(Message.CallUserObject.CallUserUnionConverter))]
        [JsonProperty("agora_call_data", NullValueHandling = NullValueHandling.Ignore)]
        public Message.CallUserObject.CallUserUnion? AgoraCallData
        {
            get
            {
                return this.agoraCallData;
            }
            set
            {
                this.agoraCallData = value;
            }
        }
    }
}
