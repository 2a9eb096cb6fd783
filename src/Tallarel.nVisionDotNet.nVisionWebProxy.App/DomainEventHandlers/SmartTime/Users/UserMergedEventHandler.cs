/*
 * This is the SmartTime counterpart of the Helpdesk merge handler. A UserMergedEvent becomes a
 * SmartTime UserAccountMerged event on the web domain event bus.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime.Users;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.DomainEventHandlers.SmartTime.Users;

public sealed class UserMergedEventHandler(INVisionWebDomainEventBus nVisionWebDomainEventBus) : IDomainEventHandler<UserMergedEvent>
{
    public Task Handle(UserMergedEvent notification, CancellationToken cancellationToken)
    {
        // Passes EntityId and then MergedUserId in constructor order, with a Web origin. The bus
        // call is not awaited, so the task is already complete.
        nVisionWebDomainEventBus.Trigger(new UserAccountMerged(notification.EntityId, notification.MergedUserId, new Origin(OriginType.Web)));
        return Task.CompletedTask;
    }
}
