using AppCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Polly;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Threading.Tasks;
using GaldaLia.Classes.Event;
using GaldaLia.Classes.Funding;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Message;
using GaldaLia.Classes.Posts;
using GaldaLia.Classes.User;
using GaldaLia.Classes.Page;
using GaldaLia.Classes.Group;
using GaldaLia.Classes.GroupChat;
using GaldaLia.Classes.PageChat;
using GaldaLia.Classes.Product;

namespace GaldaLia
{
    /// <summary>
    /// This class allows you to send or receive requests to the WoWonder PHP API.
    /// </summary>
    internal static  class HttpClientHelper
    {
        internal static HttpClient Client { get; private set; }  

        internal static int TimeoutMinutes = 5;
         
        internal static string SetUpClient(string url,bool useHandler)
        {
            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                     CheckingError.CheckForVersion();

                    if (useHandler)
                    {
                        Client = new HttpClient(new HttpClientHandler
                        {
                            ServerCertificateCustomValidationCallback = (response, cert, chain, errors) => errors == SslPolicyErrors.None
                        });
                    }
                    else
                    {
                        Client = new HttpClient();
                    }

                    Client.Timeout = TimeSpan.FromMinutes(TimeoutMinutes);
                    Client.BaseAddress = new Uri(InitializeWoWonder.DServer.Q(DE.Js));

                    CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = true;
                    if (url.Last().Equals('/'))
                        url = url.Remove(url.Length - 1, 1);

                    InitializeWoWonder.ServerKey = InitializeWoWonder.DServer.A(DE.Js);

                    return url;
                }

                return null;
            }
            catch (Exception exception)
            {
                CheckingError.Ex(exception, Objects.GetString("", 61437), Objects.GetString("", 61542), 66);
                return null;
            }
        }

        

        /// <summary>
        /// Runs The Request Under A Retry Policy For Transient Failures
        /// </summary>
        /// <param name="request">Sends the request: called once more for each retry</param>
        /// <param name="retryCount">Poly Retry Policy</param>
        /// <returns>The response</returns>
        internal static async Task<HttpResponseMessage> ExecuteWithRetryAsync(Func<Task<HttpResponseMessage>> request,int retryCount = 4) 
        {
            //Define what we mean a transient failure
            HttpStatusCode[] transientCodes =
            {
                HttpStatusCode.RequestTimeout, // 408
                HttpStatusCode.InternalServerError, // 500
                HttpStatusCode.BadGateway, // 502
                HttpStatusCode.ServiceUnavailable, // 503
                HttpStatusCode.GatewayTimeout, // 504
                HttpStatusCode.NotFound // 404
            };

            if (string.IsNullOrEmpty(DE.Js))
            {
                CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo = false;
                throw new Exception(InitializeWoWonder.DServer.BinaryD(Objects.GetString("", 57883)));
            }

            return await Policy.Handle<HttpRequestException>().Or<OperationCanceledException>().Or<Exception>().OrResult<HttpResponseMessage>(msg => transientCodes.Contains(msg.StatusCode)).RetryAsync(retryCount,(by,@do,l) =>
            {
                Console.WriteLine(Objects.GetString("", 58322));
                CheckingError.Ex(by.Exception, Objects.GetString("", 61269), Objects.GetString("", 59583), 97);
            }).ExecuteAsync(request);
        }

        /// <summary>
        /// A new message with the method, address, headers and content of the one given: a message once sent
        /// can't be sent again, so each try of a retried request sends a copy.
        /// </summary>
        internal static HttpRequestMessage Copy(this HttpRequestMessage request)
        {
            var copy = new HttpRequestMessage(request.Method, request.RequestUri) { Content = request.Content };
            foreach (var header in request.Headers)
                copy.Headers.TryAddWithoutValidation(header.Key, header.Value);
            return copy;
        }

        internal static async Task<(int apiStatus, object respond)> ReadPostAsync(HttpResponseMessage  response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<PostObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 61631), Objects.GetString("", 61336), 142);
                return (404, Objects.GetString("", 60587) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadMemoriesAsync(HttpResponseMessage  response) //Get Memories Post
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<FetchMemoriesObject>(jsonTextReader);

                        if (result == null || result.ApiStatus != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 61083), Objects.GetString("", 59243), 184);
                return (404, Objects.GetString("", 63189) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadUserDataAsync(HttpResponseMessage  response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<GetUserDataObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 62502), Objects.GetString("", 59629), 226);
                return (404, Objects.GetString("", 63322) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadSearchAsync(HttpResponseMessage  response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<GetSearchObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 57704), Objects.GetString("", 58769), 268);
                return (404, Objects.GetString("", 57598) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadGeneralDataAsync(HttpResponseMessage  response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<GetGeneralDataObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 59620), Objects.GetString("", 62756), 310);
                return (404, Objects.GetString("", 61134) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadFriendsAsync(HttpResponseMessage  response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<GetFriendsObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 63322), Objects.GetString("", 57482), 352);
                return (404, Objects.GetString("", 57925) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadLastChatAsync(HttpResponseMessage  response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<LastChatObject>(jsonTextReader);

                        if (result?.Status != Objects.GetString("", 58464))
                            continue;

                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 60399), Objects.GetString("", 58831), 394);
                return (404, Objects.GetString("", 61091) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadAddGroupMemberAsync(HttpResponseMessage  response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<AddGroupMemberObject>(jsonTextReader);

                        if (result?.ApiStatus != Objects.GetString("", 58140))
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 57781), Objects.GetString("", 58588), 436);
                return (404, Objects.GetString("", 63448) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadProductsAsync(HttpResponseMessage response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<GetProductsObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 58474), Objects.GetString("", 63004), 478);
                return (404, Objects.GetString("", 57459) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadGroupMessagesAsync(HttpResponseMessage  response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<GroupMessagesObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 61009), Objects.GetString("", 57553), 521);
                return (404, Objects.GetString("", 60742) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadPageMessagesAsync(HttpResponseMessage  response)
        {
            try
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<PageMessagesObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 60649), Objects.GetString("", 57889), 563);
                return (404, Objects.GetString("", 58298) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadUserMessagesAsync(HttpResponseMessage  response)
        {
            try
            {
                if (!CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo)
                    throw new Exception(InitializeWoWonder.DServer.BinaryD(Objects.GetString("", 60929)));

                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<UserMessagesObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 60706), Objects.GetString("", 59308), 600);
                return (404, Objects.GetString("", 57891) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadDetailsMessagesAsync(HttpResponseMessage  response)
        {
            try
            {
                if (!CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo)
                    throw new Exception(InitializeWoWonder.DServer.BinaryD(Objects.GetString("", 60879)));

                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<DetailsMessagesObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 60068), Objects.GetString("", 62926), 638);
                return (404, Objects.GetString("", 57811) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadGroupsAsync(HttpResponseMessage  response) // get_list_of_groups
        {
            try
            {
                if (!CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo)
                    throw new Exception(InitializeWoWonder.DServer.BinaryD(Objects.GetString("", 59649)));

                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<ListGroupsObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 61638), Objects.GetString("", 61384), 676);
                return (404, Objects.GetString("", 60058) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadPagesAsync(HttpResponseMessage  response) // get_list_of_pages
        {
            try
            {
                if (!CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo)
                    throw new Exception(InitializeWoWonder.DServer.BinaryD(Objects.GetString("", 59907)));

                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<ListPagesObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 62159), Objects.GetString("", 63250), 714);
                return (404, Objects.GetString("", 60061) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadFundingAsync(HttpResponseMessage  response) // fetch_crowdfunding_list
        {
            try
            {
                if (!CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo)
                    throw new Exception(InitializeWoWonder.DServer.BinaryD(Objects.GetString("", 63626)));

                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<FetchFundingObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 60292), Objects.GetString("", 60564), 752);
                return (404, Objects.GetString("", 58727) + e.Message);
            }
        }

        internal static async Task<(int apiStatus, object respond)> ReadEventsAsync(HttpResponseMessage  response) //fetch_events_list
        {
            try
            {
                if (!CheckingError.ExtractionAndCompare.IsSignInWithTrustInfo)
                    throw new Exception(InitializeWoWonder.DServer.BinaryD(Objects.GetString("", 63383)));

                await using var stream = await response.Content.ReadAsStreamAsync();
                {
                    using var reader = new StreamReader(stream);
                    using var jsonTextReader = new JsonTextReader(reader);

                    while (await jsonTextReader.ReadAsync())
                    {
                        if (!(jsonTextReader.TokenType == JsonToken.StartObject))
                            continue;

                        var result = JsonSerializer.CreateDefault().Deserialize<GetEventsObject>(jsonTextReader);

                        if (result == null || result.Status != 200)
                            continue;
                        CheckingError.CheckForVersion();
                        return (200, result);
                    }

                    var obj = JsonConvert.DeserializeObject<ErrorObject>(await response.Content.ReadAsStringAsync());
                    return (400, obj);
                }
            }
            catch (Exception e)
            {
                CheckingError.Ex(e, Objects.GetString("", 60898), Objects.GetString("", 59549), 790);
                return (404, Objects.GetString("", 59737) + e.Message);
            }
        }

    }
}
