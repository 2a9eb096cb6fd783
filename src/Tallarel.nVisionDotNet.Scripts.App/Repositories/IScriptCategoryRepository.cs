/*
 * Extends the generic Guid-keyed repository with three category lookups: the hidden category for
 * one-time scripts, the default category and one by name. Each declares a nullable result.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;

namespace Tallarel.nVisionDotNet.Scripts.App.Repositories;

public interface IScriptCategoryRepository : IGenericRepository<ScriptCategory, Guid>
{
    Task<ScriptCategory?> GetOneTimeScriptsHiddenCategoryAsync(CancellationToken cancellationToken);
    Task<ScriptCategory?> GetDefaultCategoryAsync(CancellationToken cancellationToken);
    Task<ScriptCategory?> GetOrCreateCategoryAsync(string name, CancellationToken cancellationToken);
}
