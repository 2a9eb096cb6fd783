/*
 * Presents an automation action filter as a plain REST filter. Its value is the action type in
 * text form, and it has no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class AutomationActionUserFilterPresenter : AUserFilterPresenter<Filter, AutomationActionFilter>
    {
        public AutomationActionUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(AutomationActionFilter filter)
        {
            // No label is produced for action filters.
            return null;
        }

        protected override string GetValue(AutomationActionFilter filter)
        {
            // The value is whatever ActionType.ToString returns, with no further mapping.
            return filter.ActionType.ToString();
        }
    }
}
