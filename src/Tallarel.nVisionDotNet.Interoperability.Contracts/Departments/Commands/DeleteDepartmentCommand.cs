using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;

/// <summary>
/// Command for deleting department
/// </summary>
public record DeleteDepartmentCommand : IProxyCommand
{
    /// <summary>
    /// Department ID
    /// </summary>
    public required int Id { get; init; }
}
