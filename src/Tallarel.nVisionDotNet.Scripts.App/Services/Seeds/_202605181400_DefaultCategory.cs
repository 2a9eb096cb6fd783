/*
 * Seeder that calls the category repository for the hidden one-time-scripts category and the
 * default category, discards both results, and reports itself finished so it runs once.
 */
using Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;

namespace Tallarel.nVisionDotNet.Scripts.App.Services.Seeds;

public class _202605181400_DefaultCategory : ISeeder
{
    private readonly IScriptCategoryRepository _scriptCategoryRepository;

    public _202605181400_DefaultCategory(IScriptCategoryRepository scriptCategoryRepository)
    {
        _scriptCategoryRepository = scriptCategoryRepository;
    }

    public string SeedId => "_202605181400_DefaultCategory";

    public async Task<bool> SeedAsync(DateTime seedDate, CancellationToken cancellationToken = default)
    {
        // Its SeedId sorts before both predefined-script seeders, so these categories are
        // requested before any script falls back to the default category.
        await _scriptCategoryRepository.GetOneTimeScriptsHiddenCategoryAsync(cancellationToken);
        await _scriptCategoryRepository.GetDefaultCategoryAsync(cancellationToken);

        return true;
    }
}
