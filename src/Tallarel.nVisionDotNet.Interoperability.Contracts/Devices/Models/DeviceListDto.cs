/*
 * Wraps the device collection returned by the all-devices and map-devices queries.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

public class DeviceListDto
{
    public required ICollection<DeviceDto> List { get; init; }
}
