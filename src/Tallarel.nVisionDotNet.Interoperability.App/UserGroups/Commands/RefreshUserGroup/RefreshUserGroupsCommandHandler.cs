/*
 * Reconciles the locally stored user groups with the list fetched from the remote connector.
 * Handle loads the non-deleted local groups. For each remote group it either updates a local row,
 * including a soft-deleted one, or creates a new row, and it soft-deletes local groups that are
 * missing remotely. RestoreGroups then reconciles parent-group (MemberOf) links for the added and
 * updated groups. If anything changed, a handler is attached to the unit of work's SavedChanges
 * event so memberships are synced after a save. Handle itself never saves.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Filter;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Commands;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups;
using Mapster;
using MapsterMapper;
using System.Diagnostics.CodeAnalysis;
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Services;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Commands.RefreshUserGroup;

[SuppressMessage("Maintainability", "CA1515:Consider making public types internal")]
public sealed class RefreshUserGroupsCommandHandler(
    IMapper mapper,
    IUserGroupConnector userGroupConnector,
    IUserGroupRepository userGroupRepository,
    [FromKeyedServices("Interoperability")] IUnitOfWork unitOfWork,
    IUserGroupMembershipRefreshService userGroupMembershipRefreshService) : ICommandHandler<RefreshUserGroupsCommand>
{
    public async Task Handle(RefreshUserGroupsCommand request, CancellationToken cancellationToken)
    {
        // Only non-deleted groups are loaded, so soft-deleted rows are absent from the cache built
        // below.
        var localGroups = await userGroupRepository.GetAllAsync<UserGroup, int>([new NotDeletedFilter()], cancellationToken);
        var remoteGroupResult = await userGroupConnector.GetUserGroupsAsync(cancellationToken);
        // A null connector result counts as an empty list, which makes every non-deleted local
        // group count as removed.
        var remoteGroups = remoteGroupResult?.List ?? Array.Empty<Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models.RemoteUserGroup>();

        var usersLocalCache = localGroups.ToDictionary(u => u.Id, u => u);
        List<UserGroup> added = new(remoteGroups.Count);
        List<UserGroup> updated = new(remoteGroups.Count);
        List<UserGroup> removed = new(remoteGroups.Count);

        foreach (var remoteGroup in remoteGroups)
        {
            if (!usersLocalCache.TryGetValue(remoteGroup.Id, out var localGroup))
            {
                // A cache miss falls back to a by-id query, so a row outside the non-deleted set
                // can still be found and handled by the Deleted branch below.
                localGroup = await userGroupRepository.GetByIdAsync(remoteGroup.Id, cancellationToken);
            }

            var localGroupModel = mapper.Map<UserGroupUpdateModel>(remoteGroup);

            if (localGroup is not null)
            {
                if (localGroup.Deleted)
                {
                    // A soft-deleted group that reappears remotely is treated as added, so
                    // RestoreGroups rebuilds its parent links from the remote MemberOf instead of
                    // diffing them.
                    added.Add(localGroup);
                }
                else
                {
                    updated.Add(localGroup);
                }

                // Deleted is read before Update runs, so the classification above reflects the
                // stored state.
                localGroup.Update(localGroupModel);
            }
            else
            {
                localGroup = await userGroupRepository.AddAsync(UserGroup.Create(remoteGroup.Id, localGroupModel), cancellationToken);
                added.Add(localGroup);
            }
        }

        // These are local groups whose id appears nowhere in the remote list.
        foreach (var localGroup in localGroups.Where(user => remoteGroups.All(u => u.Id != user.Id)))
        {
            if (localGroup.Deleted) continue;

            // MemberOf is loaded before Delete so the group's parent links are present on the
            // tracked instance.
            await InitializeMemberOf(localGroup, cancellationToken);
            localGroup.Delete();

            removed.Add(localGroup);
        }

        if (await RestoreGroups(remoteGroups, added, updated, removed, cancellationToken))
        {
            // The sync is deferred until SavedChanges fires, so it runs against committed data.
            unitOfWork.SavedChanges += async _ =>
            {
                await userGroupMembershipRefreshService.SyncUserGroupMembershipsAsync();
            };
        }
    }

    /// <summary>
    /// Fetches the group again with MemberOf included, but only when the collection is not yet
    /// initialized, and copies it onto the tracked instance.
    /// </summary>
    private async Task InitializeMemberOf(UserGroup localGroup, CancellationToken cancellationToken)
    {
        if (!localGroup.IsMemberOfInitialized())
        {
            var actualUserGroup = await userGroupRepository.GetByIdAsync(localGroup.Id, [
                new IncludeMany<UserGroup, UserGroup>(x => x.MemberOf)
            ], cancellationToken);

            if (actualUserGroup is not null)
            {
                localGroup.MemberOf = actualUserGroup.MemberOf;
            }
        }
    }


    private async Task<bool> RestoreGroups(
        ICollection<Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models.RemoteUserGroup> remoteGroups,
        IEnumerable<UserGroup> added, 
        IEnumerable<UserGroup> updated,
        IEnumerable<UserGroup> removed,
        CancellationToken cancellationToken)
    {
        // Any removal alone is enough to trigger a membership sync.
        var restoredSomeGroups = removed.Any();
        
        foreach (var localGroup in added)
        {
            // Every group in added came from remoteGroups, so a match exists. A duplicate remote
            // id would make Single throw.
            var groupIds = remoteGroups.Single(rg => rg.Id == localGroup.Id).MemberOf?.ToArray() ?? [];
            if (!groupIds.Any()) continue;
            
            // Parent ids with no local row are not returned and are therefore skipped.
            var parentGroups = await userGroupRepository.GetAllAsync<UserGroup, int>([
                new UserGroupIdsFilter(groupIds)
            ], cancellationToken);

            foreach (var group in parentGroups)
            {
                localGroup.AddToParentGroup(group);
            }

            restoredSomeGroups = true;
        }

        foreach (var localGroup in updated)
        {
            var remoteGroup = remoteGroups.Single(rg => rg.Id == localGroup.Id);
            
            var remoteGroupIds = remoteGroup.MemberOf?.ToArray() ?? [];
            
            await InitializeMemberOf(localGroup, cancellationToken);
            // The comparison ignores order. For example, remote [3,1] and local [1,3] compare
            // equal, so the group is left unchanged.
            if (remoteGroupIds.Order().SequenceEqual(localGroup.MemberOf.Select(x => x.Id).Order()))
            {
                continue;
            }

            var localGroupIds = localGroup.MemberOf.Select(x => x.Id).ToArray();
            // For example, remote [1,2] and local [2,3] give ids to add [1] and ids to remove [3].
            var groupIdsChanges = remoteGroupIds.Where(x => !localGroupIds.Contains(x)).ToArray();
            var needToBeRemove = localGroupIds.Where(x => !remoteGroupIds.Contains(x)).ToArray();

            var parentGroups = await userGroupRepository.GetAllAsync<UserGroup, int>([
                new UserGroupIdsFilter(groupIdsChanges)
            ], cancellationToken);

            foreach (var group in parentGroups)
            {
                localGroup.AddToParentGroup(group);
            }
            
            // The matches are copied first so that removals don't change the collection being
            // enumerated.
            foreach (var groupToDelete in localGroup.MemberOf.Where(x => needToBeRemove.Contains(x.Id)).ToArray())
            {
                localGroup.RemovedFromParentGroup(groupToDelete);
            }
            
            restoredSomeGroups = true;
        }

        return restoredSomeGroups;
    }
}
