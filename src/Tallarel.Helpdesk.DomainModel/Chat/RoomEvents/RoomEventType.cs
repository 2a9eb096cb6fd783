/*
 * Nine room event kinds numbered 0 to 8, from MessageEvent through the four issue events.
 */
namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
    public enum RoomEventType
    {
        MessageEvent,
        TitleChangedEvent,
        ManagerChangedEvent,
        UserAddedEvent,
        UserLeftEvent,
        IssueCreatedEvent,
        IssueResolvedEvent,
        IssueClosedEvent,
        IssueReopenEvent
    }
}
