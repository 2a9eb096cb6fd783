/*
 * Relays a UserRemovedFromUserGroupEvent to the web domain event bus as UserRemovedFromUserGroup,
 * keeping the user's entity id and the group id.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Helpdesk.Users;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.Helpdesk.Users;

public sealed class UserRemovedFromUserGroupEventHandler(INVisionWebDomainEventBus nVisionWebDomainEventBus) : IDomainEventHandler<UserRemovedFromUserGroupEvent>
{
    public Task Handle(UserRemovedFromUserGroupEvent notification, CancellationToken cancellationToken)
    {
        // Group membership events carry no origin, unlike the create, delete and merge events. The
        // task returned is already complete.
        nVisionWebDomainEventBus.Trigger(new UserRemovedFromUserGroup(notification.EntityId, notification.UserGroupId));
        return Task.CompletedTask;
    }
}
