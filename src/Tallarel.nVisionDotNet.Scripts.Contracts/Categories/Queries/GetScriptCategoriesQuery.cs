/*
 * Query deriving from PageQueryV2 of ScriptCategoryDto that adds a filtering argument and an
 * ordering argument.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Queries;

public record GetScriptCategoriesQuery(ScriptCategoryFiltering Filter, ScriptCategoryOrdering Order)
    : PageQueryV2<ScriptCategoryDto>;
