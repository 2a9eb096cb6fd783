/*
 * Collects pending changes to a network counter widget: the device, which of its counters to show,
 * and the display range. Each is an int PropertyUpdater, alongside the inherited label change.
 */
using System;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class CounterWidgetUpdater : BaseWidgetUpdater
    {
        public CounterWidgetUpdater(Guid id, string newLabel, string oldLabel) :
            base(id, newLabel, oldLabel)
        {
        }

        public PropertyUpdater<int> DeviceCounterId { get; set; }

        public PropertyUpdater<int> DeviceId { get; set; }
        public PropertyUpdater<int> DisplayRange { get; set; }

        /// <summary>
        /// Any one changed property flags the widget; all three must be assigned first.
        /// </summary>
        protected override bool NeedsUpdate =>
            DeviceId.NeedsUpdate ||
            DeviceCounterId.NeedsUpdate ||
            DisplayRange.NeedsUpdate;

        public override Type Type => typeof(CounterWidget);
    }
}
