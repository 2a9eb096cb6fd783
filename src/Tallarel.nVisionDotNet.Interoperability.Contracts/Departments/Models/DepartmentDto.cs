namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;

/// <summary>
/// Department DTO
/// </summary>
public class DepartmentDto
{
    /// <summary>
    /// Department identifier
    /// </summary>
    public required int Id { get; init; }

    /// <summary>
    /// Map identifier
    /// </summary>
    public required int MapId { get; init; }

    /// <summary>
    /// Department name
    /// </summary>
    public required string Name { get; init; }
}
