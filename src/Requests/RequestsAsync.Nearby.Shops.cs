/*
 * Posts a form-encoded nearby-shops query and turns the reply into a status/result pair: 200 with
 * the parsed shops object, 400 with an ErrorObject, or 404 with an exception message. The guards,
 * the request and the parsing share one try block, so any exception, including the guard throws,
 * ends in the 404 tuple.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using InitializeWoWonder;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.User;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Nearby
        {
            /// <summary>
            /// Get many shops Near By
            /// </summary>
            public static async Task<(int apiStatus, object result)> GetNearbyShopsAsync(string limit = "25", string offset = "0", string name = "", string distance = "")
            {

                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception (WoWonderTools.BinaryD(StringEncrypt.Clear_Json_Community));

                    // An empty value from WoWonderTools.Q stops the call before any network
                    // traffic.
                    if (string.IsNullOrEmpty(WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(WoWonderTools.BinaryD(StringEncrypt.No_Login));

                    // Empty name and distance are still sent as fields, and by default the first
                    // 25 results are requested.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "get-nearby-shops"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("name", name),
                        new KeyValuePair<string, string>("distance", distance),
                    });

                    //Sent Request to server
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Variables.GetNearbyShops + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<NearbyShopsObject>(respond);
                    // A null parse or any status other than 200 falls to the error branch.
                    if (data != null && data.ApiStatus == 200)
                    {
                        // This is rechecked after the awaits, so if the state stopped being
                        // initialized while the request ran, the data is dropped and the 404 path
                        // runs.
                        if (!Methods.State.IsInitialized)
                            throw new Exception (WoWonderTools.BinaryD(StringEncrypt.Clear_Json_Community));

                        return (200, data);
                    }
                    else
                    {
                        var data2 = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        return (400, data2);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // The exception is reported and then swallowed, so callers only ever receive
                    // the tuple.
                    return (404, e.Message);
                }
            }
        }
    }
}
