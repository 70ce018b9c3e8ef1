using System.Collections.Generic;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Auth;
using GaldaLia.Classes.Global;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    /// <summary>
    /// Shares one SiteFixture with the other classes in the "site" collection. xUnit runs such
    /// classes one at a time, which these tests need because they change Current.AccessToken and
    /// the server's Unavailable count.
    /// </summary>
    [Collection("site")]
    public class AuthTests
    {
        private readonly SiteFixture site;

        public AuthTests(SiteFixture site)
        {
            this.site = site;
            // xUnit builds a new instance for every test, so SetUp runs before each one. Settings
            // a test changes, such as the flag in EachFileRefusesBeforeSetUp, are left for the
            // next SetUp.
            site.SetUp();
        }

        /// <summary>
        /// Adds the user straight to the store, with no request. The password is "pw-" plus the
        /// name, so NewUser("ken") signs in with "pw-ken". An active of "0" makes an unconfirmed
        /// account.
        /// </summary>
        private Dictionary<string, string> NewUser(string name, string active = "1") =>
            site.Server.Store.Add("users", new Dictionary<string, string> { ["username"] = name, ["password"] = "pw-" + name, ["email"] = name + "@example.com", ["active"] = active });

        [Fact]
        public async Task CreateAccountThenConfirmBySmsGivesASession()
        {
            var (status, answer) = await RequestsAsync.Auth.CreateAccountAsync("grace", "pw-1", "pw-1", "grace@example.com", "female", "555", "");
            Assert.Equal(200, status);
            var userId = Assert.IsType<CreatAccountObject>(answer).UserId;
            // The SMS code is read from the store record, because answers never carry it: Show
            // drops sms_code.
            var user = site.Server.Store.Find("users", "id", userId);
            Assert.Equal("grace@example.com", user["email"]);

            (status, answer) = await RequestsAsync.Auth.ActiveAccountSmsAsync(userId, user["sms_code"]);

            Assert.Equal(200, status);
            var auth = Assert.IsType<AuthObject>(answer);
            Assert.Equal(userId, auth.UserId);
            Assert.Equal(userId, site.Server.Store.UserOf(auth.AccessToken));
        }

        [Fact]
        public async Task ValidationUserConfirmsByTheMailedCode()
        {
            var user = NewUser("linus", "0");
            // Set by hand so the test knows the code the request has to match.
            user["email_code"] = "424242";

            var (status, answer) = await RequestsAsync.Auth.ValidationUserAsync("linus@example.com", "424242");

            Assert.Equal(200, status);
            Assert.Equal(user["id"], Assert.IsType<AuthObject>(answer).UserId);
            Assert.Equal("1", user["active"]);
        }

        [Fact]
        public async Task AuthSignsInWithNameAndPassword()
        {
            // Relies on the fixture's user being ada with the password secret-1.
            var (status, answer) = await RequestsAsync.Auth.AuthAsync("ada", "secret-1", "UTC");

            Assert.Equal(200, status);
            var auth = Assert.IsType<AuthObject>(answer);
            Assert.Equal(site.User["id"], auth.UserId);
            Assert.Equal(site.User["id"], site.Server.Store.UserOf(auth.AccessToken));
        }

        [Fact]
        public async Task AuthOfAnUnconfirmedAccountAnswersItsMessage()
        {
            var user = NewUser("ken", "0");

            var (status, answer) = await RequestsAsync.Auth.AuthAsync("ken", "pw-ken", "UTC");

            // An unconfirmed account still answers 200, but as an AuthMessageObject with no
            // session.
            Assert.Equal(200, status);
            Assert.Equal(user["id"], Assert.IsType<AuthMessageObject>(answer).UserId);
        }

        [Fact]
        public async Task TwoFactorSignsInWithTheSentCode()
        {
            var user = NewUser("barbara");
            user["two_factor"] = "1";
            var (_, first) = await RequestsAsync.Auth.AuthAsync("barbara", "pw-barbara", "UTC");
            // With two_factor on, the first sign-in gives no token. The test never sets
            // two_factor_code, so the server must have written it during this sign-in.
            Assert.Null(Assert.IsType<AuthObject>(first).AccessToken);

            var (status, answer) = await RequestsAsync.Auth.TwoFactorAsync(user["id"], user["two_factor_code"]);

            Assert.Equal(200, status);
            Assert.Equal(user["id"], site.Server.Store.UserOf(Assert.IsType<AuthObject>(answer).AccessToken));
        }

        [Fact]
        public async Task SocialLoginSignsInTheProvidersUser()
        {
            var (status, answer) = await RequestsAsync.Auth.SocialLoginAsync("token-1", "google");
            var (_, again) = await RequestsAsync.Auth.SocialLoginAsync("token-1", "google");

            Assert.Equal(200, status);
            // The same provider token twice must find the same account, not make a second one.
            Assert.Equal(Assert.IsType<AuthObject>(answer).UserId, Assert.IsType<AuthObject>(again).UserId);
        }

        [Fact]
        public async Task ResetPasswordByTheMailedCodeChangesThePassword()
        {
            var user = NewUser("margaret");

            var (status, _) = await RequestsAsync.Auth.ResetPasswordEmailAsync("margaret@example.com");
            Assert.Equal(200, status);
            (status, _) = await RequestsAsync.Auth.ResetPasswordAsync("pw-new", "margaret@example.com", user["reset_code"]);
            Assert.Equal(200, status);

            Assert.Equal(200, (await RequestsAsync.Auth.AuthAsync("margaret", "pw-new", "UTC")).apiStatus);
            // The old password must now fail with 400, so the reset replaced it.
            Assert.Equal(400, (await RequestsAsync.Auth.AuthAsync("margaret", "pw-margaret", "UTC")).apiStatus);
        }

        [Fact]
        public async Task DeleteTokenEndsTheSession()
        {
            var user = NewUser("dennis");
            var session = site.Server.Store.NewSession(user["id"]);
            // Puts the new session in Current so the request carries it. Afterwards both the
            // client's copy and the server's session must be gone.
            Current.AccessToken = session;

            var (status, _) = await RequestsAsync.Auth.DeleteTokenAsync();

            Assert.Equal(200, status);
            Assert.Null(Current.AccessToken);
            Assert.Null(site.Server.Store.UserOf(session));
        }

        [Fact]
        public async Task IsActiveUserAnswersForAnActiveUser()
        {
            var (status, answer) = await RequestsAsync.Auth.IsActiveUserAsync(site.User["id"]);

            Assert.Equal(200, status);
            Assert.Equal("active", Assert.IsType<MessageObject>(answer).Message);
        }

        [Fact]
        public async Task DeleteUserDeletesTheAccountAndLogsOut()
        {
            var user = NewUser("edsger");
            Current.AccessToken = site.Server.Store.NewSession(user["id"]);

            var (status, _) = await RequestsAsync.Auth.DeleteUserAsync("pw-edsger");

            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.Find("users", "id", user["id"]));
            Assert.Null(Current.AccessToken);
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            // With this flag off, each request answers (404, text) instead of throwing. The texts
            // differ from file to file, so each is compared exactly.
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            Assert.Equal((404, "Error Message: BriteRioAPiConfigration is null , please Initialize the API first"), await RequestsAsync.Auth.AuthAsync("ada", "secret-1", "UTC"));
            Assert.Equal((404, "Error •Reset Password Email"), await RequestsAsync.Auth.ResetPasswordEmailAsync("ada@example.com"));
            Assert.Equal((404, "Error Message: ExceptionCertificatesStore"), await RequestsAsync.Auth.IsActiveUserAsync(site.User["id"]));
        }

        [Fact]
        public async Task AuthRefusesWithoutAnAccessToken()
        {
            Current.AccessToken = "";

            // The server's sign-in route needs no session and has no such text. This refusal
            // therefore comes from the request code itself.
            Assert.Equal((404, "Error Message: Access_Token Is Empty , please insert your Access_Token"), await RequestsAsync.Auth.AuthAsync("ada", "secret-1", "UTC"));
        }

        [Fact]
        public async Task ErrorAnswersComeBackInEachFilesOwnWay()
        {
            var (status, answer) = await RequestsAsync.Auth.IsActiveUserAsync("999999");
            Assert.Equal(400, status);
            Assert.Equal("Unknown user", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            (status, answer) = await RequestsAsync.Auth.CreateAccountAsync("ada", "pw", "pw", "other@example.com", "female", "", "");
            Assert.Equal(400, status);
            Assert.Equal("Username or email is taken", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            (status, answer) = await RequestsAsync.Auth.TwoFactorAsync(site.User["id"], "wrong");
            // This file gives 404 as the status and keeps the server's 400 inside the ErrorObject.
            // The other files give the 400 as the status.
            Assert.Equal(404, status);
            Assert.Equal(400, Assert.IsType<ErrorObject>(answer).Status);

            (status, answer) = await RequestsAsync.Auth.DeleteUserAsync("wrong");
            Assert.Equal(400, status);
            // A wrong password must leave the account in place.
            Assert.NotNull(site.Server.Store.Find("users", "id", site.User["id"]));
        }
    }
}
