/*
 * Brings one local user in line with the record the external user connector returns for the same
 * id. Handle loads both and takes one of three paths: it deletes the local user when the remote
 * one is gone, creates it when only the remote one exists, and updates it when both exist. When
 * both are missing, nothing happens. The create and update paths reconcile group memberships and
 * merged-user links through set differences. The delete path walks the merge chain and clears the
 * data of the merged users. Department access is loaded onto a local user before it is changed.
 */
#region

using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Services;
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

#endregion

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Commands.RefreshUser;

/// <summary>
/// Changes entities through the repositories and the keyed "Interoperability" unit of work, but
/// never saves; saving happens outside this handler.
/// </summary>
public sealed class RefreshUserCommandHandler(
    IMapper mapper,
    IUserConnector userConnector,
    IUserRepository userRepository,
    IUserGroupRepository userGroupRepository,
    [FromKeyedServices("Interoperability")] IUnitOfWork unitOfWork,
    IUserGroupMembershipRefreshService userGroupMembershipRefreshService)
    : ICommandHandler<RefreshUserCommand>
{
    public async Task Handle(RefreshUserCommand request, CancellationToken cancellationToken)
    {
        // Read user
        User? localUser = await userRepository.GetByIdAsync(request.UserId,
            [
                new IncludeMany<User, UserUserMerged>(x => x.UsersMerged),
                new IncludeMany<User, UserGroup>(x => x.MemberOf)
            ],
            cancellationToken
        );
        // Read user from detector
        var externalUser = await userConnector.GetUserByIdAsync(request.UserId, cancellationToken);

        // initialize access to departments
        if (localUser != null)
            await InitializeAccessToDepartments(localUser, cancellationToken);

        // Only the delete path and the group reconciliation set this flag, so a profile update
        // with no group change leaves it false.
        var changed = false;

        // External is null but local is not - delete user
        if (localUser != null && externalUser == null)
        {
            // An already deleted user is skipped, so refreshing a user that is still missing
            // neither clears merged data again nor schedules a membership sync.
            if (!localUser.Deleted)
            {
                // Clearing walks the UsersMerged collection loaded above, so it must run before
                // Delete changes the user's state.
                await ClearMergedUsersData(localUser, cancellationToken);
                // change state
                localUser.Delete();
                changed = true;
            }
        }
        // External is NOT null but local is - create user
        else if (localUser == null && externalUser != null)
        {
            var externalModel = mapper.Map<UserUpdateModel>(externalUser);
            // The new user takes the external user's id, so the local and remote records share the
            // same key.
            var user = await userRepository.AddAsync(User.Create(externalUser.Id, externalModel), cancellationToken);

            changed = await RestoreGroups(externalUser, user, cancellationToken);
            await RestoreMergedUsers(externalUser, user, cancellationToken);
        }
        // Exist in both - update changes
        else if (localUser != null && externalUser != null)
        {
            // A local user flagged as merged is first dropped from every user returned by
            // PrimaryUserFilter for its id.
            if (localUser.Merged)
            {
                await DeleteMergingRelationsForUnMergedUser(localUser, cancellationToken);
            }

            var userUpdate = mapper.Map<UserUpdateModel>(externalUser);
            localUser.Update(userUpdate);

            changed = await RestoreGroups(externalUser, localUser, cancellationToken);
            await RestoreMergedUsers(externalUser, localUser, cancellationToken);
        }

        // The sync is attached to the SavedChanges event instead of running here, so it runs after
        // the unit of work saves, not inside this handler.
        if (changed)
            unitOfWork.SavedChanges += async _ =>
                await userGroupMembershipRefreshService.SyncUserGroupMembershipsAsync(request.UserId);
    }

    private async Task<bool> RestoreGroups(RemoteUser remoteUser, User localUser, CancellationToken cancellationToken)
    {
        var changed = false;
        
        // Example: local groups {1,2} and remote groups {2,3} give added {3} and removed {1}.
        // Except also drops duplicates, so a group id listed twice remotely is added once.
        var localRelations = localUser.MemberOf.ToList();
        var externalGroups = (remoteUser.MemberOf ?? []).ToList();
        
        var addedNewRelations = externalGroups.Except(localRelations.Select(x => x.Id));
        var removedRelations  = localRelations.Select(x => x.Id).Except(externalGroups);

        foreach (var groupId in addedNewRelations)
        {
            var group = await userGroupRepository.GetByIdAsync(groupId, cancellationToken: cancellationToken);

            // Ids with no stored group are skipped and do not count as a change.
            if (group != null)
            {
                changed = true;
                localUser.AddToGroup(group);
            }
        }

        foreach (var groupId in removedRelations)
        {
            var group = await userGroupRepository.GetByIdAsync(groupId, cancellationToken: cancellationToken);

            if (group != null)
            {
                changed = true;
                localUser.RemovedFromGroup(group);
            }
        }

        return changed;
    }

    private async Task<bool> RestoreMergedUsers(RemoteUser remoteUser, User localUser, CancellationToken cancellationToken)
    {
        var changed = false;

        // Sorting and Distinct put both arrays in one canonical form, so SequenceEqual acts as a
        // set test. Remote [5,3,5] and local [3,5] both become [3,5], and nothing is touched.
        var localRelations = localUser.UsersMerged.Select(x => x.UserMergedId).OrderBy(x => x).Distinct().ToArray();
        var remoteRelations = (remoteUser.MergedUsers ?? []).OrderBy(x => x).Distinct().ToArray();

        if (!remoteRelations.SequenceEqual(localRelations))
        {
            var addedNewRelations = remoteRelations.Except(localRelations);
            var removedRelations  = localRelations.Except(remoteRelations);
            
            foreach (var userId in addedNewRelations)
            {
                var mergedUser = await userRepository.GetByIdAsync(userId, cancellationToken: cancellationToken);
                // Remote merged ids with no local user are skipped. The next refresh compares them
                // again.
                if (mergedUser != null)
                {
                    localUser.MergeUser(mergedUser);
                }
            }

            foreach (var mergedUserId in removedRelations)
            {
                var mergedUser = await userRepository.GetByIdAsync(mergedUserId, cancellationToken: cancellationToken);

                if (mergedUser != null)
                {
                    localUser.UnMergeUser(mergedUser);
                }
                else
                {
                    // No local user exists for this id, so the link is removed by id alone.
                    localUser.UnMergeUser(mergedUserId);
                }
            }
        }

        return changed;
    }

    private async Task ClearMergedUsersData(User localUser, CancellationToken cancellationToken)
    {
        // This is a breadth-first walk over the merge chain. Users merged into merged users are
        // cleared too. The processed set keeps every merged user from being queued twice, so a
        // cycle or a user reached by two paths is cleared once.
        var queue     = new Queue<int>();
        var processed = new HashSet<int>();

        foreach (var y in localUser.UsersMerged)
        {
            if (!processed.Contains(y.UserMergedId))
            {
                queue.Enqueue(y.UserMergedId);
                processed.Add(y.UserMergedId);
            }
        }

        while (queue.Any())
        {
            var mergedUserId = queue.Dequeue();

            // Each merged user is loaded with its own UsersMerged so the walk can go one level
            // deeper.
            var mergedUser = await userRepository.GetByIdAsync(mergedUserId, [new IncludeMany<User, UserUserMerged>(x => x.UsersMerged)], cancellationToken: cancellationToken);
            if (mergedUser == null)
                continue;

			// initialize access to departments
			await InitializeAccessToDepartments(mergedUser, cancellationToken);

            // Department access is initialised just above, which keeps the same load-before-change
            // order that Handle uses for the main user.
            mergedUser.ClearUserData();

            foreach (var y in mergedUser.UsersMerged)
                if (processed.Add(y.UserMergedId))
                    queue.Enqueue(y.UserMergedId);
        }
    }

    private async Task DeleteMergingRelationsForUnMergedUser(User localUser, CancellationToken cancellationToken)
    {
        // Loads every user that PrimaryUserFilter matches for this id, together with its merged
        // links, so that UnMergeUser can find and remove the relation.
        var usersUserMerged   = await userRepository.GetAllAsync([new PrimaryUserFilter(localUser.Id)], [new IncludeMany<User, UserUserMerged>(x => x.UsersMerged)], cancellationToken);

        foreach (var userUserMergedRelation in usersUserMerged)
        {
            userUserMergedRelation.UnMergeUser(localUser);
        }
    }

    private async ValueTask InitializeAccessToDepartments(User localUser, CancellationToken cancellationToken)
    {
		// An already initialised user returns at once without a repository call.
		if (localUser.IsHasAccessToDepartmentsInitialized())
			return;

		var relations = await userRepository.GetUserDepartmentAccess(localUser.Id, cancellationToken);
		// Only rows whose UserId matches this user are kept, so rows for other users in the result
		// are never attached.
		localUser.HasAccessToDepartments = relations.Where(x => x.UserId == localUser.Id).ToList();
    }
}
