/*
 * Turns an update request for a software-configuration-changes widget into a
 * SoftwareConfigurationChangesWidgetUpdater that carries only changed settings. Convert loads and
 * casts the stored widget and passes both labels to the updater. It then compares map id, audit
 * status and software event one at a time, setting a PropertyUpdater only for each one that
 * differs.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;
using Tallarel.SecurityDashboard.RestModels.Widget.Inventory;
using Tallarel.Vision.Web.PropertyUpdater;
using SoftwareConfigurationChangesWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory.SoftwareConfigurationChangesWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Inventory
{
    internal class SoftwareConfigurationChangesWidgetUpdateConverter : IRestUpdateModelConverter<UpdateSoftwareConfigurationChangesWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public SoftwareConfigurationChangesWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateSoftwareConfigurationChangesWidget restModel)
        {
            // The cast throws InvalidCastException if the key belongs to a widget of another type.
            var currentWidget = (SoftwareConfigurationChangesWidget)_widgetRepository.Get(pkey);

            var result = new SoftwareConfigurationChangesWidgetUpdater(pkey, restModel.Label, currentWidget.Label);

            // Changed means both ids are set and differ, or exactly one is set. For example,
            // stored 4 and requested null gives Update(null), while both null gives nothing.
            if ((currentWidget.MapId.HasValue && restModel.MapId.HasValue && currentWidget.MapId.Value != restModel.MapId.Value) || (currentWidget.MapId.HasValue != restModel.MapId.HasValue))
            {
                result.MapId = PropertyUpdater<int?>.Update(restModel.MapId);
            }

            // The enum settings use plain inequality. When request and store match, the property
            // stays unset on the updater.
            if (currentWidget.SoftwareAuditStatus != restModel.SoftwareAuditStatus)
            {
                result.SoftwareAuditStatus = PropertyUpdater<SoftwareAuditStatus>.Update(restModel.SoftwareAuditStatus);
            }

            if (currentWidget.SoftwareEvent != restModel.SoftwareEvent)
            {
                result.SoftwareEvent = PropertyUpdater<SoftwareEvent>.Update(restModel.SoftwareEvent);
            }

            return result;
        }
    }
}
