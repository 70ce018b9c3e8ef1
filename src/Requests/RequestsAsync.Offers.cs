/*
 * Wraps three offer actions against one offer endpoint: listing, creating with an uploaded file,
 * and editing, told apart by the type field. Each method runs the same sequence of guard checks,
 * building the body, sending through the retry helper, then parsing the reply. It returns 200 with
 * the typed result, 400 with an ErrorObject, or 404 with a prefixed exception message. Only
 * creation builds multipart content with a file part, while the other two send form-encoded
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using InitializeWoWonder;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Offers;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Offers
        {
            /// <summary>
            /// Fetch offers posts
            /// </summary>
            public static async Task<(int apiStatus, object result)> FetchOffersPostAsync(string limit = "25", string offset = "0")
            {
                try
                {
                    // Guard failures throw inside the try, so they come back as the 404 tuple
                    // instead of escaping to the caller.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(WoWonderTools.BinaryD(StringEncrypt.Clear_Json_Comp));

                    if (string.IsNullOrEmpty(WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(WoWonderTools.BinaryD(StringEncrypt.No_Loginin));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token",  WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "fetch_offers_post"),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("limit", limit),
                    });

                    //Sent Request to server
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Variables.OfferActions + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<FetchOffersObject>(respond);
                    // The null-conditional comparison is false for a null parse, so a null or
                    // unparsable body goes to the error branch.
                    if (data?.ApiStatus == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        var data2 = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        return (400, data2);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // Unlike the nearby-shops call, the message carries a fixed prefix.
                    return (404, "Oops, something went wrong " + e.Message);
                }
            }

            /// <summary>
            /// Create Offer
            /// </summary>
            public static async Task<(int apiStatus, object result)> CreateOfferAsync(Dictionary<string, string> dict, string filePath)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(WoWonderTools.BinaryD(StringEncrypt.Clear_Json_Listenin));

                    if (string.IsNullOrEmpty(WoWonderTools.Q(AppCore.DE.Js)))
                        throw new System.Exception(WoWonderTools.BinaryD(StringEncrypt.No_Logins));

                    // A missing path throws before the file is opened. A path to a nonexistent
                    // file instead fails in File.OpenRead, and both cases reach the 404 branch.
                    if (string.IsNullOrEmpty(filePath))
                        throw new Exception("No file Path to upload");

                    var postData = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "create")
                    };
                    // Caller fields follow access_token and type. A caller key named type or
                    // access_token is added as a second field rather than replacing the first. A
                    // null dict makes Select throw ArgumentNullException, which is caught below.
                    postData.AddRange(dict.Select(item => new KeyValuePair<string, string>(item.Key, item.Value)));
                      
                    // The using declaration keeps the stream open until the method returns, which
                    // covers every send attempt.
                    using var fileStream = System.IO.File.OpenRead(filePath);
                    // Splitting on both separators handles either path style, so "/sdcard/pic.jpg"
                    // gives "pic.jpg", and the text after the last dot, "jpg", selects the MIME
                    // type. A path with no dot passes the whole path as the extension.
                    var fileName = filePath.Split('\\', '/').Last();
                    string file = MimeTypeMap.GetMimeType(filePath.Split('.').Last());

                    var streamContent = new StreamContent(fileStream);
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue(file);
                    // The file goes in the form part named avatar, keeping its own file name.
                    streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "avatar",
                        FileName = fileName
                    };

                    // A fresh GUID is used as the multipart boundary on each call.
                    var content = new MultipartFormDataContent(Guid.NewGuid().ToString());

                    foreach (var item in postData)
                    {
                        content.Add(new StringContent(item.Value), item.Key);
                    }

                    content.Add(streamContent);

                    var requestMessage = new HttpRequestMessage
                    {
                        RequestUri = new Uri(Variables.OfferActions + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = content
                    };

                    // The header is set on the original message, and each retry attempt sends
                    // requestMessage.Copy(), because HttpClient will not send the same
                    // HttpRequestMessage instance twice.
                    requestMessage.Headers.Add("Accept-Language", new[] { "en-US" });

                    //Sent Request to server
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(requestMessage.Copy()), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<CreateOfferObject>(respond);
                    if (data?.ApiStatus == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        var data2 = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        return (400, data2);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Oops, something went wrong " + e.Message);
                }
            }

            /// <summary>
            /// Edit Offer
            /// </summary>
            public static async Task<(int apiStatus, object result)> EditOfferAsync(Dictionary<string, string> dict)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception (WoWonderTools.BinaryD(StringEncrypt.Clear_Json_List));

                    if (string.IsNullOrEmpty(WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(WoWonderTools.BinaryD(StringEncrypt.No_Loginied));

                    var postData = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "edit")
                    };
                    // As in creation, caller fields are appended after access_token and type, but
                    // the result is sent form-encoded with no file part.
                    postData.AddRange(dict.Select(item => new KeyValuePair<string, string>(item.Key, item.Value)));

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(postData);

                    //Sent Request to server
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Variables.OfferActions + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // Success here is read from Status rather than ApiStatus, as in the other two
                    // methods, and it also requires a non-null parse.
                    var data = JsonConvert.DeserializeObject<MessageOfferObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        // Any non-success body, whatever status it reports, is returned as an
                        // ErrorObject under 400.
                        var data2 = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        return (400, data2);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Oops, something went wrong " + e.Message);
                }
            }
        }
    }
}
