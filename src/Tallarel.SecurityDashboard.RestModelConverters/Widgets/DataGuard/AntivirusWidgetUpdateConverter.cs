/*
 * The base DataGuard converter checks the map, loads the stored widget and records changed map and
 * sort values. This antivirus variant only decides which updater type receives them.
 */
using System;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using AntivirusWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.AntivirusWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard
{
    internal class AntivirusWidgetUpdateConverter:
        BaseDataGuardWidgetConverter<UpdateAntivirusWidget, AntivirusWidget, AntivirusWidgetUpdater>
    {
        public AntivirusWidgetUpdateConverter(IWidgetRepository widgetRepository,
            IDevicesAtlasTreeService devicesAtlasTreeService) : base(widgetRepository, devicesAtlasTreeService)
        {
        }

        /// <summary>
        /// The base Convert calls this with the widget key, the requested label and the stored
        /// label.
        /// </summary>
        protected override AntivirusWidgetUpdater CreateUpdater(Guid id, string newLabel, string oldLabel)
        {
            return new AntivirusWidgetUpdater(id, newLabel, oldLabel);
        }
    }
}
