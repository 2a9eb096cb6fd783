/*
 * Marks a metric event as triggered by the start of a regular working week day. The constructor
 * assigns a new Guid, stores that WeekDayWorkHours and sets the WorkingWeekDayStarted origin type.
 */
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class WeekWorkDayStartedOrigin : TicketMetricEventOrigin
    {
        public WeekWorkDayStartedOrigin(WeekDayWorkHours weekDayWorkHoursStarted)
        {
            Id = Guid.NewGuid();
            WeekDayWorkHoursStarted = weekDayWorkHoursStarted;
            EventOriginType = TicketMetricEventOriginType.WorkingWeekDayStarted;
        }

        private WeekWorkDayStartedOrigin()
        {
        }

        public virtual WeekDayWorkHours WeekDayWorkHoursStarted { get; set; }
    }
}
