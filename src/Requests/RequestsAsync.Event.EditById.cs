/*
 * Sends event requests to the server. EditEventAsync posts a multipart form with the edited event
 * fields and an optional local file, and GetEventById posts a URL-encoded form holding one event
 * id. Both first check the network state and a login value and throw if either fails, so those
 * cases end in the shared catch. Each sends through HttpClientHelper.ExecuteWithRetryAsync with a
 * count of 4 and reads the body as text. It parses the body as the success type first and as
 * ErrorObject second, and returns a (status, object) tuple of 200, 400 or 404.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Event;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Event
        {
            /// <summary>
            /// Returns (200, EditEventObject) when the parsed body has Status 200, (400,
            /// ErrorObject) for any other parsed body, and (404, string) when anything throws, so
            /// callers must check the int before casting the object.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> EditEventAsync(string eventId, string eventName, string eventLocation, string eventDescription, string eventStartDate, string eventEndDate, string eventStartTime, string eventEndTime, string filePath)
            {
                try
                {
                    // Both precondition failures throw instead of returning, so they fall into the
                    // catch below and come back as 404 with the looked-up text in the message.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Core.BinaryD("Lang_Connection_Not_Available"));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD("Lang_Please_Login"));

                    // The event fields are sent exactly as passed, with no format check on the
                    // date or time strings.
                    var values = new[]
                    {
                        new KeyValuePair<string, string>(Client.AccessToken, InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>(Client.Type, "edit_event"),

                        new KeyValuePair<string, string>("event_id", eventId),
                        new KeyValuePair<string, string>("event_name", eventName),
                        new KeyValuePair<string, string>("event_location", eventLocation),
                        new KeyValuePair<string, string>("event_description", eventDescription),
                        new KeyValuePair<string, string>("event_start_date", eventStartDate),
                        new KeyValuePair<string, string>("event_end_date", eventEndDate),
                        new KeyValuePair<string, string>("event_start_time", eventStartTime),
                        new KeyValuePair<string, string>("event_end_time", eventEndTime),
                    };

                    // A new Guid gives each request its own multipart boundary, and the using
                    // disposes this content, together with any file part added below, when the
                    // method returns.
                    using var multiPostContent = new MultipartFormDataContent(Guid.NewGuid().ToString());
                    foreach (var keyValuePair in values)
                    {
                        // Each field becomes its own text part, named by its key.
                        multiPostContent.Add(new StringContent(keyValuePair.Value), keyValuePair.Key);
                    }

                    // An empty path, or one containing "http", adds no file part, so the edit then
                    // sends only the text fields.
                    if (!string.IsNullOrEmpty(filePath) && !filePath.Contains("http"))
                    {
                        var fs = File.OpenRead(filePath);
                        // Splitting on both separators makes C:\pics\party.jpg and
                        // /sdcard/party.jpg both give the part file name party.jpg.
                        string nameFile = filePath.Split('\\', '/').Last();
                        // The text after the last dot, for example jpg, is what MimeTypeMap turns
                        // into the part's content type.
                        var mimeType = MimeTypeMap.GetMimeType(filePath.Split('\\').Last().Split('.').Last());

                        var streamContent = new StreamContent(fs);
                        streamContent.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
                        // The file goes out under the form name file and keeps its own file name.
                        streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "file", FileName = nameFile };
                        multiPostContent.Add(streamContent);
                    }

                    var request = new HttpRequestMessage()
                    {
                        RequestUri = new Uri(InitializeWoWonder.WoWonderTools.EventsUrl + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multiPostContent
                    };

                    request.Headers.Add("User-Agent", new List<string> { "Mozilla/5.0 (Windows NT 6.1) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/41.0.2228.0 Safari/537.36" });

                    // HttpClient will not send one HttpRequestMessage twice, so the lambda sends a
                    // fresh copy on each attempt.
                    var respond = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4)).Content.ReadAsStringAsync();
                    // A body that parses without Status 200 falls through to the error parse,
                    // while a body that is not JSON throws here and ends as 404.
                    var data = JsonConvert.DeserializeObject<EditEventObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // The returned text starts with the untranslated key and is followed by the
                    // exception message.
                    return (404, "Lang_Please_try_again_later" + " " + e.Message);
                }
            }

            public static async Task<(int apiStatus, object respond)> GetEventById(string eventId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Core.BinaryD("Lang_Connection_Not_Available"));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD("Lang_Please_Login"));

                    // Only the access token and the event id are sent, and no type field is added,
                    // unlike the edit call.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                       new KeyValuePair<string, string>(Client.AccessToken, InitializeWoWonder.Core.A(AppCore.DE.Js)),
                       new KeyValuePair<string, string>("event_id", eventId)
                    });

                    // The same formContent instance is handed to every attempt the retry helper
                    // makes through the lambda.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderTools.GetEventByIdUrl + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<GetEventByIdObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Lang_Please_try_again_later" + " " + e.Message);
                }
            }
        }
    }
}
