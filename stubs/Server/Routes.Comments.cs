// Stand-in for the social network's web server, which is not here: comments and their replies
// (likes, dislikes, reactions, edits, reports), albums (files kept as their name and size), stories
// and articles.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        // The library sends a story's id under this field name of its own.
        private const string StoryIdField = "x121807093E0E82b3c06f";

        /// <summary>The comment or reply that the form names, with its collection.</summary>
        private static (string Collection, Dictionary<string, string> Record) Target(Call c) =>
            c.Field("reply_id") != null ? ("replies", c.Store.Find("replies", "id", c.Field("reply_id"))) : ("comments", c.Store.Find("comments", "id", c.Field("comment_id")));

        private static JObject OnComment(Call c, System.Func<string, Dictionary<string, string>, JObject> act)
        {
            var (collection, record) = Target(c);
            return record == null ? Error(400, "Comment not found") : act(collection, record);
        }

        private static JObject LikeOnPost(Call c) => OnComment(c, (collection, record) => Ok(new JObject { ["liked"] = Toggle(c, collection + "_likes", "user_id", c.UserId, "comment_id", record["id"]) }));

        private static JObject Own(Call c, Dictionary<string, string> record, System.Func<JObject> act) =>
            record["user_id"] == c.UserId ? act() : Error(400, "Not your comment");

        /// <summary>Adds the form's files to the album; a form that lists its photos ("['postPhotos0',...]") adds only those it names.</summary>
        private static JObject Album(Call c, Dictionary<string, string> album)
        {
            var files = c.Files.Where(f => c.Field("photos") == null || c.Field("photos").Contains("'" + f.Name + "'"));
            album["album_photos"] = string.Join("\n", new[] { album.GetValueOrDefault("album_photos"), Described(files) }.Where(p => !string.IsNullOrEmpty(p)));
            return Ok(new JObject { ["data"] = ShowAlbum(album) });
        }

        private static JObject ShowAlbum(Dictionary<string, string> album)
        {
            var shown = Show(album);
            shown["album_photos"] = new JArray(album.GetValueOrDefault("album_photos", "").Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
            return shown;
        }

        private static JObject AddToAlbum(Call c) =>
            c.Store.Find("posts", "id", c.Field("post_id")) is { } album && album.ContainsKey("album_name") ? Album(c, album) : Error(400, "Album not found");

        private static JObject Reactions(Call c, string id) => Ok(new JObject
        {
            ["data"] = new JObject(c.Store.All("comment_reactions").Where(r => r["comment_id"] == id).GroupBy(r => r["reaction"])
                .Select(g => new JProperty(g.Key, new JArray(Records(c, "users", g.Select(r => r["user_id"])).Select(ShowUser)))))
        });

        private static Dictionary<string, Route> CommentRoutes => new Dictionary<string, Route>
        {
            ["/aj/comments|fetch_comments"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("comments").Where(m => m["post_id"] == c.Field("post_id"))) }) },
            ["/aj/comments|fetch_comment_replies"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("replies").Where(m => m["comment_id"] == c.Field("comment_id"))) }) },
            ["/aj/comments|like_comment"] = new Route { Handle = LikeOnPost },
            ["/aj/comments|like_reply"] = new Route { Handle = LikeOnPost },
            ["/api/like-comment"] = new Route { Handle = c => OnComment(c, (collection, record) =>
            {
                c.Store.All("comment_reactions").RemoveAll(r => r["comment_id"] == record["id"] && r["user_id"] == c.UserId);
                c.Store.Add("comment_reactions", new Dictionary<string, string> { ["comment_id"] = record["id"], ["user_id"] = c.UserId, ["reaction"] = c.Field("reaction") });
                return Message("Reacted");
            }) },
            ["/api/get-post-reactions"] = new Route { Handle = c => OnComment(c, (collection, record) => Reactions(c, record["id"])) },
            ["/api/comments|dislike"] = new Route { Handle = c => OnComment(c, (collection, record) => { Toggle(c, "comment_dislikes", "user_id", c.UserId, "comment_id", record["id"]); return Ok(new JObject()); }) },
            ["/api/comments|undislike"] = new Route { Handle = c => OnComment(c, (collection, record) => { c.Store.All("comment_dislikes").RemoveAll(d => d["user_id"] == c.UserId && d["comment_id"] == record["id"]); return Ok(new JObject()); }) },
            ["/api/comments|edit"] = new Route { Handle = c => OnComment(c, (collection, record) => Own(c, record, () => { record["text"] = c.Field("text"); return Ok(new JObject()); })) },
            ["/api/comments|edit_reply"] = new Route { Handle = c => OnComment(c, (collection, record) => Own(c, record, () => { record["text"] = c.Field("text"); return Ok(new JObject()); })) },
            ["/api/comments|delete"] = new Route { Handle = c => OnComment(c, (collection, record) => Own(c, record, () => { c.Store.Remove(collection, record); return Ok(new JObject()); })) },
            ["/api/comments|delete_reply"] = new Route { Handle = c => OnComment(c, (collection, record) => Own(c, record, () => { c.Store.Remove(collection, record); return Ok(new JObject()); })) },
            ["/api/comment-report"] = new Route { Handle = c => OnComment(c, (collection, record) => { c.Store.Add("comment_reports", new Dictionary<string, string> { ["comment_id"] = record["id"], ["user_id"] = c.UserId }); return Ok(new JObject()); }) },
            ["/api/get-post-by-type"] = new Route { Handle = c => Feed(c, c.Store.All("posts").Where(p => p["user_id"] == c.Field("id"))) },
            ["/api/get-albums"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("posts").Where(p => p["user_id"] == c.Field("id") && p.ContainsKey("album_name")), ShowAlbum) }) },
            ["/api/create-album"] = new Route { Handle = c => c.Field("post_id") != null ? AddToAlbum(c) : Album(c, Create(c, "posts", new Dictionary<string, string> { ["album_name"] = c.Field("album_name") ?? c.Field("name") })) },
            ["/api/add-image-to-album"] = new Route { Handle = AddToAlbum },
            ["/api/get-user-stories"] = new Route { Handle = c => Ok(new JObject { ["stories"] = List(c, c.Store.All("stories")) }) },
            ["/api/get-story-by-id"] = new Route { Handle = c => c.Store.Find("stories", "id", c.Field(StoryIdField)) is { } story ? Ok(new JObject { ["story"] = Show(story) }) : Error(400, "Story not found") },
            ["/api/delete-story"] = new Route { Handle = c => c.Store.Find("stories", "id", c.Field(StoryIdField)) is { } story && story["user_id"] == c.UserId && c.Store.Remove("stories", story) ? Message("Story deleted") : Error(400, "Story not found") },
            ["/api/get-articles"] = new Route { Handle = c => Ok(new JObject { ["articles"] = List(c, c.Store.All("articles").Where(a =>
                (string.IsNullOrEmpty(c.Field("user_id")) || a["user_id"] == c.Field("user_id")) && (string.IsNullOrEmpty(c.Field("category")) || a.GetValueOrDefault("category") == c.Field("category")) && (string.IsNullOrEmpty(c.Field("article_id")) || a["id"] == c.Field("article_id")))) }) },
        };
    }
}
