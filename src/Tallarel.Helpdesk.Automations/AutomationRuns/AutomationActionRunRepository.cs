/*
 * Reads automation action runs from the automation context, either one run by key or a query
 * narrowed by expression filters. Nothing in this class adds or changes runs.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.nVision.Web.DomainCore.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Automations.AutomationRuns
{
    public class AutomationActionRunRepository : IAutomationActionRunRepository
    {
        private readonly IAutomationContext _automationContext;


        public AutomationActionRunRepository(IAutomationContext automationContext)
        {
            _automationContext = automationContext;
        }

        public AutomationActionRun Get(Guid pkey)
        {
            var automationActonRun = _automationContext.AutomationActionRuns.Find(pkey);

            // Find returns null for an unknown key, and that null is turned into a
            // NotFoundException, so callers never receive null.
            if (automationActonRun == null)
                throw new NotFoundException<AutomationActionRun>(ExceptionType.Undefined);

            return automationActonRun;
        }

        public IQueryable<AutomationActionRun> Get(IEnumerable<Expression<Func<AutomationActionRun, bool>>> filters)
        {
            var result = _automationContext.AutomationActionRuns.AsQueryable();

            if (filters != null)
                result = filters.Aggregate(result, (current, filter) => current.Where(filter));
            
            return result;
        }
    }
}
