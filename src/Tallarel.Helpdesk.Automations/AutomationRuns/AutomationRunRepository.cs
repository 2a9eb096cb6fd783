/*
 * Adds automation runs to the automation context and reads them back, either by key or as a
 * filtered and ordered query. Filters are applied first and the ordering last, and the query is
 * returned without being executed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Automations.AutomationRuns
{
    public class AutomationRunRepository : IAutomationRunRepository
    {
        private readonly IAutomationContext _automationContext;

        public AutomationRunRepository(IAutomationContext automationContext)
        {
            _automationContext = automationContext;
        }

        public void Add(AutomationRun newAutomationRun)
        {
            // This only stages the run in the context's set. Nothing here saves it.
            _automationContext.AutomationRuns.Add(newAutomationRun);
        }

        public IOrderedQueryable<AutomationRun> Get(
            IEnumerable<IFilter<AutomationRun>> filters,
            IOrder<AutomationRun> ordering)
        {
            IQueryable<AutomationRun> result = _automationContext.AutomationRuns;
            
            // Here filters must not be null. Each filter's Filter expression is chained with
            // Where, so a run must match every filter.
            result = filters.Aggregate(result, (current, filter) => current.Where(filter.Filter));

            // The ordering works on the already filtered query and decides the order of the
            // returned query.
            return ordering.Order(result);
        }

        public AutomationRun Get(Guid pkey)
        {
            var run = _automationContext.AutomationRuns.Find(pkey);
            // An unknown key throws a NotFoundException that includes the key.
            if (run == null)
                throw new NotFoundException<AutomationRun>(pkey, ExceptionType.Undefined);

            return run;
        }
    }
}
