/*
 * Labels a room event search hit as a message or an issue-created event.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents
{
    public enum RoomEventSearchResultType
    {
        MessageEvent,

        IssueCreatedEvent
    }
}
