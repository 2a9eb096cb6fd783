/*
 * Property bag for an automation. Actions and Conditions are typed as the abstract bases from
 * NewAction.cs, so each element can be any of their subclasses, while trigger and quantifier stay
 * plain strings.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewAutomation
    {
        public IEnumerable<BaseNewAction> Actions { get; set; }
        public string AutomationTrigger { get; set; }
        public IEnumerable<BaseNewCondition> Conditions { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public string Quantifier { get; set; }
        public string Subject { get; set; }
    }
}
