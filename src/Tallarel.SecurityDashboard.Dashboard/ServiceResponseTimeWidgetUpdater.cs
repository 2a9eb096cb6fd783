/*
 * Describes a change to a service response time widget: device id, service id and display range,
 * each held as a non-nullable int updater. NeedsUpdate is true when any of the three changed.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using Tallarel.SecurityDashboard.DomainModel.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
    using Tallarel.Vision.Web.PropertyUpdater;
    using System;

    public class ServiceResponseTimeWidgetUpdater : BaseWidgetUpdater
    {
        public ServiceResponseTimeWidgetUpdater(Guid id, string newLabel, string oldLabel)
            : base(id, newLabel, oldLabel) { }

        public PropertyUpdater<int> DeviceId { get; set; }
        public PropertyUpdater<int> ServiceId { get; set; }
        public PropertyUpdater<int> DisplayRange { get; set; }

        /// <summary>
        /// Stops at the first changed updater, and all three updaters must be assigned before this
        /// is read.
        /// </summary>
        protected override bool NeedsUpdate =>
            DeviceId.NeedsUpdate ||
            ServiceId.NeedsUpdate ||
            DisplayRange.NeedsUpdate;

        public override Type Type => typeof(ServiceResponseTimeWidget);
    }
}
