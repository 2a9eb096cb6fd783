/*
 * View of the counter widget with the counter and device as objects; requests send them as
 * DeviceCounterId and DeviceId.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class CounterWidget : WidgetModel
    {
        public CounterModel Counter { get; set; }

        public DeviceModel Device { get; set; }

        public int DisplayRange { get; set; }

        public override string Type => "CounterWidget";
    }
}
