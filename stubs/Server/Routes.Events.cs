// Stand-in for the social network's web server, which is not here: events (going, interested),
// fundraisers (paid from the payer's wallet) and games, which are records a test adds to the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static JObject OnEvent(Call c, bool ownerOnly, Func<Dictionary<string, string>, JObject> act) =>
            c.Store.Find("events", "id", c.Field("event_id")) is { } e ? !ownerOnly || e["user_id"] == c.UserId ? act(e) : Error(400, "Not your event") : Error(400, "Event not found");

        private static JObject SaveEvent(Call c, Dictionary<string, string> e)
        {
            foreach (var entry in c.Form.Where(f => f.Key.StartsWith("event_") && f.Key != "event_id"))
                e[entry.Key] = entry.Value;
            foreach (var file in c.Files)
                e["image"] = file.FileName;
            return Ok(new JObject { ["data"] = Show(e) });
        }

        private static readonly Dictionary<string, string> FundingFields = new Dictionary<string, string>
        {
            ["fundraise_title"] = "title", ["fundraise_description"] = "description", ["fundraise_goal"] = "amount",
            ["fund_title"] = "title", ["fund_description"] = "description", ["fund_goal"] = "amount",
        };

        /// <summary>The fundraiser form, whose field names the library sends in braces ("{fund_id}").</summary>
        private static JObject FundingAction(Call c)
        {
            var form = c.Form.ToDictionary(f => f.Key.Trim('{', '}', ' '), f => f.Value);
            var fund = c.Store.Find("funding", "id", form.GetValueOrDefault("fund_id"));
            if (form.GetValueOrDefault("type") == "create_raise")
            {
                var created = c.Store.Add("funding", form.Where(f => FundingFields.ContainsKey(f.Key)).ToDictionary(f => FundingFields[f.Key], f => f.Value));
                created["user_id"] = c.UserId;
                created["raised"] = "0";
                created["image"] = c.Files.FirstOrDefault().FileName;
                return Ok(new JObject { ["data"] = Show(created) });
            }

            if (fund == null)
                return Error(400, "Fundraiser not found");
            if (form.GetValueOrDefault("type") == "fund_pay")
            {
                if (!decimal.TryParse(form.GetValueOrDefault("amount"), NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) || amount <= 0 || Balance(Me(c)) < amount)
                    return Error(400, "Not enough money in the wallet");
                Me(c)["wallet"] = (Balance(Me(c)) - amount).ToString(CultureInfo.InvariantCulture);
                fund["raised"] = (decimal.Parse(fund["raised"], CultureInfo.InvariantCulture) + amount).ToString(CultureInfo.InvariantCulture);
                return Message("Thank you");
            }

            if (fund["user_id"] != c.UserId)
                return Error(400, "Not your fundraiser");
            foreach (var entry in form.Where(f => FundingFields.ContainsKey(f.Key)))
                fund[FundingFields[entry.Key]] = entry.Value;
            return Message("Fundraiser updated");
        }

        private static JObject Games(Call c, IEnumerable<Dictionary<string, string>> games) => Ok(new JObject { ["data"] = List(c, games) });

        private static Dictionary<string, Route> EventRoutes => new Dictionary<string, Route>
        {
            ["/api/create-event"] = new Route { Handle = c => string.IsNullOrEmpty(c.Field("event_name")) ? Error(400, "The event needs a name") : SaveEvent(c, Create(c, "events")) },
            ["/api/events|edit_event"] = new Route { Handle = c => OnEvent(c, true, e => SaveEvent(c, e)) },
            ["/api/get-event-by-id"] = new Route { Handle = c => OnEvent(c, false, e => Ok(new JObject { ["data"] = Show(e) })) },
            ["/api/get-events"] = new Route { Handle = c => Ok(new JObject { ["events"] = List(c, c.Store.All("events")) }) },
            ["/api/go-to-event"] = new Route { Handle = c => OnEvent(c, false, e => Ok(new JObject { ["go_status"] = Toggle(c, "event_going", "user_id", c.UserId, "event_id", e["id"]) ? "going" : "not_going" })) },
            ["/api/interest-event"] = new Route { Handle = c => OnEvent(c, false, e => Ok(new JObject { ["interest_status"] = Toggle(c, "event_interested", "user_id", c.UserId, "event_id", e["id"]) ? "interested" : "not_interested" })) },
            ["/api/funding|get_funding"] = new Route { Handle = c => c.Field("id") == null ? Ok(new JObject { ["data"] = List(c, c.Store.All("funding")) })
                : c.Store.Find("funding", "id", c.Field("id")) is { } f ? Ok(new JObject { ["data"] = Show(f) }) : Error(400, "Fundraiser not found") },
            ["/api/funding|get_my_funding"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("funding").Where(f => f["user_id"] == c.Field("user_id"))) }) },
            ["/api/funding|delete"] = new Route { Handle = c => c.Store.Find("funding", "id", c.Field("id")) is { } f && f["user_id"] == c.UserId && c.Store.Remove("funding", f) ? Message("Fundraiser deleted") : Error(400, "Fundraiser not found") },
            ["/api/api-endpoint"] = new Route { Handle = FundingAction },
            ["/api/games|get_games"] = new Route { Handle = c => Games(c, c.Store.All("games")) },
            ["/api/games|populargames"] = new Route { Handle = c => Games(c, c.Store.All("games").OrderByDescending(g => c.Store.All("my_games").Count(m => m["game_id"] == g["id"]))) },
            ["/app_api.php|fetch_my_games"] = new Route { Handle = c => Games(c, Records(c, "games", Linked(c, "my_games", "user_id", c.UserId, "game_id"))) },
            ["/app_api.php|added_to_my_games"] = new Route { Handle = c => c.Store.Find("games", "id", c.Field("game_id")) is { } g
                ? Message(Toggle(c, "my_games", "user_id", c.UserId, "game_id", g["id"]) ? "Added" : "Removed") : Error(400, "Game not found") },
            ["/app_api.php|search_games"] = new Route { Handle = c => Games(c, c.Store.All("games").Where(g => g.GetValueOrDefault("game_name", "").Contains(c.Field("search_term") ?? "", StringComparison.OrdinalIgnoreCase))) },
        };
    }
}
