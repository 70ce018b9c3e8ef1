/*
 * Wraps five message endpoints: fetching pinned messages, marking a message as favorite, fetching
 * favorite messages, forwarding a message and polling a chat for messages. Each method checks
 * connectivity and the stored access token, then posts a form-encoded body and appends the token
 * to the endpoint URI. The request goes out through the shared HttpClientHelper retry wrapper.
 * Every method returns an (apiStatus, respond) tuple and never throws, so callers must check
 * apiStatus before treating respond as a typed object.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Message;
using File = System.IO.File;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Message
        {
            //Get Pin Messages
            public static async Task<(int apiStatus, dynamic respond)> GetPinMessageAsync(string chatId)
            {
                // Both precondition checks throw inside this try, so being offline or logged out
                // ends up in the catch below as a (404, message) tuple, the same as any network or
                // parsing failure.
                try
                {
                    // Connectivity is tested before the token, so a device that is offline and
                    // also logged out reports the offline message.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.NoInternetConnection));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.AccountDoesNotExist));

                    // The user id travels in the form body, while the access token is concatenated
                    // onto the URI string.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("chat_id", chatId)
                    });

                    // A lambda is passed so the wrapper can call PostAsync again on each attempt,
                    // with a count of 4. The same formContent instance is captured by every
                    // attempt.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.GetPinMessageUri + Current.AccessToken, formContent), 4);

                    // Parsing is delegated to the shared helper, so the shape of the 200 and error
                    // results here is decided there, not inline as in FavoriteMessageAsync.
                    return await Task.Run(() => HttpClientHelper.ReadDetailsMessagesAsync(response));
                }
                catch (Exception exception)
                {
                    // The tag string is what identifies this method in the recorded error.
                    Methods.SaveError_recording(exception, "U_GetPinMessageAsync");
                    // This 404 is a local code for "exception caught" and does not come from the
                    // server, even though it is returned in the same field as server statuses.
                    return (404, "Exception error  " + exception.Message);
                }
            }

            //Add to Favorite Message
            public static async Task<(int apiStatus, dynamic respond)> FavoriteMessageAsync(string messageId, string chatId, string fav, string type)
            {
                try
                {
                    // The same precondition order applies as in GetPinMessageAsync: the
                    // connectivity check runs first, then the token check.
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.NoInternetConnection));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.AccountDoesNotExist));

                    //Sent Api
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("msg_id", messageId),
                        new KeyValuePair<string, string>("in_group", chatId),
                        new KeyValuePair<string, string>("fav", fav),
                        new KeyValuePair<string, string>("type", type),
                    });
                    // The request is sent through the same retry wrapper with a count of 4. The
                    // HTTP status code of the final response is never inspected afterwards.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.FavoriteMessageUri + Current.AccessToken, formContent), 4);
                    // The outcome depends only on the JSON body, so a non-success HTTP reply with
                    // a body carrying Status 200 would still be treated as success.
                    var respond = await response.Content.ReadAsStringAsync();
                    var respondObjectResult = JsonConvert.DeserializeObject<MessageObject>(respond);

                    // Example: a body whose Status deserializes to 200 returns (200,
                    // MessageObject). Status 400, or a body that deserializes to null, falls
                    // through to the error parse.
                    if (respondObjectResult != null && respondObjectResult.Status == 200)
                        return (apiStatus: 200, respond: respondObjectResult);

                    // The body is deserialized a second time as ErrorObject, and the result is
                    // always tagged 400 whatever status the server put in it. Malformed JSON makes
                    // DeserializeObject throw, which lands in the catch as 404.
                    var respondObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, respondObject);
                }
                catch (Exception exception)
                {
                    // A failure here is logged under its own tag, kept distinct from the tags used
                    // by the other methods.
                    Methods.SaveError_recording(exception, "U_FavoriteMessageAsync");
                    return (404, "Exception error  " + exception.Message);
                }
            }

            //Get Favorite Messages
            public static async Task<(int apiStatus, dynamic respond)> GetFavoriteMessageAsync(string chatId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.NoInternetConnection));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.AccountDoesNotExist));

                    // The form body carries the same fields as the pinned-messages request; only
                    // the endpoint URI differs.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("chat_id", chatId)
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.GetFavoriteMessageUri + Current.AccessToken, formContent), 4);

                    // The result comes straight from the shared helper, exactly as in
                    // GetPinMessageAsync.
                    return await Task.Run(() => HttpClientHelper.ReadDetailsMessagesAsync(response));
                }
                catch (Exception exception)
                {
                    // The tag names this method so its failures can be told apart from
                    // pinned-message failures in the log.
                    Methods.SaveError_recording(exception, "U_GetFavoriteMessageAsync");
                    return (404, "Exception error  " + exception.Message);
                }
            }

            //Forward Message
            public static async Task<(int apiStatus, dynamic respond)> ForwardMessageAsync(string p0, string recipientId)
            {
                try
                {
                    // The order of checks is network first, then access token, with both routed to
                    // the catch below.
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.NoInternetConnection));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.AccountDoesNotExist));

                    //Sent Api
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("msg_id",p0),
                        new KeyValuePair<string, string>("to_id", recipientId)
                    });
                    // The message is identified by p0 and sent to recipientId through the same
                    // retry wrapper.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.ForwardMessageUri + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();
                    // As in FavoriteMessageAsync, success is decided solely by the deserialized
                    // Status field.
                    var respondObjectResult = JsonConvert.DeserializeObject<MessageObject>(respond);

                    if (respondObjectResult != null && respondObjectResult.Status == 200)
                        return (apiStatus: 200, respond: respondObjectResult);

                    // Any reply that does not parse as a Status 200 MessageObject becomes (400,
                    // ErrorObject).
                    var respondObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, respondObject);
                }
                catch (Exception exception)
                {
                    Methods.SaveError_recording(exception, "U_ForwardMessageAsync");
                    return (404, "Exception error  " + exception.Message);
                }
            }

            //Get Messages
            public static async Task<(int apiStatus, dynamic respond)> ListeningMessageAsync(string p0)
            {
                try
                {
                    // The preconditions are identical to the other methods, and a failure of
                    // either one returns 404 through the catch.
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.NoInternetConnection));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD(GlobalVariables.AccountDoesNotExist));

                    //Sent Api
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", Current.UserId),
                        new KeyValuePair<string, string>("chat_id",p0),
                        new KeyValuePair<string, string>("type","get_messages")
                    });
                    // Each call is a single poll made with the fixed type "get_messages". Any
                    // repetition has to come from the caller, since nothing here loops.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.ListeningMessageUri + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();
                    var respondObjectResult = JsonConvert.DeserializeObject<MessageObject>(respond);

                    // A 200 result carries the whole MessageObject. Callers read the messages from
                    // that object.
                    if (respondObjectResult != null && respondObjectResult.Status == 200)
                        return (apiStatus: 200, respond: respondObjectResult);

                    var respondObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    // The fallback mirrors the other inline parsers: any non-success body is
                    // returned as (400, ErrorObject).
                    return (400, respondObject);
                }
                catch (Exception exception)
                {
                    Methods.SaveError_recording(exception, "U_ListeningMessageAsync");
                    // A caught exception is reported as 404 with its message text, matching every
                    // other method in this class.
                    return (404, "Exception error  " + exception.Message);
                }
            }
        }
    }
}
