/*
 * Creates a new SoftwareConfigurationChangesWidget domain object from a creation request. Convert
 * applies the shared ValidateGeneralData check and requires that IDevicesAtlasTreeService reports
 * the requested map as existing. It then fills a widget with a new Guid, the label, column and
 * row, the dashboard looked up by id, the map id, and the audit status and software event taken
 * from the request.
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
using SoftwareConfigurationChangesWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory.SoftwareConfigurationChangesWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Inventory
{
    public class NewSoftwareConfigurationChangesWidgetConverter : BaseWidgetConverter, IRestModelConverter<NewSoftwareConfigurationChangesWidget, SoftwareConfigurationChangesWidget>
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;

        public NewSoftwareConfigurationChangesWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, IDevicesAtlasTreeService devicesAtlasTreeService)
            : base(dashboardRepository, widgetFactory)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public SoftwareConfigurationChangesWidget Convert(NewSoftwareConfigurationChangesWidget restModel)
        {
            ValidateGeneralData(restModel);

            // The map must exist, but SoftwareAuditStatus and SoftwareEvent are copied below
            // without any check of their own.
            Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId), () => new ArgumentException<NewSoftwareConfigurationChangesWidget>("Map not found!"));

            var result = new SoftwareConfigurationChangesWidget
            {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                MapId = restModel.MapId,
                SoftwareAuditStatus = restModel.SoftwareAuditStatus,
                SoftwareEvent = restModel.SoftwareEvent
            };

            return result;
        }
    }
}
