/*
 * Holds four story calls that share one pattern: check initialization and the server key, post a
 * form that carries the server key plus call-specific fields, then map the JSON reply. A reply
 * with Status 200 returns its typed object with code 200, any other parsed reply returns an
 * ErrorObject with 400, and an exception returns its message with 404. CreateStoryAsync builds
 * multipart content that may include a media file and sends it once through its own HttpClient.
 * The other three post URL-encoded forms through HttpClientHelper's retry wrapper, with
 * Current.AccessToken appended to the endpoint URL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Story;
using GaldaLia.Helpers;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync 
    {
        public static partial class Story
        {
             
            /// <summary>
            /// Always sends fileType and a fixed value, and adds title and description only when
            /// they are non-empty. filePath picks one of three media branches: video, any other
            /// file, or no file. Its 404 message appends the file path.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> CreateStoryAsync(string storyTitle, string storyDescription, string filePath, string fileType, string thumbnail)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A134C170F171C10"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPi.Q(AppCore.Config.ServerKey)))
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A572D1315151E03160B00000316"));

                    // The boundary is a new GUID for each call, and the using declaration disposes
                    // the form, including any file streams added later, when the method returns.
                    using var multiPartContent = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        { new StringContent(InitializeWoWonder.WoWonderAPi.A(AppCore.Config.ServerKey)), InitializeWoWonder.WoWonderAPi.BinaryD("x0F061C07160B1F13171A1C000B1013") },
                        { new StringContent(InitializeWoWonder.WoWonderAPi.BinaryD("x131B1C701558")), InitializeWoWonder.WoWonderAPi.BinaryD("x08070B1011180D13") },
                        { new StringContent(fileType), InitializeWoWonder.WoWonderAPi.BinaryD("x121313011101060B12180D13") }
                    };

                    // A null or empty title or description is left out of the form entirely rather
                    // than sent as an empty field.
                    if (!string.IsNullOrEmpty(storyTitle))
                        multiPartContent.Add(new StringContent(storyTitle), InitializeWoWonder.WoWonderAPi.BinaryD("x13081619030E1F"));

                    if (!string.IsNullOrEmpty(storyDescription))
                        multiPartContent.Add(new StringContent(storyDescription), InitializeWoWonder.WoWonderAPi.BinaryD("x13081619070E10061E1F1E"));

                    // File parts are collected here and attached after the branch. Keys take
                    // dictionary.Count as a suffix, and that is 0 because at most one entry is
                    // ever added, for example "Video0".
                    var dictionary = new Dictionary<string, string>();
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        // Methods.IsVideo decides the branch. For a video, the thumbnail is
                        // uploaded first, and the video file is queued only when the upload's
                        // first result equals "Success".
                        if (Methods.IsVideo(filePath))
                        {
                            var (isSuccess,path) = await Methods.FilePickerAsync.UploadFile_Videos_Api(thumbnail);
                            if (isSuccess == "Success")
                            {
                                dictionary.Add("Video" + dictionary.Count, filePath);
                                // This field carries MediaFileName.ConvertToString() next to the
                                // queued video.
                                multiPartContent.Add(new StringContent(MediaFileName.ConvertToString()), InitializeWoWonder.WoWonderAPi.BinaryD("x17081912070E10700A131B0E"));    
                            }
                            else
                            {
                                // When the thumbnail upload does not report "Success", a fixed
                                // field is added in place of the file part, so the story is posted
                                // without the video.
                                multiPartContent.Add(new StringContent(InitializeWoWonder.WoWonderAPi.BinaryD("x13040A060E13570C020B1C571D171F7F72")), InitializeWoWonder.WoWonderAPi.BinaryD("x1708191700231D0106120D0215020C331213030E051407"));
                            }
                        }
                        else
                        {
                            // A non-video file is queued under a different key prefix, also
                            // suffixed with the count, and sent with its own MediaFileName field.
                            dictionary.Add(InitializeWoWonder.WoWonderAPi.BinaryD("x17081912070E10702F12180E") + dictionary.Count, filePath);
                            multiPartContent.Add(new StringContent(MediaFileName.ConvertToString()), InitializeWoWonder.WoWonderAPi.BinaryD("x17081912070E10700717060E18031211201C"));
                        }
                    }
                    else
                    {
                        // With no filePath, a fixed field goes out instead of any media.
                        multiPartContent.Add(new StringContent(InitializeWoWonder.WoWonderAPi.BinaryD("x13040A060E13570C020B1C57181F1B060B")), InitializeWoWonder.WoWonderAPi.BinaryD("x1708191700231100171A0D36010D1A0A1F162F0012010F1B0515"));
                    }

                    // Each queued file is opened as a stream and named after its bare file name,
                    // so "/sdcard/v.mp4" becomes "v.mp4". A missing file makes OpenRead throw,
                    // which returns 404 with the path.
                    foreach (var file in dictionary)
                        multiPartContent.Add(new StreamContent(System.IO.File.OpenRead(file.Value)), file.Key, System.IO.Path.GetFileName(file.Value));

                    // The URL comes from WoWonderToApi, not ApiUrls, and no access token is
                    // appended to it, unlike the other three calls.
                    var request = new HttpRequestMessage()
                    {
                        RequestUri = new Uri(InitializeWoWonder.WoWonderAPi.WoWonderToApi("x01151E16031516130F0A170C0D2105130C1E171D18001E0F033B17170F")),
                        Method = HttpMethod.Post,
                        Content = multiPartContent,
                    };
                    request.Headers.Add(InitializeWoWonder.WoWonderAPi.BinaryD("x181C1903171E"), InitializeWoWonder.WoWonderAPi.BinaryD("x4E05091600171F110A041E1F50080D170E2E1706090418111B494C1E150200293608380F5908180D"));
                    // The request is sent once with a new HttpClient and without the retry helper.
                    // ConfigureAwait(false) lets the rest of the method run off the caller's
                    // context.
                    var httpClient = new HttpClient();
                    var response = await httpClient.SendAsync(request).ConfigureAwait(false);
                    var respond = await response.Content.ReadAsStringAsync();
                    // A reply that is not JSON throws here and gives 404, while a parsed reply
                    // with any status other than 200 falls through to the ErrorObject branch.
                    var data = JsonConvert.DeserializeObject<CreateStoryObject>(respond);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, e.Message + " with data in file path = " + filePath);
                }
            }
             
            /// <summary>
            /// Posts the server key and storyId, and a successful reply is read as a MessageObject.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> DeleteStoryAsync(string storyId)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A134C170F171C10"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPi.Q(AppCore.Config.ServerKey)))
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A572D1315151E03160B00000316"));

                    // FormUrlEncodedContent sends the pairs as application/x-www-form-urlencoded.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("x0F061C07160B", InitializeWoWonder.WoWonderAPi.A(AppCore.Config.ServerKey)),
                        new KeyValuePair<string, string>("x121807093E0E82b3c06f", storyId)
                    });

                    // The retry helper is awaited for a response, and its body is then read as a
                    // string. The endpoint is ApiUrls.DeleteStory followed by the access token.
                    var respond = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.DeleteStory + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    // Any parsed reply whose Status is not 200 is returned as an ErrorObject under
                    // code 400.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // The exception is reported first, and its message is returned under 404.
                    return (404, "" + e.Message);
                }

            }

             
            /// <summary>
            /// limit and offset go into the form as the strings given; when they are omitted, "15"
            /// and "0" are sent.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetUserStoriesAsync(string limit = "15", string offset = "0")
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A134C170F171C10"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPi.Q(AppCore.Config.ServerKey)))
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A572D1315151E03160B00000316"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("x0F061C07160B", InitializeWoWonder.WoWonderAPi.A(AppCore.Config.ServerKey)),
                        new KeyValuePair<string, string>("x0D0711170F0E", limit),
                        new KeyValuePair<string, string>("x1E0F1710160E", offset)
                    });

                    // This call uses the same retry wrapper and access-token suffix as the delete
                    // call, against ApiUrls.GetUserStories.
                    var respond = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.GetUserStories + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();
                    // A successful reply is parsed as GetUserStoriesObject; a body that is not
                    // JSON throws and yields 404.
                    var data = JsonConvert.DeserializeObject<GetUserStoriesObject>(respond);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "" + e.Message);
                }

            }
             
            /// <summary>
            /// p0 goes under the same form key that DeleteStoryAsync uses for storyId, and the
            /// reply is parsed as GetStoryByIdObject.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetStoryByIdAsync(string p0)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A134C170F171C10"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPi.Q(AppCore.Config.ServerKey)))
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A572D1315151E03160B00000316"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("x0F061C07160B", InitializeWoWonder.WoWonderAPi.A(AppCore.Config.ServerKey)),
                        new KeyValuePair<string, string>("x121807093E0E82b3c06f", p0)
                    });

                    // The request is posted to ApiUrls.GetStoryById followed by the access token
                    // through the retry wrapper, passing 4.
                    var respond = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.GetStoryById + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<GetStoryByIdObject>(respond);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // As in the other calls, the exception is reported and then its message is
                    // returned with code 404.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "" + e.Message);
                }

            }
        }
    }
}
