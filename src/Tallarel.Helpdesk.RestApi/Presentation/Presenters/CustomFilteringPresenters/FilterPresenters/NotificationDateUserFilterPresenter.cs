/*
 * Converts a domain notification date filter into the REST filter resource. It fills the two hooks
 * of AUserFilterPresenter: an empty label and the date filter type as the value. The filter type
 * presenter received by the constructor is passed straight to the base class.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;
using FilterType = Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterType;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class NotificationDateUserFilterPresenter : AUserFilterPresenter<Filter, NotificationDateFilter>
    {
        public NotificationDateUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(NotificationDateFilter filter)
        {
            // This filter kind never has a label; the selection travels only in the value.
            return null;
        }

        protected override string GetValue(NotificationDateFilter filter)
        {
            // ToString on the enum gives the member name, so a member named X yields "X". A number
            // with no named member yields its digits.
            return filter.DateFilterType.ToString();
        }
    }
}
