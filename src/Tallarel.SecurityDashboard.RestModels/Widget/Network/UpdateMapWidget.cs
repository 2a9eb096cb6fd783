/*
 * Request to update a map widget; the map id is a non-nullable integer.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class UpdateMapWidget : UpdateWidget
    {
        public int MapId { get; set; }

        public override string Type => "MapWidget";
    }
}
