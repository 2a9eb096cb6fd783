/*
 * Device health. default(DeviceState) is Ok, not Unknown, since Ok is 0.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;

public enum DeviceState
{
    Ok,
    Down,
    Warning,
    Unknown
}
