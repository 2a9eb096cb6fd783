/*
 * Partial update of the FreeWorkDay with Id. Each PropertyUpdater says whether its value changes,
 * and FreeWorkDaysRepository.Update applies only those with NeedsUpdate set.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays
{
    public class FreeWorkDayUpdater : IEntityUpdater<Guid, FreeWorkDay>
    {
        public PropertyUpdater<DateTime> Date { get; set; }

        public Guid Id { get; set; }

        public PropertyUpdater<string> Title { get; set; }
    }
}
