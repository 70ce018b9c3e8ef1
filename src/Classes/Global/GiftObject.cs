/*
 * Gift-list API responses are mapped from JSON with Newtonsoft.Json: the "api_status" code and a
 * "data" array whose entries become nested DataGiftObject items. Each property is a plain get/set
 * over a private field, and every mapping ignores nulls, so a missing or null key keeps the
 * field's default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldaLia.Classes.Global
{
    public class GiftObject
    {
        /// <summary>
        /// Stays 0 when "api_status" is absent or null, so 0 cannot be told apart from a missing
        /// status.
        /// </summary>
        private int status;
        /// <summary>
        /// Stays null rather than empty when "data" is absent or null, so callers must check before
        /// iterating.
        /// </summary>
        private List<GiftObject.DataGiftObject> data;

        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<GiftObject.DataGiftObject> Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// One gift entry; all five values, including the two time fields, are kept as raw strings
        /// with no parsing.
        /// </summary>
        public class DataGiftObject
        {
            private string id;
            private string name;
            private string mediaFile;
            private string time;
            private string timeText;

            [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
            public string Id
            {
                get { return id; }
                set { id = value; }
            }

            [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            [JsonProperty("media_file", NullValueHandling = NullValueHandling.Ignore)]
            public string MediaFile
            {
                get { return mediaFile; }
                set { mediaFile = value; }
            }

            [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
            public string Time
            {
                get { return time; }
                set { time = value; }
            }

            [JsonProperty("time_text", NullValueHandling = NullValueHandling.Ignore)]
            public string TimeText
            {
                get { return timeText; }
                set { timeText = value; }
            }
        }
    }
}
