/*
 * Turns on the predefined report templates and template spaces that the modules configured in the
 * host settings allow. Report templates are handled first, then spaces. Each step runs its own
 * bulk update straight in the database. Each step catches and logs its own exceptions, so a
 * failure in one does not stop the other, and ActivateAsync never sees the error. Rows are only
 * ever switched to active here, never deactivated.
 */
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;

public sealed class ReportTemplateActivationService(INVisionDbContext dbContext, ILogger<ReportTemplateActivationService> logger, IOptions<HostSettings> hostSettings) : IReportTemplateActivationService
{
    private readonly INVisionDbContext _dbContext = dbContext;
    private readonly ILogger<ReportTemplateActivationService> _logger = logger;
    private readonly IOptions<HostSettings> _hostSettings = hostSettings;

    public async Task ActivateAsync(CancellationToken cancellationToken = default)
    {
        // The two steps share no state, and each swallows its own errors. The space step therefore
        // runs even when the template step fails.
        await ActivateReportTemplatesAsync(cancellationToken);

        await ActivateReportTemplateSpacesAsync(cancellationToken);
    }

    private async Task ActivateReportTemplatesAsync(CancellationToken cancellationToken)
    {
        try
        {
            // Settings are read on each call, so a changed options value is picked up the next
            // time this runs.
            NVisionModules modules = _hostSettings.Value.NVisionModules;

            // A template with no Module is always included. A template with a Module is included
            // only when HasAnyFlag matches it against the configured modules.
            List<string> urlsToActivate = PredefinedReportTemplate.All
                .Where(x => !x.Module.HasValue || modules.HasAnyFlag(x.Module.Value))
                .Select(x => x.Url)
                .ToList();

            // ExecuteUpdateAsync sends a single UPDATE to the database, bypassing the change
            // tracker, so no SaveChanges is needed. Rows that are already active are excluded, so
            // the count covers only newly activated rows.
            int activatedCount = await _dbContext.ReportTemplates
                .Where(x => urlsToActivate.Contains(x.Url) && !x.IsActive)
                .ExecuteUpdateAsync(s => s.SetProperty(x => x.IsActive, true), cancellationToken);

            if (activatedCount > 0)
            {
                _logger.LogInformation("Activated {Count} predefined report templates based on the current license.", activatedCount);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex,
                "An exception occurred while activating predefined report templates based on the current license.");
        }
    }

    private async Task ActivateReportTemplateSpacesAsync(CancellationToken cancellationToken)
    {
        try
        {
            NVisionModules modules = _hostSettings.Value.NVisionModules;

            // Space codes are taken from each allowed template's folder's space. Distinct
            // collapses the many templates that share one space into a single code.
            List<string> codesToActivate = PredefinedReportTemplate.All
                .Where(x => !x.Module.HasValue || modules.HasAnyFlag(x.Module.Value))
                .Select(x => x.Folder.Space.Code)
                .Distinct()
                .ToList();

            // Spaces with a null Code are skipped, so spaces that are not predefined are never
            // touched.
            int activatedCount = await _dbContext.ReportTemplateSpaces
                .Where(x => x.Code != null && codesToActivate.Contains(x.Code) && !x.IsActive)
                .ExecuteUpdateAsync(s => s.SetProperty(x => x.IsActive, true), cancellationToken);

            if (activatedCount > 0)
            {
                _logger.LogInformation("Activated {Count} predefined report template spaces based on the current license.", activatedCount);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex,
                "An exception occurred while activating predefined report template spaces based on the current license.");
        }
    }
}
