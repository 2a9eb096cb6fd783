/*
 * Query that names a report by its id and is answered with a ReportFileDownloadDto.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Queries.GetReportFile;

using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports;

public record GetReportFileQuery(Guid ReportId) : IQuery<ReportFileDownloadDto>;
