/*
 * Query message that asks for a template's layout by Url and is answered with raw bytes.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateLayout;

public sealed record GetReportTemplateLayoutQuery(string Url) : IQuery<byte[]>;
