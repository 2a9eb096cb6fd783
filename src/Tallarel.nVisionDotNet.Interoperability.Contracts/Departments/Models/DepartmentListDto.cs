namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;

/// <summary>
/// Departments list DTO
/// </summary>
public class DepartmentListDto
{ 
    /// <summary>
    /// List of departments
    /// </summary>
    public required ICollection<DepartmentDto> List { get; init; }
}
