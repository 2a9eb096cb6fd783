/*
 * Two sources, Web = 0 and Mail = 1, by order.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public enum TicketSourceType
    {
        Web,
        Mail
    }
}
