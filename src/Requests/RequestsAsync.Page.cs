/*
 * Posts the access token plus limit and offset paging values to the page-invites URL, with the
 * token also appended to the URL, and maps the reply to a status tuple. A body whose Status is 200
 * comes back as a GetInvitesObject under code 200, and any other parsed body is reread as an
 * ErrorObject under 400. Every thrown exception, including the login checks, ends in the catch
 * block and yields 404 with a message string.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GaldaLia.Classes.Page;
using GaldaLia.Classes.Global;

namespace GaldaLia.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Page
        {
            #region Invites

            /// <summary>
            /// limit and offset are sent verbatim as strings, so the defaults request 20 items at
            /// offset 0.
            /// </summary>
            public static async Task<(int respondCode, object respond)> GetInvitesAsync(string limit = "20", string offset = "0")
            {
                try
                {
                    #region Check Exceptions 

                    // These throws land in the catch below, so a caller who is not logged in gets
                    // the 404 tuple rather than an exception.
                    if (!Methods.State.IsInitialized)
                        throw new Exception($"{InitializeWoWonder.WoWonderResourcesText.Please_login_first}");

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception($"{InitializeWoWonder.WoWonderResourcesText.Please_login_first}");

                    #endregion

                    var values = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    };
                    var formContent = new FormUrlEncodedContent(values);

                    var response = await HttpClientHelper.Client.PostAsync(Methods.Page.GetInvites + Current.AccessToken, formContent);
                    var respond = await response.Content.ReadAsStringAsync();

                    var data = JsonConvert.DeserializeObject<GetInvitesObject>(respond);
                    if (data != null && data.Status == 200)
                    {
                        // Checked again after the awaited request; if the state was reset in the
                        // meantime, this throw turns a successful reply into the 404 result.
                        if (!Methods.State.IsInitialized)
                            throw new Exception($"{InitializeWoWonder.WoWonderResourcesText.Please_login_first}");
                        return (200, data);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    return (404, "Can't connect to server, try again later." + e.Message);
                }
            }
            
            #endregion
        }
    }
}
