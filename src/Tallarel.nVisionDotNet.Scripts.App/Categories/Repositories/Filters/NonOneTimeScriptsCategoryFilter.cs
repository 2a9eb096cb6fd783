/*
 * Filter that drops categories flagged OneTimeScripts; ScriptCategoryDtoSpecification yields it
 * first, ahead of every optional filter.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Filters;

public sealed class NonOneTimeScriptsCategoryFilter : IFilter<ScriptCategory>
{
    public Expression<Func<ScriptCategory, bool>> Filter => x => !x.OneTimeScripts;
}
