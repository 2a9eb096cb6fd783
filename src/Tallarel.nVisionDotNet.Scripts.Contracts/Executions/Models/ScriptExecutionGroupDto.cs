/*
 * Detail view of an execution group: its id, the script, the executing user, creation time,
 * status, and a read-only collection with one summary per execution.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using System;
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public class ScriptExecutionGroupDto
{
    public required Guid ExecutionGroupId { get; init; }

    public required ScriptSimpleDto Script { get; init; }

    public required DateTime CreatedDate { get; init; }

    public required ScriptExecutionGroupStatus Status { get; init; }

    public required UserDto ExecutedBy { get; init; }

    /// <summary>
    /// Items use the slimmer ScriptExecutionSimpleDto shape.
    /// </summary>
    public required IReadOnlyCollection<ScriptExecutionSimpleDto> Items { get; init; }
}
