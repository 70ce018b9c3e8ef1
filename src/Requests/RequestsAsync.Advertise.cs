/*
 * Builds and sends a request that creates an advertisement, then turns the reply into a status
 * tuple. The body is multipart form data: fixed lang_key and to_json fields, one text part per
 * caller dictionary entry, and one optional file part. The connectivity and Q(DE.Js) checks throw
 * on purpose, so they end in the same catch as network and parse failures. The caller gets (200,
 * CreateAdvertiseObject) when the reply status is 200, (400, ErrorObject) for any other parsed
 * reply, and (404, message string) when an exception occurs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using AppCore;
using Newtonsoft.Json;
using GaldaLia.Classes.Advertise;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static class Advertise
        {
            /// <summary>
            /// Callers must check apiStatus before casting respond, because its runtime type
            /// depends on the branch taken: a parsed success object, a parsed error object, or a
            /// plain string.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> CreateAdvertiseAsync(Dictionary<string, string> dictionary, string filePath)
            {
                try
                {
                    // Exceptions thrown here do not reach the caller: the catch below reports them
                    // and returns the 404 tuple.
                    if (!Methods.Network.IsConnected) 
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_InternetIsDisconnected"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.CoreTools.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_SomeThingWentWrong"));

                    using (MultipartFormDataContent multiPartContent = new MultipartFormDataContent(Guid.NewGuid().ToString()))
                    {
                        // Dictionary entries are added after these fields. If a key repeats one of
                        // these names, the body gets a second part with that name, not a
                        // replacement.
                        multiPartContent.Add(new StringContent(InitializeWoWonder.CoreTools.A(DE.Js)), "lang_key");
                        multiPartContent.Add(new StringContent("false"), "to_json");

                        foreach (var variable in dictionary)
                            multiPartContent.Add(new StringContent(variable.Value), variable.Key);

                        // The file part is added only when filePath is non-empty. The MIME type
                        // comes from the text after the last dot, so "C:\ads\banner.png" gives
                        // "png". The file name is cut at both backslash and slash, giving
                        // "banner.png".
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            var streamContent = new StreamContent(File.OpenRead(filePath));
                            streamContent.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(filePath.Split('.').LastOrDefault()));
                            streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                            {
                                Name = "file",
                                FileName = filePath.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                            };
                            multiPartContent.Add(streamContent);
                        }
                        var request = new HttpRequestMessage
                        {
                            RequestUri = new Uri(InitializeWoWonder.Endpoints.CreateAdvertiseUrl + Current.AccessToken),
                            Method = HttpMethod.Post,
                            Content = multiPartContent
                        };
                        request.Headers.Add("access_token", new[] { "YOUR_ACCESS_TOKEN" });

                        // The lambda sends request.Copy() rather than request, so each attempt
                        // gets its own HttpRequestMessage. HttpClient refuses to send the same
                        // message instance twice.
                        var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4);
                        var stringContent = await response.Content.ReadAsStringAsync();
                        var data = JsonConvert.DeserializeObject<CreateAdvertiseObject>(stringContent);
                        if (data != null && data.Status == 200)
                        {
                            // Connectivity is checked again after a successful reply. If the
                            // device went offline in the meantime, this throws and the method
                            // returns 404 even though the server answered 200.
                            if (!Methods.Network.IsConnected) 
                                throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_InternetIsDisconnected"));
                            return (200, data);
                        }
                        // Reached for any reply whose status is not 200, or whose body parsed to
                        // null. A body that is not valid JSON makes DeserializeObject throw, which
                        // leads to the 404 branch instead.
                        var error = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    // The message is "Network Error" with the exception text appended directly,
                    // whatever the real cause was.
                    return (404, "Network Error" + e.Message);
                }
            }
        }
    }
}
