/*
 * Base for jobs tied to one metric and one weekday work-hours record, whose Guid ids are stored as
 * strings in the job data.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Jobs
{
    public abstract class WeekJob : AdoJob
    {
        /// <summary>
        /// Parsed on every access; a missing key or a non-string value throws.
        /// </summary>
        protected Guid MetricId => Guid.Parse((string) Data["MetricId"]);
        protected Guid WeekDayWorkHoursId => Guid.Parse((string) Data["WeekDayWorkHoursId"]);
        protected abstract void RescheduleJob(bool shouldReschedule, bool rethrowException);
    }
}
