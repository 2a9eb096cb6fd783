/*
 * Optional filters for execution groups; each nullable property stays null when it is not set.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;

public class ScriptExecutionGroupFiltering
{
    public string? ScriptName { get; init; }
    public ScriptExecutionGroupStatus? Status { get; init; }
}
