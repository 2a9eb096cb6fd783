/*
 * Runs each registered seeder at most once per database. Seeders are sorted by their SeedId
 * string, a seeder is skipped if SeedsHistory already holds its id, and a history row is saved
 * only when the seeder returns true. A failure is logged for that seeder alone and the loop goes
 * on, so a failed step is tried again on the next call.
 */
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;

internal sealed class SeedService(
    INVisionDbContext dbContext,
    ILogger<SeedService> logger,
    IEnumerable<ISeeder> seeders
) : ISeedService
{
    private readonly INVisionDbContext _dbContext = dbContext;
    private readonly ILogger<SeedService> _logger = logger;
    private readonly IEnumerable<ISeeder> _seeders = seeders;

    public async Task SeedAsync(CancellationToken cancellationToken = default)
    {
        // Sorting by the id string runs the digit-prefixed ids oldest first, e.g. _202510061200
        // before _202608051200, whatever order the seeders were registered in.
        var orderedSeeders = _seeders.OrderBy(x => x.SeedId.Id).ToList();
        foreach (var seeder in orderedSeeders)
        {
            var seedId = seeder.SeedId;
            try
            {
                var exist = await _dbContext.SeedsHistory.AnyAsync(
                    x => x.SeedId == seedId.Id,
                    cancellationToken
                );
                if (exist)
                {
                    continue;
                }

                var successful = await seeder.SeedAsync(cancellationToken);
                if (successful)
                {
                    await _dbContext.SeedsHistory.AddAsync(
                        new SeedsHistory(seedId),
                        cancellationToken
                    );
                    await _dbContext.SaveChangesAsync(cancellationToken);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An exception occurred while seeding data {SeedId}.", seedId.Id);
            }
        }
    }
}
