/*
 * Sends marketplace product uploads, typing indicators and chat messages to a remote HTTP API,
 * each through the shared client held by HttpClientHelper. Every method first checks that
 * Methods.State is initialized and that Current.AccessToken is set, then builds a form body that
 * repeats the access token already appended to the endpoint URL. The reply body is deserialized
 * into a success type when its own Status field is 200, otherwise into ErrorObject, and the HTTP
 * status line itself is never consulted. Any exception is reported through
 * Methods.DisplayReportResult and turned into a 404 tuple carrying the message text, so callers
 * branch on the returned integer rather than catching.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Message;
using GaldaLia.Classes.Posts;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        //##############################################
        //   Market 
        //##############################################

        #region Market

        public static partial class Market
        {
            /// <summary>
            /// Uploads product fields plus any local image files in one multipart POST;
            /// productRemoveImages is passed through as an opaque string for the server to
            /// interpret.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> AddProductAsync(
                string productId, string productTitle, string productDescription, string productLocation,
                string productPrice, string productCategory, string productType, string productCurrency,
                string productRemoveImages, List<Attachments> attachments)
            {
                try
                {
                    // Both guard checks throw inside the try, so an uninitialized state or a
                    // missing token yields the (404, "Exception ...") tuple rather than
                    // propagating to the caller.
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(ApiRequest.ExceptionClientCode("d37d62c23dfb54707165f3a2be4ee7ae"));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(ApiRequest.ExceptionClientCode("f1971e14da287b23865f0b941c882edc"));

                    // A fresh GUID is used as the multipart boundary so the separator text is very
                    // unlikely to appear inside any field or file body.
                    var id = Guid.NewGuid().ToString();
                    // Create the multipart data list
                    using var multiPartFormData = new MultipartFormDataContent(id)
                    {
                        {new StringContent(Current.AccessToken), "access_token"},
                        {new StringContent(productId), "product_id"},
                        {new StringContent(productTitle), "product_title"},
                        {new StringContent(productDescription), "product_description"},
                        {new StringContent(productLocation), "product_location"},
                        {new StringContent(productPrice), "product_price"},
                        {new StringContent(productCategory), "product_category"},
                        {new StringContent(productType), "product_type"},
                        {new StringContent(productCurrency), "product_currency"},
                        {new StringContent(productRemoveImages), "product_remove_images"}
                    };

                    // Find the file in the file path
                    if (attachments.Count > 0)
                        foreach (Attachments attachment in attachments)
                        {
                            // Entries whose FileUrl contains "http" are treated as already hosted
                            // and are skipped, so only local paths are streamed; a null list or a
                            // null FileUrl throws here and ends as the 404 result.
                            if (!attachment.FileUrl.Contains("http"))
                            {
                                // Add attachment to the multi File http Content

                                var fileStream = new StreamContent(File.OpenRead(attachment.FileUrl));
                                // The MIME type comes from the text after the last dot, e.g.
                                // "C:\img\shoe.png" gives "png".
                                fileStream.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(attachment.FileUrl?.Split('.').LastOrDefault()));
                                // Every file shares the part name "files[]" so the server receives
                                // them as an array; FileName strips both backslash and slash
                                // directories, so "C:\img\shoe.png" becomes "shoe.png".
                                fileStream.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                {
                                    Name = "files[]",
                                    FileName = attachment.FileUrl?.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                                };

                                // The file is read lazily from the open stream when the request
                                // body is sent, so the path must still be readable at SendAsync
                                // time.
                                multiPartFormData.Add(fileStream);
                            }
                        }

                    // Create an POST request with the attachment in and accept JSON
                    var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(WoWonderTools.GetAddProductApi() + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multiPartFormData
                    };

                    // Accept compressed responses
                    request.Headers.Add("Accept-Encoding", "gzip, deflate");

                    // SendAsync is used instead of PostAsync so the Accept-Encoding header can be
                    // set on this single request without touching the shared client's default
                    // headers.
                    var response = await HttpClientHelper.Client.SendAsync(request);

                    // Get the response
                    string result = await response.Content.ReadAsStringAsync();
                    // Success is decided only by the Status field in the JSON body; non-JSON text
                    // makes the deserializer throw and ends in the 404 branch.
                    var data = JsonConvert.DeserializeObject<MessageObject>(result);
                    if (data != null && data.Status == 200)
                    {

                        return (200, data);
                    }
                    else
                    {
                        // Error
                        var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                        // An empty body deserializes to null on both attempts, so the caller can
                        // receive (400, null).
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult("WoWonderAPI--->>" + e.Message);
                    // The respond object is a plain string in this branch, while the other
                    // branches return typed objects, so callers must check the code before
                    // casting.
                    return (404, "Exception " + e.Message);
                }
            }
        }

        #endregion


        //########################
        //    Messages
        //########################

        #region Messages

        public static partial class Message
        {
            /// <summary>
            /// Tells the server that the current user's typing state toward userId has changed;
            /// status is sent unchanged as the "type" field.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> SetChatTypingStatusAsync(string userId, string status)
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(ApiRequest.ExceptionClientCode("d8d78d2d54f1a156ef48ebdd75b9495e"));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(ApiRequest.ExceptionClientCode("f063a1b7ed90a687981055ebf3a459be"));

                    // URL-encoded form content suffices here because no file is attached.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("to_user_id", userId),
                        new KeyValuePair<string, string>("type", status)
                    });

                    // The token is also appended to the endpoint address returned by
                    // WoWonderTools, duplicating the access_token form field.
                    var response = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetSetChatTypingStatusApi() + Current.AccessToken, formContent);
                    var result = await response.Content.ReadAsStringAsync();

                    // Uses the same Status == 200 test and error fallback as the product upload.
                    var data = JsonConvert.DeserializeObject<MessageObject>(result);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }
                    else
                    {
                        // Error
                        var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult("WoWonderAPI--->>" + e.Message);
                    return (404, "Exception " + e.Message);
                }
            }

            /// <summary>
            /// Sends one chat message whose kind is defined by which optional arguments are
            /// non-empty; every optional field defaults to "" and is omitted from the body when
            /// empty, so callers fill only what the message carries.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> SendMessageAsync(string userId, string messageHashId, string text = "", string contact = "", string filePath = "", string imageUrl = "", string stickerId = "", string gifUrl = "", string productId = "", string lat = "", string lng = "", string storyId = "", string replyId = "")
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(ApiRequest.ExceptionClientCode("123e2e39c6c9454db05e611f10d0ff08"));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(ApiRequest.ExceptionClientCode("b7370ba7a3f7aade5d6c1f89a07e9570"));

                    // Create the multipart data list
                    using var multiPartFormData = new MultipartFormDataContent(Guid.NewGuid().ToString()) {
                        { new StringContent(Current.AccessToken ), "access_token" },
                        { new StringContent(userId), "user_id" },
                        { new StringContent(messageHashId), "message_hash_id" }
                    };

                    // Add data Http Content
                    if (!string.IsNullOrEmpty(text))
                        multiPartFormData.Add(new StringContent(text), "text");

                    //Add contact Http Content
                    if (!string.IsNullOrEmpty(contact))
                        multiPartFormData.Add(new StringContent(contact), "contact");

                    //Add imageUrl Http Content
                    if (!string.IsNullOrEmpty(imageUrl))
                        multiPartFormData.Add(new StringContent(imageUrl), "image_url");

                    //Add stickerId Http Content
                    if (!string.IsNullOrEmpty(stickerId))
                        multiPartFormData.Add(new StringContent(stickerId), "sticker_id");

                    //Add gifUrl Http Content
                    if (!string.IsNullOrEmpty(gifUrl))
                        multiPartFormData.Add(new StringContent(gifUrl), "gif");

                    //Add productId Http Content
                    if (!string.IsNullOrEmpty(productId))
                        multiPartFormData.Add(new StringContent(productId), "product_id");

                    //Add storyId Http Content
                    if (!string.IsNullOrEmpty(storyId))
                        multiPartFormData.Add(new StringContent(storyId), "story_id");

                    //Add replyId Http Content
                    if (!string.IsNullOrEmpty(replyId))
                        multiPartFormData.Add(new StringContent(replyId), "reply_id");

                    //Add location Http Content
                    if (!string.IsNullOrEmpty(lat) && !string.IsNullOrEmpty(lng))
                    {
                        // Location is attached only when both coordinates are present; a lat
                        // without lng is silently dropped.
                        multiPartFormData.Add(new StringContent(lat), "lat");
                        multiPartFormData.Add(new StringContent(lng), "lng"); 
                    }

                    // A non-empty filePath routes through the SendAsync branch, which returns from
                    // inside it, so the PostAsync path further down runs only for messages without
                    // a file.
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        // Splitting on both separators makes "C:\chat/voice.mp3" yield the file
                        // name "voice.mp3".
                        var filename = filePath.Split('\\', '/').Last();
                        // The MIME lookup uses the text after the last dot of the whole path, here
                        // "mp3".
                        var mimeType = MimeTypeMap.GetMimeType(filePath.Split('.').Last());

                        // Add attachment to the multi File http Content
                        if (File.Exists(filePath))
                        {
                            // If the file does not exist, no file part is added but the message is
                            // still sent with its other fields.
                            var fileStream = new StreamContent(File.OpenRead(filePath));
                            fileStream.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
                            fileStream.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                            {
                                Name = "file",
                                FileName = filename
                            };

                            // Unlike product uploads, message files go under the single part name
                            // "file".
                            multiPartFormData.Add(fileStream);
                        }

                        // Create an POST request with the attachment in and accept JSON
                        var request = new HttpRequestMessage
                        {
                            RequestUri = new Uri(WoWonderTools.GetSendMessageApi() + Current.AccessToken),
                            Method = HttpMethod.Post,
                            Content = multiPartFormData
                        };

                        // Accept compressed responses
                        request.Headers.Add("Accept-Encoding", "gzip, deflate");

                        // This request asks for gzip or deflate encoding, which the file-less path
                        // below does not.
                        var response = await HttpClientHelper.Client.SendAsync(request);

                        // Get the response
                        var result = await response.Content.ReadAsStringAsync();
                        // Message replies deserialize into SendMessageObject instead of
                        // MessageObject.
                        var data = JsonConvert.DeserializeObject<SendMessageObject>(result);
                        if (data != null && data.Status == 200)
                        {
                            return (200, data);
                        }
                        else
                        {
                            // Error
                            var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                            return (400, error);
                        }
                    }

                    // File-less messages post the same multipart body directly, without the extra
                    // Accept-Encoding header.
                    var response2 = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetSendMessageApi() + Current.AccessToken, multiPartFormData);

                    // Get the response
                    var result2 = await response2.Content.ReadAsStringAsync();
                    // Same result handling as the file branch, so both paths give callers
                    // identical return shapes.
                    var data2 = JsonConvert.DeserializeObject<SendMessageObject>(result2);
                    if (data2 != null && data2.Status == 200)
                    {
                        return (200, data2);
                    }
                    else
                    {
                        // Error
                        var error = JsonConvert.DeserializeObject<ErrorObject>(result2);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    // The report text is prefixed with a fixed tag, and the caller receives only
                    // the exception message without the stack.
                    Methods.DisplayReportResult("WoWonderAPI--->>" + e.Message);
                    return (404, "Exception " + e.Message);
                }
            }


        }

        #endregion

    }
}
