using System;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Automations.AutomationRuns
{
    /// <summary>
    /// The runs of automations: added as they run, read by key or through filters and an order.
    /// </summary>
    public interface IAutomationRunRepository : IAddingRepository<Guid, AutomationRun>,
                                                IReadingRepository<Guid, AutomationRun>,
                                                IReadingWithFiltersAndOrderingRepository<Guid, AutomationRun>
    {
    }
}
