/*
 * Module startup step that brings the fixed asset database up to date. It calls the shared
 * EnsureHistoryTableAndMigrateAsync extension on the injected context's database, passing the
 * startup cancellation token.
 */
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.Services
{
    public class DatabaseInitializer(FixedAssetDbContext dbContext) : IModuleInitializer
    {
        private FixedAssetDbContext _dbContext = dbContext;

        public async Task InitializeAsync(CancellationToken cancellationToken)
        {
            await _dbContext.Database.EnsureHistoryTableAndMigrateAsync(cancellationToken);
        }
    }
}
