namespace GaldaLia.Requests
{
    /// <summary>
    /// The error reporter under the name that the gift and friends requests use.
    /// </summary>
    internal static class AppTools
    {
        internal class Methods : Requests.Methods
        {
        }
    }
}
