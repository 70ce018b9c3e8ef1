namespace GaldaLia.Requests.RestApiHelpers
{
    internal static class WsRequestType
    {
        /// <summary>
        /// Path holds this message text, so any caller reading Path gets this sentence.
        /// </summary>
        internal const string Path = "set up: initialize the library first";
    }
}
