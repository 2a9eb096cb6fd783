using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;

/// <summary>
/// Forces to refresh inventory data of given department
/// </summary>
[FixedPartitioningStrategy(partitionKey: "Department")]
public class RefreshDepartmentCommand : IAsyncCommand
{
    /// <summary>
    /// ID of a department to refresh
    /// </summary>
    public required int DepartmentId { get; init; }
}
