/*
 * Sends payment requests for two gateways as form posts and maps each reply to a status code and
 * an object. Each of the three methods follows the same path. It checks that Methods.State is
 * initialized and that Tools.Q(AppCore.DE.Js) is non-empty. It builds form fields headed by a
 * "Server Key" and posts them, with Current.AccessToken appended to the URL, through
 * HttpClientHelper's retry wrapper. It then reads the "Status" field of the JSON reply and returns
 * 200 with a typed object, 400 with an ErrorObject, or 404 with a message string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Payments;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Payments
        {
            #region Initialize PaySera

            /// <summary>
            /// Returns (200, InitializePaymentObject) when the reply's Status is 200, (400,
            /// ErrorObject) for any other reply, or (404, string) on any exception, so callers must
            /// check the code before casting the result.
            /// </summary>
            public static async Task<(int respondCode, object result)> InitializePaySeraAsync(string type, Dictionary<string, string> dict)
            {
                try
                {
                    // Any exception thrown inside the try block, including these guard failures,
                    // ends in the catch block, so the caller gets code 404 rather than an
                    // exception.
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeBriteRio.Tools.BinaryD("d76f8026-feed-4cde-96aa-224501be5a42"));

                    if (string.IsNullOrEmpty(InitializeBriteRio.Tools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeBriteRio.Tools.BinaryD("33901958-c0db-48c5-9eec-d9449b475dd7"));

                    var data = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("Server Key", InitializeBriteRio.Tools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("Data Specification", "1"),
                        new KeyValuePair<string, string>("Type", type),
                    };

                    // Caller pairs are appended after the fixed fields; because a list is used, a
                    // dict key such as "Type" adds a second "Type" field rather than replacing the
                    // first. A null dict makes Select throw, which the catch turns into code 404.
                    data.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));

                    var request = new FormUrlEncodedContent(data);
                    var client = HttpClientHelper.Client;
                    // The post is wrapped in a lambda so the retry helper can start it again; the
                    // same content object is passed on every call.
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => client.PostAsync(InitializeBriteRio.Api.PaySeraUrl + Current.AccessToken, request), 4);
                    var response1 = await response.Content.ReadAsStringAsync();
                    // Success is judged by the JSON Status field, not by the HTTP status code, and
                    // the body is read whatever the HTTP status is.
                    var objectData = JsonConvert.DeserializeObject<InitializePaymentObject>(response1);
                    // A reply that deserializes to null also fails this pattern and falls through
                    // to the error branch.
                    if (objectData is {Status: 200})
                    {
                        // Initialization is checked again after the network round trip, so a
                        // success reply still becomes a 404 if the state was cleared while
                        // awaiting.
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeBriteRio.Tools.BinaryD("d76f8026-feed-4cde-96aa-224501be5a42"));

                        return (200, objectData);
                    }

                    // The same body is parsed a second time as an ErrorObject, which may be null
                    // if the body does not fit that shape.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(response1);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "GaldaLiaRequests", "InitializePaySeraAsync", 517);
                    // The result is a string here, not a response object, built from the exception
                    // message.
                    return (404, " | Check your server please " + e.Message);
                }
            }

            #endregion

            #region PaySera

            /// <summary>
            /// Same flow as InitializePaySeraAsync, but it sends "Request" in place of "Type" and
            /// "Data Specification" and parses success as a MessageObject.
            /// </summary>
            public static async Task<(int respondCode, object result)> PaySeraAsync(string request, Dictionary<string, string> dict)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeBriteRio.Tools.BinaryD("d76f8026-feed-4cde-96aa-224501be5a42"));

                    if (string.IsNullOrEmpty(InitializeBriteRio.Tools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeBriteRio.Tools.BinaryD("33901958-c0db-48c5-9eec-d9449b475dd7"));

                    var data = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("Server Key", InitializeBriteRio.Tools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("Request", request),
                    };

                    data.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));

                    var request1 = new FormUrlEncodedContent(data);
                    var client = HttpClientHelper.Client;
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => client.PostAsync(InitializeBriteRio.Api.PaySeraUrl + Current.AccessToken, request1), 4);
                    var response1 = await response.Content.ReadAsStringAsync();
                    var objectData = JsonConvert.DeserializeObject<MessageObject>(response1);
                    if (objectData is {Status: 200})
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeBriteRio.Tools.BinaryD("d76f8026-feed-4cde-96aa-224501be5a42"));

                        return (200, objectData);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(response1);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, "GaldaLiaRequests", "PaySeraAsync", 565);
                    return (404, " | Check your server please " + e.Message);
                }
            }

            #endregion

            #region Stripe

            /// <summary>
            /// Posts to the Stripe URL; p2 is sent under a field name that depends on type, and
            /// price is always sent.
            /// </summary>
            public static async Task<(int respondCode, object result)> StripeAsync(string token, string type, string p2, string price)
            {
                try
                {
                    if (!Methods.State.IsInitialized)
                        throw new Exception(InitializeBriteRio.Tools.BinaryD("55c841da-66e3-4b70-9612-8f0c13a8fda0"));

                    if (string.IsNullOrEmpty(InitializeBriteRio.Tools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeBriteRio.Tools.BinaryD("3ad5908c-fb92-45b1-aea3-2fc6864335b8"));

                    var data = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("Server Key", InitializeBriteRio.Tools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("Token", token),
                        new KeyValuePair<string, string>("Type", type),
                        new KeyValuePair<string, string>("Price", price)
                    };

                    // Example: type "pro" with p2 "3" adds pro_type=3, and type "wallet" adds
                    // amount_reco=3. Any other type adds no field, so p2 is dropped. Matching is
                    // exact and case-sensitive.
                    switch (type)
                    {
                        case "pro":
                            data.Add(new KeyValuePair<string, string>("pro_type", p2));
                            break;
                        case "wallet":
                            data.Add(new KeyValuePair<string, string>("amount_reco", p2));
                            break;
                    }

                    var request = new FormUrlEncodedContent(data);
                    var client = HttpClientHelper.Client;
                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => client.PostAsync(InitializeBriteRio.Api.StripeUrl + Current.AccessToken, request), 4);
                    var response1 = await response.Content.ReadAsStringAsync();
                    var objectData = JsonConvert.DeserializeObject<MessageObject>(response1);
                    // As in the other methods, only a JSON Status of 200 counts as success, and
                    // any other value yields (400, ErrorObject).
                    if (objectData is {Status: 200})
                    {
                        if (!Methods.State.IsInitialized)
                            throw new Exception(InitializeBriteRio.Tools.BinaryD("55c841da-66e3-4b70-9612-8f0c13a8fda0"));

                        return (200, objectData);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(response1);
                    return (400, error);
                }
                catch (Exception e)
                {
                    // Failures are reported through Methods.DisplayReportResultTrack with the
                    // method name before the 404 tuple is returned.
                    Methods.DisplayReportResultTrack(e, "GaldaLiaRequests", "StripeAsync", 625);
                    return (404, " | Check your server please " + e.Message);
                }
            }

            #endregion
        }
    }
}
