/*
 * Extends the generic Guid-keyed script repository with version access. It can return a script
 * together with one version, a single version by script id and number, or version lists filtered
 * by a specification, optionally with include trees.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;

namespace Tallarel.nVisionDotNet.Scripts.App.Repositories;

public interface IScriptRepository : IGenericRepository<Script, Guid>
{
    /// <summary>
    /// Either tuple element may be null, so callers must check both.
    /// </summary>
    Task<(Script? Script, ScriptVersion? ScriptVersion)> GetByIdEvenIfDeletedAsync(
        Guid id,
        int versionNumber,
        CancellationToken cancellationToken
    );

    Task<ScriptVersion?> GetVersionAsync(Guid scriptId, int number, CancellationToken cancellationToken);

    Task<IReadOnlyCollection<ScriptVersion>> GetVersionsAsync(
        ISpecification<ScriptVersion> specification,
        CancellationToken cancellationToken);

    /// <summary>
    /// Same as the overload above, with the given include trees applied.
    /// </summary>
    Task<IReadOnlyCollection<ScriptVersion>> GetVersionsAsync(
        ISpecification<ScriptVersion> specification,
        IIncludeTreeExpression<ScriptVersion>[] includes,
        CancellationToken cancellationToken
    );
}
