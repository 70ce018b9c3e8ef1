/*
 * Fetches pages of games from the games endpoint, either the general list or the popular list,
 * sending limit and offset strings as form fields. Both methods check connectivity and the stored
 * access token, post the form, then map the JSON reply to a status tuple. A Status string equal to
 * "200" returns 200 with the games object, any other reply is reparsed as an error object and
 * returned with 400, and a thrown exception becomes 404 with a message string.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Games;
using GaldaLia.Classes.Global;
// ReSharper disable ConvertIfStatementToReturnStatement

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Games
        {
            // Games
            //============================= Fetch games =================================

            public static async Task<(int apiStatus, object respond)> FetchGamesAsync(string limit, string offset)
            {
                // Offline or logged-out callers get the 404 result from the catch block, not an
                // exception.
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Client.GetValue(Resource_Client.Ex_api_check_Connection));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Client.GetValue(Resource_Client.Ex_User_not_logged));

                    // Limit and offset are passed on as given, with no validation here.
                    var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("type", "get_games"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset) // last items
                    });

                    // Success is decided only by the JSON Status field, never by the HTTP response
                    // status.
                    var response = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetEndpointUrl(Client.E_RequestApi.Games) + Client.AccessToken, formUrlEncodedContent).ConfigureAwait(false);
                    var responseBody = await response.Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<FetchGamesObject>(responseBody);
                    // Status is compared as the string "200", so a missing Status or any other
                    // text, such as "400", goes to the error branch.
                    if (data?.Status == "200")
                    {
                        // If the connection is gone by the time the reply is read, this success
                        // becomes the 404 result.
                        if (!Methods.Network.IsConnected)
                            throw new Exception(Client.GetValue(Resource_Client.Ex_api_check_Connection));

                        return (200, data);
                    }

                    // An empty body returns 400 with a null error object.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(nameof(FetchGamesAsync), e);
                    return (404, Client.GetValue(Resource_Client.Ex_api_error_response) + e.Message);
                }
            }

            /// <summary>
            /// Identical to FetchGamesAsync except for the "populargames" type value. It returns
            /// the same FetchGamesObject model, so one caller path can handle both lists.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> FetchPopularGamesAsync(string limit, string offset)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Client.GetValue(Resource_Client.Ex_api_check_Connection));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Client.GetValue(Resource_Client.Ex_User_not_logged));

                    var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                    {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("type", "populargames"),
                    new KeyValuePair<string, string>("limit", limit),
                    new KeyValuePair<string, string>("offset", offset) // last items
                });

                    var response = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetEndpointUrl(Client.E_RequestApi.Games) + Client.AccessToken, formUrlEncodedContent).ConfigureAwait(false);
                    var responseBody = await response.Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<FetchGamesObject>(responseBody);
                    if (data?.Status == "200")
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(Client.GetValue(Resource_Client.Ex_api_check_Connection));

                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(nameof(FetchPopularGamesAsync), e);
                    return (404, Client.GetValue(Resource_Client.Ex_api_error_response) + e.Message);
                }
            }
        }
    }
}
