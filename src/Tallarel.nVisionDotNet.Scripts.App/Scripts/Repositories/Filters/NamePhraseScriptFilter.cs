/*
 * Builds a case-insensitive substring match on script names by lower-casing both the phrase and
 * each name; scripts with a null or empty name never match.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

public sealed class NamePhraseScriptFilter : IFilter<Script>
{
    private readonly string _phrase;

    public NamePhraseScriptFilter(string phrase)
    {
        _phrase = phrase;
    }

    public Expression<Func<Script, bool>> Filter => GetFilter();

    private Expression<Func<Script, bool>> GetFilter()
    {
        string phrase = _phrase.ToLower();
        // An empty phrase matches every script that has a non-empty name, since any string
        // contains "".
        return x => !string.IsNullOrEmpty(x.Name) && x.Name.ToLower().Contains(phrase);
    }
}
