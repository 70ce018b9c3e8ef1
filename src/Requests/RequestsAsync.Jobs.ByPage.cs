/*
 * Fetches a page of jobs for a given page id from the jobs endpoint and reports the outcome as a
 * (code, data) pair. The call is refused unless the app state is initialized and an access token
 * is present. The token goes both in the form body as "hash" and on the end of the URL. A 200
 * status yields the parsed job list, any other parsed reply yields an error object with 400, and
 * any exception is logged and turned into 404 with a message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using InitializeBriteRio;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Jobs;

namespace GaldaLia.Requests
{ 
    public static partial class RequestsAsync 
    {

        public static partial class Jobs
        {
            public static async Task<(int Code, object Data)> JobByPageAsync(string pageId, string limit, string offset)
            {
                try
                {
                    // Both guards throw rather than return so that the catch block below logs the
                    // case and produces the 404 result.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(UserDetails.BinaryD("ErrorIdException"));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(UserDetails.BinaryD("ErrorIdException"));

                    // limit and offset are passed through as strings without parsing, so paging
                    // values are whatever the caller supplies.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("hash", Current.AccessToken),
                        new KeyValuePair<string, string>("fetch", "job_by_page"),
                        new KeyValuePair<string, string>("page_id", pageId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });
                    // The retry helper receives a factory that builds a new POST for each attempt,
                    // with 4 as its count argument.
                    var response = await (await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(WRecourses.GetUrlJobs + Current.AccessToken, formContent), 4)).Content.ReadAsStringAsync();
                    // A reply that is not valid JSON makes deserialization throw, which ends in
                    // the 404 branch rather than 400.
                    var json = JsonConvert.DeserializeObject<JobByPageObject>(response);
                    if (json != null && json.Status == 200)
                    {
                        // The state is checked again after the awaited request, so a result is not
                        // returned as success if the state stopped being initialized meanwhile.
                        if (!Methods.State.IsInitialized)
                            throw new Exception(UserDetails.BinaryD("ErrorIdException"));

                        return (200, json);
                    }

                    // Reached when the body parsed but was null or its Status was not 200, such as
                    // a server-side error reply.
                    var errorJson = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, errorJson);
                }
                catch (Exception e)
                {
                    Methods.SaveApiCrashLogs(e, "jobs_Async_Api", "JobByPageAsync ", 372);
                    return (404, "The code is wrong or missing( JobByPageAsync ): " + e.Message);
                }
            }
        }
    }
}
