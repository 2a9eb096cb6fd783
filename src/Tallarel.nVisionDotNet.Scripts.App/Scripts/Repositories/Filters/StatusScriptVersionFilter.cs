/*
 * Keeps only script versions whose Status equals the status given to the constructor.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

/// <summary>
/// Versions in the given status only.
/// </summary>
public sealed class StatusScriptVersionFilter : IFilter<ScriptVersion>
{
    private ScriptVersionStatus _status;

    public StatusScriptVersionFilter(ScriptVersionStatus status)
    {
        _status = status;
    }

    /// <summary>
    /// The lambda reads _status when the expression runs, not when it is built, so it always uses
    /// the value set in the constructor.
    /// </summary>
    public Expression<Func<ScriptVersion, bool>> Filter => version => version.Status == _status;
}
