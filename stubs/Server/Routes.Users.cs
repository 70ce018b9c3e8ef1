// Stand-in for the social network's web server, which is not here: profiles, follows, family,
// blocks, profile edits (files are kept as their name and size), suggestions, community and gifts.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static IEnumerable<Dictionary<string, string>> Following(Call c, string userId) => Records(c, "users", Linked(c, "follows", "follower_id", userId, "following_id"));

        private static IEnumerable<Dictionary<string, string>> Followers(Call c, string userId) => Records(c, "users", Linked(c, "follows", "following_id", userId, "follower_id"));

        private static JObject UserData(Call c)
        {
            var user = c.Store.Find("users", "id", c.Field("user_id"));
            if (user == null)
                return Error(400, "User not found");
            return Ok(new JObject
            {
                ["user_data"] = ShowUser(user),
                ["followers"] = List(c, Followers(c, user["id"]), ShowUser),
                ["following"] = List(c, Following(c, user["id"]), ShowUser),
                ["family"] = List(c, c.Store.All("family").Where(f => f["user_id"] == user["id"])),
            });
        }

        private static JObject FollowUser(Call c)
        {
            var user = c.Store.Find("users", "id", c.Field("user_id"));
            if (user == null)
                return Error(400, "User not found");
            if (user.GetValueOrDefault("follow_privacy") == "1")
            {
                var asked = Toggle(c, "follow_requests", "user_id", c.UserId, "request_user_id", user["id"]);
                return Ok(new JObject { ["follow_status"] = asked ? "requested" : "unfollowed" });
            }

            return Ok(new JObject { ["follow_status"] = Toggle(c, "follows", "follower_id", c.UserId, "following_id", user["id"]) ? "followed" : "unfollowed" });
        }

        private static JObject FollowRequest(Call c)
        {
            var request = c.Store.All("follow_requests").FirstOrDefault(r => r["user_id"] == c.Field("request_user_id") && r["request_user_id"] == c.UserId);
            if (request == null)
                return Error(400, "No such follow request");
            c.Store.Remove("follow_requests", request);
            if (c.Field("action") == "accept")
                c.Store.Add("follows", new Dictionary<string, string> { ["follower_id"] = request["user_id"], ["following_id"] = c.UserId });
            return Message("Request " + c.Field("action") + "ed");
        }

        private static JObject BlockUser(Call c)
        {
            if (c.Store.Find("users", "id", c.Field("recipient_id")) == null)
                return Error(400, "User not found");
            var blocked = Linked(c, "blocks", "user_id", c.UserId, "blocked_id").Contains(c.Field("recipient_id"));
            if (blocked != (c.Field("type") == "block"))
                Toggle(c, "blocks", "user_id", c.UserId, "blocked_id", c.Field("recipient_id"));
            return Ok(new JObject { ["block_status"] = c.Field("type") == "block" ? "blocked" : "unblocked" });
        }

        private static JObject UpdateUser(Call c)
        {
            var user = c.Store.Find("users", "id", c.UserId);
            foreach (var field in c.Form.Where(f => f.Key != "user_id" && f.Key != "server_key" && f.Key != "id"))
                user[field.Key] = field.Value;
            foreach (var file in c.Files)
            {
                var field = file.Name == "name" ? "cover" : file.Name;
                user[field] = file.FileName;
                user[field + "_size"] = file.Size.ToString();
            }

            return Message("Your profile was updated");
        }

        private static JObject Suggestions(Call c)
        {
            var known = Linked(c, "follows", "follower_id", c.UserId, "following_id").Append(c.UserId).ToList();
            return Ok(new JObject { ["suggestions"] = List(c, c.Store.All("users").Where(u => !known.Contains(u["id"])), ShowUser) });
        }

        private static JObject Community(Call c)
        {
            var profile = c.Field("profile_id");
            var liked = Linked(c, "page_likes", "user_id", profile, "page_id");
            return Ok(new JObject
            {
                ["pages"] = List(c, c.Store.All("pages").Where(p => p["user_id"] == profile), ShowPage),
                ["groups"] = List(c, c.Store.All("groups").Where(g => g["user_id"] == profile), g => ShowGroup(c, g)),
                ["liked_pages"] = List(c, Records(c, "pages", liked), ShowPage),
            });
        }

        private static JObject AddToFamily(Call c)
        {
            if (c.Store.Find("users", "id", c.Field("user_id")) == null)
                return Error(400, "User not found");
            c.Store.Add("family", new Dictionary<string, string> { ["user_id"] = c.UserId, ["member_id"] = c.Field("user_id"), ["member"] = c.Field("type") });
            return Message("Added to your family");
        }

        private static JObject SendGift(Call c)
        {
            if (c.Store.Find("users", "id", c.Field("user_id")) == null || c.Store.Find("gifts", "id", c.Field("gift_id")) == null)
                return Error(400, "User or gift not found");
            c.Store.Add("sent_gifts", new Dictionary<string, string> { ["from_id"] = c.UserId, ["to_id"] = c.Field("user_id"), ["gift_id"] = c.Field("gift_id") });
            return Message("Gift sent");
        }

        private static Dictionary<string, Route> UserRoutes => new Dictionary<string, Route>
        {
            ["/api/get-user-data"] = new Route { Handle = UserData },
            ["/api/get-many-users-data"] = new Route { Handle = c => Ok(new JObject { ["users"] = new JArray(Records(c, "users", c.Field("user_id")?.Split(',') ?? new string[0]).Select(ShowUser)) }) },
            ["/api/follow-user"] = new Route { Handle = FollowUser },
            ["/api/follow-request"] = new Route { Handle = FollowRequest },
            ["/api/get-friends"] = new Route { Handle = c => Ok(new JObject { ["followers"] = List(c, Followers(c, c.Field("user_id")), ShowUser, "followers_offset"), ["following"] = List(c, Following(c, c.Field("user_id")), ShowUser, "following_offset") }) },
            ["/api/get-user-contacts"] = new Route { Handle = c => Ok(new JObject { ["status"] = 200, ["users"] = List(c, Following(c, c.Field("user_profile_id")), ShowUser) }) },
            ["/api/block-user"] = new Route { Handle = BlockUser },
            ["/api/blocked-users"] = new Route { Handle = c => Ok(new JObject { ["blocked_users"] = List(c, Records(c, "users", Linked(c, "blocks", "user_id", c.UserId, "blocked_id")), ShowUser) }) },
            ["/api/update-user-data"] = new Route { Handle = UpdateUser },
            ["/api/upload-to-server"] = new Route { Handle = UpdateUser },
            ["/api/get-suggestion"] = new Route { Handle = Suggestions },
            ["/api/get-community"] = new Route { Handle = Community },
            ["/api/get-notifications"] = new Route { Handle = c => Ok(new JObject { ["user_data"] = ShowUser(c.Store.Find("users", "id", c.UserId)) }) },
            ["/api/send-gift|send_gift"] = new Route { Handle = SendGift },
            ["/api/send-gift|get_gifts"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("gifts"), null, "post_id") }) }, // the request sends its offset as post_id
        };

        /// <summary>The family members one can add: the add-to-family form sends one as its type.</summary>
        private static Dictionary<string, Route> FamilyRoutes => new[] { "father", "mother", "husband", "wife", "partner", "son", "daughter", "brother", "sister", "grandfather", "grandmother", "grandson", "granddaughter", "uncle", "aunt", "nephew", "niece", "cousin" }
            .ToDictionary(member => "/api/send-gift|" + member, member => new Route { Handle = AddToFamily });
    }
}
