using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.User;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    [Collection("site")]
    public class UsersTests
    {
        private readonly SiteFixture site;

        public UsersTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
        }

        private Dictionary<string, string> NewUser(string name, string privacy = "0") =>
            site.Server.Store.Add("users", new Dictionary<string, string> { ["username"] = name, ["follow_privacy"] = privacy });

        private Dictionary<string, string> Me => site.User;

        [Fact]
        public async Task ReadersEndAtTheLicenceCheck()
        {
            var (status, answer) = await RequestsAsync.Global.GetUserDataAsync(Me["id"]);

            Assert.Equal(404, status);
            Assert.IsType<string>(answer);
        }

        [Fact]
        public async Task GetManyUsersDataListsEachUser()
        {
            var (a, b) = (NewUser("many-a"), NewUser("many-b"));

            var (status, answer) = await RequestsAsync.Global.GetManyUsersDataAsync(a["id"] + "," + b["id"]);

            Assert.Equal(200, status);
            Assert.Equal(new[] { "many-a", "many-b" }, Assert.IsType<GetManyUsersDataObject>(answer).Users.Select(u => u.Username));
        }

        [Fact]
        public async Task GetCommunityListsAProfilesPagesAndGroups()
        {
            var owner = NewUser("community");
            var page = site.Server.Store.Add("pages", new Dictionary<string, string> { ["page_name"] = "bees", ["user_id"] = owner["id"] });
            var group = site.Server.Store.Add("groups", new Dictionary<string, string> { ["group_name"] = "hives", ["user_id"] = owner["id"] });

            var (status, answer) = await RequestsAsync.Global.GetCommunityAsync(owner["id"]);

            Assert.Equal(200, status);
            var community = Assert.IsType<GetCommunityObject>(answer);
            Assert.Equal(("bees", page["id"]), (Assert.Single(community.Pages).PageName, community.Pages[0].PageId));
            Assert.Equal(("hives", group["id"]), (Assert.Single(community.Groups).GroupName, community.Groups[0].GroupId));
        }

        [Fact]
        public async Task FollowUserFollowsThenUnfollows()
        {
            var other = NewUser("followed");

            var (status, answer) = await RequestsAsync.Global.FollowUserAsync(other["id"]);
            Assert.Equal(200, status);
            Assert.Equal("followed", Assert.IsType<FollowUserObject>(answer).FollowStatus);

            (_, answer) = await RequestsAsync.Global.FollowUserAsync(other["id"]);
            Assert.Equal("unfollowed", Assert.IsType<FollowUserObject>(answer).FollowStatus);
        }

        [Fact]
        public async Task FollowRequestActionAcceptsARequest()
        {
            var asker = NewUser("asker");
            site.Server.Store.Add("follow_requests", new Dictionary<string, string> { ["user_id"] = asker["id"], ["request_user_id"] = Me["id"] });

            var (status, answer) = await RequestsAsync.Global.FollowRequestActionAsync(asker["id"], true);

            Assert.Equal(200, status);
            Assert.IsType<MessageObject>(answer);
            Assert.Contains(site.Server.Store.All("follows"), f => f["follower_id"] == asker["id"] && f["following_id"] == Me["id"]);
        }

        [Fact]
        public async Task GetUsersFriendsListsWhomAProfileFollows()
        {
            var (profile, a, b) = (NewUser("contacts"), NewUser("contact-a"), NewUser("contact-b"));
            foreach (var friend in new[] { a, b })
                site.Server.Store.Add("follows", new Dictionary<string, string> { ["follower_id"] = profile["id"], ["following_id"] = friend["id"] });

            var (status, answer) = await RequestsAsync.Global.GetUsersFriendsAsync(Me["id"], profile["id"]);

            Assert.Equal(200, status);
            Assert.Equal(new[] { "contact-a", "contact-b" }, Assert.IsType<UserContactsObject>(answer).Users.Select(u => u.Username));
        }

        [Fact]
        public async Task AddToFamilyKeepsTheRelation()
        {
            var sister = NewUser("sister");

            var (status, _) = await RequestsAsync.Global.AddToFamilyAsync(sister["id"], "sister");

            Assert.Equal(200, status);
            Assert.Contains(site.Server.Store.All("family"), f => f["member_id"] == sister["id"] && f["member"] == "sister" && f["user_id"] == Me["id"]);
        }

        [Fact]
        public async Task BlockedUsersAreListedUntilUnblocked()
        {
            var other = NewUser("blocked");

            (int status, object answer) = await RequestsAsync.Global.BlockUserAsync(other["id"], true);
            Assert.Equal(200, status);
            Assert.Equal("blocked", Assert.IsType<BlockUserObject>(answer).BlockStatus);
            (status, answer) = await RequestsAsync.Global.GetBlockedUsersAsync();
            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<GetBlockedUsersObject>(answer).BlockedUsers, u => u.UserId == other["id"]);

            await RequestsAsync.Global.BlockUserAsync(other["id"], false);
            (_, answer) = await RequestsAsync.Global.GetBlockedUsersAsync();
            Assert.DoesNotContain(((GetBlockedUsersObject)answer).BlockedUsers, u => u.UserId == other["id"]);
        }

        [Fact]
        public async Task UpdateUserDataChangesTheProfile()
        {
            var (status, answer) = await RequestsAsync.Global.UpdateUserDataAsync(new Dictionary<string, string> { ["first_name"] = "Ada", ["about"] = "maths" });

            Assert.Equal(200, status);
            Assert.IsType<MessageObject>(answer);
            Assert.Equal(("Ada", "maths"), (Me["first_name"], Me["about"]));
        }

        [Fact]
        public async Task AvatarAndCoverUploadsKeepTheFilesNameAndSize()
        {
            var file = Path.Combine(Path.GetTempPath(), "avatar.png");
            await File.WriteAllBytesAsync(file, new byte[321]);

            var (status, _) = await RequestsAsync.Global.UpdateUserAvatarAsync(file);
            Assert.Equal(200, status);
            (status, _) = await RequestsAsync.Global.UpdateUserCoverAsync(file);
            Assert.Equal(200, status);

            Assert.EndsWith("avatar.png", Me["avatar"]);
            Assert.Equal("321", Me["avatar_size"]);
            Assert.EndsWith("avatar.png", Me["cover"]);
            Assert.Equal("321", Me["cover_size"]);
        }

        [Fact]
        public async Task GetUserSuggestionsReadsTheSuggestedUsers()
        {
            NewUser("suggest-stranger");

            var (status, answer) = await RequestsAsync.Global.GetUserSuggestionsAsync();

            Assert.Equal(200, status);
            Assert.Contains("suggest-stranger", Assert.IsType<GetUserSuggestionsObject>(answer).Suggestions.Select(u => u.Username));
        }

        [Fact]
        public async Task GiftsAreFetchedAndSent()
        {
            site.Server.Store.Add("gifts", new Dictionary<string, string> { ["name"] = "tulip", ["media_file"] = "tulip.png" });
            var gift = site.Server.Store.Add("gifts", new Dictionary<string, string> { ["name"] = "rose", ["media_file"] = "rose.png" });
            var friend = NewUser("gifted");

            var (status, answer) = await RequestsAsync.Global.FetchGiftAsync("1", (site.Server.Store.All("gifts").Count - 1).ToString());
            Assert.Equal(200, status);
            var fetched = Assert.Single(Assert.IsType<GiftObject>(answer).Data);
            Assert.Equal((gift["id"], "rose"), (fetched.Id, fetched.Name));

            (status, _) = await RequestsAsync.Global.SendGiftAsync(friend["id"], gift["id"]);
            Assert.Equal(200, status);
            Assert.Contains(site.Server.Store.All("sent_gifts"), s => s["to_id"] == friend["id"] && s["gift_id"] == gift["id"]);
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            Assert.Equal((404, "Users/Follow_User  Error Code: " + Current.ErrorMassageSslPinning), await RequestsAsync.Global.FollowUserAsync(Me["id"]));
            Assert.Equal((404, "Can't connect to server This method is disabled"), await RequestsAsync.Global.GetBlockedUsersAsync());
            Assert.Equal((404, nameof(Resource.String.Lbl_Login_required)), await RequestsAsync.Global.FetchGiftAsync());

            DE.Js = "";
            Assert.Equal((404, Current.ErorrRequestMessage + "Error_Occurred"), await RequestsAsync.Global.BlockUserAsync(Me["id"], true));
        }

        [Fact]
        public async Task RefusesWithoutAnAccessTokenAndReadsErrorAnswers()
        {
            (int status, object answer) = await RequestsAsync.Global.BlockUserAsync("999999", true);
            Assert.Equal(400, status);
            Assert.Equal("User not found", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            Current.AccessToken = "";
            Assert.Equal((404, "Users/Follow_User  Error Code: " + Current.ErrorMassageAccessToken), await RequestsAsync.Global.FollowUserAsync(Me["id"]));
        }
    }
}
