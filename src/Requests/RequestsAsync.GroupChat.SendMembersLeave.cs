/*
 * Wraps four group-chat calls to the remote API: sending a message with an optional attachment,
 * adding or removing members, leaving a group and deleting one. Each method first checks that
 * initialization has run and that an access token exists. It then builds a form with the current
 * user id, a request type and the group id, and posts it through the shared retrying HTTP helper
 * to the service URL with the token appended. The JSON reply is parsed into a typed result: a
 * Status of 200 yields (200, result), and otherwise the same body is parsed as an ErrorObject and
 * returned with 400. Any exception, including a failed precondition check, is reported and
 * returned as (404, message text).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.GroupChat;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class GroupChat
        {
            //========================================================= SEND MESSAGE TO GROUP CHAT ===========================================================
            public static async Task<(int apiStatus, object respond)> Send_MessageToGroupChatAsync(string groupId, string messageHashId, string text = "", string contact = "", string filePath = "", string imageUrl = "", string stickerId = "", string gifUrl = "", string lat = "", string lng = "", string replyId = "")
            {
                // The try also covers both precondition checks, so callers never see an exception
                // from this method; they get the 404 tuple instead.
                try
                {
                    // This guard runs before any form is built; when the state is not initialized,
                    // the thrown exception goes straight to the catch below.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.DServer.BinaryD("API Request Not allowed in this app without [Update-Server]"));

                    // The token is appended to the URL later, so an empty one stops the call here
                    // instead of posting to the bare service URL.
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.DServer.BinaryD("Code is Empty"));

                    //Sent data by MultipartFormDataContent
                    using var formContent = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        { new StringContent(Current.UserId), "user_id" },
                        { new StringContent("send_group_chat_message"), "type"},
                        { new StringContent(groupId), "group_id"},
                        { new StringContent(messageHashId), "message_hash_id"},
                    };

                    // Optional fields are added only when non-empty, so an empty default leaves
                    // that key out of the form rather than sending a blank value.
                    if (!string.IsNullOrEmpty(text))
                        formContent.Add(new StringContent(text), "text");

                    if (!string.IsNullOrEmpty(contact))
                        formContent.Add(new StringContent(contact), "contact");

                    if (!string.IsNullOrEmpty(imageUrl))
                        formContent.Add(new StringContent(imageUrl), "image_url");

                    if (!string.IsNullOrEmpty(stickerId))
                        formContent.Add(new StringContent(stickerId), "sticker_id");

                    if (!string.IsNullOrEmpty(gifUrl))
                        formContent.Add(new StringContent(gifUrl), "gif_url");

                    // Coordinates are sent only as a pair; if either lat or lng is empty, neither
                    // is added.
                    if (!string.IsNullOrEmpty(lat) && !string.IsNullOrEmpty(lng))
                    {
                        formContent.Add(new StringContent(lat), "lat");
                        formContent.Add(new StringContent(lng), "lng");
                    }

                    if (!string.IsNullOrEmpty(replyId))
                        formContent.Add(new StringContent(replyId), "reply_id");

                    //------------------- 1 Step Sent Data to api without File ------------------------
                    if (string.IsNullOrEmpty(filePath))
                    {
                        // On the text-only path the form is posted as is, and the helper is given
                        // a retry argument of 4.
                        var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Settings.ApiServiceUrl + Current.AccessToken, formContent), 4);

                        var responseString = await response.Content.ReadAsStringAsync();

                        // Success is decided by the Status field inside the JSON body, not by the
                        // HTTP status code of the response.
                        var data = JsonConvert.DeserializeObject<GroupSendMessageObject>(responseString);
                        if (data != null && data.Status == 200)
                        {
                            return (200, data);
                        }

                        // Any body that does not parse to a Status of 200 is read again as an
                        // error object; the returned error is null when the body is empty.
                        var dataError = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        return (400, dataError);
                    }

                    //------------------- 2 Step Sent Data to api With File-------------------

                    //get file name
                    var fileName = filePath.Split('\\', '/').Last();
                    // The extension is whatever follows the last dot of the whole path. For
                    // example, "C:\pics\a.b.jpg" gives the fileName "a.b.jpg" and the extension
                    // "jpg". A path with no dot yields the entire path, which is then handed to
                    // the MIME lookup.
                    var file = filePath.Split('.').Last();
                    string imageType = MimeTypeMap.GetMimeType(file);

                    //get file data
                    if (System.IO.File.Exists(filePath))
                    {
                        var bytes = System.IO.File.ReadAllBytes(filePath);
                        // The file is streamed under the form field name "file", with its original
                        // file name and a content type looked up from the extension.
                        HttpContent fileStreamContent = new StreamContent(System.IO.File.OpenRead(filePath));
                        fileStreamContent.Headers.ContentType = new MediaTypeHeaderValue(imageType);
                        fileStreamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                        {
                            Name = "file",
                            FileName = fileName
                        };

                        // If the path does not exist, nothing is attached, and the request below
                        // is still sent with only the text fields.
                        formContent.Add(fileStreamContent);
                    }

                    // The file path builds an explicit request message instead of calling
                    // PostAsync, so that a header can be set on it.
                    var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeWoWonder.Settings.ApiServiceUrl + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = formContent,
                    };
                    // The verb on the wire stays POST; this header asks the server to treat the
                    // request as PUT.
                    request.Headers.Add("X-HTTP-Method-Override", "PUT");

                    // The lambda calls Copy on every attempt because HttpClient refuses to send
                    // the same HttpRequestMessage instance more than once.
                    var response1 = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4);
                    var responseString1 = await response1.Content.ReadAsStringAsync();

                    var data1 = JsonConvert.DeserializeObject<GroupSendMessageObject>(responseString1);
                    if (data1 is {Status: 200})
                    {
                        return (200, data1);
                    }

                    var dataError1 = JsonConvert.DeserializeObject<ErrorObject>(responseString1);
                    return (400, dataError1);
                }
                catch (Exception e)
                {
                    // The method name and the API class name are passed to the shared reporter
                    // before the 404 tuple is built; 404 here marks a local exception, not an HTTP
                    // reply.
                    Methods.DisplayReportResultTrack(e, nameof(Send_MessageToGroupChatAsync), nameof(InitializeWoWonder.WoWonderAPIRequest));
                    return (404, "Error: " + e.Message);
                }
            }

            //========================================================= ADD OR REMOVE USER TO GROUP ===========================================================
            public static async Task<(int apiStatus, object respond)> AddOrRemoveUserToGroupAsync(string groupId, string parts, string type)
            {
                // Uses the same precondition and result pattern as the message sender, but with a
                // URL-encoded form instead of multipart.
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.DServer.BinaryD("API Request Not allowed in this app without [Update-Server]"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.DServer.BinaryD("Code is Empty"));

                    // type and parts are forwarded exactly as given, so the caller decides whether
                    // members are added or removed and formats the member list.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("group_id", groupId),
                        new KeyValuePair<string, string>("parts", parts),
                    });

                    // The form is posted to the same token-suffixed URL as the other calls, with a
                    // retry argument of 4.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Settings.ApiServiceUrl + Current.AccessToken, formContent), 4);

                    var responseString = await response.Content.ReadAsStringAsync();

                    // A reply whose Status is anything but 200 falls through to error parsing, so
                    // a 200 result always carries the parsed member-change object.
                    var data = JsonConvert.DeserializeObject<AddOrRemoveUserToGroupObject>(responseString);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    // Exceptions from the network, from parsing or from the guards all end here
                    // and produce (404, "Error: " plus the message).
                    Methods.DisplayReportResultTrack(e, nameof(AddOrRemoveUserToGroupAsync), nameof(InitializeWoWonder.WoWonderAPIRequest));
                    return (404, "Error: " + e.Message);
                }
            }

            //========================================================= EXIT GROUP CHAT ===========================================================
            public static async Task<(int apiStatus, object respond)> ExitGroupChatAsync(string groupId)
            {
                // Takes only the group id; the request type is fixed, so no caller input decides
                // the operation.
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.DServer.BinaryD("API Request Not allowed in this app without [Update-Server]"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.DServer.BinaryD("Code is Empty"));

                    // The form has three fields only: the current user, the fixed exit type and
                    // the group.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("type", "exit_group_chat"),
                        new KeyValuePair<string, string>("group_id", groupId),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Settings.ApiServiceUrl + Current.AccessToken, formContent), 4);

                    var responseString = await response.Content.ReadAsStringAsync();

                    // The reply is parsed with the same result type as the member add/remove call;
                    // the pattern match is equivalent to the null and Status checks used
                    // elsewhere.
                    var data = JsonConvert.DeserializeObject<AddOrRemoveUserToGroupObject>(responseString);
                    if (data is {Status: 200})
                    {
                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    // Failures are reported under this method's name, so they can be told apart
                    // from the other group-chat calls.
                    Methods.DisplayReportResultTrack(e, nameof(ExitGroupChatAsync), nameof(InitializeWoWonder.WoWonderAPIRequest));
                    return (404, "Error: " + e.Message);
                }
            }

            //========================================================= DELETE GROUP CHAT ===========================================================
            public static async Task<(int apiStatus, object respond)> DeleteGroupChatAsync(string groupId)
            {
                // Has the same shape as leaving a group and differs only in the fixed type value
                // sent.
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.DServer.BinaryD("API Request Not allowed in this app without [Update-Server]"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.DServer.BinaryD("Code is Empty"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("type", "delete_group_chat"),
                        new KeyValuePair<string, string>("group_id", groupId),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Settings.ApiServiceUrl + Current.AccessToken, formContent), 4);

                    var responseString = await response.Content.ReadAsStringAsync();

                    // A successful delete returns the same result type as add/remove and exit, so
                    // callers can cast the respond object the same way for all three.
                    var data = JsonConvert.DeserializeObject<AddOrRemoveUserToGroupObject>(responseString);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    // As in the other methods, the returned 404 carries the exception message,
                    // never a parsed server error.
                    Methods.DisplayReportResultTrack(e, nameof(DeleteGroupChatAsync), nameof(InitializeWoWonder.WoWonderAPIRequest));
                    return (404, "Error: " + e.Message);
                }
            }
        }
    }
}
