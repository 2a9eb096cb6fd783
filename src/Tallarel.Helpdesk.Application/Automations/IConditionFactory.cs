/*
 * Contract that builds a domain Condition from a BaseNewCondition request model, with an
 * AutomationTrigger passed in alongside it.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.RestModels.New;

namespace Tallarel.Helpdesk.Application.Automations
{
    public interface IConditionFactory
    {
        Condition CreateCondition(BaseNewCondition newCondition, AutomationTrigger automationTrigger);
    }
}
