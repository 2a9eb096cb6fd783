/*
 * Turns a category query's filter, order and paging into what a category repository reads: a list
 * of filters, one order, Skip and Take bounds, and a projection to ScriptCategoryDto through
 * ScriptCategoryMappings.MapExpression. Distinct is fixed at false.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Filters;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Mappings;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Ordering;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Queries;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories;

public class ScriptCategoryDtoSpecification : ISpecification<ScriptCategory, ScriptCategoryDto>
{
    public ScriptCategoryFiltering? Filtering { get; init; }
    public ScriptCategoryOrdering? Ordering { get; init; }
    public int? Skip { get; set; }
    public int? Take { get; set; }

    public bool Distinct => false;
    public Expression<Func<ScriptCategory, ScriptCategoryDto>> Selector => ScriptCategoryMappings.MapExpression;

    /// <summary>
    /// Filters are yielded lazily. One-time-script categories are always excluded; a non-empty Name
    /// adds a substring match, and Default == true keeps only default categories. Default false or
    /// null adds no filter, so it never selects non-default ones.
    /// </summary>
    public IEnumerable<IFilter<ScriptCategory>> AsEnumerableFilters()
    {
        yield return new NonOneTimeScriptsCategoryFilter();

        if (Filtering is not null)
        {
            if (!string.IsNullOrEmpty(Filtering.Name))
            {
                yield return new NamePhraseCategoryFilter(Filtering.Name);
            }

            if (Filtering.Default == true)
            {
                yield return new IsDefaultCategoryFilter();
            }
        }
    }

    /// <summary>
    /// Only the Name ordering is read; when it is unset or Ordering is null the result is ascending
    /// by name.
    /// </summary>
    public IOrder<ScriptCategory> OrderBy()
    {
        if (Ordering?.Name?.IsSet(out var asc) == true)
        {
            return new NameCategoryOrder(asc);
        }

        return new NameCategoryOrder(true);
    }
}
