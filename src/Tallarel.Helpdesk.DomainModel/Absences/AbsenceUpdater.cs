/*
 * Describes an update to the Absence with the given Id, using one PropertyUpdater per changeable
 * property; AbsentUser has no updater, so this type gives no way to change it.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;
using System;

namespace Tallarel.Helpdesk.DomainModel.Absences
{
    public class AbsenceUpdater : IEntityUpdater<Guid, Absence>
    {
        public PropertyUpdater<bool> AccessToAbsentUserTickets { get; set; }
        public PropertyUpdater<string> Color { get; set; }
        public PropertyUpdater<DateTime> EndDate { get; set; }
        public Guid Id { get; set; }
        public PropertyUpdater<User> ReplacementUser { get; set; }
        public PropertyUpdater<DateTime> StartDate { get; set; }
    }
}
