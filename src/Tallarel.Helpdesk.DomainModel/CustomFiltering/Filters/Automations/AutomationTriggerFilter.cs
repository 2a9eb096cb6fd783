/*
 * Automation filter holding one trigger value, reported as the Automation subject with the Trigger
 * sub-type. The value can be set only through the constructor, because its setter is private.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations
{
    public class AutomationTriggerFilter : Filter
    {
        public AutomationTrigger Trigger { get; private set; }
        public override FilterType FilterType => new FilterType(AutomationFilterType.Trigger);

        public AutomationTriggerFilter(AutomationTrigger trigger)
        {
            Trigger = trigger;
        }

        protected AutomationTriggerFilter()
        {
        }
    }
}
