/*
 * Declares a paged query whose result items are FavoriteReportDto, built on the shared PageQuery
 * base record.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.FavoriteReports.Queries.GetFavoriteReports;

using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Reporting.Contracts.FavoriteReports;

public record GetFavoriteReportsQuery : PageQuery<FavoriteReportDto>;
