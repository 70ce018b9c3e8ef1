/*
 * Drives a Cash Free payment through the app's own server and the payment gateway, with each
 * method returning a tuple of a result code and a payload. InitializeCashFreeAsync posts a type
 * and caller fields to the app server, takes the order details and signature it sends back, and
 * posts them with the secret key to the gateway's token endpoint. It then attaches the payment
 * link it gets to the server's reply. CashFreeAsync reports an order id to the app server, and
 * CashFreeGetStatusAsync asks the gateway directly for an order's status. All three use 200 for
 * success, 400 when the remote side refuses and 404 with the exception text when anything throws.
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
           #region Payments 
           /// <summary>
           /// Makes two requests in sequence, because the gateway call needs the order id, amount,
           /// customer fields, URLs and signature that only the app server's first reply supplies;
           /// on success it returns that reply with the payment link stored in JsonForm.
           /// </summary>
           public static async Task<(int apiStatus, object respond)> InitializeCashFreeAsync(string type, string currency, string cashfreeSecretKey, string cashfreeMode, Dictionary<string, string> dict)
           {
               try
               {
                   // Every precondition failure is thrown rather than returned, so it lands in the
                   // catch below and comes back as code 404 with the message appended.
                   if (!Methods.Network.IsConnected)
                       throw new Exception(Client.ConnectionNotAvailable);

                   if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                       throw new Exception("You must set the cashfreeId in the settings site");

                   if (string.IsNullOrEmpty(cashfreeSecretKey))
                       throw new Exception("CashfreeSecretKey cannot be empty");
                    
                   var bundle = new List<KeyValuePair<string, string>>
                   {
                       new KeyValuePair<string, string>("server_key", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                       new KeyValuePair<string, string>("hash", "e3jk349878547aghjhhe"),
                       new KeyValuePair<string, string>("type", type), 
                   };
                   
                   // Caller entries go after the fixed fields, so a caller key such as "type" is
                   // sent as a second field with the same name rather than replacing the first.
                   bundle.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));

                   var formContent = new FormUrlEncodedContent(bundle);
                   // The app server endpoint is the configured URL with the current access token
                   // appended straight onto it.
                   var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Config.CashFreeApiUrl + Current.AccessToken, formContent), 4);
                   var respond = await response.Content.ReadAsStringAsync();

                   var deserialData = JsonConvert.DeserializeObject<CashFreeObject>(respond);
                   // An empty or unparseable body deserializes to null and, like any status other
                   // than 200, falls to the error branch.
                   if (deserialData != null && deserialData.Status == 200)
                   {
                       // Connectivity is checked again before the gateway call; losing it here
                       // throws and yields 404 even though the app server already accepted the
                       // request.
                       if (!Methods.Network.IsConnected)
                           throw new Exception(Client.ConnectionNotAvailable);
                       
                       string appId = deserialData.AppId; 
                       var orderId = deserialData.OrderId;
                       var orderAmount= deserialData.OrderAmount;

                       var name = deserialData.CustomerName;
                       var email = deserialData.CustomerEmail;
                       var phone = deserialData.CustomerPhone;

                       var returnUrl = deserialData.ReturnUrl;
                       var notifyUrl = deserialData.NotifyUrl;

                       // The signature comes from the app server and is passed to the gateway as
                       // received, so the order fields sent with it must stay exactly as the
                       // server returned them.
                       var signature = deserialData.Signature;

                       //params POST
                       FormUrlEncodedContent formContent2 = new FormUrlEncodedContent(new[]
                       {
                           new KeyValuePair<string, string>("appId", appId),
                           new KeyValuePair<string, string>("secretKey", cashfreeSecretKey),

                           new KeyValuePair<string, string>("orderId", orderId),
                           new KeyValuePair<string, string>("orderAmount", orderAmount),

                           new KeyValuePair<string, string>("orderCurrency", currency),
                           new KeyValuePair<string, string>("orderNote", ""),

                           new KeyValuePair<string, string>("customerName", name),
                           new KeyValuePair<string, string>("customerEmail", email),

                           new KeyValuePair<string, string>("customerPhone", phone),
                           new KeyValuePair<string, string>("returnUrl", returnUrl),

                           new KeyValuePair<string, string>("notifyUrl", notifyUrl),
                           new KeyValuePair<string, string>("signature", signature),
                       });

                       // Only the exact strings "LIVE" and "TEST" are matched, and anything else
                       // falls back to the live host; for example "test" in lower case goes to the
                       // live gateway, not the sandbox.
                       var url = cashfreeMode == "LIVE" ? InitializeWoWonder.Config.CashFreeBaseLive + "/api/v2/cftoken/order" :
                           cashfreeMode == "TEST" ? InitializeWoWonder.Config.CashFreeBaseSandbox + "/api/v2/cftoken/order" : InitializeWoWonder.Config.CashFreeBaseLive + "/api/v2/cftoken/order";

                       var response2 = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(url, formContent2), 4);
                       var respond2 = await response2.Content.ReadAsStringAsync();

                       var json = JsonConvert.DeserializeObject<CashFreePaymentLinkObject>(respond2);
                       if (json.Status == "OK")
                       {
                           // JsonForm carries the gateway's payment link back to the caller inside
                           // the server's own response object, so the caller reads the link from
                           // there.
                           deserialData.JsonForm = json.PaymentLink;
                           return (200, deserialData);

                       }
                       else
                       {
                           // On a gateway refusal the payload is only the reason text, not the
                           // whole gateway response.
                           return (400, json.Reason);
                       }  
                   }
                   else
                   { 
                       // The same body is parsed again as an ErrorObject, so the caller gets the
                       // server's error fields rather than a CashFreeObject.
                       var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                       return (400, error); 
                   }
               }
               catch (Exception e)
               {
                   // The exception is reported before returning, and the 404 payload is the
                   // client's exception prefix followed by the exception message.
                   Methods.DisplayReportResultTrack(e);
                   return (404, Client.ExceptionException + e.Message);
               }
           }

           /// <summary>
           /// Sends an order id to the app server and returns its reply as a MessageObject when the
           /// status is 200.
           /// </summary>
           public static async Task<(int apiStatus, object respond)> CashFreeAsync(string request, Dictionary<string, string> dict)
           {
               try
               {
                   if (!Methods.Network.IsConnected)
                       throw new Exception(Client.ConnectionNotAvailable);

                   if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                       throw new Exception("You must set the cashfreeId in the settings site");

                   // The request argument is sent under the "orderId" field, and the caller's
                   // dictionary supplies any further fields.
                   var bundle = new List<KeyValuePair<string, string>>
                   {
                       new KeyValuePair<string, string>("server_key", InitializeWoWonder.Core.A(AppCore.DE.Js)),
                       new KeyValuePair<string, string>("orderId", request),
                   };

                   bundle.AddRange(dict.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)));
                    
                   var formContent = new FormUrlEncodedContent(bundle);

                   var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Config.CashFreeApiUrl + Current.AccessToken, formContent), 4);
                   var respond = await response.Content.ReadAsStringAsync();
                   
                   // Success is judged only by the numeric Status in the parsed reply, not by the
                   // HTTP status code of the response.
                   var deserialData = JsonConvert.DeserializeObject<MessageObject>(respond);
                   if (deserialData != null && deserialData.Status == 200)
                   {
                       // As in the initialize flow, a connection lost after the server's success
                       // still turns the result into 404.
                       if (!Methods.Network.IsConnected)
                           throw new Exception(Client.ConnectionNotAvailable);

                       return (200, deserialData);
                   }
                   else
                   {
                       var error = JsonConvert.DeserializeObject<ErrorObject>(respond);

                       return (400, error);
                   }
               }
               catch (Exception e)
               {
                   Methods.DisplayReportResultTrack(e);
                   return (404, Client.ExceptionException + e.Message);
               }
           }

           /// <summary>
           /// Queries the gateway itself rather than the app server, using the app id, secret key
           /// and mode the caller supplies.
           /// </summary>
           public static async Task<(int apiStatus, object respond)> CashFreeGetStatusAsync(string appId, string secretKey, string orderId, string cashfreeMode)
           {
               try
               {
                   if (!Methods.Network.IsConnected)
                       throw new Exception(Client.ConnectionNotAvailable);

                   if (string.IsNullOrEmpty(InitializeWoWonder.Core.Q(AppCore.DE.Js)))
                       throw new Exception("You must set the cashfreeId in the settings site");

                   // A single order id is sent under the field name "orderIds".
                   var formContent = new FormUrlEncodedContent(new[]
                   {
                       new KeyValuePair<string, string>("appId", appId),
                       new KeyValuePair<string, string>("secretKey", secretKey),
                       new KeyValuePair<string, string>("orderIds", orderId),
                   });

                   // The host is chosen by the same rule as above: "LIVE" or any unmatched mode
                   // uses the live host, and only "TEST" uses the sandbox.
                   var url = cashfreeMode == "LIVE" ? InitializeWoWonder.Config.CashFreeBaseLive + "/api/v1/order/info/status" :
                       cashfreeMode == "TEST" ? InitializeWoWonder.Config.CashFreeBaseSandbox + "/api/v1/order/info/status" : InitializeWoWonder.Config.CashFreeBaseLive + "/api/v1/order/info/status";

                   var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(url, formContent), 4);
                   var respond = await response.Content.ReadAsStringAsync();

                   var deserialData = JsonConvert.DeserializeObject<CashFreeGetStatusObject>(respond);
                   // The null-conditional check sends an empty or unparseable body to the 400
                   // branch instead of throwing.
                   if (deserialData?.Status == "OK")
                   {
                       if (!Methods.Network.IsConnected)
                           throw new Exception(Client.ConnectionNotAvailable);

                       return (200, deserialData);
                   }
                   else
                   {
                       // Unlike the other two methods, the failure payload here is the raw
                       // response text, not a parsed error object.
                       return (400, respond);
                   }
               }
               catch (Exception e)
               {
                   Methods.DisplayReportResultTrack(e);
                   return (404, Client.ExceptionException + e.Message);
               }
           }


           #endregion
       }
   }
}
