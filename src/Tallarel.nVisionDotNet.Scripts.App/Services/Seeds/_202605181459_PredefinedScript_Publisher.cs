/*
 * Second step for the same seed: it publishes Draft entries, then deletes entries flagged Deleted.
 * It sorts after _202605181459_PredefinedScript, so within one run the drafts are created and
 * saved before publishing starts.
 */
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts.Models;
using Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common;

namespace Tallarel.nVisionDotNet.Scripts.App.Services.Seeds;

public class _202605181459_PredefinedScript_Publisher : ISeeder
{
    private readonly IPredefinedScriptSeedService _predefinedScriptSeedService;

    public _202605181459_PredefinedScript_Publisher(IPredefinedScriptSeedService predefinedScriptSeedService)
    {
        _predefinedScriptSeedService = predefinedScriptSeedService;
    }

    public string SeedId => "_202605181459_PredefinedScript_Publisher";

    public async Task<bool> SeedAsync(DateTime seedDate, CancellationToken cancellationToken = default)
    {
        // Reading through _202605181459_PredefinedScript's type makes both seeders work from the
        // same seed resource.
        PredefinedScriptSeed seed = await ResourceReader.ReadAndDeserializeAsync<PredefinedScriptSeed>(typeof(_202605181459_PredefinedScript));
        await _predefinedScriptSeedService.PublishSeededVersionsAsync(seed, seedDate, cancellationToken);
        await _predefinedScriptSeedService.DeleteSeededVersionsAsync(seed, seedDate, cancellationToken);
        
        // Returning the same Closed flag keeps this seeder running again for exactly as long as
        // the drafting seeder.
        return seed.Closed;
    }
}
