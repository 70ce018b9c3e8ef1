/*
 * Wraps the server's event endpoints: creating an event with an image, fetching event lists, and
 * marking the user as going to or interested in an event. Each method first checks connectivity
 * and a precondition from InitializeBriteRio.Core, then builds a form whose first field is
 * access_token. It posts that form to an ApiService URL with Current.AccessToken appended, through
 * HttpClientHelper.ExecuteWithRetryAsync with 4 as the retry argument. Results come back as a
 * (Code, Data) tuple: 200 with the typed response, 400 with an ErrorObject parsed from the same
 * body, or 404 with a message string when anything throws.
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
            /// Sends eight text fields plus the file at filePath as one multipart POST; the file
            /// part's MIME type and file name both come from filePath itself.
            /// </summary>
            public static async Task<(int Code, object Data)> CreateEventAsync(string eventName, string eventLocation, string eventDescription, string eventStartDate, string eventEndDate, string eventStartTime, string eventEndTime, string filePath)
            {
                try
                {
                    // Throwing instead of returning sends control into the catch below, so the
                    // caller gets 404 with this text in the message.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Client.DisplayTextClass.TextNotConnectedException);

                    if (string.IsNullOrEmpty(InitializeBriteRio.Core.Q(AppCore.DE.Js)))
                        throw new Exception(Client.DisplayTextClass.TextError);

                    var accessToken = new KeyValuePair<string, string>("access_token", InitializeBriteRio.Core.A(AppCore.DE.Js));

                    KeyValuePair<string, string>[] list =
                    {
                        accessToken,
                        new KeyValuePair<string, string>("event_name", eventName),
                        new KeyValuePair<string, string>("event_location", eventLocation),
                        new KeyValuePair<string, string>("event_description", eventDescription),
                        new KeyValuePair<string, string>("event_start_date", eventStartDate),
                        new KeyValuePair<string, string>("event_end_date", eventEndDate),
                        new KeyValuePair<string, string>("event_start_time", eventStartTime),
                        new KeyValuePair<string, string>("event_end_time", eventEndTime)
                    };

                    // The using declaration keeps the file open until the method exits, which is
                    // after the response has been read; a missing or locked file throws here and
                    // ends as 404.
                    using var fs = File.OpenRead(filePath);
                    // The extension is the text after the last dot of the part after the last
                    // backslash, e.g. "C:\pics\party.jpg" gives "party.jpg" and then "jpg", and
                    // "/sdcard/a.png" (no backslash) gives "png".
                    var mimeType = MimeTypeMap.GetMimeType(filePath.Split('\\').Last().Split('.').Last());
                    // Unlike the line above, this splits on both separators, so "/sdcard/a.png"
                    // yields "a.png".
                    var fileName = filePath.Split('\\', '/').Last();

                    var streamContent = new StreamContent(fs);
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
                    // The server receives the file under the form field "image".
                    streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "image",
                        FileName = fileName
                    };

                    // A fresh GUID as the boundary makes it practically impossible for the
                    // boundary text to appear inside a field value or the file bytes.
                    var multiPartContent = new MultipartFormDataContent(Guid.NewGuid().ToString());

                    foreach (var t in list)
                    {
                        // Each pair becomes a text part named by its key, in array order, so
                        // access_token is the first part.
                        multiPartContent.Add(new StringContent(t.Value), t.Key);
                    }

                    // No name argument is passed because the part's Content-Disposition already
                    // carries name and filename.
                    multiPartContent.Add(streamContent);

                    // The token from Current.AccessToken goes in the URL, while the access_token
                    // form field holds a separate value.
                    var request = new HttpRequestMessage()
                    {
                        RequestUri = new Uri(InitializeBriteRio.ApiService.ApiCreateEvent + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multiPartContent
                    };
                    request.Headers.Add("X-Requested-With", new[] { "XMLHttpRequest" });

                    // The lambda sends request.Copy() on each attempt rather than request itself,
                    // because HttpClient refuses to send the same HttpRequestMessage twice.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // Success means the body parses as CreateEvent and its Status is the number
                    // 200; the HTTP status code of the response is not checked.
                    var json = JsonConvert.DeserializeObject<CreateEvent>(respond);
                    if (json != null && json.Status == 200)
                    {
                        return (200, json);
                    }

                    // Any other body is parsed again as ErrorObject and reported as 400, whatever
                    // the server's HTTP status was.
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    // The exception is logged with the class and method names before the caller
                    // gets 404 and the localized prefix plus the exception message.
                    Client.WoExceptionHandler.ExceptionHandle(e, "RequestsAsync", "CreateEventAsync");
                    return (404, $"{Client.DisplayTextClass.TextErrorException} {e.Message}");
                }
            }

            /// <summary>
            /// Fetches event lists, applying the same limit to six list categories and appending
            /// caller-supplied fields from dict.
            /// </summary>
            public static async Task<(int Code, object Data)> GetEventsAsync(Dictionary<string, string> dict, string limit = "10")
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Client.DisplayTextClass.TextNotConnectedException);

                    if (string.IsNullOrEmpty(InitializeBriteRio.Core.Q(AppCore.DE.Js)))
                        throw new Exception(Client.DisplayTextClass.TextError);

                    // With the default, each of the six *_limit fields is sent as "10".
                    var list = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", InitializeBriteRio.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("sent_limit", limit),
                        new KeyValuePair<string, string>("on_limit", limit),
                        new KeyValuePair<string, string>("joined_limit", limit),
                        new KeyValuePair<string, string>("invited_limit", limit),
                        new KeyValuePair<string, string>("going_limit", limit),
                        new KeyValuePair<string, string>("interested_limit", limit)
                    };

                    // Entries from dict are appended after the defaults, so a key such as
                    // "sent_limit" in dict is sent twice rather than replacing the default; a null
                    // dict makes Select throw, which ends as 404.
                    list.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));

                    var formContent = new FormUrlEncodedContent(list);
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.ApiService.ApiGetEvents + Current.AccessToken, formContent), 4);

                    // Parsing and the choice of result code are left to
                    // HttpClientHelper.ReadEventsAsync, whose tuple is returned unchanged.
                    return await Task.Run(() => HttpClientHelper.ReadEventsAsync(response));
                }
                catch (Exception e)
                {
                    Client.WoExceptionHandler.ExceptionHandle(e, "RequestsAsync", "GetEventsAsync");
                    return (404, $"{Client.DisplayTextClass.TextErrorException} {e.Message}");
                }
            }

            /// <summary>
            /// Marks the current user as going to the event with eventId.
            /// </summary>
            public static async Task<(int Code, object Data)> GoToEventAsync(string eventId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Client.DisplayTextClass.TextNotConnectedException);

                    if (string.IsNullOrEmpty(InitializeBriteRio.Core.Q(AppCore.DE.Js)))
                        throw new Exception(Client.DisplayTextClass.TextError);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeBriteRio.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("event_id", eventId)
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.ApiService.ApiGoToEvent + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var json = JsonConvert.DeserializeObject<GoToEventObject>(respond);
                    // Here Status is compared with the string "200", not a number, and the
                    // null-conditional sends an unparsable or "null" body down the error path.
                    if (json?.Status == "200")
                    {
                        return (200, json);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Client.WoExceptionHandler.ExceptionHandle(e, "RequestsAsync", "GoToEventAsync");
                    return (404, $"{Client.DisplayTextClass.TextErrorException} {e.Message}");
                }
            }

            /// <summary>
            /// Marks the current user as interested in the event with eventId; apart from the URL
            /// and response type it follows the same steps as GoToEventAsync.
            /// </summary>
            public static async Task<(int Code, object Data)> InterestEventAsync(string eventId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Client.DisplayTextClass.TextNotConnectedException);

                    if (string.IsNullOrEmpty(InitializeBriteRio.Core.Q(AppCore.DE.Js)))
                        throw new Exception(Client.DisplayTextClass.TextError);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeBriteRio.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("event_id", eventId)
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.ApiService.ApiInterestEvent + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var json = JsonConvert.DeserializeObject<InterestEventObject>(respond);
                    // Status is numeric here, as in CreateEventAsync.
                    if (json != null && json.Status == 200)
                    {
                        return (200, json);
                    }

                    // The same response text is reused for the error parse, so the body is read
                    // only once.
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    // Logged under this method's name so entries can be told apart from the other
                    // event calls.
                    Client.WoExceptionHandler.ExceptionHandle(e, "RequestsAsync", "InterestEventAsync");
                    return (404, $"{Client.DisplayTextClass.TextErrorException} {e.Message}");
                }
            }
        }
    }
}
