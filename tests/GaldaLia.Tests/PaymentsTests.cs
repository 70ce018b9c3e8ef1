using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Advertise;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Payments;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    [Collection("site")]
    public class PaymentsTests
    {
        private readonly SiteFixture site;

        public PaymentsTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
            // Both CashFree base addresses point at the test server, so calls made with "TEST" and
            // with "LIVE" both reach it.
            InitializeWoWonder.Config.CashFreeBaseLive = InitializeWoWonder.Config.CashFreeBaseSandbox = site.Server.Address;
        }

        /// <summary>
        /// An unpaid order under a given reference. RazorPay and Stripe confirm against this row
        /// and stay at 400 until MarkPaid runs.
        /// </summary>
        private Dictionary<string, string> Order(string reference) =>
            site.Server.Store.Add("orders", new Dictionary<string, string> { ["reference"] = reference, ["user_id"] = site.User["id"], ["amount"] = "5", ["status"] = "unpaid" });

        private static string TempFile(string name)
        {
            var path = Path.Combine(Path.GetTempPath(), name);
            // 30 zero bytes, which the receipt check reads back as "(30 bytes)".
            File.WriteAllBytes(path, new byte[30]);
            return path;
        }

        [Fact]
        public async Task PayStackIsUnpaidUntilTheProviderConfirms()
        {
            (int status, object answer) = await RequestsAsync.Payments.InitializePayStackAsync("wallet", new Dictionary<string, string> { ["price"] = "12" });
            Assert.Equal(200, status);
            var reference = Assert.IsType<InitializePaymentObject>(answer).Reference;
            // The payment URL must end with the reference it was created for.
            Assert.EndsWith(reference, ((InitializePaymentObject)answer).Url);

            (status, answer) = await RequestsAsync.Payments.PayStackAsync(reference, new Dictionary<string, string>());
            Assert.Equal(400, status);
            Assert.Equal("The payment is not completed", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            // Only marking the reference paid turns the same PayStack call from 400 into 200.
            site.Server.Store.MarkPaid(reference);
            (status, _) = await RequestsAsync.Payments.PayStackAsync(reference, new Dictionary<string, string>());
            Assert.Equal(200, status);
        }

        [Fact]
        public async Task RazorPayConfirmsAPaidOrder()
        {
            Order("razor-1");

            // The tuple element names differ between methods (respond, respondCode, apiStatus), so
            // each check names the one its method returns.
            Assert.Equal(400, (await RequestsAsync.Payments.RazorPayAsync("razor-1", "wallet", new Dictionary<string, string>())).respond);
            site.Server.Store.MarkPaid("razor-1");
            Assert.Equal(200, (await RequestsAsync.Payments.RazorPayAsync("razor-1", "wallet", new Dictionary<string, string>())).respond);
        }

        [Fact]
        public async Task PaySeraIsInitializedThenConfirmed()
        {
            var (status, answer) = await RequestsAsync.Payments.InitializePaySeraAsync("wallet", new Dictionary<string, string> { ["amount"] = "9" });
            Assert.Equal(200, status);
            var reference = Assert.IsType<InitializePaymentObject>(answer).Reference;

            Assert.Equal(400, (await RequestsAsync.Payments.PaySeraAsync(reference, new Dictionary<string, string>())).respondCode);
            site.Server.Store.MarkPaid(reference);
            Assert.Equal(200, (await RequestsAsync.Payments.PaySeraAsync(reference, new Dictionary<string, string>())).respondCode);
        }

        [Fact]
        public async Task StripeConfirmsAPaidToken()
        {
            Order("tok-1");

            Assert.Equal(400, (await RequestsAsync.Payments.StripeAsync("tok-1", "pro", "2", "10")).respondCode);
            site.Server.Store.MarkPaid("tok-1");
            Assert.Equal(200, (await RequestsAsync.Payments.StripeAsync("tok-1", "pro", "2", "10")).respondCode);
        }

        [Fact]
        public async Task CashFreeGivesAPaymentLinkAndReportsTheOrdersStatus()
        {
            var (status, answer) = await RequestsAsync.Payments.InitializeCashFreeAsync("wallet", "INR", "secret", "TEST", new Dictionary<string, string> { ["amount"] = "30" });
            Assert.Equal(200, status);
            var order = Assert.IsType<CashFreeObject>(answer);
            // "ada" is the signed-in user's name. JsonForm is the pay path built from the new
            // order id.
            Assert.Equal(("30", "ada", "/pay/" + order.OrderId), (order.OrderAmount, order.CustomerName, order.JsonForm));

            (status, answer) = await RequestsAsync.Payments.CashFreeGetStatusAsync(order.AppId, "secret", order.OrderId, "LIVE");
            Assert.Equal(200, status);
            Assert.Equal("ACTIVE", Assert.IsType<CashFreeGetStatusObject>(answer).OrderStatus);
            // While the order is "ACTIVE", confirming it fails with 400. It succeeds only once the
            // status reads "PAID".
            Assert.Equal(400, (await RequestsAsync.Payments.CashFreeAsync(order.OrderId, new Dictionary<string, string>())).apiStatus);

            site.Server.Store.MarkPaid(order.OrderId);
            (_, answer) = await RequestsAsync.Payments.CashFreeGetStatusAsync(order.AppId, "secret", order.OrderId, "TEST");
            Assert.Equal("PAID", Assert.IsType<CashFreeGetStatusObject>(answer).OrderStatus);
            Assert.Equal(200, (await RequestsAsync.Payments.CashFreeAsync(order.OrderId, new Dictionary<string, string>())).apiStatus);
        }

        [Fact]
        public async Task BankReceiptsStayPending()
        {
            var (status, _) = await RequestsAsync.Payments.UploadBankRecipeAsync("pro", "25", "pro plan", TempFile("receipt.jpg"));

            Assert.Equal(200, status);
            var receipt = site.Server.Store.All("receipts").Last();
            // The receipt stays "pending". The price is kept as the string "25" under the
            // hyphenated key "receipt-type".
            Assert.Equal(("pending", "25", "pro"), (receipt["status"], receipt["price"], receipt["receipt-type"]));
            Assert.EndsWith("receipt.jpg (30 bytes)", receipt["image"]);
        }

        [Fact]
        public async Task CreateAdvertiseKeepsTheAdAndItsImage()
        {
            (int status, object answer) = await RequestsAsync.Advertise.CreateAdvertiseAsync(new Dictionary<string, string> { ["name"] = "Honey", ["url"] = "https://example.com" }, TempFile("ad.png"));

            Assert.Equal(200, status);
            var ad = Assert.IsType<CreateAdvertiseObject>(answer).Data;
            // The image is kept as the bare file name, not the temp path that was uploaded.
            Assert.Equal(("Honey", "https://example.com", "ad.png", site.User["id"]), (ad["name"], ad["url"], ad["image"], ad["user_id"]));
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            Assert.Equal((404, "Error may the website down or no have internet => " + ls.DesCode), await RequestsAsync.Payments.PayStackAsync("r", new Dictionary<string, string>()));
            Assert.Equal((404, " | Check your server please 55c841da-66e3-4b70-9612-8f0c13a8fda0"), await RequestsAsync.Payments.StripeAsync("t", "pro", "1", "1"));

            // SetUp runs again before DE.Js is emptied, so the last assertion covers a different
            // refusal than the two above.
            site.SetUp();
            DE.Js = "";
            Assert.Equal((404, "Error: " + AppTools.GetResources.Message_Unable_Authenticate), await RequestsAsync.Payments.UploadBankRecipeAsync("pro", "1", "d", "x.jpg"));
        }

        [Fact]
        public async Task CashFreeChecksItsKeyAndReadsProviderErrors()
        {
            // An empty secret key is refused before any request, as a 404 with the message
            // appended.
            Assert.Equal((404, Client.ExceptionException + "CashfreeSecretKey cannot be empty"), await RequestsAsync.Payments.InitializeCashFreeAsync("wallet", "INR", "", "TEST", new Dictionary<string, string>()));

            // Unknown orders give 400 with the provider's text as a plain string, not an
            // ErrorObject.
            var (status, answer) = await RequestsAsync.Payments.CashFreeGetStatusAsync("stand-in", "secret", "no-such-order", "TEST");
            Assert.Equal(400, status);
            Assert.Contains("Order not found", (string)answer);
        }
    }
}
