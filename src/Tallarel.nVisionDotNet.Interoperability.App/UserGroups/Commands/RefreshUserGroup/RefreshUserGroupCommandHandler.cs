/*
 * Reconciles one locally stored user group with its remote copy fetched through the connector. If
 * only the remote copy exists, a local group is created. If only the local one exists, it is
 * marked deleted. If both exist, its fields are updated. RestoreGroups brings the local
 * parent-group links in line with the remote list. When anything changed, a membership sync is
 * attached to the unit of work's SavedChanges event, so it runs once changes are saved rather than
 * inside this handler.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Services;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Commands;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models;
using Mapster;
using MapsterMapper;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Commands.RefreshUserGroup;

public sealed class RefreshUserGroupCommandHandler(IMapper mapper, IUserGroupConnector userGroupConnector, IUserGroupRepository userGroupRepository, [FromKeyedServices("Interoperability")] IUnitOfWork unitOfWork, IUserGroupMembershipRefreshService userGroupMembershipRefreshService) : ICommandHandler<RefreshUserGroupCommand>
{
    public async Task Handle(RefreshUserGroupCommand request, CancellationToken cancellationToken)
    {
        // MemberOf is loaded eagerly because RestoreGroups diffs the remote parent ids against
        // these loaded relations.
        var userGroup = await userGroupRepository.GetByIdAsync(request.UserGroupId, [new IncludeMany<UserGroup, UserGroup>(x => x.MemberOf)], cancellationToken);

        var remoteGroup = await userGroupConnector.GetUserGroupByIdAsync(request.UserGroupId, cancellationToken);

        var changed = false;

        switch (userGroup)
        {
            // If both the local and remote group are null, no case matches, changed stays false
            // and nothing happens.
            case null when remoteGroup != null:
                {
                    var updateModel = mapper.Map<UserGroupUpdateModel>(remoteGroup);
                    userGroup = await userGroupRepository.AddAsync(UserGroup.Create(remoteGroup.Id, updateModel), cancellationToken);

                    await RestoreGroups(remoteGroup, userGroup, cancellationToken);
                    changed = true;
                    break;
                }

            case { } when remoteGroup == null:
                {
                    // A group already marked deleted leaves changed false, so repeated refreshes
                    // of a missing group do not schedule another sync.
                    if (userGroup.Deleted) { break; }
                    userGroup.Delete();
                    changed = true;
                    break;
                }

            case { } when remoteGroup != null:
                {
                    var updateModel = mapper.Map<UserGroupUpdateModel>(remoteGroup);
                    userGroup.Update(updateModel);

                    // Updating the fields alone does not set changed; only an added or removed
                    // parent link schedules the membership sync here.
                    changed = await RestoreGroups(remoteGroup, userGroup, cancellationToken);
                    break;
                }
        }

        if (changed)
        {
            // The sync runs only when SavedChanges is raised, so it sees the persisted group; it
            // passes null as the first argument together with this group's id.
            unitOfWork.SavedChanges += async _ => await userGroupMembershipRefreshService.SyncUserGroupMembershipsAsync(null, request.UserGroupId);
        }
    }

    private async Task<bool> RestoreGroups(RemoteUserGroup remoteGroup, UserGroup localGroup, CancellationToken cancellationToken)
    {
        var changed = false;
        var localRelations = localGroup.MemberOf.ToList();
        var remoteRelations = remoteGroup.MemberOf?.ToList() ?? [];

        // Example: remote parents [1,2] and local parents [2,3] give added {1} and removed {3},
        // while 2 is left untouched.
        var addedRelations = remoteRelations.Except(localRelations.Select(x => x.Id));
        var removedRelations = localRelations.Select(x => x.Id).Except(remoteRelations);

        foreach (var relation in addedRelations)
        {
            var dbGroup = await userGroupRepository.GetByIdAsync(relation, cancellationToken: cancellationToken);
            // Parent ids that are not in the local store are skipped and do not count as a change.
            if (dbGroup == null)
            {
                continue;
            }

            changed = true;
            localGroup.AddToParentGroup(dbGroup);
        }

        foreach (var relation in removedRelations)
        {
            var dbGroup = await userGroupRepository.GetByIdAsync(relation, cancellationToken: cancellationToken);
            if (dbGroup == null)
            {
                continue;
            }

            changed = true;
            localGroup.RemovedFromParentGroup(dbGroup);
        }

        return changed;
    }
}
