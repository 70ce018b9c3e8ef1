using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    internal static class RequestsHelper
    {
        internal static Task<(int apiStatus, object respond)> GetPageChatMessages(HttpResponseMessage response) => HttpClientHelper.ReadPageMessagesAsync(response);
    }
}
