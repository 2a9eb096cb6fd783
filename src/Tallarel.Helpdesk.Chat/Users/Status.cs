namespace Tallarel.Helpdesk.Chat.Users
{
    /// <summary>
    /// Chat presence states a user can be in: online or offline.
    /// </summary>
    public enum Status
    {
        Online,

        Offline
    }
}
