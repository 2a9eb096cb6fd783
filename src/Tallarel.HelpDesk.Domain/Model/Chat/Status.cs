/*
 * Online or offline status used by the chat model.
 */
namespace Tallarel.HelpDesk.Domain.Model.Chat
{
    public enum Status
    {
        Online,
        Offline
    }
}
