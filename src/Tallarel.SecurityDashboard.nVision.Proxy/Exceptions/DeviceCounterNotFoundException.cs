/*
 * A WidgetDataException whose message names the device counter id that could not be found.
 */
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Exceptions
{
    public class DeviceCounterNotFoundException : WidgetDataException
    {
        public DeviceCounterNotFoundException(int deviceCounterId) : base($"Counter with id {deviceCounterId} not found!") { }
    }
}
