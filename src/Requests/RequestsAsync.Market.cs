/*
 * Sends market product requests: one creates a product listing with optional file uploads, one
 * fetches a filtered list of products. Both require an initialized app state and a non-empty
 * access token, which is sent as the "hash" field and appended to the endpoint URL. Results come
 * back as a (code, data) pair in which 404 always means an exception was caught and logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using InitializeBriteRio;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;
using GaldaLia.Classes.Product;
using Attachments = GaldaLia.Classes.Posts.Attachments;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Market
        {
            /// <summary>
            /// Builds a multipart form of the product fields plus one "file" part per attachment,
            /// posts it, and returns (200, parsed product) when Status is 200 or (400, error
            /// object) otherwise.
            /// </summary>
            public static async Task<(int Code, object Data)> CreateProductAsync(string productTitle, string productDescription, string productLocation,
                string productPrice, string productCurrency, string productCategory, string productType, List<Attachments> attachments)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(UserDetails.BinaryD("ErrorIdException"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(UserDetails.BinaryD("ErrorIdException"));

                    // A fresh GUID serves as the multipart boundary string, so it will not appear
                    // inside the field values.
                    var boundary = Guid.NewGuid();
                    // Disposing the multipart content at the end of the method also disposes the
                    // file streams added to it.
                    using var multipartContent = new MultipartFormDataContent(boundary + "")
                    {
                        {new StringContent(Current.AccessToken), "hash" },
                        {new StringContent(productTitle), "product_title" },
                        {new StringContent(productDescription), "product_description" },
                        {new StringContent(productLocation), "product_location" },
                        {new StringContent(productPrice), "product_price" },
                        {new StringContent(productCategory), "product_category" },
                        {new StringContent(productType), "product_type" },
                        {new StringContent(productCurrency), "product_currency" },
                    };

                    // A null attachments list throws here and ends as 404; an empty list simply
                    // sends no file parts.
                    if (attachments.Count > 0)
                    {
                        foreach (var item in attachments)
                        {
                            // Each file is opened from its local path; a missing file throws and
                            // the whole request becomes 404.
                            var fileStreamContent1 = new StreamContent(System.IO.File.OpenRead(item.FileUrl));
                            // The MIME type is looked up from the text after the last dot, e.g.
                            // "photo.png" gives "png".
                            fileStreamContent1.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(item.FileUrl?.Split('.').LastOrDefault()));
                            // Every file part shares the field name "file"; the file name keeps
                            // only the last segment after either separator, so "C:\pics\a.jpg"
                            // becomes "a.jpg" and "/data/b.png" becomes "b.png".
                            fileStreamContent1.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                            {
                                Name = "file",
                                FileName = item.FileUrl?.Split('\\')?.LastOrDefault()?.Split('/')?.LastOrDefault()
                            };
                            multipartContent.Add(fileStreamContent1);
                        }
                    }

                    var request = new HttpRequestMessage()
                    {
                        RequestUri = new Uri(WRecourses.GetUrlProduct + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = multipartContent
                    };
                    request.Headers.Add("Accept-Encoding", new[] { "gzip,deflate,br" });

                    // The factory sends request.Copy() rather than request itself, since an
                    // HttpRequestMessage cannot be sent twice and the helper may call the factory
                    // more than once.
                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.SendAsync(request.Copy()), 4)).Content.ReadAsStringAsync();
                    var json = JsonConvert.DeserializeObject<CreateProductObject>(response);
                    if (json != null && json.Status == 200)
                    {
                        // Re-checks initialization after the network wait before a success result
                        // is returned.
                        if (!Methods.State.IsInitialized)
                            throw new Exception(UserDetails.BinaryD("ErrorIdException"));

                        return (200, json);
                    }

                    var errorJson = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, errorJson);
                }
                catch (Exception e)
                {
                    Methods.SaveApiCrashLogs(e, "Market_Async", "CreateProductAsync ", 97);
                    return (404, "The code is wrong or missing( CreateProductAsync ): " + e.Message);
                }
            }

            /// <summary>
            /// Posts all filter fields, empty strings by default, and leaves turning the response
            /// into a result pair to HttpClientHelper.ReadProductsAsync.
            /// </summary>
            public static async Task<(int Code, object Data)> GetProductsAsync(string userId = "", string limit = "", string offset = "",
                string categoryId = "", string keyword = "", string distance = "")
            {
                HttpResponseMessage response;
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(UserDetails.BinaryD("ErrorIdException"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(UserDetails.BinaryD("ErrorIdException"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("hash", Current.AccessToken),
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("category_id", categoryId),
                        new KeyValuePair<string, string>("keyword", keyword),
                        new KeyValuePair<string, string>("distance", distance),
                    });
                    response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WRecourses.GetUrlGetProducts + Current.AccessToken, formContent), 4);
                    // Whatever pair the reader returns is passed to the caller unchanged; only
                    // exceptions are turned into the 404 result here.
                    var responseBody = await Task.Run(() => HttpClientHelper.ReadProductsAsync(response));
                    return responseBody;
                }
                catch (Exception e)
                {
                    Methods.SaveApiCrashLogs(e, "Market_Async_Api", "GetProductsAsync ", 140);
                    return (404, "The code is wrong or missing( GetProductsAsync ): " + e.Message);
                }
            }
        }
    }
}
