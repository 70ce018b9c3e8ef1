using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    internal static class WithRetry
    {
        internal static Task<HttpResponseMessage> RunAsync(Func<Task<HttpResponseMessage>> request, int retryCount) =>
            HttpClientHelper.ExecuteWithRetryAsync(request, retryCount);
    }
}
