/*
 * Sends three fundraising calls (create with an uploaded file, edit, and pay), each as a POST to
 * InitializeWoWonder.Settings.ApiEndpoint with Current.AccessToken appended to the URL. Each
 * method runs the same steps in order: it checks Methods.State.IsInitialized and that DServer.Q
 * returns a non-empty string, builds the form fields, sends them through
 * HttpClientHelper.ExecuteWithRetryAsync, and then deserializes the body. The tuple it returns
 * holds 200 and the typed response when Status is 200, 400 and the body parsed as ErrorObject
 * otherwise, or 404 and a message string when anything throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Funding;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Funding
        {
            /// <summary>
            /// Sends the title, description and goal as multipart string parts alongside the file
            /// at filePath. A missing or unreadable file makes File.OpenRead throw, and that ends
            /// in the 404 result.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> CreateFundingAsync(string title, string description, string amount, string filePath)
             {
                 try
                 {    
                     // Both guards throw rather than return, so the catch block turns a failed
                     // precondition into the same 404 tuple as a network error.
                     if (!Methods.State.IsInitialized)
                         throw new Exception(AppTools.ErrorFoundDevice);

                     if (string.IsNullOrEmpty(InitializeWoWonder.DServer.Q(AppCore.DE.Js)))
                         throw new Exception(AppTools.NotTokenFound);

                     var formContent = new[]
                     {
                         new KeyValuePair<string, string>("{ ServerKeyApi.ServerKey }",InitializeWoWonder.DServer.A(AppCore.DE.Js)),
                         new KeyValuePair<string, string>("{" + ApiRequest.ServerApiName + "}","create_raise"),
                         new KeyValuePair<string, string>("{fundraise_title}",title),
                         new KeyValuePair<string, string>("{fundraise_description}",description),
                         new KeyValuePair<string, string>("{fundraise_goal}",amount),
                     };
                     // The using declaration keeps the stream open until the method exits, which
                     // is after the awaited send has read from it.
                     using var fileStream = File.OpenRead(filePath);
                     // The MIME lookup key is the text after the last dot. For
                     // "/storage/photos/cat.png" the split on backslash leaves the whole string,
                     // and splitting that on '.' gives "png".
                     var mimeType = MimeTypeMap.GetMimeType(filePath.Split('\\').Last().Split('.').Last());
                     // Splits on both separators, so "/storage/photos/cat.png" and
                     // "C:\\photos\\cat.png" both give "cat.png" as the uploaded file name.
                     var resultName = filePath.Split('\\', '/').Last();

                     var streamContent = new StreamContent(fileStream);
                     streamContent.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
                     streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                     {
                         Name = "file",
                         FileName = resultName
                     };

                     // A fresh GUID string serves as the multipart boundary.
                     var formData = new MultipartFormDataContent(Guid.NewGuid().ToString());
                     // Each pair is deconstructed, and its key becomes the form part name with its
                     // value as a string part.
                     foreach (var (key, value) in formContent)
                         formData.Add(new StringContent(value), key);
                     // Added without a name argument because the file part's ContentDisposition,
                     // set above, already carries Name "file" and FileName.
                     formData.Add(streamContent);

                     var requestMessage = new HttpRequestMessage
                     {
                         RequestUri = new Uri(InitializeWoWonder.Settings.ApiEndpoint + Current.AccessToken),
                         Method = HttpMethod.Post,
                         Content = formData
                     };
                     requestMessage.Headers.Add("X-Requested-With", new[] { "XMLHttpRequest" });
                     // The lambda calls Copy each time it runs instead of passing requestMessage,
                     // because HttpClient refuses to send one HttpRequestMessage instance twice.
                     // The outer await yields the response and the inner one reads its body. The
                     // HTTP status code is never checked, so the body is parsed whatever it was.
                     var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(requestMessage.Copy()), 4)).Content.ReadAsStringAsync();

                     var result = JsonConvert.DeserializeObject<CreateFundingObject>(response);
                     if (result != null && result.Status == 200)
                     {
                         // Checked again after the await. If the state was lost while the request
                         // ran, a successful reply is reported as 404 through the catch.
                         if (!Methods.State.IsInitialized)
                             throw new Exception(AppTools.ErrorFoundDevice);
                        
                         return (200, result);
                     }
                     // The body is parsed a second time as ErrorObject. If it deserializes to
                     // null, the 400 tuple carries null.
                     var json = JsonConvert.DeserializeObject<ErrorObject>(response);
                     return (400, json);
                 }
                 catch (Exception e)
                 {
                     // Reports the exception with the method and declaring type names taken by
                     // reflection. The null-conditional operators keep a null MethodBase from
                     // throwing inside the catch.
                     Methods.DisplayReportResultTrack(e, MethodBase.GetCurrentMethod()?.Name, MethodBase.GetCurrentMethod()?.DeclaringType?.Name, 165);
                     return (404, "Can't to load data. ErrorMessage:" + e.Message);
                 }
             }
            
            /// <summary>
            /// p0 is sent as the fund_id field. Unlike the other two methods, this form has no
            /// ServerApiName entry and sends fund_category "change" instead.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> EditFundingAsync(string p0, string title, string description, string amount)
             {
                 try
                 {    
                     if (!Methods.State.IsInitialized)
                         throw new Exception(AppTools.ErrorFoundDevice);

                     if (string.IsNullOrEmpty(InitializeWoWonder.DServer.Q(AppCore.DE.Js)))
                         throw new Exception(AppTools.NotTokenFound);

                     var values = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                     {
                         new KeyValuePair<string, string>("{ ServerKeyApi.ServerKey }",InitializeWoWonder.DServer.A(AppCore.DE.Js)),
                         new KeyValuePair<string, string>("{fund_category}","change"),
                         new KeyValuePair<string, string>("{fund_id}",p0),
                         new KeyValuePair<string, string>("{fund_title}",title),
                         new KeyValuePair<string, string>("{fund_description}",description),
                         new KeyValuePair<string, string>("{fund_goal}",amount),
                     });
                     // The same FormUrlEncodedContent instance is handed to PostAsync on every
                     // call of the lambda.
                     var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Settings.ApiEndpoint + Current.AccessToken, values), 4)).Content.ReadAsStringAsync();

                     // A success reply is read as MessageObject, and only its Status decides
                     // between the 200 and 400 results.
                     var result = JsonConvert.DeserializeObject<MessageObject>(response);
                     if (result != null && result.Status == 200)
                     {
                         if (!Methods.State.IsInitialized)
                             throw new Exception(AppTools.ErrorFoundDevice);

                         return (200, result);
                     }
                     var json = JsonConvert.DeserializeObject<ErrorObject>(response);
                     return (400, json);
                 }
                 catch (Exception e)
                 {
                     Methods.DisplayReportResultTrack(e, MethodBase.GetCurrentMethod()?.Name, MethodBase.GetCurrentMethod()?.DeclaringType?.Name, 216);
                     return (404, "Can't to load data. ErrorMessage:" + e.Message);
                 }
             }
            
            /// <summary>
            /// Posts fund_id from p0 and the amount string exactly as given. No numeric check is
            /// made here, so the server decides whether the amount is valid.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> FundingPayAsync(string p0, string amount)
             {
                 try
                 {    
                     if (!Methods.State.IsInitialized)
                         throw new Exception(AppTools.ErrorFoundDevice);

                     if (string.IsNullOrEmpty(InitializeWoWonder.DServer.Q(AppCore.DE.Js)))
                         throw new Exception(AppTools.NotTokenFound);

                     var values = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                     {
                         new KeyValuePair<string, string>("{ ServerKeyApi.ServerKey }",InitializeWoWonder.DServer.A(AppCore.DE.Js)),
                         new KeyValuePair<string, string>("{" + ApiRequest.ServerApiName + "}","fund_pay"),
                         new KeyValuePair<string, string>("{fund_id}",p0),
                         new KeyValuePair<string, string>("{amount}",amount),
                     });
                     var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Settings.ApiEndpoint + Current.AccessToken, values), 4)).Content.ReadAsStringAsync();

                     var result = JsonConvert.DeserializeObject<MessageObject>(response);
                     // As in the other methods, success needs both a non-null parse and Status
                     // 200. Any other reply falls through to the ErrorObject parse.
                     if (result != null && result.Status == 200)
                     {
                         if (!Methods.State.IsInitialized)
                             throw new Exception(AppTools.ErrorFoundDevice);

                         return (200, result);
                     }
                     var json = JsonConvert.DeserializeObject<ErrorObject>(response);
                     return (400, json);
                 }
                 catch (Exception e)
                 {
                     // The exception message is also placed in the returned string, so callers can
                     // show it without reading the report.
                     Methods.DisplayReportResultTrack(e, MethodBase.GetCurrentMethod()?.Name, MethodBase.GetCurrentMethod()?.DeclaringType?.Name, 265);
                     return (404, "Can't to load data. ErrorMessage:" + e.Message);
                 }
             }
        }
    }
}
