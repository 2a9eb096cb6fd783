/*
 * Turns a user-changed notification into a RefreshUserCommand that carries only the user id. The
 * command is handed to the persisting command scheduler registered under the key
 * "Interoperability". The user is not reloaded inside this class.
 */
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Users;

public sealed class UserNotificationService : IUserNotificationService
{
    private IPersistingCommandScheduler _commandScheduler;

    public UserNotificationService([FromKeyedServices("Interoperability")] IPersistingCommandScheduler persistingCommandScheduler) => _commandScheduler = persistingCommandScheduler;

    /// <summary>
    /// The returned task finishes once scheduling finishes, so a notification does not wait for the
    /// refresh to run.
    /// </summary>
    public async Task NotifyUserChanged(UserNotificationArgument argument)
                => await _commandScheduler
                    .ScheduleAsync(new RefreshUserCommand {UserId = argument.UserId });
}
