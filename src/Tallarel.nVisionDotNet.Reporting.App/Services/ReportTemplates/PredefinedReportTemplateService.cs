/*
 * Resolves the display texts for predefined report templates, folders and spaces. Each text is
 * fetched from a resource localizer in the language set in the host settings. It also loads the
 * bundled XML layout for a predefined template. Folder names and space names share one localizer.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Xml;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;

public class PredefinedReportTemplateService(
    ILogger<PredefinedReportTemplateService> logger,
    IStringLocalizer<ReportTemplateName> reportLocalizer,
    IStringLocalizer<ReportTemplateDescription> reportDescriptionLocalizer,
    IStringLocalizer<ReportTemplateFolderName> folderLocalizer,
    IOptions<HostSettings> hostSettings) : IPredefinedReportTemplateService
{
    private readonly ILogger<PredefinedReportTemplateService> _logger = logger;
    private readonly IStringLocalizer<ReportTemplateName> _reportLocalizer = reportLocalizer;
    private readonly IStringLocalizer<ReportTemplateDescription> _reportDescriptionLocalizer = reportDescriptionLocalizer;
    private readonly IStringLocalizer<ReportTemplateFolderName> _folderLocalizer = folderLocalizer;
    private readonly HostSettings _hostSettings = hostSettings.Value;

    /// <summary>
    /// Loads the layout from an embedded resource located relative to this type. For example, url
    /// "Sales" reads "Layouts.Sales.xml". When a non-blank name is given, the layout's display name
    /// is set to it.
    /// </summary>
    public static XmlDocument GetPredefinedXmlLayoutData(string url, string? name = null)
    {
        XmlDocument xmlDocument = ResourceReader.Read(typeof(PredefinedReportTemplateService), $"Layouts.{url}.xml").LoadXmlReport();

        if (!string.IsNullOrWhiteSpace(name))
        {
            try
            {
                // If updating the name throws, the error is swallowed and the layout is returned
                // with its display name unchanged.
                xmlDocument = xmlDocument.UpdateDisplayName(name);
            }
            catch (Exception)
            {
                // Ignore errors
            }
        }

        return xmlDocument;
    }

    public string GetLocalizedReportName(PredefinedReportTemplate predefinedReportTemplate)
    {
        // Uses the configured host language rather than the current thread culture. Every lookup
        // in this class works the same way.
        return _reportLocalizer.GetStringValue(predefinedReportTemplate.Name, _hostSettings.Language);
    }

    public string GetLocalizedReportDescription(PredefinedReportTemplate predefinedReportTemplate)
    {
        // The null-forgiving operator means callers must pass only templates that have a
        // description.
        return _reportDescriptionLocalizer.GetStringValue(predefinedReportTemplate.Description!, _hostSettings.Language);
    }

    public string GetLocalizedFolderName(PredefinedReportTemplateFolder predefinedReportTemplateFolder)
    {
        return _folderLocalizer.GetStringValue(predefinedReportTemplateFolder.Name, _hostSettings.Language);
    }

    public string GetLocalizedSpaceName(PredefinedReportTemplateSpace predefinedReportTemplateSpace)
    {
        // Space names are stored in the folder-name resources, so this uses the folder localizer.
        return _folderLocalizer.GetStringValue(predefinedReportTemplateSpace.Name, _hostSettings.Language);
    }

    public string GetLocalizedCustomCopySuffix()
    {
        // The copy suffix is a fixed key in the report-name resources.
        return _reportLocalizer.GetStringValue("CustomCopySuffix", _hostSettings.Language);
    }
}
