namespace GaldaLia.Classes.Auth
{
    /// <summary>
    /// A made account: the user's id, and a session where the site needs no confirmation.
    /// </summary>
    public class CreatAccountObject : AuthObject
    {
    }
}
