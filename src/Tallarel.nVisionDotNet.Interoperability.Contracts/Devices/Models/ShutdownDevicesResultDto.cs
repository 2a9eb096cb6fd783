/*
 * Outcome of shutting down devices: success and failure counts, plus the IDs of devices that
 * failed.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

public class ShutdownDevicesResultDto
{
    public required int SuccessCount { get; init; }
    public required int FailureCount { get; init; }

    public required IReadOnlyCollection<int> FailureDeviceIds { get; init; }
}
