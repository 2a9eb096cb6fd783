/*
 * Request to update an events-viewer widget with a nullable map id and an array of event
 * importance levels.
 */
using Tallarel.SecurityDashboard.Shared.Network;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class UpdateEventsViewerWidget : UpdateWidget
    {
        public override string Type => "EventsViewerWidget";

        public int? MapId { get; set; }

        public EventImportance[] Importance { get; set; }
    }
}
