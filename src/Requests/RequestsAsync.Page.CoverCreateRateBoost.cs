/*
 * Sends page requests to the server's API and turns each reply into a (Code, Data) tuple: a cover
 * upload, page creation, rating, boosting and a review listing. Every method runs the same two
 * guard checks, builds a form body whose access_token field holds
 * InitializeWoWonder.Security.A(DE.Js), and posts it through
 * HttpClientHelper.ExecuteWithRetryAsync with a retry count of 4. A reply that parses with Status
 * 200 gives code 200 and the typed object. Any other reply is parsed again as ErrorObject and
 * gives 400. Any exception, including one from a guard, is reported through
 * ClientHelper.DisplayError and gives 404 with a message string, so callers must check Code before
 * casting Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using AppCore;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Page;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Page
        {
            /// <summary>
            /// Uploads the file at filePath as the multipart part named "file", together with
            /// page_id, to the UpdatePageData endpoint; on success Data is a MessageObject.
            /// </summary>
            public static async Task<(int Code, object Data)> UpdatePageCoverAsync(string pageId, string filePath)
            {
                try
                {
                    // When Methods.State.IsInitialized is false, this throws before any file or
                    // network work, and the catch below turns it into code 404.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.KillPlease()));

                    // An empty or null result here also aborts the call, so no request is sent.
                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.TempersPlease()));

                    // These pairs stay as plain key/value pairs rather than FormUrlEncodedContent,
                    // because each one becomes its own text part of the multipart body below.
                    var byte1 = new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                    };
                    // The using declaration keeps the stream open until the method returns, so
                    // every retry in ExecuteWithRetryAsync still has the file behind it; a missing
                    // file throws here and ends as 404.
                    using var fileDat = System.IO.File.OpenRead(filePath);
                    // Splitting on both separators handles Windows and Unix paths:
                    // "C:\img\cover.jpg" and "/img/cover.jpg" both give "cover.jpg".
                    var fileName = filePath.Split('\\', '/').Last();
                    // The text after the last dot is the lookup key, so "cover.jpg" gives "jpg"; a
                    // path with no dot passes the whole path to MimeTypeMap.
                    var fileType = MimeTypeMap.GetMimeType(filePath.Split('.').Last());

                    var streamContent = new StreamContent(fileDat);
                    streamContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(fileType);
                    streamContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "file", FileName = fileName };

                    // A fresh Guid serves as the boundary, so each request gets a boundary that
                    // does not come from the file or field values.
                    var mfd = new MultipartFormDataContent(Guid.NewGuid().ToString());

                    foreach (var pairs in byte1)
                    {
                        // Each pair becomes a text part whose form field name is its key.
                        mfd.Add(new StringContent(pairs.Value), pairs.Key);
                    }
                    mfd.Add(streamContent);

                    var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeWoWonder.Api.UpdatePageData + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = mfd
                    };
                    request.Headers.Add("Accept", new[] { "application/json" });

                    // The lambda sends request.Copy() rather than request on each attempt, because
                    // HttpClient refuses to send the same HttpRequestMessage instance twice.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4);

                    var responseData = await response.Content.ReadAsStringAsync();
                    var objectInitFilesINfo = JsonConvert.DeserializeObject<MessageObject>(responseData);

                    // JsonConvert returns null for an empty body, and that case falls through to
                    // the error path like any non-200 Status.
                    if (objectInitFilesINfo != null && objectInitFilesINfo.Status == 200)
                    {
                        return (200, objectInitFilesINfo);
                    }

                    // The code 400 is fixed whatever the HTTP status was; a body that is not valid
                    // JSON makes this call throw, and the result becomes 404.
                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    ClientHelper.DisplayError(e, "Utils.Methods", "UpdatePageCoverAsync", 274);
                    return (404, "Error => " + e.Message);
                }
            }

            /// <summary>
            /// Creates a page from four URL-encoded fields; on success Data is a CreatePageObject.
            /// </summary>
            public static async Task<(int Code, object Data)> CreatePageAsync(string pageName, string pageTitle, string pageCategory, string pageDescription)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.KillPlease()));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.TempersPlease()));

                    var byte1 = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(DE.Js)),
                        new KeyValuePair<string, string>("page_name", pageName),
                        new KeyValuePair<string, string>("page_title", pageTitle),
                        new KeyValuePair<string, string>("page_category",pageCategory),
                        new KeyValuePair<string, string>("page_description",pageDescription),
                    });

                    // The endpoint URL has Current.AccessToken appended, and the body also carries
                    // its own access_token field, so both reach the server.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.CreatePage + Current.AccessToken, byte1), 4);
                    var responseData = await response.Content.ReadAsStringAsync();
                    var objectInitFilesINfo = JsonConvert.DeserializeObject<CreatePageObject>(responseData);

                    // The same three-way result as the cover upload applies: 200 with the typed
                    // object, 400 with an ErrorObject, or 404 from the catch.
                    if (objectInitFilesINfo != null && objectInitFilesINfo.Status == 200)
                    {
                        return (200, objectInitFilesINfo);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    ClientHelper.DisplayError(e, "Utils.Methods", "SendLogsAsync", 320);
                    return (404, "Error => " + e.Message);
                }
            }

            /// <summary>
            /// Posts a rating for pageId. val and text are sent exactly as given, with no range or
            /// empty check in this method.
            /// </summary>
            public static async Task<(int Code, object Data)> RatePageAsync(string pageId, string val, string text)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.KillPlease()));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.TempersPlease()));

                    var byte1 = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                        new KeyValuePair<string, string>("val", val),
                        new KeyValuePair<string, string>("text",text),
                    });

                    // This uses the RatePage endpoint, with the same retry count and token suffix
                    // as the other calls.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.RatePage + Current.AccessToken, byte1), 4);
                    var responseData = await response.Content.ReadAsStringAsync();
                    // A successful reply is read as a RatePageObject; any other reply goes to the
                    // ErrorObject parse below.
                    var objectInitFilesINfo = JsonConvert.DeserializeObject<RatePageObject>(responseData);

                    if (objectInitFilesINfo != null && objectInitFilesINfo.Status == 200)
                    {
                        return (200, objectInitFilesINfo);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    ClientHelper.DisplayError(e, "Utils.Methods", "RatePageAsync", 363);
                    return (404, "Error => " + e.Message);
                }
            }

            /// <summary>
            /// Sends only page_id to the BoostPage endpoint; on success Data is a MessageObject.
            /// </summary>
            public static async Task<(int Code, object Data)> BoostPageAsync(string pageId)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.KillPlease()));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.TempersPlease()));

                    var byte1 = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.BoostPage + Current.AccessToken, byte1), 4);
                    var responseData = await response.Content.ReadAsStringAsync();
                    var objectInitFilesINfo = JsonConvert.DeserializeObject<MessageObject>(responseData);

                    if (objectInitFilesINfo != null && objectInitFilesINfo.Status == 200)
                    {
                        return (200, objectInitFilesINfo);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    ClientHelper.DisplayError(e, "Utils.Methods", "BoostPageAsync", 403);
                    return (404, "Error => " + e.Message);
                }
            }

            /// <summary>
            /// Fetches one page of reviews. offset and limit are strings passed through as they
            /// are, and limit defaults to "25" when the caller leaves it out.
            /// </summary>
            public static async Task<(int Code, object Data)> GetReviewsAsync(string pageId, string offset, string limit = "25")
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.KillPlease()));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Security.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Security.BinaryD(Current.TempersPlease()));

                    var byte1 = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Security.A(DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                        new KeyValuePair<string, string>("offset",offset),
                        new KeyValuePair<string, string>("limit",limit),
                    });

                    // Even though this call only reads data, it uses a POST, because the token and
                    // paging values travel in the form body.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.GetReviews + Current.AccessToken, byte1), 4);
                    var responseData = await response.Content.ReadAsStringAsync();
                    // A successful reply is read as a ReviewsPageObject; any other reply goes to
                    // the ErrorObject parse below.
                    var objectInitFilesINfo = JsonConvert.DeserializeObject<ReviewsPageObject>(responseData);

                    if (objectInitFilesINfo != null && objectInitFilesINfo.Status == 200)
                    {
                        return (200, objectInitFilesINfo);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    // The method name passed here labels the error report, and the string returned
                    // next carries the exception message to the caller.
                    ClientHelper.DisplayError(e, "Utils.Methods", "GetReviewsAsync", 446);
                    return (404, "Error => " + e.Message);
                }
            }
        }
    }
}
