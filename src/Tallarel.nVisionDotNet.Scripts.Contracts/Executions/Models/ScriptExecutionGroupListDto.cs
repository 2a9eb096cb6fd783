/*
 * List row for an execution group that carries counts instead of the executions themselves,
 * alongside the script, status, executing user and creation time.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using System;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public class ScriptExecutionGroupListDto
{
    public required Guid Id { get; init; }
    public required ScriptSimpleDto Script { get; init; }
    public required DateTime CreatedDate { get; init; }
    public required ScriptExecutionGroupStatus Status { get; init; }
    /// <summary>
    /// Counts are plain ints, and this type enforces no relation between them.
    /// </summary>
    public required int TotalExecutions { get; init; }
    public required int SuccessCount { get; init; }
    public required int ErrorCount { get; init; }
    public required int FinishedCount { get; init; }
    public required int PendingCount { get; init; }
    public required UserDto ExecutedBy { get; init; }
}
