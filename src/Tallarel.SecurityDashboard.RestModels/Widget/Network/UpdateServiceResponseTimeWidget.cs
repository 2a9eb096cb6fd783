/*
 * Request to update a service-response-time widget with device and service ids and a display
 * range, matching the create request.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class UpdateServiceResponseTimeWidget : UpdateWidget
    {
        public int DeviceId { get; set; }

        public int ServiceId { get; set; }

        public int DisplayRange { get; set; }

        public override string Type => "ServiceResponseTimeWidget";
    }
}
