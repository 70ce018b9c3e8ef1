/*
 * Sends RazorPay and PayStack payment requests to the server as form posts and turns each reply
 * into a status tuple. Each method checks two preconditions and builds a form from an access
 * token, its fixed fields and the caller's dictionary. It posts that form through HttpClientHelper
 * to an endpoint with Current.AccessToken appended, then reads the reply as JSON. A reply with
 * Status 200 yields (200, typed object), any other reply yields (400, ErrorObject), and any
 * exception is reported and yields (404, message string), so callers must check the int before
 * casting the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GaldaLia.Classes.Global;
using GaldaLia.Classes.Payments;
using AppCore;
using Newtonsoft.Json;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Payments
        {
            //==============================  RazorPay  =============================

            //Get RazorPay Payment
            public static async Task<(int respond, object respondList)> RazorPayAsync(string paymentId, string request, Dictionary<string, string> dict)
            {
                // Every failure lands in the catch below, failed preconditions included, so this
                // method returns a tuple and does not throw to the caller.
                try
                {
                    // Both precondition throws end up as a (404, message) result, not as an
                    // escaping exception.
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeBriteRio.Coder.BinaryD(ls.DesCode));
                    if (string.IsNullOrEmpty(InitializeBriteRio.Coder.Q(DE.Js))) throw new Exception(InitializeBriteRio.Coder.BinaryD(ls.IDCode));

                    // The fixed fields come first and the caller's dictionary entries follow them
                    // in the form body.
                    var post = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", InitializeBriteRio.Coder.A(DE.Js)),
                        new KeyValuePair<string, string>("id", paymentId),
                        new KeyValuePair<string, string>("request", request)
                    };

                    // Entries are copied as they are, with no removal of duplicates, so a
                    // dictionary key such as "request" is sent twice. A null dictionary throws
                    // here and becomes a 404 result.
                    post.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));

                    var content = new FormUrlEncodedContent(post);

                    // The URL ends with Current.AccessToken, which is separate from the
                    // access_token form field built above.
                    var responseRequest = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.EndPoints.AddPayPalOrderEndPoint + Current.AccessToken, content), 4);
                    var response = await responseRequest.Content.ReadAsStringAsync();

                    // If the body deserializes to null, for example when it is empty, the
                    // null-conditional check fails and the error path runs.
                    var data = JsonConvert.DeserializeObject<MessageObject>(response);
                    if (data?.Status == 200)
                    {
                        // Initialization is checked again after the awaited request, so a state
                        // change during the call gives 404 instead of the returned data.
                        if (!Methods.State.IsInitialized) throw new Exception(InitializeBriteRio.Coder.BinaryD(ls.DesCode));
                        return (200, data);
                    }

                    // The same body is parsed a second time as ErrorObject. An empty body can give
                    // (400, null), so callers should allow a null object.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, error);

                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, nameof(RazorPayAsync), "RequestsAsync", 167);
                    // Unlike the other results, the object here is a plain string holding the
                    // exception message.
                    return (404, "Error may the website down or no have internet => " + e.Message);
                }
            }

            //==============================  PayStack  =============================

            //Create payStack Payment
            public static async Task<(int respond, object respondList)> InitializePayStackAsync(string type, Dictionary<string, string> dict)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeBriteRio.Coder.BinaryD(ls.DesCode));
                    if (string.IsNullOrEmpty(InitializeBriteRio.Coder.Q(DE.Js))) throw new Exception(InitializeBriteRio.Coder.BinaryD(ls.IDCode));

                    // The "type" field is always "paystack", and the caller's type goes into
                    // "request".
                    var post = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", InitializeBriteRio.Coder.A(DE.Js)),
                        new KeyValuePair<string, string>("type", "paystack"),
                        new KeyValuePair<string, string>("request", type)
                    };

                    post.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));

                    var content = new FormUrlEncodedContent(post);

                    var responseRequest = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.EndPoints.CreatePayPalPaymentEndPoint + Current.AccessToken, content), 4);
                    var response = await responseRequest.Content.ReadAsStringAsync();

                    // A successful initialization is read as InitializePaymentObject, not
                    // MessageObject as in the other two methods.
                    var data = JsonConvert.DeserializeObject<InitializePaymentObject>(response);
                    if (data?.Status == 200)
                    {
                        if (!Methods.State.IsInitialized) throw new Exception(InitializeBriteRio.Coder.BinaryD(ls.DesCode));
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, nameof(InitializePayStackAsync), "RequestsAsync", 216);
                    return (404, "Error may the website down or no have internet => " + e.Message);
                }
            }

            //Complete payStack Payment
            public static async Task<(int respond, object respondList)> PayStackAsync(string request, Dictionary<string, string> dict)
            {
                try
                {
                    if (!Methods.State.IsInitialized) throw new Exception(InitializeBriteRio.Coder.BinaryD(ls.DesCode));
                    if (string.IsNullOrEmpty(InitializeBriteRio.Coder.Q(DE.Js))) throw new Exception(InitializeBriteRio.Coder.BinaryD(ls.IDCode));

                    // This form has no "id" or "type" field, only the token, the request and the
                    // caller's entries.
                    var post = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", InitializeBriteRio.Coder.A(DE.Js)),
                        new KeyValuePair<string, string>("request", request)
                    };

                    post.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));

                    var content = new FormUrlEncodedContent(post);

                    // This posts to the same endpoint as InitializePayStackAsync, so the server
                    // can tell the two calls apart only by their form fields.
                    var responseRequest = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeBriteRio.EndPoints.CreatePayPalPaymentEndPoint + Current.AccessToken, content), 4);
                    var response = await responseRequest.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<MessageObject>(response);
                    if (data?.Status == 200)
                    {
                        if (!Methods.State.IsInitialized) throw new Exception(InitializeBriteRio.Coder.BinaryD(ls.DesCode));
                        return (200, data);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                    return (400, error);

                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, nameof(PayStackAsync), "RequestsAsync", 264);
                    return (404, "Error may the website down or no have internet => " + e.Message);
                }
            }
        }
    }
}
