using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

/// <summary>
/// Builds a predicate that keeps scripts whose source is one of the given values, picking a simpler
/// expression for empty and single-item arrays.
/// </summary>
public sealed class ScriptSourceScriptFilter : IFilter<Script>
{
    private ScriptSource[] _sources;

    public ScriptSourceScriptFilter(ScriptSource[] sources)
    {
        _sources = sources;
    }

    public Expression<Func<Script, bool>> Filter
    {
        get
        {
            // An empty array matches no script; it does not mean "any source".
            if (_sources.Length == 0)
                return script => false;

            if (_sources.Length == 1)
            {
                // The single source is copied to a local, so the predicate is a direct equality,
                // for example only Source == User when the array holds just User.
                ScriptSource s = _sources[0];
                return script => script.Source == s;
            }

            return script => _sources.Contains(script.Source);
        }
    }
}
