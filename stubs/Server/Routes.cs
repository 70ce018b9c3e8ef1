// Stand-in for the social network's web server, which is not here: the route table, from a path
// (and the form's "type" where one path serves several methods) to a short handler on the store.
using System;
using System.Collections.Generic;
using System.Linq;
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

        public static readonly Dictionary<string, Route> Table = Join(UserRoutes, FamilyRoutes, GlobalRoutes, PostRoutes, CommentRoutes, GroupRoutes, PageRoutes, MessageRoutes, ChatRoutes, MarketRoutes, EventRoutes, MovieRoutes, PaymentRoutes, new Dictionary<string, Route>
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
        });

        private static Dictionary<string, Route> Join(params Dictionary<string, Route>[] areas) =>
            areas.SelectMany(a => a).ToDictionary(r => r.Key, r => r.Value);

        private static readonly string[] Hidden = { "password", "confirm_password", "server_key", "access_token", "s", "sms_code", "email_code", "two_factor_code", "two_factor_update_code", "reset_code", "social_login" };

        /// <summary>A record as the site shows it: its fields without secrets; a user's id also as user_id.</summary>
        public static JObject Show(Dictionary<string, string> record)
        {
            var shown = new JObject();
            foreach (var field in record.Where(f => !Hidden.Contains(f.Key)))
                shown[field.Key] = field.Value;
            return shown;
        }

        public static JObject ShowUser(Dictionary<string, string> user)
        {
            var shown = Show(user);
            shown["user_id"] = user["id"];
            return shown;
        }

        public static JArray List(Call c, IEnumerable<Dictionary<string, string>> records, Func<Dictionary<string, string>, JObject> show = null, string offsetField = "offset", string limitField = "limit")
        {
            var offset = int.TryParse(c.Field(offsetField), out var o) ? o : 0;
            var limit = int.TryParse(c.Field(limitField), out var l) && l > 0 ? l : int.MaxValue;
            return new JArray(records.Skip(offset).Take(limit).Select(show ?? Show));
        }

        /// <summary>Adds a record made of the form's fields, owned by the caller; a form's own id (what it acts on) is kept as target_id.</summary>
        public static Dictionary<string, string> Create(Call c, string collection, IDictionary<string, string> extra = null)
        {
            var fields = c.Form.Where(f => !Hidden.Contains(f.Key)).ToDictionary(f => f.Key == "id" ? "target_id" : f.Key, f => f.Value);
            foreach (var field in extra ?? new Dictionary<string, string>())
                fields[field.Key] = field.Value;
            fields["user_id"] = c.UserId;
            return c.Store.Add(collection, fields);
        }

        /// <summary>Files as a record keeps them: each one's name and size, one a line.</summary>
        public static string Described(IEnumerable<(string Name, string FileName, long Size)> files) => string.Join("\n", files.Select(f => f.FileName + " (" + f.Size + " bytes)"));

        /// <summary>Changes a record to the form's fields, but for secrets, the record's id and owner, and the fields named.</summary>
        public static void Update(Call c, Dictionary<string, string> record, params string[] except)
        {
            foreach (var field in c.Form.Where(f => !Hidden.Contains(f.Key) && f.Key != "id" && f.Key != "user_id" && !except.Contains(f.Key)))
                record[field.Key] = field.Value;
        }

        /// <summary>Adds the link between two ids, or removes it when it stands; answers whether it stands now.</summary>
        public static bool Toggle(Call c, string collection, string fromField, string from, string toField, string to)
        {
            var link = c.Store.All(collection).FirstOrDefault(r => r[fromField] == from && r[toField] == to);
            if (link != null)
                return !c.Store.Remove(collection, link);
            c.Store.Add(collection, new Dictionary<string, string> { [fromField] = from, [toField] = to });
            return true;
        }

        public static IEnumerable<string> Linked(Call c, string collection, string fromField, string from, string toField) =>
            c.Store.All(collection).Where(r => r[fromField] == from).Select(r => r[toField]);

        public static IEnumerable<Dictionary<string, string>> Records(Call c, string collection, IEnumerable<string> ids) =>
            ids.Select(id => c.Store.Find(collection, "id", id)).Where(r => r != null);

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
