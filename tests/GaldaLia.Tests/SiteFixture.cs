using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using AppCore;
using StandIn;
using Xunit;

namespace GaldaLia.Tests
{
    /// <summary>
    /// Starts the stand-in, makes a user in its store, and before each test sets the library up as an
    /// app would: Initialize, which stops at the licence check, then behind the check what SetUpClient
    /// does past it. It writes no licence and sets no DE.Ps.
    /// </summary>
    public class SiteFixture
    {
        public Server Server { get; } = Server.Start(0);
        public Dictionary<string, string> User { get; }
        public string Session { get; }

        public SiteFixture()
        {
            User = Server.Store.Add("users", new Dictionary<string, string> { ["username"] = "ada", ["password"] = "secret-1", ["email"] = "ada@example.com", ["active"] = "1" });
            Session = Server.Store.NewSession(User["id"]);
        }

        public void SetUp()
        {
            InitializeWoWonder.Initialize(Server.Data, "app.test", false);

            var client = new HttpClient { Timeout = TimeSpan.FromMinutes(HttpClientHelper.TimeoutMinutes), BaseAddress = new Uri(Server.Address) };
            typeof(HttpClientHelper).GetProperty(nameof(HttpClientHelper.Client), BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, client);
            CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = true;
            InitializeWoWonder.ServerKey = InitializeWoWonder.DServer.A(DE.Js);
            InitializeWoWonder.WebsiteUrl = Server.Address;
            Current.AccessToken = Session;
            Current.UserId = User["id"];
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
