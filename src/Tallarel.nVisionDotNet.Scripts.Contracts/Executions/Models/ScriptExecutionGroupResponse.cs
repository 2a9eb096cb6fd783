/*
 * Minimal group reply holding the group id, its status, and each item's id and execution status.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public class ScriptExecutionGroupResponse
{
    public required Guid ExecutionGroupId { get; init; }
    public required ScriptExecutionGroupStatus Status { get; init; }
    public required IReadOnlyCollection<ScriptExecutionGroupResponseItem> Items { get; init; }
}
