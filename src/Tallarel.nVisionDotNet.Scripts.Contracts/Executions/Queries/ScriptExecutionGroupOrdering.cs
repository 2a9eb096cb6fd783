/*
 * Per-field sort directions for execution groups; a null direction leaves that field without any
 * ordering set.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;

public class ScriptExecutionGroupOrdering
{
    public OrderDirection? ScriptName { get; init; }
    public OrderDirection? CreatedDate { get; init; }
}
