/*
 * Declares a single seeding entry point with an optional cancellation token.
 */
namespace Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common;

public interface ISeedService
{
    Task SeedAsync(CancellationToken cancellationToken = default);
}
