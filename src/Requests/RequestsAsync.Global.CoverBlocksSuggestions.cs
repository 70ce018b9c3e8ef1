/*
 * Wraps four authenticated server calls for the signed-in session: uploading a cover image as
 * multipart form data, and posting form-encoded requests for the blocked-user list, user
 * suggestions and a profile's community data. Each method first requires Methods.State to be
 * initialized and Current.AccessToken to be set. It then sends Current.UserId, appends the token
 * to the endpoint URL, and sends through the shared HttpClientHelper client with a retry count of
 * 4. Replies are parsed with Json.NET into a code/payload tuple: 200 with the typed result, 400
 * with an ErrorObject, or 404 with a message after any exception.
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
using GaldaLia.Classes.Group;
using GaldaLia.Classes.User;
using Exception = System.Exception;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            /// <summary>
            /// Returns (200, MessageObject) when the reply's Status is 200, (400, ErrorObject) for
            /// any other parseable reply, and (404, message string) when a guard, file read, send
            /// or parse throws; callers must check the code before casting the object.
            /// </summary>
            public static async Task<(int respondCode, Object respond)> UpdateUserCoverAsync(string filePath)
            {
                try
                {
                    // Both guards throw into the catch below, so an uninitialized state or a
                    // missing token yields the 404 tuple rather than an exception reaching the
                    // caller.
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("This method is disabled"));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("You are not logged in, please login first"));

                    KeyValuePair<string, string>[] formList =
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId)
                    };
                     

                    // The file stream backs the multipart body, so it must stay open until the
                    // request completes; the using declaration closes it only when the method
                    // returns or the catch finishes.
                    using var fileStreamImage = File.OpenRead(filePath);
                    // Name and type come only from the path text: for "C:\\pics\\cover.jpg" the
                    // file name is "cover.jpg" and the lookup receives "jpg"; a path with no dot
                    // passes the whole path string as the extension.
                    var nameFile = filePath.Split('\\', '/').Last();
                    var mimeType = MimeTypeMap.GetMimeType(filePath.Split('.').Last());

                    var stream = new StreamContent(fileStreamImage);
                    stream.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
                    stream.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "name", FileName = nameFile };

                    // A fresh GUID is used as the multipart boundary, which makes it unlikely to
                    // appear inside the user_id field or the image bytes.
                    var formContent = new MultipartFormDataContent(Guid.NewGuid().ToString());
                    foreach (var stringList in formList)
                        formContent.Add(new StringContent(stringList.Value), stringList.Key);
                    formContent.Add(stream);

                    var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeWoWonder.WowonderAPI.UploadToServerApi + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = formContent
                    };
                    request.Headers.Add("accept", new[] {"application/json"});
                     
                    // A copy of the request is handed to each attempt because HttpClient refuses
                    // to send the same HttpRequestMessage twice.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4);
                    // The body is read whatever the HTTP status, so success or failure is judged
                    // by the Status field in the JSON rather than by the HTTP code.
                    var respond = await response.Content.ReadAsStringAsync();

                    // A body that is not valid JSON makes the deserializer throw and the catch
                    // return 404; a null result or a Status other than 200 falls through to the
                    // error parse.
                    MessageObject resultObject = JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (resultObject != null && resultObject.Status == 200)
                    {
                        // The state is checked again after the network round trip, so if it is no
                        // longer initialized the successful reply is discarded and the catch
                        // returns 404.
                        if (Methods.State.IsInitialized == false)
                            throw new Exception(InitializeWoWonder.Tools.BinaryD("This method is disabled"));
                        return (200, resultObject);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // The exception is reported together with the method's signature text before
                    // it is turned into the 404 tuple, so callers never receive the exception
                    // itself.
                    Methods.DisplayReportResultTrack(e, "System.ValueTuple<int,object> UpdateUserCoverAsync(string filePath)", e.Message, 491);
                    return (404, "Can't to upload " + e.Message);
                }
            }

            //========================== >> User Settings << ==========================
            public static async Task<(int respondCode, Object respond)> GetBlockedUsersAsync()
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("This method is disabled"));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("You are not logged in, please login first"));

                    // The body carries only the current user id; the access token is appended to
                    // the endpoint URL instead of being sent as a form field.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId)
                    });
                    // PostAsync takes the URL and content directly, so the same content object is
                    // passed to every attempt made by the retry helper.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WowonderAPI.BlockedUsersApi + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // A Status of 200 returns the typed list object; any other reply is re-parsed
                    // as an ErrorObject from the same response text.
                    var resultObject = JsonConvert.DeserializeObject<GetBlockedUsersObject>(respond);
                    if (resultObject != null && resultObject.Status == 200)
                    {
                        if (Methods.State.IsInitialized == false)
                            throw new Exception(InitializeWoWonder.Tools.BinaryD("This method is disabled"));
                        return (200, resultObject);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);

                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "System.ValueTuple<int,object> GetBlockedUsersAsync()", e.Message, 535);
                    return (404, "Can't connect to server " + e.Message);
                }
            }


            //========================= >> Suggestion User <<  ========================
            public static async Task<(int respondCode, Object respond)> GetUserSuggestionsAsync(string contacts = "")
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("This method is disabled"));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("You are not logged in, please login first"));

                    // With the default argument the contacts field is still sent, encoded as an
                    // empty value ("contacts=").
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("contacts", contacts),
                    });
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WowonderAPI.GetSuggestionApi + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var resultObject = JsonConvert.DeserializeObject<GetUserSuggestionsObject>(respond);
                    // A Status of 200 is returned at once, without the second initialization check
                    // that follows the await in the other methods here.
                    if (resultObject != null && resultObject.Status == 200)
                    {
                        return (200, resultObject);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // Every failure, including the two guards and JSON parse errors, is reported
                    // and returned as 404 with the "Can't connect to server" prefix.
                    Methods.DisplayReportResultTrack(e, "System.ValueTuple<int,object> GetUserSuggestionsAsync(string contacts = \"\")", e.Message, 578);
                    return (404, "Can't connect to server " + e.Message);
                }
            }


            //========================= >> Community << ========================
             
            public static async Task<(int respondCode, Object respond)> GetCommunityAsync(string userId, string fetch = "pages,groups,liked_pages")
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("This method is disabled"));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("You are not logged in, please login first"));

                    // The userId argument is sent as profile_id alongside the signed-in user's own
                    // id; fetch is a comma-separated list, by default "pages,groups,liked_pages",
                    // passed through unchanged.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("profile_id", userId),
                        new KeyValuePair<string, string>("fetch", fetch),
                    });
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WowonderAPI.GetCommunityApi + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var resultObject = JsonConvert.DeserializeObject<GetCommunityObject>(respond);
                    if (resultObject != null && resultObject.Status == 200)
                    {
                        // As in the other methods, a state that is no longer initialized after the
                        // reply arrives converts a successful result into the 404 path.
                        if (Methods.State.IsInitialized == false)
                            throw new Exception(InitializeWoWonder.Tools.BinaryD("This method is disabled"));
                        return (200, resultObject);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // Guard failures, send errors and parse errors all arrive here and are
                    // returned as 404 with the exception message appended.
                    Methods.DisplayReportResultTrack(e, "System.ValueTuple<int,object> GetCommunityAsync(string userId, string fetch = \"pages,groups,liked_pages\")", e.Message, 626);
                    return (404, "Can't connect to server " + e.Message);
                }
            }
        }
    }
}
