using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Event;
using GaldaLia.Classes.Funding;
using GaldaLia.Classes.Games;
using GaldaLia.Classes.Global;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    /// <summary>
    /// Shares the "site" fixture with the other site tests, so they never run side by side.
    /// </summary>
    [Collection("site")]
    public class EventsTests
    {
        private readonly SiteFixture site;

        public EventsTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
        }

        private string Me => site.User["id"];

        private Dictionary<string, string> Add(string collection, params (string, string)[] fields) =>
            site.Server.Store.Add(collection, fields.ToDictionary(f => f.Item1, f => f.Item2));

        /// <summary>
        /// Makes an 8-byte file in the temp folder, overwriting any earlier one of the same name.
        /// </summary>
        private static string TempFile(string name)
        {
            var path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, new byte[8]);
            return path;
        }

        [Fact]
        public async Task CreateEventKeepsItsFields()
        {
            var (status, answer) = await RequestsAsync.Event.CreateEventAsync("Fair", "Park", "a fair", "2027-01-01", "2027-01-02", "10:00", "18:00", TempFile("fair.png"));

            Assert.Equal(200, status);
            var e = Assert.IsType<CreateEvent>(answer).Data;
            // The owner is expected to be the signed-in user, not a value passed in.
            Assert.Equal(("Fair", "Park", "a fair", "2027-01-01", "18:00", Me), (e.EventName, e.EventLocation, e.EventDescription, e.EventStartDate, e.EventEndTime, e.UserId));
        }

        [Fact]
        public async Task EditEventChangesItAndGetEventByIdReadsIt()
        {
            var e = Add("events", ("event_name", "Old"), ("user_id", Me));

            var (status, answer) = await RequestsAsync.Event.EditEventAsync(e["id"], "New", "Hall", "moved", "2027-02-01", "2027-02-02", "09:00", "17:00", TempFile("hall.png"));
            Assert.Equal(200, status);
            Assert.Equal("New", Assert.IsType<EditEventObject>(answer).Data.EventName);

            (status, answer) = await RequestsAsync.Event.GetEventById(e["id"]);
            Assert.Equal(200, status);
            Assert.Equal(("New", "Hall"), (Assert.IsType<GetEventByIdObject>(answer).Data.EventName, ((GetEventByIdObject)answer).Data.EventLocation));
        }

        [Fact]
        public async Task GoingAndInterestAreToggled()
        {
            // Owned by "x" so that the signed-in user joins someone else's event.
            var e = Add("events", ("event_name", "Talk"), ("user_id", "x"));

            var (status, answer) = await RequestsAsync.Event.GoToEventAsync(e["id"]);
            Assert.Equal(200, status);
            Assert.Equal("going", Assert.IsType<GoToEventObject>(answer).GoStatus);

            (status, answer) = await RequestsAsync.Event.InterestEventAsync(e["id"]);
            Assert.Equal(200, status);
            Assert.Equal("interested", Assert.IsType<InterestEventObject>(answer).InterestStatus);
        }

        [Fact]
        public async Task FundraisersAreCreatedEditedReadPaidAndDeleted()
        {
            (int status, object answer) = await RequestsAsync.Funding.CreateFundingAsync("Roof", "fix the roof", "500", TempFile("roof.png"));
            Assert.Equal(200, status);
            var fund = Assert.IsType<CreateFundingObject>(answer).Data;
            Assert.Equal(("Roof", "500", Me), (fund.Title, fund.Amount, fund.UserId));

            (status, answer) = await RequestsAsync.Funding.EditFundingAsync(fund.Id, "New roof", "fix it", "600");
            Assert.Equal(200, status);

            // Paying 40 from a wallet of 100 must leave 60 (checked below).
            site.User["wallet"] = "100";
            (status, answer) = await RequestsAsync.Funding.FundingPayAsync(fund.Id, "40");
            Assert.Equal(200, status);

            var (code, data) = await RequestsAsync.Funding.GetFundingByIdAsync(fund.Id);
            Assert.Equal(200, code);
            var read = Assert.IsType<GetFundingByIdObject>(data).Data;
            // Title and amount come from the edit (600). Raised holds only the 40 paid.
            Assert.Equal(("New roof", "600", "40"), (read.Title, read.Amount, read.Raised));
            Assert.Equal("60", site.User["wallet"]);

            (code, _) = await RequestsAsync.Funding.DeleteFundingAsync(fund.Id);
            Assert.Equal(200, code);
            Assert.Null(site.Server.Store.Find("funding", "id", fund.Id));
        }

        [Fact]
        public async Task GamesAreListedAddedAndSearched()
        {
            var (chess, go) = (Add("games", ("game_name", "Chess")), Add("games", ("game_name", "Go")));

            var (status, answer) = await RequestsAsync.Games.FetchGamesAsync("100", "0");
            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<FetchGamesObject>(answer).Data, g => g.Id == chess["id"]);

            (status, _) = await RequestsAsync.Games.AddToMyGamesAsync(go["id"]);
            Assert.Equal(200, status);

            (status, answer) = await RequestsAsync.Games.FetchMyhGamesAsync("10", "0");
            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<FetchGamesObject>(answer).Data, g => g.Id == go["id"]);

            (status, answer) = await RequestsAsync.Games.FetchPopularGamesAsync("10", "0");
            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<FetchGamesObject>(answer).Data, g => g.Id == go["id"]);

            (status, answer) = await RequestsAsync.Games.SearchGamesAsync("che", "10", "0");
            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<FetchGamesObject>(answer).Data, g => g.GameName == "Chess");
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;
            (int status, object answer) = await RequestsAsync.Funding.EditFundingAsync("1", "t", "d", "1");
            // Funding refuses with its own text plus the device error while the flag is cleared.
            Assert.Equal((404, "Can't to load data. ErrorMessage:" + AppTools.ErrorFoundDevice), (status, answer));

            // SetUp restores the flag, so the refusals below come from the second condition alone.
            site.SetUp();
            DE.Js = "";
            Assert.Equal((404, "Lang_Please_try_again_later Lang_Please_Login"), await RequestsAsync.Event.GetEventById("1"));
            Assert.Equal((404, Client.DisplayTextClass.TextErrorException + " " + Client.DisplayTextClass.TextError), await RequestsAsync.Event.GoToEventAsync("1"));
        }

        [Fact]
        public async Task RefusesWithoutASessionAndReadsErrorAnswers()
        {
            // A wallet of 1 cannot pay 50, so the server answers 400 with an ErrorObject.
            site.User["wallet"] = "1";
            var fund = Add("funding", ("title", "Big"), ("user_id", "x"), ("raised", "0"));
            (int status, object answer) = await RequestsAsync.Funding.FundingPayAsync(fund["id"], "50");
            Assert.Equal(400, status);
            Assert.Equal("Not enough money in the wallet", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            var (code, data) = await RequestsAsync.Event.GetEventById("999999");
            Assert.Equal(400, code);
            Assert.IsType<ErrorObject>(data);

            // With no access token, each games call refuses with a different text.
            Current.AccessToken = "";
            Assert.Equal((404, "Ex_api_error_responseEx_User_not_logged"), await RequestsAsync.Games.FetchGamesAsync("1", "0"));
            Assert.Equal((404, "Error " + global::InitializeWoWonder.InitializerWoWonder.ErrorNotAccess), await RequestsAsync.Games.SearchGamesAsync("x", "1", "0"));
        }
    }
}
