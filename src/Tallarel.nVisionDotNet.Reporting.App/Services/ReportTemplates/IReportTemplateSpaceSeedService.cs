/*
 * Applies the new names from a predefined space seed, asynchronously and with an optional
 * cancellation token.
 */
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates
{
    public interface IReportTemplateSpaceSeedService
    {
        Task SeedNewNamesAsync(PredefinedReportTemplateSpaceSeed seed, CancellationToken cancellationToken = default);
    }
}
