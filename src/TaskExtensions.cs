using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace GaldaLia
{
    internal static class TaskExtensions
    {
        /// <summary>Awaits the task without coming back to the caller's context.</summary>
        internal static ConfiguredTaskAwaitable<T> Configure<T>(this Task<T> task) => task.ConfigureAwait(false);
    }
}
