/*
 * Request to update a recently-detected-devices widget; the map id may be null, as in the create
 * request.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class UpdateRecentlyDetectedDevicesWidget : UpdateWidget
    {
        public override string Type => "RecentlyDetectedDevicesWidget";

        public int? MapId { get; set; }
    }
}
