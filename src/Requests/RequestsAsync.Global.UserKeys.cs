/*
 * Uploads an identity-verification request as multipart form data: an access token, a name, a
 * message and up to two image files, posted to the AddUserKeys endpoint. The method checks
 * connectivity and login first, builds the form, and sends it through the shared
 * HttpClientHelper.Client. It then reads the JSON reply as a MessageObject and, when its Status is
 * not 200, reads it again as an ErrorObject. Callers get a tuple of 200 with the message, 400 with
 * the error object, or 404 with an "Error: " string for any exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        { 
            /// <summary>
            /// Send an identity verification request with a personal image and a passport image
            /// </summary>
            public static async Task<(int apiStatus, object respond)> AddUserKeysAsync(string name ,string message, string pathYourImage , string pathPassportImage)
            {
                // Every failure, including the two guard checks below, lands in the catch and
                // comes back as 404, so that 404 is not an HTTP status sent by the server.
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("Text_Please_Check_Your_Internet")); 
                    if (string.IsNullOrEmpty(InitializeWoWonder.Tools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("Text_Login_ERROR_Code_400"));

                    // A fresh GUID is the multipart boundary, so each request gets its own
                    // separator; the using disposes the form together with the parts added to it
                    // when the method exits.
                    using var multi = new MultipartFormDataContent(Guid.NewGuid().ToString()); 
                    multi.Add(new StringContent(InitializeWoWonder.Tools.A(AppCore.DE.Js)), "access_token");
                    multi.Add(new StringContent(name), "name");
                    multi.Add(new StringContent(message), "message");  
                    // Each image is optional: a null or empty path skips its part, so the form can
                    // carry zero, one or two files.
                    if (!string.IsNullOrEmpty(pathYourImage))
                    {
                        var video1 = new StreamContent(File.OpenRead(pathYourImage));
                        // The MIME type is looked up from the text after the last dot, so "me.jpg"
                        // gives "jpg"; the file name keeps what follows the last backslash and
                        // then the last slash, so "C:\a\me.jpg" and "/sdcard/me.jpg" both send
                        // "me.jpg".
                        video1.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(pathYourImage.Split('.').LastOrDefault()));
                        video1.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                        {
                            Name = "your_image",
                            FileName = pathYourImage.Split('\\').LastOrDefault()?.Split('/').LastOrDefault() 
                        };
                        multi.Add(video1);
                    }
                    // Same part layout as the first image, under the form field name
                    // passport_image.
                    if (!string.IsNullOrEmpty(pathPassportImage))
                    {
                        var video1 = new StreamContent(File.OpenRead(pathPassportImage));
                        video1.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(pathPassportImage.Split('.').LastOrDefault()));
                        video1.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                        {
                            Name = "passport_image",
                            FileName = pathPassportImage.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                        };
                        multi.Add(video1);
                    } 

                    // Current.AccessToken is appended to the endpoint URL, while the form
                    // separately carries its own access_token field.
                    var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeWoWonder.Endpoints.AddUserKeys + Current.AccessToken),
                        Method = HttpMethod.Post , 
                        Content = multi
                    };
                    request.Headers.Add("sessionToken", new[] { "YOUR_SESSION_TOKEN" });
                       
                    var respond = await HttpClientHelper.Client.SendAsync(request);
                    var response = await respond.Content.ReadAsStringAsync();

                    // Only a reply whose Status is 200 counts as success; a reply that is not
                    // valid JSON makes DeserializeObject throw and ends up as 404 instead of 400.
                    var dataMessage = JsonConvert.DeserializeObject<MessageObject>(response);
                    if (dataMessage != null && dataMessage.Status == 200)
                    {
                        return (200, dataMessage);
                    }
                     
                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, dataError);
                }
                catch (Exception exception)
                {
                    // The exception is passed to Methods.DisplayReportResultTrack before its
                    // message is returned to the caller.
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "Error: " + exception.Message);
                }
            }
        }
    }
}
