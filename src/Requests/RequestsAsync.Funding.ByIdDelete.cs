/*
 * Sends form-encoded POST requests to the funding endpoint, one that deletes a funding entry and
 * one that fetches it, both keyed by the given id. Each method checks connectivity and the stored
 * access token, posts a type field naming the action, and reads the JSON body. The result code is
 * set here, not by the server: 200 when the body's Status is 200, 400 with the body reparsed as an
 * error object otherwise, and 404 with a message string when any step throws.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Funding;
using GaldaLia.Classes.Global;
// ReSharper disable ConvertIfStatementToReturnStatement

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Funding
        {
            //============================= Funding =================================

            //delete Funding
            public static async Task<(int apiStatus, object respond)> DeleteFundingAsync(string id)
            {
                // Precondition failures are thrown on purpose so this one catch turns them into
                // the 404 result instead of letting them reach the caller.
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Client.GetValue(Resource_Client.Ex_api_check_Connection));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Client.GetValue(Resource_Client.Ex_User_not_logged));

                    var formUrlEncodedContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new("access_token", Current.AccessToken),
                        new("type", "delete"),
                        new("id", id)
                    });

                    // The HTTP status of the response is never read; only the JSON Status field
                    // decides the outcome. The token is sent both in the form body and on the URL.
                    var response = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetEndpointUrl(Client.E_RequestApi.Funding) + Client.AccessToken, formUrlEncodedContent).ConfigureAwait(false);
                    var responseBody = await response.Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<MessageObject>(responseBody);
                    // Invalid JSON makes DeserializeObject throw and ends in 404. An empty body
                    // yields null, which fails this test and falls through to the error parse.
                    if (data?.Status == 200)
                    {
                        // Connectivity is checked again after the reply, so losing the connection
                        // at this point turns a successful 200 into the 404 result.
                        if (!Methods.Network.IsConnected)
                            throw new Exception(Client.GetValue(Resource_Client.Ex_api_check_Connection));

                        return (200, data);
                    }

                    // The same body is parsed a second time as an error model, and that model may
                    // be null.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // For example, a failed connectivity check returns the error-response prefix
                    // followed by the connection-check text.
                    Methods.DisplayReportResult(nameof(DeleteFundingAsync), e);
                    return (404, Client.GetValue(Resource_Client.Ex_api_error_response) + e.Message);
                }
            }

            //fetch Funding by id
            public static async Task<(int apiStatus, object respond)> GetFundingByIdAsync(string id)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Client.GetValue(Resource_Client.Ex_api_check_Connection));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(Client.GetValue(Resource_Client.Ex_User_not_logged));

                    var formUrlEncodedContent = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new("access_token", Current.AccessToken),
                        new("type", "get_funding"),
                        new("id", id)
                    });

                    var response = await HttpClientHelper.Client.PostAsync(WoWonderTools.GetEndpointUrl(Client.E_RequestApi.Funding) + Client.AccessToken, formUrlEncodedContent).ConfigureAwait(false);
                    var responseBody = await response.Content.ReadAsStringAsync();
                    var data = JsonConvert.DeserializeObject<GetFundingByIdObject>(responseBody);
                    // A null result or any Status other than 200 fails this pattern.
                    if (data is {Status: 200})
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(Client.GetValue(Resource_Client.Ex_api_check_Connection));

                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResult(nameof(GetFundingByIdAsync), e);
                    return (404, Client.GetValue(Resource_Client.Ex_api_error_response) + e.Message);
                }
            }
        }
    }
}
