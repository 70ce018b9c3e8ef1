using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.GroupChat;
using GaldaLia.Classes.PageChat;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    [Collection("site")]
    public class ChatsTests
    {
        private readonly SiteFixture site;

        public ChatsTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
        }

        private string Me => site.User["id"];

        /// <summary>
        /// No password or email: these users only serve as chat members.
        /// </summary>
        private Dictionary<string, string> NewUser(string name) => site.Server.Store.Add("users", new Dictionary<string, string> { ["username"] = name });

        /// <summary>
        /// parts is a comma-separated list of member ids. By default the chat is owned by Me and
        /// has only Me in it, so NewChat("x", "x") is a chat Me neither owns nor belongs to.
        /// </summary>
        private Dictionary<string, string> NewChat(string parts = null, string owner = null) =>
            site.Server.Store.Add("group_chats", new Dictionary<string, string> { ["user_id"] = owner ?? Me, ["group_name"] = "chat", ["parts"] = parts ?? Me });

        [Fact]
        public async Task CreateGroupChatAsksItsMembers()
        {
            var (a, b) = (NewUser("chat-a"), NewUser("chat-b"));
            var avatar = Path.Combine(Path.GetTempPath(), "team.png");
            // Zero bytes are enough because the server keeps only a file's name and size, never
            // its content.
            await File.WriteAllBytesAsync(avatar, new byte[5]);

            site.Server.Unavailable = 1; // busy once: the retry sends a copy of the request
            var (status, answer) = await RequestsAsync.GroupChat.CreateGroupChatAsync("team", a["id"] + "," + b["id"], avatar);

            Assert.Equal(200, status);
            var chat = Assert.IsType<CreateGroupChatObject>(answer).Data;
            // The creator is the only member; the invited users are asked, not added.
            Assert.Equal(("team", Me, Me), (chat.GroupName, chat.UserId, chat.Parts));
            // Exactly two requests, one for each invited member. The send answered 503 never
            // reaches the routes, so only the retried copy stores anything.
            Assert.Equal(2, site.Server.Store.All("group_chat_requests").Count(r => r["group_id"] == chat.GroupId));
        }

        [Fact]
        public async Task GroupChatRequestsAreAcceptedOrRejected()
        {
            var (joined, refused) = (NewChat("x", "x"), NewChat("x", "x"));
            site.Server.Store.Add("group_chat_requests", new Dictionary<string, string> { ["group_id"] = joined["id"], ["user_id"] = Me });
            site.Server.Store.Add("group_chat_requests", new Dictionary<string, string> { ["group_id"] = refused["id"], ["user_id"] = Me });

            Assert.Equal(200, (await RequestsAsync.GroupChat.AcceptGroupChatRequestAsync(joined["id"])).Item1);
            Assert.Equal(200, (await RequestsAsync.GroupChat.RejectGroupChatRequestAsync(refused["id"])).Item1);

            // Accepting appends Me to the chat's parts. Rejecting leaves parts as they were.
            Assert.Equal(("x," + Me, "x"), (joined["parts"], refused["parts"]));
        }

        [Fact]
        public async Task GetGroupByIdReadsTheChat()
        {
            var chat = NewChat();

            var (status, answer) = await RequestsAsync.GroupChat.GetGroupByIdAsync(chat["id"]);

            Assert.Equal(200, status);
            Assert.Equal(chat["id"], Assert.IsType<GroupChatByIdObject>(answer).Data.GroupId);
        }

        [Fact]
        public async Task EditGroupChatRenamesIt()
        {
            var chat = NewChat();

            (int status, object answer) = await RequestsAsync.GroupChat.EditGroupChatAsync(chat["id"], "renamed", "");

            Assert.Equal(200, status);
            Assert.Equal("renamed", Assert.IsType<CreateGroupChatObject>(answer).Data.GroupName);
            // An empty avatar path renames the chat without sending a file, and the record stays.
            Assert.NotNull(site.Server.Store.Find("group_chats", "id", chat["id"]));

            var avatar = Path.Combine(Path.GetTempPath(), "crew.png");
            await File.WriteAllBytesAsync(avatar, new byte[4]);
            (status, answer) = await RequestsAsync.GroupChat.EditGroupChatAsync(chat["id"], "crew", avatar);
            Assert.Equal(200, status);
            Assert.Equal("crew", Assert.IsType<CreateGroupChatObject>(answer).Data.GroupName);
            Assert.EndsWith("crew.png", chat["avatar"]);
        }

        [Fact]
        public async Task GetGroupChatListListsTheUsersChats()
        {
            var (mine, other) = (NewChat(), NewChat("x", "x"));

            (int status, object answer) = await RequestsAsync.GroupChat.GetGroupChatListAsync("100", "0");

            Assert.Equal(200, status);
            var ids = Assert.IsType<GroupListObject>(answer).Data.Select(g => g.GroupId).ToList();
            Assert.Contains(mine["id"], ids);
            // Only chats whose parts include Me are listed; the other chat has only x.
            Assert.DoesNotContain(other["id"], ids);
        }

        [Fact]
        public async Task GroupChatMessagesAreSentAndReadById()
        {
            var chat = NewChat();

            var (status, answer) = await RequestsAsync.GroupChat.Send_MessageToGroupChatAsync(chat["id"], "h-9", "hello all", gifUrl: "wave.gif");
            Assert.Equal(200, status);
            var sent = Assert.Single(Assert.IsType<GroupSendMessageObject>(answer).Data);
            Assert.Equal((chat["id"], "hello all", "wave.gif"), (sent.GroupId, sent.Text, sent.GifUrl));

            (int code, object byId) = await RequestsAsync.GroupChat.FetchMessagesByIdAsync(chat["id"], sent.Id);
            Assert.Equal(200, code);
            Assert.Equal("hello all", Assert.IsType<GroupMessagesByIdObject>(byId).MessageData.Text);

            var file = Path.Combine(Path.GetTempPath(), "wave.png");
            await File.WriteAllBytesAsync(file, new byte[6]);
            (status, answer) = await RequestsAsync.GroupChat.Send_MessageToGroupChatAsync(chat["id"], "h-10", "see this", filePath: file, replyId: sent.Id);
            Assert.Equal(200, status);
            var withFile = Assert.Single(Assert.IsType<GroupSendMessageObject>(answer).Data);
            Assert.Equal(("see this", sent.Id), (withFile.Text, withFile.ReplyId));
            // The media field is built as name plus " (" + size + " bytes)", so the 6 bytes
            // written give "wave.png (6 bytes)".
            Assert.EndsWith("wave.png (6 bytes)", withFile.Media);
        }

        [Fact]
        public async Task MembersAreAddedAndRemovedThenTheUserLeavesAndDeletes()
        {
            var (chat, friend) = (NewChat(), NewUser("member"));

            Assert.Equal(200, (await RequestsAsync.GroupChat.AddOrRemoveUserToGroupAsync(chat["id"], friend["id"], "add_user")).apiStatus);
            // Adding a member appends ",id" to parts; removing it brings parts back to Me alone.
            Assert.Equal(Me + "," + friend["id"], chat["parts"]);
            Assert.Equal(200, (await RequestsAsync.GroupChat.AddOrRemoveUserToGroupAsync(chat["id"], friend["id"], "remove_user")).apiStatus);
            Assert.Equal(Me, chat["parts"]);

            var left = NewChat("x," + Me, "x");
            Assert.Equal(200, (await RequestsAsync.GroupChat.ExitGroupChatAsync(left["id"])).apiStatus);
            // Leaving takes only Me out of parts, and the chat stays with its owner.
            Assert.Equal("x", left["parts"]);

            // Deleting is allowed here because Me owns this chat (see the refusal in the last
            // test).
            Assert.Equal(200, (await RequestsAsync.GroupChat.DeleteGroupChatAsync(chat["id"])).apiStatus);
            Assert.Null(site.Server.Store.Find("group_chats", "id", chat["id"]));
        }

        [Fact]
        public async Task PageChatsAreSentListedAndDeleted()
        {
            // The page is owned by "x", and a separate user is given as the owner argument of each
            // page request.
            var page = site.Server.Store.Add("pages", new Dictionary<string, string> { ["page_name"] = "chat-page", ["user_id"] = "x" });
            var owner = NewUser("page-owner");

            var (status, answer) = await RequestsAsync.PageChat.SendMessageToPageChatAsync(page["id"], owner["id"], "h-3", "is it open?", imageUrl: "door.png");
            Assert.Equal(200, status);
            var pageMessage = Assert.Single(Assert.IsType<PageSendMessageObject>(answer).Data);
            Assert.Equal((page["id"], "is it open?", "door.png"), (pageMessage.PageId, pageMessage.Text, pageMessage.MediaFile));

            var file = Path.Combine(Path.GetTempPath(), "menu.png");
            await File.WriteAllBytesAsync(file, new byte[7]);
            (status, answer) = await RequestsAsync.PageChat.SendMessageToPageChatAsync(page["id"], owner["id"], "h-4", "the menu?", filePath: file);
            Assert.Equal(200, status);
            pageMessage = Assert.Single(Assert.IsType<PageSendMessageObject>(answer).Data);
            Assert.Equal("the menu?", pageMessage.Text);
            // 7 bytes written give "menu.png (7 bytes)", in the same format as the group chat's
            // media.
            Assert.EndsWith("menu.png (7 bytes)", pageMessage.Media);

            (status, answer) = await RequestsAsync.PageChat.GetPageChatListAsync("10", "0");
            Assert.Equal(200, status);
            Assert.Contains(Assert.IsType<PageListObject>(answer).Data, p => p.PageId == page["id"]);

            (status, _) = await RequestsAsync.PageChat.DeletePageChatAsync(page["id"], owner["id"]);
            Assert.Equal(200, status);
            // GetValueOrDefault because messages of other kinds have no page_id field.
            Assert.DoesNotContain(site.Server.Store.All("messages"), m => m.GetValueOrDefault("page_id") == page["id"]);
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            // The expected texts are built from resource values, so they change with those values
            // rather than with this file.
            Assert.Equal((404, "Request failed exception: " + global::InitializeWoWonder.WebServiceSettings.ErrorCheck.WaitingClient), await RequestsAsync.GroupChat.GetGroupByIdAsync("1"));
            Assert.Equal((404, "Error: API Request Not allowed in this app without [Update-Server]"), await RequestsAsync.GroupChat.ExitGroupChatAsync("1"));
            Assert.Equal((404, "Can't connect to server, try again later." + InitializeWoWonder.WoWonderResourcesText.Please_login_first), await RequestsAsync.PageChat.GetPageChatListAsync("1", "0"));

            DE.Js = "";
            Assert.Equal((404, "Error: " + AppTools.GetResources.Message_Unable_Authenticate), await RequestsAsync.PageChat.DeletePageChatAsync("1", "2"));
        }

        [Fact]
        public async Task RefusesWithoutASessionAndReadsErrorAnswers()
        {
            // Me is a member but not the owner, so the delete is refused with 400.
            var (status, answer) = await RequestsAsync.GroupChat.DeleteGroupChatAsync(NewChat(Me, "x")["id"]);
            Assert.Equal(400, status);
            Assert.Equal("Only the group chat's owner can do this", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);

            (status, answer) = await RequestsAsync.GroupChat.GetGroupByIdAsync("999999");
            Assert.Equal(400, status);
            Assert.IsType<ErrorObject>(answer);

            Current.AccessToken = "";
            (int code, object text) = await RequestsAsync.GroupChat.GetGroupChatListAsync("1", "0");
            // Unlike AuthTests, the expected text is made of the client's own ErrorText and
            // EmptyAccessToken values, not a literal string.
            Assert.Equal((404, Client.ErrorText + Client.ExceptionsText.EmptyAccessToken), (code, text));
        }
    }
}
