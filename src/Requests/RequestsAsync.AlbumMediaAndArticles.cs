/*
 * Sends album and article requests to the server over the shared HTTP client and reduces every
 * reply to a status code paired with a parsed object or a message. Each method first checks that
 * Methods.State is initialized and that ConfigWoWonder.Q gives a non-empty value for
 * AppCore.DE.Js, throwing otherwise so that its own catch block handles the failure. The two album
 * methods build a multipart form with the device id, the server key and either a post id or a
 * name, attach each file as a stream part, and post it to the CreateAlbum endpoint with the access
 * token appended. The article method posts URL-encoded paging and filter fields instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Articles;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        #region Album

        public static partial class Album
        {
            /// <summary>
            /// Posts the attachments against an existing post id. Returns (200, CreateAlbumObject)
            /// when the body parses with Status 200, and (400, ErrorObject) otherwise. Any
            /// exception, including a failed guard below, returns (404, message), so callers never
            /// see a thrown exception.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> AddMediaToAlbumPostAsync(string postId, ObservableCollection<Attachments> postAttachments)
            {
                try
                {
                    // A guard failure throws inside the try, so the caller gets the 404 tuple
                    // rather than an exception.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.ConfigWoWonder.BinaryD("-106\u007f{lbx\"0%lym4}+\u007fc|~r&5\u0003/\u007ff~~\u001e\n\u001brJH{!O}.E|;7&sw[1", 40458));

                    if (string.IsNullOrEmpty(InitializeWoWonder.ConfigWoWonder.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.ConfigWoWonder.BinaryD("87\u007f|jg\\,^,-6 S|g'{~okx f~rficz{FJRamyu\u007fJYd', \u0004!\u0004.t\u0003\u0004", 41440));

                    // The boundary is a fresh GUID for each request. The using declaration
                    // disposes the multipart content, and the stream parts added to it below, when
                    // the method exits.
                    using var data = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        { new StringContent(InitializeWoWonder.ConfigWoWonder.A(AppCore.DE.Js)), "device_id" },
                        { new StringContent("YOUR_SERVER_KEY"), "server_key" },
                        { new StringContent(postId), "post_id" }
                    };

                    // An empty collection still sends the request with only the three text fields.
                    // A null collection throws here and ends as a 404.
                    if (postAttachments.Count > 0)
                    {
                        foreach (var attachments in postAttachments)
                        {
                            // File.OpenRead throws for a missing or unreadable path, so one bad
                            // attachment aborts the whole request with 404.
                            var fileStream = new StreamContent(File.OpenRead(attachments.FileUrl));
                            // The extension is the text after the last dot. For example,
                            // "C:\pics\a.b.jpg" gives "jpg", which is then mapped to the part's
                            // content type.
                            fileStream.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(attachments.FileUrl?.Split('.').LastOrDefault()!));
                            // The part name is the attachment's TypeAttachment. The file name
                            // strips directories split by either separator, so "dir\sub/photo.png"
                            // becomes "photo.png".
                            fileStream.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                            {
                                Name = attachments.TypeAttachment,
                                FileName = attachments.FileUrl?.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                            };

                            // The part is added without a name argument, so it relies on the
                            // ContentDisposition set just above for its field name and file name.
                            data.Add(fileStream);
                        }
                    }

                    var myContent = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeWoWonder.Endpoints.CreateAlbum + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = data,
                        Headers = { { "User-Agent", "87\u007f|jg\\,^,-6 S|g'{~okx f~rficz{FJRamyu\u007fJYd', \u0004!\u0004.t\u0003\u0004" } }
                    };

                    // The HTTP status code of the response is not checked. Only the JSON body
                    // decides the outcome.
                    var response = await HttpClientHelper.Client.SendAsync(myContent).ConfigureAwait(false);
                    var result = await response.Content.ReadAsStringAsync();

                    // Success depends on the body's own Status field. A null parse or any other
                    // status falls through to the error parse.
                    var json = JsonConvert.DeserializeObject<CreateAlbumObject>(result);
                    if (json != null && json.Status == 200)
                    {
                        return (200, json);
                    }

                    // A body that is not valid JSON makes DeserializeObject throw, and the catch
                    // then returns 404 instead of 400.
                    var jsonError = JsonConvert.DeserializeObject<ErrorObject>(result);
                    return (400, jsonError!);

                }
                catch (Exception e)
                {
                    CrashReport.WriteText(e, "Add_Album {CreateAlbumAsync} ", "\\\u007fkT}gzg ");
                    return (404, e.Message);
                }
            }

            /// <summary>
            /// Follows the same steps as AddMediaToAlbumPostAsync, but sends the album name in the
            /// "name" field instead of "post_id" and uses a plain User-Agent value.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> AddAlbumMediaAsync(string albumName, ObservableCollection<Attachments> postAttachments)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.ConfigWoWonder.BinaryD("=-\u007fyj2\u0005+ \"'f\u0010wftqqY%\u0002}c!s,e/A8+1.B28f\t\u001f\u0011", 40090));

                    if (string.IsNullOrEmpty(InitializeWoWonder.ConfigWoWonder.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.ConfigWoWonder.BinaryD("\u00014?#\u0007;\u001f%v%7fw\u000b%\u0002kdbb7\u001c.\u007fr*u*~q4u*3.4EHPg~'Jt9\u001f|\"\u000f\u001f\u0019", 44145));

                    using var data = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        { new StringContent(InitializeWoWonder.ConfigWoWonder.A(AppCore.DE.Js)), "device_id" },
                        { new StringContent("YOUR_SERVER_KEY"), "server_key" },
                        { new StringContent(albumName), "name" }
                    };

                    if (postAttachments.Count > 0)
                    {
                        foreach (var attachments in postAttachments)
                        {
                            var fileStream = new StreamContent(File.OpenRead(attachments.FileUrl));
                            fileStream.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(attachments.FileUrl?.Split('.').LastOrDefault()!));
                            fileStream.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                            {
                                Name = attachments.TypeAttachment,
                                FileName = attachments.FileUrl?.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                            };

                            data.Add(fileStream);
                        }
                    }

                    var myContent = new HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeWoWonder.Endpoints.CreateAlbum + Current.AccessToken),
                        Method = HttpMethod.Post,
                        Content = data,
                        Headers = { { "User-Agent", "GaldaLia" } }
                    };

                    var response = await HttpClientHelper.Client.SendAsync(myContent).ConfigureAwait(false);
                    var result = await response.Content.ReadAsStringAsync();

                    // As in the method above, the body's Status field rather than the HTTP
                    // response code selects between the 200 and 400 results.
                    var json = JsonConvert.DeserializeObject<CreateAlbumObject>(result);
                    if (json != null && json.Status == 200)
                    {
                        return (200, json);
                    }

                    var jsonError = JsonConvert.DeserializeObject<ErrorObject>(result);
                    return (400, jsonError!);

                }
                catch (Exception e)
                {
                    // Failures are logged through CrashReport before the exception message is
                    // returned with code 404.
                    CrashReport.WriteText(e, "Add_Album {CreateAlbumAsync} ", "87\u007fzkjliq ");
                    return (404, e.Message);
                }
            }
        }

        #endregion

        #region Article

        public static partial class Article
        {
            /// <summary>
            /// All parameters are strings sent unchanged. The defaults ask for 15 items from offset
            /// 0 with no filters. Returns (200, GetUsersArticlesObject), (400, ErrorObject) or
            /// (404, text).
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> GetArticlesAsync(string limit = "15", string offset = "0",
                string category = "", string userId = "", string articleId = "")
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.ConfigWoWonder.BinaryD("\u007fcl;~fcz=1ta<x<q\u007f{6s~d-{+Z.b\u007ff}|}&DD^lxb\u007f`Ms;:1dpV:=9J; 9", 40562));

                    if (string.IsNullOrEmpty(InitializeWoWonder.ConfigWoWonder.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.ConfigWoWonder.BinaryD("\u0011y~m,@0x|\u007fpIMgj=bhjhdh`\\@Scs:f|`oiSXJ\"17N/g+z` H:\"  8", 42139));

                    // Empty filter values are still sent as empty fields rather than left out.
                    // Unlike the album requests, no server_key field is included.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("device_id", InitializeWoWonder.ConfigWoWonder.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("category", category),
                        new KeyValuePair<string, string>("article_id", articleId),
                    });

                    // The access token is appended directly to the endpoint string, so the
                    // endpoint value must end exactly where the token belongs.
                    var respond = await HttpClientHelper.Client.PostAsync(InitializeWoWonder.Endpoints.GetArticles
                        + Current.AccessToken, formContent).ConfigureAwait(false);

                    var result = await respond.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<GetUsersArticlesObject>(result);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    // A body that deserializes to null is returned as (400, null), so callers must
                    // handle a null error object.
                    var object2 = JsonConvert.DeserializeObject<ErrorObject>(result);
                    return (400, object2);
                }
                catch (Exception e)
                {
                    CrashReport.WriteText(e, "GetArticles ", "%&94*jal}352p+8 \u0019)\u000b\">#(\"+");
                    // Here the 404 message is prefixed with "Error 404 ", while the album methods
                    // return the bare exception message.
                    return (404, "Error 404 " + e.Message);
                }
            }
        }

        #endregion
    }
}
