/*
 * Asks for one device's BasicPerformanceDto. It carries CPU total and used times from an earlier
 * reading, shaped like CpuPerformanceDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;

public record GetBasicPerformanceQuery : IQuery<BasicPerformanceDto>
{
    public required int DeviceId { get; init; }
    public required PreviousCpuPerformanceDto PreviousCpuPerformance { get; init; }
}

public record PreviousCpuPerformanceDto
{
    public required long TotalTime { get; init; }
    public required long UsedTime { get; init; }
}
