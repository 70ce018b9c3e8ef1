using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Global;
using Xunit;

namespace GaldaLia.Tests
{
    [Collection("site")]
    public class SettingsTests
    {
        private readonly SiteFixture site;

        public SettingsTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
        }

        [Fact]
        public async Task GetSettingsReadsTheSiteSettings()
        {
            var (status, answer) = await Current.GetSettingsAsync();

            Assert.Equal(200, status);
            Assert.Equal(site.Server.Store.Settings["site_name"], Assert.IsType<GetSiteSettingsObject>(answer).Config["site_name"]);
        }

        [Fact]
        public async Task GetSettingsRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            var (status, answer) = await Current.GetSettingsAsync();

            Assert.Equal(404, status);
            Assert.Equal("Error WoWonder Client SDK not Initialized", answer);
        }

        [Fact]
        public async Task GetSettingsGivesTheSiteErrorForAnUnknownSession()
        {
            Current.AccessToken = "unknown";

            var (status, answer) = await Current.GetSettingsAsync();

            Assert.Equal(400, status);
            Assert.Equal(400, Assert.IsType<ErrorObject>(answer).Status);
        }
    }
}
