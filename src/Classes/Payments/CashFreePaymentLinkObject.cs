using Newtonsoft.Json;

namespace GaldaLia.Classes.Payments
{
    /// <summary>An answer of the payment provider itself, whose status is a word ("OK").</summary>
    public class CashFreePaymentLinkObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }

        [JsonProperty("reason", NullValueHandling = NullValueHandling.Ignore)]
        public string Reason { get; set; }

        [JsonProperty("paymentLink", NullValueHandling = NullValueHandling.Ignore)]
        public string PaymentLink { get; set; }
    }
}
