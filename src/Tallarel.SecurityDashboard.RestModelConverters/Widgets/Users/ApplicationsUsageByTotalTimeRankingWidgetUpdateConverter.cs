/*
 * Produces a sparse updater for a total-time applications ranking widget. Validation comes first,
 * then a load of the stored widget by key, then a field-by-field comparison. The request label and
 * the stored label both go to the updater constructor. ApplicationCategory, GroupType and GroupId
 * are filled in only where the request differs from what is stored.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.Vision.Web.PropertyUpdater;
using ApplicationsUsageByTotalTimeRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.ApplicationsUsageByTotalTimeRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
    internal class ApplicationsUsageByTotalTimeRankingWidgetUpdateConverter :
        IRestUpdateModelConverter<UpdateApplicationsUsageByTotalTimeRankingWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public ApplicationsUsageByTotalTimeRankingWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateApplicationsUsageByTotalTimeRankingWidget restModel)
        {
            // GroupType may not be null or empty; because this check precedes the repository
            // lookup, such requests are rejected without touching stored data.
            Require.IsTrue<ArgumentException<UpdateApplicationsUsageByTotalTimeRankingWidget>>(!string.IsNullOrEmpty(restModel.GroupType),
                () => new ArgumentException<UpdateApplicationsUsageByTotalTimeRankingWidget>("Field GroupType is empty!"));

            // Throws InvalidCastException if pkey belongs to a widget of another kind.
            var widget = (ApplicationsUsageByTotalTimeRankingWidget) _widgetRepository.Get(pkey);
            var updater = new ApplicationsUsageByTotalTimeRankingWidgetUpdater(pkey, restModel.Label,
                widget.Label);

                if (widget.ApplicationCategory != restModel.ApplicationCategory)
                {
                    updater.ApplicationCategory = PropertyUpdater<string>.Update(restModel.ApplicationCategory);
                }
                if (widget.GroupType != restModel.GroupType)
                {
                    updater.GroupType = PropertyUpdater<string>.Update(restModel.GroupType);
                }
                // GroupId is not validated, so a request that omits it against a stored "42"
                // compares null != "42" as true and sets GroupId to Update(null).
                if (widget.GroupId != restModel.GroupId)
                {
                    updater.GroupId = PropertyUpdater<string>.Update(restModel.GroupId);
                }
            return updater;
        }
    }
}
