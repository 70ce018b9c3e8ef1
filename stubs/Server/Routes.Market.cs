// Stand-in for the social network's web server, which is not here: products, jobs and their
// applications, offers, and what is near (by the distance from the coordinates given, or from the
// caller's own, for the records that have coordinates).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static double? Coordinate(string text) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : null;

        /// <summary>Whether the record lies within the distance (km) of the point; a record or a request without coordinates passes.</summary>
        private static bool Near(Dictionary<string, string> record, string lat, string lng, string distance)
        {
            var (aLat, aLng, bLat, bLng, km) = (Coordinate(lat), Coordinate(lng), Coordinate(record?.GetValueOrDefault("lat")), Coordinate(record?.GetValueOrDefault("lng")), Coordinate(distance));
            if (aLat == null || aLng == null || bLat == null || bLng == null || km == null)
                return true;
            double Rad(double d) => d * Math.PI / 180;
            var h = Math.Pow(Math.Sin(Rad(bLat.Value - aLat.Value) / 2), 2) + Math.Cos(Rad(aLat.Value)) * Math.Cos(Rad(bLat.Value)) * Math.Pow(Math.Sin(Rad(bLng.Value - aLng.Value) / 2), 2);
            return 2 * 6371 * Math.Asin(Math.Sqrt(h)) <= km.Value;
        }

        private static bool NearMe(Call c, Dictionary<string, string> record) => Near(record, Me(c).GetValueOrDefault("lat"), Me(c).GetValueOrDefault("lng"), c.Field("distance"));

        private static JObject ShowJob(Dictionary<string, string> job)
        {
            var shown = Show(job);
            shown["post_id"] = job["id"];
            shown["title"] = job.GetValueOrDefault("job_title");
            return shown;
        }

        private static JObject OnJob(Call c, string idField, bool ownerOnly, Func<Dictionary<string, string>, JObject> act) =>
            c.Store.Find("jobs", "id", c.Field(idField)) is { } job ? !ownerOnly || job["user_id"] == c.UserId ? act(job) : Error(400, "Not your job") : Error(400, "Job not found");

        private static JObject OnOffer(Call c, string idField, Func<Dictionary<string, string>, JObject> act) =>
            c.Store.Find("offers", "id", c.Field(idField)) is { } offer ? offer["user_id"] == c.UserId ? act(offer) : Error(400, "Not your offer") : Error(400, "Offer not found");

        /// <summary>The collection's records on pages near the caller, each with its page; the record itself is answered as "job".</summary>
        private static JArray NearbyOnPages(Call c, string collection, string idName, Func<Dictionary<string, string>, JObject> show) => List(c, c.Store.All(collection)
            .Where(r => c.Store.Find("pages", "id", r.GetValueOrDefault("page_id")) is { } page && NearMe(c, page) && (string.IsNullOrEmpty(c.Field("name")) || page["page_name"].Contains(c.Field("name")))),
            r => new JObject { ["page_id"] = r["page_id"], [idName] = r["id"], ["page_data"] = ShowPage(c.Store.Find("pages", "id", r["page_id"])), ["job"] = show(r) });

        private static Dictionary<string, Route> MarketRoutes => new Dictionary<string, Route>
        {
            ["/api/product"] = new Route { Handle = c =>
            {
                var product = Create(c, "products", new Dictionary<string, string> { ["images"] = Described(c.Files) });
                product.Remove("hash");
                return Ok(new JObject { ["product_id"] = product["id"] });
            } },
            ["/api/get-products"] = new Route { Handle = c => Ok(new JObject { ["products"] = List(c, c.Store.All("products").Where(p => string.IsNullOrEmpty(c.Field("user_id")) || p["user_id"] == c.Field("user_id"))) }) },
            ["/api/hold-or-job"] = new Route { Handle = c =>
            {
                if (c.Store.Find("pages", "id", c.Field("page_id")) is not { } page || page["user_id"] != c.UserId)
                    return Error(400, "Jobs are posted on one's own page");
                return Ok(new JObject { ["data"] = ShowJob(Create(c, "jobs", c.Files.ToDictionary(f => "image", f => f.FileName))) });
            } },
            ["/api/jobs"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("jobs").Where(j => j["page_id"] == c.Field("page_id")), ShowJob) }) },
            ["/api/json-post|set"] = new Route { Handle = c => OnJob(c, "id_job", true, job =>
            {
                Update(c, job, "type", "id_job");
                return Message("Job updated");
            }) },
            ["/api/json-post|apply_list"] = new Route { Handle = c => OnJob(c, "id_job", true, job => Ok(new JObject { ["data"] = List(c, c.Store.All("job_applications").Where(a => a["job_id"] == job["id"])) })) },
            ["/api/json-post|fetch"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("jobs").Where(j =>
                j.GetValueOrDefault("job_title", "").Contains(c.Field("keyword") ?? "") && (string.IsNullOrEmpty(c.Field("job_type")) || j.GetValueOrDefault("job_type") == c.Field("job_type"))), ShowJob) }) },
            ["/api/json-post|apply_job"] = new Route { Handle = c => OnJob(c, "job_id", false, job => Message("Application sent as " + Create(c, "job_applications")["id"])) },
            ["/api/offer-actions|fetch_offers_post"] = new Route { Handle = c => Ok(new JObject { ["data"] = List(c, c.Store.All("offers")) }) },
            ["/api/offer-actions|create"] = new Route { Handle = c => c.Store.Find("pages", "id", c.Field("page_id")) is { } page && page["user_id"] == c.UserId
                ? Ok(new JObject { ["data"] = Show(Create(c, "offers", c.Files.ToDictionary(f => "image", f => f.FileName))) })
                : Error(400, "Offers are made on one's own page") },
            ["/api/offer-actions|edit"] = new Route { Handle = c => OnOffer(c, "offer_id", offer =>
            {
                Update(c, offer, "type", "offer_id");
                return Message("Offer updated");
            }) },
            ["/api/delete-offer"] = new Route { Handle = c => OnOffer(c, "id", offer => { c.Store.Remove("offers", offer); return Message("Offer deleted"); }) },
            ["/api/nearby"] = new Route { Handle = c => Ok(new JObject { ["nearby_users"] = List(c, c.Store.All("users").Where(u => u["id"] != c.UserId && u.ContainsKey("lat") && Near(u, c.Field("lat"), c.Field("lng"), c.Field("distance"))), ShowUser) }) },
            ["/api/nearby-businesses"] = new Route { Handle = c => Ok(new JObject { ["data"] = NearbyOnPages(c, "jobs", "job_id", ShowJob) }) },
            ["/api/get-nearby-shops|get-nearby-shops"] = new Route { Handle = c => Ok(new JObject { ["data"] = NearbyOnPages(c, "products", "product_id", Show) }) },
        };
    }
}
