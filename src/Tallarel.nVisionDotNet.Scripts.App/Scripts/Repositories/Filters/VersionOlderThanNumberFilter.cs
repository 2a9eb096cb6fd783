/*
 * Supplies a predicate that keeps script versions whose number is strictly below the number given
 * at construction.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

public sealed class VersionOlderThanNumberFilter : IFilter<ScriptVersion>
{
    private int _versionNumber;

    public VersionOlderThanNumberFilter(int versionNumber)
    {
        _versionNumber = versionNumber;
    }

    public Expression<Func<ScriptVersion, bool>> Filter => GetFilter();

    /// <summary>
    /// Strict comparison: with 5, versions 1 to 4 match and version 5 itself is excluded.
    /// </summary>
    private Expression<Func<ScriptVersion, bool>> GetFilter() =>
        script => script.Number < _versionNumber;
}
