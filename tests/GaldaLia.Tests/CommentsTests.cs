using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Articles;
using GaldaLia.Classes.Comments;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;
using GaldaLia.Classes.Story;
using GaldaLia.Library;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    /// <summary>
    /// Tests in the "site" collection share one fixture and its store, so records added by other
    /// tests can still be there. The assertions below use Contains or a filter rather than exact
    /// counts where that matters.
    /// </summary>
    [Collection("site")]
    public class CommentsTests
    {
        private readonly SiteFixture site;

        /// <summary>
        /// Calls SetUp for every test because several tests clear the sign-in flag, the access
        /// token or the site settings. Without it, those changes would carry into the next test.
        /// </summary>
        public CommentsTests(SiteFixture site)
        {
            this.site = site;
            site.SetUp();
            // Waits synchronously because a constructor cannot await. The reaction calls need
            // these settings: with none, they refuse as "not connected" (see
            // CommentReactionsNeedTheSiteSettings).
            Current.GetSettingsAsync().GetAwaiter().GetResult();
        }

        private string Me => site.User["id"];

        /// <summary>
        /// Returns the dictionary kept in the store, including the "id" it assigned. Changes the
        /// server makes to the record show through this same reference.
        /// </summary>
        private Dictionary<string, string> Add(string collection, params (string, string)[] fields) =>
            site.Server.Store.Add(collection, fields.ToDictionary(f => f.Item1, f => f.Item2));

        /// <summary>
        /// The comment belongs to post "p1" and, by default, to the signed-in user. Passing another
        /// owner sets up the refused edit in ErrorAnswersAreRead.
        /// </summary>
        private Dictionary<string, string> NewComment(string text = "nice", string owner = null) =>
            Add("comments", ("post_id", "p1"), ("text", text), ("user_id", owner ?? Me));

        /// <summary>
        /// Writes a 12-byte file into the temp folder for each name, replacing any earlier file of
        /// that name. The server echoes each photo as "name (12 bytes)", which the album assertions
        /// expect.
        /// </summary>
        private static ObservableCollection<Attachments> Photos(params string[] names) => new ObservableCollection<Attachments>(names.Select(n =>
        {
            var path = Path.Combine(Path.GetTempPath(), n);
            File.WriteAllBytes(path, new byte[12]);
            return new Attachments { FileUrl = path, TypeAttachment = "postPhotos" };
        }));

        [Fact]
        public async Task GetPostCommentsListsThePostsComments()
        {
            var post = Add("posts", ("text", "commented"), ("user_id", Me));
            Add("comments", ("post_id", post["id"]), ("text", "one"));
            Add("comments", ("post_id", post["id"]), ("text", "two"));

            var (status, answer) = await RequestsAsync.Comment.GetPostCommentsAsync(post["id"], "10");

            Assert.Equal(200, status);
            // The expected order is the order the comments were added.
            Assert.Equal(new[] { "one", "two" }, Assert.IsType<CommentObject>(answer).Data.Select(m => m.Text));
        }

        [Fact]
        public async Task LikeUnLikeCommentTogglesTheLike()
        {
            var comment = NewComment();

            var (status, answer) = await RequestsAsync.Comment.LikeUnLikeCommentAsync(comment["id"], "like_comment");

            Assert.Equal(200, status);
            Assert.IsType<CodeObject>(answer);
            // The like is checked in the store, not the answer, which only has to be a CodeObject.
            Assert.Contains(site.Server.Store.All("comments_likes"), l => l["comment_id"] == comment["id"] && l["user_id"] == Me);
        }

        [Fact]
        public async Task DislikeUnDislikeCommentKeepsTheDislike()
        {
            var comment = NewComment();

            var (status, _) = await RequestsAsync.Comment.DislikeUnDislikeCommentAsync(comment["id"], "dislike");
            Assert.Equal(200, status);
            Assert.Contains(site.Server.Store.All("comment_dislikes"), d => d["comment_id"] == comment["id"]);

            (status, _) = await RequestsAsync.Comment.DislikeUnDislikeCommentAsync(comment["id"], "undislike");
            Assert.Equal(200, status);
            Assert.DoesNotContain(site.Server.Store.All("comment_dislikes"), d => d["comment_id"] == comment["id"]);
        }

        [Fact]
        public async Task EditCommentChangesItsText()
        {
            var comment = NewComment("typo");

            var (status, answer) = await RequestsAsync.Comment.EditCommentAsync(comment["id"], "fixed");

            Assert.Equal(200, status);
            Assert.IsType<CodeObject>(answer);
            // Reads the dictionary returned by Add. This passes only because the server edits the
            // stored record in place.
            Assert.Equal("fixed", comment["text"]);
        }

        [Fact]
        public async Task DeleteCommentRemovesAReply()
        {
            var reply = Add("replies", ("comment_id", NewComment()["id"]), ("text", "reply"), ("user_id", Me));

            // "delete_reply" targets the replies collection, so the id passed is the reply's, not
            // its parent comment's.
            var (status, _) = await RequestsAsync.Comment.DeleteCommentAsync(reply["id"], "delete_reply");

            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.Find("replies", "id", reply["id"]));
        }

        [Fact]
        public async Task ReportCommentIsKept()
        {
            // Owned by "someone", so the report is about another user's comment.
            var comment = NewComment("rude", "someone");

            var (status, answer) = await RequestsAsync.Comment.ReportCommentAsync(comment["id"]);

            Assert.Equal(200, status);
            Assert.IsType<CodeObject>(answer);
            Assert.Contains(site.Server.Store.All("comment_reports"), r => r["comment_id"] == comment["id"]);
        }

        [Fact]
        public async Task ReactionsOnACommentAreListedByKind()
        {
            var comment = NewComment();

            (int status, object answer) = await RequestsAsync.Comment.ReactionCommentAsync(comment["id"], "4");
            Assert.Equal(200, status);
            Assert.IsType<MessageObject>(answer);

            (status, answer) = await RequestsAsync.Comment.GetCommentReactionsAsync(comment["id"]);
            Assert.Equal(200, status);
            // The expected name is the fixture user's username, since the signed-in user reacted.
            Assert.Equal("ada", Assert.Single(Assert.IsType<PostReactionsObject>(answer).Data["4"]).Username);
        }

        [Fact]
        public async Task CreateAlbumKeepsItsNameAndPhotos()
        {
            (int status, object answer) = await RequestsAsync.Album.CreateAlbumAsync("summer", Photos("a.jpg", "b.jpg"));

            Assert.Equal(200, status);
            var album = Assert.IsType<CreateAlbumObject>(answer).Data;
            Assert.Equal("summer", album.AlbumName);
            // Each entry is the file name plus the 12 bytes Photos writes.
            Assert.Equal(new[] { "a.jpg (12 bytes)", "b.jpg (12 bytes)" }, album.AlbumPhotos);
        }

        [Fact]
        public async Task PhotosAreAddedToAnAlbumByEachWay()
        {
            (int status, object answer) = await RequestsAsync.Album.AddAlbumMediaAsync("winter", Photos("c.jpg"));
            Assert.Equal(200, status);
            var album = Assert.IsType<CreateAlbumObject>(answer).Data;
            Assert.Equal("winter", album.AlbumName);

            (status, answer) = await RequestsAsync.Album.AddImageToAlbumAsync(album.Id, Photos("d.jpg", "f.jpg"));
            Assert.Equal(200, status);
            Assert.Equal(new[] { "c.jpg (12 bytes)", "d.jpg (12 bytes)", "f.jpg (12 bytes)" }, ((CreateAlbumObject)answer).Data.AlbumPhotos);

            (status, answer) = await RequestsAsync.Posts.GetPostDataAsync(album.Id);
            Assert.Equal(200, status);
            Assert.Equal(new[] { "c.jpg (12 bytes)", "d.jpg (12 bytes)", "f.jpg (12 bytes)" }, Assert.IsType<GetPostDataObject>(answer).PostData.AlbumPhotos);
        }

        [Fact]
        public async Task AddMediaToAlbumPostStopsAtItsHiddenUserAgent()
        {
            (int status, object answer) = await RequestsAsync.Album.AddMediaToAlbumPostAsync("1", Photos("e.jpg"));

            // The call fails before reaching the album, with 404 and a .NET header-format message,
            // not a server answer.
            Assert.Equal(404, status);
            Assert.StartsWith("The format of value", (string)answer);
        }

        [Fact]
        public async Task GetAlbumsListsTheUsersAlbums()
        {
            // Albums are posts that carry an album_name.
            Add("posts", ("album_name", "one"), ("user_id", Me));
            Add("posts", ("album_name", "two"), ("user_id", Me));

            (int status, object answer) = await RequestsAsync.Album.GetAlbumsAsync(Me, "100");

            Assert.Equal(200, status);
            var names = Assert.IsType<GetAlbumsObject>(answer).Data.Select(a => a.AlbumName).ToList();
            // Contains, not equality, because the shared store may hold albums from other tests.
            Assert.Contains("one", names);
            Assert.Contains("two", names);
        }

        [Fact]
        public async Task StoriesAreListedReadAndDeleted()
        {
            var story = Add("stories", ("title", "morning"), ("user_id", Me));
            Add("stories", ("title", "evening"), ("user_id", Me));

            var (status, answer) = await RequestsAsync.Story.GetUserStoriesAsync();
            Assert.Equal(200, status);
            // Other stories for this user may already exist, so only one known title is looked
            // for.
            Assert.Contains(Assert.IsType<GetUserStoriesObject>(answer).Stories, s => s.Title == "evening");

            (status, answer) = await RequestsAsync.Story.GetStoryByIdAsync(story["id"]);
            Assert.Equal(200, status);
            Assert.Equal("morning", Assert.IsType<GetStoryByIdObject>(answer).Story.Title);

            (status, _) = await RequestsAsync.Story.DeleteStoryAsync(story["id"]);
            Assert.Equal(200, status);
            // The story is read back by id before it is deleted. The order matters because the
            // read needs the record.
            Assert.Null(site.Server.Store.Find("stories", "id", story["id"]));
        }

        [Fact]
        public async Task CreateStoryGoesToItsHiddenAddress()
        {
            // The server answers 400 with an ErrorObject. Only the start of the text is fixed.
            var (status, answer) = await RequestsAsync.Story.CreateStoryAsync("title", "text", "", "image", "");

            Assert.Equal(400, status);
            Assert.StartsWith("Unknown path /x0115", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);
        }

        [Fact]
        public async Task GetArticlesFiltersByCategory()
        {
            Add("articles", ("title", "bees"), ("category", "nature"), ("user_id", Me));
            Add("articles", ("title", "cars"), ("category", "tech"), ("user_id", Me));

            (int status, object answer) = await RequestsAsync.Article.GetArticlesAsync(category: "nature");

            Assert.Equal(200, status);
            // Single means no other test may add an article in the "nature" category to the shared
            // store.
            Assert.Equal("bees", Assert.Single(Assert.IsType<GetUsersArticlesObject>(answer).Articles).Title);
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            // With this flag cleared, each request class refuses with its own text and never
            // reaches the server. The texts are compared verbatim.
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            Assert.Equal((404, "Json Parse error try again Sorry! you are still unsigned up with your BriteRio account."), await RequestsAsync.Comment.ReportCommentAsync("1"));
            Assert.Equal((404, "x13061816000A134C170F171C10"), await RequestsAsync.Story.GetUserStoriesAsync());
            (int status, object answer) = await RequestsAsync.Article.GetArticlesAsync();
            Assert.Equal(404, status);

            DE.Js = "";
            Assert.Equal((404, "Error: " + nameof(global::InitializeWoWonder.Resources.Strings.ErrorApiKeyNotFound)), await RequestsAsync.Comment.GetPostCommentsAsync("1", "10"));
            (status, answer) = await RequestsAsync.Album.GetAlbumsAsync(Me);
            Assert.Equal((404, "Network ErrorLbl_SomeThingWentWrong"), (status, answer));
        }

        [Fact]
        public async Task CommentReactionsNeedTheSiteSettings()
        {
            // The settings loaded in the constructor are dropped here, and the reaction call is
            // expected to refuse.
            ListUtils.SettingsSiteList = null;

            (int status, object answer) = await RequestsAsync.Comment.ReactionCommentAsync("1", "4");

            Assert.Equal((404, API_Request.API_Not_Connected_Text), (status, answer));
        }

        [Fact]
        public async Task ErrorAnswersAreRead()
        {
            // Editing another user's comment is refused with 400 and a MessageObject, not an
            // ErrorObject.
            var (status, answer) = await RequestsAsync.Comment.EditCommentAsync(NewComment("theirs", "someone")["id"], "mine now");
            Assert.Equal(400, status);
            Assert.IsType<MessageObject>(answer);

            (status, answer) = await RequestsAsync.Comment.GetCommentReactionsAsync("999999");
            Assert.Equal(400, status);
            Assert.Equal("Comment not found", Assert.IsType<ErrorObject>(answer).Errors.ErrorText);
        }
    }
}
