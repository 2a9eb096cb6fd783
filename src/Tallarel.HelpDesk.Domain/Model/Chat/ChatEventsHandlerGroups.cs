/*
 * Names the chat event handler groups; only a default group exists.
 */
namespace Tallarel.HelpDesk.Domain.Model.Chat
{
    public enum ChatEventsHandlerGroups
    {
        Default
    }
}
