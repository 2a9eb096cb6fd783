/*
 * Stores report layouts for the DevExpress web designer by sending MediatR requests. Saving reads
 * the folder and description from the report's tag, clears the tag, and sends an add-or-edit
 * command with the serialized layout. Loading fetches a specific version when the current report
 * template context names the same URL, and the current layout otherwise. It then sets the language
 * parameter, translates SQL parameters and serializes the report again. Every URL counts as valid
 * and writable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.AddEditReportTemplate;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateLayout;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateVersionLayout;
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Common;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.Storages.Models;
using DevExpress.XtraReports.Web.Extensions;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.Storages
{
    sealed class DbReportTemplateStorageWebExtension : ReportStorageWebExtension
    {
        private readonly IMediator _mediator;
        private readonly HostSettings _hostSettings;
        private readonly IStringLocalizer<ReportTemplateLayout> _localizer;
        private readonly CallContext _callContext;
        /// <summary>
        /// Supplies the URL and version number that decide whether GetDataAsync loads a stored
        /// version instead of the current layout.
        /// </summary>
        private readonly IReportTemplateContext _reportTemplateContext;

        public DbReportTemplateStorageWebExtension(IMediator mediator, IOptions<HostSettings> hostSettings,
            IStringLocalizer<ReportTemplateLayout> localizer, CallContext callContext, IReportTemplateContext reportTemplateContext)
        {
            _mediator = mediator;
            _hostSettings = hostSettings.Value;
            _localizer = localizer;
            _callContext = callContext;
            _reportTemplateContext = reportTemplateContext;
        }

        public override async Task<Dictionary<string, string>> GetUrlsAsync()
        {
            var reports = await _mediator.Send(new GetReportTemplatesQuery());
            // ToDictionary throws if two templates share a Url.
            return reports.ToDictionary(x => x.Url, x => x.Name);
        }

        public override bool IsValidUrl(string url)
        {
            return true;
        }

        public override async Task SetDataAsync(global::DevExpress.XtraReports.UI.XtraReport report, string url)
        {
            // The tag is read before it is cleared, so LayoutData below is serialized from the
            // report without its tag.
            var tag = report.GetTag();
            report.ClearTag();

            // DisplayName is asserted non-null and becomes the stored template name.
            var command = new AddEditReportTemplateCommand
            {
                Url = url,
                Name = report.DisplayName!,
                LayoutData = report.ToByteArray(),
                FolderId = tag.FolderId,
                Description = tag.Description,
            };

            await _mediator.Send(command);
        }

        public override byte[] GetData(string url)
        {
            // The synchronous override blocks on the async path through GetTaskResult.
            return GetDataAsync(url).GetTaskResult();
        }

        public override async Task<byte[]> GetDataAsync(string url)
        {
            // For example, a context with Url "a" and version 3 loads version 3 for "a", while a
            // request for "b" loads the current layout.
            int? versionNumber = _reportTemplateContext.Url == url
                ? _reportTemplateContext.VersionNumber
                : null;
            var layoutData = versionNumber.HasValue
                ? await _mediator.Send(new GetReportTemplateVersionLayoutQuery(url, versionNumber.Value))
                : await _mediator.Send(new GetReportTemplateLayoutQuery(url));
            // The loaded report is disposed once it has been serialized again.
            using var report = XtraReportHelper.LoadXtraReport(layoutData);

            report
                .SetLanguageParameter(_callContext.Language, _hostSettings.Language)
                .TranslateSqlParameters(_localizer, _callContext.Language ?? _hostSettings.Language);

            return report.ToByteArray();
        }

        public override bool CanSetData(string url)
        {
            return true;
        }

        /// <summary>
        /// New reports are stored under defaultUrl unchanged, through the same command path as
        /// SetDataAsync.
        /// </summary>
        public override async Task<string> SetNewDataAsync(global::DevExpress.XtraReports.UI.XtraReport report, string defaultUrl)
        {
            await SetDataAsync(report, defaultUrl);
            return defaultUrl;
        }
    }
}
