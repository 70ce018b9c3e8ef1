// Stand-in for the social network's web server, which is not here: group chats (members kept as a
// comma-separated list of ids, join requests, edits, messages) and chats with pages. Several methods
// share one path; the form's "type" tells them apart.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static List<string> Parts(Dictionary<string, string> chat) => chat.GetValueOrDefault("parts", "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();

        private static JObject ShowChat(Dictionary<string, string> chat)
        {
            var shown = Show(chat);
            shown["group_id"] = chat["id"];
            return shown;
        }

        /// <summary>Runs the action on the form's group chat when the caller is in it (or owns it).</summary>
        private static JObject OnChat(Call c, bool ownerOnly, Func<Dictionary<string, string>, JObject> act)
        {
            var chat = c.Store.Find("group_chats", "id", c.Field("group_id"));
            if (chat == null || !Parts(chat).Contains(c.UserId) && c.Store.All("group_chat_requests").All(r => r["group_id"] != chat["id"] || r["user_id"] != c.UserId))
                return Error(400, "Group chat not found");
            return !ownerOnly || chat["user_id"] == c.UserId ? act(chat) : Error(400, "Only the group chat's owner can do this");
        }

        private static JObject CreateGroupChat(Call c)
        {
            var members = (c.Field("user_ids") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
            var chat = c.Store.Add("group_chats", new Dictionary<string, string> { ["user_id"] = c.UserId, ["group_name"] = c.Field("group_name"), ["parts"] = c.UserId, ["avatar"] = c.Files.FirstOrDefault().FileName });
            foreach (var member in members)
                c.Store.Add("group_chat_requests", new Dictionary<string, string> { ["group_id"] = chat["id"], ["user_id"] = member });
            return Ok(new JObject { ["data"] = ShowChat(chat) });
        }

        private static JObject AnswerRequest(Call c, bool accept) => OnChat(c, false, chat =>
        {
            if (c.Store.All("group_chat_requests").RemoveAll(r => r["group_id"] == chat["id"] && r["user_id"] == c.UserId) == 0)
                return Error(400, "No request to answer");
            if (accept)
                chat["parts"] = string.Join(",", Parts(chat).Append(c.UserId));
            return Message(accept ? "Joined" : "Rejected");
        });

        private static JObject EditChat(Call c) => OnChat(c, true, chat =>
        {
            chat["group_name"] = c.Field("group_name");
            foreach (var file in c.Files)
                chat["avatar"] = file.FileName;
            return Ok(new JObject { ["data"] = ShowChat(chat) });
        });

        private static JObject ChangeParts(Call c) => OnChat(c, true, chat =>
        {
            var parts = Parts(chat);
            var changed = (c.Field("parts") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
            parts = c.Field("type") == "remove_user" ? parts.Except(changed).ToList() : parts.Union(changed).ToList();
            chat["parts"] = string.Join(",", parts);
            return Message("Members: " + chat["parts"]);
        });

        private static JObject ChatMessage(Call c, Dictionary<string, string> message)
        {
            foreach (var field in MessageFields.Where(f => c.Field(f) != null))
                message[field] = c.Field(field);
            if (c.Files.Any(f => f.Name == "file"))
                message["media"] = Described(c.Files.Where(f => f.Name == "file"));
            return Ok(new JObject { ["data"] = new JArray(Show(c.Store.Add("messages", message))) });
        }

        private static bool InPageChat(Call c, Dictionary<string, string> m) =>
            m.GetValueOrDefault("page_id") == c.Field("page_id") && ((m["from_id"] == c.UserId && m["to_id"] == c.Field("recipient_id")) || (m["to_id"] == c.UserId && m["from_id"] == c.Field("recipient_id")));

        private static Dictionary<string, Route> ChatRoutes => new Dictionary<string, Route>
        {
            ["/api/group-chat|create"] = new Route { Handle = CreateGroupChat },
            ["/api/group-chat|accept_request"] = new Route { Handle = c => AnswerRequest(c, true) },
            ["/api/group-chat|reject_request"] = new Route { Handle = c => AnswerRequest(c, false) },
            ["/api/group-chat|group_data"] = new Route { Handle = c => OnChat(c, false, chat => Ok(new JObject { ["data"] = ShowChat(chat) })) },
            ["/api/v1|edit"] = new Route { Handle = EditChat },
            ["/api/v1|get_list"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("group_chats").Where(g => Parts(g).Contains(c.UserId)), ShowChat) }) },
            ["/api/v1|get_messages"] = new Route { Handle = c => OnChat(c, false, chat => Ok(new JObject { ["data"] = List(c, c.Store.All("messages").Where(m => m.GetValueOrDefault("group_id") == chat["id"])) })) },
            ["/api/v1|get_message"] = new Route { Handle = c => OnChat(c, false, chat => c.Store.Find("messages", "id", c.Field("message_id")) is { } m && m.GetValueOrDefault("group_id") == chat["id"] ? Ok(new JObject { ["message_data"] = Show(m) }) : Error(400, "Message not found")) },
            ["/api/api-service|send_group_chat_message"] = new Route { Handle = c => OnChat(c, false, chat => ChatMessage(c, new Dictionary<string, string> { ["from_id"] = c.UserId, ["group_id"] = chat["id"] })) },
            ["/api/api-service|add_user"] = new Route { Handle = ChangeParts },
            ["/api/api-service|remove_user"] = new Route { Handle = ChangeParts },
            ["/api/api-service|exit_group_chat"] = new Route { Handle = c => OnChat(c, false, chat => { chat["parts"] = string.Join(",", Parts(chat).Where(p => p != c.UserId)); return Ok(new JObject { ["message"] = "Left the group chat" }); }) },
            ["/api/api-service|delete_group_chat"] = new Route { Handle = c => OnChat(c, true, chat => { c.Store.Remove("group_chats", chat); return Ok(new JObject { ["message"] = "Group chat deleted" }); }) },
            ["/api/request-controller|send-message-to-page"] = new Route { Handle = c => c.Store.Find("pages", "id", c.Field("page_id")) == null ? Error(400, "Page not found")
                : ChatMessage(c, new Dictionary<string, string> { ["from_id"] = c.UserId, ["to_id"] = c.Field("recipient_id"), ["page_id"] = c.Field("page_id"), ["message_hash_id"] = c.Field("id") }) },
            ["/api/request-controller|delete-page-chat"] = new Route { Handle = c => Message(c.Store.All("messages").RemoveAll(m => InPageChat(c, m)) + " messages deleted") },
            ["/api/get-page-list|get_list"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, Records(c, "pages", c.Store.All("messages").Where(m => m.ContainsKey("page_id") && (m["from_id"] == c.UserId || m.GetValueOrDefault("to_id") == c.UserId)).Select(m => m["page_id"]).Distinct()), ShowPage) }) },
            ["/api/get-page-list|get_user_messages"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("messages").Where(m => InPageChat(c, m))) }) },
            ["/api/get-page-list|get_user_message_by_id"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("messages").Where(m => m["id"] == c.Field("id") && (m["from_id"] == c.UserId || m.GetValueOrDefault("to_id") == c.UserId))) }) },
        };
    }
}
