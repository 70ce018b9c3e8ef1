using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Call;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Message;
using GaldaLia.Classes.Posts;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    [Collection("site")]
    public class MessagesTests
    {
        private readonly SiteFixture site;

        public MessagesTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
        }

        private string Me => site.User["id"];

        private Dictionary<string, string> NewUser(string name) => site.Server.Store.Add("users", new Dictionary<string, string> { ["username"] = name });

        private Dictionary<string, string> NewMessage(string from, string to, string text = "hi") =>
            site.Server.Store.Add("messages", new Dictionary<string, string> { ["from_id"] = from, ["to_id"] = to, ["text"] = text });

        [Fact]
        public async Task SendMessageSendsTextAndReply()
        {
            var friend = NewUser("chat-friend");

            // Every optional value is passed by name and must come back unchanged on the stored
            // message.
            var (status, answer) = await RequestsAsync.Message.SendMessageAsync(friend["id"], "h-1", "hello", gifUrl: "g.gif", productId: "4", lat: "1.5", lng: "2.5", storyId: "6", replyId: "7");

            Assert.Equal(200, status);
            var message = Assert.Single(Assert.IsType<SendMessageObject>(answer).MessageData);
            Assert.Equal((Me, friend["id"], "hello", "7", "h-1"), (message.FromId, message.ToId, message.Text, message.ReplyId, message.MessageHashId));
            Assert.Equal(("g.gif", "4", "1.5", "2.5", "6"), (message.Gif, message.ProductId, message.Lat, message.Lng, message.StoryId));
        }

        [Fact]
        public async Task SendMessageSendsAFile()
        {
            var friend = NewUser("file-friend");
            var file = Path.Combine(Path.GetTempPath(), "note.txt");
            await File.WriteAllBytesAsync(file, new byte[9]);

            var (status, answer) = await RequestsAsync.Message.SendMessageAsync(friend["id"], "h-2", "the notes", filePath: file, replyId: "3");

            Assert.Equal(200, status);
            var message = Assert.Single(Assert.IsType<SendMessageObject>(answer).MessageData);
            Assert.Equal(("the notes", "3"), (message.Text, message.ReplyId));
            // The file is 9 bytes, so Media must end "note.txt (9 bytes)". The text and reply id
            // travel with it.
            Assert.EndsWith("note.txt (9 bytes)", message.Media);
        }

        [Fact]
        public async Task DeleteMessageAndConversation()
        {
            var friend = NewUser("delete-friend");
            // One message goes each way. Deleting the conversation must remove the friend's
            // message too.
            var (mine, theirs) = (NewMessage(Me, friend["id"]), NewMessage(friend["id"], Me));
            site.Server.Store.Add("messages", new Dictionary<string, string> { ["from_id"] = Me, ["group_id"] = "1", ["text"] = "to a group chat" });

            var (status, _) = await RequestsAsync.Message.DeleteMessageAsync(mine["id"]);
            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.Find("messages", "id", mine["id"]));

            (status, _) = await RequestsAsync.Message.DeleteConversationAsync(friend["id"]);
            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.Find("messages", "id", theirs["id"]));
        }

        [Fact]
        public async Task TypingStatusAndChatColourAreKept()
        {
            var friend = NewUser("typing-friend");

            var (status, _) = await RequestsAsync.Message.SetChatTypingStatusAsync(friend["id"], "typing");
            Assert.Equal(200, status);
            // Unavailable counts the busy answers left, and the call must still end with 200.
            site.Server.Unavailable = 1; // busy once: the retry sends the request again
            (status, _) = await RequestsAsync.Message.ChangeChatColorAsync(friend["id"], "#ff0000");
            Assert.Equal(200, status);

            Assert.Contains(site.Server.Store.All("typing"), t => t["to_id"] == friend["id"] && t["type"] == "typing");
            Assert.Contains(site.Server.Store.All("chat_colors"), t => t["with_id"] == friend["id"] && t["color"] == "#ff0000");
        }

        [Fact]
        public async Task MuteChatsInfoKeepsTheOptions()
        {
            // Sent twice with different options, this keeps one record per chat and user.
            // Assert.Single below needs the second call to update it.
            var (status, answer) = await RequestsAsync.Message.MuteChatsInfoAsync("42", "user", new Dictionary<string, string> { ["archive"] = "yes" });
            Assert.Equal(200, status);
            Assert.IsType<MessageObject>(answer);

            (status, _) = await RequestsAsync.Message.MuteChatsInfoAsync("42", "user", new Dictionary<string, string> { ["archive"] = "no" });
            Assert.Equal(200, status);
            Assert.Equal("no", Assert.Single(site.Server.Store.All("chat_settings"), s => s["chat_id"] == "42" && s["user_id"] == Me)["archive"]);
        }

        [Fact]
        public async Task MessagesAreReactedPinnedFavouredForwardedAndListened()
        {
            var (friend, other) = (NewUser("msg-friend"), NewUser("msg-other"));
            var message = NewMessage(friend["id"], Me, "voice");

            // Calls return tuples whose status field is named Code or apiStatus, depending on the
            // method.
            Assert.Equal(200, (await RequestsAsync.Message.ReactMessageAsync(message["id"], "3")).Code);
            Assert.Equal(200, (await RequestsAsync.Message.PinMessageAsync(message["id"], friend["id"], "yes", "user")).Code);
            Assert.Equal(200, (await RequestsAsync.Message.FavoriteMessageAsync(message["id"], friend["id"], "yes", "")).apiStatus);
            Assert.Equal(200, (await RequestsAsync.Message.ForwardMessageAsync(message["id"], other["id"])).apiStatus);
            Assert.Equal(200, (await RequestsAsync.Message.ListeningMessageAsync(friend["id"])).apiStatus);

            // All four changes are read from the same stored message dictionary.
            Assert.Equal(("3", "yes", "yes", "1"), (message["reaction"], message["pin"], message["fav"], message["listened"]));
            // Most stored messages have no "forward" key, and the indexer would throw on them.
            // GetValueOrDefault yields null instead.
            Assert.Contains(site.Server.Store.All("messages"), m => m.GetValueOrDefault("forward") == message["id"] && m["to_id"] == other["id"]);
        }

        [Fact]
        public async Task AgoraCallsAreMadeAnsweredAndClosed()
        {
            var friend = NewUser("caller-friend");

            // TypeCall.Video must be stored as "video", and a new call starts as "calling".
            var (status, answer) = await RequestsAsync.Call.CreateNewCallAgoraAsync(friend["id"], "", TypeCall.Video);
            Assert.Equal(200, status);
            var call = site.Server.Store.Find("calls", "id", Assert.IsType<CreateNewCallAgoraObject>(answer).Id);
            Assert.Equal((friend["id"], "video", "calling"), (call["to_id"], call["call_type"], call["status"]));

            (status, _) = await RequestsAsync.Call.AnswerCallAgoraAsync(call["id"]);
            Assert.Equal(200, status);
            (status, answer) = await RequestsAsync.Call.CheckForAnswerAgoraAsync(call["id"], TypeCall.Video);
            Assert.Equal(200, status);
            // The call is found by id, and after answering its status must read "answered".
            Assert.Equal("answered", Assert.IsType<CheckForAnswerAgoraObject>(answer).CallStatus);

            (status, _) = await RequestsAsync.Call.CloseCallAgoraAsync(call["id"]);
            Assert.Equal(200, status);
            Assert.Equal("closed", call["status"]);
        }

        [Fact]
        public async Task CallsAreDeclinedAndTwilioRoomsClosed()
        {
            var friend = NewUser("declined-friend");
            var (declined, room) = (site.Server.Store.Add("calls", new Dictionary<string, string> { ["from_id"] = friend["id"], ["to_id"] = Me, ["status"] = "calling" }),
                site.Server.Store.Add("calls", new Dictionary<string, string> { ["from_id"] = Me, ["to_id"] = friend["id"], ["status"] = "answered", ["room_name"] = "room-x" }));

            Assert.Equal((200, ""), await RequestsAsync.Call.DeclineCallAgoraAsync(declined["id"]));
            // Twilio calls close by room name, not by call id.
            Assert.Equal((200, ""), await RequestsAsync.Call.CloseCallTwilioAsync("room-x", TypeCall.Audio));

            Assert.Equal(("declined", "closed"), (declined["status"], room["status"]));
        }

        [Fact]
        public async Task AddProductSavesTheProductWithItsImages()
        {
            var file = Path.Combine(Path.GetTempPath(), "bike.jpg");
            await File.WriteAllBytesAsync(file, new byte[21]);

            // An empty first argument creates a product. A stored id, as below, edits that one.
            var (status, _) = await RequestsAsync.Market.AddProductAsync("", "Bike", "red bike", "Rome", "90", "3", "0", "EUR", "", new List<Attachments> { new Attachments { FileUrl = file } });

            Assert.Equal(200, status);
            // Last() is taken to be the record just added.
            var product = site.Server.Store.All("products").Last();
            Assert.Equal(("Bike", "90", "EUR", "bike.jpg (21 bytes)", Me), (product["product_title"], product["product_price"], product["product_currency"], product["images"], product["user_id"]));

            (status, _) = await RequestsAsync.Market.AddProductAsync(product["id"], "Bike", "red bike", "Rome", "80", "3", "0", "EUR", "", new List<Attachments>());
            Assert.Equal(200, status);
            Assert.Equal(("80", "bike.jpg (21 bytes)"), (product["product_price"], product["images"]));
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;
            Assert.Equal((404, "Exception 123e2e39c6c9454db05e611f10d0ff08"), await RequestsAsync.Message.SendMessageAsync("1", "h"));

            site.SetUp();
            DE.Js = "";
            // Each call gives its own refusal text once DE.Js is blank.
            Assert.Equal((404, "Can't connect to server ENCODED_APP_SERVICES_ERROR"), await RequestsAsync.Message.DeleteMessageAsync("1"));
            Assert.Equal((404, "Coudn't connect to the network. Please check your connection and try again.ErrorAccessTokenMessage"), await RequestsAsync.Message.ReactMessageAsync("1", "1"));
            Assert.Equal((404, "Error : _TokenIsEmpty"), await RequestsAsync.Call.DeclineCallAgoraAsync("1"));
        }

        [Fact]
        public async Task RefusesWithoutASessionAndReadsErrorAnswers()
        {
            (int status, object answer) = await RequestsAsync.Message.ForwardMessageAsync("999999", Me);
            // Unknown ids answer 400 with an ErrorObject, not a 404 text.
            Assert.Equal(400, status);
            Assert.Equal("Message not found", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            (status, answer) = await RequestsAsync.Call.AnswerCallAgoraAsync("999999");
            Assert.Equal(400, status);
            Assert.Equal("Call not found", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            // With an empty token this call answers 404 with a text.
            Current.AccessToken = "";
            Assert.Equal((404, "Exception error  AccountDoesNotExist"), await RequestsAsync.Message.GetPinMessageAsync("1"));
        }
    }
}
