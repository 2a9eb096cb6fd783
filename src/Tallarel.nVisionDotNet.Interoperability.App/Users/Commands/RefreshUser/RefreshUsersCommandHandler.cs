/*
 * Reconciles the local user store with the user list returned by the remote connector. The handler
 * takes snapshots of merge relations, department access and the active local users. It then walks
 * the remote list to create or update users and to bring each user's merge relations in line.
 * Local users missing from the remote list are unmerged and deleted. Users are collected into
 * added, updated and removed lists, and a final pass uses them to align group memberships. When
 * anything changed, a membership sync is attached to the unit of work's SavedChanges event.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Services;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Filter;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Filter;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models;
using Mapster;
using MapsterMapper;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Commands.RefreshUser;

/// <summary>
/// Dependencies come in through the primary constructor; the unit of work is the one registered
/// under the "Interoperability" key.
/// </summary>
public sealed class RefreshUsersCommandHandler(IMapper mapper,
                                        IUserConnector userConnector,
                                        IUserRepository userRepository,
                                        IUserGroupRepository userGroupRepository,
                                        [FromKeyedServices("Interoperability")] IUnitOfWork unitOfWork,
                                        IUserGroupMembershipRefreshService userGroupMembershipRefreshService) : ICommandHandler<RefreshUsersCommand>
{
    private IMapper _mapper = mapper;
    private IUserConnector _userConnector = userConnector;
    private IUserRepository _userRepository = userRepository;
    private IUserGroupRepository _userGroupRepository = userGroupRepository;
    private IUnitOfWork _unitOfWork = unitOfWork;
    private IUserGroupMembershipRefreshService _userGroupMembershipRefreshService = userGroupMembershipRefreshService;

    public async Task Handle(RefreshUsersCommand request, CancellationToken cancellationToken)
    {
        // Both snapshots are loaded once and reused by the local functions below, instead of being
        // queried per user.
        var mergeRelations = await _userRepository.GetAllMergeRelations(cancellationToken);
        var userDepartmentAccess = await _userRepository.GetAllUserDepartmentAccess(cancellationToken);

        var localUsers = await _userRepository.GetAllAsync(filters: [new NotDeletedNotMergedFilter()], cancellationToken: cancellationToken);
        var listResult = await _userConnector.GetUsersAsync(cancellationToken);
        // A null result or null list becomes empty. In that case the second loop deletes every
        // user in localUsers, since none of them appear remotely.
        var remoteUsers = listResult?.List ?? [];

        // Only active users are cached here. Any other id falls through to a direct lookup.
        var usersLocalCache = localUsers.ToDictionary(u => u.Id, u => u);

        var added = new List<User>(remoteUsers.Count);
        var updated = new List<User>(remoteUsers.Count);
        var removed = new List<User>(remoteUsers.Count);

        foreach (var remoteUser in remoteUsers)
        {
            // The direct lookup finds users that the filtered query left out, such as deleted or
            // merged ones, so they are reused rather than created a second time.
            if (!usersLocalCache.TryGetValue(remoteUser.Id, out var localUser))
            {
                localUser = await _userRepository.GetByIdAsync(remoteUser.Id, cancellationToken);
            }

            if (localUser is not null)
            {
                EnsureHasAccessToDepartmentsInitialized(localUser);

                // A merged user that now appears in the remote list on its own is detached from
                // every user that had merged it.
                if (localUser.Merged)
                {
                    await RemoveFromPrimaryUsersAsync(localUser);
                }

                // A deleted user that shows up remotely again goes to added. The membership pass
                // then gives it the remote groups, as it does for a brand-new user.
                if (!localUser.Deleted)
                {
                    updated.Add(localUser);
                }
                else
                {
                    added.Add(localUser);
                }

                var updateModel = _mapper.Map<UserUpdateModel>(remoteUser);
                localUser.Update(updateModel);
            }
            else
            {
                var updateModel = _mapper.Map<UserUpdateModel>(remoteUser);
                localUser = await _userRepository.AddAsync(User.Create(remoteUser.Id, updateModel), cancellationToken);
                added.Add(localUser);
            }

            // This runs for new and existing users alike and compares against the merge-relation
            // snapshot taken before the loop. Changes made earlier in this loop are therefore not
            // seen in that list.
            await EnsureMergeRelationsIsUpToDate(remoteUser, localUser);

            localUser = null;
        }

        // Merged users are not in localUsers, so they are never deleted here. A merged user that
        // vanishes remotely is deleted in EnsureMergeRelationsIsUpToDate once its primary drops
        // it.
        foreach (var localUser in localUsers.Where(user => remoteUsers.All(u => u.Id != user.Id)))
        {
            if (!localUser.Deleted)
            {
                // The unmerge happens before Delete, so users that were merged into the deleted
                // one have their data cleared.
                await UnMergeUserDataAsync(localUser);
                await EnsureMemberOfIsInitializedAsync(localUser);
                EnsureHasAccessToDepartmentsInitialized(localUser);

                localUser.Delete();
                removed.Add(localUser);
            }
        }

        // The sync is registered only if a user was removed or some membership changed. It is
        // deferred until the unit of work raises SavedChanges, so it runs against saved data.
        if (await UpdateUserGroupMemberShips())
        {
            _unitOfWork.SavedChanges += async _ => await _userGroupMembershipRefreshService.SyncUserGroupMembershipsAsync();
        }

        // The local functions below close over this call's snapshots, result lists, remote users
        // and cancellation token.
        return;

        // This is a breadth-first walk over users merged into the deleted user, following nested
        // merges through UsersMerged. The visited set keeps every id from being queued twice, so
        // a cycle or a user reached by two paths is cleared once.
        async Task UnMergeUserDataAsync(User localUser)
        {
            var queue = new Queue<int>();
            var visited = new HashSet<int>();

            // The walk is seeded from the start-of-call snapshot, not from the entity's
            // UsersMerged collection.
            foreach (var userGroupUserMerged in mergeRelations.Where(x => x.UserId == localUser.Id))
            {
                if (!visited.Contains(userGroupUserMerged.UserMergedId))
                {
                    queue.Enqueue(userGroupUserMerged.UserMergedId);
                    visited.Add(userGroupUserMerged.UserMergedId);
                }
            }

            while (queue.Any())
            {
                var userMergedId = queue.Dequeue();
                // UsersMerged is included so that the user's own merged users can be queued for
                // the next level.
                var user = await _userRepository.GetByIdAsync(userMergedId, [new IncludeMany<User, UserUserMerged>(x => x.UsersMerged)], cancellationToken);

                if (user is not null)
                {
                    // Department access is filled from the snapshot before ClearUserData runs on
                    // the user.
                    EnsureHasAccessToDepartmentsInitialized(user);

                    user.ClearUserData(); // Clear user data from merged users if it's a primary user

                    foreach (var userGroupUserMerged in user.UsersMerged)
                    {
                        if (!visited.Contains(userGroupUserMerged.UserMergedId))
                        {
                            queue.Enqueue(userGroupUserMerged.UserMergedId);
                            visited.Add(userGroupUserMerged.UserMergedId);
                        }
                    }
                }
            }
        }

        async Task RemoveFromPrimaryUsersAsync(User localUser)
        {
            // The lookup loads the users returned for this id, with their merge lists included, so
            // UnMergeUser can edit those lists.
            var primaryUsers = await _userRepository.GetAllAsync([new PrimaryUserFilter(localUser.Id)], [new IncludeMany<User, UserUserMerged>(x => x.UsersMerged)], cancellationToken);
            foreach (var primaryUser in primaryUsers)
            {
                primaryUser.UnMergeUser(localUser);
            }
        }

        async Task EnsureMemberOfIsInitializedAsync(User localUser)
        {
            if (!localUser.IsMemberOfInitialized())
            {
                // If the database no longer has the user, MemberOf is left untouched.
                var dbUser = await _userRepository.GetByIdAsync(localUser.Id, [new IncludeMany<User, UserGroup>(x => x.MemberOf)], cancellationToken);

                if (dbUser is not null)
                {
                    localUser.MemberOf = dbUser.MemberOf;
                }
            }
        }

        void EnsureHasAccessToDepartmentsInitialized(User localUser)
        {
            if (!localUser.IsHasAccessToDepartmentsInitialized())
            {
                // Users with no snapshot rows get an empty list rather than staying uninitialized.
                localUser.HasAccessToDepartments = userDepartmentAccess.Where(x => x.UserId == localUser.Id).ToList();
            }
        }

        async Task<bool> UpdateUserGroupMemberShips()
        {
            // Any deletion alone is enough to trigger the later sync.
            var isChanged = removed.Any();

            foreach (var localUser in added)
            {
                // Sync user groups
                var remoteUserMemberOf = remoteUsers.Single(rg => rg.Id == localUser.Id).MemberOf?.ToArray() ?? [];

                if (remoteUserMemberOf.Any())
                {
                    // Ids with no matching group in the repository are skipped silently. Added
                    // users only gain groups; none of their existing memberships are removed here.
                    var userGroups = await _userGroupRepository.GetAllAsync(filters: [new UserGroupIdsFilter(remoteUserMemberOf)], cancellationToken: cancellationToken);
                    foreach (var userGroup in userGroups)
                    {
                        localUser.AddToGroup(userGroup);
                    }

                    isChanged = true;
                }
            }

            foreach (var localUser in updated)
            {
                var remoteUser = remoteUsers.Single(rg => rg.Id == localUser.Id);
                var remoteGroupIds = remoteUser.MemberOf?.ToArray() ?? [];

                await EnsureMemberOfIsInitializedAsync(localUser);

                // The ids are compared as sorted sequences. For example, remote [3,1] and local
                // [1,3] are equal and the user is skipped, but a duplicate such as remote [1,1]
                // against local [1] counts as a change.
                if(remoteGroupIds.Order().SequenceEqual(localUser.MemberOf.Select(x => x.Id).Order()))
                {
                    continue;
                }

                var localGroupIds = localUser.MemberOf.Select(x => x.Id).ToArray();
                var groupIdsToAdd = remoteGroupIds.Where(x => !localGroupIds.Contains(x)).ToArray();
                // Example: remote [1,2] against local [1,3] gives groupIdsToAdd [2] and
                // groupIdsToRemove [3].
                var groupIdsToRemove = localGroupIds.Where(x => !remoteGroupIds.Contains(x)).ToArray();

                var groupsToAdd = await _userGroupRepository.GetAllAsync(filters: [new UserGroupIdsFilter(groupIdsToAdd)], cancellationToken: cancellationToken);
                foreach (var userGroup in groupsToAdd)
                {
                    localUser.AddToGroup(userGroup);
                }

                // The groups to remove are copied to an array first, so removing them does not
                // modify MemberOf while it is being enumerated.
                var groupsToRemove = localUser.MemberOf.Where(x => groupIdsToRemove.Contains(x.Id)).ToArray();
                foreach (var userGroup in groupsToRemove)
                {
                    localUser.RemovedFromGroup(userGroup);
                }

                isChanged = true;
            }

            return isChanged;
        }

        async Task<bool> EnsureMergeRelationsIsUpToDate(RemoteUser remoteUser, User localUser)
        {
            var changed = false;
            var localMergeRelations = mergeRelations.Where(x => x.UserId == localUser.Id).ToList();
            // OrderBy followed by Distinct keeps the sorted order. For example, [5,2,5] becomes
            // [2,5], so both sides compare as sorted sets.
            var localMergedRelationIds = localMergeRelations
                .Select(x => x.UserMergedId)
                .OrderBy(x => x)
                .Distinct()
                .ToArray();

            var remoteMergedRelationIds = (remoteUser.MergedUsers ?? [])
                .OrderBy(x => x)
                .Distinct()
                .ToArray();

            if (remoteMergedRelationIds.SequenceEqual(localMergedRelationIds) is false)
            {
                if (!localUser.IsUsersMergedInitialized())
                {
                    // UsersMerged is seeded from the snapshot so that MergeUser and UnMergeUser
                    // work on the current relations.
                    localUser.UsersMerged = localMergeRelations;
                }

                // Example: remote [2,5] against local [2,7] merges 5 and unmerges 7.
                var relationIdsToAdd = remoteMergedRelationIds.Except(localMergedRelationIds);
                var removedRelations = localMergedRelationIds.Except(remoteMergedRelationIds);

                foreach (var userGroupUserMerged in relationIdsToAdd)
                {
                    var mergedUser = await _userRepository.GetByIdAsync(userGroupUserMerged, cancellationToken);
                    if (mergedUser is not null)
                    {
                        localUser.MergeUser(mergedUser);
                    }
                }

                foreach (var mergedUserId in removedRelations)
                {
                    var mergedUser = await _userRepository.GetByIdAsync(mergedUserId, cancellationToken);
                    if (mergedUser is not null)
                    {
                        localUser.UnMergeUser(mergedUser);

                        // A user dropped from the merge list that has no remote entry of its own
                        // is deleted here. The second loop skips it because merged users are not
                        // in localUsers.
                        if (!remoteUsers.Any(x => x.Id == mergedUser.Id))
                        {
                            await EnsureMemberOfIsInitializedAsync(mergedUser);
                            EnsureHasAccessToDepartmentsInitialized(mergedUser);
                            mergedUser.Delete();
                        }
                    }
                    else
                    {
                        // When the merged user no longer exists, the relation is removed by id
                        // alone.
                        localUser.UnMergeUser(mergedUserId);
                    }
                }
            }

            return changed;
        }
    }
}
