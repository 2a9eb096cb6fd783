/*
 * Creates a new ResourcesChangesWidget domain object from a creation request. Convert applies the
 * shared ValidateGeneralData check and requires that IDevicesAtlasTreeService reports the
 * requested map as existing. It then fills a widget with a new Guid, the label, column and row,
 * the dashboard looked up by id, and the map id.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.Inventory;
using Tallarel.SecurityDashboard.Widgets;
using ResourcesChangesWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory.ResourcesChangesWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Inventory
{
    public class NewResourcesChangesWidgetConverter : BaseWidgetConverter, IRestModelConverter<NewResourcesChangesWidget, ResourcesChangesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;

        public NewResourcesChangesWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, IDevicesAtlasTreeService devicesAtlasTreeService)
            : base(dashboardRepository, widgetFactory)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public ResourcesChangesWidget Convert(NewResourcesChangesWidget restModel)
        {
            ValidateGeneralData(restModel);

            // No category list is required here, so the map check is the only type-specific rule.
            // A failure stops conversion before the dashboard is read.
            Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId), () => new ArgumentException<NewResourcesChangesWidget>("Map not found!"));

            var result = new ResourcesChangesWidget
            {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                MapId = restModel.MapId
            };

            return result;
        }
    }
}
