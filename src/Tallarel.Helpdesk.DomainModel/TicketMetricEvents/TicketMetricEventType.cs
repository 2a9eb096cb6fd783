/*
 * Seven ticket metric event kinds numbered 0–6 in declaration order, covering entered, canceled,
 * over-run, started, stopped, continued and closed.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents
{
    public enum TicketMetricEventType
    {
        TicketMetricEntered,
        TicketMetricCanceled,
        TicketOverRunMetric,
        TicketMetricStarted,
        TicketMetricStopped,
        TicketMetricContinue,
        TicketMetricClosed
    }
}
