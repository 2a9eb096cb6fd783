/*
 * Handles a user-registered command by first confirming that the user exists in the repository. It
 * then raises a UserRegistered event on the nVisionWeb event bus, carrying the command's user id
 * and activation token.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.CommandHandlers.Helpdesk.Users;

public class NotifyUserRegisteredCommandHandler : ICommandHandler<NotifyUserRegisteredCommand>
{
    private readonly IUserRepository _userRepository;
    private readonly INVisionWebDomainEventBus _nVisionWebDomainEventBus;

    public NotifyUserRegisteredCommandHandler(
        IUserRepository userRepository ,
        INVisionWebDomainEventBus nVisionWebDomainEventBus)
    {
        _userRepository = userRepository;
        _nVisionWebDomainEventBus = nVisionWebDomainEventBus;
    }

    public async Task Handle(NotifyUserRegisteredCommand command, CancellationToken cancellationToken)
    {
        var user = await _userRepository.GetByIdAsync(command.UserId, cancellationToken);
        if (user is null)
        {
            // An unknown id throws before any event is raised, so no registration notice goes out
            // for a user the repository cannot find.
            throw new NotFoundException<User, int>(command.UserId);
        }
        // The event is built from the command's own values; the loaded user record serves only as
        // the existence check.
        _nVisionWebDomainEventBus.Trigger(new UserRegistered(command.UserId, command.ActivationToken));
    }
}
