/*
 * Presents an automation trigger filter as a plain REST filter. Its value is the trigger in text
 * form, and it has no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class AutomationTriggerUserFilterPresenter : AUserFilterPresenter<Filter, AutomationTriggerFilter>
    {
        public AutomationTriggerUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(AutomationTriggerFilter filter)
        {
            // No label is produced for trigger filters.
            return null;
        }

        protected override string GetValue(AutomationTriggerFilter filter)
        {
            // The value is whatever Trigger.ToString returns, with no further mapping.
            return filter.Trigger.ToString();
        }
    }
}
