/*
 * Struct carrying one device id; a default instance holds id 0.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;

public struct DeviceNotificationArgument
{
    public int DeviceId { get; set; }
}
