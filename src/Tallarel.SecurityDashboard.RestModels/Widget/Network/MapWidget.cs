/*
 * View of the map widget; it holds a plain, non-nullable map id.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class MapWidget : WidgetModel
    {
        public int MapId { get; set; }

        public override string Type => "MapWidget";
    }
}
