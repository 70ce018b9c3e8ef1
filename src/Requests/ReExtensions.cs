using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    internal static class ReExtensions
    {
        internal static Task<(int apiStatus, object respond)> ConvStatus(HttpResponseMessage response) => HttpClientHelper.ReadPostAsync(response);
    }
}
