using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Classes.Articles;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Movies;
using GaldaLia.Requests;
using Xunit;

namespace GaldaLia.Tests
{
    /// <summary>
    /// Classes in the "site" collection share one SiteFixture and never run in parallel, so rows
    /// added by earlier tests stay in the store and assertions must find their own rows rather than
    /// count the whole table.
    /// </summary>
    [Collection("site")]
    public class MoviesTests
    {
        private readonly SiteFixture site;

        public MoviesTests(SiteFixture site)
        {
            this.site = site;
            // xUnit builds a new instance for each test, so this runs before every test. Tests
            // below overwrite static state such as Current.AccessToken and IsSignInWithTrustInfo
            // without restoring it, and the next test starts from this call.
            site.SetUp();
        }

        private string Me => site.User["id"];

        /// <summary>
        /// Turns name/value pairs into a stored row. ToDictionary throws if a field name is given
        /// twice. The returned row carries the "id" the store assigned.
        /// </summary>
        private Dictionary<string, string> Add(string collection, params (string, string)[] fields) =>
            site.Server.Store.Add(collection, fields.ToDictionary(f => f.Item1, f => f.Item2));

        [Fact]
        public async Task GetMoviesFiltersByGenre()
        {
            // Two movies with different genres, so the filter has something to leave out.
            Add("movies", ("name", "Alien"), ("genre", "horror"));
            Add("movies", ("name", "Up"), ("genre", "family"));

            var (status, answer) = await RequestsAsync.Movies.GetMoviesAsync(genre: "horror");

            Assert.Equal(200, status);
            // Sequence equality: "Alien" must be the only match, so "Up" has to be excluded.
            Assert.Equal(new[] { "Alien" }, Assert.IsType<GetMoviesObject>(answer).Movies.Select(m => m.Name));
        }

        [Fact]
        public async Task MovieCommentsAndRepliesAreWrittenAndRead()
        {
            var movie = Add("movies", ("name", "Heat"));

            var (status, answer) = await RequestsAsync.Movies.CreateCommentsAsync(movie["id"], "great");
            Assert.Equal(200, status);
            // Creating a comment answers with a list that holds just the new comment. Its Id, not
            // a store row, is what the reply below attaches to.
            var comment = Assert.Single(Assert.IsType<GetCommentsMoviesObject>(answer).Data);

            (status, _) = await RequestsAsync.Movies.CreateReplyAsync(movie["id"], comment.Id, "agreed");
            Assert.Equal(200, status);

            (status, answer) = await RequestsAsync.Movies.GetCommentsAsync(movie["id"], "10", "0");
            Assert.Equal(200, status);
            Assert.Equal("great", Assert.Single(Assert.IsType<GetCommentsMoviesObject>(answer).Data).Text);

            (status, answer) = await RequestsAsync.Movies.GetReplyAsync(comment.Id, "10", "0");
            Assert.Equal(200, status);
            // The reply's CommentId must point back to the comment it answers.
            Assert.Equal(("agreed", comment.Id), (Assert.Single(Assert.IsType<GetCommentsMoviesObject>(answer).Data).Text, ((GetCommentsMoviesObject)answer).Data[0].CommentId));
        }

        [Fact]
        public async Task MovieCommentsAreLikedDislikedAndDeleted()
        {
            // No movie row exists for "1". The comment is stored directly and owned by the
            // signed-in user, which is why the delete below succeeds, unlike the comment owned by
            // "x" further down.
            var comment = Add("movie_comments", ("movie_id", "1"), ("user_id", Me), ("text", "mine"));

            (int status, object answer) = await RequestsAsync.Movies.LikeUnLikeCommentAsync("1", comment["id"]);
            Assert.Equal(200, status);
            Assert.Equal(("like", "1"), (Assert.IsType<TypeCodeObject>(answer).Type, ((TypeCodeObject)answer).Code));

            (status, answer) = await RequestsAsync.Movies.DisLikeUnDisLikeCommentAsync("1", comment["id"]);
            Assert.Equal(200, status);
            Assert.Equal("dislike", Assert.IsType<TypeCodeObject>(answer).Type);

            (status, _) = await RequestsAsync.Movies.DeleteCommentAsync("1", comment["id"]);
            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.Find("movie_comments", "id", comment["id"]));
        }

        [Fact]
        public async Task GetBlogByIdReadsTheArticle()
        {
            // Owned by another user ("x"), so reading the article does not depend on ownership.
            var article = Add("articles", ("title", "Bees"), ("user_id", "x"));

            var (status, answer) = await RequestsAsync.Article.GetBlogByIdAsync(article["id"]);

            Assert.Equal(200, status);
            Assert.Equal("Bees", Assert.IsType<GetArticlesObject>(answer).Article.Title);
        }

        [Fact]
        public async Task ArticleCommentsAndRepliesAreWrittenAndRead()
        {
            var article = Add("articles", ("title", "Hives"));

            var (status, answer) = await RequestsAsync.Article.CreateCommentsAsync(article["id"], "useful");
            Assert.Equal(200, status);
            var comment = Assert.Single(Assert.IsType<GetCommentsArticlesObject>(answer).Data);

            (status, _) = await RequestsAsync.Article.CreateReplyAsync(article["id"], comment.Id, "thanks");
            Assert.Equal(200, status);

            (status, answer) = await RequestsAsync.Article.GetCommentsAsync(article["id"], "10", "0");
            Assert.Equal(200, status);
            Assert.Equal("useful", Assert.Single(Assert.IsType<GetCommentsArticlesObject>(answer).Data).Text);

            (status, answer) = await RequestsAsync.Article.GetReplyAsync(comment.Id, "10", "0");
            Assert.Equal(200, status);
            Assert.Equal("thanks", Assert.Single(Assert.IsType<GetCommentsArticlesObject>(answer).Data).Text);
        }

        [Fact]
        public async Task ArticleCommentsAreReactedLikedDislikedAndDeleted()
        {
            var article = Add("articles", ("title", "Wax"));
            var comment = Add("article_comments", ("article_id", article["id"]), ("user_id", Me), ("text", "mine"));

            (int status, object answer) = await RequestsAsync.Article.ReactionCommentAsync(article["id"], comment["id"], "2");
            Assert.Equal(200, status);
            // Reactions is the count after one reaction of kind "2", so "1".
            Assert.Equal("1", Assert.IsType<ReactionBlogCommentObject>(answer).Reactions);
            Assert.Contains(site.Server.Store.All("article_comment_reactions"), r => r["comment_id"] == comment["id"] && r["reaction"] == "2");

            (status, answer) = await RequestsAsync.Article.ReactionCommentAsync(article["id"], comment["id"], "", "dislike");
            Assert.Equal(200, status);
            Assert.Equal("1", Assert.IsType<ReactionBlogCommentObject>(answer).Code);

            (status, answer) = await RequestsAsync.Article.ReactionCommentAsync(article["id"], "agreed", "", "reply");
            Assert.Equal(200, status);
            Assert.Equal("agreed", Assert.Single(Assert.IsType<ReactionBlogCommentObject>(answer).Data).Text);

            (status, answer) = await RequestsAsync.Article.LikeUnLikeCommentAsync(article["id"], comment["id"]);
            Assert.Equal(200, status);
            Assert.Equal("like", Assert.IsType<TypeCodeObject>(answer).Type);

            (status, answer) = await RequestsAsync.Article.DisLikeUnDisLikeCommentAsync(article["id"], comment["id"]);
            Assert.Equal(200, status);
            Assert.Equal("dislike", Assert.IsType<TypeCodeObject>(answer).Type);

            (status, _) = await RequestsAsync.Article.DeleteCommentAsync(article["id"], comment["id"]);
            Assert.Equal(200, status);
            Assert.Null(site.Server.Store.Find("article_comments", "id", comment["id"]));
        }

        [Fact]
        public async Task EachFileRefusesBeforeSetUp()
        {
            // With this flag off, each request method refuses before sending and returns its own
            // fixed message, so each method's text is checked separately.
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;

            Assert.Equal((404, "Error Message: "), await RequestsAsync.Movies.GetMoviesAsync());
            Assert.Equal((404, ErrorMessage.ConnectionException + ErrorMessage.BriteRioErrorLogin), await RequestsAsync.Article.GetBlogByIdAsync("1"));
        }

        [Fact]
        public async Task RefusesWithoutASessionAndReadsErrorAnswers()
        {
            // No movie has this id, so the server answers 400 with an ErrorObject.
            var (status, answer) = await RequestsAsync.Movies.CreateCommentsAsync("999999", "x");
            Assert.Equal(400, status);
            Assert.IsType<ErrorObject>(answer);

            (int code, object data) = await RequestsAsync.Article.DeleteCommentAsync("1", Add("article_comments", ("article_id", "1"), ("user_id", "x"))["id"]);
            Assert.Equal(400, code);
            Assert.Equal("Not your comment", Assert.IsType<ErrorObject>(data).Errors.ErrorText);

            // With an empty token, each method again returns its own 404 text.
            Current.AccessToken = "";
            Assert.Equal((404, "Error in :  " + InitializeWoWonder.GaldaLia.TestConnectionToken), await RequestsAsync.Movies.DeleteCommentAsync("1", "1"));
            Assert.Equal((404, "Error: " + AppTools.ErrorCode.ERROR_101), await RequestsAsync.Article.LikeUnLikeCommentAsync("1", "1"));
        }
    }
}
