/*
 * Loads DevExpress report layouts from byte arrays and uses them in three ways: listing a layout's
 * parameters with mapped value types, computing display values for given parameters, and rendering
 * a report to a chosen file format. Before data is read, the report's Language parameter is set
 * from host settings, SQL parameters pass through TranslateSqlParameters, and the SQL connection
 * service is swapped for one built from the PostgreSQL connection string provider. The class is
 * also an IReportProvider that fetches layouts by id through MediatR, and it registers itself as
 * that service on each report it renders.
 */
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateLayout;
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Common;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.SqlConnectionProvider;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Settings;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.Services;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using Tallarel.nVisionDotNet.Common.App.IO;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Tallarel.nVisionDotNet.Domain.Reports;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ReportTemplates;

internal class LayoutService : ILayoutService, IReportProvider
{
    private readonly HostSettings _hostSettings;
    private readonly ReportingModuleSettings _reportingModuleSettings;
    private readonly IStringLocalizer<ReportTemplateLayout> _localizer;
    private readonly IMediator _mediator;
    private readonly IPostgreSqlConnectionStringProvider _postgreSqlConnectionStringProvider;

    /// <summary>
    /// Option values are read once here, so later changes to the settings are not seen by this
    /// instance.
    /// </summary>
    public LayoutService(IOptions<HostSettings> hostSettings,
        IOptions<ReportingModuleSettings> reportingModuleSettings,
        IStringLocalizer<ReportTemplateLayout> localizer,
        IMediator mediator,
        IPostgreSqlConnectionStringProvider postgreSqlConnectionStringProvider)
    {
        _mediator = mediator;
        _hostSettings = hostSettings.Value;
        _reportingModuleSettings = reportingModuleSettings.Value;
        _localizer = localizer;
        _postgreSqlConnectionStringProvider = postgreSqlConnectionStringProvider;
    }


    /// <summary>
    /// Runs lazily as an iterator: the layout is loaded on the first MoveNext, and the report is
    /// disposed when enumeration ends or the enumerator is disposed.
    /// </summary>
    public IEnumerable<ReportParameterDefinition> GetLayoutParameters(byte[] layoutName)
    {
        using XtraReport report = XtraReportHelper.LoadXtraReport(layoutName);

        // The Language parameter is left out because the other methods fill it from host settings.
        foreach (Parameter parameter in report.GetParameters().Where(p => p.Name != "Language"))
        {
            yield return new ReportParameterDefinition(parameter.Name, MapType(parameter.Type, parameter.ValueSourceSettings), parameter.MultiValue, parameter.AllowNull);
        }
    }

    /// <summary>
    /// A null layout still yields a result: the visitor is created with a null report and each
    /// parameter owner is still visited. Otherwise the report is localized first and, when its root
    /// data source is a SqlDataSource, given a connection provider built from the PostgreSQL
    /// connection string provider before the visitor reads it.
    /// </summary>
    public IReadOnlyDictionary<string, (string Key, string Value)> GetParameterDescriptions(byte[] layoutData, IEnumerable<IParameterOwner> reportParams)
    {
        XtraReport report = layoutData != null ? XtraReportHelper.LoadXtraReport(layoutData) : null;

        if (report != null)
        {
            _ = report.SetLanguageParameter(null, _hostSettings.Language)
               .TranslateSqlParameters(_localizer, _hostSettings.Language);

            if (report.DataSource is SqlDataSource sqlDataSource)
            {
                var sqlProvider = new SqlConnectionProviderService(_postgreSqlConnectionStringProvider);
                sqlDataSource.ReplaceService<IConnectionProviderService>(sqlProvider, false);
            }
        }

        // Values holds the entries added while each parameter owner is visited.
        using var visitor = new DisplayValueParameterVisitor(report);

        foreach (IParameterOwner reportParam in reportParams)
        {
            reportParam.Visit(visitor);
        }

        return visitor.Values;
    }

    /// <summary>
    /// Steps run in a fixed order: load and localize the layout, swap services, apply parameter
    /// values through the visitor, build the document, then export. Parameters and services must be
    /// in place before CreateDocumentAsync, which builds the pages from them.
    /// </summary>
    public async Task<byte[]> GenerateReportAsync(byte[] layoutData, ReportFileFormat format, IEnumerable<IParameterOwner> reportParams, CancellationToken cancellationToken)
    {
        using var report = XtraReportHelper.LoadXtraReport(layoutData);

        _ = report.SetLanguageParameter(null, _hostSettings.Language)
            .TranslateSqlParameters(_localizer, _hostSettings.Language);

        OverwriteServices(report);

        var visitor = new DevExpressParameterVisitor(report);


        foreach (IParameterOwner reportParam in reportParams)
        {
            reportParam.Visit(visitor);
        }

        using var stream = new MemoryStream();
        // Export writes go through a LimitedStream set up with MaxReportSizeBytes, while the
        // returned bytes are read from the MemoryStream beneath it.
        using var limitedStream = new LimitedStream(stream, _reportingModuleSettings.MaxReportSizeBytes, true);

        await report.CreateDocumentAsync(cancellationToken);
        await ExportReport(report, limitedStream, format, cancellationToken);

        return stream.ToArray();
    }

    /// <summary>
    /// Registers this instance as the report's IReportProvider and adds a
    /// SqlConnectionProviderService, built from the PostgreSQL connection string provider, as its
    /// IConnectionProviderService.
    /// </summary>
    public void OverwriteServices(XtraReport xtraReport)
    {
        xtraReport.AddService<IReportProvider>(this);
        xtraReport.AddService<IConnectionProviderService>(new SqlConnectionProviderService(_postgreSqlConnectionStringProvider));
    }

    /// <summary>
    /// Maps each ReportFileFormat to its DevExpress export call; any value not listed, such as an
    /// undefined enum number, falls back to PDF.
    /// </summary>
    private static async Task ExportReport(XtraReport report, Stream stream, ReportFileFormat format, CancellationToken cancellationToken)
    {
        switch (format)
        {
            case ReportFileFormat.Pdf:
                await report.ExportToPdfAsync(stream, cancellationToken: cancellationToken);
                break;
            case ReportFileFormat.Xls:
                await report.ExportToXlsAsync(stream, cancellationToken: cancellationToken);
                break;
            case ReportFileFormat.Xlsx:
                await report.ExportToXlsxAsync(stream, cancellationToken: cancellationToken);
                break;
            case ReportFileFormat.Rtf:
                await report.ExportToRtfAsync(stream, cancellationToken: cancellationToken);
                break;
            case ReportFileFormat.Docx:
                await report.ExportToDocxAsync(stream, cancellationToken: cancellationToken);
                break;
            case ReportFileFormat.Mht:
                await report.ExportToMhtAsync(stream, cancellationToken: cancellationToken);
                break;
            case ReportFileFormat.Html:
                await report.ExportToHtmlAsync(stream, cancellationToken: cancellationToken);
                break;
            case ReportFileFormat.Text:
                await report.ExportToTextAsync(stream, cancellationToken: cancellationToken);
                break;
            case ReportFileFormat.Csv:
                await report.ExportToCsvAsync(stream, cancellationToken: cancellationToken);
                break;
            case ReportFileFormat.Image:
                await report.ExportToImageAsync(stream, cancellationToken: cancellationToken);
                break;
            default:
                await report.ExportToPdfAsync(stream, cancellationToken: cancellationToken);
                break;
        }
    }

    /// <summary>
    /// Checks the CLR type against a fixed list. DateTime becomes DateTimeRange when the value
    /// source is RangeParametersSettings and DateTime otherwise. Any unlisted type, for example
    /// byte or DateOnly, maps to String.
    /// </summary>
    private static ReportParameterValueType MapType(Type type, ValueSourceSettings sourceSettings)
    {
        if (type == typeof(string))
        {
            return ReportParameterValueType.String;
        }

        if (type == typeof(int))
        {
            return ReportParameterValueType.Int32;
        }

        if (type == typeof(long))
        {
            return ReportParameterValueType.Int64;
        }

        if (type == typeof(float))
        {
            return ReportParameterValueType.Single;
        }

        if (type == typeof(double))
        {
            return ReportParameterValueType.Double;
        }

        if (type == typeof(decimal))
        {
            return ReportParameterValueType.Decimal;
        }

        if (type == typeof(bool))
        {
            return ReportParameterValueType.Boolean;
        }

        if (type == typeof(DateTime))
        {
            return sourceSettings is RangeParametersSettings ? ReportParameterValueType.DateTimeRange : ReportParameterValueType.DateTime;
        }

        if (type == typeof(Guid))
        {
            return ReportParameterValueType.Guid;
        }

        if (type == typeof(TimeSpan))
        {
            return ReportParameterValueType.TimeSpan;
        }

        return ReportParameterValueType.String;
    }

    /// <summary>
    /// Synchronous IReportProvider entry point: it delegates to GetReportAsync through
    /// GetTaskResult and ignores the context.
    /// </summary>
    public XtraReport GetReport(string id, ReportProviderContext context)
    {
        return GetReportAsync(id).GetTaskResult();
    }

    /// <summary>
    /// Loads a new report from the layout bytes that the GetReportTemplateLayoutQuery for this id
    /// returns through the mediator.
    /// </summary>
    public async Task<XtraReport> GetReportAsync(string id)
    {
        byte[] data = await _mediator.Send(new GetReportTemplateLayoutQuery(id));

        return XtraReportHelper.LoadXtraReport(data);
    }
}
