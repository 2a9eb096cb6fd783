/*
 * Events that can trigger a ticket metric event, numbered 0 to 14 in declaration order.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public enum TicketMetricEventOriginType
    {
        /// <summary>
        /// Null is 0, so a default or unset value reads as Null.
        /// </summary>
        Null,
        TicketCreated,
        FreeWorkDayStarted,
        FreeWorkDayFinished,
        WorkingWeekDayStarted,
        WorkingWeekDayFinished,
        TicketCategoryChanged,
        TicketPriorityChanged,
        TicketAssigneeChanged,
        TicketRequesterChanged,
        UserAddedToUserGroup,
        UserRemovedFromUserGroup,
        TicketStatusChanged,
        TicketCommentAdded,
        TicketDeleted
    }
}
