/*
 * Seed step that calls CleanUpEventLogForPredefinedTemplatesAsync on the report template seed
 * service and then reports success so that SeedService records it. Its id sorts after
 * _202608051200 and before _202611131500, so it runs between those two template seeds.
 */
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Seeds;

public class _202610231200_CleanUpPredefinedReportTemplateEventLog : ISeeder
{
    public SeedId SeedId => SeedId._202610231200_CleanUpPredefinedReportTemplateEventLog;

    private readonly IReportTemplateSeedService _reportTemplateSeedService;

    public _202610231200_CleanUpPredefinedReportTemplateEventLog(
        IReportTemplateSeedService reportTemplateSeedService
    )
    {
        _reportTemplateSeedService = reportTemplateSeedService;
    }

    public async Task<bool> SeedAsync(CancellationToken cancellationToken = default)
    {
        await _reportTemplateSeedService.CleanUpEventLogForPredefinedTemplatesAsync(
            cancellationToken
        );
        return true;
    }
}
