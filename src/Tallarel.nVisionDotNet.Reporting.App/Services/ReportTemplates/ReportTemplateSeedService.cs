/*
 * Seeds predefined report templates into the database and tidies the folders and spaces around
 * them. SeedAsync resolves the seed's urls to predefined definitions and loads every stored
 * template with those urls, including soft-deleted ones and their versions. Each definition is
 * then created, restored, or split into a renamed custom copy plus a fresh predefined template,
 * with a save after each one. The same loaded list then drives the legacy licence cleanup.
 * Orphaned predefined folders and spaces are removed next, and spaces left with no predefined
 * report are demoted; each of these steps logs its own exceptions instead of throwing.
 */
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.CommonRules;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;

/// <summary>
/// Every save goes through the unit of work registered under the "Reporting" key, while queries and
/// tracked changes go through the injected context.
/// </summary>
public sealed class ReportTemplateSeedService(
    INVisionDbContext dbContext,
    ILogger<ReportTemplateSeedService> logger,
    IPredefinedReportTemplateService predefinedReportTemplateService,
    IPredefinedReportTemplateFolderService predefinedReportTemplateFolderService,
    [FromKeyedServices("Reporting")]
    IUnitOfWork unitOfWork,
    IOptions<HostSettings> hostSettings) : IReportTemplateSeedService
{
    private readonly INVisionDbContext _dbContext = dbContext;
    private readonly ILogger<ReportTemplateSeedService> _logger = logger;
    private readonly IPredefinedReportTemplateService _predefinedReportTemplateService = predefinedReportTemplateService;
    private readonly IPredefinedReportTemplateFolderService _predefinedReportTemplateFolderService = predefinedReportTemplateFolderService;
    private readonly IUnitOfWork _unitOfWork = unitOfWork;
    private readonly HostSettings _hostSettings = hostSettings.Value;
    /// <summary>
    /// Resolved once per instance and reused by ResolveNameCollision for every custom copy made
    /// during a run.
    /// </summary>
    private readonly string _customCopySuffix = predefinedReportTemplateService.GetLocalizedCustomCopySuffix();

    #region ReportTemplateSeedService Methods + Functions

    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task SeedAsync(PredefinedReportTemplateSeed seed, CancellationToken cancellationToken = default)
    {
        var predefinedReportTemplates = PredefinedReportTemplate.GetByUrls(seed.Urls).ToList();
        var urls = predefinedReportTemplates.Select(x => x.Url).Distinct();

        // Global query filters are ignored so the list can also hold soft-deleted templates, which
        // are restored rather than duplicated.
        var reportTemplates = await _dbContext.ReportTemplates
            .IgnoreQueryFilters()
            .Include(x => x.Versions)
            .Where(x => urls.Contains(x.Url))
            .ToListAsync(cancellationToken);

        // Versions were included above because a restore sets the new version number to the
        // current count plus one.
        await SeedOrRestoreTemplatesAsync(predefinedReportTemplates, reportTemplates, cancellationToken);

        // Note: Run after the seed loop to take advantage of the already loaded reportTemplates — avoids a second database round-trip.
        await CleanUpLegacyUnlicensedTemplatesAsync(reportTemplates, cancellationToken);
        // Runs after seeding, so folders that just received a created or restored template count
        // as in use and are kept.
        await CleanUpOrphanedPredefinedFoldersAsync(cancellationToken);
        // Runs last, so it sees the folder and space removals already saved by the previous step.
        await DemoteEmptiedPredefinedSpacesAsync(cancellationToken);
    }

    private async Task SeedOrRestoreTemplatesAsync(
        List<PredefinedReportTemplate> predefinedReportTemplates,
        List<ReportTemplate> reportTemplates,
        CancellationToken cancellationToken)
    {
        foreach (var predefinedTemplate in predefinedReportTemplates)
        {
            // Each template is isolated, so one failing definition is logged and the loop carries
            // on with the next.
            try
            {
                // Every path inside saves on its own, so templates that succeed before a failure
                // stay persisted.
                await SeedSingleReportTemplateAsync(reportTemplates, predefinedTemplate, cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An exception occurred while seeding predefined report template with url {Url}", predefinedTemplate.Url);
                // The failed template's changes are dropped, so the later saves of this run do not
                // retry them.
                foreach (var entry in _dbContext.ChangeTracker.Entries().Where(x => x.State != EntityState.Unchanged).ToList())
                    entry.State = EntityState.Detached;
            }
        }
    }

    private async Task SeedSingleReportTemplateAsync(
        List<ReportTemplate> reportTemplatesInDatabase,
        PredefinedReportTemplate predefinedTemplate,
        CancellationToken cancellationToken)
    {
        // The localized name is also passed into the layout data, so the stored layout and the
        // template name agree.
        var name = _predefinedReportTemplateService.GetLocalizedReportName(predefinedTemplate);
        var description = _predefinedReportTemplateService.GetLocalizedReportDescription(predefinedTemplate);

        var layoutData = PredefinedReportTemplateService.GetPredefinedXmlLayoutData(predefinedTemplate.Url, name).ToBytes();
        // The canonical folder comes back already added to the context, so the save below writes
        // it together with the template.
        var canonicalFolder = await _predefinedReportTemplateFolderService.GetOrCreateAndAddFolderAsync(predefinedTemplate.Folder, cancellationToken);
        // One url can have several rows, such as an earlier demoted custom copy next to the
        // current predefined one; sorting by IsPredefined descending picks the predefined row
        // whenever one exists.
        var reportTemplateInDatabase = reportTemplatesInDatabase.Where(x => x.Url == predefinedTemplate.Url).OrderByDescending(x => x.IsPredefined).FirstOrDefault();
        var predefinedSpaceType = predefinedTemplate.Folder.Space.ToEnum();

        // Nothing stored for this url yet, so a new predefined template is created straight in the
        // canonical folder.
        if (reportTemplateInDatabase == null)
        {
            var reportTemplate = ReportTemplate.CreatePredefined(predefinedTemplate.Url,
                name,
                layoutData,
                canonicalFolder.Id,
                description,
                predefinedSpaceType);

            await _dbContext.ReportTemplates.AddAsync(reportTemplate, cancellationToken);
            await _unitOfWork.SaveChangesAsync(cancellationToken);
            return;
        }

        // Only a template still marked predefined can count as unmodified. A demoted one is found
        // only when no predefined template has the url; it keeps its state and gets a fresh
        // built-in copy.
        var folderIsUnmodified = reportTemplateInDatabase.IsPredefined && await IsFolderUnmodifiedAsync(reportTemplateInDatabase, canonicalFolder, predefinedTemplate, cancellationToken);

        // A soft-deleted template is brought back even if the user had moved it. With 3 stored
        // versions, the restore writes version 4 and moves the template into the canonical folder.
        if (reportTemplateInDatabase.SoftDeleted || folderIsUnmodified)
        {
            reportTemplateInDatabase.RestorePredefined(name,
                description,
                layoutData,
                reportTemplateInDatabase.Versions.Count + 1,
                predefinedSpaceType,
                canonicalFolder);

            await _unitOfWork.SaveChangesAsync(cancellationToken);
            return;
        }

        // The stored template was moved by the user, so it becomes a custom template. If its name
        // still equals the canonical name, it is renamed so the new predefined template can take
        // that name.
        reportTemplateInDatabase.MarkAsNotPredefined();
        ResolveNameCollision(reportTemplateInDatabase, name, _customCopySuffix, reportTemplatesInDatabase);
        await _unitOfWork.SaveChangesAsync(cancellationToken);

        // The replacement is a new row with the same url. On later runs the ordering above will
        // prefer it over the demoted copy.
        var newReportTemplate = ReportTemplate.CreatePredefined(predefinedTemplate.Url,
            name,
            layoutData,
            canonicalFolder.Id,
            description,
            predefinedSpaceType);

        await _dbContext.ReportTemplates.AddAsync(newReportTemplate, cancellationToken);
        await _unitOfWork.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// A template counts as unmodified when it sits in the canonical folder, or in a stored folder
    /// whose Code matches one of the definition's previous folder codes. Folders with a null Code
    /// never match.
    /// </summary>
    private async Task<bool> IsFolderUnmodifiedAsync(
        ReportTemplate reportTemplateInDatabase,
        Domain.ReportTemplateFolders.ReportTemplateFolder canonicalFolder,
        PredefinedReportTemplate predefinedTemplate,
        CancellationToken cancellationToken)
    {
        // Note: The redefinition of folder has been also considered as change of the template, this is why a custom copy is created.
        if (reportTemplateInDatabase.FolderId == canonicalFolder.Id) return true;
        // Without a list of previous folders, any folder other than the canonical one counts as a
        // user move.
        if (predefinedTemplate.PreviousFolders == null) return false;

        var previousCodes = predefinedTemplate.PreviousFolders.Select(x => x.Code).ToList();

        return await _dbContext.ReportTemplateFolders
            .AnyAsync(x => x.Id == reportTemplateInDatabase.FolderId && (x.Code != null) && previousCodes.Contains(x.Code), cancellationToken);
    }

    /// <summary>
    /// Deletes the creation and deletion event log entries of templates that are currently
    /// predefined. The id query stays unexecuted, so it becomes a sub-select of a single DELETE
    /// statement. ExecuteDeleteAsync runs at once and bypasses the change tracker, so no save is
    /// needed. Errors are logged, not rethrown.
    /// </summary>
    public async Task CleanUpEventLogForPredefinedTemplatesAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            var predefinedTemplateIds = _dbContext.ReportTemplates
                .Where(x => x.IsPredefined)
                .Select(x => x.Id);

            var deletedCount = await _dbContext.EventLogs
                .Where(x => x.EntityType == Domain.EventLogs.EntityType.ReportTemplate
                            && (x.Name == Domain.EventLogs.EventName.ReportTemplateCreated || x.Name == Domain.EventLogs.EventName.ReportTemplateDeleted)
                            && predefinedTemplateIds.Contains(x.EntityId))
                .ExecuteDeleteAsync(cancellationToken);

            if (deletedCount > 0)
            {
                _logger.LogInformation("Removed {Count} event log entries referring to predefined report templates", deletedCount);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An exception occurred while cleaning up event log entries for predefined report templates");
        }
    }

    /// <summary>
    /// Soft-deletes legacy predefined report templates (those without a predefined space type) that the host's modules give no access to.
    /// Evaluates the supplied pre-loaded entity list in memory. User-modified or user-deleted (SoftDeleted) entities are left untouched.
    /// </summary>
    private async Task CleanUpLegacyUnlicensedTemplatesAsync(IReadOnlyCollection<ReportTemplate> allReportTemplates, CancellationToken cancellationToken)
    {
        try
        {
            // Only active predefined templates without a space type count as legacy. Templates
            // that are soft-deleted or already demoted are skipped.
            foreach (var reportTemplate in allReportTemplates.Where(x => x is { SoftDeleted: false, IsPredefined: true, PredefinedSpaceType: null }))
            {
                if (PredefinedReportTemplate.HasAccess(_hostSettings.NVisionModules, reportTemplate.Url)) continue;
                // The change is only tracked here. The single save below writes all of these soft
                // deletes at once.
                reportTemplate.SoftDeleteUnlicensedLegacy();
            }

            await _unitOfWork.SaveChangesAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An exception occurred while cleaning up legacy unlicensed predefined report templates");
        }
    }

    /// <summary>
    /// Removes predefined folders that no non-deleted template uses, then removes any space left
    /// without a folder. The removals are saved together, and exceptions are logged.
    /// </summary>
    private async Task CleanUpOrphanedPredefinedFoldersAsync(CancellationToken cancellationToken)
    {
        try
        {
            var predefinedFolders = await _dbContext.ReportTemplateFolders
                .Where(x => x.IsPredefined)
                .ToListAsync(cancellationToken);

            if (predefinedFolders.Count == 0)
            {
                return;
            }

            var folderIds = predefinedFolders.Select(x => x.Id).ToList();

            // Soft-deleted templates do not keep a folder in use, so a folder holding only deleted
            // templates is treated as orphaned.
            var foldersInUse = await _dbContext.ReportTemplates
                .Where(x => !x.SoftDeleted && folderIds.Contains(x.FolderId))
                .Select(x => x.FolderId)
                .Distinct()
                .ToListAsync(cancellationToken);

            var orphanedFolders = predefinedFolders.Where(x => !foldersInUse.Contains(x.Id)).ToList();

            if (orphanedFolders.Count == 0)
            {
                return;
            }

            var orphanedFolderIds = orphanedFolders.Select(x => x.Id).ToHashSet();
            _dbContext.ReportTemplateFolders.RemoveRange(orphanedFolders);

            // Note: Remove spaces that are now left without any folders.
            var affectedSpaceIds = orphanedFolders.Select(x => x.SpaceId).Distinct();

            foreach (var spaceId in affectedSpaceIds)
            {
                // The database still holds the folders removed above, because nothing has been
                // saved yet. Excluding their ids leaves only the folders that will survive.
                var spaceHasNonOrphanedFolders = await _dbContext.ReportTemplateFolders
                    .AnyAsync(x => x.SpaceId == spaceId && !orphanedFolderIds.Contains(x.Id), cancellationToken);

                if (spaceHasNonOrphanedFolders) continue;

                // FindAsync checks the tracked entities before querying, and a missing space is
                // skipped.
                var orphanedSpace = await _dbContext.ReportTemplateSpaces.FindAsync([spaceId], cancellationToken);

                if (orphanedSpace != null)
                {
                    _dbContext.ReportTemplateSpaces.Remove(orphanedSpace);
                }
            }

            // Folder and space removals are written in one save. If the save fails, the exception
            // is logged and neither removal is persisted.
            await _unitOfWork.SaveChangesAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An exception occurred while cleaning up orphaned predefined report template folders");
        }
    }

    /// <summary>
    /// Demotes predefined report template spaces that are left without any predefined report.
    /// Such spaces arise when every predefined report within a Space is deleted/modified/superseded.
    /// Predefined folders below those spaces are demoted too.
    /// </summary>
    private async Task DemoteEmptiedPredefinedSpacesAsync(CancellationToken cancellationToken)
    {
        try
        {
            var predefinedSpaces = await _dbContext.ReportTemplateSpaces
                .Where(x => x.IsPredefined && !x.SoftDeleted)
                .ToListAsync(cancellationToken);

            if (predefinedSpaces.Count == 0)
            {
                return;
            }

            var spaceIds = predefinedSpaces.Select(x => x.Id).ToList();

            // Note: Only non-deleted predefined reports keep a space in use.
            var spaceIdsInUse = await _dbContext.ReportTemplates
                .Where(x => !x.SoftDeleted && x.IsPredefined && spaceIds.Contains(x.Folder.SpaceId))
                .Select(x => x.Folder.SpaceId)
                .Distinct()
                .ToListAsync(cancellationToken);

            var spacesToDemote = predefinedSpaces.Where(x => !spaceIdsInUse.Contains(x.Id)).ToList();

            if (spacesToDemote.Count == 0)
            {
                return;
            }

            var spaceIdsToDemote = spacesToDemote.Select(x => x.Id).ToHashSet();

            // Only folders still marked predefined under the demoted spaces are loaded, so folders
            // that are already custom stay as they are.
            var foldersToDemote = await _dbContext.ReportTemplateFolders
                .Where(x => x.IsPredefined && spaceIdsToDemote.Contains(x.SpaceId))
                .ToListAsync(cancellationToken);

            foreach (var folder in foldersToDemote)
            {
                folder.MarkAsNotPredefined();
            }

            foreach (var space in spacesToDemote)
            {
                space.MarkAsNotPredefined();
            }

            // Folder and space demotions are saved together. The log line below runs only after a
            // successful save.
            await _unitOfWork.SaveChangesAsync(cancellationToken);

            _logger.LogInformation("Demoted {SpaceCount} predefined report template space(s) and {FolderCount} folder(s) left without any predefined report.", spacesToDemote.Count, foldersToDemote.Count);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An exception occurred while demoting predefined report template spaces left without predefined reports");
        }
    }

    // Finds a name that does not collide with any report inside the same folder and applies it.
    private static void ResolveNameCollision(
        ReportTemplate customReportTemplate,
        string canonicalName,
        string suffix,
        IReadOnlyCollection<ReportTemplate> allReportTemplates)
    {
        // A custom copy whose name already differs from the canonical name cannot clash with the
        // new predefined template, so it keeps its name.
        if (customReportTemplate.Name != canonicalName) return;

        var baseName = customReportTemplate.Name;
        var suffixPart = $" ({suffix}";
        // For example, a 6-character suffix reserves 11 characters. When the name plus that
        // reserve exceeds the limit, the base name is cut so that every candidate still fits.
        var charsReservedForSuffix = suffix.Length + 5; // " (", ")" and up to two digits.

        if (baseName.Length + charsReservedForSuffix > ReportTemplateRules.NameMaxLength)
        {
            baseName = baseName[..(ReportTemplateRules.NameMaxLength - charsReservedForSuffix)];
        }

        var newName = string.Empty;

        // Candidates run "Name (Suffix)", "Name (Suffix1)" and so on up to "Name (Suffix99)", with
        // no space before the number. If all of them are taken, the last one tried is applied.
        for (var number = 0; number < 100; number++)
        {
            newName = number == 0 ? $"{baseName}{suffixPart})" : $"{baseName}{suffixPart}{number})";
            // Uniqueness is checked only within the same folder, and only against the templates
            // passed in. From SeedSingleReportTemplateAsync, these are the rows loaded for the
            // seed's urls.
            if (!allReportTemplates.Any(x => x.Name == newName && x.FolderId == customReportTemplate.FolderId)) break;
        }

        customReportTemplate.Rename(newName);
    }

    #endregion
}
