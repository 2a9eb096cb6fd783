/*
 * Request to create a counter widget with device and counter ids and a display range.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class NewCounterWidget : NewWidget
    {
        public int DeviceCounterId { get; set; }

        public int DeviceId { get; set; }

        public int DisplayRange { get; set; }

        public override string Type => "CounterWidget";
    }
}
