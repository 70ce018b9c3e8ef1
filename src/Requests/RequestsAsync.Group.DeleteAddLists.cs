/*
 * Sends group requests to the server: deleting a group, adding a user to a group, and listing
 * groups by category, by the current user's own groups, or by the groups a given user has joined.
 * Each method checks Methods.Network.IsConnected and the value returned for AppCore.DE.Js, builds
 * a form-encoded POST body, and posts it through HttpClientHelper with Current.AccessToken
 * appended to the endpoint URL. The delete and add calls parse the reply themselves. The three
 * listing calls share one endpoint, differ only in their filter_by fields, and hand the response
 * to HttpClientHelper.ReadGroupsAsync. Failures come back in the returned tuple rather than as
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Group
        {
            //##############  POST DATA [Remove_Group, DELETE, Add_User_To_Group, Get_Groups, Get_My_Groups, Get_Joined_Groups]  ##############

            #region Group

            //remove_group

            public static async Task<(int respond, object result)> DeleteGroupAsync(string groupId, string password)
            {
                // Both precondition checks throw inside this try, so a missing connection or an
                // empty account value reaches the catch below and comes back as (404, message)
                // instead of escaping to the caller.
                try
                {
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(InitializeWoWonder.ConnectionException);

                    // A null or empty result from InitializeWoWonder.Core.Q for AppCore.DE.Js
                    // stops the request before any form is built.
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.AccountException);

                    // server_key takes the value InitializeWoWonder.Core.A returns for the same
                    // AppCore.DE.Js, while group_id and password are passed through unchanged.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("group_id", groupId),
                        new KeyValuePair<string, string>("password", password),
                    });

                    // The token is concatenated onto the URL rather than sent in the form, and the
                    // lambda lets ExecuteWithRetryAsync start the POST itself, with 4 passed as
                    // its second argument.
                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.DeleteGroup + Current.AccessToken, formContent), 4);
                    string result = await respond.Content.ReadAsStringAsync();

                    // The body is first read as a MessageObject, and a body that is not valid JSON
                    // makes the deserializer throw, which the catch turns into 404.
                    var data = JsonConvert.DeserializeObject<MessageObject>(result);
                    // Success depends on the Status field in the body, not on the HTTP status
                    // code, so a reply with HTTP 200 whose JSON has Status 400 still falls through
                    // to the error branch.
                    if (data != null && data.Status == 200)
                        return (200, data);

                    // Any other body is reparsed as ErrorObject and returned with 400, so callers
                    // should switch on the first tuple item before casting result to
                    // MessageObject, ErrorObject or string.
                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(result);
                    return (400, dataError);
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    // The empty-string prefix makes result a string, and 404 here marks a local or
                    // transport failure rather than a server reply.
                    return (404, "" + exception.Message);
                }
            }

            //add_user_to_group

            public static async Task<(int respond, object result)> GroupAddAsync(string groupId, string userId)
            {
                // Uses the same check, post and parse order as DeleteGroupAsync, so 200 carries a
                // MessageObject and 400 carries an ErrorObject.
                try
                {
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(InitializeWoWonder.ConnectionException);

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.AccountException);

                    // user_id names the account to be added to group_id.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("group_id", groupId),
                        new KeyValuePair<string, string>("user_id", userId),
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.GroupAdd + Current.AccessToken, formContent), 4);
                    string result = await respond.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<MessageObject>(result);
                    if (data != null && data.Status == 200)
                        return (200, data);

                    var dataError = JsonConvert.DeserializeObject<ErrorObject>(result);
                    return (400, dataError);
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "" + exception.Message);
                }
            }

            //get_groups_by_category

            public static async Task<(int respond, object result)> GetGroupsByCategoryAsync(string category, string limit, string offset)
            {
                try
                {
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(InitializeWoWonder.ConnectionException);

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.AccountException);

                    // filter_by selects the listing mode on the shared GetGroups endpoint, and
                    // limit and offset are sent verbatim as strings, so for a first page of ten
                    // the caller passes "10" and "0".
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("filter_by", "category"),
                        new KeyValuePair<string, string>("category", category),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.GetGroups + Current.AccessToken, formContent), 4);
                    // Task.Run unwraps the task returned by ReadGroupsAsync, so the awaited value
                    // is that helper's own (code, result) tuple. Parsing runs on a thread-pool
                    // thread, and any exception from it is caught below.
                    return await Task.Run(() => HttpClientHelper.ReadGroupsAsync(respond));
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "" + exception.Message);
                }
            }

            //get_my_groups 

            public static async Task<(int respond, object result)> GetMyGroupsAsync(string offset, string limit)
            {
                // The parameters arrive as offset and then limit, the reverse of
                // GetGroupsByCategoryAsync, so callers must follow this method's order even though
                // the form field names match.
                try
                {
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(InitializeWoWonder.ConnectionException);

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.AccountException);

                    // The my_groups mode sends no category or user_id field and relies only on the
                    // token in the URL.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("filter_by", "my_groups"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.GetGroups + Current.AccessToken, formContent), 4);
                    return await Task.Run(() => HttpClientHelper.ReadGroupsAsync(respond));
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "" + exception.Message);
                }
            }

            //get_joined_groups

            public static async Task<(int respond, object result)> GetJoinedGroupsAsync(string userId, string offset, string limit)
            {
                try
                {
                    if (Methods.Network.IsConnected == false)
                        throw new Exception(InitializeWoWonder.ConnectionException);

                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.AccountException);

                    // The joined_groups mode adds user_id to name whose joined groups are
                    // requested.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("filter_by", "joined_groups"),
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var respond = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Api.GetGroups + Current.AccessToken, formContent), 4);
                    // Parsing and the returned tuple match the other two listing calls.
                    return await Task.Run(() => HttpClientHelper.ReadGroupsAsync(respond));
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    // As in the other methods, the exception message is returned as a string with
                    // code 404.
                    return (404, "" + exception.Message);
                }
            }

            #endregion

        }
    }
}
