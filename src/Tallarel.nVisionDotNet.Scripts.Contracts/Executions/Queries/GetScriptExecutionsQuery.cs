/*
 * Paged query for script executions that combines a filter and an ordering whose members are all
 * nullable. Each result page holds ScriptExecutionListDto rows.
 */
using System;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;

public class ScriptExecutionOrdering
{
    /// <summary>
    /// One nullable direction for each sortable column.
    /// </summary>
    public OrderDirection? ScriptName { get; init; }

    public OrderDirection? ExecutedByName { get; init; }

    public OrderDirection? DeviceName { get; init; }

    public OrderDirection? CreatedDate { get; init; }
}

public class ScriptExecutionFiltering
{
    public Guid? ScriptId { get; init; }

    /// <summary>
    /// These are arrays, so more than one executor or device id can be supplied.
    /// </summary>
    public int[]? ExecutedByIds { get; init; }
    
    public int[]? DeviceIds { get; init; }
    
    public Guid? ExecutionGroupId { get; init; }
}

public record GetScriptExecutionsQuery(
        ScriptExecutionFiltering Filter,
        ScriptExecutionOrdering Order)
    : PageQueryV2<ScriptExecutionListDto>;
