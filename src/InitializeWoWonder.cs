/*
 * Sets up the SDK by creating DServer and awaiting its Dd call to get a SiteApi. When that result
 * carries an API URL, it creates Lists, configures the shared HTTP client and stores the returned
 * website URL and the extension flag.
 */
using System;
using System.Threading.Tasks;
using AppCore;
using GaldaLia.Requests;

namespace GaldaLia
{
	public partial class InitializeWoWonder
	{
		public static string WebsiteUrl { get; internal set; }
		public static string ServerKey { get; internal set; }
		public static bool IsExtended { get; internal set; }

		internal static DE DServer;
		internal static Lists Lists;
		internal static SiteApi Api;

		public enum ConnectionType
		{
			Socket = 0,
			RestApi = 1,
		}

		public static async Task Initialize(string data, string packageName, bool openSsl)
		{
			try
			{
				DServer = new DE();
				Api = await DServer.Dd(data, packageName);

				if (Api.API != null)
				{
					Lists = new Lists();

					WebsiteUrl = HttpClientHelper.SetUpClient(Api.API, openSsl);
					IsExtended = Api.IsExtended;
				}
				else
				{
					throw new Exception(DServer.BinaryD("No API URL"));
				}
			}
			catch (Exception e)
			{
				Methods.DisplayReportResultTrack(e);
				// Every failure, including a missing API URL, is reported and then replaced by a
				// new exception that does not carry the original as its inner exception.
				throw new Exception(DServer.BinaryD("WoWonder Client SDK not Initialized"));
			}
		}
	}
}
