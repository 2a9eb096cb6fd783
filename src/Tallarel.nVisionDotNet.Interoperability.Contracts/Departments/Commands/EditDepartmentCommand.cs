using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;

/// <summary>
/// Command for editing department
/// </summary>
public record EditDepartmentCommand : IProxyCommand
{
    /// <summary>
    /// Department ID
    /// </summary>
    public required int Id { get; init; }

    /// <summary>
    /// Department name
    /// </summary>
    public required string Name { get; init; }
}
