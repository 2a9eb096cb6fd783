/*
 * Marks a metric event as triggered by the start of a free work day. The constructor gives the
 * origin a new Guid, stores that FreeWorkDay and sets the FreeWorkDayStarted origin type.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class FreeWorkDayStartedOrigin : TicketMetricEventOrigin
    {
        public FreeWorkDayStartedOrigin(FreeWorkDay freeWorkDayStarted)
        {
            Id = Guid.NewGuid();
            FreeWorkDayStarted = freeWorkDayStarted;
            EventOriginType = TicketMetricEventOriginType.FreeWorkDayStarted;
        }

        private FreeWorkDayStartedOrigin()
        {
        }

        public virtual FreeWorkDay FreeWorkDayStarted { get; set; }
    }
}
