/*
 * Options for category queries: an optional sort direction by name, and filters whose Default
 * starts as false rather than null.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Queries;

public class ScriptCategoryOrdering
{
    public OrderDirection? Name { get; init; }
}

public class ScriptCategoryFiltering
{
    public string? Name { get; init; }
    
    public bool? Default { get; init; } = false;
}
