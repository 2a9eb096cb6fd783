/*
 * Automation filter holding one ticket action type, reported as the Automation subject with the
 * Action sub-type. A new instance still gets its own Id from the base, so two such filters are
 * unequal.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations
{
    public class AutomationActionFilter : Filter
    {
        public TicketActionType ActionType { get; private set; }
        public override FilterType FilterType => new FilterType(AutomationFilterType.Action);

        public AutomationActionFilter(TicketActionType actionType)
        {
            ActionType = actionType;
        }

        protected AutomationActionFilter()
        {
        }
    }
}
