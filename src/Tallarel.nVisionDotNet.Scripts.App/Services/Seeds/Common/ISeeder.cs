/*
 * A seeder carries an identifier and seeds for a given date, reporting the outcome as a bool.
 */
namespace Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common;

public interface ISeeder
{
    string SeedId { get; }
    Task<bool> SeedAsync(DateTime seedDate, CancellationToken cancellationToken = default);
}
