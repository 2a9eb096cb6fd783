/*
 * Carries the id of the priority to change and an optional new name, which
 * PriorityRepository.Update applies only when NeedsUpdate is set.
 */
using System;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.PropertyUpdater;

namespace Tallarel.Helpdesk.CategoriesAndPriorities
{
    public class PriorityUpdater : IEntityUpdater<Guid, Priority>
    {
        public Guid Id {get; set;}
        public PropertyUpdater<string> Name { get; set; }
    }
}
