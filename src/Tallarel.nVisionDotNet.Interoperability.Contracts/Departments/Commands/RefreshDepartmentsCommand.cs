using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;

/// <summary>
/// Forces to refresh data of all departments
/// </summary>
[FixedPartitioningStrategy(partitionKey: "Department")]
public class RefreshDepartmentsCommand : IAsyncCommand
{

}
