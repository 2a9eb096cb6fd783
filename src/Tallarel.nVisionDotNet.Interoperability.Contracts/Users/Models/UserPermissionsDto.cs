/*
 * Describes what a user may do in each module. UserPermissionsDto holds a plain ModulePermissions
 * for Network, Inventory, Users and DataGuard, and two derived types that add role and feature
 * flags for Helpdesk and SmartTime. A UserPermissionsFeatures struct covers AdminCenter, reports
 * and scripts. Every member must be set at construction and is marked for Required validation.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

public class UserPermissionsDto
{
    [Required]
    public required ModulePermissions Network { get; init; }

    [Required]
    public required ModulePermissions Inventory { get; init; }

    [Required]
    public required ModulePermissions Users { get; init; }

    [Required]
    public required ModulePermissions DataGuard { get; init; }

    [Required]
    public required HelpdeskModulePermissions Helpdesk { get; init; }

    [Required]
    public required SmartTimeModulePermissions SmartTime { get; init; }
    [Required]
    public required UserPermissionsFeatures Features { get; init; }
}

/// <summary>
/// A struct, so it is copied by value; Required on its non-nullable members always passes, because
/// a value type is never null.
/// </summary>
public struct UserPermissionsFeatures
{
    [Required]
    public required ModulePermissions AdminCenter { get; init; }
    [Required]
    public required UserRoleReport Reports { get; init; }
    [Required]
    public required UserRoleScript Scripts { get; init; }
}

public class ModulePermissions
{
    [Required]
    public required bool Management { get; init; }
}

/// <summary>
/// Inherits Management from ModulePermissions, so the Helpdesk entry carries that flag as well as
/// the role, chat and VNC fields.
/// </summary>
public class HelpdeskModulePermissions : ModulePermissions
{
    [Required]
    public required UserRoleHd UserRole { get; init; }

    [Required]
    public required ChatPermission ChatRole { get; init; }

    [Required]
    public required bool Vnc { get; init; }
}

/// <summary>
/// Also inherits Management; its UserRole uses FullUserRoleSt rather than the UserRoleSt type found
/// on UserDto.
/// </summary>
public class SmartTimeModulePermissions : ModulePermissions
{
    [Required]
    public required FullUserRoleSt UserRole { get; init; }

    [Required]
    public required bool SubordinateProductivity { get; init; }

    [Required]
    public required bool ContactsPage { get; init; }

    [Required]
    public required bool PrivateTime { get; init; }
}
