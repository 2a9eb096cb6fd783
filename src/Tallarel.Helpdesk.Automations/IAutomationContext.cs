/*
 * Data access contract exposing the Entity Framework sets for automations, actions, conditions,
 * runs and action runs. The run repositories query and add through it.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using System.Data.Entity;

namespace Tallarel.Helpdesk.Automations
{
    public interface IAutomationContext
    {
        IDbSet<Automation> Automations { get; set; }

        IDbSet<AutomationAction> AutomationActions { get; }

        IDbSet<AutomationCondition> AutomationConditions { get; }

        IDbSet<AutomationRun> AutomationRuns { get; set; }

        IDbSet<AutomationActionRun> AutomationActionRuns { get; set; }
    }
}
