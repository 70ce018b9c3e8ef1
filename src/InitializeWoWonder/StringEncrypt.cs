namespace InitializeWoWonder
{
    /// <summary>Messages passed through BinaryD: hidden strings we don't have, each its own name.</summary>
    internal static class StringEncrypt
    {
        /// <summary>
        /// Each constant equals its own name, and that name is what BinaryD receives.
        /// </summary>
        internal const string Clear_Json_Community = nameof(Clear_Json_Community);
        internal const string Clear_Json_Comp = nameof(Clear_Json_Comp);
        internal const string Clear_Json_List = nameof(Clear_Json_List);
        internal const string Clear_Json_Listenin = nameof(Clear_Json_Listenin);
        internal const string No_Login = nameof(No_Login);
        internal const string No_Loginied = nameof(No_Loginied);
        internal const string No_Loginin = nameof(No_Loginin);
        internal const string No_Logins = nameof(No_Logins);
    }
}
