using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;

/// <summary>
/// Query for retrieving execution groups with pagination, filtering and ordering
/// </summary>
public record GetScriptExecutionGroupsQuery(
        ScriptExecutionGroupFiltering Filter,
        ScriptExecutionGroupOrdering Order)
    : PageQueryV2<ScriptExecutionGroupListDto>;
