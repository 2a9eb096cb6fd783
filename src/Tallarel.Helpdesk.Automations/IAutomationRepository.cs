/*
 * Repository contract for automations. It combines adding, reading by Guid key, filtered and
 * ordered reading, filtering, updating through TicketAutomationUpdater, and removal by key, plus a
 * lookup of automations by an article id.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
using Tallarel.nVision.Web.DomainCore.Repository;
using System;

namespace Tallarel.Helpdesk.Automations
{
    public interface IAutomationRepository : IAddingRepository<Guid, Automation>,
        IReadingRepository<Guid, Automation>,
        IReadingWithFiltersAndOrderingRepository<Guid, Automation>,
        IFilteringRepository<Automation>,
        IUpdatingRepository<Guid, Automation, TicketAutomationUpdater>,
        IRemovingRepository<Guid>
    {
        Automation[] AutomationWithArticle(Guid articleId);
    }
}
