/*
 * View of the recently-detected-devices widget; it returns the map as an object instead of an id.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class RecentlyDetectedDevicesWidget : WidgetModel
    {
        public override string Type => "RecentlyDetectedDevicesWidget";

        public NVisionMap Map { get; set; }
    }
}
