/*
 * Carries a department's id, name and deleted flag, all fixed once the object is constructed.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class DepartmentDto
{
    public required int Id { get; init; }

    public required string Name { get; init; }

    public required bool Deleted { get; init; }
}
