/*
 * Returned by both the by-id and the paged group queries; every member is required and init-only.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;

/// <summary>
/// User group details
/// </summary>
public class UserGroupDto
{
    public required int Id { get; init; }
    public required string Name { get; init; }
    public required string Description { get; init; }
    public required bool IsImportedFromActiveDirectory { get; init; }
    public required bool Deleted { get; init; }
    /// <summary>
    /// Required yet nullable: callers must set it, and null is allowed.
    /// </summary>
    public required int? IdSupervisor { get; init; }
    public required bool HasSupervisorAccessToProductivity { get; init; }
}
