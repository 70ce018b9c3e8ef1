/*
 * Sends three signed-in user actions to the server: blocking or unblocking another user, posting a
 * set of profile fields, and uploading an avatar image. Each method checks connectivity and that
 * InitializeBriteRio.Core.Q(DE.Js) is non-empty, adds a user_id taken from
 * InitializeBriteRio.Core.A(DE.Js), and posts to an endpoint with Current.AccessToken appended.
 * The send goes through HttpClientHelper.ExecuteWithRetryAsync, and the body is read whatever the
 * HTTP status is. A parsed Status of 200 returns (200, typed object), anything else returns (400,
 * ErrorObject), and any exception is reported and returns (404, message string).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using AppCore;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.User;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            //========================================================= User Settings 
            #region User Settings

            public static async Task<(int apiStatus, dynamic respond)> BlockUserAsync(string userId, bool blockAction)
            {
                try
                {
                    // Throwing here, rather than returning, sends the offline case through the
                    // shared catch block, so callers get the same 404 tuple as for any other
                    // failure.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeBriteRio.Core.BinaryD("No_internet_connection"));

                    // An empty value stops the request before any network call, and the error text
                    // comes from BinaryD with the "Error_Occurred" key.
                    if (string.IsNullOrEmpty(InitializeBriteRio.Core.Q(DE.Js)))
                        throw new Exception(InitializeBriteRio.Core.BinaryD("Error_Occurred"));

                    // The single flag selects the server action, so true sends type=block and
                    // false sends type=unblock.
                    var action = blockAction ? "block" : "unblock";

                    var dataParameter = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeBriteRio.Core.A(DE.Js)),
                        new KeyValuePair<string, string>("recipient_id", userId),
                        new KeyValuePair<string, string>("type", action)
                    });

                    // Success is decided from the JSON body rather than the HTTP status code, so a
                    // non-2xx response with a JSON body still reaches the checks below.
                    var stringResult = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.ApiUrls.BlockUserUrl + Current.AccessToken, dataParameter), 4)).Content.ReadAsStringAsync();

                    var respondObject = JsonConvert.DeserializeObject<BlockUserObject>(stringResult);
                    // A body that deserializes to null, or any Status other than 200, falls
                    // through to the error parse below.
                    if (respondObject != null && respondObject.Status == 200)
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(InitializeBriteRio.Core.BinaryD("No_internet_connection"));

                        return (200, respondObject);
                    }

                    // The same response string is parsed again as ErrorObject, so respond is a
                    // BlockUserObject on 200 but an ErrorObject on 400; callers must check
                    // apiStatus before using it.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(stringResult);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e, "", "", 304);
                    // On this path respond is a plain string, the request-error prefix followed by
                    // the exception message.
                    return (404, Current.ErorrRequestMessage + e.Message);
                }
            }

              
            public static async Task<(int apiStatus, dynamic respond)> UpdateUserDataAsync(Dictionary<string, string> userSettings)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeBriteRio.Core.BinaryD("No_internet_connection"));

                    if (string.IsNullOrEmpty(InitializeBriteRio.Core.Q(DE.Js)))
                        throw new Exception(InitializeBriteRio.Core.BinaryD("Error_Occurred"));

                    // A null dictionary throws here and ends in the 404 result. Each caller entry
                    // becomes one form field, sent in dictionary order.
                    var dataParameter = userSettings.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)).ToList();
                    // user_id is added after the caller's fields, so a caller-supplied user_id is
                    // sent as a second field with the same key rather than replaced.
                    dataParameter.Add(new KeyValuePair<string, string>("user_id", InitializeBriteRio.Core.A(DE.Js)));

                    var content = new FormUrlEncodedContent(dataParameter);

                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.ApiUrls.UpdateUserDataUrl + Current.AccessToken, content), 4)).Content.ReadAsStringAsync();

                    var respondObject = JsonConvert.DeserializeObject<MessageObject>(response);
                    if (respondObject != null && respondObject.Status == 200)
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(InitializeBriteRio.Core.BinaryD("No_internet_connection"));

                        return (200, respondObject);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e, "", "", 346);
                    return (404, Current.ErorrRequestMessage + e.Message);
                }
            }
            #endregion

            //========================================================= User Avatar 
            #region User Avatar

            public static async Task<(int apiStatus, dynamic respond)> UpdateUserAvatarAsync(string filePath)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeBriteRio.Core.BinaryD("No_internet_connection"));

                    if (string.IsNullOrEmpty(InitializeBriteRio.Core.Q(DE.Js)))
                        throw new Exception(InitializeBriteRio.Core.BinaryD("Error_Occurred"));

                    var dataParameter = new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeBriteRio.Core.A(DE.Js)),
                    };

                    // The using declaration keeps the file open until the method returns, which
                    // covers every retry of the send below. A missing file throws and yields the
                    // 404 result.
                    using var fileOpenRead = File.OpenRead(filePath);

                    // Splitting on both separators handles Windows and Unix paths, e.g.
                    // "C:\pics\me.jpg" gives "me.jpg" and "/data/me.png" gives "me.png".
                    var fileName = filePath.Split('\\', '/').Last();
                    // The text after the last dot is the extension passed to the MIME lookup, e.g.
                    // "me.jpg" gives "jpg".
                    var extension = filePath.Split('.').Last();

                    var mimeType = MimeTypeMap.GetMimeType(extension);

                    var content = new StreamContent(fileOpenRead);
                    content.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
                    // The file part is named "avatar" and carries the bare file name, not the full
                    // local path.
                    content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "avatar", FileName = fileName };

                    // A fresh GUID is used as the multipart boundary for each upload.
                    var multiPartContent = new MultipartFormDataContent(Guid.NewGuid().ToString());

                    foreach (var pairs in dataParameter)
                        multiPartContent.Add(new StringContent(pairs.Value), pairs.Key);

                    multiPartContent.Add(content);

                    var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeBriteRio.ApiUrls.UpdateUserDataUrl + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multiPartContent
                    };

                    request.Headers.Add("Accept-Encoding", "gzip");

                    // Copy is called inside the lambda so each attempt sends a new request object,
                    // since HttpClient refuses to send the same HttpRequestMessage twice.
                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4)).Content.ReadAsStringAsync();

                    var respondObject = JsonConvert.DeserializeObject<MessageObject>(response);
                    if (respondObject != null && respondObject.Status == 200)
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(InitializeBriteRio.Core.BinaryD("No_internet_connection"));

                        return (200, respondObject);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e, "", "", 420);
                    return (404, Current.ErorrRequestMessage + e.Message);
                }
            }

            #endregion
        }
    }
}
