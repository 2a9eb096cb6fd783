/*
 * Origin subclass with no fields beyond the inherited type and Id.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class NullOrigin : TicketMetricEventOrigin
    {
    }
}
