/*
 * Filter that matches categories whose Id equals the Guid given at construction, expressed as a
 * lambda over ScriptCategory.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Filters;

public sealed class IdCategoryFilter : IFilter<ScriptCategory>
{
    private readonly Guid _id;

    public IdCategoryFilter(Guid id)
    {
        _id = id;
    }

    public Expression<Func<ScriptCategory, bool>> Filter => x => x.Id == _id;
}
