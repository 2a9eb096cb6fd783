/*
 * Builds a LINQ expression predicate over Script that keeps or drops scripts depending on whether
 * any of their versions has Draft status, with the choice fixed by a flag at construction.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

public sealed class WithDraftVersionScriptFilter : IFilter<Script>
{
    private bool _withDraftVersion;

    public WithDraftVersionScriptFilter(bool withDraftVersion)
    {
        _withDraftVersion = withDraftVersion;
    }

    /// <summary>
    /// Any over an empty Versions collection is false, so a script with no versions passes only
    /// when the flag is false.
    /// </summary>
    public Expression<Func<Script, bool>> Filter
    {
        get
        {
            // True keeps scripts that have at least one draft version; false keeps scripts with
            // none.
            if (_withDraftVersion)
                return script => script.Versions.Any(v => v.Status == Domain.Models.Versions.ScriptVersionStatus.Draft);
            else
                return script => script.Versions.Any(v => v.Status == Domain.Models.Versions.ScriptVersionStatus.Draft) == false;
        }
    }
}
