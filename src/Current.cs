/*
 * Fetches site settings by posting the server key as form data to the settings endpoint, with the
 * access token appended to the URL and retries handled by HttpClientHelper. A reply with status
 * 200 is stored in Library.ListUtils.SettingsSiteList and returned as (200, settings). Any other
 * reply is parsed as an error object and returned with 400. Any exception, including a failed
 * initialization check, is reported and returned as 404 with its message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using AppCore;
using Newtonsoft.Json;
using GaldaLia.Classes.Global;
using GaldaLia.Requests;

namespace GaldaLia
{
    public static partial class Current
    {
        /// <summary>
        /// Concatenated directly onto the settings URL, so it must be set before GetSettingsAsync;
        /// a null value adds nothing to the URL.
        /// </summary>
        public static string AccessToken { get; set; }

        public static async Task<(int apiStatus, object respond)> GetSettingsAsync()
        {
            try
            {
                // Exceptions thrown here are caught below, so the caller receives (404, "Error
                // ...") instead of an exception.
                if (!Methods.State.IsInitialized)
                    throw new Exception(InitializeWoWonder.DServer.BinaryD("WoWonder Client SDK not Initialized"));
                
                if (string.IsNullOrEmpty(InitializeWoWonder.DServer.Q(DE.Js)))
                    throw new Exception(InitializeWoWonder.DServer.BinaryD("ServerKey null or empty, Please Set ServerKey"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("server_key", InitializeWoWonder.DServer.A(DE.Js))
                });

	            var respondResult = await HttpClientHelper.ExecuteWithRetryAsync(() => HttpClientHelper.Client.PostAsync(InitializeWoWonder.Lists.API_Get_Settings + AccessToken, formContent), 4);
				var response = await respondResult.Content.ReadAsStringAsync();
                var settingsObject = JsonConvert.DeserializeObject<GetSiteSettingsObject>(response);

                // An empty response deserializes to null, so Status is null and the default branch
                // runs; the ErrorObject parse then also yields null, giving (400, null).
                switch (settingsObject?.Status)
                {
                    case 200:
                        Library.ListUtils.SettingsSiteList = settingsObject;
                        // Initialization is checked again after the awaited request, but the
                        // settings have already been cached by then.
                        return !Methods.State.IsInitialized ? 
							throw new Exception(InitializeWoWonder.DServer.BinaryD("WoWonder Client SDK not Initialized")) : 
							(200, settingsObject);
					default:
						var errorObject = JsonConvert.DeserializeObject<ErrorObject>(response);
						return (400, errorObject);
                }
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception);
                return (404, "Error " + exception.Message);
            }
        }
    }
}
