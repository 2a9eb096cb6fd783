/*
 * Fetches the first script version that matches a specification, with an optional overload that
 * also loads related data. It narrows the specification to a single row before querying the
 * repository.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.App.Repositories;

public static class ScriptRepositoryExtensions
{
	public static async Task<ScriptVersion?> GetVersionFirstOrDefaultAsync(this IScriptRepository repository,
		ISpecification<ScriptVersion> specification, CancellationToken cancellationToken)
	{
		// Take and Skip are set on the caller's own specification, so they stay changed after this
		// call. The method returns the first row found, or null when nothing matches.
		specification.Take = 1;
		specification.Skip = null;

		var versions = await repository.GetVersionsAsync(specification, cancellationToken);

		return versions.Any() ? versions.First() : null;
	}

	public static async Task<ScriptVersion?> GetVersionFirstOrDefaultAsync(this IScriptRepository repository,
		ISpecification<ScriptVersion> specification, IIncludeTreeExpression<ScriptVersion>[] includes,
		CancellationToken cancellationToken)
	{
		specification.Take = 1;
		specification.Skip = null;

		var versions = await repository.GetVersionsAsync(specification, includes, cancellationToken);

		return versions.Any() ? versions.First() : null;
	}
}
