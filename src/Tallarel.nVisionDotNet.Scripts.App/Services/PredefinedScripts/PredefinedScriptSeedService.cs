/*
 * Applies a predefined script seed to the script store in three separate passes: creating or
 * updating draft versions, publishing Draft entries, and deleting entries flagged Deleted. Each
 * pass walks seed.Scripts with its own filter, finds scripts through the script repository and
 * changes them through Script domain methods, stamping each change with the caller's seedDate.
 * Names, descriptions, category names and content come from the predefined script service. None of
 * the passes saves, so persisting the changes is left to the caller.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;

public class PredefinedScriptSeedService : IPredefinedScriptSeedService
{
    private IPredefinedScriptService _predefinedScriptService;
    private IScriptRepository _scriptRepository;
    private IScriptCategoryRepository _scriptCategoryRepository;

    public PredefinedScriptSeedService(
        IPredefinedScriptService predefinedScriptService, IScriptRepository scriptRepository,
        IScriptCategoryRepository scriptCategoryRepository)
    {
        _predefinedScriptService = predefinedScriptService;
        _scriptRepository = scriptRepository;
        _scriptCategoryRepository = scriptCategoryRepository;
    }

    public async Task SeedDraftVersionsAsync(PredefinedScriptSeed seed, DateTime seedDate,
        CancellationToken cancellationToken)
    {
        // Loaded on first need and reused for the rest of the call, so the repository's default
        // category is fetched at most once, however many scripts fall back to it.
        ScriptCategory? defaultScriptCategory = null;
        // Keyed by the localized category name, not the seed's key, so two keys that localize to
        // the same text share one category. Example: three new scripts in category "X" lead to a
        // single GetOrCreateCategoryAsync call.
        Dictionary<string, ScriptCategory> categoryCache = [];

        foreach (PredefinedScriptSeedScriptModel scriptSeed in seed.Scripts
                     .Where(s => s.Status != ScriptVersionStatus.Published && !s.Deleted))
        {
            string name = _predefinedScriptService.GetScriptName(scriptSeed.BuiltInGuid, scriptSeed.Version);
            string? description = _predefinedScriptService.GetScriptDescription(scriptSeed.BuiltInGuid, scriptSeed.Version);
            // Every source loads its resource file; the source and author are passed along for
            // the content lookup.
            string content = await _predefinedScriptService.GetScriptContentAsync(scriptSeed.BuiltInGuid, scriptSeed.Version, scriptSeed.Source, scriptSeed.Author);

            (Script? script, ScriptVersion? draftVersion) = await _scriptRepository
                .GetByIdEvenIfDeletedAsync(scriptSeed.BuiltInGuid, scriptSeed.Version, cancellationToken);

            // The lookup includes deleted scripts, so an entry whose script was deleted earlier
            // takes the update branch instead of adding a second script with the same BuiltInGuid.
            if (script == null)
            {
                // An empty seed category means the localized default category name. Otherwise the
                // seed value is used as a localization key.
                string? categoryName = string.IsNullOrEmpty(scriptSeed.Category)
                    ? _predefinedScriptService.GetDefaultCategoryName()
                    : _predefinedScriptService.GetScriptCategory(scriptSeed.Category);

                ScriptCategory category;
                // If localization gives an empty name, the repository's default category is used
                // instead of a category with no name.
                if (string.IsNullOrEmpty(categoryName))
                {
                    category = defaultScriptCategory ??= await _scriptCategoryRepository.GetDefaultCategoryAsync(cancellationToken);
                }
                else
                {
                    if (!categoryCache.TryGetValue(categoryName, out ScriptCategory? cachedCategory))
                    {
                        cachedCategory = await _scriptCategoryRepository.GetOrCreateCategoryAsync(categoryName, cancellationToken);
                        categoryCache[categoryName] = cachedCategory;
                    }
                    category = cachedCategory;
                }

                // Only the script from the tuple that CreateBuiltin returns is kept, and a missing
                // description becomes an empty string.
                Script scriptToAdd = Script.CreateBuiltin(
                    scriptSeed.BuiltInGuid,
                    category,
                    name,
                    content,
                    description ?? string.Empty,
                    scriptSeed.Author,
                    scriptSeed.Source,
                    scriptSeed.Version,
                    seedDate).script;

                await _scriptRepository.AddAsync(scriptToAdd, cancellationToken);
            }
            else
            {
                // Name, description and content are overwritten with freshly localized values each
                // time this method runs for the entry.
                script.UpdateBuiltin(draftVersion!, name, description ?? string.Empty, content, 
                    scriptSeed.Version, scriptSeed.Author, seedDate);
            }
        }
    }

    public async Task PublishSeededVersionsAsync(PredefinedScriptSeed seed, DateTime seedDate, CancellationToken cancellationToken)
    {
        foreach (PredefinedScriptSeedScriptModel scriptSeed in seed.Scripts
                     .Where(s => s.Status == ScriptVersionStatus.Draft))
        {
            Script script = await _scriptRepository.GetByIdAsync(scriptSeed.BuiltInGuid,
                [new IncludeSingle<Script, ScriptVersion>(e => e.PublishedVersion)], cancellationToken);

            // A missing script or version throws and skips the remaining entries. Under
            // SeedService the exception is logged and no history row is written, so this pass is
            // tried again on the next run.
            if (script == null)
            {
                throw new InvalidOperationException($"Script with id {scriptSeed.BuiltInGuid} not found while trying to publish predefined script seed.");
            }

            ScriptVersion? version = await _scriptRepository.GetVersionAsync(scriptSeed.BuiltInGuid, scriptSeed.Version, cancellationToken);
            if (version == null)
            {
                throw new InvalidOperationException($"Draft version {scriptSeed.Version} of script with id {scriptSeed.BuiltInGuid} not found while trying to publish predefined script seed.");
            }

            script.PublishBuiltinVersion(version, seedDate);
        }
    }

    public async Task DeleteSeededVersionsAsync(PredefinedScriptSeed seed, DateTime seedDate, CancellationToken cancellationToken)
    {
        foreach (PredefinedScriptSeedScriptModel scriptSeed in seed.Scripts
                     .Where(s => s.Deleted))
        {
            // A Deleted entry whose script the lookup does not return is skipped without error.
            Script? scriptToDelete = await _scriptRepository.GetByIdAsync(scriptSeed.BuiltInGuid, cancellationToken);
            scriptToDelete?.DeleteBuiltIn(seedDate);
        }
    }
}
