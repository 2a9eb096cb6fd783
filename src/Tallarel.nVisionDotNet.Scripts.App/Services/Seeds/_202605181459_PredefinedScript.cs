/*
 * Seeder that reads the embedded predefined script seed associated with this type and creates or
 * updates draft versions from it.
 */
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts.Models;
using Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common;

namespace Tallarel.nVisionDotNet.Scripts.App.Services.Seeds;

public class _202605181459_PredefinedScript : ISeeder
{
    private readonly IPredefinedScriptSeedService _predefinedScriptSeedService;

    public _202605181459_PredefinedScript(IPredefinedScriptSeedService predefinedScriptSeedService)
    {
        _predefinedScriptSeedService = predefinedScriptSeedService;
    }

    public string SeedId => "_202605181459_PredefinedScript";

    public async Task<bool> SeedAsync(DateTime seedDate, CancellationToken cancellationToken = default)
    {
        PredefinedScriptSeed seed = await ResourceReader.ReadAndDeserializeAsync<PredefinedScriptSeed>(typeof(_202605181459_PredefinedScript));
        await _predefinedScriptSeedService.SeedDraftVersionsAsync(seed, seedDate, cancellationToken);

        // While the seed is not Closed, SeedService writes no history row, so the drafts are
        // applied again with a new seedDate on every run.
        return seed.Closed;
    }
}
