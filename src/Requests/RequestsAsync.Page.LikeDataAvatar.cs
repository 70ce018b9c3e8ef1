/*
 * Wraps four page calls, one each to like a page, fetch its details, update its settings and
 * upload its avatar, and each returns an (apiStatus, respond) tuple. Every method follows the same
 * order: check the network, check the stored token, build a body with access_token and page_id,
 * send it through the shared retrying client, then parse the JSON. A Status of 200 parses as the
 * success type, and anything else as an ErrorObject. Exceptions, including the precondition ones,
 * are reported and become a 404 tuple carrying the message, so callers branch on the code rather
 * than catching.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Page;
using static GaldaLia.InitializeBriteRio;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Page
        {
            /// <summary>
            /// Like page by page id 
            /// </summary>
            /// <param name="pageId"></param>
            /// <returns> return like result and status code</returns>
            public static async Task<(int apiStatus, object respond)> LikePageAsync(string pageId)
            {
                // The caller sees 200 with a LikePageObject, 400 with an ErrorObject, or 404 with
                // an "Exception: ..." string. That 404 is local and does not mirror the HTTP
                // status.
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Core.BinaryD("No_Internet_Connection"));

                    if (string.IsNullOrEmpty(Core.Q(AppCore.DE.Js)))
                        throw new Exception(Core.BinaryD("Error_No_TOKEN"));

                    var values = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId)
                    });

                    // The body's access_token comes from the stored value through Core.A, while
                    // the URL appends Current.AccessToken. The server therefore receives a token
                    // in both places.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Client.Like_Page_Api + Current.AccessToken, values), 4);
                    var stringResponse = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<LikePageObject>(stringResponse);
                    // A null parse result, as Newtonsoft gives for an empty body, falls through to
                    // the error parse, and so does any Status other than 200.
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(stringResponse);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.ReportException(e, "RequestsAsync.Page", "LikePageAsync", 57);
                    return (404, "Exception: " + e.Message);
                }
            }

            /// <summary>
            /// Get Page Data 
            /// </summary>
            /// <param name="pageId"></param>
            /// <returns> return Page details and status code</returns>
            public static async Task<(int apiStatus, object respond)> GetPageDataAsync(string pageId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Core.BinaryD("No_Internet_Connection"));

                    if (string.IsNullOrEmpty(Core.Q(AppCore.DE.Js)))
                        throw new Exception(Core.BinaryD("Error_No_TOKEN"));

                    // The fields match the like request, and only the endpoint and the success
                    // type GetPageDataObject differ.
                    var values = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId)
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Client.Get_Page_Data_Api + Current.AccessToken, values), 4);
                    var stringResponse = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<GetPageDataObject>(stringResponse);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(stringResponse);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.ReportException(e, "RequestsAsync.Page", "GetPageDataAsync", 95);
                    return (404, "Exception: " + e.Message);
                }
            }

            /// <summary>
            /// Update Page Data 
            /// </summary>
            /// <param name="pageId"></param>
            /// <param name="pageSettings"></param>
            public static async Task<(int apiStatus, object respond)> UpdatePageDataAsync(string pageId, Dictionary<string, string> pageSettings)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Core.BinaryD("No_Internet_Connection"));

                    if (string.IsNullOrEmpty(Core.Q(AppCore.DE.Js)))
                        throw new Exception(Core.BinaryD("Error_No_TOKEN"));

                    // Settings are copied first and the two required fields are appended after
                    // them. If pageSettings is null, this line throws and the method returns 404.
                    // If pageSettings already has a key named access_token or page_id, that entry
                    // is not replaced, so the form sends both entries.
                    var dictionary = pageSettings.Select(s => new KeyValuePair<string, string>(s.Key, s.Value)).ToList();
                    dictionary.Add(new KeyValuePair<string, string>("access_token", Core.A(AppCore.DE.Js)));
                    dictionary.Add(new KeyValuePair<string, string>("page_id", pageId));

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(dictionary);

                    // The same form content instance is handed to every retry attempt.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Client.Update_Page_Data_Api + Current.AccessToken, formContent), 4);
                    var stringResponse = await response.Content.ReadAsStringAsync();

                    // Success parses as the general MessageObject rather than a page-specific
                    // type.
                    var data = JsonConvert.DeserializeObject<MessageObject>(stringResponse);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(stringResponse);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.ReportException(e, "RequestsAsync.Page", "UpdatePageDataAsync", 135);
                    return (404, "Exception: " + e.Message);
                }
            }

            /// <summary>
            /// Update Page Avatar
            /// </summary>
            /// <param name="pageId"></param>
            /// <param name="filePath"></param>
            public static async Task<(int apiStatus, object respond)> UpdatePageAvatarAsync(string pageId, string filePath)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Core.BinaryD("No_Internet_Connection"));

                    if (string.IsNullOrEmpty(Core.Q(AppCore.DE.Js)))
                        throw new Exception(Core.BinaryD("Error_No_TOKEN"));

                    // These text fields become separate multipart parts, not a url-encoded body.
                    var bundle = new[]
                    {
                        new KeyValuePair<string, string>("access_token", Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId)
                    };

                    // A missing or unreadable file throws here and ends as 404. The using
                    // declaration keeps the stream open until the method returns, which is after
                    // the upload has been awaited.
                    using var fileStream = File.OpenRead(filePath);//Add File (StreamContent)
                    // The part's file name is the last segment after either kind of slash, so
                    // C:\pics\me.jpg gives me.jpg. The MIME lookup gets the text after the last
                    // dot, jpg in that case, and a path with no dot passes the whole path.
                    string partName = filePath.Split('\\', '/').Last();
                    var pictureMimeType = MimeTypeMap.GetMimeType(filePath.Split('.').Last());
                    var fileContent = new StreamContent(fileStream);
                    fileContent.Headers.ContentType = new MediaTypeHeaderValue(pictureMimeType);
                    // The server receives the image under the form field name avatar, with the
                    // file name computed above.
                    fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "avatar", FileName = partName };

                    // A new GUID string serves as the multipart boundary for each call.
                    var multiPartContent = new MultipartFormDataContent(Guid.NewGuid().ToString());

                    foreach (var keyValuePair in bundle)
                    {
                        // Each text field is added as a string part whose name is the field key.
                        multiPartContent.Add(new StringContent(keyValuePair.Value), keyValuePair.Key);
                    }
                    multiPartContent.Add(fileContent);

                    // The avatar goes to the same endpoint that UpdatePageDataAsync uses, with the
                    // token appended to the URL.
                    var requestMessage = new HttpRequestMessage
                    {
                        RequestUri = new Uri(Client.Update_Page_Data_Api + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multiPartContent
                    };
                    requestMessage.Headers.Add("Accept", "application/json");

                    // Each attempt sends a copy because HttpClient will not send one
                    // HttpRequestMessage instance twice.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(requestMessage.Copy()), 4);
                    var stringResponse = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<MessageObject>(stringResponse);
                    // As with the settings update, the reply's Status field decides success, and
                    // 200 returns the parsed MessageObject.
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(stringResponse);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // The class and method names passed here identify which request raised the
                    // logged exception.
                    Methods.ReportException(e, "RequestsAsync.Page", "UpdatePageAvatarAsync", 204);
                    return (404, "Exception: " + e.Message);
                }
            }
        }

    }
}
