/*
 * Query message that asks for one report template by its Guid and is answered with a
 * ReportTemplateDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateById;

public record GetReportTemplateByIdQuery(Guid Id) : IQuery<ReportTemplateDto>;
