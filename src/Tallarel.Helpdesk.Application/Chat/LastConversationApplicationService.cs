namespace Tallarel.Helpdesk.Application.Chat
{
    /// <summary>
    /// The last-conversations controller takes this service but calls nothing on it.
    /// </summary>
    public class LastConversationApplicationService
    {
    }
}
