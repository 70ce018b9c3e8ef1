/*
 * Sends a message into a page conversation, or deletes that conversation, by posting form data to
 * the API address with Current.AccessToken appended. Both methods first require a network
 * connection and a non-empty value from Core.Q. They then send through
 * HttpClientHelper.ExecuteWithRetryAsync, passing 4 as its retry argument. A reply status of 200
 * yields (200, parsed object), and any other status yields (400, ErrorObject). Any thrown
 * exception, including the two failed checks, is reported through Methods.DisplayReportResultTrack
 * and yields (404, "Error: " plus its message).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.PageChat;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class PageChat
        {
            /// <summary>
            /// pageId, p1 and messageHashId are always sent, as page_id, recipient_id and id. Each
            /// optional parameter defaults to an empty string and is added as a field only when
            /// non-empty, so one call can combine text, a sticker, a gif, a location and a reply
            /// reference.
            /// </summary>
            public static async Task<(int respondCode, object respond)> SendMessageToPageChatAsync(string pageId, string p1, string messageHashId, string text = "", string contact = "", string filePath = "", string imageUrl = "", string stickerId = "", string gifUrl = "", string lat = "", string lng = "", string replyId = "")
            {
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(AppTools.GetResources.Message_No_Internet);
                    // The authentication check runs before any form is built, so an empty value
                    // stops the call here and the catch block turns it into a 404 result.
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception(AppTools.GetResources.Message_Unable_Authenticate);

                    // Each call uses a fresh Guid as the multipart boundary. The using declaration
                    // disposes this content, together with the parts added to it, when the try
                    // block is left.
                    using var content = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        {new StringContent(InitializeWoWonder.Core.A(AppCore.DE.Js)), "user_id"},
                        {new StringContent("send-message-to-page"), "type"},
                        {new StringContent(pageId), "page_id"},
                        {new StringContent(p1), "recipient_id"},
                        {new StringContent(messageHashId), "id"}
                    };


                    if (!string.IsNullOrEmpty(text))
                        content.Add(new StringContent(text), "text");
                    if (!string.IsNullOrEmpty(contact))
                        content.Add(new StringContent(contact), "contact");

                    // imageUrl goes out as a plain text field named media_file, unlike filePath,
                    // which is uploaded as file contents further down.
                    if (!string.IsNullOrEmpty(imageUrl))
                        content.Add(new StringContent(imageUrl), "media_file");

                    if (!string.IsNullOrEmpty(stickerId))
                        content.Add(new StringContent(stickerId), "message_sticker_id");
                    if (!string.IsNullOrEmpty(gifUrl))
                        content.Add(new StringContent(gifUrl), "gif");

                    // Coordinates are sent as a pair or not at all: lat "1.5" with an empty lng
                    // adds neither field.
                    if (!string.IsNullOrEmpty(lat) && !string.IsNullOrEmpty(lng))
                    {
                        content.Add(new StringContent(lat), "lat");
                        content.Add(new StringContent(lng), "lng");
                    }

                    if (!string.IsNullOrEmpty(replyId)) content.Add(new StringContent(replyId), "reply_id");

                    string responseString;

                    // When a filePath is given, the request is built by hand and sent with
                    // SendAsync. If no file exists at that path, the request is still sent, just
                    // without a file part.
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        // The text after the last slash or backslash becomes the upload file name,
                        // and the text after the last dot is the MIME lookup key. For example,
                        // "C:\pics/chat.v2.png" gives the file name "chat.v2.png" and the key
                        // "png".
                        var fileName = filePath.Split('\\', '/').Last();
                        var type = MimeTypeMap.GetMimeType(filePath.Split('.').Last());

                        if (File.Exists(filePath))
                        {
                            var bytes = File.ReadAllBytes(filePath);
                             
                            var streamContent = new StreamContent(File.OpenRead(filePath));
                            streamContent.Headers.ContentType = new MediaTypeHeaderValue(type);
                            streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                            {
                                Name = "file",
                                FileName = fileName
                            };
                            content.Add(streamContent);
                        }

                        var request = new HttpRequestMessage()
                        {
                            RequestUri = new Uri(InitializeWoWonder.APIRequestController.API + Current.AccessToken),
                            Method = HttpMethod.Post,
                            Content = content
                        };
                        request.Headers.Add("Access-Control-Allow-Origin", new[] { "*" });

                        // ExecuteWithRetryAsync invokes this delegate for each attempt, so Copy is
                        // called on request once per attempt instead of request itself being
                        // passed to SendAsync.
                        var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4);
                        responseString = await respond.Content.ReadAsStringAsync();
                    }
                    else
                    {
                        var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.APIRequestController.API + Current.AccessToken, content), 4);
                        responseString = await respond.Content.ReadAsStringAsync();
                    }

                    var data = JsonConvert.DeserializeObject<PageSendMessageObject>(responseString);
                    if (data == null || data.Status != 200)
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        return (400, error);
                    }

                    return (200, data);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// Posts a delete-page-chat request for page pageId and user p1. Unlike sending, it
            /// uses URL-encoded fields, and the same formContent object is handed to PostAsync on
            /// every attempt.
            /// </summary>
            public static async Task<(int respondCode, object respond)> DeletePageChatAsync(string pageId, string p1)
            {
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(AppTools.GetResources.Message_No_Internet);
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception(AppTools.GetResources.Message_Unable_Authenticate);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "delete-page-chat"),
                        new KeyValuePair<string, string>("recipient_id", p1),
                        new KeyValuePair<string, string>("page_id", pageId),
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.APIRequestController.API + Current.AccessToken, formContent), 4);
                    var releases = await respond.Content.ReadAsStringAsync();
                    // Success is read as a MessageObject whose Status must be 200. The raw text
                    // stays in releases so it can be parsed again as an ErrorObject.
                    var data = JsonConvert.DeserializeObject<MessageObject>(releases);
                    if (data == null || data.Status != 200)
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(releases);
                        return (400, error);
                    }

                    return (200, data);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error: " + e.Message);
                }
            }
        }
    }
}
