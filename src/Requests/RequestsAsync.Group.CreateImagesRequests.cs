/*
 * Wraps four group operations of the server's API as async calls that each return a status code
 * paired with a response object. Each method checks for a network connection and a stored access
 * token, builds either a multipart upload (avatar and cover images) or a URL-encoded form (group
 * creation and join-request answers), and posts it through the shared HttpClientHelper with a
 * retry count of 4. The body is parsed first as the success type and then, if its Status is not
 * 200, as an ErrorObject. Every failure that throws, including the two up-front checks, is logged
 * and returned as 404 with the message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using InitializeWoWonder;
using InitializeWoWonder.Helpers.Utils;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Group;

namespace GaldaLia.Requests
{

    public static partial class RequestsAsync
    {
        public static partial class Group
        {
            /// <summary>
            /// Uploads the file at filePath as the group's avatar. It returns (200, MessageObject)
            /// on a server Status of 200, (400, ErrorObject) for any other parsed reply, and (404,
            /// "Error : ...") when anything throws; the 404 is set here and is not an HTTP status.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> UpdateGroupAvatarAsync(string groupId, string filePath)
            {
                try
                {
                    // Both checks throw so that the catch block below turns them into the same 404
                    // result as other failures, with a localized message.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.WoWonder.GetTheLanguageFromJson("ConnectionRequestFailed"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.WoWonder.GetTheLanguageFromJson("SessionIsNotAvailable"));

                    // The pairs are stored in an array and read back by key when the multipart
                    // body is built, so the form field names come from the keys here.
                    var dictionary = new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("group_id", groupId),
                    };
                    // The using declaration keeps the file open until the method returns, so the
                    // stream stays readable through every send attempt. A missing or unreadable
                    // file throws here and ends as a 404 result.
                    using var stream = File.OpenRead(filePath);
                    // Takes the text after the last slash or backslash as the upload name, so
                    // "C:\pics\me.jpg" gives "me.jpg".
                    var file = filePath.Split('\\', '/').Last();
                    // The extension is whatever follows the last dot in the whole path, "jpg" in
                    // that example. A path with no dot passes the entire path to the MIME lookup.
                    var fileMime = MimeTypeMap.GetMimeType(filePath.Split('.').Last());
                    var streamContent = new StreamContent(stream);
                    streamContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(fileMime);
                    // The part name "avatar" is the field the server reads the image from; the
                    // cover upload uses "cover" instead.
                    streamContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "avatar", FileName = file };
                    // A new GUID is used as the boundary on each call, so the separator cannot
                    // clash with text in the fields.
                    var multipartFormDataContent = new MultipartFormDataContent(Guid.NewGuid().ToString())
                {
                    // Send Text data
                    { new StringContent(dictionary.FirstOrDefault(a => a.Key == "access_token").Value), dictionary.FirstOrDefault(a => a.Key == "access_token").Key },
                    { new StringContent(dictionary.FirstOrDefault(a => a.Key == "group_id").Value), dictionary.FirstOrDefault(a => a.Key == "group_id").Key },
                    { streamContent }
                };
                    // The access token goes in the query string as well as in the form body,
                    // appended directly after the endpoint path.
                    var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(WoWonderTools.GetMainApiDomain() + ApiEndPoints.UpdateGroupAvatar + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multipartFormDataContent
                    };
                    // The app's current version is sent as the User-Agent value.
                    request.Headers.Add("User-Agent", new[] { WoWonderTools.GetAppCurrentVersion() });

                    // Each attempt sends request.Copy() rather than request itself, because an
                    // HttpRequestMessage cannot be sent more than once. The body of the final
                    // response is then read as a string.
                    var respond = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4)).Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<MessageObject>(respond);
                    // A reply counts as success only when it parses and its own Status field is
                    // 200, whatever the HTTP status code was.
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    // Any other reply is parsed again as an error object and returned with 400.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);

                }
                catch (Exception e)
                {
                    // Logging happens before the message is returned, so callers get only the text
                    // and not the exception.
                    Exception_Logger.Show_CatchEx(e);
                    return (404, "Error : " + e.Message);
                }
            }

            /// <summary>
            /// Uploads the file at filePath as the group's cover image, with the same checks,
            /// retries and result codes as the avatar upload.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> UpdateGroupCoverAsync(string groupId, string filePath)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.WoWonder.GetTheLanguageFromJson("ConnectionRequestFailed"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.WoWonder.GetTheLanguageFromJson("SessionIsNotAvailable"));

                    var dictionary = new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("group_id", groupId),
                    };
					
					// The file name and extension are derived as in the avatar upload, and the
					// stream stays open until the method returns.
					using var stream = File.OpenRead(filePath);
			        var file = filePath.Split('\\', '/').Last();
			        var fileMime = MimeTypeMap.GetMimeType(filePath.Split('.').Last());
			        var streamContent = new StreamContent(stream);
			        streamContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(fileMime);
			        // The image is sent under the form field "cover".
			        streamContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "cover", FileName = file };
			        var multipartFormDataContent = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        // Send Text data
                        { new StringContent(dictionary.FirstOrDefault(a => a.Key == "access_token").Value), dictionary.FirstOrDefault(a => a.Key == "access_token").Key },
                        { new StringContent(dictionary.FirstOrDefault(a => a.Key == "group_id").Value), dictionary.FirstOrDefault(a => a.Key == "group_id").Key },
                        { streamContent
                        }
                    };
                    var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(WoWonderTools.GetMainApiDomain() + ApiEndPoints.UpdateGroupCover + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multipartFormDataContent
                    };
                    request.Headers.Add("User-Agent", new[] { WoWonderTools.GetAppCurrentVersion() });

                    // Each attempt sends a copy of the request, as in the avatar upload.
                    var respond = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4)).Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Exception_Logger.Show_CatchEx(e);
                    return (404, "Error : " + e.Message);
                }
            }
            /// <summary>
            /// Creates a group from the given name, title, description, category and privacy
            /// values. On success it returns the parsed CreateGroupObject with 200, and the result
            /// codes otherwise match the uploads.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> CreateGroupAsync(string groupName, string groupTitle, string about, string category, string privacy)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.WoWonder.GetTheLanguageFromJson("ConnectionRequestFailed"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.WoWonder.GetTheLanguageFromJson("SessionIsNotAvailable"));
                     
                    // POST
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("group_name", groupName),
                        new KeyValuePair<string, string>("group_title", groupTitle),
                        new KeyValuePair<string, string>("about", about),
                        new KeyValuePair<string, string>("category", category),
                        new KeyValuePair<string, string>("privacy", privacy),
                    });

                    // The same formContent instance is passed to every attempt the retry helper
                    // makes, and the token is added to the URL as well as the form.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WoWonderTools.GetMainApiDomain() + ApiEndPoints.CreateGroup + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();
                    // Success is judged by the Status field of the parsed CreateGroupObject.
                    var data = JsonConvert.DeserializeObject<CreateGroupObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Exception_Logger.Show_CatchEx(e);
                    return (404, "Error : " + e.Message);
                }
            }

            /// <summary>
            /// Answers a user's request to join a group. A requestAction of true sends type
            /// "accept" and false sends "decline", and a successful reply is parsed as
            /// GetGroupJoinRequestsObject.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> JoinRequestActionAsync(string groupId ,string userId, bool requestAction)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.WoWonder.GetTheLanguageFromJson("ConnectionRequestFailed"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.WoWonder.GetTheLanguageFromJson("SessionIsNotAvailable"));

                    // POST
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("group_id", groupId),
                        new KeyValuePair<string, string>("user_id", userId),
                        requestAction ? new KeyValuePair<string, string>("type", "accept") : new KeyValuePair<string, string>("type", "decline")
                    });

                    // The form is built once and reused for each attempt, as in CreateGroupAsync.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WoWonderTools.GetMainApiDomain() + ApiEndPoints.JoinRequestAction + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();
                    // A reply whose Status is not 200 falls through to the error object with 400.
                    var data = JsonConvert.DeserializeObject<GetGroupJoinRequestsObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // Network, session, HTTP and JSON failures all end here as 404.
                    Exception_Logger.Show_CatchEx(e);
                    return (404, "Error : " + e.Message);
                }
            }
        }
    }
}
