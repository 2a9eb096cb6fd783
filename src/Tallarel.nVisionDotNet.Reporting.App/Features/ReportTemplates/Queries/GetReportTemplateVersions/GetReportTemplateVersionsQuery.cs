/*
 * Asks for the stored versions of the report template with the given identifier, as a read-only
 * collection of version DTOs.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateVersions;

public record GetReportTemplateVersionsQuery(Guid ReportTemplateId)
    : IQuery<IReadOnlyCollection<ReportTemplateVersionDto>>;
