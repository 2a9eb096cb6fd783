/*
 * Contract for narrowing a query of candidates, either tickets or ticket events, to those a given
 * automation applies to.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations
{
    public interface IAutomationTargetsProvider
    {
        IEnumerable<TTarget> GetFilteredTargets<TTarget>(Automation automation, IQueryable<TTarget> targetTickets);
    }
}
