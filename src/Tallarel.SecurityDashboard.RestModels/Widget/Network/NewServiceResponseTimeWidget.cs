/*
 * Request to create a service-response-time widget with device and service ids and a display
 * range.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class NewServiceResponseTimeWidget : NewWidget
    {
        public int DeviceId { get; set; }

        public int ServiceId { get; set; }

        public int DisplayRange { get; set; }

        public override string Type => "ServiceResponseTimeWidget";
    }
}
