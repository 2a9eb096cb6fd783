/*
 * Runs every registered seeder in SeedId order and records each finished one in SeedsHistory, so
 * later runs skip it. A seeder counts as finished only when SeedAsync returns true; otherwise it
 * runs again on every call. Each seeder has its own try block, so one failure is logged and the
 * rest still run.
 */
using Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common;

internal class SeedService : ISeedService
{
    private readonly IScriptDbContext _dbContext;
    private readonly ILogger<SeedService> _logger;
    private readonly IEnumerable<ISeeder> _seeders;

    public SeedService(IScriptDbContext dbContext,
        ILogger<SeedService> logger,
        IEnumerable<ISeeder> seeders)
    {
        _dbContext = dbContext;
        _logger = logger;
        _seeders = seeders;
    }

    public async Task SeedAsync(CancellationToken cancellationToken = default)
    {
        // The sort makes id order the run order. "_202605181459_PredefinedScript" runs before
        // "_202605181459_PredefinedScript_Publisher" because it is a prefix of it.
        List<ISeeder> seeders = _seeders.OrderBy(x => x.SeedId).ToList();

        foreach (ISeeder seeder in seeders)
        {
            string seedId = seeder.SeedId;

            try
            {
                // has this seed been done?
                if (await _dbContext.SeedsHistory.AnyAsync(x => x.SeedId == seedId, cancellationToken))
                {
                    continue;
                }

                // do the seed
                SeedsHistory seedsHistory = new(seedId);
                // The seeder receives the same timestamp that the history row stores.
                if (await seeder.SeedAsync(seedsHistory.SeedDate, cancellationToken))
                {
                    await _dbContext.SeedsHistory.AddAsync(seedsHistory, cancellationToken);
                }
                // This save runs whether or not the history row was added, so changes tracked by
                // this context are saved even when the seeder is not finished.
                await _dbContext.SaveChangesAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An exception occurred while seeding data {SeedId}.", seedId);
            }
        }
    }
}
