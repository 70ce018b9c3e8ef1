// Stand-in for the social network's web server, which is not here: the route table, from a path
// (and the form's "type" where one path serves several methods) to a short handler on the store.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class Routes
    {
        public class Route
        {
            public Func<Call, JObject> Handle;
            public bool Open; // answers without a session: sign-up, sign-in and their neighbours
        }

        public static readonly Dictionary<string, Route> Table = new Dictionary<string, Route>
        {
            ["/api/get-settings"] = new Route { Handle = c => Ok(new JObject { ["config"] = JObject.FromObject(c.Store.Settings) }) },
        };

        public static JObject Ok(JObject fields)
        {
            fields["api_status"] = 200;
            return fields;
        }

        public static JObject Error(int status, string text) =>
            new JObject { ["api_status"] = status, ["errors"] = new JObject { ["error_id"] = status.ToString(), ["error_text"] = text } };
    }
}
