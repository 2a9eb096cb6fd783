/*
 * Request to create a recently-detected-devices widget; the map id may be null.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class NewRecentlyDetectedDevicesWidget : NewWidget
    {
        public override string Type => "RecentlyDetectedDevicesWidget";

        public int? MapId { get; set; }
    }
}
