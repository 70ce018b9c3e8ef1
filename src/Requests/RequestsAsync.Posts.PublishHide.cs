/*
 * Sends new posts and hide-post requests to the server's posts endpoints and turns each reply into
 * a status code paired with an object. Both methods first check that the app state is initialized
 * and that a stored credential value is present, and throw otherwise. Any exception, including one
 * thrown while building the request, is logged through Methods.DisplayReportResultTrack and
 * returned as code 404 with its message. PostAsync builds a multipart form from text, optional
 * fields, poll options, a page, group, event or timeline target and attachments, while
 * HidePostAsync sends a url-encoded form with the post id. Both send through
 * HttpClientHelper.ExecuteWithRetryAsync with a count of 4 and append Current.AccessToken to the
 * endpoint URL.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using AppCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Posts
        {
            /// <summary>
            /// Returns 200 with the parsed AddPostObject on success, 201 with "Pending approval"
            /// when a gif was uploaded and api_status is 200, 400 with an ErrorObject for any other
            /// reply, and 404 with the exception message on failure. postPage and postAttachments
            /// must not be null, since Contains and Count are called on them unguarded; a null
            /// throws and ends as 404.
            /// </summary>
            public static async Task<(int respond, object respondObject)> PostAsync(string textContent, string privacy, string feelingType, string feeling, string location, string idColor,
                string albumName, ObservableCollection<PollAnswers> pollAnswersList, string postPage, string postId, string userId, ObservableCollection<Attachments> postAttachments)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Core.BinaryD("string.Api_Posts_PostAsync"));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD("string.Api_Posts_PostAsync"));

                    // A fresh Guid serves as the multipart boundary. The three base fields are
                    // always sent, even when textContent is empty.
                    using var requestContent = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        {new StringContent(InitializeWoWonder.Core.A(DE.Js)), "access_token"},  
                        {new StringContent(textContent), "text"},
                        {new StringContent(privacy), "postPrivacy"},
                    };

                    // Optional fields are added only when non-empty, so an empty value produces no
                    // form part at all.
                    if (!string.IsNullOrEmpty(feelingType))
                        requestContent.Add(new StringContent(feelingType), "feeling_type");
                    if (!string.IsNullOrEmpty(feeling))
                        requestContent.Add(new StringContent(feeling), "feeling");
                    if (!string.IsNullOrEmpty(location))
                        requestContent.Add(new StringContent(location), "location");
                    if (!string.IsNullOrEmpty(idColor))
                        requestContent.Add(new StringContent(idColor), "color_id");
                    if (!string.IsNullOrEmpty(albumName))
                        requestContent.Add(new StringContent(albumName), "album_name");
                    
                    // Each answer becomes its own part under the same poll_options[] name; a null
                    // or empty list adds no poll parts.
                    if (pollAnswersList != null)
                    {
                        foreach (var pollAnswers in pollAnswersList)
                        {
                            requestContent.Add(new StringContent(pollAnswers.Answer), "poll_options[]");
                        }
                    }

                    // Only the first matching marker is used, checked in the order page-, groups-,
                    // event-, timeline-. A postPage with none of them adds no target id, and a
                    // value containing two markers, such as "page-groups-", goes to page_id.
                    if (postPage.Contains("page-"))
                        requestContent.Add(new StringContent(postId), "page_id");
                    else if(postPage.Contains("groups-"))
                        requestContent.Add(new StringContent(postId), "group_id");
                    else if(postPage.Contains("event-"))
                        requestContent.Add(new StringContent(postId), "event_id");
                    else if (postPage.Contains("timeline-"))
                    {
                        if (userId == postId)
                        {
                            requestContent.Add(new StringContent(postId), "user_id");
                        }
                        else
                        {
                            requestContent.Add(new StringContent(postId), "user_id");
                        }
                    }

                    // Holds the mime type of the last local file attached. It stays empty when
                    // every attachment is remote, which later routes the reply to AddPostObject
                    // parsing.
                    var mimeType = "";
                    // Attachments
                    if (postAttachments.Count > 0)
                    {
                        foreach (var attachments in postAttachments)
                        {
                            // An attachment whose FileUrl contains "http" is not uploaded. Its
                            // FileUrl is sent as parent_post_id instead, with the text added again
                            // when it is not blank.
                            if (attachments != null && !attachments.FileUrl.Contains("http"))
                            {
                                // The extension is the part after the last dot, so
                                // "C:\\pics\\cat.gif" gives "gif". A path with no dot yields the
                                // whole path.
                                var filename = attachments.FileUrl.Split('.').Last();
                                mimeType = MimeTypeMap.GetMimeType(filename);

                                //Create StreamContent : Get File From local disk
                                var attachment = new StreamContent(System.IO.File.OpenRead(attachments.FileUrl));
                                attachment.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(attachments.FileUrl?.Split('.').LastOrDefault()));

                                // The file name strips both separator kinds: "/storage/x/cat.jpg"
                                // splits on '\\' to itself, then on '/' to "cat.jpg". The part
                                // name comes from TypeAttachment, so the form field depends on the
                                // attachment kind.
                                attachment.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = attachments.TypeAttachment, FileName = attachments.FileUrl?.Split('\\').LastOrDefault()?.Split('/').LastOrDefault() };

                                // A thumbnail is added before its main file, and only when its
                                // FileUrl is non-empty, under its own TypeAttachment name.
                                if (attachments?.Thumb != null)
                                {
                                    if (!string.IsNullOrEmpty(attachments?.Thumb?.FileUrl))
                                    {
                                        var attachmentThumb = new StreamContent(System.IO.File.OpenRead(attachments.Thumb.FileUrl));
                                        attachmentThumb.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(attachments.Thumb.FileUrl?.Split('.').LastOrDefault()));
                                        attachmentThumb.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = attachments.Thumb.TypeAttachment, FileName = attachments.Thumb.FileUrl?.Split('\\').LastOrDefault()?.Split('/').LastOrDefault() };

                                        requestContent.Add(attachmentThumb);
                                    }

                                }

                                requestContent.Add(attachment);
                            }
                            else if (!string.IsNullOrEmpty(textContent) && !string.IsNullOrWhiteSpace(textContent))
                            {
                                requestContent.Add(new StringContent(textContent), "text");
                                requestContent.Add(new StringContent(attachments?.FileUrl), "parent_post_id");
                            }
                            else
                            {
                                requestContent.Add(new StringContent(attachments?.FileUrl), "parent_post_id");
                            }
                            
                        }
                    }

                    var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeWoWonder.PostsTypeObject.Post + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = requestContent
                    };

                    request.Headers.Add("Cookie", new[] { "<cookie>" });
                    // HttpClient refuses to send the same HttpRequestMessage twice, so the factory
                    // handed to the retry helper sends request.Copy() each time it is called
                    // rather than request itself.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4);
                    var jsonObject = await response.Content.ReadAsStringAsync();

                    // A gif upload is judged only by api_status read from the raw JSON, and
                    // success yields the fixed 201 result instead of a post object. A missing
                    // api_status counts as "400".
                    if (mimeType != null && mimeType.Contains("gif"))
                    {
                        var apiStatus = JObject.Parse(jsonObject)["api_status"]?.ToString() ?? "400";
                        if (apiStatus == "200")
                        {
                            return (201, "Pending approval");
                        }
                    }
                    else
                    {
                        var dataObjects = JsonConvert.DeserializeObject<AddPostObject>(jsonObject);
                        if (dataObjects != null && dataObjects.ApiStatus == 200)
                        {
                            return (200, dataObjects);
                        }
                    }

                    // Reached for any reply not accepted above, including a gif reply whose
                    // api_status is not 200; the body is parsed as ErrorObject whatever its
                    // status.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(jsonObject);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // Network, file and parse failures alike land here and are reported as 404
                    // rather than rethrown.
                    Methods.DisplayReportResultTrack(e, "Api V1", "PostAsync", 668);
                    return (404, e.Message);
                }
            }

            /// <summary>
            /// Returns 200 with the MessageObject when its Status is 200, 400 with an ErrorObject
            /// otherwise, and 404 with the exception text on any failure.
            /// </summary>
            public static async Task<(int respond, object respondObject)> HidePostAsync(string postId)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.Core.BinaryD("string.Api_Posts_HidePost"));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD("string.Api_Posts_HidePost"));

                    // The credential and post id go as a url-encoded form, unlike PostAsync's
                    // multipart body, because no files are involved here.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Core.A(DE.Js)),
                        new KeyValuePair<string, string>("post_id", postId),
                    });

                    // The same formContent instance is passed to Client.PostAsync on every attempt
                    // the retry helper makes.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.PostsTypeObject.HidePost + Current.AccessToken, formContent), 4);
                    var jsonObject = await response.Content.ReadAsStringAsync();

                    var dataObjects = JsonConvert.DeserializeObject<MessageObject>(jsonObject);
                    if (dataObjects != null && dataObjects.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeWoWonder.Core.BinaryD("string.Api_Posts_HidePost"));

                        return (200, dataObjects);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(jsonObject);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "Api V1", "HidePostAsync", 913);
                    // Concatenating with "" turns a null message into an empty string.
                    return (404, "" + e.Message);
                }
            }
        }
    }
}
