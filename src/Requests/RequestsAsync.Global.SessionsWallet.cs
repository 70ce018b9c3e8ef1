/*
 * Wraps four form-encoded POST calls to the server's session and wallet endpoints: listing
 * sessions, deleting one session, charging the admin balance to another user and sending money to
 * a user. Each method takes the same path. It checks that Methods.State is initialized and that
 * the string from Q(AppCore.DE.Js) is non-empty, builds form fields from Current.UserId and its
 * arguments, and posts through HttpClientHelper with the access token appended to the URL. It then
 * deserializes the body. The returned tuple pairs a code with a dynamic payload: 200 with the
 * typed response, 400 with an ErrorObject, or 404 with a text message when any exception was
 * caught, so callers must branch on the code before using the payload.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            /// <summary>
            /// Get your active sessions
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> GetSessionsAsync()
            {
                // Every failure inside, including the guard exceptions thrown just below, is
                // caught at the end and turned into a 404 result rather than passed to the caller.
                try
                {
                    // Stops before any network work when state is not initialized; the thrown text
                    // comes from GetExceptionErrors for a post request.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.PostRequest));

                    // A null or empty result here is reported with the NullStringValue error text,
                    // so no request is sent.
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.NullStringValue));

                    // The access token is sent twice: as the hash field here and appended to the
                    // request URL below.
                    var dictionary = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("hash", Current.AccessToken),
                    });

                    // The PostAsync call is wrapped in a lambda so ExecuteWithRetryAsync starts it
                    // itself, with 4 as its retry argument; the lambda captures the single content
                    // object built above.
                    var request = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.SessionsObjectApiUrl + Current.AccessToken, dictionary), 4);
                    var result = await request.Content.ReadAsStringAsync();

                    // This endpoint reports success as the string "200", so a body whose status is
                    // any other text, or that deserializes to null, falls through to the error
                    // branch.
                    var dataObject = Newtonsoft.Json.JsonConvert.DeserializeObject<FetchSessionsObject>(result);
                    if (dataObject?.Status == "200")
                    {
                        // Initialization is checked again after the awaited round trip; if it was
                        // lost meanwhile, the exception turns a successful reply into a 404
                        // result.
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.PostRequest));

                        return (200, dataObject);
                    }
                    else
                    {
                        // The same body is parsed a second time as an ErrorObject, and 400 is
                        // returned whatever it contains, so callers should not assume its fields
                        // are filled.
                        var errorObject = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(result);
                        return (400, errorObject);
                    }
                }
                catch (Exception e)
                {
                    // Reports the exception with the class and method names and a fixed number,
                    // then returns the exception message as plain text.
                    Methods.DisplayReportResult(e, "RequestsAsync", "GetSessionsAsync", 1276);
                    return (404, "Please try again later " + e.Message);
                }
            }

            /// <summary>
            /// Delete one of your active sessions.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> DeleteSessionsAsync(string session)
            {
                // Same guard-and-catch pattern as GetSessionsAsync; every exception ends as a 404
                // text result.
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.PostRequest));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.NullStringValue));

                    // The fields select type "one" and name the target in session_id, which is
                    // forwarded without any check; no hash field is sent here, so the token
                    // travels only in the URL.
                    var dictionary = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("type", "one"),
                        new KeyValuePair<string, string>("session_id", session)
                    });

                    var request = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.SessionsObjectApiUrl + Current.AccessToken, dictionary), 4);
                    var result = await request.Content.ReadAsStringAsync();

                    // The reply is read with the same FetchSessionsObject type as the listing
                    // call, and success again depends on the string status "200".
                    var dataObject = Newtonsoft.Json.JsonConvert.DeserializeObject<FetchSessionsObject>(result);
                    if (dataObject?.Status == "200")
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.PostRequest));

                        return (200, dataObject);
                    }
                    else
                    {
                        var errorObject = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(result);
                        return (400, errorObject);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e, "RequestsAsync", "DeleteSessionsAsync", 1321);
                    return (404, "Please try again later " + e.Message);
                }
            }

            /// <summary>
            /// Charge admin wallet to another account
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> TopUpWalletAsync(string userId, string amount)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.PostRequest));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.NullStringValue));

                    // The type field chooses the action on the shared admin-wallet endpoint:
                    // "charge-balance" here versus "send-money" in SendMoneyWalletAsync. The
                    // amount stays a string and is sent as given, with no numeric parsing.
                    var dictionary = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("type", "charge-balance"),
                        new KeyValuePair<string, string>("target_user_id", userId),
                        new KeyValuePair<string, string>("amount", amount)
                    });

                    // Posts to AdminWalletObjectApiUrl, the same URL SendMoneyWalletAsync uses.
                    var request = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.AdminWalletObjectApiUrl + Current.AccessToken, dictionary), 4);
                    var result = await request.Content.ReadAsStringAsync();

                    // MessageObject carries a numeric Status, so this compares with the integer
                    // 200, unlike the string comparison in the session methods; the null check
                    // covers an empty or null body.
                    var dataObject = Newtonsoft.Json.JsonConvert.DeserializeObject<MessageObject>(result);
                    if (dataObject != null && dataObject.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.PostRequest));

                        return (200, dataObject);
                    }
                    else
                    {
                        var errorObject = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(result);
                        return (400, errorObject);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e, "RequestsAsync", "TopUpWalletAsync", 1370);
                    return (404, "Please try again later " + e.Message);
                }
            }

            /// <summary>
            /// Send money to user wallet 
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> SendMoneyWalletAsync(string userId, string amount)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.PostRequest));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.NullStringValue));

                    // Identical to the top-up form except for the type value, so both methods
                    // share the endpoint, the response handling and the result codes.
                    var dictionary = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("type", "send-money"),
                        new KeyValuePair<string, string>("target_user_id", userId),
                        new KeyValuePair<string, string>("amount", amount)
                    });

                    var request = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ApiUrls.AdminWalletObjectApiUrl + Current.AccessToken, dictionary), 4);
                    var result = await request.Content.ReadAsStringAsync();

                    var dataObject = Newtonsoft.Json.JsonConvert.DeserializeObject<MessageObject>(result);
                    // Success requires a non-null MessageObject whose Status is exactly 200;
                    // anything else is parsed again as an ErrorObject.
                    if (dataObject != null && dataObject.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrors(RequestErrorType.PostRequest));

                        return (200, dataObject);
                    }
                    else
                    {
                        var errorObject = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(result);
                        return (400, errorObject);
                    }
                }
                catch (Exception e)
                {
                    // Reports under its own method name, then returns a 404 text result like the
                    // other methods.
                    Methods.DisplayReportResult(e, "RequestsAsync", "SendMoneyWalletAsync", 1419);
                    return (404, "Please try again later " + e.Message);
                }
            }
        }
    }
}
