namespace GaldaLia.Requests
{
    /// <summary>
    /// The string tool and translations under the name that the boosted, share, reaction
    /// and poll requests use.
    /// </summary>
    internal static class WoWonder
    {
        internal class WoWonderTools : Requests.WoWonderTools
        {
        }
    }
}
