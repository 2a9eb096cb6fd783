/*
 * Seed step that looks up the predefined report template definition for its own SeedId, passes it
 * to the report template seed service, and then reports success so that SeedService records it.
 */
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Seeds;

public class _202510061200_PredefinedReportTemplate : ISeeder
{
    public SeedId SeedId => SeedId._202510061200_PredefinedReportTemplate;

    private readonly IReportTemplateSeedService _reportTemplateSeedService;

    public _202510061200_PredefinedReportTemplate(
        IReportTemplateSeedService reportTemplateSeedService
    )
    {
        _reportTemplateSeedService = reportTemplateSeedService;
    }

    public async Task<bool> SeedAsync(CancellationToken cancellationToken = default)
    {
        var seedTemplate = PredefinedReportTemplateSeed.GetBySeedId(SeedId);
        await _reportTemplateSeedService.SeedAsync(seedTemplate, cancellationToken);
        // Success is unconditional; any failure comes out as an exception, which SeedService logs
        // without recording the step, so the step runs again next time.
        return true;
    }
}
