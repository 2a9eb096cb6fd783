/*
 * One-method contract for device change notifications, with no cancellation token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;

public interface IDeviceNotificationService
{
    Task NotifyDeviceChanged(DeviceNotificationArgument argument);
}
