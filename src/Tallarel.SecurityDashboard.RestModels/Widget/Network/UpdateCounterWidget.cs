/*
 * Request to update a counter widget with device and counter ids and a display range, matching the
 * create request.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class UpdateCounterWidget : UpdateWidget
    {
        public int DeviceId { get; set; }

        public int DeviceCounterId { get; set; }

        public int DisplayRange { get; set; }

        public override string Type => "CounterWidget";
    }
}
