/*
 * Lists three change kinds for approval template events: added, updated, deleted.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    public enum ApprovalTemplateEventTypeEnum
    {
        Added,
        Updated,
        Deleted
    }
}
