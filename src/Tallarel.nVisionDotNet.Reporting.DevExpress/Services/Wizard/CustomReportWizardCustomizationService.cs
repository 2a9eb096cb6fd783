/*
 * Customizes the DevExpress report wizard. It adds an "nVision Report" type, builds that type from
 * an embedded layout resource, and adjusts other wizard results on finish. At creation the chosen
 * template ID is put in the report's Tag, and CustomizeReportOnFinish reads and clears it to pick
 * a path. Reports whose ID parses as a CustomReportType are left as built. The "Empty" template
 * only gets a default page footer. Any other template receives the embedded layout's styles,
 * parameters, header and page footer. The async overrides call the synchronous ones and wrap the
 * results in completed tasks.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Common;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Web.ReportDesigner;
using DevExpress.XtraReports.Web.ReportDesigner.DataContracts;
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.Wizard
{
    class CustomReportWizardCustomizationService : ReportWizardCustomizationService
    {
        private readonly HostSettings _hostSettings;
        private readonly IStringLocalizer<ReportTemplateLayout> _localizer;

        public CustomReportWizardCustomizationService(IOptions<HostSettings> hostSettings, IStringLocalizer<ReportTemplateLayout> localizer)
        {
            _hostSettings = hostSettings.Value;
            _localizer = localizer;
        }

        public override XtraReport TryCreateCustomReport(XtraReportModel model, object dataSource, string dataMember,
            CustomWizardData customWizardData, XtraReport report)
        {
            // The Tag carries the template ID through to CustomizeReportOnFinish.
            report.Tag = customWizardData.ReportTemplateID;
            report.DisplayName = model.ReportTitle;

            // CSV and text exports are set to UTF-8 on the wizard's report.
            report.ExportOptions.Csv.Encoding = Encoding.UTF8;
            report.ExportOptions.Csv.EncodingType = EncodingType.UTF8;
            report.ExportOptions.Text.Encoding = Encoding.UTF8;
            report.ExportOptions.Text.EncodingType = EncodingType.UTF8;

            // Only the NVisionReport ID swaps the wizard's report for the embedded layout,
            // carrying over the ID and title.
            if (Enum.TryParse<CustomReportType>(customWizardData.ReportTemplateID, out var reportType)
                && reportType == CustomReportType.NVisionReport)
            {
                return CreateCustomNVisionReport(customWizardData.ReportTemplateID, model.ReportTitle);
            }

            return base.TryCreateCustomReport(model, dataSource, dataMember, customWizardData, report);
        }

        public override Task<XtraReport> TryCreateCustomReportAsync(XtraReportModel model, object dataSource,
            string dataMember, CustomWizardData customWizardData, XtraReport report)
        {
            return Task.FromResult(TryCreateCustomReport(model, dataSource, dataMember, customWizardData, report));
        }

        public override void CustomizeReportTypeList(ReportWizardTemplateCollection predefinedTypes)
        {
            predefinedTypes.Add(new ReportWizardTemplate
            {
                CanInstantlyFinish = true,
                ID = nameof(CustomReportType.NVisionReport),
                Text = "nVision Report",
            });
        }

        public override Task CustomizeReportTypeListAsync(ReportWizardTemplateCollection predefinedTypes)
        {
            CustomizeReportTypeList(predefinedTypes);
            return Task.CompletedTask;
        }

        public override void CustomizeReportOnFinish(XtraReport report)
        {
            var templateId = report.Tag.ToString();
            report.ClearTag();

            // A report created whole from the embedded layout needs no further changes.
            if (Enum.TryParse<CustomReportType>(templateId, out _))
            {
                return;
            }

            if (templateId == "Empty")
            {
                AddDefaultPageFooterBand(report);
                return;
            }

            // The embedded layout is the source of styles, parameters and bands for the wizard's
            // report.
            var defaultReport = CreateCustomNVisionReport();
            defaultReport.CopyPageSettings(report);
            var defaultReportHeaderBand =
                defaultReport.Bands.GetBandByType(typeof(ReportHeaderBand));
            var defaultPageFooterBand =
                defaultReport.Bands.GetBandByType(typeof(PageFooterBand));

            if (!string.IsNullOrWhiteSpace(report.DisplayName))
            {
                // The title label is found by its placeholder text "Report Title". If no label
                // matches, the header keeps its placeholder.
                var titleLabel = defaultReportHeaderBand.Controls.Cast<XRControl>()
                    .FirstOrDefault(x => x.Text == "Report Title");
                if (titleLabel != null)
                {
                    titleLabel.Text = report.DisplayName;
                }
            }

            report.CopyStyles(defaultReport);
            report.CopyParameters(defaultReport);

            // The header and page footer bands are replaced with those of the embedded layout, and
            // the bottom margin controls are removed.
            report.ReplaceBand(defaultReportHeaderBand);
            report.ReplaceBand(defaultPageFooterBand);
            report.ClearBandControls(typeof(BottomMarginBand));
        }

        public override Task CustomizeReportOnFinishAsync(XtraReport report)
        {
            CustomizeReportOnFinish(report);
            return Task.CompletedTask;
        }

        private XtraReport CreateCustomNVisionReport(string? reportTemplateId = null, string? reportTitle = null)
        {
            var report = XtraReportHelper.LoadXtraReport(
                ResourceReader.ReadByteArray(typeof(CustomReportType), "Layouts.nVisionReport.xml"));

            report.Tag = reportTemplateId;
            report.DisplayName = reportTitle;
            return report;
        }

        private void AddDefaultPageFooterBand(XtraReport report)
        {
            // A footer is added only when the report has none, so an existing footer is kept.
            if (report.Bands.GetBandByType(typeof(PageFooterBand)) != null)
            {
                return;
            }

            var bands = report.Bands;
            // The footer height of 23 matches the label height, so the label fills the band.
            var pageFooter = new PageFooterBand()
            {
                HeightF = 23,
            };

            var controls = pageFooter.Controls;

            // The label width equals report.RightF and is anchored on both sides. AllowMarkupText
            // lets the bold markup passed to the localizer render as formatting. The text is
            // localized in the host language.
            var label = new XRLabel
            {
                Text = _localizer.GetStringValue("Report generated by", _hostSettings.Language, "<b>Tallarel nVision ®</b>"),
                AllowMarkupText = true,
                AnchorHorizontal = HorizontalAnchorStyles.Left | HorizontalAnchorStyles.Right,
                TextAlignment = TextAlignment.MiddleCenter,
                SizeF = new System.Drawing.SizeF(report.RightF, 23f),
                Font = new global::DevExpress.Drawing.DXFont("Arial", 9.75f),
                ForeColor = System.Drawing.Color.FromArgb(255, 170, 175, 189)
            };
            
            controls.Add(label);
            
            bands.Add(pageFooter);
        }
    }
}
