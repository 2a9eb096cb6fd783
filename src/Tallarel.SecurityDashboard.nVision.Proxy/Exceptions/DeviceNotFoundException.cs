/*
 * A WidgetDataException whose message embeds the id of a device that was not found.
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Exceptions
{
    public class DeviceNotFoundException : WidgetDataException
    {
        public DeviceNotFoundException(int deviceId) : base($"Device with id {deviceId} not found!") { }
    }
}
