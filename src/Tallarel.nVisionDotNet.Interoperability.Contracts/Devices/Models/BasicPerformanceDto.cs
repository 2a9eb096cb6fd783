/*
 * Read-only snapshot shapes for one device's memory, CPU, agent state and storage volumes. Every
 * member is required and init-only.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

public class BasicPerformanceDto
{
    public required int MemoryAvailableMb { get; init; }
    public required int MemoryTotalMb { get; init; }
    public required string CpuName { get; init; }
    public required CpuPerformanceDto CpuPerformance { get; init; }
    public required int CpuUsagePercent { get; init; }
    public required AgentState AgentState { get; init; }
    public required IReadOnlyCollection<StorageVolumeDto> StorageVolumes { get; init; }
}

/// <summary>
/// TotalTime and UsedTime mirror PreviousCpuPerformanceDto in GetBasicPerformanceQuery, so a
/// returned pair fits the next request.
/// </summary>
public class CpuPerformanceDto
{
    public required long TotalTime { get; init; }
    public required long UsedTime { get; init; }
}

public class StorageVolumeDto
{
    public required string Label { get; init; }
    public required int TotalMb { get; init; }
    public required int AvailableMb { get; init; }
    public required SmartStatus SmartStatus { get; init; }
}
