/*
 * Sends a delete request for one offer and turns every outcome into an (apiStatus, respond) tuple.
 * It checks the network and the stored token, posts a form body through the shared retrying
 * client, then reads the reply as the success shape. If that fails it reads the error shape. Any
 * exception ends as a 404 tuple with the message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Offers;
using static GaldaLia.InitializeBriteRio;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Offers
        {
            /// <summary>
            /// Delete offer 
            /// on success will returns Status 200 OK 
            /// </summary>
            /// <param name="id"></param>
            ///  <returns></returns>
            public static async Task<(int apiStatus, object respond)> DeleteOfferAsync(string id)
            {
                // Both failed preconditions below are thrown on purpose, so they reach the catch
                // and return as 404 instead of escaping to the caller.
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(Core.BinaryD("No_Internet_Connection"));

                    if (string.IsNullOrEmpty(Core.Q(AppCore.DE.Js)))
                        throw new Exception(Core.BinaryD("Error_No_TOKEN"));

                    var values = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Core.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("s", "YOUR_SERVER_KEY"),
                        new KeyValuePair<string, string>("id", id)
                    };

                    //Convert to url format 
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(values);

                    // Through the lambda, the retry helper starts a new post on each attempt, but
                    // every attempt gets the same form content object. The URL is the endpoint
                    // with Current.AccessToken appended.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(Client.Delete_Offer_Api + Current.AccessToken, formContent), 4);
                    var stringResponse = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<MessageOfferObject>(stringResponse);
                    // Success is decided by the Status field in the JSON body, not by the HTTP
                    // status. Any other body is read again as an ErrorObject and tagged 400.
                    if (data != null && data.Status == 200)
                    {
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(stringResponse);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.ReportException(e, "RequestsAsync.Offers", "DeleteOfferAsync", 220);
                    return (404, "Exception: " + e.Message);
                }
            }
        }
    }
}
