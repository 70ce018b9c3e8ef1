// Stand-in for the social network's web server, which is not here: the route table, from a path
// (and the form's "type" where one path serves several methods) to a short handler on the store.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        public class Route
        {
            public Func<Call, JObject> Handle;
            public bool Open; // answers without a session: sign-up, sign-in and their neighbours
        }

        public static readonly Dictionary<string, Route> Table = new Dictionary<string, Route>
        {
            ["/api/get-settings"] = new Route { Handle = c => Ok(new JObject { ["config"] = JObject.FromObject(c.Store.Settings) }) },
            ["/api/create-account"] = new Route { Handle = CreateAccount, Open = true },
            ["/api/active-account"] = new Route { Handle = c => Confirm(c, c.Store.Find("users", "id", c.Field("user_id")), "sms_code"), Open = true },
            ["/api/resend"] = new Route { Handle = c => Confirm(c, c.Store.Find("users", "email", c.Field("email")), "email_code"), Open = true },
            ["/api/two-factor"] = new Route { Handle = c => Confirm(c, c.Store.Find("users", "id", c.Field("user_id")), "two_factor_code"), Open = true },
            ["/api/login"] = new Route { Handle = Login, Open = true },
            ["/api/login-social"] = new Route { Handle = LoginSocial, Open = true },
            ["/api/reset-password-email"] = new Route { Handle = ResetPasswordEmail, Open = true },
            ["/api/reset-password"] = new Route { Handle = ResetPassword, Open = true },
            ["/api/is-user-active"] = new Route { Handle = IsUserActive, Open = true },
            ["/api/delete-user"] = new Route { Handle = DeleteUser },
            ["/api/delete-token"] = new Route { Handle = c => { c.Store.EndSessions(s => s.Key == c.Token); return Message("Signed out"); } },
        };

        public static JObject Ok(JObject fields)
        {
            fields["api_status"] = 200;
            return fields;
        }

        public static JObject Message(string text) => Ok(new JObject { ["message"] = text });

        public static JObject Error(int status, string text) =>
            new JObject { ["api_status"] = status, ["errors"] = new JObject { ["error_id"] = status.ToString(), ["error_text"] = text } };
    }
}
