// Stand-in for the social network's web server and for the payment providers it works with, which
// are not here. Billing is not rebuilt: every order starts unpaid, and a confirmation answers unpaid
// until a test calls Store.MarkPaid. Bank receipts stay pending; ads are kept with their image.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static partial class Routes
    {
        private static Dictionary<string, string> NewOrder(Call c, string provider, string amount) => c.Store.Add("orders", new Dictionary<string, string>
        {
            ["reference"] = Guid.NewGuid().ToString("N"), ["provider"] = provider, ["user_id"] = c.UserId, ["amount"] = amount ?? "0", ["status"] = "unpaid",
        });

        private static JObject Initialized(Call c, Dictionary<string, string> order) =>
            Ok(new JObject { ["url"] = "/pay/" + order["reference"], ["reference"] = order["reference"] });

        /// <summary>Confirms the caller's order: 200 once a test has marked it paid, else unpaid.</summary>
        private static JObject Confirm(Call c, string reference)
        {
            var order = c.Store.Find("orders", "reference", reference);
            if (order == null || order["user_id"] != c.UserId)
                return Error(400, "Order not found");
            return order["status"] == "paid" ? Message("Payment confirmed") : Error(400, "The payment is not completed");
        }

        private static string Signature(params string[] parts) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(string.Join("|", parts))));

        private static JObject CashFreeInitialize(Call c)
        {
            var me = Me(c);
            var order = NewOrder(c, "cashfree", c.Field("amount") ?? c.Field("price"));
            return Ok(new JObject
            {
                ["app_id"] = "stand-in", ["order_id"] = order["reference"], ["order_amount"] = order["amount"],
                ["customer_name"] = me.GetValueOrDefault("username"), ["customer_email"] = me.GetValueOrDefault("email"), ["customer_phone"] = me.GetValueOrDefault("phone_number", ""),
                ["return_url"] = "/cashfree/return", ["notify_url"] = "/cashfree/notify", ["signature"] = Signature("stand-in", order["reference"], order["amount"]),
            });
        }

        /// <summary>The provider's own order token call: it checks the order and its signature.</summary>
        private static JObject CashFreeToken(Call c)
        {
            var order = c.Store.Find("orders", "reference", c.Field("orderId"));
            if (order == null || c.Field("signature") != Signature(c.Field("appId"), order["reference"], order["amount"]))
                return new JObject { ["status"] = "ERROR", ["reason"] = "Order or signature not valid" };
            return new JObject { ["status"] = "OK", ["paymentLink"] = "/pay/" + order["reference"] };
        }

        private static Dictionary<string, Route> PaymentRoutes => new Dictionary<string, Route>
        {
            ["/api/create-pay-pal-payment|paystack"] = new Route { Handle = c => Initialized(c, NewOrder(c, "paystack", c.Field("price") ?? c.Field("amount"))) },
            ["/api/create-pay-pal-payment"] = new Route { Handle = c => Confirm(c, c.Field("request")) },
            ["/api/add-pay-pal-order"] = new Route { Handle = c => Confirm(c, c.Field("id")) },
            ["/api/pay-sera"] = new Route { Handle = c => c.Field("Type") != null ? Initialized(c, NewOrder(c, "paysera", c.Field("amount") ?? c.Field("price"))) : Confirm(c, c.Field("Request")) },
            ["/api/stripe"] = new Route { Handle = c => Confirm(c, c.Field("Token")) },
            ["/api/cash-free"] = new Route { Handle = c => c.Field("orderId") != null ? Confirm(c, c.Field("orderId")) : CashFreeInitialize(c) },
            ["/api/v2/cftoken/order"] = new Route { Handle = CashFreeToken, Open = true },
            ["/api/v1/order/info/status"] = new Route { Handle = c => c.Store.Find("orders", "reference", c.Field("orderIds")) is { } o
                ? new JObject { ["status"] = "OK", ["orderStatus"] = o["status"] == "paid" ? "PAID" : "ACTIVE" }
                : new JObject { ["status"] = "ERROR", ["reason"] = "Order not found" }, Open = true },
            ["/api/upload-bank-receipt"] = new Route { Handle = c => c.Files.Count == 0 ? Error(400, "The receipt image is missing")
                : Message("Receipt " + Create(c, "receipts", new Dictionary<string, string> { ["status"] = "pending", ["image"] = Described(c.Files.Take(1)) })["id"] + " is pending") },
            ["/api/create-advertise"] = new Route { Handle = c =>
            {
                var ad = Create(c, "ads", c.Files.ToDictionary(f => "image", f => f.FileName));
                ad.Remove("lang_key");
                ad.Remove("to_json");
                return Ok(new JObject { ["data"] = Show(ad) });
            } },
        };
    }
}
