/*
 * Filter for categories whose name contains the given phrase, ignoring case.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Filters;

public sealed class NamePhraseCategoryFilter : IFilter<ScriptCategory>
{
    private readonly string _phrase;

    public NamePhraseCategoryFilter(string phrase)
    {
        _phrase = phrase;
    }

    public Expression<Func<ScriptCategory, bool>> Filter
    {
        get
        {
            // The phrase is lowered but not trimmed, so leading or trailing spaces must also
            // appear in the name.
            var phrase = _phrase.ToLower();
            // Categories with a null or empty name never match.
            return x => !string.IsNullOrEmpty(x.Name) && x.Name.ToLower().Contains(phrase);
        }
    }
}
