/*
 * Query record that asks for one report template space by its Id and is answered with a
 * ReportTemplateSpaceDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Queries.GetReportTemplateSpaceById;

public record GetReportTemplateSpaceByIdQuery(Guid Id) : IQuery<ReportTemplateSpaceDto>;
