/*
 * Converts a domain notification subject filter into the REST filter resource. It fills the two
 * hooks of AUserFilterPresenter: a null label and the subject type as the value. The filter type
 * presenter given to the constructor is handed on to the base class.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;
using FilterType = Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterType;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class NotificationSubjectUserFilterPresenter : AUserFilterPresenter<Filter, NotificationSubjectFilter>
    {
        public NotificationSubjectUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(NotificationSubjectFilter filter)
        {
            // Subject filters carry no label; the value alone holds the selection.
            return null;
        }

        protected override string GetValue(NotificationSubjectFilter filter)
        {
            // The enum member's name becomes the value ("X" for a member named X). A value with no
            // named member gives its digits.
            return filter.NotificationSubjectType.ToString();
        }
    }
}
