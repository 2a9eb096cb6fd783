/*
 * Device record of id, names, DNS, IP and a deleted flag; every property must be set when it is
 * created.
 */
namespace Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;

public class DeviceDto
{
    public required int Id { get; init; }
    public required string Name { get; init; }
    public required string FriendlyName { get; init; }
    public required string Dns { get; init; }
    public required string Ip { get; init; }
    public required bool Deleted { get; init; }
}
