/*
 * Sends authenticated form posts to the server's download-info, invitation and activity endpoints
 * and turns each JSON reply into a status tuple. Each method checks Methods.State.IsInitialized
 * and Current.AccessToken first, posts through a Polly retry policy, then deserializes the body
 * into its typed result. It checks the initialization flag again before returning success. Callers
 * must branch on apiStatus to know the type of respond: 200 carries the typed object, 400 an
 * ErrorObject, and 404 a message string built from the caught exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using InitializeWoWonder;
using Newtonsoft.Json;
using Polly;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.User;

namespace GaldaLia.Requests
{
   public static partial class RequestsAsync
    {
        public static partial class Global
        {
            public static async Task<(int apiStatus, object respond)> DownloadInfoAsync(string dataInfo)
            {
                // Everything sits inside the try, so a failed guard, HTTP error or JSON error ends
                // in the 404 tuple instead of reaching the caller.
                try
                {
                    // A failed guard throws straight into the catch below, so no request is sent
                    // and the caller gets 404 with the guard's text.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(WoWonderTools.GetExceptionText("Please check your server."));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(WoWonderTools.GetExceptionText("Access Token Is null"));

                    // The access token goes both in the server_key form field and on the end of
                    // the request URL, and dataInfo is sent unchanged as the data field.
                    var formContent = new FormUrlEncodedContent(new List < KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("server_key", Current.AccessToken),
                        new KeyValuePair<string, string>("data", dataInfo),
                    });

                    // The policy retries only on non-success HTTP status codes, up to 4 more times
                    // with a fixed 8-second wait, so a failing server can delay the caller by
                    // about 32 seconds plus request time. Thrown exceptions are not retried and go
                    // to the catch. If the last attempt still fails, that response is returned and
                    // its body is parsed below.
                    var response = await Policy.HandleResult<HttpResponseMessage>(r => !r.IsSuccessStatusCode)
                        .WaitAndRetryAsync(4, retryAttempt => TimeSpan.FromSeconds(8)).ExecuteAsync(() => HttpClientHelper.Client.PostAsync(FlagsApiUrl.DownloadInfoApi + Current.AccessToken, formContent));
                     
                    var json = await response.Content.ReadAsStringAsync();

                    // The property pattern also rejects a null result, so an empty or "null" body
                    // takes the error path instead of throwing.
                    var data = JsonConvert.DeserializeObject<DownloadInfoObject>(json);
                    if (data is { Status: 200L })
                    {
                        // The flag is checked again after the awaits, so if it became false during
                        // the request, a successful reply is turned into the 404 result.
                        if (!Methods.State.IsInitialized)
                            throw new Exception(WoWonderTools.GetExceptionText("Please check your server."));

                        return (200, data);
                    }

                    // Any body whose Status is not 200 is read again as ErrorObject, and 400 is
                    // returned whatever the real HTTP code was.
                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(json);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // The prefix tells callers which request failed, since the message text alone
                    // may not.
                    return (404, "DownloadInfo error: " + e.Message);
                }
            }

            //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ My Invitation ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            public static async Task<(int apiStatus, object respond)> InvitationAsync()
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(WoWonderTools.GetExceptionText("Please check your server."));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(WoWonderTools.GetExceptionText("Access Token Is null"));

                    // The type field "my_invitation" asks for a listing. CreateInvitationCodeAsync
                    // posts to the same URL with a different type.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("server_key", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "my_invitation"),
                    });

                    // This uses the same retry rules as DownloadInfoAsync: 4 retries, 8 seconds
                    // apart, only for non-success status codes.
                    var response = await Policy.HandleResult<HttpResponseMessage>(r => !r.IsSuccessStatusCode)
                        .WaitAndRetryAsync(4, retryAttempt => TimeSpan.FromSeconds(8)).ExecuteAsync(() => HttpClientHelper.Client.PostAsync(FlagsApiUrl.GetInvitationUrlApi + Current.AccessToken, formContent));
                     
                    var json = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<InvitationObject>(json);
                    if (data is { Status: 200L })
                    {
                        // This repeats the initialization check after the request, so a state
                        // change during the await turns success into 404.
                        if (!Methods.State.IsInitialized)
                            throw new Exception(WoWonderTools.GetExceptionText("Please check your server."));
                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(json);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Invitation error: " + e.Message);
                }
            }

            //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ CreateInvitationCode ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            public static async Task<(int apiStatus, object respond)> CreateInvitationCodeAsync()
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(WoWonderTools.GetExceptionText("Please check your server."));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(WoWonderTools.GetExceptionText("Access Token Is null"));

                    // Only the type value "generate" sets this call apart from InvitationAsync.
                    // Both use GetInvitationUrlApi, and the reply is read as
                    // CreateInvitationCodeObject.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("server_key", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "generate"),
                    });

                    var response = await Policy.HandleResult<HttpResponseMessage>(r => !r.IsSuccessStatusCode)
                        .WaitAndRetryAsync(4, retryAttempt => TimeSpan.FromSeconds(8)).ExecuteAsync(() => HttpClientHelper.Client.PostAsync(FlagsApiUrl.GetInvitationUrlApi + Current.AccessToken, formContent));
                     
                    var json = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<CreateInvitationCodeObject>(json);
                    // A null or non-200 result falls through to the ErrorObject parse and returns
                    // 400.
                    if (data is { Status: 200L })
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(WoWonderTools.GetExceptionText("Please check your server."));
                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(json);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Create invitation code error: " + e.Message);
                }
            }

            //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ My Activities  ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            public static async Task<(int apiStatus, object respond)> GetMyActivitiesAsync(string limit = "25", string offset = "0")
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(WoWonderTools.GetExceptionText("Please check your server."));
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(WoWonderTools.GetExceptionText("Access Token Is null"));

                    // The limit and offset strings are posted as given, with no parsing. With the
                    // defaults, the first call gets items 0 to 24, and the next page would use
                    // offset "25".
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", Current.AccessToken),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // Paging values go in the form, while the token is added to both the form and
                    // the URL, as in the other methods.
                    var response = await Policy.HandleResult<HttpResponseMessage>(r => !r.IsSuccessStatusCode)
                        .WaitAndRetryAsync(4, retryAttempt => TimeSpan.FromSeconds(8)).ExecuteAsync(() => HttpClientHelper.Client.PostAsync(FlagsApiUrl.MyActivitiesApi + Current.AccessToken, formContent));
                     
                    var json = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<MyActivitiesObject>(json);
                    // Only a deserialized object whose Status matches 200 counts as success.
                    // Anything else, including null, goes to the error parse.
                    if (data is { Status: 200 })
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(WoWonderTools.GetExceptionText("Please check your server."));
                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(json);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // Unlike the other methods, the message is returned without a prefix, so
                    // callers cannot tell from the text alone which request failed.
                    return (404, e.Message);
                }
            }
        }
    }
}
