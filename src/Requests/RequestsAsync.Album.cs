/*
 * Sends album-related API calls: fetching a user's posts by type, listing a user's albums,
 * creating an album with photos, and adding photos to an existing post. Each method checks
 * connectivity and Q(DE.Js) and throws into its own catch. Each returns a (status, respond) tuple:
 * 200 with a parsed object, 400 with an ErrorObject, or 404 with a message string. The two
 * form-encoded calls go through HttpClientHelper.ExecuteWithRetryAsync, while the two multipart
 * uploads call SendAsync once. The uploads name each file part postPhotosN and also send a
 * "photos" field listing those names, so the list matches the parts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using AppCore;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Posts;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Album
        {
            /// <summary>
            /// limit and offset default to empty strings. They are still sent as fields with empty
            /// values, not left out.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> GetPostByTypeAsync(string userId, string type, string limit = "", string offset = "")
            {
                try
                {
                    if (!Methods.Network.IsConnected) 
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_InternetIsDisconnected"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.CoreTools.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_SomeThingWentWrong"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("lang_key", InitializeWoWonder.CoreTools.A(DE.Js)),
                        new KeyValuePair<string, string>("id", userId),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Endpoints.GetPostByTypeUrl + Current.AccessToken, formContent), 4);
                    // Reading and mapping the reply is left to HttpClientHelper.ReadPostAsync, run
                    // through Task.Run. Its tuple is returned unchanged, so this method does no
                    // status check of its own.
                    return await Task.Run(() => HttpClientHelper.ReadPostAsync(response));
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    return (404, "Network Error" + e.Message);
                }
            }

            /// <summary>
            /// Pages through a user's albums, 15 at a time from offset 0 by default. The fixed
            /// field fetch=user_albums selects the album list on the endpoint.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> GetAlbumsAsync(string userId, string limit = "15", string offset = "0")
            {
                try
                {
                    if (!Methods.Network.IsConnected) 
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_InternetIsDisconnected"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.CoreTools.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_SomeThingWentWrong"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("lang_key", InitializeWoWonder.CoreTools.A(DE.Js)),
                        new KeyValuePair<string, string>("fetch", "user_albums"),
                        new KeyValuePair<string, string>("id", userId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Endpoints.GetAlbumsUrl + Current.AccessToken, formContent), 4);
                    var stringContent = await response.Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<GetAlbumsObject>(stringContent);
                    // Only a parsed object with Status 200 counts as success. A null parse result,
                    // or any other status, falls through to parsing the same body as an
                    // ErrorObject.
                    if (data != null && data.Status == 200)
                     {
                         return (200, data);
                     }
                     var error = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                     return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    return (404, "Network Error" + e.Message);
                }
            }

            /// <summary>
            /// The album is always created with c_privacy "public" and the fixed values
            /// recipient_id "r1" and s "create_album". Only the name and the attachments come from
            /// the caller.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> CreateAlbumAsync(string albumName, ObservableCollection<Attachments> postAttachments)
            {
                try
                {
                    if (!Methods.Network.IsConnected) 
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_InternetIsDisconnected"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.CoreTools.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_SomeThingWentWrong"));

                    // The boundary is "----MyGreatBoundary" followed by the first 11 hex digits of
                    // a new Guid in upper case, so it changes with every request.
                    using (MultipartFormDataContent multiPartContent = new MultipartFormDataContent(string.Concat("----MyGreatBoundary", Guid.NewGuid().ToString("N").Substring(0, 11).ToUpper())))
                    {
                        multiPartContent.Add(new StringContent(InitializeWoWonder.CoreTools.A(DE.Js)),  "lang_key" );
                        
                        multiPartContent.Add(new StringContent("r1"), "recipient_id");
                        multiPartContent.Add(new StringContent("create_album"), "s");
                        multiPartContent.Add(new StringContent("public"), "c_privacy");
                       
                        multiPartContent.Add(new StringContent(albumName), "album_name");

                        // A null postAttachments throws at the Count check below and ends in the
                        // 404 branch. An empty collection sends no files and no photos field.
                        string long_textstr = string.Empty;
                        if (postAttachments.Count > 0)
                        {
                            // The loop runs a from 50 to Count + 49, so a - 50 numbers the ids
                            // from 0 to Count - 1. On the last pass the trailing comma is removed.
                            // With 3 attachments the text becomes
                            // 'postPhotos0','postPhotos1','postPhotos2'.
                            int finalCountLong = postAttachments.Count + 50;
                            int finalInt = long_textstr.Length;

                            for (int a = 50; a < finalCountLong; a++)
                            {
                                string id = "postPhotos" + Convert.ToString(a - 50);

                                long_textstr += "'" + id + "',";
                                // finalInt follows the current length, so Remove(finalInt - 1, 1)
                                // deletes exactly the comma that was just appended.
                                finalInt = long_textstr.Length;

                                if (finalCountLong == a + 1)
                                {
                                    long_textstr = long_textstr.Remove(finalInt - 1, 1);
                                    break;
                                }
                            }

                            // Each part name is built from the attachment's position in the
                            // collection, using the same postPhotos prefix and numbering as the
                            // list above. This keeps the names in the photos field and the file
                            // parts in step.
                            foreach (var attachmentsClass in postAttachments)
                            {
                                string id = "postPhotos" + Convert.ToString(postAttachments.IndexOf(attachmentsClass));

                                var streamContent = new StreamContent(File.OpenRead(attachmentsClass.PostFilePath));
                                // The content type and file name are derived from PostFilePath, by
                                // the same extension and separator splitting used for the
                                // advertisement upload.
                                streamContent.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(attachmentsClass.PostFilePath.Split('.').LastOrDefault()));
                                streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                {
                                    Name = id,
                                    FileName = attachmentsClass.PostFilePath.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                                };
                                multiPartContent.Add(streamContent);
                            }
                        }

                        // The list is wrapped in brackets, for example
                        // ['postPhotos0','postPhotos1'], and sent as a single text field.
                        if (long_textstr != "")
                            multiPartContent.Add(new StringContent("[" + long_textstr + "]"), "photos");

                        var request = new HttpRequestMessage
                        {
                            RequestUri = new Uri(InitializeWoWonder.Endpoints.CreateAlbumUrl + Current.AccessToken),
                            Method = HttpMethod.Post,
                            Content = multiPartContent
                        };
                        // The access token goes in both the access_token header and the URL, which
                        // has the current token appended.
                        request.Headers.Add("access_token", new List<string> { Current.AccessToken });
                        // This is sent once through the shared client, without the retry wrapper
                        // that the form-encoded calls use.
                        var response = await HttpClientHelper.Client.SendAsync(request);
                        var stringContent = await response.Content.ReadAsStringAsync();
                    
                        var data = JsonConvert.DeserializeObject<CreateAlbumObject>(stringContent);
                        if (data != null && data.Status == 200)
                        {
                            return (200, data);
                        }
                        var error = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    return (404, "Network Error" + e.Message);
                }
            }

            /// <summary>
            /// Targets an existing post through post_id and sends the fixed fields s "add_file" and
            /// ajax "1". The photo list and file parts are built exactly as in CreateAlbumAsync.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> AddImageToAlbumAsync(string postId, ObservableCollection<Attachments> postAttachments)
            {
                try
                {
                    if (!Methods.Network.IsConnected) 
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_InternetIsDisconnected"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.CoreTools.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.CoreTools.BinaryD("Lbl_SomeThingWentWrong"));

                    using (MultipartFormDataContent multiPartContent = new MultipartFormDataContent(string.Concat("----MyGreatBoundary", Guid.NewGuid().ToString("N").Substring(0, 11).ToUpper())))
                    {
                        multiPartContent.Add(new StringContent(InitializeWoWonder.CoreTools.A(DE.Js)), "lang_key");
  
                        multiPartContent.Add(new StringContent(postId), "post_id");
                        multiPartContent.Add(new StringContent("add_file"), "s");
                        multiPartContent.Add(new StringContent("1"), "ajax");

                        string long_textstr = string.Empty;
                        // With 2 attachments the list becomes 'postPhotos0','postPhotos1' after
                        // the final comma is removed on the last pass.
                        if (postAttachments.Count > 0)
                        {
                            int finalCountLong = postAttachments.Count + 50;
                            int finalInt = long_textstr.Length;

                            for (int a = 50; a < finalCountLong; a++)
                            {
                                string id = "postPhotos" + Convert.ToString(a - 50);

                                long_textstr += "'" + id + "',";
                                finalInt = long_textstr.Length;

                                if (finalCountLong == a + 1)
                                {
                                    long_textstr = long_textstr.Remove(finalInt - 1, 1);
                                    break;
                                }
                            }

                            foreach (var attachmentsClass in postAttachments)
                            {
                                // Each part name comes from the attachment's position, so it
                                // matches an entry in the photos list.
                                string id = "postPhotos" + Convert.ToString(postAttachments.IndexOf(attachmentsClass));

                                var streamContent = new StreamContent(File.OpenRead(attachmentsClass.PostFilePath));
                                streamContent.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(attachmentsClass.PostFilePath.Split('.').LastOrDefault()));
                                streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                {
                                    Name = id,
                                    FileName = attachmentsClass.PostFilePath.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                                };
                                multiPartContent.Add(streamContent);
                            }
                        }

                        // The photos field is added only when the collection had at least one
                        // attachment.
                        if (long_textstr != "")
                            multiPartContent.Add(new StringContent("[" + long_textstr + "]"), "photos");

                        var request = new HttpRequestMessage
                        {
                            RequestUri = new Uri(InitializeWoWonder.Endpoints.AddImageToAlbumUrl + Current.AccessToken),
                            Method = HttpMethod.Post,
                            Content = multiPartContent
                        };
                        request.Headers.Add("access_token", new List<string> { Current.AccessToken });
                        // This upload is also sent a single time, with no retry.
                        var response = await HttpClientHelper.Client.SendAsync(request);
                        var stringContent = await response.Content.ReadAsStringAsync();
                    
                        // The success reply is parsed with the same CreateAlbumObject type that
                        // album creation uses. A Status of 200 returns it, and anything else is
                        // parsed as an ErrorObject.
                        var data = JsonConvert.DeserializeObject<CreateAlbumObject>(stringContent);
                        if (data != null && data.Status == 200)
                        {
                            return (200, data);
                        }
                    
                        var error = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    // Like the other methods, it reports the exception and returns 404 with
                    // "Network Error" followed directly by the exception message.
                    return (404, "Network Error" + e.Message);
                }
            }
        }
    }
}
