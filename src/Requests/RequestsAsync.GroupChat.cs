/*
 * Creates a group chat by sending a multipart POST that carries a group name, user ids and an
 * avatar file. After the same initialization and Core.Q(AppCore.DE.Js) checks as the other
 * requests, text fields are added as string parts and the opened file is added as a "file" part
 * with a MIME type taken from its extension. The request goes to the group chat URL with
 * Current.AccessToken appended and is retried through ExecuteWithRetryAsync. The result is (200,
 * CreateGroupChatObject) on a parsed Status of 200, (400, ErrorObject) otherwise, and (404,
 * message) on any exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.GroupChat;
using GaldaLia.Requests.RestApiHelpers;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class GroupChat
        {
            //============= New Group Chat ==============
            public static async Task<(int respondCode, object respond)> CreateGroupChatAsync(string groupName, string userIds, string avatarPath)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception("RequestsMode not " + WsRequestType.Path);
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception("AccessToken is not valid");
                      
                    // Each tuple is used as (form field name, value), whatever the element names
                    // say.
                    var parameters = new (string Locale, string Text)[]
                    {
                        ( "server_key", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        ("type", "create"),
                        ("group_name", groupName),
                        ("user_ids", userIds),
                    };

                    using FileStream filen = File.OpenRead(avatarPath);
                    // Splitting on both slash kinds keeps only the last path segment, so
                    // "C:\pics/me.png" is sent as "me.png".
                    string filenameToSend = avatarPath.Split('\\', '/').Last();
                    // The text after the last '.' picks the MIME type, "png" for "me.png"; if the
                    // path has no '.', the whole path is passed instead.
                    string type = MimeTypeMap.GetMimeType(avatarPath.Split('.').Last());

                    // The FileStream is disposed only when the method exits, so it stays open
                    // through every retry and the reading of the response.
                    StreamContent file = new StreamContent(filen);
                    file.Headers.ContentType = new MediaTypeHeaderValue(type);
                    file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "file",
                        FileName = filenameToSend
                    };

                    // Each call uses a new GUID as the multipart boundary.
                    MultipartFormDataContent multiPartContent = new MultipartFormDataContent(Guid.NewGuid().ToString());

                    // Add string/text content
                    foreach (var (locale, text) in parameters)
                        multiPartContent.Add(new StringContent(text), locale);

                    //add file content
                    multiPartContent.Add(file);

                    //send Data
                    HttpRequestMessage requestMsg = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeWoWonder.Urls.GroupChat + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multiPartContent
                    };
                    requestMsg.Headers.Add("user-agent", new[] { "WoWonder_Android" });

                    // An HttpRequestMessage cannot be sent twice by HttpClient, so each attempt
                    // sends requestMsg.Copy() instead of the original.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(requestMsg.Copy()), 4);
                    string json = await response.Content.ReadAsStringAsync();
                    var respond = Newtonsoft.Json.JsonConvert.DeserializeObject<CreateGroupChatObject>(json);
                    // A body that parses to null or has a Status other than 200 falls through to
                    // the error parse below.
                    if (respond != null && respond.Status == 200)
                    {
                        return (200, respond);
                    }

                    var errors = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(json);
                    return (400, errors);
                }
                catch (Exception e)
                {
                    // Any failure, including a missing avatar file, is reported and returned as a
                    // 404 tuple instead of being rethrown.
                    Methods.DisplayReportResult(e, "GroupChat", "CreateGroupChatAsync", 95);
                    return (404, "Error, " + e.Message);
                }
            }
        }
    }
}
