/*
 * Compact per-execution summary for use inside a group view: device, timing, status, an error
 * count, and an optional failure code and reason, without script or user details.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using System;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public class ScriptExecutionSimpleDto
{
    public required Guid Id { get; init; }

    public required DeviceDto Device { get; init; }

    public required DateTime CreatedDate { get; init; }
    /// <summary>
    /// Must be set, though null is allowed.
    /// </summary>
    public required DateTime? FinishedDate { get; init; }
    public required ScriptExecutionStatus Status { get; init; }
    public required int ErrorCount { get; init; }
    public required ScriptExecutionErrorCode? FailureErrorCode { get; init; }
    public required string? FailureReason { get; init; }
}
