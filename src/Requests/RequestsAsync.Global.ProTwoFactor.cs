/*
 * Wraps four account calls (fetching shared data, setting a pro type and two kinds of two-factor
 * update) as form-encoded POSTs to endpoints whose URL ends with the current access token. Every
 * method follows the same path: check that Methods.State is initialized and a token exists, build
 * the form with Current.UserId first, send it through HttpClientHelper.ExecuteWithRetryAsync, read
 * the body as text and deserialize it. The returned code tells callers how to read the object: 200
 * with the typed result, 400 with an ErrorObject parsed from the same body, or 404 with an "Error:
 * " message string after any exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.GroupChat;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            /// <summary>
            /// Pages through the shared data with limit and offset posted exactly as given; for
            /// example, limit "20" and offset "40" are sent unchanged. A body whose Status is 200
            /// yields (200, FetchCommonThingsObject).
            /// </summary>
            public static async Task<(int respondCode, object respond)> FetchCommonThingsAsync(string limit, string offset)
            {
                // Both precondition failures throw inside this try, so they come back as (404,
                // "Error: ...") rather than reaching the caller as exceptions.
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(Client.GetUrlNotAvailable());

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Client.GetAccessTokenUnavailable());

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // The lambda is handed to the retry helper so it can start the POST again. The
                    // outer await gets the HttpResponseMessage and the inner one reads its body
                    // text. The token is appended directly to the endpoint string, so the endpoint
                    // value must end where the token belongs.
                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.Endpoints.FetchCommonThings + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<FetchCommonThingsObject>(response);

                    // Only a parsed body whose Status is 200 counts as success. Any other status,
                    // including a missing one, falls through to the error parse below.
                    if (data != null && data.Status == 200)
                    {
                        // State is checked again after the awaits, so a success that arrives after
                        // the state stopped being initialized is reported as an exception instead
                        // of being returned.
                        if (!Methods.State.IsInitialized)
                            throw new Exception(Client.GetUrlNotAvailable());

                        return (200, data);
                    }

                    // The same body text is parsed a second time, now as an ErrorObject. The
                    // result is tagged 400 whether or not that shape matches the reply.
                    var errorData = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, errorData);
                }
                catch (Exception e)
                {
                    // The last two arguments identify this call site in the report. The 404 tuple
                    // is returned only after the report call completes.
                    Methods.DisplayReportResultTrack(e, nameof(FetchCommonThingsAsync), "FetchCommonThingsAsync", 1096);
                    return (404, "Error: " + e.Message);
                }
            }


            /// <summary>
            /// Sends the chosen type along with the user id. On success the reply is parsed as
            /// FetchCommonThingsObject, so callers must cast to that type when the code is 200.
            /// </summary>
            public static async Task<(int respondCode, object respond)> SetProAsync(string type)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(Client.GetUrlNotAvailable());

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Client.GetAccessTokenUnavailable());

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("type", type),
                    });

                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.Endpoints.SetPro + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<FetchCommonThingsObject>(response);

                    if (data != null && data.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(Client.GetUrlNotAvailable());

                        return (200, data);
                    }

                    var errorData = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, errorData);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, nameof(SetProAsync), "SetProAsync", 1140);
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// With no argument or an empty phoneNumber, the form carries only user_id. Any
            /// non-empty value adds phone_number as a second field.
            /// </summary>
            public static async Task<(int respondCode, object respond)> UpdateTwoFactorAsync(string phoneNumber = "")
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(Client.GetUrlNotAvailable());

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Client.GetAccessTokenUnavailable());

                    var list = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                    };

                    // Null and empty are treated alike, so the key is left out rather than sent
                    // blank.
                    if (!string.IsNullOrEmpty(phoneNumber))
                    {
                        list.Add(new KeyValuePair<string, string>("phone_number", phoneNumber));
                    }

                    var formContent = new FormUrlEncodedContent(list);
                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.Endpoints.UpdateTwoFactor + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();
                    // Success here is parsed as MessageObject, unlike the two methods above.
                    var data = JsonConvert.DeserializeObject<MessageObject>(response);

                    if (data != null && data.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(Client.GetUrlNotAvailable());
                        return (200, data);
                    }

                    var errorData = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, errorData);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, nameof(UpdateTwoFactorAsync), "UpdateTwoFactorAsync", 1187);
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// Posts to the same endpoint as the one-string overload, but with type and code. A
            /// call with a single string argument binds to the phone overload, so this overload is
            /// reached only when both strings are given.
            /// </summary>
            public static async Task<(int respondCode, object respond)> UpdateTwoFactorAsync(string type, string code)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(Client.GetUrlNotAvailable());

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Client.GetAccessTokenUnavailable());

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("type",type ),
                        new KeyValuePair<string, string>("code", code),
                    });

                    // The URL is built exactly as in the overload above; only the form fields
                    // differ.
                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.Endpoints.UpdateTwoFactor + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<MessageObject>(response);

                    if (data != null && data.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(Client.GetUrlNotAvailable());
                        return (200, data);
                    }

                    var errorData = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, errorData);
                }
                catch (Exception e)
                {
                    // Reports under the same method name as the other overload, so only the final
                    // argument differs between their reports.
                    Methods.DisplayReportResultTrack(e, nameof(UpdateTwoFactorAsync), "UpdateTwoFactorAsync", 1233);
                    return (404, "Error: " + e.Message);
                }
            }
        }
    }
}
