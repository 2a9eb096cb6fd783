/*
 * Marks a metric event as triggered by the end of a free work day. The constructor gives the
 * origin a new Guid, stores that FreeWorkDay and sets the FreeWorkDayFinished origin type.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class FreeWorkDayFinishedOrigin : TicketMetricEventOrigin
    {
        public FreeWorkDayFinishedOrigin(FreeWorkDay freeWorkDayFinished)
        {
            Id = Guid.NewGuid();
            FreeWorkDayFinished = freeWorkDayFinished;
            EventOriginType = TicketMetricEventOriginType.FreeWorkDayFinished;
        }

        private FreeWorkDayFinishedOrigin()
        {
        }

        public virtual FreeWorkDay FreeWorkDayFinished { get; set; }
    }
}
