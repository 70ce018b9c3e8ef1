using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Page;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    /// <summary>
    /// Shares the fixture and store with the other "site" classes, so page names and counts include
    /// rows from earlier tests.
    /// </summary>
    [Collection("site")]
    public class PagesTests
    {
        private readonly SiteFixture site;

        public PagesTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
        }

        private string Me => site.User["id"];

        /// <summary>
        /// The name uses the count taken before the add, so names stay distinct in the shared
        /// store: the first page is "p0", the third "p2". The owner defaults to the signed-in user.
        /// </summary>
        private Dictionary<string, string> NewPage(string owner = null) =>
            site.Server.Store.Add("pages", new Dictionary<string, string> { ["page_name"] = "p" + site.Server.Store.All("pages").Count, ["page_category"] = "2", ["user_id"] = owner ?? Me });

        private Dictionary<string, string> NewUser(string name) => site.Server.Store.Add("users", new Dictionary<string, string> { ["username"] = name });

        [Fact]
        public async Task CreatePageKeepsWhatItWasGiven()
        {
            var (status, answer) = await RequestsAsync.Page.CreatePageAsync("honey", "Honey shop", "4", "fresh honey");

            Assert.Equal(200, status);
            var page = Assert.IsType<CreatePageObject>(answer).PageData;
            Assert.Equal(("honey", "Honey shop", "4", "fresh honey", Me), (page.PageName, page.PageTitle, page.PageCategory, page.PageDescription, page.UserId));
        }

        [Fact]
        public async Task GetPageDataReadsThePage()
        {
            var page = NewPage();

            var (status, answer) = await RequestsAsync.Page.GetPageDataAsync(page["id"]);

            Assert.Equal(200, status);
            Assert.Equal((page["id"], page["page_name"]), (Assert.IsType<GetPageDataObject>(answer).PageData.PageId, ((GetPageDataObject)answer).PageData.PageName));
        }

        [Fact]
        public async Task UpdatePageDataChangesThePage()
        {
            var page = NewPage();

            var (status, _) = await RequestsAsync.Page.UpdatePageDataAsync(page["id"], new Dictionary<string, string> { ["page_title"] = "Renamed" });

            Assert.Equal(200, status);
            // This reads the dictionary returned by Add, so it passes only if the store hands back
            // the live row the server updates, not a copy.
            Assert.Equal("Renamed", page["page_title"]);
        }

        [Fact]
        public async Task AvatarAndCoverKeepTheFilesNameAndSize()
        {
            var page = NewPage();
            // Fixed temp path, overwritten on each run. The 44 zero bytes are what the size
            // assertions below expect.
            var file = Path.Combine(Path.GetTempPath(), "shop.png");
            await File.WriteAllBytesAsync(file, new byte[44]);

            var (status, _) = await RequestsAsync.Page.UpdatePageAvatarAsync(page["id"], file);
            Assert.Equal(200, status);
            (int code, object _) = await RequestsAsync.Page.UpdatePageCoverAsync(page["id"], file);
            Assert.Equal(200, code);

            // Sizes are kept as strings, so the comparison is with "44", not the number.
            Assert.Equal(("44", "44"), (page["avatar_size"], page["cover_size"]));
            Assert.EndsWith("shop.png", page["cover"]);
        }

        [Fact]
        public async Task DeletePageNeedsTheOwnersPassword()
        {
            var page = NewPage();

            // A wrong password gives 400 and leaves the page in place. Only the second call, with
            // "secret-1", removes it.
            var (status, answer) = await RequestsAsync.Page.DeletePageAsync(page["id"], "wrong");
            Assert.Equal(400, status);
            Assert.Equal("Wrong password", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            (status, _) = await RequestsAsync.Page.DeletePageAsync(page["id"], "secret-1");
            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.Find("pages", "id", page["id"]));
        }

        [Fact]
        public async Task BoostPageMarksItBoosted()
        {
            var page = NewPage();

            var (status, _) = await RequestsAsync.Page.BoostPageAsync(page["id"]);

            Assert.Equal(200, status);
            Assert.Equal("1", page["boosted"]);
        }

        [Fact]
        public async Task ReportPageIsKept()
        {
            // Owned by another user, so the report is made against someone else's page.
            var page = NewPage("someone");

            var (status, answer) = await RequestsAsync.Page.ReportPageAsync(page["id"], "fake");

            Assert.Equal(200, status);
            Assert.IsType<CodeObject>(answer);
            Assert.Contains(site.Server.Store.All("page_reports"), r => r["page_id"] == page["id"] && r["text"] == "fake");
        }

        [Fact]
        public async Task LikePageLikesThenUnlikes()
        {
            var page = NewPage("someone");

            // Liking toggles: the first call answers "liked", the second "unliked".
            var (status, answer) = await RequestsAsync.Page.LikePageAsync(page["id"]);
            Assert.Equal(200, status);
            Assert.Equal("liked", Assert.IsType<LikePageObject>(answer).LikeStatus);

            (_, answer) = await RequestsAsync.Page.LikePageAsync(page["id"]);
            Assert.Equal("unliked", Assert.IsType<LikePageObject>(answer).LikeStatus);
        }

        [Fact]
        public async Task NotInPageMembersLeavesOutWhoLikesIt()
        {
            var page = NewPage();
            var (fan, other) = (NewUser("page-fan"), NewUser("page-other"));
            // The fan already likes the page, so only users without a like row may be listed.
            site.Server.Store.Add("page_likes", new Dictionary<string, string> { ["user_id"] = fan["id"], ["page_id"] = page["id"] });

            var (status, answer) = await RequestsAsync.Page.GetNotInPageMembersAsync(page["id"]);

            Assert.Equal(200, status);
            var names = Assert.IsType<GetPageMembersObject>(answer).Users.Select(u => u.Username).ToList();
            Assert.Contains("page-other", names);
            Assert.DoesNotContain("page-fan", names);
        }

        [Fact]
        public async Task PageAddInvitesAndTheInviteIsListed()
        {
            var page = NewPage();
            // A stored invite for the signed-in user, so GetInvitesAsync, which takes no page id,
            // has this page to list.
            site.Server.Store.Add("page_invites", new Dictionary<string, string> { ["page_id"] = page["id"], ["invited_id"] = Me, ["inviter_id"] = "x" });
            var friend = NewUser("invited");

            var (status, _) = await RequestsAsync.Page.PageAddAsync(page["id"], friend["id"]);
            Assert.Equal(200, status);
            Assert.Contains(site.Server.Store.All("page_invites"), i => i["page_id"] == page["id"] && i["invited_id"] == friend["id"]);

            (int code, object answer) = await RequestsAsync.Page.GetInvitesAsync();
            Assert.Equal(200, code);
            Assert.Contains(Assert.IsType<GetInvitesObject>(answer).Data, p => p.PageId == page["id"]);
        }

        [Fact]
        public async Task MakePageAdminKeepsTheAdmin()
        {
            var (page, helper) = (NewPage(), NewUser("helper"));

            var (status, answer) = await RequestsAsync.Page.MakePageAdminAsync(page["id"], helper["id"]);

            Assert.Equal(200, status);
            Assert.Equal("1", Assert.IsType<CodeObject>(answer).Code);
            Assert.Contains(site.Server.Store.All("page_admins"), a => a["page_id"] == page["id"] && a["user_id"] == helper["id"]);
        }

        [Fact]
        public async Task RatePageKeepsTheReviewAndGetReviewsListsIt()
        {
            var page = NewPage("someone");
            // An earlier review by "x" comes first, so the expected order is "meh" then "great",
            // in insertion order.
            site.Server.Store.Add("reviews", new Dictionary<string, string> { ["page_id"] = page["id"], ["user_id"] = "x", ["val"] = "2", ["text"] = "meh" });

            var (status, answer) = await RequestsAsync.Page.RatePageAsync(page["id"], "5", "great");
            Assert.Equal(200, status);
            Assert.NotNull(Assert.IsType<RatePageObject>(answer).Val);
            Assert.Contains(site.Server.Store.All("reviews"), r => r["page_id"] == page["id"] && r["user_id"] == Me && r["val"] == "5");

            (status, answer) = await RequestsAsync.Page.GetReviewsAsync(page["id"], "0");
            Assert.Equal(200, status);
            Assert.Equal(new[] { "meh", "great" }, Assert.IsType<ReviewsPageObject>(answer).Data.Select(r => r.Text));
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            Assert.Equal((404, "Can't connect to server, try again later." + InitializeWoWonder.WoWonderResourcesText.Please_login_first), await RequestsAsync.Page.GetInvitesAsync());
            Assert.Equal((404, "Error => " + nameof(Current.KillPlease)), await RequestsAsync.Page.BoostPageAsync("1"));

            // Emptying DE.Js changes the refusal text for the calls after it, which is why these
            // three expect other messages than the two above.
            DE.Js = "";
            Assert.Equal((404, "Exception: Error_No_TOKEN"), await RequestsAsync.Page.LikePageAsync("1"));
            Assert.Equal((404, "Request Failed "), await RequestsAsync.Page.ReportPageAsync("1", "x"));
            Assert.Equal((404, ""), await RequestsAsync.Page.MakePageAdminAsync("1", "2"));
        }

        [Fact]
        public async Task ErrorAnswersAreRead()
        {
            var (status, answer) = await RequestsAsync.Page.GetPageDataAsync("999999");
            Assert.Equal(400, status);
            Assert.Equal("Page not found", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            (status, answer) = await RequestsAsync.Page.UpdatePageDataAsync(NewPage("someone")["id"], new Dictionary<string, string> { ["page_title"] = "mine" });
            Assert.Equal(400, status);
            Assert.Equal("Only the page's owner can do this", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);
        }
    }
}
