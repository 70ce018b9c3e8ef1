/*
 * Holds a contacts reply in which no property has a JsonProperty attribute, so Newtonsoft.Json
 * matches JSON keys to the property names themselves.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;

namespace GaldaLia.Classes.User
{
    public class UserContactsObject
    {
        /// <summary>
        /// Status Code
        /// 200 = 
        /// </summary>
        public int Status { get; set; }
        public string Text { get; set; }
        public string Version { get; set; }

        public string ThemeUrl { get; set; }

        public List<UserDataObject> Users { get; set; }
    }
}
