/*
 * Names the kinds of ticket notification an agent can receive.
 */
namespace Tallarel.Helpdesk.Notifications.DomainEvents
{
    public enum TicketNVisonAgentNotificationType
    {
        CommentAdded,
        UserAddedAsWatcher,
        TicketNeedDecision,
        TicketDecisionTaken,
    }
}
