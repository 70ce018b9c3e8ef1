using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    [Collection("site")]
    public class PostsTests
    {
        private readonly SiteFixture site;

        public PostsTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
        }

        private Dictionary<string, string> NewPost(string text = "hello") =>
            site.Server.Store.Add("posts", new Dictionary<string, string> { ["text"] = text, ["user_id"] = site.User["id"] });

        private static string TempFile(string name, int size)
        {
            var path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }

        /// <summary>
        /// Fixed positional arguments for PostAsync. The assertions in the first test expect
        /// privacy "0", feeling "happy", "Paris", colour "3" and album "holiday", so changing any
        /// of them here breaks that test.
        /// </summary>
        private static Task<(int respond, object respondObject)> Publish(string text, ObservableCollection<Attachments> files, ObservableCollection<PollAnswers> poll = null) =>
            RequestsAsync.Posts.PostAsync(text, "0", "feelings", "happy", "Paris", "3", "holiday", poll, "timeline-", "", "", files);

        [Fact]
        public async Task PostAsyncPublishesEveryPart()
        {
            // Two files of different sizes, so the stored value shows both names and sizes, one
            // per line, in the order given.
            var files = new ObservableCollection<Attachments> { new Attachments { FileUrl = TempFile("beach.png", 64), TypeAttachment = "postPhotos" }, new Attachments { FileUrl = TempFile("sun.png", 8), TypeAttachment = "postPhotos" } };
            var poll = new ObservableCollection<PollAnswers> { new PollAnswers { Answer = "sea" }, new PollAnswers { Answer = "hills" } };

            var (status, answer) = await Publish("first post", files, poll);

            Assert.Equal(200, status);
            var post = Assert.IsType<AddPostObject>(answer).PostData;
            Assert.Equal(("first post", "0", "happy", "Paris", "3", "holiday"), (post.Text, post.PostPrivacy, post.Feeling, post.Location, post.ColorId, post.AlbumName));
            Assert.Equal(new[] { "sea", "hills" }, post.PollOptions.Select(o => o.Answer));
            Assert.Equal("beach.png (64 bytes)\nsun.png (8 bytes)", site.Server.Store.Find("posts", "id", post.PostId)["postPhotos"]);
        }

        [Fact]
        public async Task PostAsyncWithAGifWaitsForApproval()
        {
            var files = new ObservableCollection<Attachments> { new Attachments { FileUrl = TempFile("dance.gif", 8), TypeAttachment = "postPhotos" } };

            // A gif attachment gives 201 with a plain string instead of an AddPostObject.
            Assert.Equal((201, "Pending approval"), await Publish("moving", files));
        }

        [Fact]
        public async Task GetPostDataReadsThePost()
        {
            var post = NewPost("read me");

            var (status, answer) = await RequestsAsync.Posts.GetPostDataAsync(post["id"]);

            Assert.Equal(200, status);
            Assert.Equal("read me", Assert.IsType<GetPostDataObject>(answer).PostData.Text);
        }

        [Fact]
        public async Task PostActionsReactAndSave()
        {
            var post = NewPost();

            var (status, answer) = await RequestsAsync.Posts.PostActionsAsync(post["id"], "reactions", "love");
            Assert.Equal(200, status);
            Assert.Equal("reacted", Assert.IsType<PostActionsObject>(answer).Code);

            (_, answer) = await RequestsAsync.Posts.PostActionsAsync(post["id"], "save_post");
            Assert.Equal("saved", Assert.IsType<PostActionsObject>(answer).Code);
            Assert.Contains(site.Server.Store.All("saved_posts"), s => s["post_id"] == post["id"]);

            (_, answer) = await RequestsAsync.Posts.PostActionsAsync(post["id"], "share", text: "look", privacyType: "2");
            var shared = site.Server.Store.Find("posts", "id", Assert.IsType<PostActionsObject>(answer).Code);
            Assert.Equal((post["id"], "look", "2"), (shared["parent_id"], shared["text"], shared["postPrivacy"]));

            (_, answer) = await RequestsAsync.Posts.PostActionsAsync(post["id"], "show_post_stats");
            // For "show_post_stats" the code is "1", not a word like the other actions.
            Assert.Equal("1", Assert.IsType<PostActionsObject>(answer).Code);
        }

        [Fact]
        public async Task GetPostReactionsListsWhoReacted()
        {
            var post = NewPost();
            site.Server.Store.Add("reactions", new Dictionary<string, string> { ["post_id"] = post["id"], ["user_id"] = site.User["id"], ["reaction"] = "2" });

            var (status, answer) = await RequestsAsync.Posts.GetPostReactionsAsync(post["id"]);

            Assert.Equal(200, status);
            // Data is keyed by reaction kind, so the "2" reaction stored above appears under "2".
            // "ada" is the signed-in user.
            Assert.Equal("ada", Assert.Single(Assert.IsType<PostReactionsObject>(answer).Data["2"]).Username);
        }

        [Fact]
        public async Task HidePostHidesItForTheUser()
        {
            var post = NewPost();

            var (status, _) = await RequestsAsync.Posts.HidePostAsync(post["id"]);

            Assert.Equal(200, status);
            Assert.Contains(site.Server.Store.All("hidden_posts"), h => h["post_id"] == post["id"] && h["user_id"] == site.User["id"]);
        }

        [Fact]
        public async Task SharePostToAGroupMakesANewPost()
        {
            var post = NewPost();

            var (status, answer) = await RequestsAsync.Posts.SharePostToAsync(post["id"], "77", "group", "look");

            Assert.Equal(200, status);
            var shared = Assert.IsType<SharePostToObject>(answer).Data;
            Assert.Equal((post["id"], "77", "look"), (shared.ParentId, shared.GroupId, shared.Text));
        }

        [Fact]
        public async Task AddPollPostVotesForTheAnswer()
        {
            var post = NewPost();
            // Two options on one post. The vote goes to the second, and Votes still lists both in
            // insertion order.
            var (sea, hills) = (site.Server.Store.Add("poll_options", new Dictionary<string, string> { ["post_id"] = post["id"], ["text"] = "sea", ["votes"] = "0" }),
                site.Server.Store.Add("poll_options", new Dictionary<string, string> { ["post_id"] = post["id"], ["text"] = "hills", ["votes"] = "0" }));

            var (status, answer) = await RequestsAsync.Posts.AddPollPostAsync(hills["id"]);

            Assert.Equal(200, status);
            Assert.Equal(new[] { "sea", "hills" }, Assert.IsType<AddPollPostObject>(answer).Votes.Select(v => v.Answer));
            Assert.Contains(site.Server.Store.All("poll_votes"), v => v["poll_id"] == hills["id"] && v["user_id"] == site.User["id"]);
        }

        [Fact]
        public async Task LivePostsStartShowCommentsAndEnd()
        {
            (int status, object answer) = await RequestsAsync.Posts.CreateLiveAsync("stream-1");
            Assert.Equal(200, status);
            var live = Assert.IsType<AddPostObject>(answer).PostData;
            Assert.Equal("stream-1", live.StreamName);
            // The comment is stored directly against the live post's id, so the check below finds
            // it without posting through the API.
            site.Server.Store.Add("comments", new Dictionary<string, string> { ["post_id"] = live.PostId, ["text"] = "hi!" });

            (status, answer) = await RequestsAsync.Posts.CheckCommentsLiveAsync(live.PostId, "live", "10", "0");
            Assert.Equal(200, status);
            Assert.Equal("hi!", Assert.Single(Assert.IsType<CheckCommentsLiveObject>(answer).Comments).Text);

            (status, answer) = await RequestsAsync.Posts.DeleteLiveAsync(live.PostId);
            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.Find("posts", "id", live.PostId));
        }

        [Fact]
        public async Task CheckCommentsLiveWithHiddenFieldNamesNamesNoPost()
        {
            var post = NewPost();

            // The post exists, so "Post not found" here follows from the empty second argument,
            // not from a missing post.
            var (status, answer) = await RequestsAsync.Posts.CheckCommentsLiveAsync(post["id"], "");

            Assert.Equal(400, status);
            Assert.Equal("Post not found", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            Assert.Equal((404, "string.Api_Posts_HidePost"), await RequestsAsync.Posts.HidePostAsync("1"));
            Assert.Equal((404, "x13061816000A134C170F171C10"), await RequestsAsync.Posts.CheckCommentsLiveAsync("1", ""));
        }

        [Fact]
        public async Task EachFileRefusesWithoutASession()
        {
            // With an empty token, each method refuses with its own 404 text.
            Current.AccessToken = "";
            Assert.Equal((404, "PostActions Exception >> " + InitializeWoWonder.OnWoWonder.WoWonder_Error_AccessToken), await RequestsAsync.Posts.PostActionsAsync("1", "save_post"));
            Assert.Equal((404, "Please login first."), await RequestsAsync.Posts.AddPollPostAsync("1"));

            // Clearing UserId as well gives CreateLiveAsync its own "NotLogin" refusal.
            Current.UserId = null;
            Assert.Equal((404, "NotLogin"), await RequestsAsync.Posts.CreateLiveAsync("s"));
        }

        [Fact]
        public async Task AnUnknownPostComesBackAsAnError()
        {
            // No post has this id, so the server answers 400 with an ErrorObject.
            var (status, answer) = await RequestsAsync.Posts.GetPostDataAsync("999999");

            Assert.Equal(400, status);
            Assert.Equal("Post not found", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);
        }
    }
}
