using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates
{
    /// <summary>
    /// Represents the service for handling predefined report templates.
    /// </summary>
    public interface IPredefinedReportTemplateService
    {
        /// <summary>
        /// Gets localized report name.
        /// </summary>
        /// <param name="predefinedReportTemplate">Report template.</param>
        /// <returns>The localized report name.</returns>
        string GetLocalizedReportName(PredefinedReportTemplate predefinedReportTemplate);

        /// <summary>
        /// Gets localized report description.
        /// </summary>
        /// <param name="predefinedReportTemplate">Report template name.</param>
        /// <returns>The localized report description.</returns>
        string GetLocalizedReportDescription(PredefinedReportTemplate predefinedReportTemplate);

        /// <summary>
        /// Gets localized report folder name.
        /// </summary>
        /// <param name="predefinedReportTemplateFolder">Report template folder name.</param>
        /// <returns>The localized report folder name.</returns>
        string GetLocalizedFolderName(PredefinedReportTemplateFolder predefinedReportTemplateFolder);

        /// <summary>
        /// Gets localized report space name.
        /// </summary>
        /// <param name="predefinedReportTemplateSpace">Report template space name.</param>
        /// <returns>The localized report space name.</returns>
        string GetLocalizedSpaceName(PredefinedReportTemplateSpace predefinedReportTemplateSpace);

        /// <summary>
        /// Gets localized custom copy suffix.
        /// </summary>
        /// <returns>The localized custom copy suffix.</returns>
        string GetLocalizedCustomCopySuffix();
    }
}
