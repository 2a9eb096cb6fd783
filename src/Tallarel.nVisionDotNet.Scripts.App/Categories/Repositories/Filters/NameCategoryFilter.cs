/*
 * Filter for a case-insensitive exact match between a category's name and the name given at
 * construction.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Filters;

public sealed class NameCategoryFilter : IFilter<ScriptCategory>
{
    private readonly string _name;

    public NameCategoryFilter(string name)
    {
        _name = name;
    }

    public Expression<Func<ScriptCategory, bool>> Filter
    {
        get
        {
            // Only the search name is trimmed, so " My Cat " matches a stored "My Cat" but not a
            // stored " My Cat ".
            var name = _name.ToLower().Trim();
            return x => x.Name.ToLower() == name;
        }
    }
}
