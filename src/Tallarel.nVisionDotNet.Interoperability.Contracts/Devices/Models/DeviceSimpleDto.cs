/*
 * Minimal device identity and addressing, returned by GetDeviceByIdQuery. All five members must be
 * set at creation.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

public class DeviceSimpleDto
{
    public required int Id { get; init; }
    public required string Name { get; init; }
    public required string FriendlyName { get; init; }
    public required string Dns { get; init; }
    public required string IpAddress { get; init; }
}
