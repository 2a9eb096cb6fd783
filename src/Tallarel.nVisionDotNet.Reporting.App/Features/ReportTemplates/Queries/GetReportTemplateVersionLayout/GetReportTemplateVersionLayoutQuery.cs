/*
 * Carries a report template's URL and a version number to request that version's layout as bytes.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateVersionLayout;

public record GetReportTemplateVersionLayoutQuery(string ReportTemplateUrl, int VersionNumber) 
    : IQuery<byte[]>;
