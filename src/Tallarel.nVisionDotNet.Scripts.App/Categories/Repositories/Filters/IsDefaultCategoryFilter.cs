/*
 * Filter that keeps only categories whose IsDefault flag is true; it holds no state.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Filters;

public sealed class IsDefaultCategoryFilter : IFilter<ScriptCategory>
{
    public Expression<Func<ScriptCategory, bool>> Filter => x => x.IsDefault;
}
