using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GaldaLia.Classes.Auth;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Pocks;
using GaldaLia.Classes.User;
using GaldaLia.Requests;
using AppCore;
using Xunit;

namespace GaldaLia.Tests
{
    /// <summary>
    /// Shares the "site" fixture with the other site tests. Counts stay loose where other tests may
    /// have left records.
    /// </summary>
    [Collection("site")]
    public class GlobalTests
    {
        private readonly SiteFixture site;

        public GlobalTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
        }

        private Dictionary<string, string> Me => site.User;

        private Dictionary<string, string> NewUser(string name, string birthday = "") =>
            site.Server.Store.Add("users", new Dictionary<string, string> { ["username"] = name, ["birthday"] = birthday });

        /// <summary>
        /// The first user follows the second.
        /// </summary>
        private void Follow(string follower, string following) =>
            site.Server.Store.Add("follows", new Dictionary<string, string> { ["follower_id"] = follower, ["following_id"] = following });

        [Fact]
        public async Task GetRecommendedUsersListsOthers()
        {
            var other = NewUser("recommended");

            var (status, answer) = await RequestsAsync.Global.GetRecommendedUsersAsync("100", "0");

            Assert.Equal(200, status);
            var users = Assert.IsType<ListUsersObject>(answer).Data;
            Assert.Contains(users, u => u.UserId == other["id"]);
            // The signed-in user is never recommended to themselves.
            Assert.DoesNotContain(users, u => u.UserId == Me["id"]);
        }

        [Fact]
        public async Task GetUserDataByUsernameFindsTheUser()
        {
            var other = NewUser("by-name");

            var (status, answer) = await RequestsAsync.Global.GetUserDataByUsernameAsync("by-name");

            Assert.Equal(200, status);
            Assert.Equal(other["id"], Assert.IsType<GetUserDataByUsernameObject>(answer).UserData.UserId);
        }

        [Fact]
        public async Task GetFriendsBirthdayListsFollowedUsersBornToday()
        {
            // The format puts today's month and day on a fixed year, so the birthday always falls
            // today.
            var today = NewUser("born-today", DateTime.Today.ToString("1990-MM-dd"));
            Follow(Me["id"], today["id"]);

            var (status, answer) = await RequestsAsync.Global.GetFriendsBirthdayAsync();

            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<ListUsersObject>(answer).Data, u => u.UserId == today["id"]);
        }

        [Fact]
        public async Task GetActivitiesListsThoseOfFollowedUsers()
        {
            var other = NewUser("active");
            Follow(Me["id"], other["id"]);
            site.Server.Store.Add("activities", new Dictionary<string, string> { ["user_id"] = other["id"], ["activity_type"] = "liked_post" });

            var (status, answer) = await RequestsAsync.Global.GetActivitiesAsync();

            Assert.Equal(200, status);
            // Single: only followed users' activities are listed, and only one such activity
            // exists here.
            Assert.Equal("liked_post", Assert.Single(Assert.IsType<LastActivitiesObject>(answer).Activities).ActivityType);
        }

        [Fact]
        public async Task GetMyActivitiesListsTheUsersOwn()
        {
            site.Server.Store.Add("activities", new Dictionary<string, string> { ["user_id"] = Me["id"], ["activity_type"] = "commented_post" });

            var (status, answer) = await RequestsAsync.Global.GetMyActivitiesAsync();

            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<MyActivitiesObject>(answer).Activities, a => a.ActivityType == "commented_post");
        }

        [Fact]
        public async Task StopNotifyIsKept()
        {
            var other = NewUser("quiet");

            var (status, answer) = await RequestsAsync.Global.StopNotifyAsync(other["id"]);

            Assert.Equal(200, status);
            Assert.IsType<CodeObject>(answer);
            Assert.Contains(site.Server.Store.All("stopped_notifications"), s => s["uid"] == other["id"]);
        }

        [Fact]
        public async Task FetchCommonThingsListsUsersFollowingTheSamePeople()
        {
            var (star, fan, otherFan) = (NewUser("star"), NewUser("fan"), NewUser("other-fan"));
            Follow(Me["id"], star["id"]);
            Follow(fan["id"], star["id"]);
            Follow(otherFan["id"], star["id"]);

            // The limit is "1", so exactly one of the two other followers comes back.
            var (status, answer) = await RequestsAsync.Global.FetchCommonThingsAsync("1", "0");

            Assert.Equal(200, status);
            Assert.NotNull(Assert.Single(Assert.IsType<FetchCommonThingsObject>(answer).Data).UserId); // one, as the limit sent asks
        }

        [Fact]
        public async Task PokesAreCreatedFetchedAndRemoved()
        {
            var other = NewUser("poked");
            // Seeds a poke from the other user to the signed-in user. FetchPoke lists received
            // pokes, not the one CreatePoke sends.
            site.Server.Store.Add("pokes", new Dictionary<string, string> { ["send_user_id"] = other["id"], ["received_user_id"] = Me["id"] });

            var (status, answer) = await RequestsAsync.Global.CreatePokeAsync(other["id"]);
            Assert.Equal(200, status);
            Assert.NotNull(Assert.IsType<CreatePockObject>(answer).PokeId);

            (status, answer) = await RequestsAsync.Global.FetchPokeAsync();
            Assert.Equal(200, status);
            var poke = Assert.Single(Assert.IsType<PokeObject>(answer).Data, p => p.SendUserId == other["id"]);

            (status, _) = await RequestsAsync.Global.RemovePokeAsync(poke.Id);
            Assert.Equal(200, status);
            Assert.DoesNotContain(site.Server.Store.All("pokes"), p => p["id"] == poke.Id);
        }

        [Fact]
        public async Task UpdateTwoFactorSendsACodeThenConfirmsIt()
        {
            var user = NewUser("two-step");
            (user["password"], user["active"]) = ("pw-2", "1");
            // Switches the session to the new user, so the two-factor change applies to that user
            // and not the fixture user.
            Current.AccessToken = site.Server.Store.NewSession(user["id"]);

            // The first call stores the phone number and a code in two_factor_update_code. The
            // confirm call below has to send that code back.
            var (status, _) = await RequestsAsync.Global.UpdateTwoFactorAsync("555-0100");
            Assert.Equal(200, status);
            Assert.Equal("555-0100", user["phone_number"]);

            (status, _) = await RequestsAsync.Global.UpdateTwoFactorAsync("enable", user["two_factor_update_code"]);
            Assert.Equal(200, status);
            var (_, signIn) = await RequestsAsync.Auth.AuthAsync("two-step", "pw-2", "UTC");
            // Once two-factor sign-in is on, signing in gives no token until the code is sent.
            Assert.Null(Assert.IsType<AuthObject>(signIn).AccessToken); // sign-in now asks for the code
        }

        [Fact]
        public async Task SetProMakesTheUserPro()
        {
            var (status, answer) = await RequestsAsync.Global.SetProAsync("2");

            Assert.Equal(200, status);
            Assert.IsType<FetchCommonThingsObject>(answer);
            Assert.Equal(("1", "2"), (Me["is_pro"], Me["pro_type"]));
        }

        [Fact]
        public async Task AddUserKeysSendsBothImages()
        {
            // The 10-byte and 20-byte sizes tell the two stored images apart.
            var (face, passport) = (Path.Combine(Path.GetTempPath(), "face.jpg"), Path.Combine(Path.GetTempPath(), "passport.jpg"));
            await File.WriteAllBytesAsync(face, new byte[10]);
            await File.WriteAllBytesAsync(passport, new byte[20]);

            var (status, _) = await RequestsAsync.Global.AddUserKeysAsync("Ada L", "it is me", face, passport);

            Assert.Equal(200, status);
            // Last, because verifications from earlier tests may still be in the store.
            var request = site.Server.Store.All("verifications").Last();
            Assert.Equal(("Ada L", "face.jpg (10 bytes)", "passport.jpg (20 bytes)"), (request["name"], request["your_image"], request["passport_image"]));
        }

        [Fact]
        public async Task SetBrowserReachesTheAppApi()
        {
            var (status, answer) = await RequestsAsync.Global.SetBrowserAsync();

            Assert.Equal(200, status);
            Assert.Contains("Browser set", (string)answer);
            Assert.Equal("1", Me["browser_set"]);
        }

        [Fact]
        public async Task SessionsAreListedAndEnded()
        {
            // A second session for the same user. Ending it must leave the current session, so the
            // calls still work.
            var other = site.Server.Store.NewSession(Me["id"]);

            (int status, object answer) = await RequestsAsync.Global.GetSessionsAsync();
            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<FetchSessionsObject>(answer).Data, s => s.Id == other);

            (status, _) = await RequestsAsync.Global.DeleteSessionsAsync(other);
            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.UserOf(other));
        }

        [Fact]
        public async Task WalletTopsUpSendsAndWithdraws()
        {
            var friend = NewUser("paid");
            // 0 + 50 − 20 − 10 = 20 left; the friend receives 20.
            Me["wallet"] = "0";

            var (status, _) = await RequestsAsync.Global.TopUpWalletAsync(Me["id"], "50");
            Assert.Equal(200, status);
            (status, _) = await RequestsAsync.Global.SendMoneyWalletAsync(friend["id"], "20");
            Assert.Equal(200, status);
            (status, _) = await RequestsAsync.Global.WithdrawAsync(new Dictionary<string, string> { ["amount"] = "10", ["paypal_email"] = "ada@example.com" });
            Assert.Equal(200, status);

            Assert.Equal(("20", "20"), (Me["wallet"], friend["wallet"]));
        }

        [Fact]
        public async Task InvitationCodesAreMadeAndListed()
        {
            var (status, answer) = await RequestsAsync.Global.CreateInvitationCodeAsync();
            Assert.Equal(200, status);
            var code = Assert.IsType<CreateInvitationCodeObject>(answer).Code;

            (status, answer) = await RequestsAsync.Global.InvitationAsync();
            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<InvitationObject>(answer).Data, i => i.Code == code);
        }

        [Fact]
        public async Task DownloadInfoGivesALink()
        {
            var (status, answer) = await RequestsAsync.Global.DownloadInfoAsync("posts");

            Assert.Equal(200, status);
            Assert.EndsWith("/posts.json", Assert.IsType<DownloadInfoObject>(answer).Link);
        }

        [Fact]
        public async Task CheckTypeUrlTellsWhatANameIs()
        {
            // The name is the fixture user's username, so it resolves to type "user" with that
            // user's id.
            var (status, answer) = await RequestsAsync.Global.CheckTypeUrlAsync("ada");

            Assert.Equal(200, status);
            var found = Assert.IsType<TypeUrlObject>(answer);
            Assert.Equal(("user", Me["id"]), (found.Type, found.Id));
        }

        [Fact]
        public async Task ReportUserIsKept()
        {
            var other = NewUser("reported");

            var (status, answer) = await RequestsAsync.Global.ReportUserAsync(other["id"], "spam");

            Assert.Equal(200, status);
            Assert.IsType<CodeObject>(answer);
            Assert.Contains(site.Server.Store.All("reports"), r => r["text"] == "spam" && r["target_id"] == other["id"]);
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            // Each method refuses with its own text while the sign-in flag is cleared.
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            Assert.Equal((404, "If you want to use the program, you should restart it"), await RequestsAsync.Global.FetchPokeAsync());
            Assert.Equal((404, "Error: " + Client.GetUrlNotAvailable()), await RequestsAsync.Global.SetProAsync("1"));
            Assert.Equal((404, "Please try again later " + WoWonderTools.GetExceptionErrors(RequestErrorType.PostRequest)), await RequestsAsync.Global.GetSessionsAsync());
            Assert.Equal((404, "Invitation error: Please check your server."), await RequestsAsync.Global.InvitationAsync());
        }

        [Fact]
        public async Task EachFileRefusesWithoutASession()
        {
            // With an empty token, each method refuses with its own text instead of calling the
            // server.
            Current.AccessToken = "";

            Assert.Equal((404, "Stop, Interception"), await RequestsAsync.Global.FetchPokeAsync());
            Assert.Equal((404, "Error: " + global::InitializeBriteRio.PublicEr.BriteRioTimeout), await RequestsAsync.Global.StopNotifyAsync("1"));
            Assert.Equal((404, "Error: No_access_token"), await RequestsAsync.Global.GetRecommendedUsersAsync("1", "0"));
            Assert.Equal((404, "Error " + global::InitializeWoWonder.InitializerWoWonder.ErrorNotAccess), await RequestsAsync.Global.SetBrowserAsync());
        }

        [Fact]
        public async Task ErrorAnswersAreRead()
        {
            Me["wallet"] = "5";
            // A wallet of 5 cannot send 500, so the server answers 400.
            var (status, answer) = await RequestsAsync.Global.SendMoneyWalletAsync(NewUser("broke")["id"], "500");
            Assert.Equal(400, status);
            Assert.Equal("Not enough money in the wallet", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            (status, answer) = await RequestsAsync.Global.UpdateTwoFactorAsync("enable", "wrong");
            Assert.Equal(400, status);
            Assert.IsType<ErrorObject>(answer);

            (status, answer) = await RequestsAsync.Global.CheckTypeUrlAsync("nobody-has-this");
            Assert.Equal(400, status);
            Assert.IsType<ErrorObject>(answer);
        }
    }
}
