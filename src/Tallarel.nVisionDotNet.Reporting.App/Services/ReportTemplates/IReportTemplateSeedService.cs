using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.Seeds;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates
{
    public interface IReportTemplateSeedService
    {
        /// <summary>
        /// Creates or updates the predefined templates described by the seed.
        /// </summary>
        Task SeedAsync(PredefinedReportTemplateSeed seed, CancellationToken cancellationToken = default);

        /// <summary>
        /// After the names update, EventsLogs are wrong (there are old template names)
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task CleanUpEventLogForPredefinedTemplatesAsync(CancellationToken cancellationToken = default);
    }
}
