/*
 * Marks the shared origin context as belonging to one automation run, so later work done through
 * that context is attributed to the given run id.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.HelpDesk.Domain;
using System;

namespace Tallarel.Helpdesk.Automations
{
    public class AutomationContextProvider
    {
        private readonly IOriginContext _originContext;

        public AutomationContextProvider(IOriginContext originContext)
        {
            _originContext = originContext;
        }

        public void SetOriginContext(Guid id)
        {
            var origin = new Origin(OriginType.Automation)
            {
                AutomationRunId = id
            };
            // This replaces any previous origin on the context rather than merging into it.
            _originContext.Origin = origin;
        }
    }
}
