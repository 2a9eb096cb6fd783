/*
 * Converts a domain notification importance filter into the REST filter resource. It fills the two
 * hooks of AUserFilterPresenter: a null label and the importance type as the value. The
 * constructor passes the filter type presenter on to the base class unchanged.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;
using FilterType = Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterType;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class NotificationImportanceUserFilterPresenter : AUserFilterPresenter<Filter, NotificationImportanceFilter>
    {
        public NotificationImportanceUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(NotificationImportanceFilter filter)
        {
            // No label is produced for importance filters; only the value says which importance
            // was chosen.
            return null;
        }

        protected override string GetValue(NotificationImportanceFilter filter)
        {
            // The value is the enum member's name, so a member named X becomes "X". An unnamed
            // numeric value becomes its digits.
            return filter.ImportanceType.ToString();
        }
    }
}
