/*
 * Uploads an image of a bank receipt, together with price, description and a payment routing
 * field, as one multipart POST to the UploadBankReceipt address with Current.AccessToken appended.
 * The same connectivity and authentication checks run first. The reply is judged by its api_status
 * field: "200" yields (200, MessageObject) and any other value yields (400, ErrorObject). An empty
 * body yields (404, "Try again, Error: "), and any exception yields (404, "Error: " plus its
 * message) after Methods.DisplayReportResultTrack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Payments
        {
            public static async Task<(int respondCode, object respond)> UploadBankRecipeAsync(string paymentType, string price, string description, string pathImage, string fundId = "")
            {
                try
                {
                    if (!Methods.Network.IsConnected) throw new Exception(AppTools.GetResources.Message_No_Internet);
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception(AppTools.GetResources.Message_Unable_Authenticate);

                    var entries = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("price", price),
                        new KeyValuePair<string, string>("description", description),
                    };

                    // paymentType chooses which field carries the purpose. "pro" and "fund" go out
                    // as receipt-type, and "fund" also adds fund_id, which is empty if not
                    // supplied. Every other value, for example "wallet", is sent as
                    // wo_wallet=wallet.
                    if (paymentType == "pro")
                    {
                        entries.Add(new KeyValuePair<string, string>("receipt-type", paymentType));
                    }
                    else if (paymentType == "fund")
                    {
                        entries.Add(new KeyValuePair<string, string>("receipt-type", paymentType));
                        entries.Add(new KeyValuePair<string, string>("fund_id", fundId));
                    }
                    else
                    {
                        entries.Add(new KeyValuePair<string, string>("wo_wallet", paymentType));
                    }

                    var fileName = pathImage.Split('\\', '/').Last();
                    var type = MimeTypeMap.GetMimeType(pathImage.Split('.').Last());
                    // File.OpenRead throws if pathImage does not exist, so a missing image ends in
                    // the catch block as a 404 before any request is sent.
                    using var streamContent = new StreamContent(File.OpenRead(pathImage));
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue(type);
                    // The image part is named "image" and carries the last path segment as its
                    // file name. For example, "/sdcard/r.jpg" gives "r.jpg", with the MIME type
                    // looked up from "jpg".
                    streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "image",
                        FileName = fileName
                    };

                    var multiContent = new MultipartFormDataContent(Guid.NewGuid().ToString());
                    foreach (var keyValuePair in entries)
                    {
                        // Text fields are added in list order, all before the image part.
                        multiContent.Add(new StringContent(keyValuePair.Value), keyValuePair.Key);
                    } 
                    multiContent.Add(streamContent);

                    var request = new HttpRequestMessage()
                    {
                        RequestUri = new Uri(InitializeWoWonder.APIRequestController.UploadBankReceipt + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multiContent
                    };
                    request.Headers.Add("Access-Control-Allow-Origin", new[] { "*" });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4);
                    var releases = await respond.Content.ReadAsStringAsync();
                    if (string.IsNullOrEmpty(releases)) return (404, "Try again, Error: " + releases);
                    // api_status is compared as text, so both a numeric 200 and the string "200"
                    // pass. A reply that is not a JSON object makes JObject.Parse throw, which the
                    // catch block returns as 404.
                    if (JObject.Parse(releases)["api_status"]?.ToString() == "200")
                    {
                        var json = JsonConvert.DeserializeObject<MessageObject>(releases);
                        return (200, json);
                    }
                    else
                    {
                        var data = JsonConvert.DeserializeObject<ErrorObject>(releases);
                        return (400, data);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error: " + e.Message);
                }
            }
        }
    }
}
