using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Call
        {
            public static async Task<(int apiStatus, object respond)> CloseCallTwilioAsync(string callRoom, Classes.Call.TypeCall typeCall)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionsText._NoConnection));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionsText._TokenIsEmpty));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "close"),
                        new KeyValuePair<string, string>("is_request", "1"),
                        new KeyValuePair<string, string>("room_name", callRoom),
                        new KeyValuePair<string, string>("call_type", typeCall == Classes.Call.TypeCall.Audio ? "audio" : "video")
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Client.CallTwilioUrl + Current.AccessToken, formContent), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    if (string.IsNullOrEmpty(respond))
                        return (404, Client.ExceptionsText._LoadedNull + response);

                    var dataObject = JObject.Parse(respond);
                    var apiStatus = dataObject["api_status"]?.ToString() ?? "404";

                    if (apiStatus == "200")
                    {
                        return (200, "");
                    }

                    var error = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error : " + e.Message);
                }
            }

            public static async Task<(int apiStatus, object respond)> CreateNewCallAgoraAsync(string toUserid, string token, Classes.Call.TypeCall typeCall)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionsText._NoConnection));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionsText._TokenIsEmpty));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("to_user_id", toUserid),
                        new KeyValuePair<string, string>("from_user_id", Current.UserId),
                        new KeyValuePair<string, string>("call_type", typeCall == Classes.Call.TypeCall.Audio ? "audio" : "video"),
                        new KeyValuePair<string, string>("access_token2", "")
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Client.CallAgoraUrl + Current.AccessToken, formContent), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    if (string.IsNullOrEmpty(respond))
                        return (404, Client.ExceptionsText._LoadedNull + response);

                    var dataObject = JObject.Parse(respond);
                    var apiStatus = dataObject["api_status"]?.ToString() ?? "404";

                    if (apiStatus == "200")
                    {
                        var dataToken = JsonConvert.DeserializeObject<Classes.Call.CreateNewCallAgoraObject>(respond);
                        return (200, dataToken);
                    }

                    var error = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error : " + e.Message);
                }
            }

            public static async Task<(int apiStatus, object respond)> CheckForAnswerAgoraAsync(string dataData, Classes.Call.TypeCall typeCall)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionsText._NoConnection));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionsText._TokenIsEmpty));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "check_for_answer"),
                        new KeyValuePair<string, string>("recipient_id", dataData),
                        new KeyValuePair<string, string>("call_type", typeCall == Classes.Call.TypeCall.Audio ? "audio" : "video"),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Client.CallAgoraUrl + Current.AccessToken, formContent), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    if (string.IsNullOrEmpty(respond))
                        return (404, Client.ExceptionsText._LoadedNull + response);

                    var dataObject = JObject.Parse(respond);
                    var apiStatus = dataObject["api_status"]?.ToString() ?? "404";

                    if (apiStatus == "200")
                    {
                        var dataToken = JsonConvert.DeserializeObject<Classes.Call.CheckForAnswerAgoraObject>(respond);
                        return (200, dataToken);
                    }

                    var error = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error : " + e.Message);
                }
            }

            public static async Task<(int apiStatus, object respond)> DeclineCallAgoraAsync(string dataData)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionsText._NoConnection));

                    if (string.IsNullOrEmpty(InitializeWoWonder.WoWonderTools.Q(AppCore.DE.Js)))
                        throw new Exception(InitializeWoWonder.WoWonderTools.BinaryD(Client.ExceptionsText._TokenIsEmpty));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", InitializeWoWonder.WoWonderTools.A(AppCore.DE.Js)),
                        new KeyValuePair<string, string>("type", "reject"),
                        new KeyValuePair<string, string>("chat_type", "call"),
                        new KeyValuePair<string, string>("recipient_id", dataData),
                    });

                    var response = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Client.CallAgoraUrl + Current.AccessToken, formContent), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    if (string.IsNullOrEmpty(respond))
                        return (404, Client.ExceptionsText._LoadedNull + response);

                    var dataObject = JObject.Parse(respond);
                    var apiStatus = dataObject["api_status"]?.ToString() ?? "404";

                    if (apiStatus == "200")
                    {
                        return (200, "");
                    }

                    var error = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error : " + e.Message);
                }
            }
        }
    }
}
