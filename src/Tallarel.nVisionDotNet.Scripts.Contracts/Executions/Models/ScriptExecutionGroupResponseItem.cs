/*
 * Pairs one execution's id with its status, as an item inside a group response.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using System;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public class ScriptExecutionGroupResponseItem
{
    public required Guid Id { get; init; }

    public required ScriptExecutionStatus Status { get; init; }
}
