/*
 * Supplies a predicate that selects script versions belonging to one script by comparing each
 * version's OwnerScriptId with the id given at construction.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

public sealed class OwnScriptIdScriptVersionFilter : IFilter<ScriptVersion>
{
    private Guid _scriptId;

    public OwnScriptIdScriptVersionFilter(Guid scriptId)
    {
        _scriptId = scriptId;
    }

    public Expression<Func<ScriptVersion, bool>> Filter => GetFilter();

    private Expression<Func<ScriptVersion, bool>> GetFilter() =>
        script => script.OwnerScriptId == _scriptId;
}
