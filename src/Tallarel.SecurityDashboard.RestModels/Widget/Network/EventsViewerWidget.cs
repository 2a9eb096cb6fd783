/*
 * View of the events-viewer widget; it returns the map object and the chosen importance levels,
 * where requests send a nullable map id.
 */
using Tallarel.SecurityDashboard.Shared.Network;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class EventsViewerWidget : WidgetModel
    {
        public override string Type => "EventsViewerWidget";

        public NVisionMap Map { get; set; }

        public EventImportance[] Importance { get; set; }
    }
}
