/*
 * Fetches recommended groups and files a report against a group, both by URL-encoded POST. Each
 * method first requires Methods.State.IsInitialized and a non-empty Core.Q(AppCore.DE.Js) result,
 * then sends a form whose "s" field is Core.A(AppCore.DE.Js) to an endpoint URL with
 * Current.AccessToken appended. Sending goes through HttpClientHelper.ExecuteWithRetryAsync with 4
 * as its second argument. Each method returns a (code, object) tuple, and any exception is passed
 * to Methods.DisplayReportResult and becomes (404, "Error, " + message), so callers branch on the
 * code instead of catching.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using GaldaLia.Classes.Global;
using GaldaLia.Requests.RestApiHelpers;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Group
        {
            public static async Task<(int respondCode, object respond)> GetRecommendedGroupsAsync(string limit, string offset)
            {
                try
                {
                    // Both guards throw rather than return, so a failed precondition reaches the
                    // catch below and comes back as a 404 tuple.
                    if (!Methods.State.IsInitialized) throw new Exception("RequestsMode not "+ WsRequestType.Path);
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception("AccessToken is not valid");

                    // The limit and offset strings are sent exactly as given, with no parsing or
                    // range check here.
                    var fb = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("s", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "get_recommended"),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // Passing a lambda lets the retry helper start a new PostAsync on each
                    // attempt, and every attempt uses the same fb instance.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Urls.Groups + Current.AccessToken, fb), 4);
                    // Parsing is left to ReadGroupsAsync, and its (code, object) tuple is returned
                    // to the caller unchanged.
                    return await Task.Run(() => HttpClientHelper.ReadGroupsAsync(response));
                }
                catch (Exception e)
                {
                    // The report gets the class name, the method name and a fixed number that tag
                    // where the failure happened.
                    Methods.DisplayReportResult(e, "Group", "GetRecommendedGroupsAsync", 836);
                    return (404, "Error, " + e.Message);
                }
            }
            //==============================================================================================

            public static async Task<(int respondCode, object respond)> ReportGroupAsync(string pageId, string text)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception("RequestsMode not " + WsRequestType.Path);
                    if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js))) throw new Exception("AccessToken is not valid");
                     
                    var fb = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("s", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("page_id", pageId),
                        new KeyValuePair<string, string>("text", text),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Urls.ReportGroup + Current.AccessToken, fb), 4);
                    // The body is read once into json so that it can be deserialized a second time
                    // as an ErrorObject if the first parse does not show success.
                    var json = await response.Content.ReadAsStringAsync();
                    var respond = Newtonsoft.Json.JsonConvert.DeserializeObject<CodeObject>(json);
                    // A 200 is returned only when the body parses to a non-null CodeObject whose
                    // Status is 200; a body that deserializes to null takes the 400 path.
                    if (respond != null && respond.Status == 200)
                    {
                        if (!Methods.State.IsInitialized) throw new Exception("RequestsMode not " + WsRequestType.Path);
                        return (200, respond);
                    }

                    // Any parsed Status other than 200 is returned with code 400 and the body
                    // reread as an ErrorObject.
                    var errors = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(json);
                    return (400, errors);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(e, "Group", "ReportGroupAsync", 877);
                    return (404, "Error, " + e.Message);
                }
            }

            //==============================================================================================
        }
    }
}
