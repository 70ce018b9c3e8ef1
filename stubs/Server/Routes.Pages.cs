// Stand-in for the social network's web server, which is not here: pages, their likes, invitations
// and admins, reviews (a page's rating is the mean of its reviews), boosts, reports and lists of pages.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static Dictionary<string, string> FindPage(Call c) => c.Store.Find("pages", "id", c.Field("page_id"));

        private static JObject ShowPage(Dictionary<string, string> page)
        {
            var shown = Show(page);
            shown["page_id"] = page["id"];
            return shown;
        }

        private static JObject OnPage(Call c, System.Func<Dictionary<string, string>, JObject> act, bool ownerOnly = true)
        {
            var page = FindPage(c);
            if (page == null)
                return Error(400, "Page not found");
            return !ownerOnly || page["user_id"] == c.UserId ? act(page) : Error(400, "Only the page's owner can do this");
        }

        private static JObject CreatePage(Call c)
        {
            if (string.IsNullOrEmpty(c.Field("page_name")) || c.Store.Find("pages", "page_name", c.Field("page_name")) != null)
                return Error(400, "The page name is empty or taken");
            return Ok(new JObject { ["page_data"] = ShowPage(Create(c, "pages")) });
        }

        private static JObject UpdatePage(Call c) => OnPage(c, page =>
        {
            Update(c, page, "page_id");
            foreach (var file in c.Files)
            {
                var name = file.Name == "file" ? "cover" : file.Name;
                page[name] = file.FileName;
                page[name + "_size"] = file.Size.ToString();
            }

            return Message("Page updated");
        });

        private static JObject RatePage(Call c) => OnPage(c, page =>
        {
            if (!int.TryParse(c.Field("val"), out var val) || val < 1 || val > 5)
                return Error(400, "A rating is from 1 to 5");
            c.Store.All("reviews").RemoveAll(r => r["page_id"] == page["id"] && r["user_id"] == c.UserId);
            c.Store.Add("reviews", new Dictionary<string, string> { ["page_id"] = page["id"], ["user_id"] = c.UserId, ["val"] = val.ToString(), ["text"] = c.Field("text") });
            page["rating"] = c.Store.All("reviews").Where(r => r["page_id"] == page["id"]).Average(r => int.Parse(r["val"])).ToString("0.#", CultureInfo.InvariantCulture);
            return Ok(new JObject { ["val"] = page["rating"] });
        }, false);

        private static JObject ListPages(Call c, IEnumerable<Dictionary<string, string>> pages) => Ok(new JObject { ["data"] = List(c, pages, ShowPage) });

        private static Dictionary<string, Route> PageRoutes => new Dictionary<string, Route>
        {
            ["/api/create-page"] = new Route { Handle = CreatePage },
            ["/api/get-page-data"] = new Route { Handle = c => c.Field("page_id") != null
                ? OnPage(c, page => Ok(new JObject { ["page_data"] = ShowPage(page) }), false)
                : ListPages(c, c.Field("id") != null ? c.Store.All("pages").Where(p => p.GetValueOrDefault("page_category") == c.Field("id")) : Records(c, "pages", Linked(c, "page_likes", "user_id", c.Field("fetch"), "page_id"))) },
            ["/api/update-page-data"] = new Route { Handle = UpdatePage },
            ["/api/delete-page"] = new Route { Handle = c => OnPage(c, page => Me(c).GetValueOrDefault("password") == c.Field("password") && c.Store.Remove("pages", page) ? Message("Page deleted") : Error(400, "Wrong password")) },
            ["/api/boost-page"] = new Route { Handle = c => OnPage(c, page => { page["boosted"] = "1"; return Message("Page boosted"); }) },
            ["/api/report-page"] = new Route { Handle = c => OnPage(c, page => Ok(new JObject { ["report_id"] = c.Store.Add("page_reports", new Dictionary<string, string> { ["page_id"] = page["id"], ["user_id"] = c.UserId, ["text"] = c.Field("text") })["id"] }), false) },
            ["/api/like-page"] = new Route { Handle = c => OnPage(c, page => Ok(new JObject { ["like_status"] = Toggle(c, "page_likes", "user_id", c.UserId, "page_id", page["id"]) ? "liked" : "unliked" }), false) },
            ["/api/get-not-in-page-members"] = new Route { Handle = c => OnPage(c, page => Ok(new JObject { ["users"] = List(c, c.Store.All("users").Where(u => u["id"] != page["user_id"] && !Linked(c, "page_likes", "page_id", page["id"], "user_id").Contains(u["id"])), ShowUser) }), false) },
            ["/api/page-add"] = new Route { Handle = c => OnPage(c, page =>
            {
                if (c.Store.Find("users", "id", c.Field("user_page")) == null)
                    return Error(400, "User not found");
                c.Store.Add("page_invites", new Dictionary<string, string> { ["page_id"] = page["id"], ["invited_id"] = c.Field("user_page"), ["inviter_id"] = c.UserId });
                return Message("Invitation sent");
            }) },
            ["/api/make-page-admin"] = new Route { Handle = c => OnPage(c, page => c.Store.Find("users", "id", c.Field("member_id")) == null ? Error(400, "User not found") : Ok(new JObject { ["code"] = Toggle(c, "page_admins", "page_id", page["id"], "user_id", c.Field("member_id")) ? 1 : 0 })) },
            ["/api/get-invites"] = new Route { Handle = c => ListPages(c, Records(c, "pages", Linked(c, "page_invites", "invited_id", c.UserId, "page_id"))) },
            ["/api/rate-page"] = new Route { Handle = RatePage },
            ["/api/get-reviews"] = new Route { Handle = c => OnPage(c, page => Ok(new JObject { ["data"] = List(c, c.Store.All("reviews").Where(r => r["page_id"] == page["id"])) }), false) },
            ["/api/get-search-pages|my_pages"] = new Route { Handle = c => ListPages(c, c.Store.All("pages").Where(p => p["user_id"] == c.UserId)) },
            ["/api/get-boosted-pages"] = new Route { Handle = c => ListPages(c, c.Store.All("pages").Where(p => p.GetValueOrDefault("boosted") == "1")) },
            ["/api/get-recommended-pages"] = new Route { Handle = c => ListPages(c, c.Store.All("pages").Where(p => !Linked(c, "page_likes", "user_id", c.UserId, "page_id").Contains(p["id"]))) },
        };
    }
}
