using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Queries;

/// <summary>
/// Each property is a direction for one sort key, and a null value leaves that key out of the
/// ordering.
/// </summary>
public class ScriptOrdering
{
    public OrderDirection? Name { get; init; }
    public OrderDirection? WithPublishVersion { get; init; }
    public OrderDirection? Source { get; init; }
    public OrderDirection? Category { get; init; }
    public OrderDirection? Author { get; init; }
    public OrderDirection? ModifiedAt { get; init; }
}

/// <summary>
/// A null property applies no filter on that field; the array properties hold several accepted
/// values for one field.
/// </summary>
public class ScriptFiltering
{
    public string? Name { get; init; }
    public Guid[]? CategoryId { get; init; }
    public ScriptSource[]? Source { get; init; }
    
    /// <summary>
    /// A null flag leaves scripts in whether or not they have the version, unlike false.
    /// </summary>
    public bool? WithDraftVersion { get; init; }
    public bool? WithPublishVersion { get; init; }
}

/// <summary>
/// Represents a query for retrieving a paginated list of scripts.
/// </summary>
/// <param name="Filter">Filter to apply to the script list.</param>
/// <param name="Order">Ordering options for listing  scripts.</param>
public record GetScriptsQuery(ScriptFiltering Filter, ScriptOrdering Order) : PageQueryV2<ScriptListDto>;
