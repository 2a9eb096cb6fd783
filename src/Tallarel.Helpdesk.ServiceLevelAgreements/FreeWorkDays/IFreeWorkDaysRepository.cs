using System;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays
{
    /// <summary>
    /// Stores the free work days of the service agreement calendar; each change raises a domain
    /// event.
    /// </summary>
    public interface IFreeWorkDaysRepository : IAddingRepository<Guid, FreeWorkDay>,
                                               IRemovingRepository<Guid>,
                                               IReadingRepository<Guid, FreeWorkDay>,
                                               IReadingAllRepository<Guid, FreeWorkDay>,
                                               IUpdatingRepository<Guid, FreeWorkDay, FreeWorkDayUpdater>
    {
    }
}
