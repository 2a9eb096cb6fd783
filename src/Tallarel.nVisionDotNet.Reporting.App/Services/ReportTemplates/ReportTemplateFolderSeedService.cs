/*
 * Renames existing predefined folders to their current localized names, for the folder codes
 * listed in a seed. The matching rows are loaded in one query and renamed one by one. A failure on
 * one folder is logged and does not stop the rest. All renames are then saved together through the
 * unit of work registered under the "Reporting" key.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;

public class ReportTemplateFolderSeedService(
    INVisionDbContext dbContext,
    ILogger<ReportTemplateFolderSeedService> logger,
    IPredefinedReportTemplateService predefinedReportTemplateService,
    [FromKeyedServices("Reporting")] IUnitOfWork unitOfWork) : IReportTemplateFolderSeedService
{
    private readonly INVisionDbContext _dbContext = dbContext;
    private readonly ILogger<ReportTemplateFolderSeedService> _logger = logger;
    private readonly IPredefinedReportTemplateService _predefinedReportTemplateService = predefinedReportTemplateService;
    private readonly IUnitOfWork _unitOfWork = unitOfWork;

    public async Task SeedNewNamesAsync(PredefinedReportTemplateFolderSeed seed, CancellationToken cancellationToken = default)
    {
        IReadOnlyList<PredefinedReportTemplateFolder> predefinedReportTemplateFolders = PredefinedReportTemplateFolder.GetByCodes(seed.Codes);

        // This sequence is deferred and gets translated into the database query below. Distinct
        // prevents repeated codes in the seed from repeating values in the query.
        IEnumerable<string> codes = predefinedReportTemplateFolders.Select(x => x.Code).Distinct();

        List<ReportTemplateFolder> folders = await _dbContext.ReportTemplateFolders
            .Where(x => codes.Contains(x.Code) && x.IsPredefined == true)
            .ToListAsync(cancellationToken);

        foreach (PredefinedReportTemplateFolder predefined in predefinedReportTemplateFolders)
        {
            try
            {
                // If several loaded rows share the code, only the first one is renamed.
                ReportTemplateFolder? folder = folders.FirstOrDefault(x => x.Code == predefined.Code);

                if (folder == null)
                {
                    // No predefined row exists for this code, so there is nothing to rename.
                    continue;
                }

                string name = _predefinedReportTemplateService.GetLocalizedFolderName(predefined);
                folder.Rename(name);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An exception occurred while seeding new name for predefined report template folder with code {Code}", predefined.Code);
            }
        }

        // This single save covers every successful rename. It is outside the try, so an error
        // while saving propagates to the caller.
        await _unitOfWork.SaveChangesAsync(cancellationToken);
    }
}
