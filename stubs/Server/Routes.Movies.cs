// Stand-in for the social network's web server, which is not here: movies and articles (records a
// test adds to the store), their comments and replies, likes, dislikes and reactions.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static JObject Comments(Call c, string collection, Func<Dictionary<string, string>, bool> which) =>
            Ok(new JObject { ["data"] = List(c, c.Store.All(collection).Where(which)) });

        private static JObject NewComment(Call c, string collection, string onField, string onCollection)
        {
            if (c.Store.Find(onCollection, "id", c.Field(onField)) == null)
                return Error(400, "Not found");
            if (c.Field("comment_id") != null && c.Store.Find(collection, "id", c.Field("comment_id")) == null)
                return Error(400, "Comment not found");
            var comment = new Dictionary<string, string> { [onField] = c.Field(onField), ["user_id"] = c.UserId, ["text"] = c.Field("text") };
            if (c.Field("comment_id") != null)
                comment["comment_id"] = c.Field("comment_id");
            return Ok(new JObject { ["data"] = new JArray(Show(c.Store.Add(collection, comment))) });
        }

        private static JObject OnComment(Call c, string collection, Func<Dictionary<string, string>, JObject> act) =>
            c.Store.Find(collection, "id", c.Field("comment_id")) is { } comment ? act(comment) : Error(400, "Comment not found");

        private static JObject LikeComment(Call c, string collection, string kind) => OnComment(c, collection, comment =>
            Ok(new JObject { ["type"] = kind, ["code"] = Toggle(c, collection + "_" + kind + "s", "user_id", c.UserId, "comment_id", comment["id"]) ? "1" : "0" }));

        private static JObject DeleteComment(Call c, string collection) => OnComment(c, collection, comment =>
            comment["user_id"] == c.UserId && c.Store.Remove(collection, comment) ? Message("Comment deleted") : Error(400, "Not your comment"));

        private static Dictionary<string, Route> MovieRoutes => new Dictionary<string, Route>
        {
            ["/api/api"] = new Route { Handle = c => Ok(new JObject { ["movies"] = List(c, c.Store.All("movies").Where(m =>
                (string.IsNullOrEmpty(c.Field("genre")) || m.GetValueOrDefault("genre") == c.Field("genre")) && (string.IsNullOrEmpty(c.Field("country")) || m.GetValueOrDefault("country") == c.Field("country")))) }) },
            ["/api/api-v2"] = new Route { Handle = c => c.Field("action") switch
            {
                "get-comments" => Comments(c, "movie_comments", m => m["movie_id"] == c.Field("movie_id") && !m.ContainsKey("comment_id")),
                "get-replies" => Comments(c, "movie_comments", m => m.GetValueOrDefault("comment_id") == c.Field("comment_id")),
                "create-comment" or "create-reply" => NewComment(c, "movie_comments", "movie_id", "movies"),
                _ => Error(400, "Unknown action"),
            } },
            ["/api/movies|delete"] = new Route { Handle = c => DeleteComment(c, "movie_comments") },
            ["/api/movies|like"] = new Route { Handle = c => LikeComment(c, "movie_comments", "like") },
            ["/api/movies|dislike"] = new Route { Handle = c => LikeComment(c, "movie_comments", "dislike") },
            ["/api/get-blog-by-id"] = new Route { Handle = c => c.Store.Find("articles", "id", c.Field("article_id")) is { } a ? Ok(new JObject { ["article"] = Show(a) }) : Error(400, "Article not found") },
            ["/api/get-comment-article|fetch"] = new Route { Handle = c => Comments(c, "article_comments", m => m["article_id"] == c.Field("article_id") && !m.ContainsKey("comment_id")) },
            ["/api/get-comment-article|fetch_replys"] = new Route { Handle = c => Comments(c, "article_comments", m => m.GetValueOrDefault("comment_id") == c.Field("comment_id")) },
            ["/api/get-comment-article|comment"] = new Route { Handle = c => NewComment(c, "article_comments", "article_id", "articles") },
            ["/api/get-comment-article|comment_reply"] = new Route { Handle = c => NewComment(c, "article_comments", "article_id", "articles") },
            ["/api/blog-comments|delete"] = new Route { Handle = c => DeleteComment(c, "article_comments") },
            ["/api/blog-comments|like"] = new Route { Handle = c => c.Field("reaction") == null ? LikeComment(c, "article_comments", "like") : OnComment(c, "article_comments", comment =>
            {
                c.Store.All("article_comment_reactions").RemoveAll(r => r["comment_id"] == comment["id"] && r["user_id"] == c.UserId);
                c.Store.Add("article_comment_reactions", new Dictionary<string, string> { ["comment_id"] = comment["id"], ["user_id"] = c.UserId, ["reaction"] = c.Field("reaction") });
                return Ok(new JObject { ["reactions"] = c.Store.All("article_comment_reactions").Count(r => r["comment_id"] == comment["id"]).ToString() });
            }) },
            ["/api/blog-comments|dislike"] = new Route { Handle = c => LikeComment(c, "article_comments", "dislike") },
            ["/api/blog-comments|reply"] = new Route { Handle = c => NewComment(c, "article_comments", "article_id", "articles") },
        };
    }
}
