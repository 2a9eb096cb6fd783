/*
 * Marks a metric event as triggered by the end of a regular working week day. The constructor
 * assigns a new Guid, stores that WeekDayWorkHours and sets the WorkingWeekDayFinished origin
 * type.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class WeekWorkDayFinishedOrigin : TicketMetricEventOrigin
    {
        public WeekWorkDayFinishedOrigin(WeekDayWorkHours weekDayWorkHoursFinished)
        {
            Id = Guid.NewGuid();
            WeekDayWorkHoursFinished = weekDayWorkHoursFinished;
            EventOriginType = TicketMetricEventOriginType.WorkingWeekDayFinished;
        }

        private WeekWorkDayFinishedOrigin()
        {
        }

        public virtual WeekDayWorkHours WeekDayWorkHoursFinished { get; set; }
    }
}
