using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Automations.AutomationRuns
{
    /// <summary>
    /// The runs of single automation actions, read by key or through filter expressions.
    /// </summary>
    public interface IAutomationActionRunRepository : IReadingRepository<Guid, AutomationActionRun>
    {
        IQueryable<AutomationActionRun> Get(IEnumerable<Expression<Func<AutomationActionRun, bool>>> filters);
    }
}
