/*
 * Posts form-encoded data for sign-up, password-reset email, two-factor code confirmation and SMS
 * account activation, and parses the JSON replies. Each method first checks that Methods.State is
 * initialized and that the device value read through InitializeWoWonder.Core.Q is non-empty. It
 * then sends its form through HttpClientHelper.ExecuteWithRetryAsync with 4 as the retry argument.
 * Each result is a tuple of a status number and an object whose runtime type depends on that
 * number, so callers must switch on the number before casting. Exceptions are reported through
 * Methods.DisplayReportResultTrack and returned as a tuple, never rethrown.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Auth
        {
            /// <summary>
            /// Returns 200 with a CreatAccountObject, 220 with an AuthMessageObject, 400 with an
            /// ErrorObject for any other api_status, or 404 with a string when anything throws. The
            /// parameters are forwarded unchanged as form fields.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> CreateAccountAsync(string username, string password, string confirmPassword, string email, string gender, string phoneNum, string referral)
            {
                try
                {
                    // Both guards throw rather than return, so a failed precondition reaches the
                    // catch below and comes back as the 404 error tuple.
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.Core.BinaryD("Request Create Account"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.Core.BinaryD("DeviceId"));

                    // The device field is built with InitializeWoWonder.Core.A over the same value
                    // checked with Q above, and lang_key is fixed to en.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("device_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("email", email),
                        new KeyValuePair<string, string>("username", username),
                        new KeyValuePair<string, string>("password", password),
                        new KeyValuePair<string, string>("confirm_password", confirmPassword),
                        new KeyValuePair<string, string>("gender", gender),
                        new KeyValuePair<string, string>("phone_number", phoneNum),
                        new KeyValuePair<string, string>("referrer", referral),
                        new KeyValuePair<string, string>("lang_key", "en"),
                    });

                    // The delegate lets the helper issue the post again on each attempt, and every
                    // attempt reuses the same formContent instance.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Urls.CreateAccount, formContent), 4);

                    var respondBody = await response.Content.ReadAsStringAsync();
                    // api_status is compared as text, so a numeric 200 and a string "200" both
                    // match; a missing field becomes "400" and falls to the default branch. A body
                    // that is not JSON makes JObject.Parse throw, which the catch turns into 404.
                    var statusobject = JObject.Parse(respondBody)["api_status"]?.ToString() ?? "400";

                    switch (statusobject)
                    {
                        case "200":
                            {
                                var respond = JsonConvert.DeserializeObject<Classes.Auth.CreatAccountObject>(respondBody);
                                // Initialization is checked again after the awaited network call;
                                // if it no longer holds, the parsed reply is dropped and the
                                // caller gets the 404 error tuple instead.
                                if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.Core.BinaryD("Request Create Account"));
                                return (200, respond);
                            }
                        case "220":
                            {
                                var respond = JsonConvert.DeserializeObject<Classes.Auth.AuthMessageObject>(respondBody);
                                if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.Core.BinaryD("Request Create Account"));
                                return (220, respond);
                            }
                        default:
                            {
                                // Every other status, including the "400" produced for a missing
                                // field, is parsed as an ErrorObject and returned as 400 whatever
                                // number the server sent.
                                var respond = JsonConvert.DeserializeObject<ErrorObject>(respondBody);
                                return (400, respond);
                            }
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "CreateAccountAsync", "RequestsAsync");
                    // For an exception with message "timeout", the caller receives (404, "Error
                    // •timeout").
                    return (404, "Error •" + e.Message);
                }
            }
             
            /// <summary>
            /// Success is decided by the Status property of a parsed MessageObject rather than by
            /// reading api_status directly. A non-200 reply is therefore deserialized twice, once
            /// as MessageObject and once as ErrorObject.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> ResetPasswordEmailAsync(string email)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.Core.BinaryD("Reset Password Email"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.Core.BinaryD("DeviceId"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("device_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("email", email),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Urls.ResetPasswordEmail, formContent), 4);

                    var respondBody = await response.Content.ReadAsStringAsync();
                    var respond = JsonConvert.DeserializeObject<MessageObject>(respondBody);

                    // A null parse result, such as from a body of null, or any Status other than
                    // 200 drops through to the error parse below.
                    if (respond != null)
                    {
                        if (respond.Status == 200)
                        {
                            return (200, respond);
                        }
                    }

                    var erroRespond = JsonConvert.DeserializeObject<ErrorObject>(respondBody);
                    // Every non-200 reply maps to 400 here, matching CreateAccountAsync's default
                    // branch.
                    return (400, erroRespond);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "ResetPasswordEmailAsync", "RequestsAsync");
                    return (404, "Error •" + e.Message);
                }
            }
            /// <summary>
            /// Confirms a two-factor code for a user. The status numbers differ from the two
            /// methods above: a non-200 reply returns 404 with an ErrorObject, and an exception
            /// returns 400 with the bare exception message, without the "Error •" prefix.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> TwoFactorAsync(string userId, string code)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.Core.BinaryD("confirm Two Factor Async"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.Core.BinaryD("DeviceId"));
                    // user_id and code are forwarded as given, and lang_key is fixed to en.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("device_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("code", code),
                        new KeyValuePair<string, string>("lang_key", "en")
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Urls.TwoFactor, formContent), 4);

                    var respondBody = await response.Content.ReadAsStringAsync();
                    // The reply is parsed as an AuthObject and its Status property alone decides
                    // success.
                    var respond = JsonConvert.DeserializeObject<Classes.Auth.AuthObject>(respondBody);

                    if (respond != null)
                    {
                        if (respond.Status == 200)
                        {
                            return (200, respond);
                        }
                    }

                    var respondError = JsonConvert.DeserializeObject<ErrorObject>(respondBody);
                    // Callers of this method must treat 404 as a server-side rejection carrying an
                    // ErrorObject, not as a local failure.
                    return (404, respondError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "TwoFactorAsync", "RequestsAsync");
                    // Here the respond object is a plain string, so a caller casting 400 results
                    // to ErrorObject would fail.
                    return (400, e.Message);
                } 
            }
            /// <summary>
            /// Follows the same flow and status mapping as TwoFactorAsync, but posts to the
            /// ActiveAccount URL, and a 200 reply is parsed as an AuthObject.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> ActiveAccountSmsAsync(string userId, string code)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeWoWonder.Core.BinaryD("confirm SMS Code for Active Account Async"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception(InitializeWoWonder.Core.BinaryD("DeviceId"));
                    // The type field is fixed to Sms, and no lang_key is sent with this form.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("device_id", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("code", code),
                        new KeyValuePair<string, string>("type", "Sms"),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Urls.ActiveAccount, formContent), 4);

                    var respondBody = await response.Content.ReadAsStringAsync();
                    var respond = JsonConvert.DeserializeObject<Classes.Auth.AuthObject>(respondBody);

                    if (respond != null)
                    {
                        if (respond.Status == 200)
                        {
                            return (200, respond);
                        }
                    }

                    var respondError = JsonConvert.DeserializeObject<ErrorObject>(respondBody);
                    // A rejected code comes back as 404 with the ErrorObject, as in
                    // TwoFactorAsync.
                    return (404, respondError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "ActiveAccountSmsAsync", "RequestsAsync");
                    // Exceptions yield 400 with the raw message string, the reverse of the 404
                    // used by CreateAccountAsync and ResetPasswordEmailAsync.
                    return (400, e.Message);
                }
            }
        }
    }
}
