using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Group;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    /// <summary>
    /// Every class in the "site" collection shares one SiteFixture, and xUnit runs them one after
    /// another. This matters because the tests change shared settings such as Current.AccessToken
    /// and DE.Js.
    /// </summary>
    [Collection("site")]
    public class GroupsTests
    {
        private readonly SiteFixture site;

        public GroupsTests(SiteFixture site)
        {
            this.site = site;
            // xUnit builds a new instance for every test, so SetUp runs before each one. Tests
            // that blank the token or other settings count on this to restore them for the next
            // test.
            site.SetUp();
        }

        private string Me => site.User["id"];

        /// <summary>
        /// The name comes from the current group count, so with two groups stored the next is "g2".
        /// A deleted group lowers the count and a name can repeat. Privacy "1" joins at once and
        /// "2" only files a request. The owner defaults to the signed-in user.
        /// </summary>
        private Dictionary<string, string> NewGroup(string owner = null, string privacy = "1") =>
            site.Server.Store.Add("groups", new Dictionary<string, string> { ["group_name"] = "g" + site.Server.Store.All("groups").Count, ["privacy"] = privacy, ["user_id"] = owner ?? Me });

        private Dictionary<string, string> NewUser(string name) => site.Server.Store.Add("users", new Dictionary<string, string> { ["username"] = name });

        /// <summary>
        /// The default adds a member. Passing "group_requests" stores a pending join request
        /// instead.
        /// </summary>
        private void Join(Dictionary<string, string> group, Dictionary<string, string> user, string collection = "group_members") =>
            site.Server.Store.Add(collection, new Dictionary<string, string> { ["group_id"] = group["id"], ["user_id"] = user["id"] });

        [Fact]
        public async Task CreateGroupKeepsWhatItWasGiven()
        {
            var (status, answer) = await RequestsAsync.Group.CreateGroupAsync("bees", "Bee keepers", "all about bees", "3", "1");

            Assert.Equal(200, status);
            var group = Assert.IsType<CreateGroupObject>(answer).GroupData;
            // The owner is not an argument here. UserId must be the signed-in user.
            Assert.Equal(("bees", "Bee keepers", "all about bees", "3", Me), (group.GroupName, group.GroupTitle, group.About, group.Category, group.UserId));
        }

        [Fact]
        public async Task GetGroupDataReadsTheGroup()
        {
            var group = NewGroup();

            var (status, answer) = await RequestsAsync.Group.GetGroupDataAsync(group["id"]);

            Assert.Equal(200, status);
            var data = Assert.IsType<GetGroupDataObject>(answer).GroupData;
            Assert.Equal((group["group_name"], group["id"]), (data.GroupName, data.GroupId));
        }

        [Fact]
        public async Task UpdateGroupDataChangesTheGroup()
        {
            var group = NewGroup();

            var (status, _) = await RequestsAsync.Group.UpdateGroupDataAsync(group["id"], new Dictionary<string, string> { ["group_title"] = "New title" });

            Assert.Equal(200, status);
            // This checks the dictionary NewGroup returned, so the test expects the server to
            // change that same stored record.
            Assert.Equal("New title", group["group_title"]);
        }

        [Fact]
        public async Task AvatarAndCoverKeepTheFilesNameAndSize()
        {
            var group = NewGroup();
            var file = Path.Combine(Path.GetTempPath(), "hive.png");
            // 33 bytes, so both sizes below must read "33". The avatar and the cover use the same
            // file.
            await File.WriteAllBytesAsync(file, new byte[33]);

            var (status, _) = await RequestsAsync.Group.UpdateGroupAvatarAsync(group["id"], file);
            Assert.Equal(200, status);
            (status, _) = await RequestsAsync.Group.UpdateGroupCoverAsync(group["id"], file);
            Assert.Equal(200, status);

            Assert.EndsWith("hive.png", group["avatar"]);
            Assert.Equal(("33", "33"), (group["avatar_size"], group["cover_size"]));
        }

        [Fact]
        public async Task DeleteGroupNeedsTheOwnersPassword()
        {
            var group = NewGroup();

            // A wrong password gives 400 and an ErrorObject, and the group stays. Only the second
            // call, with the owner's password, removes it.
            var (status, answer) = await RequestsAsync.Group.DeleteGroupAsync(group["id"], "wrong");
            Assert.Equal(400, status);
            Assert.Equal("Wrong password", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            (status, _) = await RequestsAsync.Group.DeleteGroupAsync(group["id"], "secret-1");
            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.Find("groups", "id", group["id"]));
        }

        [Fact]
        public async Task ReportGroupIsKept()
        {
            // The owner is an id that is not the signed-in user's, so this reports someone else's
            // group.
            var group = NewGroup("someone");

            var (status, answer) = await RequestsAsync.Group.ReportGroupAsync(group["id"], "spam");

            Assert.Equal(200, status);
            Assert.IsType<CodeObject>(answer);
            Assert.Contains(site.Server.Store.All("group_reports"), r => r["group_id"] == group["id"] && r["text"] == "spam");
        }

        [Fact]
        public async Task JoinGroupJoinsAPublicGroupAndAsksAPrivateOne()
        {
            // Same owner, different privacy. "1" must answer "joined" and "2" "requested".
            var (open, closed) = (NewGroup("someone"), NewGroup("someone", "2"));

            var (status, answer) = await RequestsAsync.Group.JoinGroupAsync(open["id"]);
            Assert.Equal(200, status);
            Assert.Equal("joined", Assert.IsType<JoinGroupObject>(answer).JoinStatus);

            (_, answer) = await RequestsAsync.Group.JoinGroupAsync(closed["id"]);
            Assert.Equal("requested", Assert.IsType<JoinGroupObject>(answer).JoinStatus);
        }

        [Fact]
        public async Task JoinRequestsAreListedAndAccepted()
        {
            var group = NewGroup(privacy: "2");
            var (asker, other) = (NewUser("asker-1"), NewUser("asker-2"));
            Join(group, asker, "group_requests");
            Join(group, other, "group_requests");

            var (status, answer) = await RequestsAsync.Group.GetGroupJoinRequestsAsync(group["id"]);
            Assert.Equal(200, status);
            // Assert.Equal compares sequences, so requests must come back in the order they were
            // stored.
            Assert.Equal(new[] { "asker-1", "asker-2" }, Assert.IsType<GetGroupJoinRequestsObject>(answer).Data.Select(u => u.Username));

            (status, answer) = await RequestsAsync.Group.JoinRequestActionAsync(group["id"], asker["id"], true);
            Assert.Equal(200, status);
            Assert.Equal("asker-2", Assert.Single(Assert.IsType<GetGroupJoinRequestsObject>(answer).Data).Username);
            Assert.Contains(site.Server.Store.All("group_members"), m => m["group_id"] == group["id"] && m["user_id"] == asker["id"]);
        }

        [Fact]
        public async Task MembersAreAddedListedMadeAdminAndRemoved()
        {
            var group = NewGroup();
            var (friend, outsider) = (NewUser("friend"), NewUser("outsider"));

            var (status, _) = await RequestsAsync.Group.GroupAddAsync(group["id"], friend["id"]);
            Assert.Equal(200, status);

            (status, var answer) = await RequestsAsync.Group.GetGroupMembersAsync(group["id"]);
            Assert.Equal(200, status);
            Assert.Equal("friend", Assert.Single(Assert.IsType<GetGroupMembersObject>(answer).Users).Username);

            (status, answer) = await RequestsAsync.Group.GetNotInGroupMembersAsync(group["id"]);
            Assert.Equal(200, status);
            var others = Assert.IsType<GetGroupMembersObject>(answer).Users.Select(u => u.Username).ToList();
            Assert.Contains("outsider", others);
            Assert.DoesNotContain("friend", others);

            (status, answer) = await RequestsAsync.Group.MakeGroupAdminAsync(group["id"], friend["id"]);
            Assert.Equal(200, status);
            Assert.Equal("1", Assert.IsType<CodeObject>(answer).Code);
            Assert.Contains(site.Server.Store.All("group_admins"), a => a["group_id"] == group["id"] && a["user_id"] == friend["id"]);

            (status, _) = await RequestsAsync.Group.RemoveGroupMembersAsync(group["id"], friend["id"]);
            Assert.Equal(200, status);
            Assert.DoesNotContain(site.Server.Store.All("group_members"), m => m["group_id"] == group["id"] && m["user_id"] == friend["id"]);
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            // With the flag off, calls answer 404 with a text instead of an object. Each expected
            // text is built from the same names the request code uses.
            Assert.Equal((404, "Error, RequestsMode not " + Requests.RestApiHelpers.WsRequestType.Path), await RequestsAsync.Group.ReportGroupAsync("1", "x"));
            Assert.Equal((404, "Error: " + Client.Security), await RequestsAsync.Group.GetGroupMembersAsync("1"));

            // Blanking DE.Js while the flag is still off changes which text each call gives.
            DE.Js = "";
            Assert.Equal((404, "Error: Text_Login_ERROR_Code_400"), await RequestsAsync.Group.JoinGroupAsync("1"));
            Assert.Equal((404, InitializeWoWonder.AccountException), await RequestsAsync.Group.GroupAddAsync("1", "2"));
        }

        [Fact]
        public async Task RefusesWithoutASessionAndReadsErrorAnswers()
        {
            var (status, answer) = await RequestsAsync.Group.GetGroupDataAsync("999999");
            Assert.Equal(400, status);
            Assert.Equal("Group not found", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            (status, answer) = await RequestsAsync.Group.UpdateGroupDataAsync(NewGroup("someone")["id"], new Dictionary<string, string> { ["about"] = "mine" });
            Assert.Equal(400, status);
            Assert.Equal("Only the group's owner can do this", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            // With an empty token the call returns 404 and a text rather than a 400 ErrorObject.
            Current.AccessToken = "";
            Assert.Equal((404, "Error : SessionIsNotAvailable"), await RequestsAsync.Group.CreateGroupAsync("x", "x", "x", "1", "1"));
        }
    }
}
