namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;

/// <summary>
/// Dotnet department data record to be displayed in departments grid
/// </summary>
public class DotnetDepartmentDto
{
    /// <summary>
    /// Department ID
    /// </summary>
    public required int Id { get; init; }

    /// <summary>
    /// Department name
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Deleted flag
    /// </summary>
    public required bool Deleted { get; init; }
}
