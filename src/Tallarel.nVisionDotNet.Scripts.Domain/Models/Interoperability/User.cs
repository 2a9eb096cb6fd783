/*
 * Maps a read-side view of a user for the scripts domain: identity and contact fields, per-module
 * role and permission values, and feature flags. Every property has a private setter and the only
 * constructor is private, so instances come from EF Core materialization and nothing in this model
 * changes them. The collections hold the script categories, execution results and script versions
 * related to the user.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;

public class User : IEntity<int>
{
    /// <summary>
    /// These two start at Admin on any instance; the other enum properties keep their type's
    /// default unless EF Core sets them.
    /// </summary>
    public UserRoleReport UserRoleReport { get; private set; } = UserRoleReport.Admin;

    public ChatPermission ChatPermission { get; private set; } = ChatPermission.Admin;

    // Required by EF Core
    private User()
    {
    }

    public int Id { get; private set; }

    public string UserName { get; private set; } = null!;

    public string Email { get; private set; } = null!;

    public string Emails { get; private set; } = null!;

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

    public string? JobTitle { get; private set; }

    public string? PhoneNumber { get; private set; }

    public string? MobilePhone { get; private set; }

    public string? ActivationToken { get; private set; }

    public bool IsImportedFromActiveDirectory { get; private set; }

    public int? IdSupervisor { get; private set; }

    public int? UserRemoteAccessDeviceId { get; private set; }

    public bool HasAccessToAllDepartments { get; private set; }

    /// <summary>
    /// The null! initializers only satisfy nullable analysis; these collections stay null on an
    /// instance unless EF Core fills them.
    /// </summary>
    public IReadOnlyCollection<ScriptCategory> CreatedScriptCategories { get; private set; } = null!;

    public IReadOnlyCollection<ScriptCategory> UpdatedScriptCategories { get; private set; } = null!;

    public IReadOnlyCollection<ScriptExecutionResult> CreatedScriptExecutionResults { get; private set; } = null!;

    public IReadOnlyCollection<ScriptVersion> CreatedScriptVersions { get; private set; } = null!;

    public IReadOnlyCollection<ScriptVersion> PublishedScriptVersions { get; private set; } = null!;
}
