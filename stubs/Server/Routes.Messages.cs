// Stand-in for the social network's web server, which is not here: messages between users (files are
// kept as their name and size), chat settings, reactions, pins, favourites, forwards, the market's
// add-product form, and calls, whose state it keeps (no media service is involved).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static readonly string[] MessageFields = { "text", "contact", "image_url", "media_file", "sticker_id", "message_sticker_id", "gif", "gif_url", "product_id", "story_id", "reply_id", "lat", "lng", "message_hash_id" };

        private static JObject SendMessage(Call c)
        {
            if (c.Store.Find("users", "id", c.Field("user_id")) == null)
                return Error(400, "User not found");
            var message = new Dictionary<string, string> { ["from_id"] = c.UserId, ["to_id"] = c.Field("user_id"), ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() };
            foreach (var field in MessageFields.Where(f => c.Field(f) != null))
                message[field] = c.Field(field);
            if (c.Files.Any())
                message["media"] = Described(c.Files);
            return Ok(new JObject { ["message_data"] = new JArray(Show(c.Store.Add("messages", message))) });
        }

        /// <summary>Whether the message is one of the chat between the caller and the other user.</summary>
        private static bool Between(Call c, Dictionary<string, string> m, string other) =>
            (m["from_id"] == c.UserId && m.GetValueOrDefault("to_id") == other) || (m.GetValueOrDefault("to_id") == c.UserId && m["from_id"] == other);

        /// <summary>Runs the action on the message the form names, when the caller sent or received it.</summary>
        private static JObject OnMessage(Call c, string idField, Func<Dictionary<string, string>, JObject> act) =>
            c.Store.Find("messages", "id", c.Field(idField)) is { } m && (m["from_id"] == c.UserId || m.GetValueOrDefault("to_id") == c.UserId) ? act(m) : Error(400, "Message not found");

        private static JObject AddProduct(Call c)
        {
            var product = c.Store.Find("products", "id", c.Field("product_id"));
            if (product != null && product["user_id"] != c.UserId)
                return Error(400, "Not your product");
            product ??= Create(c, "products");
            foreach (var field in c.Form.Where(f => f.Key.StartsWith("product_") && f.Key != "product_id"))
                product[field.Key] = field.Value;
            if (c.Files.Any())
                product["images"] = Described(c.Files);
            return Message("Product saved as " + product["id"]);
        }

        private static JObject CallAgora(Call c)
        {
            if (c.Field("to_user_id") != null)
            {
                if (c.Store.Find("users", "id", c.Field("to_user_id")) == null)
                    return Error(400, "User not found");
                var call = c.Store.Add("calls", new Dictionary<string, string> { ["from_id"] = c.UserId, ["to_id"] = c.Field("to_user_id"), ["call_type"] = c.Field("call_type"), ["status"] = "calling" });
                call["room_name"] = "room-" + call["id"];
                return Ok(new JObject { ["id"] = call["id"], ["room_name"] = call["room_name"] });
            }

            return OnCall(c, "recipient_id", call =>
            {
                if (c.Field("type") == "reject")
                    call["status"] = "declined";
                return Ok(new JObject { ["call_status"] = call["status"] });
            });
        }

        private static JObject OnCall(Call c, string idField, Func<Dictionary<string, string>, JObject> act) =>
            c.Store.Find("calls", "id", c.Field(idField)) is { } call && (call["from_id"] == c.UserId || call["to_id"] == c.UserId) ? act(call) : Error(400, "Call not found");

        private static Dictionary<string, Route> MessageRoutes => new Dictionary<string, Route>
        {
            ["/api/send-message"] = new Route { Handle = SendMessage },
            ["/api/set-chat-typing-status"] = new Route { Handle = c => { c.Store.Add("typing", new Dictionary<string, string> { ["user_id"] = c.UserId, ["to_id"] = c.Field("to_user_id"), ["type"] = c.Field("type") }); return Message("Status set"); } },
            ["/api/fetch-user-messages"] = new Route { Handle = c => Ok(new JObject { ["messages"] = List(c, c.Store.All("messages").Where(m => Between(c, m, c.Field("recipient_id")))) }) },
            ["/api/get-chat-users-new"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, Records(c, "users", c.Store.All("messages").Where(m => m["from_id"] == c.UserId || m.GetValueOrDefault("to_id") == c.UserId).Select(m => m["from_id"] == c.UserId ? m.GetValueOrDefault("to_id") : m["from_id"]).Distinct()), ShowUser, "user_offset", "user_limit") }) },
            ["/api/delete-messages"] = new Route { Handle = c => OnMessage(c, "id", m => m["from_id"] == c.UserId && c.Store.Remove("messages", m) ? Message("Message deleted") : Error(400, "Not your message")) },
            ["/api/delete-conversation"] = new Route { Handle = c => Message(c.Store.All("messages").RemoveAll(m => Between(c, m, c.Field("recipient_id"))) + " messages deleted") },
            ["/api/change-chat-color"] = new Route { Handle = c => { c.Store.Add("chat_colors", new Dictionary<string, string> { ["user_id"] = c.UserId, ["with_id"] = c.Field("user_id"), ["color"] = c.Field("color") }); return Message("Colour changed"); } },
            ["/api/mute-chats-info"] = new Route { Handle = c =>
            {
                if (c.Store.All("chat_settings").FirstOrDefault(s => s["user_id"] == c.UserId && s.GetValueOrDefault("chat_id") == c.Field("chat_id")) is { } mine)
                    Update(c, mine);
                else
                    Create(c, "chat_settings");
                return Message("Chat settings saved");
            } },
            ["/api/get-archived-chats"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("chat_settings").Where(s => s["user_id"] == c.UserId && s.GetValueOrDefault("archive") == "yes")) }) },
            ["/api/get-pin-chats"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("chat_settings").Where(s => s["user_id"] == c.UserId && s.GetValueOrDefault("pin") == "yes")) }) },
            ["/api/react-message"] = new Route { Handle = c => OnMessage(c, "message_id", m => { m["reaction"] = c.Field("reaction"); return Message("Reacted"); }) },
            ["/api/pin-message"] = new Route { Handle = c => OnMessage(c, "message_id", m => { m["pin"] = c.Field("pin"); return Message("Pin set"); }) },
            ["/api/get-pin-message"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("messages").Where(m => m.GetValueOrDefault("pin") == "yes" && Between(c, m, c.Field("chat_id")))) }) },
            ["/api/favorite-message"] = new Route { Handle = c => OnMessage(c, "msg_id", m => { m["fav"] = c.Field("fav"); return Message("Favourite set"); }) },
            ["/api/get-favorite-message"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("messages").Where(m => m.GetValueOrDefault("fav") == "yes" && Between(c, m, c.Field("chat_id")))) }) },
            ["/api/forward-message"] = new Route { Handle = c => OnMessage(c, "msg_id", m => c.Store.Find("users", "id", c.Field("to_id")) == null ? Error(400, "User not found")
                : Message("Forwarded as " + c.Store.Add("messages", new Dictionary<string, string>(m) { ["from_id"] = c.UserId, ["to_id"] = c.Field("to_id"), ["forward"] = m["id"] })["id"])) },
            ["/api/listening-message"] = new Route { Handle = c =>
            {
                var heard = c.Store.All("messages").Where(m => m["from_id"] == c.Field("chat_id") && m.GetValueOrDefault("to_id") == c.UserId).ToList();
                heard.ForEach(m => m["listened"] = "1");
                return Message(heard.Count + " messages listened");
            } },
            ["/api/add-product"] = new Route { Handle = AddProduct },
            ["/api/call-agora"] = new Route { Handle = CallAgora },
            ["/api/call-agora|check_for_answer"] = new Route { Handle = CallAgora },
            ["/api/call-agora|reject"] = new Route { Handle = CallAgora },
            ["/aj/call"] = new Route { Handle = c => OnCall(c, "id", call =>
            {
                call["status"] = c.Field("type") == "accept" ? "answered" : "closed";
                return Ok(new JObject());
            }) },
            ["/api/call-twilio|close"] = new Route { Handle = c =>
            {
                if (!(c.Store.Find("calls", "room_name", c.Field("room_name")) is { } call) || (call["from_id"] != c.UserId && call["to_id"] != c.UserId))
                    return Error(400, "Call not found");
                call["status"] = "closed";
                return Ok(new JObject());
            } },
        };
    }
}
