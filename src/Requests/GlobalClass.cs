namespace GaldaLia.Requests
{
    internal static class GlobalClass
    {
        internal static bool TripleDesDeCode => Methods.State.IsInitialized;
    }
}
