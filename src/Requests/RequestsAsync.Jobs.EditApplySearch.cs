/*
 * Wraps four job actions as form-encoded POSTs to one JSON endpoint: editing a job, listing a
 * job's applications, searching jobs, and applying to a job. Every method follows the same
 * sequence: check connectivity and a value from WoWonderTools.Q, build the form with an "s" field
 * and a "type" field that picks the action, post through HttpClientHelper, then read the body as
 * the action's result type. The outcome is a tuple whose code decides the payload: 200 carries the
 * typed result, 400 carries an ErrorObject parsed from the same body, and 404 carries the message
 * of any exception caught.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Jobs;


namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Jobs
        {
            //========================= WoWonder ========================
            public static async Task<(int apiStatus, dynamic respond)> EditJobAsync(string jobId, string jobTitle, string description, string location, string minimum, string maximum, string salaryDate, string jobType, string category)
            {
                // Every failure, including being offline, ends in the catch below, so callers get
                // a 404 tuple rather than an exception.
                try
                {
                    if (!Methods.Network.IsConnected) // No internet connection available
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());
                     
                    // An empty result from Q is handled the same way as lost connectivity: it
                    // throws the same exception and ends as a 404.
                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                    // The "type" value "set" selects the edit action for the job given by id_job;
                    // the salary and job fields go out exactly as the caller passed them, with no
                    // checks on format or range.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("s", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "set"),
                        new KeyValuePair<string, string>("id_job", jobId),
                        new KeyValuePair<string, string>("job_title", jobTitle),
                        new KeyValuePair<string, string>("description", description),
                        new KeyValuePair<string, string>("location", location),
                        new KeyValuePair<string, string>("minimum", minimum),
                        new KeyValuePair<string, string>("maximum", maximum),
                        new KeyValuePair<string, string>("salary_date", salaryDate),
                        new KeyValuePair<string, string>("job_type", jobType),
                        new KeyValuePair<string, string>("category", category),
                    });
                     
                    // The post is wrapped in a lambda so the helper decides when to invoke it. The
                    // access token is appended directly to JsonPostLink with no separator added
                    // here.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderAPIName.JsonPostLink + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();
                     
                    // A body that is not valid JSON makes DeserializeObject throw, which leads to
                    // the 404 branch rather than 400.
                    var result = JsonConvert.DeserializeObject<MessageJobObject>(respond);
                    // Success needs both a parsed object and Status 200 inside the body. For
                    // example, a body with status 400 falls through and is parsed a second time as
                    // ErrorObject.
                    if (result != null && result.Status == 200)
                    {
                        // Connectivity is checked again after the response, so losing the network
                        // at this point turns a successful reply into a 404.
                        if (!Methods.Network.IsConnected) // No internet connection available
                            throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                        return ((int apiStatus, dynamic respond)) (200, result);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    // The 400 code is set here regardless of the HTTP status, and the payload is
                    // whatever ErrorObject the body parses to.
                    return ((int apiStatus, dynamic respond)) (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // Only the message string is returned. The exception itself goes to
                    // DisplayReportResultTrack first.
                    return ((int apiStatus, dynamic respond)) (404, e.Message);
                }
            }

            /// <summary>
            /// Fetches one page of applications for a job; limit and offset are passed as strings
            /// and sent unchanged, so paging is left to the server.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> FetchJobApplyAsync(string jobId, string limit, string offset)
            {
                try
                {
                    if (!Methods.Network.IsConnected) // No internet connection available
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                    // The type "apply_list" selects the application listing for id_job. For
                    // example, limit "10" with offset "20" asks for the page after the first
                    // twenty entries, if the server treats offset as a skip count.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("s", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "apply_list"),
                        new KeyValuePair<string, string>("id_job", jobId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset)
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderAPIName.JsonPostLink + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // Parsed as FetchJobApplyObject; the success test and the later steps match
                    // EditJobAsync, including the second connectivity check.
                    var result = JsonConvert.DeserializeObject<FetchJobApplyObject>(respond);
                    if (result != null && result.Status == 200)
                    {
                        if (!Methods.Network.IsConnected) // No internet connection available
                            throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                        return ((int apiStatus, dynamic respond)) (200, result);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return ((int apiStatus, dynamic respond)) (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return ((int apiStatus, dynamic respond)) (404, e.Message);
                }
            }
            
            /// <summary>
            /// Searches jobs by keyword, category id, job type and length, with paging; empty
            /// strings are sent as empty fields rather than being left out.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> SearchJobAsync(string keyword, string cId, string jobType, string length, string limit, string offset)
            {
                try
                {
                    if (!Methods.Network.IsConnected) // No internet connection available
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                    // The type "fetch" selects the search. Each of the six filter and paging
                    // values becomes one form field with the name shown.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("s", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "fetch"),
                        new KeyValuePair<string, string>("keyword", keyword),
                        new KeyValuePair<string, string>("cId", cId),
                        new KeyValuePair<string, string>("job_type", jobType),
                        new KeyValuePair<string, string>("length", length),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderAPIName.JsonPostLink + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // Parsed as SearchJobObject; a null parse or a status other than 200 leads to
                    // the ErrorObject branch below.
                    var result = JsonConvert.DeserializeObject<SearchJobObject>(respond);
                    if (result != null && result.Status == 200)
                    {
                        if (!Methods.Network.IsConnected) // No internet connection available
                            throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                        return ((int apiStatus, dynamic respond)) (200, result);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return ((int apiStatus, dynamic respond)) (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return ((int apiStatus, dynamic respond)) (404, e.Message);
                }
            }
            
            /// <summary>
            /// The caller supplies all application fields in dict, so this method fixes only the
            /// "s" and "type" fields and does not know which fields the server needs.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> ApplyJobAsync(Dictionary<string, string> dict) 
            {
                try
                {
                    if (!Methods.Network.IsConnected) // No internet connection available
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());


                    // A list is used here instead of an array so the caller's pairs can be added
                    // after the two fixed fields.
                    var list = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("s", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "apply_job"),
                    };

                    // Pairs are copied in the dictionary's enumeration order. A key named "s" or
                    // "type" is sent as a second field next to the fixed one, not in its place. A
                    // null dict makes Select throw, which ends as a 404.
                    list.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));
                    var formContent = new FormUrlEncodedContent(list);

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.WoWonderAPIName.JsonPostLink + Current.AccessToken, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // The response is read as MessageJobObject, the same type EditJobAsync uses,
                    // so both actions return the same result shape.
                    var result = JsonConvert.DeserializeObject<MessageJobObject>(respond);
                    if (result != null && result.Status == 200)
                    {
                        if (!Methods.Network.IsConnected) // No internet connection available
                            throw new Exception(InitializeWoWonder.WoWonderTools.GetExceptionErrorInternetNotAvailable());

                        return ((int apiStatus, dynamic respond)) (200, result);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return ((int apiStatus, dynamic respond)) (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // As in the other methods, the 404 code here means an exception was caught,
                    // not that the server replied with HTTP 404.
                    return ((int apiStatus, dynamic respond)) (404, e.Message);
                }
            }
        }
    }
}
