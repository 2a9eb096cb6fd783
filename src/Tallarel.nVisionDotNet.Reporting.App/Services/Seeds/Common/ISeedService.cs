/*
 * A single entry point that runs seeding asynchronously, with an optional cancellation token.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common
{
    public interface ISeedService
    {
        Task SeedAsync(CancellationToken cancellationToken = default);
    }
}
