using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.Services;

/// <summary>
/// Background module initializer that runs <see cref="ISeedService.SeedAsync"/> at host startup.
/// </summary>
public sealed class ScriptSeedInitializer(ISeedService seedService) : IBackgroundModuleInitializer
{
    private readonly ISeedService _seedService = seedService;

    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        // Seeding runs as a background initializer, so the host does not wait on it before
        // serving.
        await _seedService.SeedAsync(cancellationToken);
    }
}
