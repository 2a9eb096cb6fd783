/*
 * Builds an updater for an unproductive-time ranking widget. The stored widget is loaded by key,
 * its label and the requested label go into the updater, and GroupId is compared as well.
 */
using System;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
using Tallarel.SecurityDashboard.RestModels.Widget.SmartTime;
using Tallarel.Vision.Web.PropertyUpdater;
using UnproductiveTimeRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime.UnproductiveTimeRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.SmartTime
{
    internal class UpdateUnproductiveTimeRankingWidgetUpdateConverter : IRestUpdateModelConverter<
        UpdateUnproductiveTimeRankingWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public UpdateUnproductiveTimeRankingWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateUnproductiveTimeRankingWidget restModel)
        {
            // The direct cast throws InvalidCastException if the key belongs to a widget of
            // another type.
            var widgetFromDb = (UnproductiveTimeRankingWidget)_widgetRepository.Get(pkey);

            var widget = new UnproductiveTimeRankingWidgetUpdater(pkey, restModel.Label, widgetFromDb.Label);

            // Only a given, differing GroupId is recorded; an equal or missing one leaves the
            // property unset.
            if (restModel.GroupId.HasValue && widgetFromDb.GroupId != restModel.GroupId)
            {
                widget.GroupId = PropertyUpdater<int?>.Update(restModel.GroupId);
            }

            return widget;
        }
    }
}
