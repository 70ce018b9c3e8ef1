using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Jobs;
using GaldaLia.Classes.Offers;
using GaldaLia.Classes.Posts;
using GaldaLia.Classes.Product;
using GaldaLia.Classes.User;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    [Collection("site")]
    public class MarketTests
    {
        private readonly SiteFixture site;

        public MarketTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
        }

        private string Me => site.User["id"];

        /// <summary>
        /// ToDictionary throws on a repeated field name, so each pair needs its own key.
        /// </summary>
        private Dictionary<string, string> Add(string collection, params (string, string)[] fields) =>
            site.Server.Store.Add(collection, fields.ToDictionary(f => f.Item1, f => f.Item2));

        /// <summary>
        /// The count gives each page its own name. Pages default to 45.0, 9.0, owned by the
        /// signed-in user.
        /// </summary>
        private Dictionary<string, string> MyPage(string lat = "45.0", string lng = "9.0") => Add("pages", ("page_name", "shop-" + site.Server.Store.All("pages").Count), ("user_id", Me), ("lat", lat), ("lng", lng));

        /// <summary>
        /// Always 16 bytes, so stored images read "name (16 bytes)". A second call with the same
        /// name overwrites the file.
        /// </summary>
        private static string TempFile(string name)
        {
            var path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, new byte[16]);
            return path;
        }

        [Fact]
        public async Task CreateProductKeepsItsFieldsAndImages()
        {
            var (status, answer) = await RequestsAsync.Market.CreateProductAsync("Lamp", "desk lamp", "Milan", "20", "EUR", "4", "0", new List<Attachments> { new Attachments { FileUrl = TempFile("lamp.jpg") } });

            Assert.Equal(200, status);
            var product = site.Server.Store.Find("products", "id", Assert.IsType<CreateProductObject>(answer).ProductId);
            // Images are stored as file name plus size. A 16-byte "lamp.jpg" becomes "lamp.jpg (16
            // bytes)".
            Assert.Equal(("Lamp", "20", "EUR", "lamp.jpg (16 bytes)", Me), (product["product_title"], product["product_price"], product["product_currency"], product["images"], product["user_id"]));
        }

        [Fact]
        public async Task JobsAreCreatedListedEditedAndFound()
        {
            var page = MyPage();

            // The page belongs to the signed-in user, and the job must carry that page id.
            var (status, answer) = await RequestsAsync.Jobs.CreateJobAsync(new Dictionary<string, string> { ["page_id"] = page["id"], ["job_title"] = "Baker", ["job_type"] = "full_time" }, TempFile("oven.png"));
            Assert.Equal(200, status);
            var job = Assert.IsType<CreateJobObject>(answer).Data;
            Assert.Equal(page["id"], job.PageId);

            (int code, object data) = await RequestsAsync.Jobs.JobByPageAsync(page["id"], "10", "0");
            Assert.Equal(200, code);
            Assert.Equal(job.Id, Assert.Single(Assert.IsType<JobByPageObject>(data).Data).Id);

            (int edited, object _) = await RequestsAsync.Jobs.EditJobAsync(job.Id, "Head baker", "bread", "Milan", "1", "2", "month", "full_time", "3");
            Assert.Equal(200, edited);

            (code, data) = await RequestsAsync.Jobs.SearchJobAsync("Head", "", "full_time", "", "10", "0");
            Assert.Equal(200, code);
            Assert.Equal("Head baker", Assert.Single(Assert.IsType<SearchJobObject>(data).Data).Title);
        }

        [Fact]
        public async Task ApplicationsAreSentAndListed()
        {
            // The job is put straight into the store, so only applying and fetching go through
            // requests.
            var job = Add("jobs", ("page_id", MyPage()["id"]), ("user_id", Me), ("job_title", "Cook"));

            (int status, object _) = await RequestsAsync.Jobs.ApplyJobAsync(new Dictionary<string, string> { ["job_id"] = job["id"], ["user_name"] = "ada", ["email"] = "ada@example.com" });
            Assert.Equal(200, status);

            (status, var answer) = await RequestsAsync.Jobs.FetchJobApplyAsync(job["id"], "10", "0");
            Assert.Equal(200, status);
            // The applicant's fields are stored as sent and must come back on fetch.
            Assert.Equal("ada@example.com", Assert.Single(Assert.IsType<FetchJobApplyObject>(answer).Data).Email);
        }

        [Fact]
        public async Task OffersAreCreatedEditedFetchedAndDeleted()
        {
            var page = MyPage();

            var (status, answer) = await RequestsAsync.Offers.CreateOfferAsync(new Dictionary<string, string> { ["page_id"] = page["id"], ["discount_type"] = "percent", ["description"] = "10% off" }, TempFile("offer.png"));
            Assert.Equal(200, status);
            var offer = Assert.IsType<CreateOfferObject>(answer).Data;
            Assert.Equal(("percent", "10% off"), (offer.DiscountType, offer.Description));
            Assert.EndsWith("offer.png", offer.Image);

            (status, _) = await RequestsAsync.Offers.EditOfferAsync(new Dictionary<string, string> { ["offer_id"] = offer.Id, ["description"] = "20% off" });
            Assert.Equal(200, status);

            (status, answer) = await RequestsAsync.Offers.FetchOffersPostAsync();
            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<FetchOffersObject>(answer).Data, o => o.Id == offer.Id && o.Description == "20% off");

            (int deleted, object _) = await RequestsAsync.Offers.DeleteOfferAsync(offer.Id);
            Assert.Equal(200, deleted);
            Assert.Null(site.Server.Store.Find("offers", "id", offer.Id));
        }

        [Fact]
        public async Task NearbyUsersAreThoseWithinTheDistance()
        {
            // near-one is about 1.4 km from 45.0, 9.0, under 1 mile. far-one is hundreds of km
            // away. So a distance of 10 keeps one and drops the other whether it counts km or
            // miles.
            Add("users", ("username", "near-one"), ("lat", "45.01"), ("lng", "9.01"));
            Add("users", ("username", "far-one"), ("lat", "48.0"), ("lng", "2.0"));

            (int status, object answer) = await RequestsAsync.Nearby.GetNearbyUsersAsync(new Dictionary<string, string> { ["lat"] = "45.0", ["lng"] = "9.0", ["distance"] = "10" });

            Assert.Equal(200, status);
            var names = Assert.IsType<GetNearbyUsersObject>(answer).NearbyUsers.Select(u => u.Username).ToList();
            Assert.Contains("near-one", names);
            Assert.DoesNotContain("far-one", names);
        }

        [Fact]
        public async Task NearbyShopsAndBusinessesAreOnPagesNearTheUser()
        {
            // The shop and business queries take no position, so the signed-in user's lat and lng
            // set the centre.
            site.User["lat"] = "45.0";
            site.User["lng"] = "9.0";
            // The near page is about 2.7 km away. The far one, at 40.0, -3.0, is over 1,100 km
            // away.
            var (near, far) = (MyPage("45.02", "9.02"), MyPage("40.0", "-3.0"));
            Add("products", ("page_id", near["id"]), ("product_title", "bread"));
            Add("products", ("page_id", far["id"]), ("product_title", "wine"));
            // Only the near page has a job, so only it can show up with a job among businesses.
            Add("jobs", ("page_id", near["id"]), ("job_title", "baker"));

            (int status, object answer) = await RequestsAsync.Nearby.GetNearbyShopsAsync(distance: "10");
            Assert.Equal(200, status);
            var shops = Assert.IsType<NearbyShopsObject>(answer).Data;
            // Product and its class are read with ?. because an entry may have no product.
            Assert.Contains(shops, d => d.PageId == near["id"] && d.Product?.ProductClass?.ProductTitle == "bread");
            Assert.DoesNotContain(shops, d => d.PageId == far["id"]);

            (status, answer) = await RequestsAsync.Nearby.GetNearbyBusinessesAsync(distance: "10");
            Assert.Equal(200, status);
            var businesses = Assert.IsType<NearbyBusinessesObject>(answer).Data;
            Assert.Contains(businesses, d => d.PageData.PageName == near["page_name"] && d.Job?.JobInfoClass?.Title == "baker");
            Assert.DoesNotContain(businesses, d => d.PageData.PageName == far["page_name"]);
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            Assert.Equal((404, "The code is wrong or missing( JobByPageAsync ): ErrorIdException"), await RequestsAsync.Jobs.JobByPageAsync("1", "1", "0"));
            Assert.Equal((404, "Oops, something went wrong Clear_Json_Comp"), await RequestsAsync.Offers.FetchOffersPostAsync());
            Assert.Equal((404, "Request failed exception: " + global::InitializeWoWonder.WebServiceSettings.ErrorCheck.WaitingClient), await RequestsAsync.Jobs.CreateJobAsync(new Dictionary<string, string>(), "x"));

            // SetUp restores the flag, so the checks below come from the blank DE.Js alone.
            site.SetUp();
            DE.Js = "";
            Assert.Equal((404, "Exception: Error_No_TOKEN"), await RequestsAsync.Offers.DeleteOfferAsync("1"));
            (int status, object answer) = await RequestsAsync.Jobs.FetchJobApplyAsync("1", "1", "0");
            Assert.Equal((404, WoWonderTools.GetExceptionErrorInternetNotAvailable()), (status, answer));
        }

        [Fact]
        public async Task TheFilesOwnChecksAndErrorAnswers()
        {
            // An empty file path is refused with 404 and a text, before any upload.
            Assert.Equal((404, "Request failed exception: Please add a cover image file, the image can't be empty "), await RequestsAsync.Jobs.CreateJobAsync(new Dictionary<string, string>(), ""));
            Assert.Equal((404, "Oops, something went wrong No file Path to upload"), await RequestsAsync.Offers.CreateOfferAsync(new Dictionary<string, string>(), ""));

            var (status, answer) = await RequestsAsync.Offers.EditOfferAsync(new Dictionary<string, string> { ["offer_id"] = "999999" });
            Assert.Equal(400, status);
            Assert.Equal("Offer not found", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            // With an empty token this call answers 404 with a text, not an ErrorObject.
            Current.AccessToken = "";
            (int code, object text) = await RequestsAsync.Nearby.GetNearbyBusinessesAsync();
            Assert.Equal((404, InitializeWoWonder.GaldaLia.TestConnectionToken), (code, text));
        }
    }
}
