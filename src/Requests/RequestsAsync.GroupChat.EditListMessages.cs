/*
 * Sends group-chat requests to the API v1 endpoint (edit a group, list groups, fetch a page of
 * messages, fetch one message) and turns each reply into an (apiStatus, respond) tuple. Each
 * method checks that the network is connected and an access token is set, and builds form fields
 * that include a "type" value. It posts them through HttpClientHelper.ExecuteWithRetryAsync with a
 * second argument of 4, then reads the JSON body. A reply whose status is 200 returns 200 with a
 * typed object, any other reply returns 400 with an ErrorObject, and a thrown exception returns
 * 404 with a message string. Current.AccessToken is sent both as a form field and appended to the
 * URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using GaldaLia.Classes.GroupChat;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class GroupChat
        {
            public static async Task<(int apiStatus, dynamic respond)> EditGroupChatAsync(string chatId, string groupName, string avatarPath)
            {
                try
                {
                    // These throws land in the catch at the end, so being offline or having no
                    // token gives the caller (404, message) rather than an exception.
                    if (!Methods.Network.IsConnected) throw new Exception(Client.ExceptionsText.NoConnection);
                    if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(Client.ExceptionsText.EmptyAccessToken);
                     
                    
                    // Only the multipart branch reads this array; the else branch builds the same
                    // four fields again as its own FormUrlEncodedContent.
                    var dictionary = new KeyValuePair<string, string>[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "edit"),
                        new KeyValuePair<string, string>("group_name", groupName),
                        new KeyValuePair<string, string>("group_id", chatId)
                    };

                    // An avatar path selects a multipart upload with a file part; a null or empty
                    // path sends the group name and id as URL-encoded fields only.
                    if (!string.IsNullOrEmpty(avatarPath))
                    {
                        // The using declaration keeps the file stream open until this block ends,
                        // which is after the request has been sent and its body read.
                        using var stream = File.OpenRead(avatarPath);
                        // The name after the last slash or backslash is used; for example
                        // "C:\pics/a.png" gives "a.png".
                        var fileName = avatarPath.Split('\\', '/').Last();
                        // The text after the last dot picks the MIME type; for example "photo.jpg"
                        // gives "jpg", and a path with no dot passes the whole path.
                        var contentType = MimeTypeMap.GetMimeType(avatarPath.Split('.').Last());

                        var streamContent = new StreamContent(stream);
                        streamContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
                        streamContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data")
                        {
                            Name = "avatar",
                            FileName = fileName
                        };

                        // A random GUID string is used as the multipart boundary.
                        var formData = new MultipartFormDataContent(Guid.NewGuid().ToString());
                        foreach (var (key, value) in dictionary)
                        {
                            // Each text field becomes its own form-data part, named by its key.
                            formData.Add(new StringContent(value), key);
                        }
                        // The file part is added after the text fields; its form name "avatar"
                        // comes from the content disposition set above.
                        formData.Add(streamContent);

                        //final request
                        var request = new HttpRequestMessage
                        {
                            RequestUri = new Uri(WoWonderTools.GetApiV1() + Current.AccessToken),
                            Method = HttpMethod.Post,
                            Content = formData
                        };
                        // The request carries X-Requested-With: XMLHttpRequest, which the
                        // URL-encoded branch below does not send.
                        request.Headers.Add("X-Requested-With", new[] { "XMLHttpRequest" });
                        // The lambda sends request.Copy() rather than request, because an
                        // HttpRequestMessage cannot be sent more than once. The first await gives
                        // the response from the retry helper, and the second reads its body as a
                        // string.
                        var respond = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4)).Content.ReadAsStringAsync();
                        // Success depends on the Status field in the JSON body, not on the HTTP
                        // status code.
                        var data = JsonConvert.DeserializeObject<CreateGroupChatObject>(respond);
                        if (data != null && data.Status == 200)
                        {
                            return (200, data);
                        }
                        // A missing body or a status other than 200 is parsed as an ErrorObject
                        // and reported as 400, whatever HTTP code came back.
                        var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        return (400, error);
                    }
                    else
                    {
                        var updateProfileEngine = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("access_token", Current.AccessToken),
                            new KeyValuePair<string, string>("type", "edit"),
                            new KeyValuePair<string, string>("group_name", groupName),
                            new KeyValuePair<string, string>("group_id", chatId)
                        });

                        // The same retry call as in the multipart branch, but it posts the
                        // URL-encoded content directly without a copied request.
                        var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiV1() + Current.AccessToken, updateProfileEngine), 4)).Content.ReadAsStringAsync();
                        var data = JsonConvert.DeserializeObject<CreateGroupChatObject>(response);
                        if (data != null && data.Status == 200)
                        {
                            return (200, data);
                        }
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        return (400, error);
                    }
                }
                catch (Exception exception)
                {
                    // The exception is passed to DisplayReportResultTrack before the error text is
                    // built.
                    Methods.DisplayReportResultTrack(exception);
                    // 404 here marks a local failure or exception, not an HTTP 404; respond is a
                    // string made from ErrorText and the exception message.
                    return (404, Client.ErrorText + exception.Message);
                }
            }
            /// <summary>
            /// Limit and offset are sent as the caller's strings, without parsing or range checks.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> GetGroupChatListAsync(string limit, string offset)
            {
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(Client.ExceptionsText.NoConnection);
                    if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(Client.ExceptionsText.EmptyAccessToken);

                    var postData = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "get_list"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // Sends type "get_list" to the same endpoint as the edit request; only the
                    // form fields differ.
                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiV1() + Current.AccessToken, postData), 4)).Content.ReadAsStringAsync();
                    // On success the reply is returned as a GroupListObject under the same Status
                    // == 200 rule.
                    var data = JsonConvert.DeserializeObject<GroupListObject>(response);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }
                    var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, error);
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, Client.ErrorText + exception.Message);
                }
            }
             
            /// <summary>
            /// By default both message ids are "0" and the limit is "35"; the caller passes a
            /// non-zero before or after id to page relative to a message.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> FetchGroupChatMessagesAsync(string groupId, string beforeMessageId = "0", string afterMessageId = "0", string limit = "35")
            {
                // The response is declared outside the try block but is only used inside it.
                HttpResponseMessage response;
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(Client.ExceptionsText.NoConnection);
                    if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(Client.ExceptionsText.EmptyAccessToken);
                    var updateProfileEngine = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "get_messages"),
                        new KeyValuePair<string, string>("group_id", groupId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("before_message_id", beforeMessageId),
                        new KeyValuePair<string, string>("after_message_id", afterMessageId),
                    });

                    // Unlike the other methods, this keeps the HttpResponseMessage itself instead
                    // of reading the body here.
                    response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiV1() + Current.AccessToken, updateProfileEngine), 4);
                    // A local copy is taken so the lambda below captures a variable that is
                    // assigned once.
                    var httpResponse = response;
                    // Reading and parsing the body is left to ReadGroupMessagesAsync, run on the
                    // thread pool, and its tuple is returned as it stands. Only exceptions from
                    // ReadGroupMessagesAsync that reach this await are turned into 404 by the
                    // catch.
                    return await Task.Run(() => HttpClientHelper.ReadGroupMessagesAsync(httpResponse));
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, Client.ErrorText + exception.Message);
                }
            }
             
            public static async Task<(int apiStatus, dynamic respond)> FetchMessagesByIdAsync(string groupId, string messageId)
            {
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(Client.ExceptionsText.NoConnection);
                    if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(Client.ExceptionsText.EmptyAccessToken);

                    // Sends type "get_message" with the group id and a single message id.
                    var postData = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "get_message"),
                        new KeyValuePair<string, string>("group_id", groupId),
                        new KeyValuePair<string, string>("message_id", messageId),
                    });

                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WoWonderTools.GetApiV1() + Current.AccessToken, postData), 4)).Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<GroupMessagesByIdObject>(response);
                    // This reply type is checked through ApiStatus, while the other methods check
                    // Status.
                    if (data != null && data.ApiStatus == 200)
                    {
                        return (200, data);
                    }
                    var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                    // As elsewhere, any reply other than 200 is parsed as an ErrorObject and
                    // returned as 400.
                    return (400, error);
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, Client.ErrorText + exception.Message);
                }
            }

        }
    }
}
