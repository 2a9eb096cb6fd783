/*
 * Declares three operations over a predefined script seed and a seed date: seeding draft versions,
 * publishing them and deleting them. Each takes an optional cancellation token.
 */
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts.Models;

namespace Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;

public interface IPredefinedScriptSeedService
{
    Task SeedDraftVersionsAsync(PredefinedScriptSeed seed,
        DateTime seedDate, CancellationToken cancellationToken = default);

    Task PublishSeededVersionsAsync(PredefinedScriptSeed seed,
        DateTime seedDate, CancellationToken cancellationToken = default);

    Task DeleteSeededVersionsAsync(PredefinedScriptSeed seed,
        DateTime seedDate, CancellationToken cancellationToken = default);
}
