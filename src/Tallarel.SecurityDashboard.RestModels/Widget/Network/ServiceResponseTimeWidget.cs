/*
 * View of the service-response-time widget with device and service objects; requests send DeviceId
 * and ServiceId.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Network
{
    public class ServiceResponseTimeWidget : WidgetModel
    {
        public DeviceModel Device { get; set; }

        public ServiceModel Service { get; set; }

        public int DisplayRange { get; set; }

        public override string Type => "ServiceResponseTimeWidget";
    }
}
