// Stand-in for the social network's web server, which is not here: posts (with files kept as their
// name and size, and poll options), feeds, reactions, saves, shares, hiding, poll votes and live posts.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static Dictionary<string, string> FindPost(Call c) => c.Store.Find("posts", "id", c.Field("post_id"));

        private static JObject ShowPost(Call c, Dictionary<string, string> post)
        {
            var shown = post.ContainsKey("album_photos") ? ShowAlbum(post) : Show(post);
            shown["post_id"] = post["id"];
            shown["poll_options"] = new JArray(c.Store.All("poll_options").Where(o => o["post_id"] == post["id"]).Select(Show));
            return shown;
        }

        private static JObject NewPost(Call c, IDictionary<string, string> extra = null)
        {
            var post = Create(c, "posts", extra);
            post.Remove("poll_options[]");
            foreach (var files in c.Files.GroupBy(f => f.Name))
                post[files.Key] = Described(files);
            foreach (var answer in c.Field("poll_options[]")?.Split('\n') ?? new string[0])
                c.Store.Add("poll_options", new Dictionary<string, string> { ["post_id"] = post["id"], ["text"] = answer, ["votes"] = "0" });
            return Ok(new JObject { ["post_data"] = ShowPost(c, post) });
        }

        private static JObject PostAction(Call c)
        {
            var post = FindPost(c);
            if (post == null)
                return Error(400, "Post not found");
            if (c.Field("s") == "get-reactions-users")
            {
                var data = new JObject();
                foreach (var kind in c.Store.All("reactions").Where(r => r["post_id"] == post["id"]).GroupBy(r => r["reaction"]))
                    data[kind.Key] = new JArray(Records(c, "users", kind.Select(r => r["user_id"])).Select(ShowUser));
                return Ok(new JObject { ["data"] = data });
            }

            string code;
            switch (c.Field("action"))
            {
                case "reactions":
                    var mine = c.Store.All("reactions").FirstOrDefault(r => r["post_id"] == post["id"] && r["user_id"] == c.UserId);
                    c.Store.Remove("reactions", mine);
                    if (mine?["reaction"] != c.Field("reaction"))
                        c.Store.Add("reactions", new Dictionary<string, string> { ["post_id"] = post["id"], ["user_id"] = c.UserId, ["reaction"] = c.Field("reaction") });
                    code = mine?["reaction"] != c.Field("reaction") ? "reacted" : "unreacted";
                    break;
                case "save_post":
                    code = Toggle(c, "saved_posts", "user_id", c.UserId, "post_id", post["id"]) ? "saved" : "unsaved";
                    break;
                case "share":
                    code = Create(c, "posts", new Dictionary<string, string> { ["parent_id"] = post["id"], ["postPrivacy"] = c.Field("privacyType") })["id"];
                    break;
                case "post_reactions": // turns reactions on the post, or its stats, on ("1") and off
                case "show_post_stats":
                    code = post[c.Field("action")] = post.GetValueOrDefault(c.Field("action")) == "1" ? "0" : "1";
                    break;
                default:
                    return Error(400, "Unknown action " + c.Field("action"));
            }

            return Ok(new JObject { ["action"] = c.Field("action"), ["code"] = code });
        }

        private static JObject Share(Call c)
        {
            if (FindPost(c) == null)
                return Error(400, "Post not found");
            return Ok(new JObject { ["data"] = ShowPost(c, Create(c, "posts", new Dictionary<string, string> { ["parent_id"] = c.Field("post_id") })) });
        }

        private static JObject Vote(Call c)
        {
            var option = c.Store.Find("poll_options", "id", c.Field("poll_id"));
            if (option == null)
                return Error(400, "Poll option not found");
            var options = c.Store.All("poll_options").Where(o => o["post_id"] == option["post_id"]).ToList();
            var before = c.Store.All("poll_votes").FirstOrDefault(v => v["user_id"] == c.UserId && options.Any(o => o["id"] == v["poll_id"]));
            if (before != null)
            {
                c.Store.Remove("poll_votes", before);
                var old = options.First(o => o["id"] == before["poll_id"]);
                old["votes"] = (int.Parse(old["votes"]) - 1).ToString();
            }

            c.Store.Add("poll_votes", new Dictionary<string, string> { ["user_id"] = c.UserId, ["poll_id"] = option["id"] });
            option["votes"] = (int.Parse(option["votes"]) + 1).ToString();
            return Ok(new JObject { ["votes"] = new JArray(options.Select(Show)) });
        }

        private static JObject Comments(Call c) => FindPost(c) is { } post
            ? Ok(new JObject { ["comments"] = List(c, c.Store.All("comments").Where(m => m["post_id"] == post["id"])) })
            : Error(400, "Post not found");

        private static JObject Feed(Call c, IEnumerable<Dictionary<string, string>> posts) => Ok(new JObject { ["data"] = List(c, posts, p => ShowPost(c, p)) });

        private static Dictionary<string, Route> PostRoutes => new Dictionary<string, Route>
        {
            ["/api/post"] = new Route { Handle = c => NewPost(c) },
            ["/api/post-data"] = new Route { Handle = c => FindPost(c) is { } post ? Ok(new JObject { ["post_data"] = ShowPost(c, post) }) : Error(400, "Post not found") },
            ["/api/global-post"] = new Route { Handle = c => Feed(c, c.Store.All("posts")) },
            ["/api/post-trending"] = new Route { Handle = c => Feed(c, c.Store.All("posts").OrderByDescending(p => c.Store.All("reactions").Count(r => r["post_id"] == p["id"]))) },
            ["/api/get-boosted-posts"] = new Route { Handle = c => Feed(c, c.Store.All("posts").Where(p => p.GetValueOrDefault("boosted") == "1")) },
            ["/api/fetch-memories"] = new Route { Handle = c => Feed(c, c.Store.All("posts").Where(p => p["user_id"] == c.UserId)) },
            ["/api/search-posts"] = new Route { Handle = c => Feed(c, c.Store.All("posts").Where(p => p.GetValueOrDefault("text", "").Contains(c.Field("query") ?? ""))) },
            ["/api/post-actions"] = new Route { Handle = PostAction },
            ["/api/share-posts"] = new Route { Handle = Share },
            ["/api/hide-post"] = new Route { Handle = c => FindPost(c) == null ? Error(400, "Post not found") : Toggle(c, "hidden_posts", "user_id", c.UserId, "post_id", c.Field("post_id")) ? Message("Post hidden") : Message("Post shown") },
            ["/api/add-poll-post"] = new Route { Handle = Vote },
            ["/api/update-post|insert_post"] = new Route { Handle = c => NewPost(c, new Dictionary<string, string> { ["live_time"] = "1" }) },
            ["/api/update-post|live_ended"] = new Route { Handle = c => FindPost(c) is { } post && post["user_id"] == c.UserId && c.Store.Remove("posts", post) ? Ok(new JObject { ["comments"] = new JArray() }) : Error(400, "Post not found") },
            ["/api/update-post|check_comments"] = new Route { Handle = Comments },
            ["/api/check-comments-live"] = new Route { Handle = Comments },
        };
    }
}
