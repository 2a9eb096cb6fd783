/*
 * Turns a group-changed notification into a RefreshUserGroupCommand that carries only the group
 * id. The command is handed to the persisting command scheduler registered under the key
 * "Interoperability". No group data is refreshed inside this class.
 */
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Commands;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.UserGroups;

public sealed class UserGroupNotificationService : IUserGroupNotificationService
{
    private IPersistingCommandScheduler _commandScheduler;

    public UserGroupNotificationService([FromKeyedServices("Interoperability")] IPersistingCommandScheduler persistingCommandScheduler) => _commandScheduler = persistingCommandScheduler;

    /// <summary>
    /// The returned task finishes when ScheduleAsync finishes, not when the refresh command itself
    /// is handled.
    /// </summary>
    public async Task NotifyGroupChanged(UserGroupNotificationArgument argument)
                => await _commandScheduler
                    .ScheduleAsync(new RefreshUserGroupCommand { UserGroupId = argument.GroupId });
}
