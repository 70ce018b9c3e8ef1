/*
 * Creates a job by uploading the caller's fields and one cover image as a multipart post to the
 * hold-or-job endpoint. The fixed "s" token and "create_job" type go first, the dictionary entries
 * follow, and the file is added last as "attachments[]". The body's Status field chooses the
 * result: 200 with CreateJobObject, 400 with ErrorObject, and 404 when anything throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using InitializeWoWonder;
using Newtonsoft.Json;
using GaldaLia.Classes.Jobs;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Jobs
        {
            /// <summary> 
            /// Create a new job 
            /// </summary>
            public static async Task<(int, object)> CreateJobAsync(Dictionary<string, string> dict, string filePath)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(WebServiceSettings.ErrorCheck.WaitingClient);
                    if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(WebServiceSettings.ErrorCheck.WaitingAccessToken);

                    // An empty or null path is rejected before any request; it surfaces as a 404
                    // through the catch.
                    if (string.IsNullOrEmpty(filePath)) throw new Exception("Please add a cover image file, the image can't be empty ");

                    var data = new List<KeyValuePair<string, string>>
                    {
                        //Add  up Post parameters
                        new("s", Current.AccessToken),
                        new("type", "create_job")
                    };

                    // Caller entries are appended after "s" and "type", so a duplicate key is sent
                    // twice rather than replacing the fixed fields.
                    data.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));

                    // The stream stays open until the method returns, which covers every send
                    // attempt.
                    using var stream = File.OpenRead(filePath);
                    // Splitting on both separators handles either path style, e.g.
                    // "C:\pics/cover.jpg" gives "cover.jpg".
                    var fileName = filePath.Split('\\', '/').Last();
                    // Takes the text after the last dot, e.g. "cover.jpg" gives "jpg"; a path with
                    // no dot yields the whole path.
                    var extension = filePath.Split('.').Last();
                    var mimeType = MimeTypeMap.GetMimeType(extension);

                    var fileContent = new StreamContent(stream);
                    fileContent.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
                    fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "attachments[]",
                        FileName = fileName
                    };

                    // A fresh GUID is the multipart boundary for this request.
                    var formContent = new MultipartFormDataContent(Guid.NewGuid().ToString());

                    foreach (var (key, value) in data)
                        formContent.Add(new StringContent(value), key);

                    formContent.Add(fileContent);

                    var requestMessage = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeWoWonder.ApiUrls.HoldOrJob + Current.AccessToken),
                        //Post uploads are performed using the HTTP POST method
                        Method = HttpMethod.Post,
                        Content = formContent
                    };

                    requestMessage.Headers.Add("X-Requested-With", new[] { "XMLHttpRequest" });

                    // A copy is sent on each attempt, since one HttpRequestMessage instance cannot
                    // be sent more than once.
                    var responsed = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(requestMessage.Copy()), 4);

                    var result = await responsed.Content.ReadAsStringAsync();

                    var respond = JsonConvert.DeserializeObject<CreateJobObject>(result);
                    if (respond?.Status == 200)
                    {
                        return (200, respond);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    ClientCore.DisplayError(e, "RequestsAsync.cs", "Task async CreateJob", 95);
                    return (404, "Request failed exception: " + e.Message);
                }
            }
        }
    }
}
