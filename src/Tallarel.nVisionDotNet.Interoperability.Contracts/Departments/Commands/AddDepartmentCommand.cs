using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;

/// <summary>
/// Command for adding department
/// </summary>
public record AddDepartmentCommand : IProxyCommand
{ 
    /// <summary>
    /// Department name
    /// </summary>
    public required string Name { get; init; }
}
