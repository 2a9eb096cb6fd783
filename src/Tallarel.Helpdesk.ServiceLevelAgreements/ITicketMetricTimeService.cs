/*
 * Contract computing, per ticket and metric, the closed time, the overrun time and the overrun
 * time of a closed metric, each as a TimeSpan.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface ITicketMetricTimeService
    {
        TimeSpan CalculateTicketMetricClosedOverRunTime(Ticket ticket, Metric metric);

        TimeSpan CalculateTicketMetricClosedTime(Ticket ticket, Metric metric);

        TimeSpan CalculateTicketMetricOveRunTime(Ticket ticket, Metric metric);
    }
}
