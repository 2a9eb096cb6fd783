/*
 * Ticket metric states numbered 0–3 in declaration order, with Active as the default.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements
{
    public enum TicketMetricStatus
    {
        Active,
        Stoped,
        Closed,
        Canceled
    }
}
