using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.Reports.Query;

public class ReportsOrdering
{
    public OrderDirection? CreatedDate { get; init; }
    public OrderDirection? ScheduleTime { get; init; }
    public OrderDirection? CompletedDate { get; init; }
}
