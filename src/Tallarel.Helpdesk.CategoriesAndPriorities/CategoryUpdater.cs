/*
 * Describes a category edit for CategoryRepository.Update: the target id, plus a name change that
 * is applied only when it reports NeedsUpdate.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.PropertyUpdater;
using System;

namespace Tallarel.Helpdesk.CategoriesAndPriorities
{
    public class CategoryUpdater
        : IEntityUpdater<Guid, Category>
    {
        public Guid Id { get; set; }
        public PropertyUpdater<string> Name { get; set; }
    }
}
