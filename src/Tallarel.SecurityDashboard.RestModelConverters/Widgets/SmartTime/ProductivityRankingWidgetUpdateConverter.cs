/*
 * Builds an updater for a productivity ranking widget by comparing the request with the stored
 * widget loaded by key. The updater always receives the requested and stored labels.
 * ProductivitySorting is set only when it differs from the stored value.
 */
using System;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
using Tallarel.SecurityDashboard.RestModels.Widget.SmartTime;
using Tallarel.Vision.Web.PropertyUpdater;
using ProductivityRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime.ProductivityRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.SmartTime
{
    internal class ProductivityRankingWidgetUpdateConverter : IRestUpdateModelConverter<UpdateProductivityRankingWidget,
        BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public ProductivityRankingWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateProductivityRankingWidget restModel)
        {
            // The direct cast throws InvalidCastException if the key belongs to a widget of
            // another type.
            var widgetFromDb = (ProductivityRankingWidget)_widgetRepository.Get(pkey);

            var widget = new ProductivityRankingWidgetUpdater(pkey, restModel.Label, widgetFromDb.Label);

            // Unlike GroupId, the sorting order is not nullable, so any differing value from the
            // request is recorded.
            if (widgetFromDb.ProductivitySorting != restModel.ProductivitySorting)
            {
                widget.ProductivitySorting = PropertyUpdater<ProductivitySortingOrder>.Update(restModel.ProductivitySorting);
            }

            // GroupId is set only when it is given and differs; a null in the request leaves the
            // stored group as it is.
            if (restModel.GroupId.HasValue && widgetFromDb.GroupId != restModel.GroupId)
            {
                widget.GroupId = PropertyUpdater<int?>.Update(restModel.GroupId);
            }

            return widget;
        }
    }
}
