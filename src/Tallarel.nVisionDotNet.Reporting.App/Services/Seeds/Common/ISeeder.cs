/*
 * A seeding step identified by SeedId; implementations are registered automatically by an assembly
 * scan.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common
{
    public interface ISeeder
    {
        SeedId SeedId { get; }

        Task<bool> SeedAsync(CancellationToken cancellationToken = default);
    }
}
