/*
 * Direction of a link change: Added is 0 and Removed is 1.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public enum LinkType
    {
        Added,
        Removed,
    }
}
