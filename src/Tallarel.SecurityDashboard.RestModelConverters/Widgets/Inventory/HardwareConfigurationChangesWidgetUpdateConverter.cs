/*
 * Turns an update request for a hardware-configuration-changes widget into a
 * HardwareConfigurationChangesWidgetUpdater that carries only changed settings. Convert first
 * requires at least one change category in the request. It then loads and casts the stored widget
 * and compares its map id and category list with the request, adding a PropertyUpdater for each
 * one that differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.RestModels.Widget.Inventory;
using Tallarel.Vision.Web.PropertyUpdater;
using HardwareConfigurationChangesWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory.HardwareConfigurationChangesWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Inventory
{
    internal class HardwareConfigurationChangesWidgetUpdateConverter : IRestUpdateModelConverter<UpdateHardwareConfigurationChangesWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public HardwareConfigurationChangesWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateHardwareConfigurationChangesWidget restModel)
        {
            // This runs before the repository read, so an empty category list is rejected without
            // loading the widget.
            Require.IsTrue(restModel.HardwareConfigurationChanges.Any(), () => new ArgumentException<UpdateHardwareConfigurationChangesWidget>("At least one category must be selected!"));

            var currentWidget = (HardwareConfigurationChangesWidget)_widgetRepository.Get(pkey);

            var result = new HardwareConfigurationChangesWidgetUpdater(pkey, restModel.Label, currentWidget.Label);


            // A map id counts as changed when both ids are set and differ, or when only one is
            // set. For example, stored 5 and requested null gives an update to null, while both
            // null gives none.
            if ((currentWidget.MapId.HasValue && restModel.MapId.HasValue && currentWidget.MapId.Value != restModel.MapId.Value) || (currentWidget.MapId.HasValue != restModel.MapId.HasValue))
            {
                result.MapId = PropertyUpdater<int?>.Update(restModel.MapId);
            }

            // Equal counts plus an empty one-way Except are taken as an unchanged list. For
            // example, stored {X, Y} and requested {Y, X} give no update, while a different length
            // always does.
            if (currentWidget.HardwareResourcesChangeGroupIds.Count() != restModel.HardwareConfigurationChanges.Length || currentWidget.HardwareResourcesChangeGroupIds.Except(restModel.HardwareConfigurationChanges).Any())
            {
                result.HardwareResourcesChangeGroupIds = PropertyUpdater<IEnumerable<HardwareConfigurationChanges>>.Update(restModel.HardwareConfigurationChanges.AsEnumerable());
            }

            return result;
        }
    }
}
