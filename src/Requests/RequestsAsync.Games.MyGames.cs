/*
 * Wraps three game requests to the site's app_api.php endpoint: fetching the user's own games,
 * adding a game to them, and searching games. Each method checks connectivity and the stored
 * access token, then posts a form whose "type" field selects the action. The reply is parsed first
 * as a success object and, when its status is not 200, again as an ErrorObject. Results come back
 * as a tuple: 200 with the parsed object, 400 with the error object, or 404 with an "Error "
 * message string once any exception has been passed to Methods.DisplayReportResultTrack. Callers
 * must check the code before casting the object.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using InitializeWoWonder;
using Newtonsoft.Json;
using GaldaLia.Classes.Games;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Games
        {
            /// <summary>
            /// Sends limit and offset exactly as given for paging, with no check on them here, and
            /// returns a FetchGamesObject on success.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> FetchMyhGamesAsync(string limit, string offset)
            {
                try
                {
                    // Both guard failures are thrown so they land in the catch and come back as
                    // 404 with the initializer's error text, never as 400.
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializerWoWonder.ErrorNotWoWonder);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializerWoWonder.ErrorNotAccess);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "fetch_my_games"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // The HTTP status code is not inspected; whatever body comes back is parsed,
                    // and a body that is not valid JSON makes JsonConvert throw into the 404 path.
                    var response = await HttpClientHelper.Client.PostAsync(WoWonderConstant.WebsiteUrl + "app_api.php?application=phone&user=" + Current.AccessToken, formContent);
                    var stringContent = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<FetchGamesObject>(stringContent);
                    // Status is compared here as the string "200"; the null-conditional covers an
                    // empty body, which deserializes to null.
                    if (data?.Status == "200")
                    {
                        // Connectivity is checked again after the response, so a device that drops
                        // offline at this point reports 404 even with a good body.
                        if (!Methods.Network.IsConnected)
                            throw new Exception(InitializerWoWonder.ErrorNotWoWonder);

                        return (200, data);
                    }

                    // Any non-200 status or null result is parsed again as an ErrorObject, which
                    // can itself be null for an empty body, so the 400 payload may be null.
                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error " + e.Message);
                }
            }

            /// <summary>
            /// Sends game_id unchanged and expects a MessageObject in reply.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> AddToMyGamesAsync(string gameId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializerWoWonder.ErrorNotWoWonder);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializerWoWonder.ErrorNotAccess);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "added_to_my_games"),
                        new KeyValuePair<string, string>("game_id", gameId),
                    });

                    var response = await HttpClientHelper.Client.PostAsync(WoWonderConstant.WebsiteUrl + "app_api.php?application=phone&user=" + Current.AccessToken, formContent);
                    var stringContent = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<MessageObject>(stringContent);
                    // Unlike the fetch and search calls, Status is numeric here and is matched
                    // with a property pattern that is false when data is null.
                    if (data is { Status: 200 })
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(InitializerWoWonder.ErrorNotWoWonder);

                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error " + e.Message);
                }
            }

            /// <summary>
            /// Sends query as search_term with the same limit and offset paging as the fetch call.
            /// A hit also returns a FetchGamesObject, so callers can handle both results alike.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> SearchGamesAsync(string query, string limit, string offset)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializerWoWonder.ErrorNotWoWonder);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializerWoWonder.ErrorNotAccess);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "search_games"),
                        new KeyValuePair<string, string>("search_term", query),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var response = await HttpClientHelper.Client.PostAsync(WoWonderConstant.WebsiteUrl + "app_api.php?application=phone&user=" + Current.AccessToken, formContent);
                    var stringContent = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<FetchGamesObject>(stringContent);
                    if (data?.Status == "200")
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(InitializerWoWonder.ErrorNotWoWonder);

                        return (200, data);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                    return (400, dataError);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error " + e.Message);
                }
            }
        }
    }
}
