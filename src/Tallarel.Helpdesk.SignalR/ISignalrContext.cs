/*
 * Lists the kinds of real-time events the SignalR layer can raise and declares the single entry
 * point for raising them, with event classes reporting their kind through an overridden EventType.
 */
using Tallarel.Helpdesk.SignalR.SignalREvents;

namespace Tallarel.Helpdesk.SignalR
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering one
    /// renumbers every member after it.
    /// </summary>
    public enum EventType
    {
        Ok,
        TicketsUpdated,
        TicketUpdated,
        TicketUserRelationUpdated,
        TicketWatchersUpdated,
        ArticlesUpdated,
        ArticleUpdated,
        CategoriesUpdated,
        CategoryUpdated,
        PrioritiesUpdated,
        PriorityUpdated,
        LabelsUpdated,
        LabelUpdated,
        AutomationsUpdated,
        AutomationUpdated,
        TicketAssignmentsUpdated,
        TicketAssignmentUpdated,
        ReportFinished,
        ReportFailed,
        UserStatusUpdated,
        NewMessageReceived,
        MessageRead,
        RoomAdded,
        RoomUpdated,
        RoomMessageRead,
        RoomMemberAdded,
        RoomMemberRemoved,
        PendingTransfer,
        TransferCompleted,
        TransferCanceled,
        FileStreamUpdated,
        UserAdded,
        UserRemoved,
        UserUpdated,
        AbsenceStarted,
        AbsenceEnded,
        NotificationAdded,
        NotificationRead,
        NotificationNotRead,
        TicketDeleted,
        TicketCommentAdded,
        UpdatedDevice,
        VncSessionStarted,
        CustomFieldFormAdded,
        CustomFieldFormRemoved,
        CustomFieldFormUpdated,
        MessageTyping,
        TicketWatchersAdded,
        TicketWatchersRemoved,
        UserTicketVisibilityUpdated,
        NewMessageSent,
    }

    public interface ISignalRContext
    {
        /// <summary>
        /// Takes an already built event object, whose EventType and subscription group name come
        /// from the event class itself.
        /// </summary>
        void TrigerEvent(ASignalREvent signalREvent);
    }
}
