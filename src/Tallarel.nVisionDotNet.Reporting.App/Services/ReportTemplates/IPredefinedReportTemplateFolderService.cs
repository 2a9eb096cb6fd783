using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates
{
    /// <summary>
    /// Matches predefined folders to stored folders.
    /// </summary>
    public interface IPredefinedReportTemplateFolderService
    {
        /// <summary>
        /// Inserts the <paramref name="predefinedReportTemplateFolder"/> to the <see cref="ReportTemplateFolder"/> to the context if not already present.
        /// </summary>
        /// <param name="predefinedReportTemplateFolder">A predefined report template folder.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Entity to the context.</returns>
        Task<ReportTemplateFolder> GetOrCreateAndAddFolderAsync(PredefinedReportTemplateFolder predefinedReportTemplateFolder, CancellationToken cancellationToken);
    }
}
