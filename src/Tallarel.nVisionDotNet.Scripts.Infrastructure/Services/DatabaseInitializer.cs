/*
 * Brings the scripts database schema up to date at startup by running the shared
 * EnsureHistoryTableAndMigrateAsync extension on the injected ScriptDbContext. That context
 * carries the migrations assembly and history table configured at registration.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.Services;

public class DatabaseInitializer(ScriptDbContext dbContext) : IModuleInitializer
{
    private readonly ScriptDbContext _dbContext = dbContext;

    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        await _dbContext.Database.EnsureHistoryTableAndMigrateAsync(cancellationToken);
    }
}
