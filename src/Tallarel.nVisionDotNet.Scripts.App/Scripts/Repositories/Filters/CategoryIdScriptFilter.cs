/*
 * Builds a predicate that keeps scripts whose category id is in a given set, picking a simpler
 * expression for empty and single-item sets.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

public sealed class CategoryIdScriptFilter : IFilter<Script>
{
    private Guid[] _categoryIds;

    public CategoryIdScriptFilter(Guid[] categoryIds)
    {
        _categoryIds = categoryIds;
    }

    public Expression<Func<Script, bool>> Filter
    {
        get
        {
            // An empty set matches no script at all; it is not read as "no restriction".
            if (_categoryIds.Length == 0)
                return script => false;

            if (_categoryIds.Length == 1)
            {
                // The single id is held in a local, so the predicate becomes a plain equality
                // instead of a Contains over the array.
                Guid id = _categoryIds[0];
                return script => script.CategoryId == id;
            }

            return script => _categoryIds.Contains(script.CategoryId);
        }
    }
}
