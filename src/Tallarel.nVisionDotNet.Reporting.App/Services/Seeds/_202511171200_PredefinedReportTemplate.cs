/*
 * Runs one predefined report template seed. It looks up the seed that matches this seeder's SeedId
 * and passes it to the report template seed service.
 */
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Seeds;

public class _202511171200_PredefinedReportTemplate : ISeeder
{
	private readonly IReportTemplateSeedService _reportTemplateSeedService;
	public SeedId SeedId => SeedId._202511171200_PredefinedReportTemplate;

	public _202511171200_PredefinedReportTemplate(IReportTemplateSeedService reportTemplateSeedService)
	{
		_reportTemplateSeedService = reportTemplateSeedService;
	}

	public async Task<bool> SeedAsync(CancellationToken cancellationToken = default)
	{
		// The SeedId property selects which predefined seed definition is applied.
		PredefinedReportTemplateSeed seed = PredefinedReportTemplateSeed.GetBySeedId(SeedId);

		await _reportTemplateSeedService.SeedAsync(seed, cancellationToken);

		// True is returned whenever the seed service finishes without throwing.
		return true;
	}
}
