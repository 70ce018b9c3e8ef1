namespace AppCore
{
    internal static class Config
    {
        /// <summary>The site data, which holds the server key: callers read it with Q and A.</summary>
        internal static string ServerKey => DE.Js;
    }
}
