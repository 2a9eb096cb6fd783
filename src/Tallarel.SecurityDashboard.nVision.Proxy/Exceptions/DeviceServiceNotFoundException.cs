/*
 * A WidgetDataException whose message embeds the device service id, for example "Service with id 7
 * not found!".
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Exceptions
{
    public class DeviceServiceNotFoundException : WidgetDataException
    {
        public DeviceServiceNotFoundException(int deviceServiceId) : base($"Service with id {deviceServiceId} not found!") { }
    }
}
