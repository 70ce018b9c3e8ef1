// Stand-in for the social network's web server, which is not here: groups, their members, admins
// and join requests (a group with privacy "2" is private: joining it asks its owner), and lists of groups.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static Dictionary<string, string> FindGroup(Call c) => c.Store.Find("groups", "id", c.Field("group_id"));

        private static IEnumerable<string> Members(Call c, string groupId) => Linked(c, "group_members", "group_id", groupId, "user_id");

        private static JObject ShowGroup(Call c, Dictionary<string, string> group)
        {
            var shown = Show(group);
            shown["group_id"] = group["id"];
            shown["members_count"] = Members(c, group["id"]).Count().ToString();
            return shown;
        }

        /// <summary>Runs the action on the form's group when the caller owns it.</summary>
        private static JObject AsOwner(Call c, System.Func<Dictionary<string, string>, JObject> act)
        {
            var group = FindGroup(c);
            if (group == null)
                return Error(400, "Group not found");
            return group["user_id"] == c.UserId ? act(group) : Error(400, "Only the group's owner can do this");
        }

        private static JObject CreateGroup(Call c)
        {
            if (string.IsNullOrEmpty(c.Field("group_name")) || c.Store.Find("groups", "group_name", c.Field("group_name")) != null)
                return Error(400, "The group name is empty or taken");
            return Ok(new JObject { ["group_data"] = ShowGroup(c, Create(c, "groups")) });
        }

        private static JObject JoinGroup(Call c)
        {
            var group = FindGroup(c);
            if (group == null)
                return Error(400, "Group not found");
            if (Members(c, group["id"]).Contains(c.UserId))
            {
                Toggle(c, "group_members", "group_id", group["id"], "user_id", c.UserId);
                return Ok(new JObject { ["join_status"] = "left" });
            }

            var isPrivate = group.GetValueOrDefault("privacy") == "2";
            Toggle(c, isPrivate ? "group_requests" : "group_members", "group_id", group["id"], "user_id", c.UserId);
            return Ok(new JObject { ["join_status"] = isPrivate ? "requested" : "joined" });
        }

        private static JObject JoinRequestAction(Call c) => AsOwner(c, group =>
        {
            var request = c.Store.All("group_requests").FirstOrDefault(r => r["group_id"] == group["id"] && r["user_id"] == c.Field("user_id"));
            if (request == null)
                return Error(400, "No such join request");
            c.Store.Remove("group_requests", request);
            if (c.Field("type") == "accept")
                c.Store.Add("group_members", new Dictionary<string, string> { ["group_id"] = group["id"], ["user_id"] = request["user_id"] });
            return Ok(new JObject { ["data"] = new JArray(Records(c, "users", Linked(c, "group_requests", "group_id", group["id"], "user_id")).Select(ShowUser)) });
        });

        /// <summary>Keeps the file sent under the field's name as the group's image of that name, with its size.</summary>
        private static JObject GroupImage(Call c, string field) => AsOwner(c, g =>
        {
            foreach (var f in c.Files.Where(f => f.Name == field))
                (g[field], g[field + "_size"]) = (f.FileName, f.Size.ToString());
            return Message("Group updated");
        });

        private static JObject ListGroups(Call c, IEnumerable<Dictionary<string, string>> groups) => Ok(new JObject { ["data"] = List(c, groups, g => ShowGroup(c, g)) });

        private static Dictionary<string, Route> GroupRoutes => new Dictionary<string, Route>
        {
            ["/api/create-group"] = new Route { Handle = CreateGroup },
            ["/api/get-group-data"] = new Route { Handle = c => FindGroup(c) is { } g ? Ok(new JObject { ["group_data"] = ShowGroup(c, g) }) : Error(400, "Group not found") },
            ["/api/update-group-data"] = new Route { Handle = c => AsOwner(c, g => { Update(c, g, "group_id"); return Message("Group updated"); }) },
            ["/api/update-group-avatar"] = new Route { Handle = c => GroupImage(c, "avatar") },
            ["/api/update-group-cover"] = new Route { Handle = c => GroupImage(c, "cover") },
            ["/api/delete-group"] = new Route { Handle = c => AsOwner(c, g => Me(c).GetValueOrDefault("password") == c.Field("password") && c.Store.Remove("groups", g) ? Message("Group deleted") : Error(400, "Wrong password")) },
            ["/api/report-group"] = new Route { Handle = c => c.Store.Find("groups", "id", c.Field("page_id")) is { } g ? Ok(new JObject { ["report_id"] = c.Store.Add("group_reports", new Dictionary<string, string> { ["group_id"] = g["id"], ["user_id"] = c.UserId, ["text"] = c.Field("text") })["id"] }) : Error(400, "Group not found") },
            ["/api/join-group"] = new Route { Handle = JoinGroup },
            ["/api/get-group-join-requests"] = new Route { Handle = c => AsOwner(c, g => Ok(new JObject { ["data"] = List(c, Records(c, "users", Linked(c, "group_requests", "group_id", g["id"], "user_id")), ShowUser) })) },
            ["/api/join-request-action"] = new Route { Handle = JoinRequestAction },
            ["/api/get-group-members"] = new Route { Handle = c => FindGroup(c) is { } g ? Ok(new JObject { ["users"] = List(c, Records(c, "users", Members(c, g["id"])), ShowUser) }) : Error(400, "Group not found") },
            ["/api/get-not-in-group-members"] = new Route { Handle = c => FindGroup(c) is { } g ? Ok(new JObject { ["users"] = List(c, c.Store.All("users").Where(u => u["id"] != c.UserId && !Members(c, g["id"]).Contains(u["id"])), ShowUser) }) : Error(400, "Group not found") },
            ["/api/group-add"] = new Route { Handle = c => AsOwner(c, g => c.Store.Find("users", "id", c.Field("user_id")) == null ? Error(400, "User not found") : Members(c, g["id"]).Contains(c.Field("user_id")) ? Message("Already a member") : Message(Toggle(c, "group_members", "group_id", g["id"], "user_id", c.Field("user_id")) ? "Member added" : "")) },
            ["/api/make-group-user-admin"] = new Route { Handle = c => AsOwner(c, g => Members(c, g["id"]).Contains(c.Field("member_id")) ? Ok(new JObject { ["code"] = Toggle(c, "group_admins", "group_id", g["id"], "user_id", c.Field("member_id")) ? 1 : 0 }) : Error(400, "Not a member")) },
            ["/api/remove-group-member"] = new Route { Handle = c => AsOwner(c, g => c.Store.All("group_members").RemoveAll(m => m["group_id"] == g["id"] && m["user_id"] == c.Field("member_id")) > 0 ? Message("Member removed") : Error(400, "Not a member")) },
            ["/api/get-groups"] = new Route { Handle = c => ListGroups(c, c.Field("filter_by") switch
            {
                "my_groups" => c.Store.All("groups").Where(g => g["user_id"] == c.UserId),
                "joined_groups" => Records(c, "groups", Linked(c, "group_members", "user_id", c.Field("user_id"), "group_id")),
                _ => c.Store.All("groups").Where(g => g.GetValueOrDefault("category") == c.Field("category")),
            }) },
            ["/api/groups|get_recommended"] = new Route { Handle = c => ListGroups(c, c.Store.All("groups").Where(g => !Members(c, g["id"]).Contains(c.UserId))) },
        };
    }
}
