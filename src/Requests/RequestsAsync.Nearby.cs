/*
 * Posts search requests for nearby users and nearby businesses to their own API endpoints,
 * appending the stored access token to each URL. Both methods first check the network and token,
 * send a URL-encoded form carrying the current user's id, and parse the body into a result type,
 * returning 200 with it when the body's status is 200, 400 with an ErrorObject otherwise, and 404
 * with an exception message when anything in the try throws. The users call takes its filters from
 * a caller-supplied dictionary, while the businesses call builds a fixed set of fields from its
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.User;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        //=================================================  Nearby =======================================================
        public static partial class Nearby
        {
            /// <summary>
            /// GET users around you and in a position range
            /// </summary>
            /// <param name="dict">location lat/location lng/location range/sort/gender/connection_status/user_image/verified/limit/offset</param>
            /// <orders>
            /// <order>location lat</order>
            /// <order>location lng</order>
            /// <order>location range [0,100]</order>
            /// <order>sort [distance/active]</order>
            /// <order>gender [male/female/both]</order>
            /// <order>connection_status [followers/following/friends]</order>
            /// <order>user_image [true]</order>
            /// <order>verified [true]</order>
            /// <order>limit [20]</order>
            /// <order>offset [20,40,..]</order> 
            /// </orders>
            public static async Task<(int apiStatus, dynamic respond)> GetNearbyUsersAsync(Dictionary<string, string> dict)
            {
                // A null dict makes the Select below throw, which this try catches, so the call
                // returns 404 rather than throwing to the caller.
                try
                {
                    // ---------------- Don't Edit This ------------
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnection);
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnectionToken);

                    //=============================== Json Send Data ==============================
                    var dictionary = dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)).ToList();
                    // If the caller's dict already has a user_id key, both values are sent, since
                    // the list does not remove duplicates.
                    dictionary.Add(new KeyValuePair<string, string>("user_id", Current.UserId));

                    var formContent = new FormUrlEncodedContent(dictionary);

                    //==============================
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ConfigWoWonder.Server_Api_Nearby + Current.AccessToken, formContent), 4);

                    //==============================
                    string respond = await response.Content.ReadAsStringAsync();
                    // Both Status here and the 200 it is compared against come from the JSON body;
                    // the HTTP status of the response is not read.
                    var respondObject = JsonConvert.DeserializeObject<GetNearbyUsersObject>(respond);
                    if (respondObject != null && respondObject.Status == 200) // Do something 
                    {
                        return (200, respondObject);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    return (404, "Error in :  " + e.Message);
                }
            }

            /// <summary>
            /// Get Nearby Businesses 
            /// </summary>
            /// <param name="limit"> Limit of businesses </param>
            /// <param name="offset"> Offset of businesses </param>
            /// <param name="name"> Name of businesses </param>
            /// <param name="distance"> Set the nearby businesses range </param>
            public static async Task<(int apiStatus, dynamic respond)> GetNearbyBusinessesAsync(string limit = "25", string offset = "0", string name = "", string distance = "")
            {
                try
                {
                    // ---------------- Don't Edit This ------------
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnection);
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeWoWonder.GaldaLia.TestConnectionToken);


                    //=============================== Json Send Data ==============================
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id",Current.UserId),
                        new KeyValuePair<string, string>("fetch","get_interested_users,users_nearby"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("name", name),
                        new KeyValuePair<string, string>("distance", distance),
                    });

                    //==============================
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.ConfigWoWonder.Server_Api_NearbyBusinesses + Current.AccessToken, formContent), 4);

                    //==============================
                    string respond = await response.Content.ReadAsStringAsync();
                    var respondObject = JsonConvert.DeserializeObject<NearbyBusinessesObject>(respond);
                    // This response type exposes ApiStatus rather than Status, so that is the
                    // field compared to 200 here.
                    if (respondObject != null && respondObject.ApiStatus == 200)
                    {
                        // The network is checked again after a successful parse; if the connection
                        // is reported down at this point, the parsed result is discarded and the
                        // catch returns 404.
                        if (!Methods.Network.IsConnected)
                            throw new Exception(InitializeWoWonder.GaldaLia.TestConnection);
                        return (200, respondObject);
                    }
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e);
                    // Unlike the other methods, the 404 payload here is the bare exception message
                    // with no prefix.
                    return (404, e.Message);
                }
            }
        }
    }
}
