/*
 * Applies the new names from a predefined folder seed, asynchronously and with an optional
 * cancellation token.
 */
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates
{
    public interface IReportTemplateFolderSeedService
    {
        Task SeedNewNamesAsync(PredefinedReportTemplateFolderSeed seed, CancellationToken cancellationToken = default);
    }
}
