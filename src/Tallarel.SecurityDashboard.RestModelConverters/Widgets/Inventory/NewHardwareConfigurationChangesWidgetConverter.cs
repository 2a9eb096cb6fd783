/*
 * Creates a new HardwareConfigurationChangesWidget domain object from a creation request. Convert
 * runs the shared ValidateGeneralData check, then requires at least one change category and a map
 * that IDevicesAtlasTreeService reports as existing. Only then does it build the widget from a
 * fresh Guid, the request's label and grid position, the dashboard loaded by id, the map id and
 * the selected categories.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.Inventory;
using Tallarel.SecurityDashboard.Widgets;
using HardwareConfigurationChangesWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory.HardwareConfigurationChangesWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Inventory
{
    public class NewHardwareConfigurationChangesWidgetConverter : BaseWidgetConverter,
        IRestModelConverter<NewHardwareConfigurationChangesWidget, HardwareConfigurationChangesWidget>
    {
        /// <summary>
        /// Used only to confirm that the requested map exists before a widget is built.
        /// </summary>
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;

        public NewHardwareConfigurationChangesWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, IDevicesAtlasTreeService devicesAtlasTreeService)
            : base(dashboardRepository, widgetFactory)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
        }

        public HardwareConfigurationChangesWidget Convert(NewHardwareConfigurationChangesWidget restModel)
        {
            ValidateGeneralData(restModel);

            // Each Require throws its ArgumentException on failure, so the checks run in order and
            // the first failing one decides the error. The dashboard lookup below happens only
            // after all of them pass.
            Require.IsTrue(restModel.HardwareConfigurationChanges.Any(), () => new ArgumentException<NewHardwareConfigurationChangesWidget>("At least one category must be selected!"));

            Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId), () => new ArgumentException<NewHardwareConfigurationChangesWidget>("Map not found!"));

            var result = new HardwareConfigurationChangesWidget
            {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                MapId = restModel.MapId,
                HardwareResourcesChangeGroupIds = restModel.HardwareConfigurationChanges
            };

            return result;
        }
    }
}
