// Stand-in for the social network's web server, which is not here: search, activities, pokes,
// two-factor and pro settings, sessions, the wallet (each user's balance), invitations, data
// downloads, reports and lookups by name.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static Dictionary<string, string> Me(Call c) => c.Store.Find("users", "id", c.UserId);

        private static decimal Balance(Dictionary<string, string> user) => decimal.TryParse(user.GetValueOrDefault("wallet"), out var b) ? b : 0;

        private static JObject Wallet(Call c, bool send)
        {
            var target = c.Store.Find("users", "id", c.Field("target_user_id"));
            if (target == null || !decimal.TryParse(c.Field("amount"), out var amount) || amount <= 0)
                return Error(400, "Unknown user or wrong amount");
            if (send && Balance(Me(c)) < amount)
                return Error(400, "Not enough money in the wallet");
            if (send)
                Me(c)["wallet"] = (Balance(Me(c)) - amount).ToString();
            target["wallet"] = (Balance(target) + amount).ToString();
            return Message("Wallet updated");
        }

        private static JObject Withdraw(Call c)
        {
            if (!decimal.TryParse(c.Field("amount"), out var amount) || amount <= 0 || Balance(Me(c)) < amount)
                return Error(400, "Not enough money in the wallet");
            Me(c)["wallet"] = (Balance(Me(c)) - amount).ToString();
            Create(c, "withdrawals");
            return Message("Your request was sent");
        }

        private static JObject TwoFactor(Call c)
        {
            var me = Me(c);
            if (c.Field("code") == null)
            {
                if (c.Field("phone_number") != null)
                    me["phone_number"] = c.Field("phone_number");
                me["two_factor_update_code"] = NewCode();
                return Message("A code was sent");
            }

            if (c.Field("code") != me.GetValueOrDefault("two_factor_update_code"))
                return Error(400, "Wrong code");
            me.Remove("two_factor_update_code");
            me["two_factor"] = c.Field("type") == "enable" ? "1" : "0"; // sign-in asks for a code on "1"
            return Message("Two-factor authentication: " + c.Field("type"));
        }

        private static JObject Poke(Call c)
        {
            if (c.Store.Find("users", "id", c.Field("user_id")) == null)
                return Error(400, "User not found");
            var poke = c.Store.Add("pokes", new Dictionary<string, string> { ["send_user_id"] = c.UserId, ["received_user_id"] = c.Field("user_id") });
            return Ok(new JObject { ["poke_id"] = poke["id"] });
        }

        private static JObject CheckName(Call c)
        {
            var name = c.Field("username");
            var found = new[] { ("user", c.Store.Find("users", "username", name)), ("page", c.Store.Find("pages", "page_name", name)), ("group", c.Store.Find("groups", "group_name", name)) }.FirstOrDefault(f => f.Item2 != null);
            return found.Item2 == null ? Error(400, "Nothing has this name") : Ok(new JObject { ["type"] = found.Item1, ["id"] = found.Item2["id"] });
        }

        private static JObject Invitations(Call c)
        {
            var mine = c.Store.All("invitations").Where(i => i["user_id"] == c.UserId).ToList();
            return Ok(new JObject { ["generated_links"] = mine.Count, ["used_links"] = mine.Count(i => i.ContainsKey("invited_id")), ["data"] = List(c, mine) });
        }

        private static JObject Search(Call c)
        {
            bool Found(Dictionary<string, string> record, params string[] names) => names.Any(n => record.GetValueOrDefault(n, "").Contains(c.Field("search_key") ?? ""));
            return Ok(new JObject
            {
                ["users"] = List(c, c.Store.All("users").Where(u => Found(u, "username")), ShowUser),
                ["pages"] = List(c, c.Store.All("pages").Where(p => Found(p, "page_name", "page_title")), ShowPage),
                ["groups"] = List(c, c.Store.All("groups").Where(g => Found(g, "group_name", "group_title")), g => ShowGroup(c, g)),
            });
        }

        private static Dictionary<string, Route> GlobalRoutes => new Dictionary<string, Route>
        {
            ["/api/global-search"] = new Route { Handle = Search },
            ["/api/get-user-data|random_users"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("users").Where(u => u["id"] != c.UserId), ShowUser) }) },
            ["/api/get-user-data|get_user_data"] = new Route { Handle = c => c.Store.Find("users", "username", c.Field("fetch")) is { } u ? Ok(new JObject { ["user_data"] = ShowUser(u) }) : Error(400, "User not found") },
            ["/api/get-friends-birthday"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, Following(c, c.UserId).Where(u => u.GetValueOrDefault("birthday", "").EndsWith(DateTime.Today.ToString("-MM-dd"))), ShowUser) }) },
            ["/api/fetch-last-activities"] = new Route { Handle = c => Ok(new JObject { ["activities"] = List(c, c.Store.All("activities").Where(a => Linked(c, "follows", "follower_id", c.UserId, "following_id").Contains(a["user_id"]))) }) },
            ["/api/my-activities"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("activities").Where(a => a["user_id"] == c.UserId)) }) },
            ["/api/stop-notify"] = new Route { Handle = c => { Create(c, "stopped_notifications"); return Ok(new JObject()); } },
            ["/api/fetch-common-things"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("users").Where(u => u["id"] != c.UserId && Following(c, u["id"]).Any(f => Linked(c, "follows", "follower_id", c.UserId, "following_id").Contains(f["id"]))), ShowUser) }) },
            ["/api/post-actions-v2"] = new Route { Handle = c => c.Field("type6") switch
            {
                "fetch_event_pok" => Ok(new JObject { ["data"] = List(c, c.Store.All("pokes").Where(p => p["received_user_id"] == c.UserId)) }),
                "create_event_poke" => Poke(c),
                "remove_event_pok" => c.Store.Remove("pokes", c.Store.All("pokes").FirstOrDefault(p => p["id"] == c.Field("poke_id") && p["received_user_id"] == c.UserId)) ? Message("Poke removed") : Error(400, "Poke not found"),
                _ => Error(400, "Unknown action"),
            } },
            ["/api/update-two-factor"] = new Route { Handle = TwoFactor },
            ["/api/set-pro"] = new Route { Handle = c => { Me(c)["is_pro"] = "1"; Me(c)["pro_type"] = c.Field("type"); return Ok(new JObject { ["data"] = new JArray(ShowUser(Me(c))) }); } },
            ["/api/add-user-keys"] = new Route { Handle = c => { Create(c, "verifications", c.Files.GroupBy(f => f.Name).ToDictionary(f => f.Key, Described)); return Message("Your request was sent"); } },
            ["/app_api.php|set_browser"] = new Route { Handle = c => { Me(c)["browser_set"] = "1"; return Message("Browser set"); } },
            ["/api/sessions"] = new Route { Handle = c => Ok(new JObject { ["data"] = new JArray(c.Store.SessionsOf(c.UserId).Select(t => new JObject { ["id"] = t, ["user_id"] = c.UserId })) }) },
            ["/api/sessions|one"] = new Route { Handle = c => { c.Store.EndSessions(s => s.Key == c.Field("session_id") && s.Value == c.UserId); return Ok(new JObject { ["data"] = new JArray() }); } },
            ["/api/admin-wallet|charge-balance"] = new Route { Handle = c => Wallet(c, false) },
            ["/api/admin-wallet|send-money"] = new Route { Handle = c => Wallet(c, true) },
            ["/api/withdrawal-request"] = new Route { Handle = Withdraw },
            ["/api/get-invitation|my_invitation"] = new Route { Handle = Invitations },
            ["/api/get-invitation|generate"] = new Route { Handle = c => Ok(new JObject { ["code"] = Create(c, "invitations", new Dictionary<string, string> { ["code"] = Guid.NewGuid().ToString("N")[..10] })["code"] }) },
            ["/api/download-info"] = new Route { Handle = c => Ok(new JObject { ["link"] = "/download/" + c.UserId + "/" + c.Field("data") + ".json" }) },
            ["/api/report-user"] = new Route { Handle = c => c.Store.Find("users", "id", c.Field("id")) == null ? Error(400, "User not found") : Ok(new JObject { ["report_id"] = Create(c, "reports")["id"] }) },
            ["/api/check-username"] = new Route { Handle = CheckName },
        };
    }
}
