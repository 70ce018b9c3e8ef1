/*
 * Wraps five group-membership calls: join requests, members, users not in the group, making a
 * member admin, and removing a member. Each method runs the same sequence. It checks that
 * Methods.State is initialized and that Q(DE.Js) is non-empty. It then posts a form through
 * HttpClientHelper.Client with up to 4 retry attempts, using an endpoint URL with
 * Current.AccessToken appended. It parses the body into a success type or ErrorObject. Callers
 * must branch on the returned int before casting the object: 200 gives the typed result, 400 gives
 * an ErrorObject, and 404 gives an exception message string.
 */
using AppCore;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Group;
using GaldaLia.Requests;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        //#########  Groups   ######### 

        public static partial class Group
        {
            /// <summary>
            /// Lists pending join requests for a group, one page at a time; limit and offset are
            /// passed through as text, so a first page uses the defaults "20" and "".
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetGroupJoinRequestsAsync(string groupId, string limit = "20", string offset = "")
            {
                try
                {
                    // Failing either precondition throws, and the catch below turns it into the
                    // 404 result rather than letting it escape.
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.Security));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPIs.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.WRONG));

                    // The caller's identity goes in user_id from A(DE.Js), while "type" is fixed
                    // to "pending" so only outstanding requests are asked for.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.WoWonderAPIs.A(DE.Js)),
                        new KeyValuePair<string, string>("type", "pending"),
                        new KeyValuePair<string, string>("group_id", groupId),

                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // The lambda is re-invoked on each attempt and posts the same formContent
                    // instance; the access token is concatenated onto the endpoint URL rather than
                    // sent as a form field.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Link.GetGroupJoinRequests_api + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                     // Success is decided by the Status field inside the JSON body, not by the
                     // HTTP status code, so a body with any other Status falls through to the
                     // error parse.
                     GetGroupJoinRequestsObject data = JsonConvert.DeserializeObject<GetGroupJoinRequestsObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    // When the success parse yields null or a non-200 Status, the same text is
                    // re-read as an ErrorObject. A body that is not valid JSON throws here or
                    // above and ends in the catch.
                    ErrorObject error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);

                }
                catch (Exception e)
                {
                    // The exception is reported first, then flattened into a string: ErrorEmail
                    // followed by the exception message, tagged 404 regardless of the actual
                    // cause.
                    Methods.DisplayReportResultTrack(e);
                    return (404, ErrorEmail + e.Message);
                }

            }

            /// <summary>
            /// Fetches a page of a group's members; it sends the same fields as the join-request
            /// call minus "type".
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetGroupMembersAsync(string groupId, string limit = "20", string offset = "")
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.Security));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPIs.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.WRONG));

                    // Empty limit or offset strings are still sent as present-but-empty form
                    // fields, not omitted.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.WoWonderAPIs.A(DE.Js)),
                        new KeyValuePair<string, string>("group_id", groupId),

                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Link.GetGroupMembers_api + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    GetGroupMembersObject data = JsonConvert.DeserializeObject<GetGroupMembersObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    ErrorObject error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, ErrorEmail + e.Message);
                }

            }

            /// <summary>
            /// Lists users who are not members of the group; there is no paging, so only user_id
            /// and group_id are sent.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetNotInGroupMembersAsync(string groupId)
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.Security));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPIs.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.WRONG));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.WoWonderAPIs.A(DE.Js)),
                        new KeyValuePair<string, string>("group_id", groupId),
                     
                    });

                    // Uses its own endpoint but parses into GetGroupMembersObject, the same result
                    // type as the members list.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Link.GetNotInGroupMembers_api + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    GetGroupMembersObject data = JsonConvert.DeserializeObject<GetGroupMembersObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    ErrorObject error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, ErrorEmail + e.Message);
                }

            }

            /// <summary>
            /// Promotes a user to group admin; userId is sent as member_id, separate from the
            /// caller's own user_id.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> MakeGroupAdminAsync(string groupId, string userId)
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.Security));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPIs.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.WRONG));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.WoWonderAPIs.A(DE.Js)),
                        new KeyValuePair<string, string>("group_id", groupId),
                        new KeyValuePair<string, string>("member_id", userId),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Link.MakeGroupUserAdmin_api + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // The success payload here is a CodeObject, so callers casting a 200 result
                    // must use that type, not a member list.
                    CodeObject data = JsonConvert.DeserializeObject<CodeObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    ErrorObject error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, ErrorEmail + e.Message);
                }

            }

            /// <summary>
            /// Removes a user from the group, with the same field layout as the admin call
            /// (group_id plus member_id) but a different endpoint.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> RemoveGroupMembersAsync(string groupId, string userId)
            {
                try
                {
                    if (Methods.State.IsInitialized == false)
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.Security));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderAPIs.Q(DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderAPIs.BinaryD(Client.WRONG));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", InitializeWoWonder.WoWonderAPIs.A(DE.Js)),
                        new KeyValuePair<string, string>("group_id", groupId),
                        new KeyValuePair<string, string>("member_id", userId),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Link.RemoveGroupMember_api + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // A successful removal returns a MessageObject, which differs from the admin
                    // call's CodeObject even though the requests are shaped alike.
                    MessageObject data = JsonConvert.DeserializeObject<MessageObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    // Reached both for a non-200 Status and for an unparsable-as-success body that
                    // still deserializes; the ErrorObject is returned with code 400.
                    ErrorObject error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // Same handling as the other calls: report, then return 404 with ErrorEmail
                    // prefixed to the message.
                    Methods.DisplayReportResultTrack(e);
                    return (404, ErrorEmail + e.Message);
                }

            }

        }

    }
}
