/*
 * Wraps several server API calls (global search, recent activities, and fetching, removing and
 * creating pokes) as methods that each return a status code paired with a result object. Every
 * method first checks Methods.State.IsInitialized and Current.AccessToken, builds a form body
 * carrying the access token, and posts it through HttpClientHelper.ExecuteWithRetryAsync to an
 * ApiLinks address with the token appended. SearchAsync hands the response to
 * HttpClientHelper.ReadSearchAsync. The other methods deserialize it themselves and report 200
 * with the typed object, or 400 with an ErrorObject. Any exception becomes 404 with its message,
 * and the three poke calls share one endpoint, differing only in their form fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Pocks;
using GaldaLia.Classes.User;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            //########################################### SEARCH  ###########################################
            public static async Task<(int apiStatus, object respond)> SearchAsync(Dictionary<string, string> dict)
            {
                // Any exception ends in the catch and yields 404 with the message: the two guard
                // checks below, a null dict, or a failure from the HTTP call. Callers therefore
                // see 404 for failures that are not HTTP 404 responses.
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception("If you want to use the program, you should restart it");

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception("Stop, Interception");

                    // Copies the caller's pairs so the access token can be added without changing
                    // dict; if dict already holds an access_token key, both pairs are sent.
                    var list = dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)).ToList();

                    list.Add(new KeyValuePair<string, string>("access_token", Current.AccessToken));

                    var formContent = new FormUrlEncodedContent(list);

                    // The token travels both in the form body and appended directly to the
                    // GlobalSearch address.
                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderAPI.ApiLinks.GlobalSearch + Current.AccessToken, formContent));

                    // Reading and classifying the response is left to ReadSearchAsync, and its
                    // tuple is returned unchanged; Task.Run moves that work onto the thread pool.
                    return await Task.Run(() => HttpClientHelper.ReadSearchAsync(respond));
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, e.Message);
                }
            }

            //########################################### Activities  ###########################################

            public static async Task<(int apiStatus, object respond)> GetActivitiesAsync(string limit = "25", string offset = "0")
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception("If you want to use the program, you should restart it");

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception("Stop, Interception");

                    // Limit and offset are sent verbatim as strings, so paging is the caller's
                    // job; for example, the second page of 25 items is limit "25" with offset
                    // "25".
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset)
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderAPI.ApiLinks.FetchLastActivities + Current.AccessToken, formContent));
                    // The body is read whatever the HTTP status code is; the Status field in the
                    // JSON, not the HTTP code, decides success.
                    var responseData = await respond.Content.ReadAsStringAsync();

                    var dataObject = JsonConvert.DeserializeObject<LastActivitiesObject>(responseData);
                    // If the body deserializes to null, this check fails and the body is parsed
                    // again as an ErrorObject, which may itself be null, giving (400, null).
                    // Malformed JSON throws instead and lands in the catch as 404.
                    if (dataObject?.Status == 200)
                    {
                        // Checked again after the await because initialization state can change
                        // while the request is in flight; if it has, the throw turns an otherwise
                        // good result into 404.
                        if (!Methods.State.IsInitialized)
                            throw new Exception("If you want to use the program, you should restart it");

                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    // The exception is passed to DisplayReportResultTrack before its message is
                    // returned, so the caller gets only text, not the exception object.
                    Methods.DisplayReportResultTrack(e);
                    return (404, e.Message);
                }
            }

            //########################################### Pock  ###########################################

            public static async Task<(int apiStatus, object respond)> FetchPokeAsync()
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception("If you want to use the program, you should restart it");

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception("Stop, Interception");

                    // The type6 field selects the action on the shared PostActionsV2 endpoint;
                    // fetching sends no field besides it and the token.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type6", "fetch_event_pok"),
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderAPI.ApiLinks.PostActionsV2 + Current.AccessToken, formContent));
                    var responseData = await respond.Content.ReadAsStringAsync();

                    var dataObject = JsonConvert.DeserializeObject<PokeObject>(responseData);
                    // Same success rule as GetActivitiesAsync: only a JSON Status of 200 counts,
                    // and anything else is reparsed as an ErrorObject.
                    if (dataObject?.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception("If you want to use the program, you should restart it");

                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, e.Message);
                }
            }

            public static async Task<(int apiStatus, object respond)> RemovePokeAsync(string pokeId)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception("If you want to use the program, you should restart it");

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception("Stop, Interception");

                    // Uses the same endpoint as FetchPokeAsync, with a different type6 value and
                    // poke_id naming the entry to remove; pokeId is sent exactly as given.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type6", "remove_event_pok"),
                        new KeyValuePair<string, string>("poke_id", pokeId),
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderAPI.ApiLinks.PostActionsV2 + Current.AccessToken, formContent));
                    var responseData = await respond.Content.ReadAsStringAsync();

                    // A successful removal is parsed as a MessageObject rather than as a poke
                    // list, so the caller gets the server's reply, not updated data.
                    var dataObject = JsonConvert.DeserializeObject<MessageObject>(responseData);
                    if (dataObject?.Status == 200)
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception("If you want to use the program, you should restart it");

                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, e.Message);
                }
            }

            public static async Task<(int apiStatus, object respond)> CreatePokeAsync(string userId)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception("If you want to use the program, you should restart it");

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception("Stop, Interception");

                    // The same endpoint again, with user_id naming the target user of the new
                    // poke.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type6", "create_event_poke"),
                        new KeyValuePair<string, string>("user_id", userId),
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderAPI.ApiLinks.PostActionsV2 + Current.AccessToken, formContent));
                    var responseData = await respond.Content.ReadAsStringAsync();

                    // A success is parsed as a CreatePockObject; the 400 path reparses the same
                    // body as an ErrorObject, just as in the other methods.
                    var dataObject = JsonConvert.DeserializeObject<CreatePockObject>(responseData);
                    if (dataObject?.Status == 200)
                    {
                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, e.Message);
                }
            }
        }
    }
}
