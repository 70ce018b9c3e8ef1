namespace GaldaLia.Requests
{
    /// <summary>
    /// What went wrong before a request was sent, for WoWonderTools.GetExceptionErrors.
    /// </summary>
    internal enum RequestErrorType
    {
        PostRequest,
        NullStringValue
    }
}
