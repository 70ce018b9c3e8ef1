/*
 * Posts the access token to app_api.php with type=set_browser carried in the query string rather
 * than the form. It runs the same connectivity and token guards as the other request wrappers. It
 * returns the raw response body, unparsed, with 200 whenever the request completes, and any
 * failure as 404 with an "Error " message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using InitializeWoWonder;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Global
        {
            public static async Task<(int apiStatus, object respond)> SetBrowserAsync()
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializerWoWonder.ErrorNotWoWonder);

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializerWoWonder.ErrorNotAccess);

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken)
                    });


                    var response = await HttpClientHelper.Client.PostAsync(WoWonderConstant.WebsiteUrl + "app_api.php?application=phone&type=set_browser&user=" + Current.AccessToken, formContent);
                    var stringContent = await response.Content.ReadAsStringAsync();
                    // No status or content check is made, so a server error body still returns 200
                    // and callers must read the string themselves.
                    return (200, stringContent);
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
