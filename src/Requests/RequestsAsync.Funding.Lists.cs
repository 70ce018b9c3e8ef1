/*
 * Fetches pages of funding entries. FetchFundingAsync asks for the general list and
 * FetchMyFundingAsync for one user's list. Both post a URL-encoded form with limit and offset to
 * the same funding URL, and differ only in the type value and the added user_id. The same network
 * and login checks as the other requests throw into the catch and give (404, message), and any
 * other result comes from HttpClientHelper.ReadFundingAsync.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Funding;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Funding
        {
            /// <summary>
            /// limit and offset go out unchanged as strings, so passing "10" and "20" posts
            /// limit=10 and offset=20.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> FetchFundingAsync(string limit, string offset)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Core.BinaryD("Lang_Connection_Not_Available"));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD("Lang_Please_Login"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                       new KeyValuePair<string, string>(Client.AccessToken, InitializeWoWonder.Core.A(AppCore.DE.Js)),
                       new KeyValuePair<string, string>(Client.Type, "get_funding"),
                       new KeyValuePair<string, string>("limit", limit),
                       new KeyValuePair<string, string>("offset", offset)
                    });

                    // The type value get_funding is what separates this call from the
                    // user-specific one on the shared FundingUrl.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderTools.FundingUrl + Current.AccessToken, formContent), 4);
                    // The tuple from ReadFundingAsync is returned as it is, so only the 404 from
                    // the catch is decided in this method.
                    return await Task.Run(() => HttpClientHelper.ReadFundingAsync(response));
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Lang_Please_try_again_later" + " " + e.Message);
                }
            }

            /// <summary>
            /// userId is sent as user_id alongside the type get_my_funding to pick whose entries
            /// are listed.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> FetchMyFundingAsync(string userId, string limit, string offset)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Core.BinaryD("Lang_Connection_Not_Available"));

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Core.BinaryD("Lang_Please_Login"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                       new KeyValuePair<string, string>(Client.AccessToken, InitializeWoWonder.Core.A(AppCore.DE.Js)),
                       new KeyValuePair<string, string>(Client.Type, "get_my_funding"),
                       new KeyValuePair<string, string>("user_id", userId),
                       new KeyValuePair<string, string>("limit", limit),
                       new KeyValuePair<string, string>("offset", offset)
                    });
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderTools.FundingUrl + Current.AccessToken, formContent), 4);
                    // Parsing is shared with FetchFundingAsync, so both calls give results in the
                    // same form.
                    return await Task.Run(() => HttpClientHelper.ReadFundingAsync(response));
                }
                catch (Exception e)
                {
                    // Any failure, including a missing connection or login, is reported and then
                    // returned as 404 with the exception message.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Lang_Please_try_again_later" + " " + e.Message);
                }
            }
        }
    }
}
