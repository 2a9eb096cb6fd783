using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Domain.Reports;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Repositories;

/// <summary>
/// Repository of the report runs.
/// </summary>
public interface IReportRepository : IGenericRepository<Report, Guid>;
