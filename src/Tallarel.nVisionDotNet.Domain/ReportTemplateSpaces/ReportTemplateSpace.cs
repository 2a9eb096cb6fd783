using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;
using Tallarel.nVisionDotNet.Domain.Extensions;
using Tallarel.nVisionDotNet.Domain.Users;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;

/// <summary>
/// Aggregate for a report space; access is either administrators only or administrators plus listed
/// user groups.
/// </summary>
public sealed class ReportTemplateSpace : AuditableAggregateRoot<Guid>, ISoftDelete
{
    public string Name { get; private set; }
    public ReportTemplateSpaceVisibility Visibility { get; private set; }
    public bool SoftDeleted { get; set; }

    /// <summary>
    /// Identifier of the predefined Report Space (e.g. 'Reports').<br/>
    /// Null for not predefined Report Space.
    /// </summary>
    public string? Code { get; private set; }
    public string? Description { get; private set; }
    public bool IsPredefined { get; private set; }
    public PredefinedSpaceType? PredefinedSpaceType { get; private set; }

    /// <summary>
    /// For the predefined customization Report Space all users can create reports, thus its (Access) User Group list is going to be unused.<br/>
    /// For other situations it is going to serve as User Group based security provision.
    /// </summary>
    public IReadOnlyCollection<ReportTemplateSpaceUserGroup> UserGroups => _userGroups;
    public bool IsActive { get; private set; } = true;

    private readonly List<ReportTemplateSpaceUserGroup> _userGroups = [];

    // Navigational properties
    public User? CreatedByUser { get; private set; }
    public User? UpdatedByUser { get; private set; }

    private ReportTemplateSpace() { }

    /// <summary>
    /// Default visibility is Admin; group ids are added as given, even when visibility is Admin or
    /// ids repeat.
    /// </summary>
    public static ReportTemplateSpace Create(string name, ReportTemplateSpaceVisibility visibility = ReportTemplateSpaceVisibility.Admin, IReadOnlyCollection<int>? userGroupIds = null, string? description = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(name, nameof(name));

        var space = new ReportTemplateSpace
        {
            Id = NewId.NextGuid(),
            Name = name,
            Visibility = visibility,
            Description = description.NormalizeDescription()
        };

        if (userGroupIds is not null)
        {
            foreach (var id in userGroupIds)
                space._userGroups.Add(new ReportTemplateSpaceUserGroup(id));
        }

        space.PublishEvent(new ReportTemplateSpaceCreatedEvent(space.Id, space.Name));

        return space;
    }

    /// <summary>
    /// Built through Create, so a predefined space still raises ReportTemplateSpaceCreatedEvent,
    /// unlike predefined templates, and then starts inactive.
    /// </summary>
    public static ReportTemplateSpace CreatePredefined(string code, string name, PredefinedSpaceType predefinedSpaceType)
    {
        var space = ReportTemplateSpace.Create(name);
        space.Code = code;
        space.IsPredefined = true;
        space.PredefinedSpaceType = predefinedSpaceType;
        space.IsActive = false;
        return space;
    }

    public ReportTemplateSpace Rename(string name)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(name, nameof(name));

        // Predefined spaces keep their name.
        if (Name == name || IsPredefined)
            return this;

        PublishEvent(new ReportTemplateSpaceNameChangedEvent(Id, Name, name));
        Name = name;
        return this;
    }

    /// <summary>
    /// Applies a single visibility/user group state:
    ///   - <see cref="ReportTemplateSpaceVisibility.Admin"/>: clears user groups.
    ///   - <see cref="ReportTemplateSpaceVisibility.AdminAndUserGroup"/>: user groups are reconciled — missing groups
    ///     are added (ReportTemplateSpaceUserGroupsAddedEvent), stale ones removed (ReportTemplateSpaceUserGroupsRemovedEvent).
    ///     A null/empty <paramref name="userGroupIds"/> clears all user groups.
    ///     Predefined customization Report Space: always a no-op.
    /// Raises ReportTemplateSpaceVisibilityChangedEvent if the visibility changes.
    /// </summary>
    public ReportTemplateSpace ChangeVisibility(ReportTemplateSpaceVisibility visibility, IReadOnlyCollection<int>? userGroupIds = null)
    {
        // The customization space lets all users create reports, so its visibility and groups
        // never change.
        if (PredefinedSpaceType == Domain.ReportTemplateSpaces.PredefinedSpaceType.Customization)
            return this;

        if (visibility == ReportTemplateSpaceVisibility.AdminAndUserGroup)
        {
            // Null becomes empty so every existing group is removed as stale.
            userGroupIds ??= [];

            // Addition of user groups
            var allUgIds = _userGroups.Select(x => x.UserGroupId);
            // Distinct keeps repeated ids in the input from adding the same group twice.
            var missingUGIds = userGroupIds.Except(allUgIds).Distinct().ToList();
            if (missingUGIds.Count > 0)
            {
                foreach (var id in missingUGIds)
                    _userGroups.Add(new ReportTemplateSpaceUserGroup(id));

                PublishEvent(new ReportTemplateSpaceUserGroupsAddedEvent(Id, Name, missingUGIds));
            }

            // Removal of user groups
            var stale = _userGroups.Where(x => !userGroupIds.Contains(x.UserGroupId)).ToList();
            if (stale.Count > 0)
            {
                foreach (var ug in stale)
                    _userGroups.Remove(ug);

                PublishEvent(new ReportTemplateSpaceUserGroupsRemovedEvent(Id, Name, stale.Select(x => x.UserGroupId).ToList()));
            }
        }

        // Group reconciliation above still happens when visibility is unchanged; only the
        // visibility event is skipped.
        if (Visibility == visibility)
            return this;

        // Leaving AdminAndUserGroup drops all groups, with no removed-groups event.
        if (visibility != ReportTemplateSpaceVisibility.AdminAndUserGroup && _userGroups.Count != 0)
            _userGroups.Clear();

        PublishEvent(new ReportTemplateSpaceVisibilityChangedEvent(Id, Name, oldVisibility: Visibility, newVisibility: visibility));
        Visibility = visibility;
        return this;
    }

    /// <summary>
    /// Updates Description and raises ReportTemplateSpaceDescriptionChangedEvent if the (normalized) description changes.
    /// No-op if the Report Space is predefined.
    /// </summary>
    public ReportTemplateSpace SetDescription(string? description)
    {
        var newDescription = description.NormalizeDescription();

        // Predefined spaces keep their description.
        if (Description == newDescription || IsPredefined)
            return this;

        PublishEvent(new ReportTemplateSpaceDescriptionChangedEvent(Id, Name, Description, newDescription));
        Description = newDescription;
        return this;
    }

    /// <summary>
    /// Turns the Report Space into a custom, active one: clears Code and PredefinedSpaceType.
    /// </summary>
    public ReportTemplateSpace MarkAsNotPredefined()
    {
        // Clearing Code removes the predefined role tied to it.
        Code = null;
        IsPredefined = false;   // customer instance
        PredefinedSpaceType = null;
        IsActive = true;     // no longer calendar/license dependent
        return this;
    }

    /// <summary>
    /// Predefined Report Template Spaces are never deactivated; always throws to reject such calls.
    /// </summary>
    public ReportTemplateSpace Deactivate()
    {
        throw new NotSupportedException("Deactivating a predefined report template space is not supported - once activated based on a held license, it stays active permanently (historical data access).");
    }

    /// <summary>
    /// License-driven synchronization of a predefined Report Template Space. Sets IsPredefined, Code
    /// (which grants the predefined role) and PredefinedSpaceType together.
    /// </summary>
    public ReportTemplateSpace RestorePredefined(string code, PredefinedSpaceType predefinedSpaceType)
    {
        // Does not touch SoftDeleted, IsActive, Name or Description, and raises no event.
        Code = code;
        PredefinedSpaceType = predefinedSpaceType;
        IsPredefined = true;
        return this;
    }
}
