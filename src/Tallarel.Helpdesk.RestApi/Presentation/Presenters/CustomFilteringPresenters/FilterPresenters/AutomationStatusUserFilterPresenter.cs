/*
 * Presents an automation status filter as a plain REST filter. The active flag becomes a fixed
 * word in Value, and there is no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class AutomationStatusUserFilterPresenter : AUserFilterPresenter<Filter, AutomationStatusFilter>
    {
        public AutomationStatusUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(AutomationStatusFilter filter)
        {
            // No label is produced for status filters.
            return null;
        }

        protected override string GetValue(AutomationStatusFilter filter)
        {
            // Maps the flag to exactly "Active" or "Inactive", so any client parsing this must
            // match these literal strings.
            return filter.IsActive ? "Active" : "Inactive";
        }
    }
}
