using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Common.Domain.Updates;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users;

/// <summary>
/// Represents a user in the nVision system.
/// Combines legacy User (nVision server) and LDAP user (nVisionAD library) into a single entity.
/// </summary>
public class User : AggregateRoot<int>, IVersionedEntity
{
    private ICollection<UserUserMerged>? _usersMerged;
    private ICollection<UserGroup>? _memberOf;
    private ICollection<UserDepartmentAccess>? _hasAccessToDepartments;

    /// <summary>
    /// User's role in reports permission system.
    /// Legacy: RoleReport
    /// </summary>
    /// <remarks>
    /// Default value is NoAccess, meaning the user has no access to reports by default. After data migration it should be explicitly set.
    /// </remarks>
    public UserRoleReport UserRoleReport { get; private set; } = UserRoleReport.NoAccess;
    
    /// <summary>
    /// User's role in scripts permission system.
    /// Legacy: RoleScript
    /// </summary>
    /// <remarks>
    /// Default value is NoAccess, meaning the user has no access to scripts by default. After data migration it should be explicitly set.
    /// </remarks>
    public UserRoleScript UserRoleScript { get; private set; } = UserRoleScript.NoAccess;
    
    /// <summary>
    /// User's chat permission level.
    /// Legacy: ChatPermission
    /// </summary>
    /// <remarks>
    /// Default value is Denied, meaning the user has no chat permissions by default. After data migration it should be explicitly set.
    /// </remarks>
    public ChatPermission ChatPermission { get; private set; } = ChatPermission.Denied;

    /// <summary>
    /// All groups the user belongs to (calculated via recursive query)
    /// </summary>
    public IReadOnlyCollection<SimpleUserUserGroup> AllGroups { get; private set; } = new List<SimpleUserUserGroup>();

    /// <summary>
    /// All users that are subordinates of this user (direct and indirect via recursive path)
    /// </summary>
    public IReadOnlyCollection<UserUserSubordinate> AllSubordinates { get; private set; } = new List<UserUserSubordinate>();
    
    /// <summary>
    /// Domain users that have been merged with their accounts.
    /// </summary>
    public ICollection<UserUserMerged> UsersMerged
    {
        // When the collection was never loaded, the getter hands out a new empty collection on
        // each call. Anything added to or removed from it is lost, so mutating methods check
        // IsUsersMergedInitialized first.
        get => _usersMerged ?? [];
        set => _usersMerged = value;
    }

    
    /// <summary>
    /// Groups user belongs to.
    /// (Legacy: Memberof)
    /// </summary>
    public ICollection<UserGroup> MemberOf
    {
        // Same rule as UsersMerged. Changes made while the backing field is null go to a throwaway
        // collection, which is why AddToGroup and RemovedFromGroup check IsMemberOfInitialized.
        get => _memberOf ?? [];
        set => _memberOf = value;
    }
    
    /// <summary>
    /// Departments user has access to.
    /// </summary>
    public ICollection<UserDepartmentAccess> HasAccessToDepartments
    {
        // Same rule as UsersMerged. Update and ClearUserData throw rather than edit a throwaway
        // collection when this one was not loaded.
        get => _hasAccessToDepartments ?? [];
        set => _hasAccessToDepartments = value;
    }

    /// <summary>
    /// Ongoing absence of the user.
    /// </summary>
    public OngoingAbsence? OngoingAbsence { get; private set; }
    
    // For EF Core
    private User() { }

    /// <summary>
    /// All three collections start empty and initialized, so a user built here can be mutated
    /// straight away without the initialized guards throwing.
    /// </summary>
    public User(int id) : base(id)
    {
        _usersMerged = new List<UserUserMerged>();
        _memberOf = new List<UserGroup>();
        _hasAccessToDepartments = new List<UserDepartmentAccess>();
    }
    
    #region Properties
    
    /// <summary>
    /// Login name in nVision
    /// </summary>
    public string? UserName { get; private set; }
    
    /// <summary>
    /// User's email
    /// Legacy: Email
    /// </summary>
    public string? Email { get; private set; }
    
    /// <summary>
    /// User's email addresses (all aliases)
    /// Legacy: EmailItems -> Emails
    /// </summary>
    public string? Emails { get; private set; }
    
    /// <summary>
    /// User's full name
    /// Legacy: Fullname
    /// </summary>
    public string? FullName { get; private set; }
    
    /// <summary>
    /// Hash of user's photo from Active Directory
    /// Legacy: ThumbnailPhotoHash
    /// </summary>
    public string? ThumbnailPhotoHash { get; private set; }
    
    /// <summary>
    /// Is user enabled?
    /// </summary>
    public bool Enabled { get; private set; }
    
    /// <summary>
    /// Is user activated?
    /// </summary>
    public bool Activated { get; private set; }
    
    /// <summary>
    /// Is user removed from AD and removed from user list (only stored user stats)?
    /// </summary>
    public bool Deleted { get; private set; }
    
    /// <summary>
    /// Was user merged with his LDAP/AD user account?
    /// True = it's a domain user
    /// False = it's a local user
    /// </summary>
    public bool Merged { get; private set; }
    
    /// <summary>
    /// User's role in Network Inspector
    /// Legacy: RoleNv
    /// </summary>
    public UserRoleNv UserRoleNv { get; private set; }
    
    /// <summary>
    /// User's role in Help Desk
    /// Legacy: RoleHd
    /// </summary>
    public UserRoleHd UserRoleHd { get; private set; }
    
    /// <summary>
    /// User's role in security policies permission system
    /// Legacy: RoleSd
    /// </summary>
    public UserRoleSd UserRoleSd { get; private set; }
    
    /// <summary>
    /// User's role in smart time and assets permission system
    /// Legacy: RoleBv
    /// </summary>
    public UserRoleSt UserRoleBv { get; private set; }
    
    /// <summary>
    /// Allowed nVision modules for this user.
    /// Maps to fine-grained module permissions that control which specific nVision modules and features the user can access.
    /// Each flag represents a distinct functional area or module that can be enabled/disabled for granular access control.
    /// </summary>
    public NVisionModules Modules { get; private set; }
    
    
    /// <summary>
    /// Whether user has access to SmartTime (SmartTime Watch and SmartEffort module)
    /// Legacy: SmartTimeUser
    /// </summary>
    public bool HasAccessToSmartTime { get; private set; }
    
    /// <summary>
    /// Whether access has been explicitly denied to users that are not subordinate to this user
    /// Legacy: AccessDeniedToOthersUsers
    /// </summary>
    public bool AccessDeniedToOthersUsers { get; private set; }
    
    /// <summary>
    /// Whether this user has access to the Security Dashboard module
    /// Legacy: SecurityDashboardUser
    /// </summary>
    public bool HasAccessToSecurityDashboard { get; private set; }
    
    /// <summary>
    /// Is VNC enabled for this user?
    /// Legacy: VNCEnabled
    /// </summary>
    public bool VncEnabled { get; private set; }

    /// <summary>
    /// Whether this user is allowed to view desktop previews
    /// Legacy: AllowDesktopPreview
    /// </summary>
    public bool AllowDesktopPreview { get; private set; }
    
    /// <summary>
    /// Whether this user has access to the corporate directory page
    /// Legacy: AccessToContactsPage
    /// </summary>
    public bool AccessToContactsPage { get; private set; }
    
    /// <summary>
    /// Whether private time in SmartTime diary is enabled.
    /// When enabled, private screenshots/events are visible only to the owner and the owner's supervisors.
    /// Edit access (deleting events) remains restricted to the owner.
    /// Mirrors the legacy ConfigStorage bool key "SmartTimePrivateTimeEnabled" (per-user).
    /// </summary>
    public bool SmartTimePrivateTimeEnabled { get; private set; }
    
    
    
    /// <summary>
    /// The user's job title
    /// Legacy: JobTitle -> Job
    /// </summary>
    public string? JobTitle { get; private set; }
    
    /// <summary>
    /// Phone number of the user
    /// Legacy: Phone
    /// </summary>
    public string? PhoneNumber { get; private set; }
    
    /// <summary>
    /// Mobile phone of the user
    /// </summary>
    public string? MobilePhone { get; private set; }
    
    /// <summary>
    /// Token used for activating user account
    /// Legacy: ActivationToken
    /// </summary>
    public string? ActivationToken { get; private set; }
    
    /// <summary>
    /// Was this user imported from Active Directory
    /// </summary>
    public bool IsImportedFromActiveDirectory { get; private set; }
    
    /// <summary>
    /// This user's supervisor user
    /// Legacy: SuperiorID
    /// </summary>
    public int? IdSupervisor { get; private set; }
    
    public int? UserRemoteAccessDeviceId { get; private set; }
    
    /// <summary>
    /// Whether user has access to all departments (if true, HasAccessToDepartments list should be ignored)
    /// </summary>
    public bool HasAccessToAllDepartments { get; private set; }
    
    
    /// <summary>
    /// False means the merged-user records were not loaded. The UsersMerged getter would then
    /// return a detached empty collection.
    /// </summary>
    public bool IsUsersMergedInitialized() => _usersMerged != null;
    
    public bool IsMemberOfInitialized() => _memberOf != null;
    
    public bool IsHasAccessToDepartmentsInitialized() => _hasAccessToDepartments != null;
    
    /// <summary>
    /// Version number required by IVersionedEntity. It is not changed by any method in this class.
    /// </summary>
    public uint Version { get; private set; }
    
    #endregion
    
    #region Factory Methods
    
    /// <summary>
    /// Domain method to create a user
    /// </summary>
    public static User Create(
        int id,
        UserUpdateModel updateModel)
    {
        // The department entries are built after the object initializer because each
        // UserDepartmentAccess needs a reference to the constructed user.
        var user = new User(id)
        {
            UserName = updateModel.UserName,
            Email = updateModel.Email,
            Emails = updateModel.Emails,
            FullName = updateModel.FullName,
            ThumbnailPhotoHash = updateModel.ThumbnailPhotoHash,
            Enabled = updateModel.Enabled,
            Activated = updateModel.Activated,
            UserRoleNv = updateModel.UserRoleNv,
            UserRoleHd = updateModel.UserRoleHd,
            UserRoleSd = updateModel.UserRoleSd,
            UserRoleBv = updateModel.UserRoleBv,
            UserRoleReport = updateModel.UserRoleReport,
            UserRoleScript = updateModel.UserRoleScript,
            ChatPermission = updateModel.ChatPermission,
            Modules = updateModel.Modules,
            HasAccessToSmartTime = updateModel.HasAccessToSmartTime,
            AccessDeniedToOthersUsers = updateModel.AccessDeniedToOthersUsers,
            HasAccessToSecurityDashboard = updateModel.HasAccessToSecurityDashboard,
            VncEnabled = updateModel.VncEnabled,
            AllowDesktopPreview = updateModel.AllowDesktopPreview,
            AccessToContactsPage = updateModel.AccessToContactsPage,
            SmartTimePrivateTimeEnabled = updateModel.SmartTimePrivateTimeEnabled,
            JobTitle = updateModel.JobTitle,
            MobilePhone = updateModel.MobilePhone,
            PhoneNumber = updateModel.PhoneNumber,
            ActivationToken = updateModel.ActivationToken,
            IsImportedFromActiveDirectory = updateModel.IsImportedFromActiveDirectory,
            IdSupervisor = updateModel.IdUserSupervisor,
            UserRemoteAccessDeviceId = updateModel.UserRemoteAccessDeviceId,
            HasAccessToAllDepartments = updateModel.HasAccessToAllDepartments,
            _usersMerged = new List<UserUserMerged>(),
            _memberOf = new List<UserGroup>(),
        };
        
        // One access entry is created per id in the snapshot, and duplicate ids are kept as
        // separate entries.
        user._hasAccessToDepartments = updateModel.HasAccessToDepartments
            .Select(departmentId => new UserDepartmentAccess(user, departmentId))
            .ToList();
        
        user.PublishEvent(new UserCreatedEvent(id));
        
        return user;
    }
    
    /// <summary>
    /// Applies an incoming snapshot to the user. A deleted user is revived and rebuilt from the
    /// snapshot. Otherwise only properties that differ are changed, and each change is recorded in
    /// a single UserUpdatedEvent.
    /// </summary>
    public void Update(UserUpdateModel updateModel)
    {
        // A deleted user is rebuilt from scratch instead of being diffed. It publishes
        // UserCreatedEvent rather than UserUpdatedEvent, so consumers treat the revived account as
        // new.
        if (Deleted)
        {
            Deleted = false;
            UserName = updateModel.UserName;
            Email = updateModel.Email;
            Emails = updateModel.Emails;
            FullName = updateModel.FullName;
            ThumbnailPhotoHash = updateModel.ThumbnailPhotoHash;
            Enabled = updateModel.Enabled;
            Activated = updateModel.Activated;
            UserRoleNv = updateModel.UserRoleNv;
            UserRoleHd = updateModel.UserRoleHd;
            UserRoleSd = updateModel.UserRoleSd;
            UserRoleBv = updateModel.UserRoleBv;
            UserRoleReport = updateModel.UserRoleReport;
            UserRoleScript = updateModel.UserRoleScript;
            ChatPermission = updateModel.ChatPermission;
            Modules = updateModel.Modules;
            HasAccessToSmartTime = updateModel.HasAccessToSmartTime;
            AccessDeniedToOthersUsers = updateModel.AccessDeniedToOthersUsers;
            HasAccessToSecurityDashboard = updateModel.HasAccessToSecurityDashboard;
            VncEnabled = updateModel.VncEnabled;
            AllowDesktopPreview = updateModel.AllowDesktopPreview;
            AccessToContactsPage = updateModel.AccessToContactsPage;
            SmartTimePrivateTimeEnabled = updateModel.SmartTimePrivateTimeEnabled;
            JobTitle = updateModel.JobTitle;
            MobilePhone = updateModel.MobilePhone;
            PhoneNumber = updateModel.PhoneNumber;
            ActivationToken = updateModel.ActivationToken;
            IsImportedFromActiveDirectory = updateModel.IsImportedFromActiveDirectory;
            IdSupervisor = updateModel.IdUserSupervisor;
            UserRemoteAccessDeviceId = updateModel.UserRemoteAccessDeviceId;
            HasAccessToAllDepartments = updateModel.HasAccessToAllDepartments;
            // Merge records and group memberships are not carried over into the revived account.
            // They start empty just as in Create.
            _usersMerged = new List<UserUserMerged>();
            _memberOf = new List<UserGroup>();
            
            _hasAccessToDepartments = updateModel.HasAccessToDepartments
                .Select(departmentId => new UserDepartmentAccess(this, departmentId))
                .ToList();
            
            PublishEvent(new UserCreatedEvent(Id));
            
            // The diff path below is skipped entirely for a revived user, so no UserUpdatedEvent
            // is raised alongside the created event.
            return;
        }
        
        if (!IsHasAccessToDepartmentsInitialized())
        {
            throw new InvalidOperationException("HasAccessToDepartments collection is not initialized.");
        }
        
        // Each variable stays null unless its property actually changed. In the published event,
        // null means "unchanged" and a value carries the old and new values.
        PropertyUpdated<string?>? updatedUserName = null;
        PropertyUpdated<string?>? updatedEmail = null;
        PropertyUpdated<string?>? updatedEmails = null;
        PropertyUpdated<string?>? updatedFullName = null;
        PropertyUpdated<string?>? updatedThumbnailPhotoHash = null;
        
        PropertyUpdated<bool>? updatedEnabled = null;
        PropertyUpdated<bool>? updatedActivated = null;
        PropertyUpdated<UserRoleNv>? updatedUserRoleNv = null;
        PropertyUpdated<UserRoleHd>? updatedUserRoleHd = null;
        PropertyUpdated<UserRoleSd>? updatedUserRoleSd = null;
        PropertyUpdated<UserRoleSt>? updatedUserRoleSt = null;
        PropertyUpdated<UserRoleReport>? updatedUserRoleReport = null;
        PropertyUpdated<UserRoleScript>? updatedUserRoleScript = null;
        PropertyUpdated<ChatPermission>? updatedChatPermission = null;
        PropertyUpdated<NVisionModules>? updatedModules = null;
        PropertyUpdated<bool>? updatedHasAccessToSmartTime = null;
        PropertyUpdated<bool>? updatedAccessDeniedToOthersUsers = null;
        PropertyUpdated<bool>? updatedHasAccessToSecurityDashboard = null;
        PropertyUpdated<bool>? updatedVncEnabled = null;
        PropertyUpdated<bool>? updatedAllowDesktopPreview = null;
        PropertyUpdated<bool>? updatedAccessToContactsPage = null;
        PropertyUpdated<bool>? updatedSmartTimePrivateTimeEnabled = null;
        PropertyUpdated<string?>? updatedJobTitle = null;
        PropertyUpdated<string?>? updatedMobilePhone = null;
        PropertyUpdated<string?>? updatedPhoneNumber = null;
        PropertyUpdated<bool>? updatedIsImportedFromActiveDirectory = null;
        PropertyUpdated<int?>? updatedIdUserSupervisor = null;
        PropertyUpdated<int?>? updatedUserRemoteAccessDeviceId = null;
        PropertyUpdated<bool>? updatedHasAccessToAllDepartments = null;
        PropertyUpdated<ICollection<int>>? updatedHasAccessToDepartments = null;
        
        bool hasChanges = false;
        
        if (updateModel.UserName != UserName)
        {
            updatedUserName = new PropertyUpdated<string?>(UserName, updateModel.UserName);
            UserName = updateModel.UserName;
            hasChanges = true;
        }
        
        if (updateModel.Email != Email)
        {
            updatedEmail = new PropertyUpdated<string?>(Email, updateModel.Email);
            Email = updateModel.Email;
            hasChanges = true;
        }

        if (updateModel.Emails != Emails)
        {
            updatedEmails = new PropertyUpdated<string?>(Emails, updateModel.Emails);
            Emails = updateModel.Emails;
            hasChanges = true;
        }
        
        if (updateModel.FullName != FullName)
        {
            updatedFullName = new PropertyUpdated<string?>(FullName, updateModel.FullName);
            FullName = updateModel.FullName;
            hasChanges = true;
        }
        
        if (updateModel.ThumbnailPhotoHash != ThumbnailPhotoHash)
        {
            updatedThumbnailPhotoHash = new PropertyUpdated<string?>(ThumbnailPhotoHash, updateModel.ThumbnailPhotoHash);
            ThumbnailPhotoHash = updateModel.ThumbnailPhotoHash;
            hasChanges = true;
        }
        
        if (updateModel.Enabled != Enabled)
        {
            updatedEnabled = new PropertyUpdated<bool>(Enabled, updateModel.Enabled);
            Enabled = updateModel.Enabled;
            hasChanges = true;
        }
        
        if (updateModel.Activated != Activated)
        {
            updatedActivated = new PropertyUpdated<bool>(Activated, updateModel.Activated);
            Activated = updateModel.Activated;
            hasChanges = true;
        }
        
        if (updateModel.UserRoleNv != UserRoleNv)
        {
            updatedUserRoleNv = new PropertyUpdated<UserRoleNv>(UserRoleNv, updateModel.UserRoleNv);
            UserRoleNv = updateModel.UserRoleNv;
            hasChanges = true;
        }
        
        if (updateModel.UserRoleHd != UserRoleHd)
        {
            updatedUserRoleHd = new PropertyUpdated<UserRoleHd>(UserRoleHd, updateModel.UserRoleHd);
            UserRoleHd = updateModel.UserRoleHd;
            hasChanges = true;
        }
        
        if (updateModel.UserRoleSd != UserRoleSd)
        {
            updatedUserRoleSd = new PropertyUpdated<UserRoleSd>(UserRoleSd, updateModel.UserRoleSd);
            UserRoleSd = updateModel.UserRoleSd;
            hasChanges = true;
        }
        
        if (updateModel.UserRoleBv != UserRoleBv)
        {
            updatedUserRoleSt = new PropertyUpdated<UserRoleSt>(UserRoleBv, updateModel.UserRoleBv);
            UserRoleBv = updateModel.UserRoleBv;
            hasChanges = true;
        }
        
        if (updateModel.UserRoleReport != UserRoleReport)
        {
            updatedUserRoleReport = new PropertyUpdated<UserRoleReport>(UserRoleReport, updateModel.UserRoleReport);
            UserRoleReport = updateModel.UserRoleReport;
            hasChanges = true;
        }
        
        if (updateModel.UserRoleScript != UserRoleScript)
        {
            updatedUserRoleScript = new PropertyUpdated<UserRoleScript>(UserRoleScript, updateModel.UserRoleScript);
            UserRoleScript = updateModel.UserRoleScript;
            hasChanges = true;
        }
        
        if (updateModel.ChatPermission != ChatPermission)
        {
            updatedChatPermission = new PropertyUpdated<ChatPermission>(ChatPermission, updateModel.ChatPermission);
            ChatPermission = updateModel.ChatPermission;
            hasChanges = true;
        }
        
        if (updateModel.Modules != Modules)
        {
            updatedModules = new PropertyUpdated<NVisionModules>(Modules, updateModel.Modules);
            Modules = updateModel.Modules;
            hasChanges = true;
        }
        
        if (updateModel.HasAccessToSmartTime != HasAccessToSmartTime)
        {
            updatedHasAccessToSmartTime = new PropertyUpdated<bool>(HasAccessToSmartTime, updateModel.HasAccessToSmartTime);
            HasAccessToSmartTime = updateModel.HasAccessToSmartTime;
            hasChanges = true;
        }
        
        if (updateModel.AccessDeniedToOthersUsers != AccessDeniedToOthersUsers)
        {
            updatedAccessDeniedToOthersUsers = new PropertyUpdated<bool>(AccessDeniedToOthersUsers, updateModel.AccessDeniedToOthersUsers);
            AccessDeniedToOthersUsers = updateModel.AccessDeniedToOthersUsers;
            hasChanges = true;
        }
        
        if (updateModel.HasAccessToSecurityDashboard != HasAccessToSecurityDashboard)
        {
            updatedHasAccessToSecurityDashboard = new PropertyUpdated<bool>(HasAccessToSecurityDashboard, updateModel.HasAccessToSecurityDashboard);
            HasAccessToSecurityDashboard = updateModel.HasAccessToSecurityDashboard;
            hasChanges = true;
        }
        
        if (updateModel.VncEnabled != VncEnabled)
        {
            updatedVncEnabled = new PropertyUpdated<bool>(VncEnabled, updateModel.VncEnabled);
            VncEnabled = updateModel.VncEnabled;
            hasChanges = true;
        }
        
        if (updateModel.AllowDesktopPreview != AllowDesktopPreview)
        {
            updatedAllowDesktopPreview = new PropertyUpdated<bool>(AllowDesktopPreview, updateModel.AllowDesktopPreview);
            AllowDesktopPreview = updateModel.AllowDesktopPreview;
            hasChanges = true;
        }
        
        if (updateModel.AccessToContactsPage != AccessToContactsPage)
        {
            updatedAccessToContactsPage = new PropertyUpdated<bool>(AccessToContactsPage, updateModel.AccessToContactsPage);
            AccessToContactsPage = updateModel.AccessToContactsPage;
            hasChanges = true;
        }
        
        if (updateModel.SmartTimePrivateTimeEnabled != SmartTimePrivateTimeEnabled)
        {
            updatedSmartTimePrivateTimeEnabled = new PropertyUpdated<bool>(SmartTimePrivateTimeEnabled, updateModel.SmartTimePrivateTimeEnabled);
            SmartTimePrivateTimeEnabled = updateModel.SmartTimePrivateTimeEnabled;
            hasChanges = true;
        }
        
        if (updateModel.JobTitle != JobTitle)
        {
            updatedJobTitle = new PropertyUpdated<string?>(JobTitle, updateModel.JobTitle);
            JobTitle = updateModel.JobTitle;
            hasChanges = true;
        }
        
        if (updateModel.MobilePhone != MobilePhone)
        {
            updatedMobilePhone = new PropertyUpdated<string?>(MobilePhone, updateModel.MobilePhone);
            MobilePhone = updateModel.MobilePhone;
            hasChanges = true;
        }
        
        if (updateModel.PhoneNumber != PhoneNumber)
        {
            updatedPhoneNumber = new PropertyUpdated<string?>(PhoneNumber, updateModel.PhoneNumber);
            PhoneNumber = updateModel.PhoneNumber;
            hasChanges = true;
        }
        
        if (updateModel.ActivationToken != ActivationToken)
        {
            ActivationToken = updateModel.ActivationToken;
        }
        
        if (updateModel.IsImportedFromActiveDirectory != IsImportedFromActiveDirectory)
        {
            updatedIsImportedFromActiveDirectory = new PropertyUpdated<bool>(IsImportedFromActiveDirectory, updateModel.IsImportedFromActiveDirectory);
            IsImportedFromActiveDirectory = updateModel.IsImportedFromActiveDirectory;
            hasChanges = true;
        }
        
        if (updateModel.IdUserSupervisor != IdSupervisor)
        {
            updatedIdUserSupervisor = new PropertyUpdated<int?>(IdSupervisor, updateModel.IdUserSupervisor);
            IdSupervisor = updateModel.IdUserSupervisor;
            hasChanges = true;
        }
        
        if (updateModel.UserRemoteAccessDeviceId != UserRemoteAccessDeviceId)
        {
            updatedUserRemoteAccessDeviceId = new PropertyUpdated<int?>(UserRemoteAccessDeviceId, updateModel.UserRemoteAccessDeviceId);
            UserRemoteAccessDeviceId = updateModel.UserRemoteAccessDeviceId;
            hasChanges = true;
        }

        if (updateModel.HasAccessToAllDepartments != HasAccessToAllDepartments)
        {
            updatedHasAccessToAllDepartments = new PropertyUpdated<bool>(HasAccessToAllDepartments, updateModel.HasAccessToAllDepartments);
            HasAccessToAllDepartments = updateModel.HasAccessToAllDepartments;
            hasChanges = true;

            // Switching to all departments empties the explicit list, because it is ignored while
            // HasAccessToAllDepartments is true. The event records the previous ids as the old
            // value and an empty list as the new value.
            if (updateModel.HasAccessToAllDepartments)
            {
                updatedHasAccessToDepartments = new PropertyUpdated<ICollection<int>>(
                    HasAccessToDepartments.Select(x => x.DepartmentId).ToList(), []);
                HasAccessToDepartments.Clear();
            }
            else
            {
                // Switching away from all departments rebuilds the list from the snapshot. The
                // event records an empty old value and the snapshot ids as the new value.
                updatedHasAccessToDepartments = new PropertyUpdated<ICollection<int>>(
                    [], updateModel.HasAccessToDepartments);

                HasAccessToDepartments.Clear();
                foreach (var departmentId in updateModel.HasAccessToDepartments)
                {
                    HasAccessToDepartments.Add(new UserDepartmentAccess(this, departmentId));
                }
            }
        }
        else
        {
            // SequenceEqual compares order as well as content. For example, current [1, 2] against
            // incoming [2, 1] counts as a change and publishes an event, even though both Except
            // calls return nothing and the collection is left as it is.
            if (!updateModel.HasAccessToDepartments.SequenceEqual(HasAccessToDepartments.Select(x => x.DepartmentId)))
            {
                hasChanges = true;

                updatedHasAccessToDepartments = new PropertyUpdated<ICollection<int>>(
                    HasAccessToDepartments.Select(x => x.DepartmentId).ToList(), updateModel.HasAccessToDepartments);

                // Except is set-based and lazy. It runs over the copied OldValue and NewValue
                // lists rather than over HasAccessToDepartments, so removing entries inside the
                // loop does not change the sequence being enumerated. Duplicate ids collapse, so
                // incoming [3, 3] adds department 3 once.
                var departmentsToRemove = updatedHasAccessToDepartments.Value.OldValue
                    .Except(updatedHasAccessToDepartments.Value.NewValue);

                var departmentsToAdd = updatedHasAccessToDepartments.Value.NewValue
                    .Except(updatedHasAccessToDepartments.Value.OldValue);

                foreach (var departmentId in departmentsToRemove)
                {
                    // Every id here came from the current collection, so First finds a match. Only
                    // one entry per id is removed.
                    var department =
                        HasAccessToDepartments.First(x => x.DepartmentId == departmentId);

                    HasAccessToDepartments.Remove(department);
                }

                foreach (var departmentId in departmentsToAdd)
                {
                    HasAccessToDepartments.Add(new UserDepartmentAccess(this, departmentId));
                }
            }
        }
        
        // No event is published when the snapshot matches the current state, so calling Update
        // repeatedly with the same data stays quiet.
        if (hasChanges)
        {
            PublishEvent(new UserUpdatedEvent(Id)
            {
                UserName = updatedUserName,
                Email = updatedEmail,
                Emails = updatedEmails,
                FullName = updatedFullName,
                ThumbnailPhotoHash = updatedThumbnailPhotoHash,
                Enabled = updatedEnabled,
                Activated = updatedActivated,
                UserRoleNv = updatedUserRoleNv,
                UserRoleHd = updatedUserRoleHd,
                UserRoleSd = updatedUserRoleSd,
                UserRoleBv = updatedUserRoleSt,
                UserRoleReport = updatedUserRoleReport,
                UserRoleScript = updatedUserRoleScript,
                ChatPermission = updatedChatPermission,
                Modules = updatedModules,
                HasAccessToSmartTime = updatedHasAccessToSmartTime,
                AccessDeniedToOthersUsers = updatedAccessDeniedToOthersUsers,
                HasAccessToSecurityDashboard = updatedHasAccessToSecurityDashboard,
                VncEnabled = updatedVncEnabled,
                AllowDesktopPreview = updatedAllowDesktopPreview,
                AccessToContactsPage = updatedAccessToContactsPage,
                SmartTimePrivateTimeEnabled = updatedSmartTimePrivateTimeEnabled,
                JobTitle = updatedJobTitle,
                MobilePhone = updatedMobilePhone,
                PhoneNumber = updatedPhoneNumber,
                IsImportedFromActiveDirectory = updatedIsImportedFromActiveDirectory,
                IdUserSupervisor = updatedIdUserSupervisor,
                UserRemoteAccessDeviceId = updatedUserRemoteAccessDeviceId,
                HasAccessToAllDepartments = updatedHasAccessToAllDepartments,
                HasAccessToDepartments = updatedHasAccessToDepartments,
            });
        }
    }
    
    /// <summary>
    /// Deleted = removed from AD and no longer in user list
    /// </summary>
    public void Delete()
    {
        // Delete is idempotent. A second call neither clears data again nor publishes another
        // UserDeletedEvent.
        if (Deleted)
        {
            return;
        }

        Deleted = true;
        // Personal fields are overwritten with empty strings, not null. A later Update therefore
        // sees null in the snapshot as a change from the empty string.
        ClearUserData();

        // MemberOf is not guarded here. If the backing field is null, Clear acts on a throwaway
        // collection and stored memberships are untouched.
        MemberOf.Clear();
        
        PublishEvent(new UserDeletedEvent(Id));
    }
    
    /// <summary>
    /// Blanks contact details and department access but leaves roles, flags and the account id in
    /// place. It throws when department access was not loaded, before any field is changed.
    /// </summary>
    public void ClearUserData()
    {
        if (!IsHasAccessToDepartmentsInitialized())
        {
            throw new InvalidOperationException("HasAccessToDepartments collection is not initialized.");
        }
        
        HasAccessToDepartments.Clear();
        UserName = string.Empty;
        FullName = string.Empty;
        Email = string.Empty;
        Emails = string.Empty;
        JobTitle = string.Empty;
        MobilePhone = string.Empty;
        PhoneNumber = string.Empty;
    }
    
    /// <summary>
    /// There is no duplicate check. Each call adds the group and publishes
    /// UserAddedToUserGroupEvent, even if the user is already a member.
    /// </summary>
    public void AddToGroup(UserGroup group)
    {
        if (!IsMemberOfInitialized())
        {
            throw new InvalidOperationException("MemberOf collection is not initialized.");
        }
        
        MemberOf.Add(group);
        
        PublishEvent(new UserAddedToUserGroupEvent(Id, group.Id));
    }
    
    public void RemovedFromGroup(UserGroup group)
    {
        if (!IsMemberOfInitialized())
        {
            throw new InvalidOperationException("MemberOf collection is not initialized.");
        }

        // No event is published when the user was not a member of the group.
        if (!MemberOf.Remove(group))
        {
            return;
        }
        
        PublishEvent(new UserRemovedFromUserGroupEvent(Id, group.Id));
    }
    
    
    /// <summary>
    /// The Merged flag is set on the other user, while the merge record is stored on this user. A
    /// user already flagged as merged is ignored, so it cannot be attached to a second account
    /// through this method.
    /// </summary>
    public void MergeUser(User userToMerge)
    {
        if (!IsUsersMergedInitialized())
        {
            throw new InvalidOperationException("UsersMerged collection is not initialized.");
        }

        if (userToMerge.Merged)
        {
            return;
        }

        userToMerge.Merged = true;
        
        UsersMerged.Add(new UserUserMerged(this, userToMerge.Id));
        
        PublishEvent(new UserMergedEvent(Id, userToMerge.Id));
    }
    
    /// <summary>
    /// The flag is cleared on the other user before the record is removed. If this user holds no
    /// matching record, the flag still ends up false and no event is published.
    /// </summary>
    public void UnMergeUser(User userToUnMerge)
    {
        if (!userToUnMerge.Merged)
        {
            return;
        }

        userToUnMerge.Merged = false;
        
        UnMergeUser(userToUnMerge.Id);
    }
    
    /// <summary>
    /// Removes the merge record by id. Nothing happens, and no UserUnMergedEvent is published, when
    /// no record matches. Only the first matching record is removed.
    /// </summary>
    public void UnMergeUser(int userToUnMergeId)
    {
        if (!IsUsersMergedInitialized())
        {
            throw new InvalidOperationException("UsersMerged collection is not initialized.");
        }
        
        var userMerged = UsersMerged.FirstOrDefault(u => u.UserMergedId == userToUnMergeId);
        if (userMerged == null)
        {
            return;
        }

        if (!UsersMerged.Remove(userMerged))
        {
            return;
        }

        PublishEvent(new UserUnMergedEvent(Id, userToUnMergeId));
    }
    #endregion
}
