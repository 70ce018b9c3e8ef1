/*
 * Group calls that each post a URL-encoded form to a group endpoint and map the JSON reply to a
 * status tuple. Every method follows the same sequence: check connectivity and login, build a form
 * holding access_token and group_id, send it through HttpClientHelper.ExecuteWithRetryAsync, then
 * parse the reply as a method-specific type when its Status is 200, or as an ErrorObject
 * otherwise. Results are 200 with the parsed data, 400 with the error object, or 404 with an
 * "Error: " message for any exception, guard failures included. UpdateGroupDataAsync also forwards
 * caller-supplied settings as extra form fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Group;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    { 
        public static partial class Group
        {
            /// <summary>
            /// Join a group
            /// </summary>
            public static async Task<(int apiStatus, object respond)> JoinGroupAsync(string groupId)
            {
                // The guard checks throw so that the single catch turns them into the 404 result,
                // the same path taken by network and parsing errors.
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("Text_Please_Check_Your_Internet"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Tools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("Text_Login_ERROR_Code_400"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Tools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("group_id", groupId),
                    }); 

                    // The lambda lets the retry helper issue the post again whenever it decides
                    // to; every call reuses this formContent, and 4 is the count handed to the
                    // helper.
                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Endpoints.JoinGroup + Current.AccessToken, formContent), 4);
                    var content = await respond.Content.ReadAsStringAsync();

                    // JoinGroupObject is used only for the success case; a reply with any other
                    // Status is parsed again from the same string as an ErrorObject.
                    var dataMessage = JsonConvert.DeserializeObject<JoinGroupObject>(content);
                    if (dataMessage != null && dataMessage.Status == 200)
                    {
                        return (200, dataMessage);
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(content);
                    return (400, dataError);
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "Error: " + exception.Message);
                }
            }

            /// <summary>
            /// Get group data
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetGroupDataAsync(string groupId)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("Text_Please_Check_Your_Internet"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Tools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("Text_Login_ERROR_Code_400"));

                    // Same body as in JoinGroupAsync; only the endpoint and the success type
                    // differ.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.Tools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("group_id", groupId),
                    }); 

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Endpoints.GetGroupData + Current.AccessToken, formContent), 4);
                    var content = await respond.Content.ReadAsStringAsync(); 

                    // A reply that is not valid JSON makes DeserializeObject throw, which returns
                    // 404 rather than 400.
                    var dataMessage = JsonConvert.DeserializeObject<GetGroupDataObject>(content);
                    if (dataMessage != null && dataMessage.Status == 200)
                    {
                        return (200, dataMessage); 
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(content);
                    return (400, dataError);
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "Error: " + exception.Message);
                }
            }

            /// <summary>
            /// Update group data
            /// </summary>
            public static async Task<(int apiStatus, object respond)> UpdateGroupDataAsync(string groupId, Dictionary<string, string> groupSettings )
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("Text_Please_Check_Your_Internet"));
                    if (string.IsNullOrEmpty(InitializeWoWonder.Tools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.Tools.BinaryD("Text_Login_ERROR_Code_400"));

                    // Caller settings are copied first and the token and group id are appended
                    // after them. A settings dictionary that already holds access_token or
                    // group_id therefore sends that key twice. An empty dictionary sends only the
                    // two required fields, and a null one throws inside Select and returns 404.
                    var parameter = groupSettings.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)).ToList();
                    parameter.Add(new KeyValuePair<string, string>("access_token", InitializeWoWonder.Tools.A(AppCore.DE.Js)));
                    parameter.Add(new KeyValuePair<string, string>("group_id", groupId));

                    var formContent = new FormUrlEncodedContent(parameter); 
                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Endpoints.UpdateGroupData + Current.AccessToken, formContent), 4);
                    var content = await respond.Content.ReadAsStringAsync(); 

                    // Success here yields a MessageObject rather than group data, so callers
                    // receive only the server's message and must fetch the group again to see the
                    // new values.
                    var dataMessage = JsonConvert.DeserializeObject<MessageObject>(content);
                    if (dataMessage != null && dataMessage.Status == 200)
                    {
                        return (200, dataMessage); 
                    }

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(content);
                    return (400, dataError);
                }
                catch (Exception exception)
                {
                    // The exception is reported before the 404 tuple is built, as in the other
                    // methods.
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "Error: " + exception.Message);
                }
            } 
        }
    }
}
