/*
 * Builds an updater for an activity-time applications ranking widget that carries only the fields
 * the request changes. The request's GroupType must be non-empty. The stored widget is then loaded
 * by key, and the new and stored labels go to the updater constructor. ApplicationCategory,
 * GroupType and GroupId are each set only when they differ from the stored values.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.Vision.Web.PropertyUpdater;
using ApplicationsUsageByActivityTimeRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.ApplicationsUsageByActivityTimeRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
    internal class ApplicationsUsageByActivityTimeRankingWidgetUpdateConverter :
        IRestUpdateModelConverter<UpdateApplicationsUsageByActivityTimeRankingWidget,
            BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public ApplicationsUsageByActivityTimeRankingWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateApplicationsUsageByActivityTimeRankingWidget restModel)
        {
            // Runs before the repository read, so a request with a null or "" GroupType fails
            // without loading the widget.
            Require.IsTrue<ArgumentException<UpdateApplicationsUsageByActivityTimeRankingWidget>>(!string.IsNullOrEmpty(restModel.GroupType),
                () => new ArgumentException<UpdateApplicationsUsageByActivityTimeRankingWidget>("Field GroupType is empty!"));

            // The stored widget must be of this domain type; any other widget kind under pkey
            // throws InvalidCastException on this cast.
            var widget = (ApplicationsUsageByActivityTimeRankingWidget) _widgetRepository.Get(pkey);
            var updater = new ApplicationsUsageByActivityTimeRankingWidgetUpdater(pkey, restModel.Label,
                widget.Label);

                // String != compares by value: a stored "Office" and a requested "Office" leave
                // the property unset, while a null request against a stored value sets
                // Update(null).
                if (widget.ApplicationCategory != restModel.ApplicationCategory)
                {
                    updater.ApplicationCategory = PropertyUpdater<string>.Update(restModel.ApplicationCategory);
                }
                if (widget.GroupType != restModel.GroupType)
                {
                    updater.GroupType = PropertyUpdater<string>.Update(restModel.GroupType);
                }
                if (widget.GroupId != restModel.GroupId)
                {
                    updater.GroupId = PropertyUpdater<string>.Update(restModel.GroupId);
                }
            return updater;
        }
    }
}
