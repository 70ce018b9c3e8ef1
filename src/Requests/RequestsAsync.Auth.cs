/*
 * Sends four account requests as form posts and turns each reply into a (code, payload) pair:
 * checking whether a user is active, deleting the current account with a password, resetting a
 * password with an email and code, and posting an email and code to Endpoint_Resend. Every method
 * takes the same path. It checks Methods.State.IsInitialized and the access token, builds the form
 * with access_token first, posts through HttpClientHelper, reads the body as a string and parses
 * it. A parsed body whose Status field is 200 yields code 200 with that object, any other reply
 * yields 400 with an ErrorObject, and a thrown exception is reported through
 * Methods.DisplayReportResultTrack and yields 404 with a message string, so callers must check the
 * code before casting the payload.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Auth;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Auth
        {
            /// <summary>
            /// The 404 code here marks a caught exception, not an HTTP status, and this method
            /// never reads the HTTP status itself; only the Status field in the body decides
            /// between 200 and 400.
            /// </summary>
            public static async Task<(int respondCode, object respond )> IsActiveUserAsync(string userId)
            {
                try
                {
                    // Both guards throw rather than return, so their messages reach the caller
                    // through the catch block as a 404 result; each message is produced by BinaryD
                    // from a stored Client constant.
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionCertificatesStore));
                    // The emptiness check goes through Q while the form field below goes through
                    // A, both reading AppCore.DE.Js.
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionAccessTokenIsEmpty));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("isUserActive", userId),
                    });

                    // The request is handed over as a lambda, so each time the helper invokes it a
                    // new PostAsync call starts; 4 is passed as the helper's second argument.
                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonder_Endpoints.Endpoint_IsUserActive, formContent), 4);
                    var sResponse = await respond.Content.ReadAsStringAsync();

                    // A body that is not valid JSON makes DeserializeObject throw, giving a 404
                    // result; a body of the literal null gives a null object, which skips the
                    // success branch.
                    var responseObject = JsonConvert.DeserializeObject<MessageObject>(sResponse);
                    if (responseObject != null && responseObject.Status == 200)
                    {
                        // The flag is read again after the awaits, so if it was cleared while the
                        // request was in flight, the success result is dropped and the catch block
                        // returns 404 instead.
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionCertificatesStore));

                        var respondList = responseObject;

                        return new ValueTuple<int, object>(200, respondList);
                    }

                    // The same body is parsed a second time, now as ErrorObject; for example, a
                    // reply with Status 400 and an error text lands here with code 400, and a null
                    // body gives (400, null).
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(sResponse);
                    return new ValueTuple<int, object>(400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // The text is prefixed with Client.ErrorMessage, so for this outcome callers
                    // get a single string rather than an ErrorObject.
                    return new ValueTuple<int, object>(404, Client.ErrorMessage + e.Message);
                }
            }

            /// <summary>
            /// On success it calls LogoutAfterDeleteUser before returning, so that follow-up runs
            /// only when the server's reply carries Status 200.
            /// </summary>
            public static async Task<(int respondCode, object respond)> DeleteUserAsync(string password)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionCertificatesStore));
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionAccessTokenIsEmpty));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("password", password),
                    });

                    // Current.AccessToken is appended straight onto the endpoint URL, so a token
                    // travels in the URL as well as in the access_token form field, which takes
                    // its value from A instead.
                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonder_Endpoints.Endpoint_Deleteuser + Current.AccessToken, formContent), 4);
                    var sResponse = await respond.Content.ReadAsStringAsync();

                    var responseObject = JsonConvert.DeserializeObject<MessageObject>(sResponse);
                    if (responseObject != null && responseObject.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionCertificatesStore));

                        var respondList = responseObject;

                        // This runs inside the try, so if it throws, a deletion the server already
                        // confirmed is reported to the caller as a 404 result.
                        InitializeWoWonder.WoWonderTools.LogoutAfterDeleteUser();

                        return new ValueTuple<int, object>(200, respondList);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(sResponse);
                    return new ValueTuple<int, object>(400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // Unlike the active-user and reset methods, the exception text is returned
                    // without the Client.ErrorMessage prefix.
                    return new ValueTuple<int, object>(404, e.Message);
                }
            }

            public static async Task<(int respondCode, object respond)> ResetPasswordAsync(string newPassword, string email, string code)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionCertificatesStore));
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionAccessTokenIsEmpty));

                    // The four fields go into a List rather than an array; FormUrlEncodedContent
                    // accepts any enumerable of pairs and encodes them alike.
                    var formContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("newPassword", newPassword),
                        new KeyValuePair<string, string>("email", email),
                        new KeyValuePair<string, string>("code", code)
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonder_Endpoints.Endpoint_Resetpassword, formContent), 4);
                    var sResponse = await respond.Content.ReadAsStringAsync();

                    var responseObject = JsonConvert.DeserializeObject<MessageObject>(sResponse);
                    if (responseObject != null && responseObject.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionCertificatesStore));

                        var respondList = responseObject;

                        return new ValueTuple<int, object>(200, respondList);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(sResponse);
                    return new ValueTuple<int, object>(400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return new ValueTuple<int, object>(404, Client.ErrorMessage + e.Message);
                }
            }

            /// <summary>
            /// Unlike the other three methods, it parses the reply as AuthObject, so a success
            /// payload must be cast to AuthObject rather than MessageObject.
            /// </summary>
            public static async Task<(int respondCode, object respond)> ValidationUserAsync(string email, string code)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionCertificatesStore));
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionAccessTokenIsEmpty));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("code", code ),
                        new KeyValuePair<string, string>("email", email ),
                    });

                    // The email and code are posted to Endpoint_Resend, not to a separate
                    // validation endpoint.
                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonder_Endpoints.Endpoint_Resend, formContent), 4);
                    var sResponse = await respond.Content.ReadAsStringAsync();

                    var responseObject = JsonConvert.DeserializeObject<AuthObject>(sResponse);
                    if (responseObject != null && responseObject.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionCertificatesStore));

                        var respondList = responseObject;

                        return new ValueTuple<int, object>(200, respondList);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(sResponse);
                    // Failure handling mirrors DeleteUserAsync: an ErrorObject with 400 for an
                    // unsuccessful reply, and the bare exception message with 404.
                    return new ValueTuple<int, object>(400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return new ValueTuple<int, object>(404, e.Message);
                }
            }
        }
    }
}
