/*
 * Read-only copy of a user's identity, contact data, roles, module flags and permission switches.
 * HasAccessToAsset reads the role, modules, Id and department access from it. Department access
 * separates a list that was never loaded from one that was loaded empty.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

public class User : IEntity<int>
{
    /// <summary>
    /// Stays null until a list is assigned, which is how a missing load can be told apart from zero
    /// grants.
    /// </summary>
    private ICollection<UserDepartmentAccess>? _hasAccessToDepartments;

    private User() // ef
    {
    }

    public int Id { get; private set; }
    public string? UserName { get; private set; }
    public string Email { get; private set; } = default!;
    public string? Emails { get; private set; }
    public string? FullName { get; private set; }
    public string? ThumbnailPhotoHash { get; private set; }
    public bool Enabled { get; private set; }
    public bool Activated { get; private set; }
    public bool Deleted { get; private set; }
    public bool Merged { get; private set; }
    public UserRoleNv UserRoleNv { get; private set; }
    public UserRoleHd UserRoleHd { get; private set; }
    public UserRoleSd UserRoleSd { get; private set; }
    public UserRoleSt UserRoleBv { get; private set; }
    public NVisionModules Modules { get; private set; }
    public bool HasAccessToSmartTime { get; private set; }
    public bool AccessDeniedToOthersUsers { get; private set; }
    public bool HasAccessToSecurityDashboard { get; private set; }
    public bool VncEnabled { get; private set; }
    public bool AllowDesktopPreview { get; private set; }
    public bool AccessToContactsPage { get; private set; }
    public bool SmartTimePrivateTimeEnabled { get; private set; }
    /// <summary>
    /// These two start as Deny when nothing else sets them.
    /// </summary>
    public UserRoleReport UserRoleReport { get; private set; } = UserRoleReport.Deny;
    public ChatPermission ChatPermission { get; private set; } = ChatPermission.Deny;
    public string? JobTitle { get; private set; }
    public string? PhoneNumber { get; private set; }
    public string? MobilePhone { get; private set; }
    public string ActivationToken { get; private set; } = default!;
    public bool IsImportedFromActiveDirectory { get; private set; }
    public int? IdSupervisor { get; private set; }
    public int? UserRemoteAccessDeviceId { get; private set; }
    /// <summary>
    /// When true, HasAccessToAsset allows access without looking at the department list.
    /// </summary>
    public bool HasAccessToAllDepartments { get; private set; }

    public ICollection<UserDepartmentAccess> HasAccessToDepartments
    {
        // When unset, this returns an empty array. Add on that array throws NotSupportedException,
        // so assign a list before adding grants.
        get => _hasAccessToDepartments ?? Array.Empty<UserDepartmentAccess>();

        // ReSharper disable once PropertyCanBeMadeInitOnly.Global
        set => _hasAccessToDepartments = value;
    }

    /// <summary>
    /// Tells an unloaded list (false) from a loaded but empty one (true), which the getter above
    /// makes look the same.
    /// </summary>
    public bool IsHasAccessToDepartmentsInitialized() => _hasAccessToDepartments is not null;
}
