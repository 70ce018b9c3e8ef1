/*
 * Sends a multipart POST to the CheckCommentsLive endpoint, with Current.AccessToken appended to
 * the URL, and turns the JSON reply into a status tuple. The form always carries the server key, a
 * fixed "html" value and the post id, and it adds an image part when a path is given. Both guards
 * must pass first: the state must be initialized and the server key must resolve to a non-empty
 * value. Results are (200, CheckCommentsLiveObject) when the reply reports Status 200, (400,
 * ErrorObject) for any other parsed reply, and (404, message) when anything throws.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;
using GaldaLia.Requests;
using Newtonsoft.Json;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Posts
        {
            //Send Comments Live
            public static async Task<(int apiStatus, object respond)> CheckCommentsLiveAsync(string postId, string pathImage)
            {
                // Every failure, including the two guard throws, ends in the catch, so callers
                // always get a tuple back and never an exception.
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A134C170F171C10"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPi.Q(AppCore.Config.ServerKey)))
                        throw new Exception(InitializeWoWonder.WoWonderAPi.BinaryD("x13061816000A572D1315151E03160B00000316"));

                    // Each call gets a fresh GUID as the multipart boundary, and the using
                    // declaration disposes the form and its parts when the method exits.
                    using var multiPartContent = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        { new StringContent(InitializeWoWonder.WoWonderAPi.A(AppCore.Config.ServerKey)), "x0F061C07160B1F13171A1C000B1013" },
                        { new StringContent("html"), "x030E100B16100F00031B0B1F030E0111" },
                        { new StringContent(postId), "x121807020D131106170B1E01110D1A122E1600" }
                    };
                    // A null or empty pathImage sends the form with no file part.
                    if (!string.IsNullOrEmpty(pathImage))
                    {
                        var fileStream = new StreamContent(System.IO.File.OpenRead(pathImage));
                        // The MIME type comes from the text after the last dot, so "C:\pics\a.jpg"
                        // is looked up as "jpg".
                        fileStream.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(pathImage.Split('.').LastOrDefault()));
                        // The file name is split on backslashes and then on slashes, so both
                        // "C:\pics\a.jpg" and "/sdcard/pics/a.jpg" give "a.jpg".
                        fileStream.Headers.ContentDisposition = new ContentDispositionHeaderValue("x131C080102")
                        {
                            Name = "x0611031010001D12",
                            FileName = pathImage.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                        };
                        multiPartContent.Add(fileStream);
                    }

                    var request = new HttpRequestMessage()
                    {
                        RequestUri = new Uri(InitializeWoWonder.ApiUrls.CheckCommentsLive + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multiPartContent,
                    };
                    request.Headers.Add("x181C1903171E", "x4E05091600171F11170D0110150017000F37001F160D1C150010481F1B130E092F2A091503");
                    // HttpClient refuses to send the same HttpRequestMessage twice, so the lambda
                    // builds a copy each time the retry helper invokes it; 4 is passed as the
                    // retry argument.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4);
                    var respond = await response.Content.ReadAsStringAsync();
                    // Newtonsoft throws on text that is not JSON, which leads to the 404 path. An
                    // empty body deserializes to null here and also for ErrorObject, giving (400,
                    // null).
                    var data = JsonConvert.DeserializeObject<CheckCommentsLiveObject>(respond);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // The exception is reported before its message is returned under code 404.
                    Methods.DisplayReportResultTrack(e);
                    return (404, e.Message);
                }
            }
        }
    }
}
