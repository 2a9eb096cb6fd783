/*
 * Automation filter on whether an automation is active, reported as the Automation subject with
 * the Status sub-type; the flag is fixed at construction.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations
{
    public class AutomationStatusFilter : Filter
    {
        public bool IsActive { get; private set; }
        public override FilterType FilterType => new FilterType(AutomationFilterType.Status);

        public AutomationStatusFilter(bool isActive)
        {
            IsActive = isActive;
        }

        protected AutomationStatusFilter()
        {
        }
    }
}
