/*
 * Reads scripts and their versions from ScriptDbContext on top of the generic repository. A
 * version is addressed either by script id plus version number or through a specification that
 * supplies filters, ordering and paging, optionally with include trees.
 */
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Repositories;

public sealed class ScriptRepository(IMapper mapper, ScriptDbContext dbContext) : GenericRepository<Script, Guid, ScriptDbContext>(mapper, dbContext), IScriptRepository
{
    private readonly ScriptDbContext _dbContext = dbContext;

    /// <summary>
    /// Both queries ignore the context's query filters, so deleted scripts and versions are
    /// returned too. The version is loaded in a second query. A found script with no version of
    /// that number yields (script, null), and a missing script yields (null, null) without running
    /// the second query.
    /// </summary>
    public async Task<(Script? Script, ScriptVersion? ScriptVersion)> GetByIdEvenIfDeletedAsync(Guid id, int versionNumber, CancellationToken cancellationToken)
    {
        var script = await _dbContext.Scripts.IgnoreQueryFilters()
            .Include(x => x.Category)
            .Include(x => x.PublishedVersion).ThenInclude(pv => pv.PublishedByUser)
            .FirstOrDefaultAsync(s => s.Id == id, cancellationToken);

        if (script is null)
            return (null, null);

        var version = await _dbContext.ScriptVersions.IgnoreQueryFilters()
            .FirstOrDefaultAsync(sv => sv.OwnerScriptId == id && sv.Number == versionNumber, cancellationToken);

        return (script, version);
    }

    public async Task<ScriptVersion?> GetVersionAsync(Guid scriptId, int number, CancellationToken cancellationToken)
    {
        // The key values must follow the order in which ScriptVersion's composite key is
        // configured. FindAsync returns an entity the context already tracks without querying the
        // database.
        return await _dbContext.ScriptVersions.FindAsync(new object[] { scriptId, number }, cancellationToken);
    }

    public async Task<IReadOnlyCollection<ScriptVersion>> GetVersionsAsync(
        ISpecification<ScriptVersion> specification,
        CancellationToken cancellationToken)
    {
        return await _dbContext.ScriptVersions
            .ApplyFilters(specification)
            .ApplyOrderingAndPaging(specification)
            .ToListAsync(cancellationToken);
    }

    public async Task<IReadOnlyCollection<ScriptVersion>> GetVersionsAsync(
        ISpecification<ScriptVersion> specification,
        IIncludeTreeExpression<ScriptVersion>[] includes,
        CancellationToken cancellationToken)
    {
        // Includes are attached first and filters come before ordering and paging, so a page is
        // cut from the filtered, sorted rows.
        return await _dbContext.ScriptVersions
            .ApplyInclude(includes)
            .ApplyFilters(specification)
            .ApplyOrderingAndPaging(specification)
            .ToListAsync(cancellationToken);
    }
}
