using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GaldaLia.Tests
{
    /// <summary>
    /// Parallel runs are turned off for the whole assembly, because these tests and the site tests
    /// change the same static client state.
    /// </summary>
    public class CoreTests
    {
        [Fact]
        public void GetMessageDecryptsWithTheKeyAndGivesBackWhatItCannot()
        {
            using var aes = Aes.Create();
            aes.Mode = CipherMode.ECB;
            // Ten characters plus six NUL bytes make a 16-byte, 128-bit AES key. ECB mode with the
            // default PKCS7 padding has to match what GetMessage expects.
            aes.Key = Encoding.UTF8.GetBytes("1700000000\0\0\0\0\0\0");
            var plain = Encoding.UTF8.GetBytes("hello there");
            var cipher = Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));

            Assert.Equal("hello there", ChatUtils.GetMessage(cipher, "1700000000"));
            // Text that does not decrypt with the key is returned unchanged, not thrown on.
            Assert.Equal("not encrypted", ChatUtils.GetMessage("not encrypted", "1700000000"));
        }

        [Fact]
        public async Task InitializeStopsAtTheLicenceCheckAndFailsToItsCallerWithoutAnAddress()
        {
            var client = HttpClientHelper.Client;

            await InitializeWoWonder.Initialize("{\"url\": \"http://127.0.0.1:5080\", \"server_key\": \"key-1\"}", "app.test", false);

            // The first call must not replace the shared HttpClient.
            Assert.Same(client, HttpClientHelper.Client);
            // "{}" has no url, so Initialize throws to its caller with this message.
            var refused = await Assert.ThrowsAsync<Exception>(() => InitializeWoWonder.Initialize("{}", "app.test", false));
            Assert.Equal("WoWonder Client SDK not Initialized", refused.Message);
        }
    }
}
